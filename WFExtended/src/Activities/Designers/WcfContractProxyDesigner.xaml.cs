using System.Activities.Presentation;
using System.Windows.Media;
using WFExtended.Framework;

namespace WFExtended.Activities.Designers
{
    /// <summary>
    /// Designer of the proxy scopes: the activities of the Body are dropped into it.
    /// </summary>
    public partial class WcfContractProxyDesigner : ActivityDesigner
    {
        public WcfContractProxyDesigner()
        {
            InitializeComponent();
            Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), "Resources/WcfContractProxyDesigner.bmp"));
        }
    }
}
