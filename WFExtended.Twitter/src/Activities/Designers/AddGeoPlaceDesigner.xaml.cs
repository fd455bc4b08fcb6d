/*
 * Designer for AddGeoPlace that loads its XAML and sets its icon from the embedded GeoDesigner
 * bitmap resource.
 */
using WFExtended.Framework;

using System.Activities.Presentation;
using System.Windows.Markup;
using System.Windows.Media;

namespace WFExtended.Twitter.Activities.Designers
{
	public partial class AddGeoPlaceDesigner : ActivityDesigner
	{
		public AddGeoPlaceDesigner()
		{
			InitializeComponent();
			Icon = new DrawingBrush( this.GetType().GetImageDrawingFromResource("Resources/GeoDesigner.bmp"));
		}
	}
}
