namespace WFExtended.Framework.ServiceModel
{
    using System;

    /// <summary>
    /// A proxy on which a workflow calls the operations of a service contract by name.
    /// </summary>
    public abstract class AWcfProxy : IDisposable
    {
        public abstract TResult CallOperation<TResult>(string operationName, params object[] parameters);

        public abstract object CallOperation(string operationName, params object[] parameters);

        /// <summary>
        /// The service contract type.
        /// </summary>
        public abstract Type ProxyType { get; }

        public abstract void Dispose();
    }
}
