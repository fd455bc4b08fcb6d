// Stand-in of the WF4 runtime (System.Activities) for running under Mono, which lacks it.
// Design-time validation: constraints run by ActivityValidationServices.Validate.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Activities.Validation
{
    /// <summary>A rule checked for an activity by ActivityValidationServices.Validate.</summary>
    public abstract class Constraint : NativeActivity
    {
        internal Constraint()
        {
        }

        protected sealed override void Execute(NativeActivityContext context)
        {
            throw new NotSupportedException("A Constraint runs only in ActivityValidationServices.Validate.");
        }

        internal abstract void Run(WorkflowRuntime runtime, Activity toValidate, ValidationContext context);
    }

    /// <summary>A constraint whose Body gets the activity under check and a ValidationContext.</summary>
    public sealed class Constraint<T> : Constraint
    {
        public ActivityAction<T, ValidationContext> Body { get; set; }

        internal override void Run(WorkflowRuntime runtime, Activity toValidate, ValidationContext context)
        {
            var body = Body;
            if (body == null || !(toValidate is T))
                return;
            runtime.RunDelegate(body, instance =>
            {
                instance.Declare(body.Argument1, toValidate);
                instance.Declare(body.Argument2, context);
            });
        }
    }

    /// <summary>What a constraint knows of the activity under check.</summary>
    public sealed class ValidationContext
    {
        internal ValidationContext(Activity target, WorkflowRuntime runtime)
        {
            Target = target;
            Runtime = runtime;
        }

        internal Activity Target { get; private set; }

        internal WorkflowRuntime Runtime { get; private set; }
    }

    /// <summary>Adds a validation error (or warning) when Assertion is false.</summary>
    public sealed class AssertValidation : NativeActivity
    {
        public InArgument<bool> Assertion { get; set; }

        public InArgument<string> Message { get; set; }

        public InArgument<string> PropertyName { get; set; }

        public InArgument<bool> IsWarning { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            Declare(metadata, "Assertion", typeof(bool), Assertion, true);
            Declare(metadata, "Message", typeof(string), Message, false);
            Declare(metadata, "PropertyName", typeof(string), PropertyName, false);
            Declare(metadata, "IsWarning", typeof(bool), IsWarning, false);
        }

        private static void Declare(NativeActivityMetadata metadata, string name, Type type, Argument argument, bool isRequired)
        {
            var runtimeArgument = new RuntimeArgument(name, type, ArgumentDirection.In, isRequired);
            metadata.Bind(argument, runtimeArgument);
            metadata.AddArgument(runtimeArgument);
        }

        protected override void Execute(NativeActivityContext context)
        {
            if (Assertion.Get(context))
                return;
            var runtime = context.Instance.Runtime;
            runtime.ValidationErrors.Add(new ValidationError(Message.Get(context), IsWarning.Get(context), PropertyName.Get(context))
            {
                Source = runtime.ValidationTarget
            });
        }
    }

    /// <summary>The parents of the activity under check, nearest first.</summary>
    public sealed class GetParentChain : Activity<IEnumerable<Activity>>
    {
        public InArgument<ValidationContext> ValidationContext { get; set; }

        internal override void OnCache()
        {
            base.OnCache();
            DeclareArgument(new RuntimeArgument("ValidationContext", typeof(ValidationContext), ArgumentDirection.In, true), ValidationContext);
        }

        internal override void OnExecute(ActivityInstance instance)
        {
            var context = ValidationContext.Get(new ActivityContext(instance));
            var parents = new List<Activity>();
            Activity parent;
            for (var activity = context.Target; context.Runtime.Parents.TryGetValue(activity, out parent) && !parents.Contains(parent); activity = parent)
                parents.Add(parent);
            SetResult(instance, parents);
        }
    }

    /// <summary>Every activity below the activity under check (children, expressions, delegate handlers).</summary>
    public sealed class GetChildSubtree : Activity<IEnumerable<Activity>>
    {
        public InArgument<ValidationContext> ValidationContext { get; set; }

        internal override void OnCache()
        {
            base.OnCache();
            DeclareArgument(new RuntimeArgument("ValidationContext", typeof(ValidationContext), ArgumentDirection.In, true), ValidationContext);
        }

        internal override void OnExecute(ActivityInstance instance)
        {
            var context = ValidationContext.Get(new ActivityContext(instance));
            var seen = new HashSet<Activity> { context.Target };
            var subtree = new List<Activity>();
            var pending = new Stack<Activity>(context.Target.AllChildren().Reverse());
            while (pending.Count > 0)
            {
                var activity = pending.Pop();
                if (!seen.Add(activity))
                    continue;
                subtree.Add(activity);
                foreach (var child in activity.AllChildren().Reverse())
                    pending.Push(child);
            }
            SetResult(instance, subtree);
        }
    }

    /// <summary>Checks a workflow without running it (WorkflowInvoker runs the same checks before the run).</summary>
    public static class ActivityValidationServices
    {
        /// <summary>Caches the metadata of the tree, then runs every activity's constraints; collects, does not throw.</summary>
        public static ValidationResults Validate(Activity toValidate)
        {
            var runtime = new WorkflowRuntime(new object[0]);
            runtime.Walk(toValidate, null);
            return new ValidationResults(RunConstraints(runtime));
        }

        /// <summary>The metadata errors of a walked tree, then what its activities' constraints report.</summary>
        internal static List<ValidationError> RunConstraints(WorkflowRuntime runtime)
        {
            var errors = new List<ValidationError>(runtime.MetadataErrors);
            runtime.ValidationErrors = errors;
            foreach (var activity in runtime.Tree.ToList())
                foreach (var constraint in activity.constraints.ToList())
                {
                    runtime.ValidationTarget = activity;
                    try
                    {
                        constraint.Run(runtime, activity, new ValidationContext(activity, runtime));
                    }
                    catch (Exception e)
                    {
                        errors.Add(new ValidationError(string.Format("Constraint '{0}' failed on '{1}': {2}",
                            constraint.DisplayName, activity.DisplayName, e.Message), false, null) { Source = activity });
                    }
                }
            return errors;
        }
    }

    /// <summary>The errors and warnings found by Validate.</summary>
    public class ValidationResults
    {
        public ValidationResults(IList<ValidationError> allValidationErrors)
        {
            // This stub keeps only the errors and drops warnings, whereas the WF4
            // ValidationResults also exposes them through a Warnings collection.
            Errors = new ReadOnlyCollection<ValidationError>(allValidationErrors.Where(e => !e.IsWarning).ToList());
        }

        public ReadOnlyCollection<ValidationError> Errors { get; private set; }
    }

    /// <summary>One validation error or warning.</summary>
    public class ValidationError
    {
        public ValidationError(string message, bool isWarning, string propertyName)
        {
            Message = message;
            IsWarning = isWarning;
            PropertyName = propertyName;
        }

        public string Message { get; internal set; }

        public bool IsWarning { get; private set; }

        public string PropertyName { get; private set; }

        /// <summary>The activity the error is about.</summary>
        public Activity Source { get; internal set; }

        public override string ToString()
        {
            return string.Format("{0}: {1} (activity '{2}', property '{3}')", IsWarning ? "Warning" : "Error", Message,
                Source == null ? null : Source.DisplayName, PropertyName);
        }
    }
}
