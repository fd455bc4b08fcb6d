using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WFExtended.Twitter.Channel
{
    /// <summary>
    /// Sends the Stream of SendTweetWithMedia as the raw multipart/form-data body of
    /// statuses/update_with_media: the request carries the bytes in the BodyProperty that
    /// MultipartMessageEncodingBindingElement writes, and the multipart Content-Type. Must come
    /// after the WebHttpBehavior, whose formatter it wraps (the answer is still read by it).
    /// </summary>
    public class TweetWithMediaBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            ClientOperation operation = clientRuntime.Operations.FirstOrDefault(o => o.Name == "SendTweetWithMedia");
            if (operation != null)
                operation.Formatter = new TweetWithMediaFormatter(operation.Formatter, endpoint.Address.Uri);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        private class TweetWithMediaFormatter : IClientMessageFormatter
        {
            private readonly IClientMessageFormatter _inner;
            private readonly Uri _address;

            public TweetWithMediaFormatter(IClientMessageFormatter inner, Uri baseAddress)
            {
                _inner = inner;
                _address = new Uri(baseAddress, TweetWithMediaRequest.ResourcePath);
            }

            public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
            {
                Stream stream = parameters[0] as Stream;
                if (stream == null)
                    throw new ArgumentNullException("stream");

                // A call tried again (rate limit retry) hands over the same stream, read from the
                // start again when it can seek.
                if (stream.CanSeek)
                    stream.Position = 0;

                byte[] body;
                using (var buffer = new MemoryStream())
                {
                    stream.CopyTo(buffer);
                    body = buffer.ToArray();
                }

                Message message = Message.CreateMessage(messageVersion, (string)null);
                message.Headers.To = _address;

                var httpRequest = new HttpRequestMessageProperty { Method = "POST" };
                httpRequest.Headers[HttpRequestHeader.ContentType] = TweetWithMediaRequest.ContentType;
                message.Properties.Add(HttpRequestMessageProperty.Name, httpRequest);
                message.Properties.Add(MultipartMessageEncodingBindingElement.BodyProperty, body);

                return message;
            }

            public object DeserializeReply(Message message, object[] parameters)
            {
                return _inner.DeserializeReply(message, parameters);
            }
        }
    }
}
