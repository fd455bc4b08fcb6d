using System;
using System.Activities;
using System.Activities.Presentation.PropertyEditing;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.CSharp.Activities;

namespace WFExtended.Activities.Designers
{
    /// <summary>
    /// Edits the Parameters of an invoker in the designer: one line a parameter,
    /// "name:type=C# expression", for example "id:System.Int32=42".
    /// </summary>
    public class DictionaryEditor : DialogPropertyValueEditor
    {
        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            var parameters = (IDictionary<string, InArgument>)propertyValue.Value ?? new Dictionary<string, InArgument>();
            var lines = new TextBox()
            {
                AcceptsReturn = true,
                MinHeight = 160,
                Text = string.Join(Environment.NewLine, parameters.Select(p => string.Format("{0}:{1}={2}", p.Key, p.Value.ArgumentType,
                    p.Value.Expression == null ? null : p.Value.Expression.GetType().GetProperty("ExpressionText").GetValue(p.Value.Expression))))
            };
            var ok = new Button() { Content = "OK", IsDefault = true };
            var window = new Window() { Title = propertyValue.ParentProperty.DisplayName, Width = 480, SizeToContent = SizeToContent.Height, Content = new StackPanel() { Children = { lines, ok } } };
            ok.Click += (sender, e) => window.DialogResult = true;
            if (window.ShowDialog() != true)
                return;

            var edited = new Dictionary<string, InArgument>();
            foreach (var line in lines.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
            {
                var name = line.Substring(0, line.IndexOf(':'));
                var type = Type.GetType(line.Substring(name.Length + 1, line.IndexOf('=') - name.Length - 1), true);
                var expression = Activator.CreateInstance(typeof(CSharpValue<>).MakeGenericType(type), line.Substring(line.IndexOf('=') + 1));
                edited.Add(name, (InArgument)Activator.CreateInstance(typeof(InArgument<>).MakeGenericType(type), expression));
            }
            propertyValue.Value = edited;
        }
    }
}
