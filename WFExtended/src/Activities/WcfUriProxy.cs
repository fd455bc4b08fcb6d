/*
 * Provides a proxy activity whose WCF endpoint comes from the contract of type T, a Binding, a Uri
 * and an optional endpoint identity. GetServiceEndpoint reads these arguments in the running
 * context, together with any address headers, each time it builds the endpoint.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Linq;
using WFExtended.Framework.ServiceModel;
using WFExtended.Activities.Designers;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Markup;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Discovery;

namespace WFExtended.Activities
{
    /// <summary>
    /// create a client with an uri 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Description("Build a WCF Proxy with a Uri and binding for the service contract T")]
    [ToolboxBitmap(typeof(EntryPoint), ("Resources.WcfContractProxyToolbox.bmp"))]
    [Designer(typeof(WcfContractProxyDesigner))]
    [ContentProperty("Body")]
    public class WcfUriProxy<T> : AWcfProxyActivity<T> where T: class
    {
        /// <summary>
        /// Get or Set the Binding Proprety
        /// </summary>
        [Category("Proxy")]
        [Description("Required Argument")]
        [Browsable(true)]
        [RequiredArgument]
        public System.Activities.InArgument<Binding> Binding
        {
            get;
            set;
        }


        [Category("Endpoint")]
        [Description("Get or Set the address of the service")]
        [RequiredArgument]
        [Browsable(true)]
        public System.Activities.InArgument<Uri> Uri
        {
            get;
            set;
        }

        [Category("Endpoint")]
        [Description("Get or Set the authentication settings")]
        [Browsable(true)]
        public System.Activities.InArgument<EndpointIdentity> Identity
        {
            // Not marked required, so it may be left unset, and the endpoint address is then built
            // with whatever value Get returns.
            get;
            set;
        }

        /// <summary>
        /// create an endpoint from a uri 
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override ServiceEndpoint GetServiceEndpoint(NativeActivityContext context)
        {
            var headers=Headers.Get(context);
            // An unset Headers argument is treated as no headers, so the endpoint address is
            // always given an array.
            if (headers == null)
                headers = new List<AddressHeader>();
            // The contract description is derived from T, so T must be a service contract type for
            // this to succeed.
            return new ServiceEndpoint(ContractDescription.GetContract(typeof(T)),
                Binding.Get(context),
                new EndpointAddress(Uri.Get(context), Identity.Get(context), headers.ToArray()));
        }
    }
}
