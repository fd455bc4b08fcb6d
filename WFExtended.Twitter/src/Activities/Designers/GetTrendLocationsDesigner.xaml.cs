/*
 * Activity designer for trend locations that loads its XAML and then replaces the header icon with
 * the trend bitmap.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for GetTrendLocationsDesigner.xaml
    /// </summary>

    public partial class GetTrendLocationsDesigner : ActivityDesigner
    {
        public GetTrendLocationsDesigner()
        {
            InitializeComponent();
            // The icon is assigned after InitializeComponent, so this value wins over any Icon set
            // in markup.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/TrendDesigner.bmp"));
        }
    }
}
