/*
 * Builds a validation constraint that checks an operation invoker against the proxy that encloses
 * it. The workflow constraint collects the activity's parent chain and passes it to
 * ValidateOperation, which returns an error message or an empty string. AssertValidation then
 * reports that message on the configured property whenever it is not empty. The operation name and
 * the expected parameter types are fixed when the constraint object is created.
 */
using System;
using System.Activities;
using System.Activities.Statements;
using System.Activities.Validation;
using System.Collections.Generic;
using System.Linq.Expressions;
using WFExtended.Framework.ServiceModel;

namespace WFExtended.Activities
{
    public class WcfOperationInvokerConstraint<A> : Framework.Constraints.AConstraint<A> where A : AWcfOperationInvoker
    {
        private string _operationName;
        /// <summary>
        /// Maps each configured parameter name to the argument type the invoker binds for it.
        /// </summary>
        private Dictionary<string, Type> _parameters;
        public WcfOperationInvokerConstraint(bool isWarning, string propertyName,string operationName,Dictionary<string,Type> parameters)
            :base(isWarning,propertyName)
        {
            _operationName = operationName;
            _parameters = parameters;
        }

        public override Constraint<A> GetConstraint()
        {
            var activity = new DelegateInArgument<A>();
            var validationContext = new DelegateInArgument<ValidationContext>();
            
            // Holds ValidateOperation's answer; an empty string means the activity is valid.
            var errorMessage = new Variable<string>();
            var activities = new Variable<IEnumerable<Activity>>();
           
            return new Constraint<A>
            {
                Body = new ActivityAction<A, ValidationContext>()
                {
                    Argument1 = activity,
                    Argument2 = validationContext,
                    Handler = new Sequence()
                    {
                        Variables={errorMessage,activities},
                        Activities = 
                        {
                            new Assign<IEnumerable<Activity>>()
                            {
                                To = activities,
                                Value = new GetParentChain()
                                {ValidationContext =validationContext}
                            },
                            new Assign<string>() 
                            { 
                                To =errorMessage ,
                                Value = new InArgument<string>(context => ValidateOperation(activities.Get(context))) 
                                },  
                                
                            new AssertValidation()
                            {
                                Assertion = new InArgument<bool>(context => string.IsNullOrEmpty(errorMessage.Get(context))),
                                IsWarning=IsWarning,
                                Message =errorMessage,
                                PropertyName=PropertyName
                            }
                        }
                    }
                }
            };

        }

        /// <summary>
        /// Only the first IWcfProxyActivity found in the chain is checked, against its ProxyType.
        /// </summary>
        private string ValidateOperation(IEnumerable<Activity> activities)
        {
            string result = string.Empty;
            foreach (var activity in activities)
                if (activity is IWcfProxyActivity)
                {
                    result = string.Empty;

                    // operation tests
                    var proxyType = ((IWcfProxyActivity)activity).ProxyType;
                    Tuple<System.Reflection.MethodInfo, Dictionary<string,Type>> methodInfos;
                    methodInfos = ServiceModelHelper.GetOperation(proxyType, _operationName);
                    // A null lookup result is reported as a missing operation contract.
                    if (methodInfos == null)
                    {
                        return string.Format("There is no Operation Contract {0}", _operationName);
                    }
                    else
                    {
                        //parameter tests (each parameter needs to be present with the right type)
                        foreach (var parameter in methodInfos.Item2)
                        {
                            // Only the operation's own parameters are checked, so extra entries in
                            // _parameters produce no error here.
                            if (!_parameters.ContainsKey(parameter.Key))
                                return string.Format("You must define the parameter {0} with {1} Type", parameter.Key, parameter.Value);

                            // Types must be equal, not merely compatible. For example, an argument
                            // of type string for a parameter declared as object fails with "Wrong
                            // Type".
                            if (_parameters[parameter.Key] != parameter.Value)
                                return string.Format("Wrong Type for parameter {0}", parameter.Key);
                        }
                        
                        // The result is still empty here, so this returns after the first proxy
                        // ancestor passes its checks.
                        if (string.IsNullOrEmpty(result))
                            return result;
                    }
                }
            // With no proxy ancestor the result stays empty and this check passes; whether a proxy
            // encloses the activity is left to other constraints.
            return result;
        }
    }
}
