/*
 * Wraps Twitter's profile-banner lookup as a workflow activity whose base invoker is parameterized
 * with UserPhoto. Its only input, Username, is declared as a required runtime argument in
 * CacheMetadata. Execute passes it under the username key before the base invoker runs.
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
    [Description("Returns a map of the available size variations of the specified user's profile banner.")]
    public class GetUserBanner : TwitterOperationInvoker<UserPhoto>
    {
        /// <summary>
        /// Nothing is seeded here, because Username has no default and must be bound by the
        /// workflow.
        /// </summary>
        public GetUserBanner()
            : base("GetUserBanner")
        {
        }

        [Category("Properties")]
        [Description("The screen name of the user for whom to return results for.")]
        [RequiredArgument]
        [Browsable(true)]
        public InArgument<string> Username { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // Username is declared with the same name and the same key as in GetUser, and this
            // activity also shares UsersDesigner with it.
            var rtUsernameArg = new RuntimeArgument("Username", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Username, rtUsernameArg);
            metadata.AddArgument(rtUsernameArg);

            base.CacheMetadata(metadata);

        }

        protected override void Execute(NativeActivityContext context)
        {
            //clear the input parameters dictionary to prevent exceptions
            this.Parameters.Clear();

            //add activity-specific parameters in the Parameters dictionary, i.e. this.Parameters.Add("paramName", (InArgument)paramName);
            this.Parameters.Add("username", Username);

            //invoke the base activity's Execute method to actually call the method
            base.Execute(context);
        }
    }
}
