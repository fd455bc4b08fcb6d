/*
 * Designer used by the FriendshipsLookup activity: it loads its XAML and sets the icon from the
 * relationship bitmap.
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
    /// Interaction logic for RelationshipDesigner.xaml
    /// </summary>
    public partial class RelationshipDesigner : ActivityDesigner
    {
        public RelationshipDesigner()
        {
            InitializeComponent();
            // The brush wraps the drawing returned by the helper and is assigned after
            // InitializeComponent, so markup cannot override it.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/RelationshipDesigner.bmp"));
        }
    }
}
