/*
 * Exposes Twitter's list of blocked user ids as a workflow activity, with the base invoker
 * parameterized with IdsList. A single required Cursor argument is given a default in the
 * constructor and declared in CacheMetadata. Execute passes it under the cursor key before the
 * base invoker runs.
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
    [Description("Returns an array of numeric user ids the authenticating user is blocking.")]
    public class GetUsersBlockIds : TwitterOperationInvoker<IdsList>
    {
        public GetUsersBlockIds()
            : base("GetUsersBlockIds")
        {
            // -1 is the Twitter API's cursor value for the first page, so with the default the
            // first page is requested; any other page needs a different cursor value bound here.
            Cursor = new InArgument<long>(new Microsoft.CSharp.Activities.CSharpValue<long>("-1"));
        }

        [Category("Properties")]
        [Description("Causes the list of IDs to be broken into pages of no more than 5000 IDs at a time. ")]
        [Browsable(true)]
        [RequiredArgument]
        public InArgument<long> Cursor { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The runtime argument is typed long, matching the property and the long C# expression
            // default of -1.
            var rtCursorArg = new RuntimeArgument("Cursor", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(Cursor, rtCursorArg);
            metadata.AddArgument(rtCursorArg);

            base.CacheMetadata(metadata);

        }

        protected override void Execute(NativeActivityContext context)
        {
            //clear the input parameters dictionary to prevent exceptions
            this.Parameters.Clear();

            //add activity-specific parameters in the Parameters dictionary, i.e. this.Parameters.Add("paramName", (InArgument)paramName);
            this.Parameters.Add("cursor", Cursor);

            //invoke the base activity's Execute method to actually call the method
            base.Execute(context);
        }
    }
}
