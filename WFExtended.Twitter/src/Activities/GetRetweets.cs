/*
 * Exposes the retweets lookup for one status as a workflow activity returning a List<Status>. The
 * ID, count and trim flag are all required runtime arguments, and Execute maps them into
 * Parameters before calling the base invoker.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TweetsToolbox.bmp")]
    [Description("Returns up to 100 of the first retweets of a given tweet.")]
    [Designer(typeof(TweetsIDDesigner))]
    public class GetRetweets : TwitterOperationInvoker<List<Status>>
    {
        /// <summary>
        /// Count defaults to the C# expression "100" and TrimUser to "false". ID has no default, so
        /// a new instance fails validation until it is set.
        /// </summary>
        public GetRetweets() : base("GetRetweets")
        { 
            this.Count = new InArgument<int>(new global::Microsoft.CSharp.Activities.CSharpValue<int>("100"));
            this.TrimUser = new InArgument<bool>(new global::Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
        }

        


        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("The  ID of the desired status.")]
        public InArgument<string> ID { get; set; }

        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("Specifies the number of records to retrieve.")]
        public InArgument<int> Count { get; set; }

        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("Trim User")]
        public InArgument<bool> TrimUser { get; set; }






        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // ID is registered as required, so together with Count and TrimUser all three
            // arguments of this activity must hold a value.
            RuntimeArgument IDArg = new RuntimeArgument("ID", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(this.ID, IDArg);
            metadata.AddArgument(IDArg);

            RuntimeArgument countArg = new RuntimeArgument("Count", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(this.Count, countArg);
            metadata.AddArgument(countArg);

            RuntimeArgument trimUserArg = new RuntimeArgument("TrimUser", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.TrimUser, trimUserArg);
            metadata.AddArgument(trimUserArg);


            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Cleared so repeated runs do not keep entries from earlier ones.
            this.Parameters.Clear();

            // The ID property goes in under the key statusID, not id, so the key rather than the
            // property name is what the base receives.
            this.Parameters.Add("statusID", ID);
            this.Parameters.Add("count", Count);
            this.Parameters.Add("trimUser", TrimUser);

            base.Execute(context);
        }
    }
}
