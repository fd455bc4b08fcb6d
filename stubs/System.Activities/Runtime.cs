// Stand-in of the WF4 runtime (System.Activities) for running under Mono, which lacks it.
// The interpreter: activity instances, a work stack on the invoking thread, faults, WorkflowInvoker.
using System.Activities.Hosting;
using System.Activities.Validation;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace System.Activities
{
    public enum ActivityInstanceState
    {
        Executing,
        /// <summary>
        /// Has no Canceled member, unlike WF4's ActivityInstanceState; the instances here end only
        /// Closed or Faulted.
        /// </summary>
        Closed,
        Faulted
    }

    /// <summary>One run of an activity: its argument values, variables and children.</summary>
    public sealed class ActivityInstance
    {
        internal readonly WorkflowRuntime Runtime;
        internal readonly ActivityInstance Parent;
        internal readonly List<ActivityInstance> Children = new List<ActivityInstance>();
        internal readonly Dictionary<Argument, object> Arguments = new Dictionary<Argument, object>();
        internal Scheduler Scheduler;
        internal int Pending;
        internal object Data;
        internal Action<NativeActivityContext, ActivityInstance> Callback;
        private Dictionary<object, object> locations;

        internal ActivityInstance(WorkflowRuntime runtime, Activity activity, ActivityInstance parent)
        {
            Runtime = runtime;
            Activity = activity;
            Parent = parent;
            Scheduler = parent == null ? null : parent.Scheduler;
        }

        public Activity Activity { get; private set; }

        public ActivityInstanceState State { get; internal set; }

        internal object ResultValue
        {
            get
            {
                var activity = Activity as ActivityWithResult;
                object value;
                if (activity == null || activity.ResultRuntimeArgument == null
                    || !Arguments.TryGetValue(activity.ResultRuntimeArgument.BoundArgument, out value))
                    return null;
                return value;
            }
        }

        internal object GetArgument(Argument argument)
        {
            object value;
            if (!Arguments.TryGetValue(argument, out value))
                throw Undeclared(argument);
            return value;
        }

        internal void SetArgument(Argument argument, object value)
        {
            if (!Arguments.ContainsKey(argument))
                throw Undeclared(argument);
            Arguments[argument] = value;
        }

        private Exception Undeclared(Argument argument)
        {
            return new InvalidOperationException(string.Format(
                "An argument of type {0} is used by activity '{1}', which did not declare it (declare it in CacheMetadata).",
                argument.ArgumentType, Activity == null ? "?" : Activity.DisplayName));
        }

        /// <summary>Creates a variable or delegate argument in this instance.</summary>
        internal void Declare(object reference, object value)
        {
            if (reference == null)
                return;
            if (locations == null)
                locations = new Dictionary<object, object>();
            locations[reference] = value;
        }

        internal object GetLocation(object reference)
        {
            return Owner(reference).locations[reference];
        }

        internal void SetLocation(object reference, object value)
        {
            Owner(reference).locations[reference] = value;
        }

        /// <summary>The visible variable or delegate argument of that name.</summary>
        internal bool TryGetByName(string name, out object value)
        {
            for (var instance = this; instance != null; instance = instance.Parent)
                if (instance.locations != null)
                    foreach (var location in instance.locations)
                    {
                        var variable = location.Key as Variable;
                        var delegateArgument = location.Key as DelegateArgument;
                        if ((variable != null && variable.Name == name) || (delegateArgument != null && delegateArgument.Name == name))
                        {
                            value = location.Value;
                            return true;
                        }
                    }
            value = null;
            return false;
        }

        private ActivityInstance Owner(object reference)
        {
            for (var instance = this; instance != null; instance = instance.Parent)
                if (instance.locations != null && instance.locations.ContainsKey(reference))
                    return instance;
            var variable = reference as Variable;
            throw new InvalidOperationException(string.Format("{0} '{1}' is not visible from activity '{2}'.",
                variable != null ? "Variable" : "Delegate argument", variable != null ? variable.Name : ((DelegateArgument)reference).Name,
                Activity == null ? "?" : Activity.DisplayName));
        }

        internal void Abort()
        {
            if (State == ActivityInstanceState.Executing)
                State = ActivityInstanceState.Faulted;
            foreach (var child in Children)
                child.Abort();
            Children.Clear();
        }
    }

    /// <summary>A work stack run to completion; nested ones evaluate expressions.</summary>
    internal sealed class Scheduler
    {
        internal readonly Stack<Action> Work = new Stack<Action>();
        internal readonly ActivityInstance Root;
        internal ExceptionDispatchInfo Fault;

        internal Scheduler(ActivityInstance root)
        {
            Root = root;
        }
    }

    /// <summary>State of one WorkflowInvoker run or one validation.</summary>
    internal sealed class WorkflowRuntime
    {
        private readonly IList<object> extensions;
        private readonly HashSet<Activity> cached = new HashSet<Activity>();
        internal readonly Dictionary<Activity, Activity> Parents = new Dictionary<Activity, Activity>();
        internal readonly List<Activity> Tree = new List<Activity>();
        internal readonly List<ValidationError> MetadataErrors = new List<ValidationError>();
        internal List<ValidationError> ValidationErrors;
        internal Activity ValidationTarget;

        internal WorkflowRuntime(IList<object> extensions)
        {
            this.extensions = extensions;
        }

        internal T GetExtension<T>() where T : class
        {
            return extensions.FirstOrDefault(e => e != null && e.GetType() == typeof(T)) as T
                ?? extensions.OfType<T>().FirstOrDefault();
        }

        internal static IDictionary<string, object> Invoke(Activity workflow, IList<object> extensions)
        {
            var runtime = new WorkflowRuntime(extensions);
            runtime.Walk(workflow, null);
            var errors = ActivityValidationServices.RunConstraints(runtime).Where(e => !e.IsWarning).ToList();
            if (errors.Count > 0)
                throw InvalidWorkflow(errors);
            var root = new ActivityInstance(runtime, workflow, null);
            runtime.Run(root);
            var outputs = new Dictionary<string, object>();
            foreach (var argument in workflow.MetaArguments)
            {
                object value;
                if (argument.Direction != ArgumentDirection.In && root.Arguments.TryGetValue(argument.BoundArgument, out value))
                    outputs[argument.Name] = value;
            }
            return outputs;
        }

        internal static InvalidWorkflowException InvalidWorkflow(IEnumerable<ValidationError> errors)
        {
            return new InvalidWorkflowException("The following errors were encountered while processing the workflow tree:"
                + string.Concat(errors.Select(e => Environment.NewLine + "'" + e.Source.DisplayName + "': " + e.Message)));
        }

        /// <summary>Caches the metadata of an activity and everything below it, once per run.</summary>
        internal void Walk(Activity activity, Activity parent)
        {
            if (activity == null || !cached.Add(activity))
                return;
            if (parent != null && !Parents.ContainsKey(activity))
                Parents[activity] = parent;
            Tree.Add(activity);
            activity.Cache(MetadataErrors);
            foreach (var child in activity.AllChildren().ToList())
                Walk(child, activity);
        }

        internal void EnsureCached(Activity activity, Activity parent)
        {
            if (cached.Contains(activity))
                return;
            var known = MetadataErrors.Count;
            Walk(activity, parent);
            if (MetadataErrors.Count > known)
                throw InvalidWorkflow(MetadataErrors.Skip(known).ToList());
        }

        /// <summary>Runs an instance and all it schedules; a fault not handled inside is rethrown.</summary>
        internal void Run(ActivityInstance root)
        {
            var scheduler = new Scheduler(root);
            root.Scheduler = scheduler;
            scheduler.Work.Push(() => Start(root));
            while (scheduler.Work.Count > 0 && scheduler.Fault == null)
                scheduler.Work.Pop()();
            if (scheduler.Fault != null)
                scheduler.Fault.Throw();
        }

        /// <summary>Runs a delegate's handler on its own (constraints).</summary>
        internal void RunDelegate(ActivityDelegate activityDelegate, Action<ActivityInstance> bind)
        {
            if (activityDelegate == null || activityDelegate.Handler == null)
                return;
            EnsureCached(activityDelegate.Handler, null);
            var root = new ActivityInstance(this, activityDelegate.Handler, null);
            bind(root);
            Run(root);
        }

        /// <summary>Queues a child of parent; a null activity completes at once (empty delegate).</summary>
        internal ActivityInstance Schedule(ActivityInstance parent, Activity activity, Action<ActivityInstance> bind,
            Action<NativeActivityContext, ActivityInstance> callback)
        {
            // Walks and caches an activity that the metadata walk did not reach instead of
            // refusing it, unlike WF4, which throws when a parent schedules an activity it did not
            // declare in CacheMetadata.
            if (activity != null)
                EnsureCached(activity, parent.Activity);
            var child = new ActivityInstance(this, activity, parent) { Callback = callback };
            if (bind != null)
                bind(child);
            parent.Pending++;
            if (activity == null)
            {
                child.State = ActivityInstanceState.Closed;
                parent.Scheduler.Work.Push(() => Completed(parent, child));
            }
            else
            {
                parent.Children.Add(child);
                parent.Scheduler.Work.Push(() => Start(child));
            }
            return child;
        }

        private void Start(ActivityInstance instance)
        {
            if (instance.State != ActivityInstanceState.Executing)
                return;
            try
            {
                Prepare(instance);
                instance.Activity.OnExecute(instance);
            }
            catch (Exception e)
            {
                Fault(instance, ExceptionDispatchInfo.Capture(e));
                return;
            }
            if (instance.State == ActivityInstanceState.Executing && instance.Pending == 0)
                Complete(instance);
        }

        /// <summary>Evaluates the In arguments, then the variables' defaults.</summary>
        private void Prepare(ActivityInstance instance)
        {
            foreach (var declared in instance.Activity.MetaArguments)
            {
                var argument = declared.BoundArgument;
                if (instance.Arguments.ContainsKey(argument))
                    continue;
                instance.Arguments[argument] = argument.Direction != ArgumentDirection.Out && argument.expression != null
                    ? Evaluate(argument.expression, instance)
                    : Values.DefaultOf(argument.ArgumentType);
            }
            foreach (var variable in instance.Activity.MetaVariables)
            {
                instance.Declare(variable, Values.DefaultOf(variable.TypeCore));
                if (variable.DefaultCore != null)
                    instance.Declare(variable, Evaluate(variable.DefaultCore, instance));
            }
        }

        /// <summary>The value of an expression in the scope of an instance.</summary>
        internal object Evaluate(ActivityWithResult expression, ActivityInstance scope)
        {
            var value = expression as IValueExpression;
            if (value != null)
                return value.Evaluate(scope);
            EnsureCached(expression, scope.Activity);
            var instance = new ActivityInstance(this, expression, scope);
            Run(instance);
            return instance.ResultValue;
        }

        private void Complete(ActivityInstance instance)
        {
            try
            {
                foreach (var declared in instance.Activity.MetaArguments)
                {
                    var target = declared.BoundArgument.expression as IReferenceExpression;
                    if (declared.BoundArgument.Direction != ArgumentDirection.In && target != null)
                        target.Assign(instance, instance.Arguments[declared.BoundArgument]);
                }
            }
            catch (Exception e)
            {
                Fault(instance, ExceptionDispatchInfo.Capture(e));
                return;
            }
            instance.State = ActivityInstanceState.Closed;
            if (instance == instance.Scheduler.Root)
                return;
            var parent = instance.Parent;
            parent.Children.Remove(instance);
            instance.Scheduler.Work.Push(() => Completed(parent, instance));
        }

        private void Completed(ActivityInstance parent, ActivityInstance child)
        {
            parent.Pending--;
            if (parent.State != ActivityInstanceState.Executing)
                return;
            if (child.Callback != null)
            {
                try
                {
                    child.Callback(new NativeActivityContext(parent), child);
                }
                catch (Exception e)
                {
                    Fault(parent, ExceptionDispatchInfo.Capture(e));
                    return;
                }
            }
            if (parent.State == ActivityInstanceState.Executing && parent.Pending == 0)
                Complete(parent);
        }

        /// <summary>Carries a fault up the instance tree to the first activity that handles it.</summary>
        private void Fault(ActivityInstance instance, ExceptionDispatchInfo fault)
        {
            var scheduler = instance.Scheduler;
            instance.Abort();
            var child = instance;
            while (child != scheduler.Root && child.Parent != null)
            {
                var parent = child.Parent;
                parent.Children.Remove(child);
                parent.Pending--;
                if (parent.State == ActivityInstanceState.Executing)
                {
                    bool handled;
                    try
                    {
                        handled = parent.Activity.OnChildFaulted(parent, child, fault);
                    }
                    catch (Exception e)
                    {
                        fault = ExceptionDispatchInfo.Capture(e);
                        handled = false;
                    }
                    if (handled)
                    {
                        if (parent.State == ActivityInstanceState.Executing && parent.Pending == 0)
                            Complete(parent);
                        return;
                    }
                }
                parent.Abort();
                child = parent;
            }
            scheduler.Fault = fault;
        }
    }

    /// <summary>Runs a workflow on the calling thread.</summary>
    public sealed class WorkflowInvoker
    {
        private readonly Activity workflow;
        private readonly WorkflowInstanceExtensionManager extensions = new WorkflowInstanceExtensionManager();

        public WorkflowInvoker(Activity workflow)
        {
            // Takes a null workflow without a check, unlike WF4, whose WorkflowInvoker constructor
            // throws ArgumentNullException.
            this.workflow = workflow;
        }

        /// <summary>Host extensions, found by ActivityContext.GetExtension.</summary>
        public WorkflowInstanceExtensionManager Extensions
        {
            get { return extensions; }
        }

        /// <summary>Runs the workflow after its metadata and constraints check without errors (else InvalidWorkflowException);
        /// returns the root's out arguments. A fault comes out as the same exception.</summary>
        public IDictionary<string, object> Invoke()
        {
            return WorkflowRuntime.Invoke(workflow, extensions.Create());
        }

        public static IDictionary<string, object> Invoke(Activity workflow)
        {
            return new WorkflowInvoker(workflow).Invoke();
        }
    }
}

namespace System.Activities.Hosting
{
    using System.Collections.Generic;

    /// <summary>The extensions a host gives a workflow.</summary>
    public class WorkflowInstanceExtensionManager
    {
        private readonly List<object> singletons = new List<object>();

        public void Add(object singletonExtension)
        {
            singletons.Add(singletonExtension);
        }

        internal IList<object> Create()
        {
            return singletons.ToList();
        }
    }
}
