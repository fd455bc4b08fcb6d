/*
 * Defines a workflow activity that calls a named operation on the WCF proxy in its Proxy argument
 * and writes the operation's return value to Result. During metadata caching it registers Proxy
 * and every Parameters entry as runtime arguments. It swaps in an operation check built from the
 * current OperationName and parameter types. It also rebuilds an ActivityFunc that calls
 * CallOperation on the proxy inside a While and a TryCatch. Execute orders the parameter values by
 * the operation's signature and schedules that function, and OnInvokeComplete copies its result
 * into Result; subclasses can change failure handling by filling _invokercatches.
 */
using System;
using System.Activities;
using System.Activities.Statements;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using WFExtended.Activities.Designers;
using WFExtended.Framework.Constraints;
using WFExtended.Framework.ServiceModel;
using System.ComponentModel;
using System.Drawing;
using System.Activities.Validation;
using System.Activities.Presentation.PropertyEditing;

namespace WFExtended.Activities
{
    [ToolboxBitmap(typeof(EntryPoint), ("Resources.WcfOperationInvokerToolbox.bmp"))]
    [Designer(typeof(WcfOperationInvokerDesigner))]
    [Description("Invoke a Operation Service Method")]
    public class WcfOperationInvoker : WcfOperationInvoker<object>
    {
        /// <summary>
        /// Fixes TResult to object, so the operation's return value reaches Result untyped.
        /// </summary>
        public WcfOperationInvoker()
            : base()
        {

        }
    }

    [ToolboxBitmap(typeof(EntryPoint), ("Resources.WcfOperationInvokerToolbox.bmp"))]
    [Designer(typeof(WcfOperationInvokerDesigner))]
    [Description("Invoke a Operation Service Method with a result of type TResult")]
    public class WcfOperationInvoker<TResult> : AWcfOperationInvoker
    {
        /// <summary>
        /// Starts with an empty operation name and the default constraint that reports an error
        /// when no IWcfProxyActivity encloses this activity.
        /// </summary>
        public WcfOperationInvoker()
            : this(string.Empty, GetDefaultConstraints())
        {
        }

        /// <summary>
        /// constructor with parameterss
        /// </summary>
        /// <param name="opertationName"></param>
        /// <param name="constraints"></param>
        public WcfOperationInvoker(string opertationName, params Constraint[] constraints)
            : base()
        {
            Parameters = new Dictionary<string, InArgument>();
            this.OperationName = opertationName;
            // Only the constraints passed here are added, so calling this constructor with none
            // leaves out the enclosing-proxy check that the parameterless constructor supplies.
            foreach (var constraint in constraints)
            {
                Constraints.Add(constraint);
            }
        }

        /// <summary>
        /// Static because it is called from the constructor initializer, where instance members
        /// cannot be used.
        /// </summary>
        private static Constraint[] GetDefaultConstraints()
        {
            return new  Constraint[]
            {
                new BeInsideConstraint<WcfOperationInvoker<TResult>>(false,"Proxy",typeof(IWcfProxyActivity)).GetConstraint()
            };
        }

        [Browsable(true)]
        [RequiredArgument]
        [Description("Get or Set the WCF Proxy")]
        [Category("Configuration")]
        public override InArgument<AWcfProxy> Proxy
        {
            get;
            set;
        }

        [Browsable(true)]
        [Description("Get or Set the Operation Name")]
        [Category("Operation")]
        [RequiredArgument]
        public virtual string OperationName { get; set; }

        /// <summary>
        /// parameter of  the service operation, param name is the key and arg is value
        /// </summary>
        [Browsable(true)]
        [Category("Operation")]
        [Editor(typeof(DictionaryEditor), typeof(PropertyValueEditor))]
        [Description("Get or Set the Parameter of the Operation Method")]
        public virtual IDictionary<string, InArgument> Parameters
        {
            get;
            set;
        }

        [Browsable(true)]
        [Category("Operation")]
        [Description("Get or the the result of the operation Method")]
        public OutArgument<TResult> Result
        {
            get;
            set;
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The final true marks Proxy as required, so validation reports an unbound Proxy.
            var proxyArg = new RuntimeArgument("Proxy", typeof(AWcfProxy), ArgumentDirection.In, true);
            metadata.Bind(Proxy, proxyArg);
            metadata.AddArgument(proxyArg);

            // The operation check is built from OperationName and Parameters as they are now, so
            // it follows edits made after construction; each pass replaces the copies the previous
            // pass added.
            foreach (var constraint in _cacheConstraints)
            {
                this.Constraints.Remove(constraint);
            }
            _cacheConstraints = GetCacheConstraints();
            foreach (var constraint in _cacheConstraints)
            {
                this.Constraints.Add(constraint);
            }

            RuntimeArgument arg;
            // Each dictionary key becomes the runtime argument's name, and the argument's type
            // comes from the bound InArgument, so the value can later be read with Get in Execute.
            foreach (var parameter in Parameters)
            {
                arg = new RuntimeArgument(parameter.Key, parameter.Value.ArgumentType, ArgumentDirection.In);
                metadata.Bind(parameter.Value, arg);
                metadata.AddArgument(arg);
            }

            // Rebuilt on every metadata pass, so the invoker uses the current OperationName and
            // the current contents of _invokercatches.
            ImplementInvoker();

            // Registering the function as an implementation delegate is what lets Execute schedule
            // it with ScheduleFunc.
            metadata.AddImplementationDelegate(_invokerActivity);


            base.CacheMetadata(metadata);
        }

        private void ImplementInvoker()
        {
            // Starts true so the While body runs at least once, and it is cleared only after a
            // call returns without throwing.
            var invokeKO = new Variable<bool>("invokeKO",true);
            _invokerActivity = new ActivityFunc<AWcfProxy, object[], TResult>()
            {
                Argument1 = new DelegateInArgument<AWcfProxy>(),
                Argument2 = new DelegateInArgument<object[]>(),
                Result = new DelegateOutArgument<TResult>()
            };

            // Argument1 carries the proxy, Argument2 the parameter values in the order of the
            // operation's parameters, and the operation name is fixed when the invoker is built.
            var operation = new InvokeMethod()
            { 
                MethodName="CallOperation",
                TargetObject = InArgument<AWcfProxy>.FromDelegateArgument(_invokerActivity.Argument1),
                Result = new OutArgument<TResult>(_invokerActivity.Result)
            };
            // Calls the generic CallOperation<TResult>, so the proxy returns the value already
            // typed for Result.
            operation.GenericTypeArguments.Add(typeof(TResult));
            operation.Parameters.Add(new InArgument<string>(OperationName));
            operation.Parameters.Add(InArgument<object[]>.FromDelegateArgument(_invokerActivity.Argument2));
            

            // The Assign after the call is reached only when the call does not throw, so only a
            // successful call ends the loop.
            var trycatch = new TryCatch()
            {
                Try = new Sequence()
                {
                    Activities =
                    {
                        operation,
                        new Assign<bool>(){To = invokeKO,Value =false}
                    }
                }
            };

            // With no custom catches, any exception is rethrown, which faults the function instead
            // of looping again.
            if (_invokercatches.Count == 0)
            {
            trycatch.Catches.Add(
                    new Catch<Exception>()
                    {
                        Action = new ActivityAction<Exception>()
                        {
                            Handler = new Rethrow()
                        }
                    });
            }
            else
            {
                // A custom catch that handles the exception without rethrowing leaves invokeKO
                // true, so the While runs the call again until one succeeds or a catch rethrows.
                foreach(var catchActivity in _invokercatches)
                    trycatch.Catches.Add(catchActivity);
            }
            
            _invokerActivity.Handler = new Sequence()
            { 
                Variables = {invokeKO},
                Activities=
                {
                    new While()
                    {
                        Condition=invokeKO,
                        Body=trycatch
                    }
                }
            };

        }

        /// <summary>
        /// Virtual so a subclass can return other validation constraints; the result replaces the
        /// previous pass's set in CacheMetadata.
        /// </summary>
        protected virtual Constraint[] GetCacheConstraints()
        {
            // Captures each parameter's declared argument type at this moment, so the constraint
            // compares the types as they are during this metadata pass.
            var paramDico = Parameters.ToDictionary(KV => KV.Key,KV => KV.Value.ArgumentType);
            return new Constraint[]
            {

                new WcfOperationInvokerConstraint<WcfOperationInvoker<TResult>>
                (false,"Operation",OperationName,paramDico)
                    .GetConstraint()
            };
        }
        /// <summary>
        /// Parameter values are looked up by name in the order of the operation's own parameters
        /// and passed as one array; the result is written back in OnInvokeComplete.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            var proxy = Proxy.Get(context);
            // Looks up the operation's MethodInfo on the proxy's contract type, whose parameter
            // list sets the order of the value array.
            var operation = ServiceModelHelper.GetOperation(proxy.ProxyType, OperationName);
            try
            {
                // A parameter missing from Parameters makes the lookup throw here. For an
                // operation declared as (int id, string name), the array is { Parameters["id"]
                // value, Parameters["name"] value }, whatever the dictionary's own order.
                context.ScheduleFunc(_invokerActivity, proxy
                    , operation.Item1.GetParameters().Select(parameter => Parameters[parameter.Name].Get(context)).ToArray()
                    , OnInvokeComplete);
            }
            catch(Exception faulted)
            {
                // An exception raised while building the argument array or scheduling is replaced
                // by its inner exception when it has one.
                if (faulted.InnerException != null)
                    throw faulted.InnerException;
                throw;
            }
        }

        private ActivityFunc<AWcfProxy, object[], TResult> _invokerActivity;

        /// <summary>
        /// Starts empty so the first CacheMetadata pass has nothing to remove.
        /// </summary>
        private Constraint[] _cacheConstraints = new Constraint[0];

        /// <summary>
        /// Runs when the scheduled function completes and stores its result in the Result argument.
        /// </summary>
        private void OnInvokeComplete(NativeActivityContext context, ActivityInstance completedInstance,TResult result)
        {
            Result.Set(context, result);
        }

        /// <summary>
        /// Catch handlers added here before metadata caching replace the default rethrow in the
        /// invoker's TryCatch.
        /// </summary>
        protected List<Catch> _invokercatches = new List<Catch>();
    }
}
