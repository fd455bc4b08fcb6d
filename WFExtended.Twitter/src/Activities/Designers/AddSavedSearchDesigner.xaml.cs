/*
 * Designer for AddSavedSearch that loads its XAML and sets its icon from the embedded
 * SavedSearchDesigner bitmap resource.
 */
using System.Activities.Presentation;
using System.Windows.Markup;
using System.Windows.Media;
using WFExtended.Framework;

namespace WFExtended.Twitter.Activities.Designers
{
	public partial class AddSavedSearchDesigner : ActivityDesigner
	{
		public AddSavedSearchDesigner()
		{
			InitializeComponent();
			Icon = new DrawingBrush( this.GetType().GetImageDrawingFromResource("Resources/SavedSearchDesigner.bmp"));
		}
	}
}
