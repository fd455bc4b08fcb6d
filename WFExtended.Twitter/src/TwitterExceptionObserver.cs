/*
 * Maps failed HTTP calls to typed exceptions: OnError takes the error, or failing that its direct
 * inner exception, as a WebException and reads the status code of its HTTP response. It throws
 * RateLimitException for 429, ForbiddenException for 401 and 403, or NotFoundException for 400 and
 * 404, each holding the response path and query. An error without an HTTP response returns without
 * throwing, as do 402 and any other code. The empty IEndpointBehavior members let the observer be
 * added to an endpoint.
 */
using System;
using System.Net;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using WFExtended.Framework.ServiceModel;

namespace WFExtended.Twitter
{
    public class TwitterExceptionObserver : IServiceErrorObserver, IEndpointBehavior
    {
        public void OnError(Exception exception)
        {
            WebException ex = exception as WebException;

            // Only one level of wrapping is searched.
            if (ex == null)
                ex = exception.InnerException as WebException;

            if (ex == null)
                return;


            HttpWebResponse response = ex.Response as HttpWebResponse;

            if (response == null)
                return;
			
			var code = (int)response.StatusCode;


            switch (code)
            {
                case 429: throw new RateLimitException(string.Format("Too many requests for {0}", response.ResponseUri.AbsolutePath),exception) {Resource=response.ResponseUri.AbsolutePath,Query=response.ResponseUri.Query};
                case 401:
                case 403: throw new ForbiddenException(string.Format("Forbidden Access for uri {0} & params {1}", response.ResponseUri.AbsolutePath, response.ResponseUri.Query), exception) { Resource = response.ResponseUri.AbsolutePath, Query = response.ResponseUri.Query };

                case 400:
                // A 400 is also reported as NotFoundException, and its message shows the full URI
                // rather than only the path.
                case 404: throw new NotFoundException(string.Format("Resource {0} Not Found", response.ResponseUri.ToString()), exception) {Resource=response.ResponseUri.AbsolutePath,Query=response.ResponseUri.Query};
				
                case 402: return;
            }

        }

        #region IEndpointBehavior

        // Nothing to apply: the observer rides on the endpoint only so that RetryChannelProxy
        // finds it among the endpoint behaviors.

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }

        #endregion
    }
}
