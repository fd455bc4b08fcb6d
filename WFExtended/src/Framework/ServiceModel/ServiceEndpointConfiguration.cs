namespace WFExtended.Framework.ServiceModel
{
    using System.ServiceModel.Description;

    /// <summary>
    /// An endpoint that carries only the name of a client endpoint of the application's
    /// configuration; the proxy builds its factory from that name.
    /// </summary>
    public class ServiceEndpointConfiguration : ServiceEndpoint
    {
        public ServiceEndpointConfiguration(string endpointConfigurationName)
            : base(new ContractDescription(endpointConfigurationName))
        {
            Name = endpointConfigurationName;
        }
    }
}
