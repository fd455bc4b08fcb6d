/*
 * Exposes Twitter's single-tweet lookup as a workflow activity, with the base invoker
 * parameterized with Status. The constructor names the operation and seeds default expressions for
 * the three flags. CacheMetadata declares all four inputs as required runtime arguments. Execute
 * rebuilds the Parameters map from those arguments and then hands control to the base invoker, and
 * each key it adds has a matching argument declared in CacheMetadata.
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
    [ToolboxBitmap(typeof(Twitter.EntryPoint), "Resources.TweetsToolbox.bmp")]
    [Designer(typeof(WFExtended.Twitter.Activities.Designers.TweetsIDDesigner))]
    [Description("Returns a single Tweet, specified by the id parameter.")]
    public class GetTweet : TwitterOperationInvoker<Status>
    {
        /// <summary>
        /// The string given to the base names the operation; here it matches the class name, as in
        /// the other activities in this set.
        /// </summary>
        public GetTweet()
            : base("GetTweet")
        {
            // Defaults are C# expression text, not constants: "false" is compiled and evaluated as
            // a C# expression at run time, so a designer can replace it with any bool expression.
            // Left untouched, TrimUser is false and the other two flags are true.
            TrimUser = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
            IncludeMyRetweet = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
            IncludeEntities = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
        }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("The  ID of the desired status.")]
        [RequiredArgument]
        public InArgument<string> ID { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("Trim User")]
        [RequiredArgument]
        public InArgument<bool> TrimUser { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("Include My Retweet")]
        [RequiredArgument]
        public InArgument<bool> IncludeMyRetweet { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("The entities node will be disincluded when set to false.")]
        [RequiredArgument]
        public InArgument<bool> IncludeEntities { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The final true marks the runtime argument as required, matching the RequiredArgument
            // attribute; Bind ties the property's InArgument to it and AddArgument registers it so
            // its value can be read from the context.
            var rtIDArg = new RuntimeArgument("ID", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(ID, rtIDArg);
            metadata.AddArgument(rtIDArg);

            var rtTrimUserArg = new RuntimeArgument("TrimUser", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(TrimUser, rtTrimUserArg);
            metadata.AddArgument(rtTrimUserArg);

            var rtIncludeMyRetweetArg = new RuntimeArgument("IncludeMyRetweet", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(IncludeMyRetweet, rtIncludeMyRetweetArg);
            metadata.AddArgument(rtIncludeMyRetweetArg);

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
            this.Parameters.Add("statusID", ID);
            // Keys differ from property names (ID went in as statusID), and the keys are what the
            // base receives, so renaming one changes what the invoker is given.
            this.Parameters.Add("trimUser", TrimUser);
            this.Parameters.Add("includeMyRetweet", IncludeMyRetweet);
            this.Parameters.Add("includeEntities", IncludeEntities);

            //invoke the base activity's Execute method to actually call the method
            base.Execute(context);
        }
    }
}
