// Stand-in of the WF4 runtime (System.Activities) for running under Mono, which lacks it.
// Arguments, variables, delegates and the small expressions behind them.
using System.Linq.Expressions;
using LinqExpression = System.Linq.Expressions.Expression;

namespace System.Activities
{
    /// <summary>Direction of an argument.</summary>
    public enum ArgumentDirection
    {
        In,
        Out,
        InOut
    }

    /// <summary>Base of the arguments; values live in the running instance of the declaring activity.</summary>
    public abstract class Argument
    {
        internal ActivityWithResult expression;

        internal Argument()
        {
        }

        /// <summary>Type of the value.</summary>
        public Type ArgumentType { get; internal set; }

        public ArgumentDirection Direction { get; internal set; }

        /// <summary>The value in the instance of the activity that declared this argument.</summary>
        public object Get(ActivityContext context)
        {
            return context.Instance.GetArgument(this);
        }

        public void Set(ActivityContext context, object value)
        {
            context.Instance.SetArgument(this, value);
        }

        /// <summary>An empty argument of the given type and direction.</summary>
        public static Argument Create(Type type, ArgumentDirection direction)
        {
            // Gives an InArgument<T> for InOut as well as In here, unlike WF4, whose
            // Argument.Create returns an InOutArgument<T> for ArgumentDirection.InOut.
            var definition = direction == ArgumentDirection.Out ? typeof(OutArgument<>) : typeof(InArgument<>);
            return (Argument)Activator.CreateInstance(definition.MakeGenericType(type));
        }
    }

    public abstract class InArgument : Argument
    {
        internal InArgument()
        {
            Direction = ArgumentDirection.In;
        }
    }

    /// <summary>An input argument; without expression it evaluates to default(T).</summary>
    public sealed class InArgument<T> : InArgument
    {
        public InArgument()
        {
            ArgumentType = typeof(T);
        }

        public InArgument(T constValue)
            : this()
        {
            // Wraps any constant, mutable reference types included, whereas WF4's Literal<T> fails
            // validation for a mutable reference type and accepts only value types and string.
            expression = new Literal<T>(constValue);
        }

        public InArgument(Activity<T> expression)
            : this()
        {
            this.expression = expression;
        }

        public InArgument(Expression<Func<ActivityContext, T>> expression)
            : this()
        {
            this.expression = new LambdaValue<T>(expression);
        }

        public InArgument(Variable variable)
            : this()
        {
            expression = new LocationValue<T>(variable);
        }

        public InArgument(DelegateArgument delegateArgument)
            : this()
        {
            expression = new LocationValue<T>(delegateArgument);
        }

        /// <summary>The expression giving the value; null when unset.</summary>
        public Activity<T> Expression
        {
            get { return (Activity<T>)expression; }
            set { expression = value; }
        }

        public new T Get(ActivityContext context)
        {
            return Values.Cast<T>(base.Get(context));
        }

        public void Set(ActivityContext context, T value)
        {
            base.Set(context, value);
        }

        public static InArgument<T> FromDelegateArgument(DelegateArgument delegateArgument)
        {
            return new InArgument<T>(delegateArgument);
        }

        public static implicit operator InArgument<T>(T constValue)
        {
            return new InArgument<T>(constValue);
        }

        public static implicit operator InArgument<T>(Variable variable)
        {
            return new InArgument<T>(variable);
        }

        public static implicit operator InArgument<T>(Activity<T> expression)
        {
            return new InArgument<T>(expression);
        }

        public static implicit operator InArgument<T>(DelegateArgument delegateArgument)
        {
            return new InArgument<T>(delegateArgument);
        }
    }

    public abstract class OutArgument : Argument
    {
        internal OutArgument()
        {
            Direction = ArgumentDirection.Out;
        }
    }

    /// <summary>An output argument: its value is written to its target when the activity completes.</summary>
    public sealed class OutArgument<T> : OutArgument
    {
        public OutArgument()
        {
            ArgumentType = typeof(T);
        }

        public OutArgument(Variable variable)
            : this()
        {
            expression = new LocationTarget<T>(variable);
        }

        public OutArgument(DelegateArgument delegateArgument)
            : this()
        {
            expression = new LocationTarget<T>(delegateArgument);
        }

        /// <summary>Target given by a lambda whose body is assignable, e.g. ctx => box.Value.</summary>
        public OutArgument(Expression<Func<ActivityContext, T>> expression)
            : this()
        {
            this.expression = new LambdaTarget<T>(expression);
        }

        /// <summary>
        /// Only Set is typed here, so a read goes through the base Get and gives object, unlike
        /// WF4's OutArgument&lt;T&gt;, whose Get returns T.
        /// </summary>
        public void Set(ActivityContext context, T value)
        {
            base.Set(context, value);
        }

        public static implicit operator OutArgument<T>(Variable variable)
        {
            return new OutArgument<T>(variable);
        }
    }

    /// <summary>An argument as declared to the runtime in CacheMetadata.</summary>
    public sealed class RuntimeArgument
    {
        internal Argument BoundArgument;

        public RuntimeArgument(string name, Type argumentType, ArgumentDirection direction)
            : this(name, argumentType, direction, false)
        {
        }

        public RuntimeArgument(string name, Type argumentType, ArgumentDirection direction, bool isRequired)
        {
            Name = name;
            Type = argumentType;
            Direction = direction;
            IsRequired = isRequired;
        }

        public string Name { get; private set; }

        public Type Type { get; private set; }

        public ArgumentDirection Direction { get; private set; }

        /// <summary>A required argument without expression stops the workflow before it runs.</summary>
        public bool IsRequired { get; private set; }
    }

    /// <summary>A workflow variable; its value lives in the instance of the declaring activity.</summary>
    public abstract class Variable
    {
        internal Variable()
        {
        }

        public string Name { get; set; }

        internal abstract Type TypeCore { get; }

        internal abstract ActivityWithResult DefaultCore { get; }

        public object Get(ActivityContext context)
        {
            return context.Instance.GetLocation(this);
        }

        public void Set(ActivityContext context, object value)
        {
            context.Instance.SetLocation(this, value);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public sealed class Variable<T> : Variable
    {
        public Variable()
        {
        }

        public Variable(string name)
        {
            Name = name;
        }

        public Variable(string name, T defaultValue)
            : this(name)
        {
            Default = new Literal<T>(defaultValue);
        }

        public Variable(string name, Expression<Func<ActivityContext, T>> defaultExpression)
            : this(name)
        {
            Default = new LambdaValue<T>(defaultExpression);
        }

        /// <summary>Expression evaluated when the variable's scope starts.</summary>
        public Activity<T> Default { get; set; }

        internal override Type TypeCore
        {
            get { return typeof(T); }
        }

        internal override ActivityWithResult DefaultCore
        {
            get { return Default; }
        }

        public new T Get(ActivityContext context)
        {
            return Values.Cast<T>(base.Get(context));
        }

        public void Set(ActivityContext context, T value)
        {
            base.Set(context, value);
        }
    }

    /// <summary>An argument of an ActivityDelegate, visible inside its Handler.</summary>
    public abstract class DelegateArgument
    {
        internal DelegateArgument()
        {
        }

        public string Name { get; set; }

        public ArgumentDirection Direction { get; internal set; }

        public object Get(ActivityContext context)
        {
            return context.Instance.GetLocation(this);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public abstract class DelegateInArgument : DelegateArgument
    {
        internal DelegateInArgument()
        {
            Direction = ArgumentDirection.In;
        }
    }

    public sealed class DelegateInArgument<T> : DelegateInArgument
    {
        public new T Get(ActivityContext context)
        {
            return Values.Cast<T>(base.Get(context));
        }
    }

    public abstract class DelegateOutArgument : DelegateArgument
    {
        internal DelegateOutArgument()
        {
            Direction = ArgumentDirection.Out;
        }
    }

    /// <summary>
    /// Has no typed Get or Set in this stub, unlike WF4's DelegateOutArgument&lt;T&gt;; its value
    /// is read only through the untyped Get of DelegateArgument.
    /// </summary>
    public sealed class DelegateOutArgument<T> : DelegateOutArgument
    {
    }

    /// <summary>A handler activity with delegate arguments, scheduled by its owner.</summary>
    public abstract class ActivityDelegate
    {
        protected ActivityDelegate()
        {
        }

        public Activity Handler { get; set; }
    }

    public sealed class ActivityAction<T> : ActivityDelegate
    {
        public DelegateInArgument<T> Argument { get; set; }
    }

    public sealed class ActivityAction<T1, T2> : ActivityDelegate
    {
        public DelegateInArgument<T1> Argument1 { get; set; }

        public DelegateInArgument<T2> Argument2 { get; set; }
    }

    public sealed class ActivityFunc<T1, T2, TResult> : ActivityDelegate
    {
        public DelegateInArgument<T1> Argument1 { get; set; }

        public DelegateInArgument<T2> Argument2 { get; set; }

        public DelegateOutArgument<TResult> Result { get; set; }
    }

    internal static class Values
    {
        internal static T Cast<T>(object value)
        {
            return value == null ? default(T) : (T)value;
        }

        internal static object DefaultOf(Type type)
        {
            return type != null && type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>An expression read without scheduling, in the scope of a given instance.</summary>
    internal interface IValueExpression
    {
        object Evaluate(ActivityInstance scope);
    }

    /// <summary>The target of an OutArgument.</summary>
    internal interface IReferenceExpression
    {
        void Assign(ActivityInstance scope, object value);
    }

    internal abstract class ValueExpression<T> : Activity<T>, IValueExpression
    {
        public abstract object Evaluate(ActivityInstance scope);

        internal override void OnExecute(ActivityInstance instance)
        {
            SetResult(instance, Evaluate(instance));
        }
    }

    internal sealed class Literal<T> : ValueExpression<T>
    {
        private readonly T value;

        internal Literal(T value)
        {
            this.value = value;
        }

        public override object Evaluate(ActivityInstance scope)
        {
            return value;
        }
    }

    /// <summary>Reads a Variable or a DelegateArgument.</summary>
    internal sealed class LocationValue<T> : ValueExpression<T>
    {
        private readonly object reference;

        internal LocationValue(object reference)
        {
            this.reference = reference;
        }

        public override object Evaluate(ActivityInstance scope)
        {
            return scope.GetLocation(reference);
        }
    }

    internal sealed class LambdaValue<T> : ValueExpression<T>
    {
        private readonly Expression<Func<ActivityContext, T>> lambda;
        private Func<ActivityContext, T> compiled;

        internal LambdaValue(Expression<Func<ActivityContext, T>> lambda)
        {
            this.lambda = lambda;
        }

        public override object Evaluate(ActivityInstance scope)
        {
            if (compiled == null)
                compiled = lambda.Compile();
            return compiled(new ActivityContext(scope));
        }
    }

    internal abstract class ReferenceExpression<T> : ActivityWithResult, IReferenceExpression
    {
        public abstract void Assign(ActivityInstance scope, object value);
    }

    /// <summary>Writes a Variable or a DelegateArgument.</summary>
    internal sealed class LocationTarget<T> : ReferenceExpression<T>
    {
        private readonly object reference;

        internal LocationTarget(object reference)
        {
            this.reference = reference;
        }

        public override void Assign(ActivityInstance scope, object value)
        {
            scope.SetLocation(reference, value);
        }
    }

    /// <summary>Writes the member a lambda such as ctx => box.Value reads.</summary>
    internal sealed class LambdaTarget<T> : ReferenceExpression<T>
    {
        private readonly Action<ActivityContext, T> assign;

        internal LambdaTarget(Expression<Func<ActivityContext, T>> lambda)
        {
            var body = lambda.Body;
            if (body.NodeType == ExpressionType.ArrayIndex)
                body = LinqExpression.ArrayAccess(((BinaryExpression)body).Left, ((BinaryExpression)body).Right);
            var value = LinqExpression.Parameter(typeof(T), "value");
            try
            {
                var assignment = LinqExpression.Assign(body, body.Type == typeof(T) ? (LinqExpression)value : LinqExpression.Convert(value, body.Type));
                assign = LinqExpression.Lambda<Action<ActivityContext, T>>(assignment, lambda.Parameters[0], value).Compile();
            }
            catch (ArgumentException e)
            {
                throw new ArgumentException("The lambda of an OutArgument must be assignable (a field, a settable property or an array element): " + lambda.Body, e);
            }
        }

        public override void Assign(ActivityInstance scope, object value)
        {
            assign(new ActivityContext(scope), Values.Cast<T>(value));
        }
    }
}
