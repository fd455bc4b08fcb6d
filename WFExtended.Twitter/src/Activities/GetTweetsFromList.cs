/*
 * Exposes Twitter's list timeline as a workflow activity whose base invoker is parameterized with
 * List<Status>. The constructor names the operation and gives Count a default. CacheMetadata
 * declares ListID and Count as required runtime arguments. Execute loads them into the Parameters
 * map under listID and count before the base invoker takes over.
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
    [ToolboxBitmap(typeof(Twitter.EntryPoint), "Resources.ListToolbox.bmp")]
    [Designer(typeof(WFExtended.Twitter.Activities.Designers.ListDesigner))]
    [Description("Returns a timeline of tweets authored by members of the specified list.")]
    public class GetTweetsFromList : TwitterOperationInvoker<List<Status>>
    {
        public GetTweetsFromList()
            : base("GetTweetsFromList")
        {
            // Count defaults to the C# expression 100 and ListID has none, so the list id must be
            // supplied while the page size can be left alone.
            Count = new InArgument<int>(new Microsoft.CSharp.Activities.CSharpValue<int>("100"));
        }

        [Category("Properties")]
        [Browsable(true)]
        [Description("The numerical id of the list.")]
        [RequiredArgument]
        public InArgument<long> ListID { get; set; }

        [Browsable(true)]
        [Category("Properties")]
        [Description("Specifies the number of results to retrieve per page.")]
        [RequiredArgument]
        public InArgument<int> Count { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // ListID is typed long in both the property and the runtime argument; keep the two in
            // step when changing either one.
            var rtListIDArg = new RuntimeArgument("ListID", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(ListID, rtListIDArg);
            metadata.AddArgument(rtListIDArg);

            var rtCountArg = new RuntimeArgument("Count", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(Count, rtCountArg);
            metadata.AddArgument(rtCountArg);

            base.CacheMetadata(metadata);

        }

        protected override void Execute(NativeActivityContext context)
        {
            //clear the input parameters dictionary to prevent exceptions
            this.Parameters.Clear();

            //add activity-specific parameters in the Parameters dictionary, i.e. this.Parameters.Add("paramName", (InArgument)paramName);
            this.Parameters.Add("listID", ListID);
            // count carries the per-page size to the base alongside listID.
            this.Parameters.Add("count", Count);

            //invoke the base activity's Execute method to actually call the method
            base.Execute(context);
        }
    }
}
