/*
 * Designer code-behind that loads the XAML layout and then sets an icon built from an embedded
 * bitmap.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for GetSuggestedUserListDesigner.xaml
    /// </summary>
    public partial class GetSuggestedUserListDesigner : ActivityDesigner
    {
        public GetSuggestedUserListDesigner()
        {
            InitializeComponent();
            // GetSuggestedUserCategoriesDesigner uses the same SuggestedUserDesigner.bmp, so both
            // designers change together.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/SuggestedUserDesigner.bmp"));
        }
    }
}
