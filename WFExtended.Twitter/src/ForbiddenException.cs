/*
 * Exception thrown by TwitterExceptionObserver for HTTP 401 and 403 responses, carrying the
 * failing path and query in the inherited Resource and Query.
 */
using System;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
	[Serializable]
	public class ForbiddenException : ATwitterException
	{
        public ForbiddenException() : base() { }
        public ForbiddenException(string message, Exception inner) : base(message, inner) { }
        protected ForbiddenException(SerializationInfo info, StreamingContext context) : base(info,context) { }
	}
}
