// Stand-in of the WF4 runtime (System.Activities) for running under Mono, which lacks it.
// A small interpreter written from what the project calls, with the framework's public names.
using System.Activities.Validation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace System.Activities
{
    /// <summary>Base of every activity.</summary>
    public abstract class Activity
    {
        private string displayName;
        internal readonly Collection<Constraint> constraints = new Collection<Constraint>();

        // Metadata of the current run, set by Cache.
        internal List<RuntimeArgument> MetaArguments = new List<RuntimeArgument>();
        internal List<Activity> MetaChildren = new List<Activity>();
        internal List<ActivityDelegate> MetaDelegates = new List<ActivityDelegate>();
        internal List<Variable> MetaVariables = new List<Variable>();
        internal List<ValidationError> MetaErrors = new List<ValidationError>();

        protected Activity()
        {
        }

        /// <summary>Name used in messages; the type's name by default.</summary>
        public string DisplayName
        {
            get { return displayName ?? GetType().Name; }
            set { displayName = value; }
        }

        /// <summary>Constraints run by ActivityValidationServices.Validate.</summary>
        protected Collection<Constraint> Constraints
        {
            get { return constraints; }
        }

        public override string ToString()
        {
            return DisplayName;
        }

        internal virtual void OnCache()
        {
        }

        internal virtual void OnExecute(ActivityInstance instance)
        {
            throw new NotSupportedException("Activity type " + GetType() + " is not supported by the WF4 stand-in; derive from NativeActivity.");
        }

        /// <summary>Offers a fault of a child to this activity; true when handled.</summary>
        internal virtual bool OnChildFaulted(ActivityInstance instance, ActivityInstance child, ExceptionDispatchInfo fault)
        {
            return false;
        }

        /// <summary>Runs CacheMetadata, fills unset argument properties, checks required arguments.</summary>
        internal void Cache(List<ValidationError> errors)
        {
            MetaArguments = new List<RuntimeArgument>();
            MetaChildren = new List<Activity>();
            MetaDelegates = new List<ActivityDelegate>();
            MetaVariables = new List<Variable>();
            MetaErrors = new List<ValidationError>();
            OnCache();
            foreach (var argument in MetaArguments)
            {
                if (argument.BoundArgument == null)
                    argument.BoundArgument = CreateEmptyArgument(argument);
                if (argument.IsRequired && argument.BoundArgument.expression == null)
                    MetaErrors.Add(new ValidationError(string.Format(
                        "Value for a required activity argument '{0}' was not supplied.", argument.Name), false, argument.Name));
            }
            foreach (var error in MetaErrors)
            {
                error.Source = this;
                errors.Add(error);
            }
        }

        internal void DeclareArgument(RuntimeArgument argument, Argument bound)
        {
            argument.BoundArgument = bound;
            MetaArguments.Add(argument);
        }

        /// <summary>What NativeActivity.CacheMetadata does by default: declares the public argument properties.</summary>
        internal void DeclareArgumentProperties()
        {
            foreach (var property in ArgumentProperties())
            {
                var value = (Argument)property.GetValue(this, null);
                if (MetaArguments.Any(a => a.Name == property.Name || (value != null && a.BoundArgument == value)))
                    continue;
                var type = value != null ? value.ArgumentType
                    : property.PropertyType.IsGenericType ? property.PropertyType.GetGenericArguments()[0] : typeof(object);
                var direction = value != null ? value.Direction
                    : typeof(OutArgument).IsAssignableFrom(property.PropertyType) ? ArgumentDirection.Out : ArgumentDirection.In;
                DeclareArgument(new RuntimeArgument(property.Name, type, direction), value);
            }
        }

        private IEnumerable<PropertyInfo> ArgumentProperties()
        {
            var seen = new HashSet<string>();
            for (var type = GetType(); type != null && type != typeof(Activity); type = type.BaseType)
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (typeof(Argument).IsAssignableFrom(property.PropertyType) && property.GetGetMethod() != null
                        && property.GetIndexParameters().Length == 0 && seen.Add(property.Name))
                        yield return property;
        }

        private Argument CreateEmptyArgument(RuntimeArgument argument)
        {
            var property = ArgumentProperties().FirstOrDefault(p => p.Name == argument.Name);
            var value = property == null ? null : (Argument)property.GetValue(this, null);
            if (value != null)
                return value;
            value = property != null && !property.PropertyType.IsAbstract
                ? (Argument)Activator.CreateInstance(property.PropertyType)
                : Argument.Create(argument.Type, argument.Direction);
            if (property != null && property.GetSetMethod() != null && property.PropertyType.IsInstanceOfType(value))
                property.SetValue(this, value, null);
            return value;
        }

        /// <summary>Argument expressions, variable defaults, children and delegate handlers.</summary>
        internal IEnumerable<Activity> AllChildren()
        {
            foreach (var argument in MetaArguments)
                if (argument.BoundArgument != null && argument.BoundArgument.expression != null)
                    yield return argument.BoundArgument.expression;
            foreach (var variable in MetaVariables)
                if (variable.DefaultCore != null)
                    yield return variable.DefaultCore;
            foreach (var child in MetaChildren)
                yield return child;
            foreach (var activityDelegate in MetaDelegates)
                if (activityDelegate.Handler != null)
                    yield return activityDelegate.Handler;
        }
    }

    /// <summary>An activity that produces a value.</summary>
    public abstract class ActivityWithResult : Activity
    {
        internal RuntimeArgument ResultRuntimeArgument;

        internal ActivityWithResult()
        {
        }

        internal void SetResult(ActivityInstance instance, object value)
        {
            instance.Arguments[ResultRuntimeArgument.BoundArgument] = value;
        }
    }

    /// <summary>An activity that produces a value of type TResult.</summary>
    public abstract class Activity<TResult> : ActivityWithResult
    {
        protected Activity()
        {
        }

        /// <summary>The argument receiving the value.</summary>
        public OutArgument<TResult> Result { get; set; }

        internal override void OnCache()
        {
            if (Result == null)
                Result = new OutArgument<TResult>();
            ResultRuntimeArgument = new RuntimeArgument("Result", typeof(TResult), ArgumentDirection.Out);
            DeclareArgument(ResultRuntimeArgument, Result);
        }

        public static Activity<TResult> FromVariable(Variable variable)
        {
            return new LocationValue<TResult>(variable);
        }

        public static Activity<TResult> FromVariable(Variable<TResult> variable)
        {
            return new LocationValue<TResult>(variable);
        }

        /// <summary>Not called itself, but it makes a Variable argument prefer the Variable overloads (e.g. new InArgument&lt;T&gt;(variable)).</summary>
        public static implicit operator Activity<TResult>(Variable variable)
        {
            return FromVariable(variable);
        }

        public static implicit operator Activity<TResult>(Variable<TResult> variable)
        {
            return FromVariable(variable);
        }
    }

    /// <summary>An activity written against the runtime: declares its metadata and schedules work.</summary>
    public abstract class NativeActivity : Activity
    {
        protected NativeActivity()
        {
        }

        /// <summary>By default declares the public argument properties not declared yet.</summary>
        protected virtual void CacheMetadata(NativeActivityMetadata metadata)
        {
            DeclareArgumentProperties();
        }

        /// <summary>Runs the activity; scheduled work runs after it returns.</summary>
        protected abstract void Execute(NativeActivityContext context);

        internal override void OnCache()
        {
            CacheMetadata(new NativeActivityMetadata(this));
        }

        internal override void OnExecute(ActivityInstance instance)
        {
            Execute(new NativeActivityContext(instance));
        }
    }

    /// <summary>What a NativeActivity declares to the runtime in CacheMetadata.</summary>
    public struct NativeActivityMetadata
    {
        private readonly Activity activity;

        internal NativeActivityMetadata(Activity activity)
        {
            this.activity = activity;
        }

        /// <summary>Binds an argument object to a runtime argument.</summary>
        public void Bind(Argument binding, RuntimeArgument argument)
        {
            argument.BoundArgument = binding;
        }

        /// <summary>Declares a runtime argument.</summary>
        public void AddArgument(RuntimeArgument argument)
        {
            activity.MetaArguments.Add(argument);
        }

        /// <summary>Declares a child the activity may schedule.</summary>
        public void AddChild(Activity child)
        {
            if (child != null)
                activity.MetaChildren.Add(child);
        }

        /// <summary>Declares a delegate the activity may schedule.</summary>
        public void AddDelegate(ActivityDelegate activityDelegate)
        {
            if (activityDelegate != null)
                activity.MetaDelegates.Add(activityDelegate);
        }

        /// <summary>Declares a private delegate the activity may schedule.</summary>
        public void AddImplementationDelegate(ActivityDelegate activityDelegate)
        {
            AddDelegate(activityDelegate);
        }

        /// <summary>Declares a variable visible to the activity and its children.</summary>
        public void AddVariable(Variable variable)
        {
            if (variable != null)
                activity.MetaVariables.Add(variable);
        }
    }

    /// <summary>The environment of a running activity instance.</summary>
    public class ActivityContext
    {
        internal ActivityContext(ActivityInstance instance)
        {
            Instance = instance;
        }

        internal ActivityInstance Instance { get; private set; }

        /// <summary>The host extension of type T (exact type first, then assignable), or null.</summary>
        public T GetExtension<T>() where T : class
        {
            return Instance.Runtime.GetExtension<T>();
        }
    }

    /// <summary>Context of a NativeActivity: schedules children and delegates.</summary>
    public class NativeActivityContext : ActivityContext
    {
        internal NativeActivityContext(ActivityInstance instance)
            : base(instance)
        {
        }

        public ActivityInstance ScheduleActivity(Activity activity)
        {
            return ScheduleActivity(activity, (CompletionCallback)null);
        }

        /// <summary>Queues a child; onCompleted runs when it completes.</summary>
        public ActivityInstance ScheduleActivity(Activity activity, CompletionCallback onCompleted)
        {
            return Instance.Runtime.Schedule(Instance, activity, null,
                onCompleted == null ? null : new Action<NativeActivityContext, ActivityInstance>((c, i) => onCompleted(c, i)));
        }

        /// <summary>Queues a child with a result; onCompleted gets the result.</summary>
        public ActivityInstance ScheduleActivity<TResult>(Activity<TResult> activity, CompletionCallback<TResult> onCompleted = null)
        {
            return Instance.Runtime.Schedule(Instance, activity, null,
                onCompleted == null ? null : new Action<NativeActivityContext, ActivityInstance>((c, i) => onCompleted(c, i, Values.Cast<TResult>(i.ResultValue))));
        }

        public ActivityInstance ScheduleAction<T>(ActivityAction<T> activityAction, T argument, CompletionCallback onCompleted = null)
        {
            return Instance.Runtime.Schedule(Instance, activityAction.Handler, i => i.Declare(activityAction.Argument, argument),
                onCompleted == null ? null : new Action<NativeActivityContext, ActivityInstance>((c, i) => onCompleted(c, i)));
        }

        /// <summary>Queues the handler of a function; onCompleted gets the final value of its Result.
        /// The stand-in does not call onFaulted: a fault goes up to the nearest TryCatch.</summary>
        public ActivityInstance ScheduleFunc<T1, T2, TResult>(ActivityFunc<T1, T2, TResult> activityFunc, T1 argument1, T2 argument2,
            CompletionCallback<TResult> onCompleted = null, FaultCallback onFaulted = null)
        {
            return Instance.Runtime.Schedule(Instance, activityFunc.Handler, i =>
            {
                i.Declare(activityFunc.Argument1, argument1);
                i.Declare(activityFunc.Argument2, argument2);
                i.Declare(activityFunc.Result, default(TResult));
            }, onCompleted == null ? null : new Action<NativeActivityContext, ActivityInstance>((c, i) => onCompleted(c, i,
                activityFunc.Result == null ? default(TResult) : Values.Cast<TResult>(i.GetLocation(activityFunc.Result)))));
        }
    }

    /// <summary>Called in the parent's context when a scheduled child completes.</summary>
    public delegate void CompletionCallback(NativeActivityContext context, ActivityInstance completedInstance);

    /// <summary>Called in the parent's context when a scheduled child with a result completes.</summary>
    public delegate void CompletionCallback<TResult>(NativeActivityContext context, ActivityInstance completedInstance, TResult result);

    /// <summary>Called in the parent's context when a scheduled child faults (not called by this stand-in).</summary>
    public delegate void FaultCallback(NativeActivityFaultContext faultContext, Exception propagatedException, ActivityInstance propagatedFrom);

    /// <summary>The context of a FaultCallback.</summary>
    public sealed class NativeActivityFaultContext : NativeActivityContext
    {
        internal NativeActivityFaultContext(ActivityInstance instance)
            : base(instance)
        {
        }
    }

    /// <summary>Marks an argument property as required (not read by this stand-in).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute
    {
    }

    /// <summary>Thrown when a workflow's metadata is invalid (e.g. a required argument is unset).</summary>
    [Serializable]
    public class InvalidWorkflowException : Exception
    {
        public InvalidWorkflowException(string message)
            : base(message)
        {
        }
    }
}
