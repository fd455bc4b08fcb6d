/*
 * Turns Twitter's user lookup by screen name into a workflow activity, with the base invoker
 * parameterized with User. A C# expression default sets IncludeEntities. CacheMetadata declares
 * Username and IncludeEntities as required runtime arguments, and Execute copies both into the
 * Parameters map before the base invoker runs the call.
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
    [Description("Returns a variety of information about the user specified by username parameter.")]
    public class GetUser : TwitterOperationInvoker<User>
    {
        public GetUser()
            : base("GetUser")
        {
            // Only IncludeEntities gets a default, the expression true; Username has none and must
            // be bound by the workflow.
            IncludeEntities = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
        }

        [Category("Properties")]
        [Description("The screen name of the user for whom to return results for.")]
        [Browsable(true)]
        [RequiredArgument]
        public InArgument<string> Username { get; set; }

        [Category("Properties")]
        [Description("The entities node will be omitted when set to false.")]
        [Browsable(true)]
        [RequiredArgument]
        public InArgument<bool> IncludeEntities { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // Username is required both by the attribute and by the true flag here, so workflow
            // validation reports it when it is left unbound.
            var rtUsernameArg = new RuntimeArgument("Username", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Username, rtUsernameArg);
            metadata.AddArgument(rtUsernameArg);

            var rtIncludeEntitiesArg = new RuntimeArgument("IncludeEntities", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(IncludeEntities, rtIncludeEntitiesArg);
            metadata.AddArgument(rtIncludeEntitiesArg);

            base.CacheMetadata(metadata);

        }

        protected override void Execute(NativeActivityContext context)
        {
            //clear the input parameters dictionary to prevent exceptions
            this.Parameters.Clear();

            //add activity-specific parameters in the Parameters dictionary, i.e. this.Parameters.Add("paramName", (InArgument)paramName);
            this.Parameters.Add("username", Username);
            // Keys are lower camel case (username, includeEntities) while the properties are
            // Pascal case; the keys are what the base receives.
            this.Parameters.Add("includeEntities", IncludeEntities);

            //invoke the base activity's Execute method to actually call the method
            base.Execute(context);
        }
    }
}
