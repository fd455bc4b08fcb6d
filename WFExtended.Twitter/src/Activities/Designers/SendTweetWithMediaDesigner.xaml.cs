/*
 * Activity designer for tweets with media that initializes its XAML view and then assigns an icon
 * from an embedded bitmap.
 */
using System.Windows;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;
using WFExtended.Twitter;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for SendTweetWithMediaDesigner.xaml
    /// </summary>
    public partial class SendTweetWithMediaDesigner : ActivityDesigner
    {
        public SendTweetWithMediaDesigner()
        {
            InitializeComponent();
            // This icon is the same as SendTweetDesigner's because both load TweetsDesigner.bmp.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/TweetsDesigner.bmp"));
        }
    }
}
