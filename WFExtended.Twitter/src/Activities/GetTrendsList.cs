/*
 * Fetches trends for one location, yielding a List<TrendsResult>. The required integer WOEID is
 * registered in CacheMetadata and passed to the base invoker through Parameters under the key
 * woeid.
 */
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TrendToolbox.bmp")]
    [Designer(typeof(GetTrendsListDesigner))]
    [Description("Returns the locations that Twitter has trending topic information for.")]
    public class GetTrendsList : TwitterOperationInvoker<List<TrendsResult>>
    {
        public GetTrendsList() : base("GetTrendsList")
		{

		}


      

        /// <summary>
        /// No default is set, so a WOEID must be bound before the workflow validates.
        /// </summary>
        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("Where on Earth IDentifier")]
        public InArgument<int> WOEID { get; set; }




        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument woeidArg = new RuntimeArgument("WOEID", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(this.WOEID, woeidArg);
            metadata.AddArgument(woeidArg);

            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Cleared so only this run's woeid entry is present when the base executes.
            this.Parameters.Clear();

            this.Parameters.Add("woeid", WOEID);
       

            base.Execute(context);
        }
    }
}
