/*
 * Designer for the help activities that loads its XAML layout and sets its icon from an embedded
 * bitmap resource.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WFExtended.Framework;
using System.Activities.Presentation;

namespace WFExtended.Twitter.Activities.Designers
{
    public partial class HelpDesigner : ActivityDesigner
    {
        public HelpDesigner()
        {
            InitializeComponent();
            Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), "Resources/TwitterHelpDesigner.bmp"));
        }
    }
}
