using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WFExtended.Twitter.Security
{
    /// <summary>
    /// Signs every request of a client endpoint with OAuth 1.0a (HMAC-SHA1), using the
    /// application's consumer key and the user's access token.
    /// </summary>
    public class OAuthBehavior : IEndpointBehavior
    {
        private readonly OAuthMessageInspector _inspector;

        public OAuthBehavior(string consumerKey, string consumerSecret, string accessToken, string accessTokenSecret)
        {
            _inspector = new OAuthMessageInspector(consumerKey, consumerSecret, accessToken, accessTokenSecret);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(_inspector);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
