using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;
using WFExtended.Twitter;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for ReverseGeoCodeDesigner.xaml
    /// </summary>
    public partial class ReverseGeoCodeDesigner : ActivityDesigner
    {
        public ReverseGeoCodeDesigner()
        {
            InitializeComponent();
            // GeoDesigner.bmp is shared by five place designers, so editing it changes every one
            // of their icons.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/GeoDesigner.bmp"));
        }
    }
}
