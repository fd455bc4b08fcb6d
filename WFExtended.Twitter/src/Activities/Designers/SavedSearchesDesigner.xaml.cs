/*
 * Activity designer for saved searches that initializes its XAML layout and then sets an icon from
 * an embedded bitmap.
 */
using System.Windows;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for SavedSearchesDesigner.xaml
    /// </summary>
    public partial class SavedSearchesDesigner : ActivityDesigner
    {
        public SavedSearchesDesigner()
        {
            InitializeComponent();
            // The icon is set after InitializeComponent, so this brush replaces any Icon given in
            // the markup.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/SavedSearchDesigner.bmp"));
        }
    }
}
