/*
 * Wraps the Twitter operation that subscribes the authenticated user to a list as a workflow
 * activity, with the base invoker parameterized with the List type. The required ListID, declared
 * in CacheMetadata, is its only input. It reaches the base under the listID key, the same key that
 * GetTweetsFromList uses.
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
    [Description("Subscribes the authenticated user to the specified list.")]
    public class ListSubscribes : TwitterOperationInvoker<List>
    {
        public ListSubscribes()
            : base("ListSubscribes")
        {
        }

        [Category("Properties")]
        [Description("The numerical id of the list.")]
        [RequiredArgument]
        [Browsable(true)]
        public InArgument<long> ListID { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // ListID is a long with no default, so it must be bound; both the true flag and the
            // RequiredArgument attribute make validation reject the activity otherwise.
            var rtListIDArg = new RuntimeArgument("ListID", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(ListID, rtListIDArg);
            metadata.AddArgument(rtListIDArg);

            base.CacheMetadata(metadata);

        }

        /// <summary>
        /// Apart from listID nothing is added, so the base receives a map with one entry.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            //clear the input parameters dictionary to prevent exceptions
            this.Parameters.Clear();

            //add activity-specific parameters in the Parameters dictionary, i.e. this.Parameters.Add("paramName", (InArgument)paramName);
            this.Parameters.Add("listID", ListID);

            //invoke the base activity's Execute method to actually call the method
            base.Execute(context);
        }
    }
}
