using System;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WFExtended.Twitter.Channel
{
    /// <summary>
    /// Percent-escapes the string values of every operation before its UriTemplate binds them, where
    /// the runtime's UriTemplate leaves them as they are (Mono's: "#", "&amp;", "+" and "%" would
    /// otherwise cut or change the text). Where the UriTemplate escapes them itself (.NET's), nothing
    /// is done. Must come after the WebHttpBehavior, whose formatters it wraps.
    /// </summary>
    public class UriEscapingBehavior : IEndpointBehavior
    {
        /// <summary>
        /// True when binding "#" into a query gives the address the "#" as it is.
        /// </summary>
        private static readonly bool TemplateLeavesValuesUnescaped =
            !new UriTemplate("?q={q}").BindByPosition(new Uri("http://localhost/"), "#").AbsoluteUri.Contains("%23");

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            if (!TemplateLeavesValuesUnescaped)
                return;
            foreach (ClientOperation operation in clientRuntime.Operations)
                operation.Formatter = new UriEscapingFormatter(operation.Formatter);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        private class UriEscapingFormatter : IClientMessageFormatter
        {
            private readonly IClientMessageFormatter _inner;

            public UriEscapingFormatter(IClientMessageFormatter inner)
            {
                _inner = inner;
            }

            public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
            {
                return _inner.SerializeRequest(messageVersion, parameters
                    .Select(p => p is string ? Uri.EscapeDataString((string)p) : p).ToArray());
            }

            public object DeserializeReply(Message message, object[] parameters)
            {
                return _inner.DeserializeReply(message, parameters);
            }
        }
    }
}
