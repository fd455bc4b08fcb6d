using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;
using WFExtended.Twitter;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for GetPlaceDeisgner.xaml
    /// </summary>
    public partial class GetPlaceDeisgner : ActivityDesigner
    {
        public GetPlaceDeisgner()
        {
            InitializeComponent();
            // GeoDesigner.bmp is shared with four other place designers, so editing it changes
            // all five icons.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/GeoDesigner.bmp"));
        }
    }
}
