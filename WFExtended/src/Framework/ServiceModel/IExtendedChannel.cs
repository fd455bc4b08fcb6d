namespace WFExtended.Framework.ServiceModel
{
    /// <summary>
    /// A channel factory of the proxy: Dispose closes it, or aborts it when it is faulted.
    /// </summary>
    public interface IExtendedChannel
    {
        void Dispose();
    }
}
