/*
 * Timeline activity designer that loads its XAML layout and then sets the header icon from an
 * embedded bitmap.
 */
using System.Windows;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;
using WFExtended.Twitter;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for TimelineDesigner.xaml
    /// </summary>
    public partial class TimelineDesigner : ActivityDesigner
    {
        public TimelineDesigner()
        {
            InitializeComponent();
            // The icon is assigned after InitializeComponent, so this brush takes precedence over
            // any Icon set in markup.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/TimelineDesigner.bmp"));
        }
    }
}
