/*
 * Activity designer for list operations that loads its XAML view and then sets the header icon
 * from an embedded bitmap.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for ListDesigner.xaml
    /// </summary>
    public partial class ListDesigner : ActivityDesigner
    {
        public ListDesigner()
        {
            InitializeComponent();
            // The path is relative to resources looked up with this designer's runtime type.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/ListDesigner.bmp"));
        }
    }
}
