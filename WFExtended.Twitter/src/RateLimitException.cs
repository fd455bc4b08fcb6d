/*
 * Exception thrown by TwitterExceptionObserver for HTTP 429, naming the requested path in its
 * message and holding path and query in Resource and Query.
 */
using System;
using System.Runtime.Serialization;
using WFExtended.Framework.ServiceModel;

namespace WFExtended.Twitter
{
	[Serializable]
	public class RateLimitException : ATwitterException
	{
        public RateLimitException() : base() { }
        public RateLimitException(string message, Exception inner) : base(message, inner) { }
        protected RateLimitException(SerializationInfo info, StreamingContext context) : base(info,context) { }
	}
}
