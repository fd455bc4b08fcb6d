using System.Activities.Presentation;
using System.Windows.Media;
using WFExtended.Framework;

namespace WFExtended.Activities.Designers
{
    public partial class WcfOperationInvokerDesigner : ActivityDesigner
    {
        public WcfOperationInvokerDesigner()
        {
            InitializeComponent();
            Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), "Resources/WcfOperationInvokerDesigner.bmp"));
        }
    }
}
