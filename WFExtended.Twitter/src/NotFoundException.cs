/*
 * Exception thrown by TwitterExceptionObserver for both HTTP 400 and 404 responses, with the
 * failing path and query attached.
 */
using System;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
	[Serializable]
	public class NotFoundException : ATwitterException
	{
        public NotFoundException() : base() { }
        public NotFoundException(string message, Exception inner) : base(message, inner) { }
        protected NotFoundException(SerializationInfo info, StreamingContext context) : base(info,context) { }
	}
}
