namespace WFExtended.Framework.ServiceModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;

    /// <summary>
    /// Reads service contracts by reflection.
    /// </summary>
    public static class ServiceModelHelper
    {
        /// <summary>
        /// The operation method of the contract (or of a contract it inherits) with its parameters'
        /// names and types; null when the contract has no such operation.
        /// </summary>
        public static Tuple<MethodInfo, Dictionary<string, Type>> GetOperation(Type contractType, string operationName)
        {
            var method = new[] { contractType }.Concat(contractType.GetInterfaces())
                .SelectMany(type => type.GetMethods())
                .FirstOrDefault(m => m.Name == operationName && m.IsDefined(typeof(OperationContractAttribute), true));
            if (method == null)
                return null;
            return Tuple.Create(method, method.GetParameters().ToDictionary(p => p.Name, p => p.ParameterType));
        }
    }
}
