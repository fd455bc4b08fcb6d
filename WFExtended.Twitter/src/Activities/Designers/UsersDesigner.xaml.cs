/*
 * Designer used by GetContributees that loads its XAML view and then sets an icon from the users
 * bitmap.
 */
using System.Windows;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;
using WFExtended.Twitter;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for UsersDesigner.xaml
    /// </summary>
    public partial class UsersDesigner : ActivityDesigner
    {
        public UsersDesigner()
        {
            InitializeComponent();
            // The icon is set after InitializeComponent, so this assignment is the one that takes
            // effect.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/UsersDesigner.bmp"));
        }
    }
}
