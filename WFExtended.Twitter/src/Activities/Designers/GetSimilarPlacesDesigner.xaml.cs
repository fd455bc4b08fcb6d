/*
 * Designer for a place activity that loads its XAML layout and then swaps in an icon made from the
 * shared geo bitmap.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;
using WFExtended.Twitter;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for GetSimilarPlacesDesigner.xaml
    /// </summary>
    public partial class GetSimilarPlacesDesigner : ActivityDesigner
    {
        public GetSimilarPlacesDesigner()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so this brush stays in place even if the markup
            // also assigns Icon.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/GeoDesigner.bmp"));
        }
    }
}
