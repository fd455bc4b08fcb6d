/*
 * Designer code-behind for a favorites activity: it loads the XAML layout, then sets the header
 * icon from an embedded bitmap.
 */
using System.Windows;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;
using WFExtended.Twitter;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for FavoriteDesigner.xaml
    /// </summary>
    public partial class FavoriteDesigner : ActivityDesigner
    {
        public FavoriteDesigner()
        {
            InitializeComponent();
            // GetFavoritesDesigner also uses FavoriteDesigner.bmp, so replacing this bitmap
            // changes both icons.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/FavoriteDesigner.bmp"));
        }
    }
}
