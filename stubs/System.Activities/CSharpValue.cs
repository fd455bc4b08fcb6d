// Stand-in of the WF4 runtime (System.Activities) for running under Mono, which lacks it.
// CSharpValue without a compiler: literals (true, false, integers, strings without escapes) and visible variable names only.
using System;
using System.Activities;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Microsoft.CSharp.Activities
{
    /// <summary>A C# expression; this stand-in evaluates literals and the name of a visible variable, and refuses other text.</summary>
    public class CSharpValue<TResult> : Activity<TResult>
    {
        private static readonly Regex Integer = new Regex(@"^-?\d+$");
        private static readonly Regex Quoted = new Regex("^\"[^\"\\\\]*\"$");
        private static readonly Regex Identifier = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$");

        public CSharpValue(string expressionText)
        {
            ExpressionText = expressionText;
        }

        public string ExpressionText { get; set; }

        internal override void OnExecute(ActivityInstance instance)
        {
            SetResult(instance, Convert(Evaluate(instance)));
        }

        private object Evaluate(ActivityInstance instance)
        {
            var text = ExpressionText.Trim();
            if (text == "true" || text == "false")
                return text == "true";
            if (Quoted.IsMatch(text))
                return text.Substring(1, text.Length - 2);
            if (Integer.IsMatch(text))
                return int.Parse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
            if (Identifier.IsMatch(text))
            {
                object value;
                if (instance.TryGetByName(text, out value))
                    return value;
                throw new InvalidOperationException(string.Format("CSharpValue \"{0}\": no variable named '{0}' is visible here.", text));
            }
            throw new NotSupportedException(string.Format(
                "CSharpValue \"{0}\" is not supported: the WF4 stand-in evaluates only literals and variable names.", text));
        }

        private TResult Convert(object value)
        {
            if (value == null || value is TResult)
                return value == null ? default(TResult) : (TResult)value;
            var target = Nullable.GetUnderlyingType(typeof(TResult)) ?? typeof(TResult);
            try
            {
                // Converts with Convert.ChangeType, so an integer literal gives a string or bool
                // result here, which a C# compiler would reject.
                return (TResult)System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                throw new InvalidCastException(string.Format("CSharpValue \"{0}\": a {1} is not a {2}.", ExpressionText, value.GetType(), typeof(TResult)), e);
            }
        }
    }
}
