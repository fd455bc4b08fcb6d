/*
 * Activity designer that initializes its XAML view and sets its header icon from the
 * suggested-user bitmap resource.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for GetSuggestedUserCategoriesDesigner.xaml
    /// </summary>
    public partial class GetSuggestedUserCategoriesDesigner : ActivityDesigner
    {
        public GetSuggestedUserCategoriesDesigner()
        {
            InitializeComponent();
            // The runtime type from GetType() is passed, not a fixed typeof, so a derived designer
            // would hand over its own type.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/SuggestedUserDesigner.bmp"));
        }
    }
}
