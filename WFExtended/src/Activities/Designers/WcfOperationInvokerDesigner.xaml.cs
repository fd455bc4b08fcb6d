using System.Activities.Presentation;
using System.Windows.Media;
using WFExtended.Framework;

namespace WFExtended.Activities.Designers
{
    /// <summary>
    /// Designer of the operation invokers: the activity with its icon; the operation and its
    /// parameters are set in the property grid.
    /// </summary>
    public partial class WcfOperationInvokerDesigner : ActivityDesigner
    {
        public WcfOperationInvokerDesigner()
        {
            InitializeComponent();
            Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), "Resources/WcfOperationInvokerDesigner.bmp"));
        }
    }
}
