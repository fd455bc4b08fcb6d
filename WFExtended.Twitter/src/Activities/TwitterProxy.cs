using System;
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Windows.Markup;
using System.Xml;
using WFExtended.Activities;
using WFExtended.Framework.ServiceModel;
using WFExtended.Twitter.Channel;
using WFExtended.Twitter.Security;

namespace WFExtended.Twitter.Activities
{
    /// <summary>
    /// Scope of the Twitter activities: opens a proxy of the Twitter REST API v1.1, signs each call
    /// with the OAuth keys, and exposes the proxy to Body as the variable "twitterProxy". HTTP
    /// failures come back as the typed exceptions of TwitterExceptionObserver.
    /// </summary>
    [ContentProperty("Body")]
    [Designer(typeof(WFExtended.Activities.Designers.WcfContractProxyDesigner))]
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TwitterProxyToolbox.bmp")]
    [Description("Opens an OAuth signed proxy of the Twitter REST API for the Twitter activities it contains")]
    public class TwitterProxy : AWcfProxyActivity<ITwitterService>
    {
        /// <summary>
        /// The address used when BaseAddress is left empty.
        /// </summary>
        public const string DefaultBaseAddress = "https://api.twitter.com/1.1/";

        public TwitterProxy()
            : base("twitterProxy", ChannelType.Web)
        {
            BaseAddress = new InArgument<string>(DefaultBaseAddress);
        }

        #region Properties

        [RequiredArgument]
        [Category("OAuth")]
        [Browsable(true)]
        [Description("The consumer key of the application")]
        public InArgument<string> ConsumerKey { get; set; }

        [RequiredArgument]
        [Category("OAuth")]
        [Browsable(true)]
        [Description("The consumer secret of the application")]
        public InArgument<string> ConsumerSecret { get; set; }

        [RequiredArgument]
        [Category("OAuth")]
        [Browsable(true)]
        [Description("The access token of the user")]
        public InArgument<string> AccessToken { get; set; }

        [RequiredArgument]
        [Category("OAuth")]
        [Browsable(true)]
        [Description("The access token secret of the user")]
        public InArgument<string> AccessTokenSecret { get; set; }

        [Category("Endpoint")]
        [Browsable(true)]
        [Description("The address of the Twitter REST API (https://api.twitter.com/1.1/ by default)")]
        public InArgument<string> BaseAddress { get; set; }

        #endregion

        #region CacheMetadata

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument consumerKeyArgument = new RuntimeArgument("ConsumerKey", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(this.ConsumerKey, consumerKeyArgument);
            metadata.AddArgument(consumerKeyArgument);

            RuntimeArgument consumerSecretArgument = new RuntimeArgument("ConsumerSecret", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(this.ConsumerSecret, consumerSecretArgument);
            metadata.AddArgument(consumerSecretArgument);

            RuntimeArgument accessTokenArgument = new RuntimeArgument("AccessToken", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(this.AccessToken, accessTokenArgument);
            metadata.AddArgument(accessTokenArgument);

            RuntimeArgument accessTokenSecretArgument = new RuntimeArgument("AccessTokenSecret", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(this.AccessTokenSecret, accessTokenSecretArgument);
            metadata.AddArgument(accessTokenSecretArgument);

            RuntimeArgument baseAddressArgument = new RuntimeArgument("BaseAddress", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.BaseAddress, baseAddressArgument);
            metadata.AddArgument(baseAddressArgument);

            base.CacheMetadata(metadata);
        }

        #endregion

        #region GetServiceEndpoint

        /// <summary>
        /// A web endpoint of ITwitterService on the base address (https gets transport security),
        /// with the media upload, the OAuth signing behavior and the TwitterExceptionObserver.
        /// </summary>
        protected override ServiceEndpoint GetServiceEndpoint(NativeActivityContext context)
        {
            string address = BaseAddress.Get(context);
            if (string.IsNullOrEmpty(address))
                address = DefaultBaseAddress;
            // The UriTemplates are relative, so the base address must end with a slash.
            if (!address.EndsWith("/"))
                address += "/";
            Uri baseAddress = new Uri(address);

            WebHttpBinding webBinding = new WebHttpBinding(baseAddress.Scheme == Uri.UriSchemeHttps ? WebHttpSecurityMode.Transport : WebHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max
            };

            // The web binding's elements, with its encoder wrapped so that the multipart body of
            // SendTweetWithMedia goes out as it is.
            CustomBinding binding = new CustomBinding(webBinding.CreateBindingElements());
            MessageEncodingBindingElement encoding = binding.Elements.Find<WebMessageEncodingBindingElement>();
            binding.Elements.Remove(encoding);
            binding.Elements.Insert(0, new MultipartMessageEncodingBindingElement(encoding));

            ServiceEndpoint serviceEndpoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(ITwitterService)),
                binding,
                new EndpointAddress(baseAddress));

            // TweetWithMediaBehavior and UriEscapingBehavior wrap formatters of the WebHttpBehavior,
            // so they come after it.
            serviceEndpoint.EndpointBehaviors.Add(new WebHttpBehavior());
            serviceEndpoint.EndpointBehaviors.Add(new UriEscapingBehavior());
            serviceEndpoint.EndpointBehaviors.Add(new TweetWithMediaBehavior());
            serviceEndpoint.EndpointBehaviors.Add(new OAuthBehavior(ConsumerKey.Get(context), ConsumerSecret.Get(context), AccessToken.Get(context), AccessTokenSecret.Get(context)));
            serviceEndpoint.EndpointBehaviors.Add(new TwitterExceptionObserver());

            return serviceEndpoint;
        }

        #endregion
    }
}
