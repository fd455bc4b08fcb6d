/*
 * WebChannelFactory counterpart of ExtendedChannelFactory for REST endpoints. Its channels are
 * RetryChannelProxy instances, so each call gets the same observer notification and retry on
 * transient failure, with the counts and delay set here.
 */
namespace WFExtended.Framework.ServiceModel
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.ServiceModel.Web;

    /// <summary>
    /// Web (REST) channel factory whose channels try a failed call again up to the retry count,
    /// after the retry delay.
    /// </summary>
    public class ExtendedWebChannelFactory<T> : WebChannelFactory<T>, IExtendedChannel where T : class
    {
        /// <summary>
        /// Counts retries beyond the first try. With 2, a call that keeps timing out is attempted
        /// three times (attempts 0, 1 and 2) before the error is returned.
        /// </summary>
        private int _retryCount;
        private TimeSpan _retryDelay;

        public ExtendedWebChannelFactory(ServiceEndpoint endpoint, int retryCount, TimeSpan retryDelay)
            : base(endpoint)
        {
            _retryCount = retryCount;
            _retryDelay = retryDelay;
        }

        public ExtendedWebChannelFactory(string endpointConfigurationName, int retryCount, TimeSpan retryDelay)
            : base(endpointConfigurationName)
        {
            _retryCount = retryCount;
            _retryDelay = retryDelay;
        }

        public override T CreateChannel(EndpointAddress address, Uri via)
        {
            // Passing the creation as a delegate lets the proxy replace a faulted inner channel
            // before the next attempt.
            return RetryChannelProxy<T>.Create(() => base.CreateChannel(address, via), Endpoint, _retryCount, _retryDelay);
        }

        public void Dispose()
        {
            // Aborts when faulted and closes otherwise, because Close would throw on a faulted
            // factory.
            RetryChannelProxy<T>.Dispose(this);
        }
    }
}
