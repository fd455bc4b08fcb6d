/*
 * Activity designer that builds its view from XAML and then shows an icon drawn from an embedded
 * bitmap resource.
 */
using System.Windows;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;
using WFExtended.Twitter;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for GetFavoritesDesigner.xaml
    /// </summary>
    public partial class GetFavoritesDesigner : ActivityDesigner
    {
        public GetFavoritesDesigner()
        {
            this.InitializeComponent();
            // This reuses FavoriteDesigner.bmp rather than a bitmap of its own, so it shows the
            // same icon as FavoriteDesigner.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/FavoriteDesigner.bmp"));
        }
    }
}
