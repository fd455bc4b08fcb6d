/*
 * Exposes Twitter's lookup of the lists a user subscribes to as a workflow activity. Its base
 * invoker is parameterized with List<List>, whose element type is the non-generic List type that
 * ListSubscribes also uses. CacheMetadata declares Username as the one required runtime argument.
 * Execute puts it into Parameters under username before the base invoker runs.
 */
using System.Activities;
using System.Collections.Generic;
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
    /// <summary>
    /// Shares the list toolbox bitmap and ListDesigner with GetTweetsFromList and ListSubscribes,
    /// although its input is a username rather than a list id.
    /// </summary>
    [ToolboxBitmap(typeof(Twitter.EntryPoint), "Resources.ListToolbox.bmp")]
    [Designer(typeof(WFExtended.Twitter.Activities.Designers.ListDesigner))]
    [Description("Returns all lists the user subscribes to, including their own.")]
    public class GetUserLists : TwitterOperationInvoker<List<List>>
    {
        /// <summary>
        /// Naming the operation is the only setup, since Username has no default.
        /// </summary>
        public GetUserLists()
            : base("GetUserLists")
        {
        }

        [Category("Properties")]
        [Description("The screen name of the user for whom to return results for.")]
        [RequiredArgument]
        [Browsable(true)]
        public InArgument<string> Username { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The true flag and the RequiredArgument attribute together make Username mandatory,
            // so an unbound Username fails validation.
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
