using System;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
	/// <summary>
	/// Base for the typed service errors so callers can catch every one with a single handler.
	/// </summary>
	[Serializable]
	public class ATwitterException : ApplicationException
	{
        public ATwitterException() : base() { }
        public ATwitterException(string message, Exception inner) : base(message, inner) { }
        protected ATwitterException(SerializationInfo info, StreamingContext context) : base(info,context) { }



        /// <summary>
        /// Set by the observer to the request URI path, for example "/1.1/users/show.json".
        /// </summary>
        public string Resource { get; set; }

        /// <summary>
        /// Query string of the failed request, including the leading "?" when one is present.
        /// </summary>
        public string Query { get; set; }
	}
}
