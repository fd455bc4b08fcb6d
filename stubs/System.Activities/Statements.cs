// Stand-in of the WF4 runtime (System.Activities) for running under Mono, which lacks it.
// The built-in statements the project uses.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace System.Activities.Statements
{
    /// <summary>Runs its activities one after the other, with its variables in scope.</summary>
    public sealed class Sequence : NativeActivity
    {
        private readonly Collection<Variable> variables = new Collection<Variable>();
        private readonly Collection<Activity> activities = new Collection<Activity>();

        public Collection<Variable> Variables
        {
            get { return variables; }
        }

        public Collection<Activity> Activities
        {
            get { return activities; }
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            foreach (var variable in variables)
                metadata.AddVariable(variable);
            foreach (var activity in activities)
                metadata.AddChild(activity);
        }

        protected override void Execute(NativeActivityContext context)
        {
            ScheduleFrom(context, 0);
        }

        private void ScheduleFrom(NativeActivityContext context, int index)
        {
            while (index < activities.Count && activities[index] == null)
                index++;
            if (index >= activities.Count)
                return;
            context.Instance.Data = index;
            context.ScheduleActivity(activities[index], OnChildCompleted);
        }

        private void OnChildCompleted(NativeActivityContext context, ActivityInstance completedInstance)
        {
            ScheduleFrom(context, (int)context.Instance.Data + 1);
        }
    }

    /// <summary>Runs Body while Condition is true.</summary>
    public sealed class While : NativeActivity
    {
        /// <summary>
        /// This stub has no Variables collection, unlike the WF4 While.
        /// </summary>
        public Activity<bool> Condition { get; set; }

        public Activity Body { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.AddChild(Condition);
            metadata.AddChild(Body);
        }

        protected override void Execute(NativeActivityContext context)
        {
            context.ScheduleActivity(Condition, OnConditionCompleted);
        }

        private void OnConditionCompleted(NativeActivityContext context, ActivityInstance completedInstance, bool result)
        {
            if (!result)
                return;
            if (Body != null)
                context.ScheduleActivity(Body, OnBodyCompleted);
            else
                context.ScheduleActivity(Condition, OnConditionCompleted);
        }

        private void OnBodyCompleted(NativeActivityContext context, ActivityInstance completedInstance)
        {
            context.ScheduleActivity(Condition, OnConditionCompleted);
        }
    }

    /// <summary>Runs Then or Else after Condition.</summary>
    public sealed class If : NativeActivity
    {
        public If()
        {
        }

        public If(Activity<bool> condition)
        {
            Condition = new InArgument<bool>(condition);
        }

        public InArgument<bool> Condition { get; set; }

        public Activity Then { get; set; }

        public Activity Else { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var condition = new RuntimeArgument("Condition", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(Condition, condition);
            metadata.AddArgument(condition);
            metadata.AddChild(Then);
            metadata.AddChild(Else);
        }

        protected override void Execute(NativeActivityContext context)
        {
            var branch = Condition.Get(context) ? Then : Else;
            if (branch != null)
                context.ScheduleActivity(branch);
        }
    }

    /// <summary>Writes Value to To.</summary>
    public sealed class Assign<T> : NativeActivity
    {
        public OutArgument<T> To { get; set; }

        public InArgument<T> Value { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var to = new RuntimeArgument("To", typeof(T), ArgumentDirection.Out, true);
            metadata.Bind(To, to);
            metadata.AddArgument(to);
            var value = new RuntimeArgument("Value", typeof(T), ArgumentDirection.In, true);
            metadata.Bind(Value, value);
            metadata.AddArgument(value);
        }

        protected override void Execute(NativeActivityContext context)
        {
            To.Set(context, Value.Get(context));
        }
    }

    /// <summary>Runs Try; a fault of Try goes to the best fitting Catch.</summary>
    public sealed class TryCatch : NativeActivity
    {
        /// <summary>
        /// This stub has only Try and Catches, with no Finally or Variables as the WF4 TryCatch
        /// has.
        /// </summary>
        private readonly Collection<Catch> catches = new Collection<Catch>();

        public Activity Try { get; set; }

        public Collection<Catch> Catches
        {
            get { return catches; }
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.AddChild(Try);
            foreach (var handler in catches)
                if (handler != null)
                    metadata.AddDelegate(handler.ActionCore);
        }

        protected override void Execute(NativeActivityContext context)
        {
            var state = new State();
            context.Instance.Data = state;
            if (Try != null)
                state.TryInstance = context.ScheduleActivity(Try);
        }

        internal override bool OnChildFaulted(ActivityInstance instance, ActivityInstance child, ExceptionDispatchInfo fault)
        {
            var state = (State)instance.Data;
            if (child != state.TryInstance)
                return false;
            var exception = fault.SourceException;
            Catch best = null;
            foreach (var handler in catches)
                if (handler != null && handler.ExceptionType.IsInstanceOfType(exception)
                    && (best == null || (best.ExceptionType != handler.ExceptionType && best.ExceptionType.IsAssignableFrom(handler.ExceptionType))))
                    best = handler;
            if (best == null)
                return false;
            state.TryInstance = null;
            state.Fault = fault;
            state.HandlerInstance = best.Schedule(new NativeActivityContext(instance), exception);
            return true;
        }

        internal sealed class State
        {
            internal ActivityInstance TryInstance;
            internal ActivityInstance HandlerInstance;
            internal ExceptionDispatchInfo Fault;
        }
    }

    /// <summary>A handler of TryCatch.</summary>
    public abstract class Catch
    {
        internal Catch()
        {
        }

        public abstract Type ExceptionType { get; }

        internal abstract ActivityDelegate ActionCore { get; }

        internal abstract ActivityInstance Schedule(NativeActivityContext context, Exception exception);
    }

    /// <summary>Handles exceptions of type TException with Action.</summary>
    public sealed class Catch<TException> : Catch where TException : Exception
    {
        public ActivityAction<TException> Action { get; set; }

        public override Type ExceptionType
        {
            get { return typeof(TException); }
        }

        internal override ActivityDelegate ActionCore
        {
            get { return Action; }
        }

        internal override ActivityInstance Schedule(NativeActivityContext context, Exception exception)
        {
            return Action == null ? null : context.ScheduleAction(Action, (TException)exception);
        }
    }

    /// <summary>Inside a Catch's handler: throws the caught exception again to the next level.</summary>
    public sealed class Rethrow : NativeActivity
    {
        /// <summary>
        /// This stub declares no constraint, so a Rethrow placed outside a Catch's handler is found
        /// only when it runs, by the InvalidOperationException in Execute. The WF4 Rethrow reports
        /// that placement as a validation error.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
        }

        protected override void Execute(NativeActivityContext context)
        {
            for (ActivityInstance child = context.Instance, parent = child.Parent; parent != null; child = parent, parent = parent.Parent)
            {
                var state = parent.Data as TryCatch.State;
                if (state != null && state.HandlerInstance == child)
                    state.Fault.Throw();
            }
            throw new InvalidOperationException("Rethrow ran outside the handler of a Catch.");
        }
    }

    /// <summary>Waits for Duration (sleeps on the workflow's thread).</summary>
    public sealed class Delay : NativeActivity
    {
        public InArgument<TimeSpan> Duration { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var duration = new RuntimeArgument("Duration", typeof(TimeSpan), ArgumentDirection.In, true);
            metadata.Bind(Duration, duration);
            metadata.AddArgument(duration);
        }

        protected override void Execute(NativeActivityContext context)
        {
            var duration = Duration.Get(context);
            // This stub blocks the workflow's thread with Thread.Sleep for the whole duration,
            // whereas the WF4 Delay creates a timer bookmark so that the workflow can go idle
            // while it waits.
            if (duration > TimeSpan.Zero)
                Thread.Sleep(duration);
        }
    }

    /// <summary>Runs Body for each of Values, one after the other.</summary>
    public sealed class ForEach<T> : NativeActivity
    {
        public InArgument<IEnumerable<T>> Values { get; set; }

        public ActivityAction<T> Body { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var values = new RuntimeArgument("Values", typeof(IEnumerable<T>), ArgumentDirection.In, true);
            metadata.Bind(Values, values);
            metadata.AddArgument(values);
            metadata.AddDelegate(Body);
        }

        protected override void Execute(NativeActivityContext context)
        {
            context.Instance.Data = Values.Get(context).GetEnumerator();
            Next(context);
        }

        private void Next(NativeActivityContext context)
        {
            var enumerator = (IEnumerator<T>)context.Instance.Data;
            while (enumerator.MoveNext())
                if (Body != null)
                {
                    context.ScheduleAction(Body, enumerator.Current, OnBodyCompleted);
                    return;
                }
            enumerator.Dispose();
        }

        private void OnBodyCompleted(NativeActivityContext context, ActivityInstance completedInstance)
        {
            Next(context);
        }
    }

    /// <summary>Calls a public method by reflection; an exception of the method comes out unwrapped.</summary>
    public sealed class InvokeMethod : NativeActivity
    {
        private readonly Collection<Type> genericTypeArguments = new Collection<Type>();
        private readonly Collection<Argument> parameters = new Collection<Argument>();

        /// <summary>Object whose instance method is called.</summary>
        public InArgument TargetObject { get; set; }

        /// <summary>Type whose static method is called when there is no TargetObject.</summary>
        public Type TargetType { get; set; }

        public string MethodName { get; set; }

        public Collection<Type> GenericTypeArguments
        {
            get { return genericTypeArguments; }
        }

        public Collection<Argument> Parameters
        {
            get { return parameters; }
        }

        public OutArgument Result { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            if (TargetObject != null)
                Declare(metadata, "TargetObject", TargetObject);
            for (var i = 0; i < parameters.Count; i++)
                Declare(metadata, "Parameter" + i, parameters[i]);
            if (Result != null)
                Declare(metadata, "Result", Result);
        }

        private static void Declare(NativeActivityMetadata metadata, string name, Argument argument)
        {
            var runtimeArgument = new RuntimeArgument(name, argument.ArgumentType, argument.Direction);
            metadata.Bind(argument, runtimeArgument);
            metadata.AddArgument(runtimeArgument);
        }

        protected override void Execute(NativeActivityContext context)
        {
            var target = TargetObject == null ? null : TargetObject.Get(context);
            var type = target != null ? target.GetType() : TargetType;
            var values = parameters.Select(p => p.Get(context)).ToArray();
            // This stub picks the overload at run time from the runtime types of the argument
            // values, and throws InvalidOperationException when none fits. The WF4 InvokeMethod
            // resolves the method from the arguments' declared types while caching metadata, and
            // reports a missing method as a validation error.
            var method = FindMethod(type, target == null, values);
            object result = null;
            try
            {
                result = method.Invoke(target, values);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            if (Result != null && method.ReturnType != typeof(void))
                Result.Set(context, result);
        }

        private MethodInfo FindMethod(Type type, bool isStatic, object[] values)
        {
            var flags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            foreach (var candidate in type.GetMethods(flags))
            {
                if (candidate.Name != MethodName)
                    continue;
                var method = candidate;
                if (genericTypeArguments.Count > 0)
                {
                    if (!method.IsGenericMethodDefinition || method.GetGenericArguments().Length != genericTypeArguments.Count)
                        continue;
                    try
                    {
                        method = method.MakeGenericMethod(genericTypeArguments.ToArray());
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }
                }
                else if (method.IsGenericMethodDefinition)
                    continue;
                var methodParameters = method.GetParameters();
                if (methodParameters.Length == values.Length
                    && methodParameters.Select((p, i) => Fits(p.ParameterType, values[i])).All(fits => fits))
                    return method;
            }
            throw new InvalidOperationException(string.Format("InvokeMethod: {0} has no public {1}method '{2}'{3} taking {4} parameter(s) of the given types.",
                type, isStatic ? "static " : "", MethodName,
                genericTypeArguments.Count > 0 ? "<" + string.Join(", ", genericTypeArguments.Select(t => t.Name)) + ">" : "", values.Length));
        }

        private static bool Fits(Type parameterType, object value)
        {
            return value == null
                ? !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null
                : parameterType.IsInstanceOfType(value);
        }
    }
}
