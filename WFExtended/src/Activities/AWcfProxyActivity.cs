using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using WFExtended.Framework.ServiceModel;

namespace WFExtended.Activities
{
    /// <summary>
    /// Scope that builds a WcfProxy for the service contract T on the endpoint of the subclass,
    /// offers it to its Body as a workflow variable, runs the Body and disposes the proxy.
    /// </summary>
    /// <typeparam name="T">the service contract</typeparam>
    public abstract class AWcfProxyActivity<T> : NativeActivity, IWcfProxyActivity where T : class
    {
        private readonly Variable<AWcfProxy> _proxyVariable;

        private readonly ChannelType _channelType;

        /// <summary>
        /// The proxy is named "proxy" and uses the standard channel.
        /// </summary>
        protected AWcfProxyActivity()
            : this("proxy", ChannelType.Standard)
        {
        }

        /// <summary>
        /// proxyVariableName is the name under which the activities of the Body find the proxy.
        /// </summary>
        protected AWcfProxyActivity(string proxyVariableName, ChannelType channelType)
        {
            _proxyVariable = new Variable<AWcfProxy>(proxyVariableName);
            _channelType = channelType;
        }

        [Browsable(false)]
        public Activity Body { get; set; }

        [Category("Endpoint")]
        [Description("Get or Set the address headers")]
        [Browsable(true)]
        public InArgument<List<AddressHeader>> Headers { get; set; }

        public Type ProxyType
        {
            get { return typeof(T); }
        }

        /// <summary>
        /// The endpoint the proxy calls.
        /// </summary>
        protected abstract ServiceEndpoint GetServiceEndpoint(NativeActivityContext context);

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.AddVariable(_proxyVariable);
            if (Body != null)
                metadata.AddChild(Body);
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            var proxy = new WcfProxy<T>() { ChannelType = _channelType, EndPoint = GetServiceEndpoint(context) };
            _proxyVariable.Set(context, proxy);
            if (Body != null)
                context.ScheduleActivity(Body, OnBodyCompleted);
            else
                proxy.Dispose();
        }

        private void OnBodyCompleted(NativeActivityContext context, ActivityInstance completedInstance)
        {
            _proxyVariable.Get(context).Dispose();
        }
    }
}
