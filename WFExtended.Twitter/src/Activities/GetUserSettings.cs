/*
 * Wraps Twitter's settings lookup for the authenticating user as a workflow activity, with the
 * base invoker parameterized with UserSettings. It declares no inputs and does not override
 * CacheMetadata, so Execute only empties Parameters before the base invoker runs.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Dynamic;
using System.Runtime.Serialization.Json;
using System.ComponentModel.Design;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(Twitter.EntryPoint), "Resources.UsersToolbox.bmp")]
    [Designer(typeof(WFExtended.Twitter.Activities.Designers.UsersDesigner))]
    [Description("Returns settings (including current trend, geo and sleep time information) for the authenticating user.")]
    public class GetUserSettings : TwitterOperationInvoker<UserSettings>
    {
        public GetUserSettings()
            : base("GetUserSettings")
        {
        }

        /// <summary>
        /// Because no keys are added, the base invoker is handed an empty Parameters map.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            //clear the input parameters dictionary to prevent exceptions
            this.Parameters.Clear();


            //invoke the base activity's Execute method to actually call the method
            base.Execute(context);
        }
    }
}
