/*
 * Exposes a Type through a read-only ProxyType property.
 */
namespace WFExtended.Framework.ServiceModel
{
    using System;

    public interface IWcfProxyActivity
    {
        Type ProxyType { get; }
    }
}
