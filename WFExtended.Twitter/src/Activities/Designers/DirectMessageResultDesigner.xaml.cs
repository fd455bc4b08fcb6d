/*
 * Builds the direct message result designer from its XAML, then sets its icon to a drawing brush
 * made from the DirectMessageDesigner bitmap resource, which ResourceHelper resolves against
 * this.GetType().
 */
using System.Windows.Media;
using WFExtended.Framework;
using System.Activities.Presentation;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for DirectMessageResultDesigner.xaml
    /// </summary>
    public partial class DirectMessageResultDesigner : ActivityDesigner
    {
        public DirectMessageResultDesigner()
        {
            InitializeComponent();
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/DirectMessageDesigner.bmp"));
        }
    }
}
