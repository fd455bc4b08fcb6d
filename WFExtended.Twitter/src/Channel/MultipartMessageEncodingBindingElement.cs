/*
 * Swaps the encoder of a WCF channel stack for one that writes raw bytes taken from a message
 * property and leaves reading to the wrapped encoder. The binding element hands MessageVersion,
 * GetProperty and cloning to the wrapped element, and creates a factory that wraps the inner
 * factory's encoder once. Building the channel factory puts this element into the binding
 * parameters before the inner factory is built, so the transport uses the wrapping encoder.
 * Writing ignores the message's own body and closes the message afterwards.
 */
using System;
using System.IO;
using System.ServiceModel.Channels;

namespace WFExtended.Twitter.Channel
{
    /// <summary>
    /// Wraps the web message encoding of the Twitter binding; answers are read by the web encoder.
    /// A request carrying a multipart body (the BodyProperty set by TweetWithMediaBehavior) is
    /// written as those bytes; any other request goes with an empty body, since every other Twitter
    /// operation has its parameters in the address. The requests announce the multipart
    /// Content-Type of TweetWithMediaRequest, because some HTTP channels (Mono's) take the request
    /// Content-Type from the encoder only.
    /// </summary>
    public class MultipartMessageEncodingBindingElement : MessageEncodingBindingElement
    {
        /// <summary>
        /// Name of the message property holding the raw body (a byte array).
        /// </summary>
        public const string BodyProperty = "WFExtended.Twitter.MultipartBody";

        /// <summary>
        /// The wrapped web encoding element; Clone clones it too, so each copy of this element
        /// wraps its own inner element.
        /// </summary>
        private readonly MessageEncodingBindingElement _inner;

        public MultipartMessageEncodingBindingElement(MessageEncodingBindingElement inner)
        {
            _inner = inner;
        }

        public override MessageVersion MessageVersion
        {
            get { return _inner.MessageVersion; }
            set { _inner.MessageVersion = value; }
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            // Each call wraps a new factory from the inner element, and that factory builds its
            // wrapping encoder once, in its constructor.
            return new MultipartMessageEncoderFactory(_inner.CreateMessageEncoderFactory());
        }

        public override BindingElement Clone()
        {
            return new MultipartMessageEncodingBindingElement((MessageEncodingBindingElement)_inner.Clone());
        }

        public override T GetProperty<T>(BindingContext context)
        {
            return _inner.GetProperty<T>(context);
        }

        public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
        {
            // Depends only on the rest of the stack, since this element adds no channel of its
            // own.
            return context.CanBuildInnerChannelFactory<TChannel>();
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            // The transport finds its encoder among the binding parameters.
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        #region Factory and encoder

        private class MultipartMessageEncoderFactory : MessageEncoderFactory
        {
            private readonly MessageEncoderFactory _inner;
            private readonly MessageEncoder _encoder;

            public MultipartMessageEncoderFactory(MessageEncoderFactory inner)
            {
                _inner = inner;
                // Built once here and returned by every Encoder get, so all messages through this
                // factory share one encoder.
                _encoder = new MultipartMessageEncoder(inner.Encoder);
            }

            public override MessageEncoder Encoder
            {
                get { return _encoder; }
            }

            public override MessageVersion MessageVersion
            {
                get { return _inner.MessageVersion; }
            }
        }

        private class MultipartMessageEncoder : MessageEncoder
        {
            private readonly MessageEncoder _inner;

            public MultipartMessageEncoder(MessageEncoder inner)
            {
                _inner = inner;
            }

            public override string ContentType
            {
                // The same multipart type is announced for every request, including those written
                // with an empty body.
                get { return TweetWithMediaRequest.ContentType; }
            }

            public override string MediaType
            {
                get { return "multipart/form-data"; }
            }

            public override MessageVersion MessageVersion
            {
                get { return _inner.MessageVersion; }
            }

            public override bool IsContentTypeSupported(string contentType)
            {
                // Content-Type checks and both ReadMessage overloads go to the inner encoder, so
                // replies are parsed as the web encoder would parse them.
                return _inner.IsContentTypeSupported(contentType);
            }

            public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
            {
                return _inner.ReadMessage(buffer, bufferManager, contentType);
            }

            public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
            {
                return _inner.ReadMessage(stream, maxSizeOfHeaders, contentType);
            }

            public override void WriteMessage(Message message, Stream stream)
            {
                // The message's own body is never serialized; only the bytes from the property, or
                // none, reach the stream.
                byte[] body = GetBody(message);
                stream.Write(body, 0, body.Length);
                // The message is closed once its bytes are written and cannot be read again.
                message.Close();
            }

            public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
            {
                byte[] body = GetBody(message);
                // TakeBuffer may return a larger array than asked for, so the segment below covers
                // only the body. Example: offset 0 and a 1024-byte body give the segment from 0
                // with count 1024.
                byte[] buffer = bufferManager.TakeBuffer(messageOffset + body.Length);
                Array.Copy(body, 0, buffer, messageOffset, body.Length);
                message.Close();
                return new ArraySegment<byte>(buffer, messageOffset, body.Length);
            }

            private static byte[] GetBody(Message message)
            {
                object body;
                // A missing property, or one holding something other than a byte array, gives an
                // empty body, as for any operation other than SendTweetWithMedia.
                if (message.Properties.TryGetValue(BodyProperty, out body) && body is byte[])
                    return (byte[])body;
                return new byte[0];
            }
        }

        #endregion
    }
}
