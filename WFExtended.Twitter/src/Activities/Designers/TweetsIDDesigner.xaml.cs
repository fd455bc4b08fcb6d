/*
 * Designer code-behind that loads its XAML and shows the shared tweets bitmap as its icon.
 */
using System.Windows;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for TweetsIDDesigner.xaml
    /// </summary>
    public partial class TweetsIDDesigner : ActivityDesigner
    {
        public TweetsIDDesigner()
        {
            InitializeComponent();
            // This bitmap is shared with SendTweetDesigner and SendTweetWithMediaDesigner.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/TweetsDesigner.bmp"));
        }
    }
}
