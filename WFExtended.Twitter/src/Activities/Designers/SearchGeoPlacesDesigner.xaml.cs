/*
 * Designer for geo place searches that loads its XAML and then shows the shared geo bitmap as its
 * header icon.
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
    /// Interaction logic for SearchGeoPlacesDesigner.xaml
    /// </summary>
    public partial class SearchGeoPlacesDesigner : ActivityDesigner
    {
        public SearchGeoPlacesDesigner()
        {
            InitializeComponent();
            // GeoDesigner.bmp is also used by GetSimilarPlacesDesigner, so an edit to the bitmap
            // shows in both designers.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/GeoDesigner.bmp"));
        }
    }
}
