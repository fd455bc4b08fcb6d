using System.Activities;
using WFExtended.Framework.ServiceModel;

namespace WFExtended.Activities
{
    /// <summary>
    /// Base of the activities that call a service operation through the proxy of an enclosing
    /// IWcfProxyActivity.
    /// </summary>
    public abstract class AWcfOperationInvoker : NativeActivity
    {
        /// <summary>
        /// The proxy the operation is called through.
        /// </summary>
        public abstract InArgument<AWcfProxy> Proxy { get; set; }
    }
}
