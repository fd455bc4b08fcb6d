using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WFExtended.Framework
{
    /// <summary>
    /// Loads the images the designers show.
    /// </summary>
    public static class ResourceHelper
    {
        /// <summary>
        /// The image at path (for example "Resources/TweetsDesigner.bmp") among the WPF resources
        /// of the assembly that holds type.
        /// </summary>
        public static ImageDrawing GetImageDrawingFromResource(this Type type, string path)
        {
            var image = new BitmapImage(new Uri(string.Format("pack://application:,,,/{0};component/{1}", type.Assembly.GetName().Name, path)));
            return new ImageDrawing(image, new Rect(0, 0, image.Width, image.Height));
        }
    }
}
