using System.Activities.Presentation;
using System.Activities.Presentation.Converters;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Windows;

namespace WFExtended.Activities.Designers
{
    /// <summary>
    /// Edits the Parameters of an invoker (name, type and value of each argument) in the
    /// designer's argument dialog.
    /// </summary>
    public class DictionaryEditor : DialogPropertyValueEditor
    {
        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            var activity = (ModelItem)new ModelPropertyEntryToOwnerActivityConverter().Convert(propertyValue.ParentProperty, typeof(ModelItem), false, null);
            DynamicArgumentDialog.ShowDialog(activity, activity.Properties[propertyValue.ParentProperty.PropertyName].Value,
                activity.GetEditingContext(), activity.View, new DynamicArgumentDesignerOptions() { Title = propertyValue.ParentProperty.DisplayName });
        }
    }
}
