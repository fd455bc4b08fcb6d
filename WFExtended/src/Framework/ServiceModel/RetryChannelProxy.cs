namespace WFExtended.Framework.ServiceModel
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.Threading;

    /// <summary>
    /// Stands before the channel of the extended factories: every failure of a call is handed to
    /// the IServiceErrorObservers of the endpoint (an observer that throws ends the call with its
    /// exception), and a communication fault or a timeout is tried again up to the retry count.
    /// </summary>
    internal class RetryChannelProxy<T> : RealProxy
    {
        private readonly Func<T> _createChannel;
        private readonly ServiceEndpoint _endpoint;
        private readonly int _retryCount;
        private readonly TimeSpan _retryDelay;
        private T _channel;

        private RetryChannelProxy(Func<T> createChannel, ServiceEndpoint endpoint, int retryCount, TimeSpan retryDelay)
            : base(typeof(T))
        {
            _createChannel = createChannel;
            _endpoint = endpoint;
            _retryCount = retryCount;
            _retryDelay = retryDelay;
        }

        public static T Create(Func<T> createChannel, ServiceEndpoint endpoint, int retryCount, TimeSpan retryDelay)
        {
            return (T)new RetryChannelProxy<T>(createChannel, endpoint, retryCount, retryDelay).GetTransparentProxy();
        }

        /// <summary>
        /// Closes the factory, or aborts it when it is faulted.
        /// </summary>
        public static void Dispose(ChannelFactory factory)
        {
            if (factory.State == CommunicationState.Faulted)
                factory.Abort();
            else
                factory.Close();
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            for (int attempt = 0; ; attempt++)
            {
                Exception error;
                try
                {
                    // A faulted channel can't carry the next try, so a new one is made.
                    if (_channel == null || ((ICommunicationObject)_channel).State == CommunicationState.Faulted)
                        _channel = _createChannel();
                    return new ReturnMessage(((MethodInfo)call.MethodBase).Invoke(_channel, call.Args), null, 0, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException invocationException)
                {
                    error = invocationException.InnerException;
                }
                try
                {
                    foreach (var observer in _endpoint.EndpointBehaviors.OfType<IServiceErrorObserver>())
                        observer.OnError(error);
                }
                catch (Exception observerException)
                {
                    return new ReturnMessage(observerException, call);
                }
                bool transient = (error is CommunicationException && !(error is FaultException)) || error is TimeoutException;
                if (!transient || attempt >= _retryCount)
                    return new ReturnMessage(error, call);
                Thread.Sleep(_retryDelay);
            }
        }
    }
}
