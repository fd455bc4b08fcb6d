// Stand-in of the WF4 runtime (System.Activities) for running under Mono, which lacks it.
// CSharpValue without a compiler: literals and visible variable names only.
using System;
using System.Activities;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.CSharp.Activities
{
    /// <summary>A C# expression; this stand-in evaluates literals and the name of a visible variable, and refuses other text.</summary>
    public class CSharpValue<TResult> : Activity<TResult>
    {
        private static readonly Regex Number = new Regex(@"^-?(\d+(\.\d*)?|\.\d+)([eE][-+]?\d+)?([uU][lL]?|[lL][uU]?|[mMdDfF])?$");
        private static readonly Regex Identifier = new Regex(@"^@?[A-Za-z_][A-Za-z0-9_]*$");

        public CSharpValue()
        {
        }

        public CSharpValue(string expressionText)
        {
            ExpressionText = expressionText;
        }

        public string ExpressionText { get; set; }

        public string Language
        {
            get { return "C#"; }
        }

        internal override void OnExecute(ActivityInstance instance)
        {
            SetResult(instance, Convert(Evaluate(instance)));
        }

        private object Evaluate(ActivityInstance instance)
        {
            var text = (ExpressionText ?? string.Empty).Trim();
            if (text == "true" || text == "false")
                return text == "true";
            if (text == "null")
                return null;
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
                return StringLiteral(text);
            if (Number.IsMatch(text))
                return NumberLiteral(text);
            if (Identifier.IsMatch(text))
            {
                object value;
                if (instance.TryGetByName(text.TrimStart('@'), out value))
                    return value;
                throw new InvalidOperationException(string.Format("CSharpValue \"{0}\": no variable named '{0}' is visible here.", text));
            }
            throw Refused(text);
        }

        private Exception Refused(string text)
        {
            return new NotSupportedException(string.Format(
                "CSharpValue \"{0}\" is not supported: the WF4 stand-in evaluates only literals and variable names.", text));
        }

        private object StringLiteral(string text)
        {
            var result = new StringBuilder();
            for (var i = 1; i < text.Length - 1; i++)
            {
                var c = text[i];
                if (c == '"')
                    throw Refused(text);
                if (c == '\\')
                {
                    if (++i >= text.Length - 1)
                        throw Refused(text);
                    switch (text[i])
                    {
                        case 'n': c = '\n'; break;
                        case 'r': c = '\r'; break;
                        case 't': c = '\t'; break;
                        case '0': c = '\0'; break;
                        case '\\': case '"': case '\'': c = text[i]; break;
                        default: throw Refused(text);
                    }
                }
                result.Append(c);
            }
            return result.ToString();
        }

        private static object NumberLiteral(string text)
        {
            var suffix = text.TrimStart('-').TrimStart("0123456789.eE+-".ToCharArray()).ToLowerInvariant();
            var digits = text.Substring(0, text.Length - suffix.Length);
            var culture = CultureInfo.InvariantCulture;
            if (suffix == "m")
                return decimal.Parse(digits, NumberStyles.Float, culture);
            if (suffix == "f")
                return float.Parse(digits, NumberStyles.Float, culture);
            if (suffix == "d" || digits.IndexOfAny(".eE".ToCharArray()) >= 0)
                return double.Parse(digits, NumberStyles.Float, culture);
            if (suffix.Contains("u"))
                return suffix.Contains("l") ? (object)ulong.Parse(digits, culture) : uint.Parse(digits, culture);
            long value = long.Parse(digits, NumberStyles.AllowLeadingSign, culture);
            if (suffix.Contains("l") || value < int.MinValue || value > int.MaxValue)
                return value;
            return (int)value;
        }

        private TResult Convert(object value)
        {
            if (value == null || value is TResult)
                return value == null ? default(TResult) : (TResult)value;
            var target = Nullable.GetUnderlyingType(typeof(TResult)) ?? typeof(TResult);
            try
            {
                return (TResult)System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                throw new InvalidCastException(string.Format("CSharpValue \"{0}\": a {1} is not a {2}.", ExpressionText, value.GetType(), typeof(TResult)), e);
            }
        }
    }
}
