/*
 * Designer code-behind for sending a tweet that loads its XAML and sets its header icon from the
 * tweets bitmap.
 */
using System.Windows;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;
using WFExtended.Twitter;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for SendTweetDesigner.xaml
    /// </summary>
    public partial class SendTweetDesigner : ActivityDesigner
    {
        public SendTweetDesigner()
        {
            InitializeComponent();
            // SendTweetWithMediaDesigner and TweetsIDDesigner use the same TweetsDesigner.bmp.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/TweetsDesigner.bmp"));
        }
    }
}
