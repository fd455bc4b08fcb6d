/*
 * Designer code-behind that initializes its XAML and sets the icon from an embedded trend bitmap.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for GetTrendsListDesigner.xaml
    /// </summary>
    public partial class GetTrendsListDesigner : ActivityDesigner
    {
        public GetTrendsListDesigner()
        {
            InitializeComponent();
            // TrendDesigner.bmp is shared with GetTrendsLocationsDesigner, so swapping it changes
            // both icons.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/TrendDesigner.bmp"));
        }
    }
}
