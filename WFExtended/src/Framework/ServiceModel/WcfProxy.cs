/*
 * Calls operations of service contract T by name through a WCF channel that is created lazily. The
 * Client property picks a channel factory by ChannelType, passes it the retry settings, opens it
 * and creates a channel. It caches both in fields until the factory is missing or neither opening
 * nor opened. CallOperation finds the named operation on T and invokes it by reflection on Client,
 * so ChannelType and EndPoint must be set before the first call. Dispose releases the factory and
 * clears it.
 */
namespace WFExtended.Framework.ServiceModel
{
    using System;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    using System.Activities;

    using System.Collections.Concurrent;

    [DataContract]
    public class WcfProxy<T> : AWcfProxy
        where T : class
    {
        /// <summary>
        /// Every factory that Client builds gets these retry settings unchanged.
        /// </summary>
        private int _retryCount;
        private TimeSpan _retryDelay;

        private ChannelFactory<T> _factory;

        public WcfProxy() : this(0, TimeSpan.Zero) { }

        private T _client = default(T);

        public WcfProxy(int retryCount, TimeSpan retryDelay)
        {
            _retryCount = retryCount;
            _retryDelay = retryDelay;
        }

        /// <summary>
        /// Only this member has DataMember, so data contract serialization does not write EndPoint
        /// or the retry settings.
        /// </summary>
        [DataMember]
        public ChannelType ChannelType { get; set; }

        public ServiceEndpoint EndPoint { get; set; }

        public override TResult CallOperation<TResult>(string operationName, params object[] parameters)
        {
            // This is a plain cast of the untyped result, so a TResult that does not match the
            // returned value throws InvalidCastException.
            return (TResult)this.CallOperation(operationName, parameters);
        }

        public override object CallOperation(string operationName, params object[] parameters)
        {
            var method = Framework.ServiceModel.ServiceModelHelper.GetOperation(typeof(T), operationName).Item1;

            object result = null;
            try
            {
                // Reading Client here may build and open a new factory and channel before the call
                // runs.
                result = method.Invoke(this.Client, parameters);
            }
            catch (TargetInvocationException invocationException)
            {
                // The operation's own exception goes on unwrapped, so a workflow's Catch sees it.
                ExceptionDispatchInfo.Capture(invocationException.InnerException).Throw();
            }

            return result;
        }

        public T Client
        {
            get
            {
                // A rebuild happens when nothing is cached or the factory is Created, Closing,
                // Closed or Faulted. For example, after a call faults the channel, the next access
                // builds a fresh factory and channel.
                if (_client == null || _factory == null || (_factory.State != CommunicationState.Opened && _factory.State != CommunicationState.Opening))
                {
                    switch (ChannelType)
                    {
                        case Framework.ServiceModel.ChannelType.Standard:
                            
                            // A ServiceEndpointConfiguration is resolved by its endpoint name, and
                            // its behaviors are copied onto the new factory's endpoint. Any other
                            // endpoint is passed in as it is.
                            if (this.EndPoint is Framework.ServiceModel.ServiceEndpointConfiguration)
                            {
                                _factory = new Framework.ServiceModel.ExtendedChannelFactory<T>(this.EndPoint.Name, _retryCount, _retryDelay);
                                
                                foreach (var endpointBehavior in this.EndPoint.EndpointBehaviors)
                                {
                                    _factory.Endpoint.EndpointBehaviors.Add(endpointBehavior);
                                }
                            }
                            else
                            {
                                _factory = new Framework.ServiceModel.ExtendedChannelFactory<T>(this.EndPoint, _retryCount, _retryDelay);
                            }
                            
                            break;
                        case Framework.ServiceModel.ChannelType.Web:

                            if (this.EndPoint is Framework.ServiceModel.ServiceEndpointConfiguration)
                            {
                                _factory = new Framework.ServiceModel.ExtendedWebChannelFactory<T>(this.EndPoint.Name, _retryCount, _retryDelay);

                                foreach (var endpointBehavior in this.EndPoint.EndpointBehaviors)
                                {
                                    _factory.Endpoint.EndpointBehaviors.Add(endpointBehavior);
                                }
                            }
                            else
                            {
                                _factory = new Framework.ServiceModel.ExtendedWebChannelFactory<T>(this.EndPoint, _retryCount, _retryDelay);
                            }

                            break;
                        case Framework.ServiceModel.ChannelType.Duplex:
                        // Duplex, WSTrust and any other value throw here, before anything is
                        // opened.
                        default:
                            throw new NotSupportedException(string.Format("Channel Type {0} Not Supported", ChannelType));
                    }
                        
                    // The factory is opened before CreateChannel, so the channel comes from an
                    // open factory.
                    _factory.Open();
                    _client = _factory.CreateChannel();
                }

                return _client;
            }
        }

        public override Type ProxyType
        {
            get { return typeof(T); }
        }

        public override void Dispose()
        {
            try
            {
                // Errors while disposing are swallowed. _factory is cleared either way, so the
                // next Client access rebuilds even though _client still holds the old channel.
                if (_factory != null)
                {
                    ((IExtendedChannel)_factory).Dispose();
                }
            }
            catch
            {
                // Don't Care
            }
            _factory = null;
        }
    }
}
