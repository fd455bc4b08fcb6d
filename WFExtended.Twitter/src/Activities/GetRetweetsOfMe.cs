/*
 * Queries the authenticating user's tweets that others retweeted, returning a List<Status>; there
 * is no user argument, matching the class description. The constructor seeds C# expression
 * defaults. CacheMetadata registers six In arguments, with the count and three flags required and
 * the two ID bounds optional, and Execute copies all six into Parameters before the base invoker
 * runs.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    /// <summary>
    /// Shares TimelineDesigner and the timeline icon with GetRecentTweets.
    /// </summary>
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TimelineToolbox.bmp")]
    [Description("Returns the most recent tweets authored by the authenticating user that have been retweeted by others.")]
    [Designer(typeof(TimelineDesigner))]
    public class GetRetweetsOfMe : TwitterOperationInvoker<List<Status>>
    {
        public GetRetweetsOfMe() : base("GetRetweetsOfMe")
        {
            // Defaults are C# expression text: Count 50, IncludeEntities true, TrimUser false,
            // IncludeUserEntities true. SinceID and MaxID start null with no default.
            this.Count = new InArgument<int>(new global::Microsoft.CSharp.Activities.CSharpValue<int>("50"));
            this.IncludeEntities = new InArgument<bool>(new global::Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
            this.TrimUser = new InArgument<bool>(new global::Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
            this.IncludeUserEntities = new InArgument<bool>(new global::Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
        }

       



        [RequiredArgument]
        [Browsable(true)]
        [Category("Navigation")]
        [Description("Number of tweets per page")]
        public InArgument<int> Count { get; set; }

        /// <summary>
        /// Optional string bounds on the tweet IDs returned; when they are unset their keys are
        /// still added in Execute.
        /// </summary>
        [Browsable(true)]
        [Category("Navigation")]
        [Description("Results with an ID greater than")]
        public InArgument<string> SinceID { get; set; }

        [Browsable(true)]
        [Category("Navigation")]
        [Description("Results with an ID less than")]
        public InArgument<string> MaxID { get; set; }


        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("When set to either true, each tweet returned in a timeline will include a user object including only the status authors numerical ID.")]
        public InArgument<bool> TrimUser { get; set; }


        /// <summary>
        /// IncludeEntities and IncludeUserEntities are separate flags, each required and each
        /// forwarded under its own key.
        /// </summary>
        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("The user entities node will be disincluded when set to false.")]
        public InArgument<bool> IncludeEntities { get; set; }

     

        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("The entities node will be disincluded when set to false")]
        public InArgument<bool> IncludeUserEntities { get; set; }

      
        /// <summary>
        /// The true flag makes validation report an unset argument, so Count and the three flags
        /// must keep a value, while clearing SinceID or MaxID is allowed.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument countArg = new RuntimeArgument("Count", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(this.Count, countArg);
            metadata.AddArgument(countArg);

            RuntimeArgument sinceIDArg = new RuntimeArgument("SinceID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.SinceID, sinceIDArg);
            metadata.AddArgument(sinceIDArg);

            RuntimeArgument maxIDArg = new RuntimeArgument("MaxID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.MaxID, maxIDArg);
            metadata.AddArgument(maxIDArg);

            RuntimeArgument includeEntitiesArg = new RuntimeArgument("IncludeEntities", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.IncludeEntities, includeEntitiesArg);
            metadata.AddArgument(includeEntitiesArg);

            RuntimeArgument trimUserArg = new RuntimeArgument("TrimUser", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.TrimUser, trimUserArg);
            metadata.AddArgument(trimUserArg);

            RuntimeArgument includeUserEntitiesArg = new RuntimeArgument("IncludeUserEntities", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.IncludeUserEntities, includeUserEntitiesArg);
            metadata.AddArgument(includeUserEntitiesArg);

            
            // Runs after the six arguments are in place.
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Cleared first so a second run of the same instance does not carry over entries from
            // the first. The six keys are then added, each pointing at its argument object, before
            // the base executes.
            this.Parameters.Clear();

            this.Parameters.Add("count", Count);
            this.Parameters.Add("sinceID", SinceID);
            this.Parameters.Add("maxID", MaxID);
            this.Parameters.Add("trimUser", TrimUser);
            this.Parameters.Add("includeEntities", IncludeEntities);
            this.Parameters.Add("includeUserEntities", IncludeUserEntities);

            base.Execute(context);
        }
    }
}
