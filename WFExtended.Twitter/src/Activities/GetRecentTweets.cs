/*
 * Wraps a timeline query for one user as a workflow activity whose result is a List<Status>. The
 * constructor names the operation and seeds C# expression defaults for the count and four flags.
 * CacheMetadata registers all nine properties as In runtime arguments and marks which ones
 * validation must find set. Execute then rebuilds the Parameters collection from those arguments
 * before handing control to the base invoker.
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
    /// The icon is an embedded resource located relative to EntryPoint, and TimelineDesigner is
    /// shared with GetRetweetsOfMe.
    /// </summary>
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TimelineToolbox.bmp")]
    [Description("Returns a collection of the most recent Tweets posted by the user indicated by the username or userID parameters.")]
    [Designer(typeof(TimelineDesigner))]
    public class GetRecentTweets : TwitterOperationInvoker<List<Status>>
    {
        public GetRecentTweets() : base("GetRecentTweets")
        {
            // Each default is C# expression text evaluated when the workflow runs, so Count is 50
            // until replaced. The flags start as IncludeRts true, TrimUser false, ExcludeReplies
            // false and ContributorDetails true, while UserID, Username, SinceID and MaxID get no
            // default.
            this.Count = new InArgument<int>(new global::Microsoft.CSharp.Activities.CSharpValue<int>( "50"));
            this.IncludeRts = new InArgument<bool>( new global::Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
            this.TrimUser = new InArgument<bool>(new global::Microsoft.CSharp.Activities.CSharpValue<bool>( "false"));
            this.ExcludeReplies = new InArgument<bool>(new global::Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
            this.ContributorDetails = new InArgument<bool>(new global::Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
    
        }

       



        /// <summary>
        /// UserID and Username are both optional here and in CacheMetadata, so nothing in this
        /// class demands that either be set; both keys are forwarded regardless.
        /// </summary>
        [Category("Parameters")]
        [Browsable(true)]
        [Description("The ID of the user for whom to return results for.")]
        public InArgument<string> UserID { get; set; }

        [Category("Parameters")]
        [Browsable(true)]
        [Description("The screen name of the user for whom to return results for.")]
        public InArgument<string> Username { get; set; }

        [RequiredArgument]
        [Browsable(true)]
        [Category("Navigation")]
        [Description("Number of tweets per page")]
        public InArgument<int> Count { get; set; }

        /// <summary>
        /// SinceID and MaxID are optional strings bounding the returned IDs from below and above;
        /// when unset, their keys are still added in Execute.
        /// </summary>
        [Browsable(true)]
        [Category("Navigation")]
        [Description("Results with an ID greater than")]
        public InArgument<string> SinceID { get; set; }

        [Browsable(true)]
        [Category("Navigation")]
        [Description("Results with an ID less than")]
        public InArgument<string> MaxID { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [RequiredArgument]
        [Description("When set to either true, each tweet returned in a timeline will include a user object including only the status authors numerical ID.")]
        public InArgument<bool> TrimUser { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [RequiredArgument]
        [Description("This parameter will prevent replies from appearing in the returned timeline.")]
        public InArgument<bool> ExcludeReplies { get; set; }


        [Browsable(true)]
        [Category("Parameters")]
        [RequiredArgument]
        [Description("This parameter enhances the contributors element of the status response to include the screen_name of the contributor. ")]
        public InArgument<bool> ContributorDetails { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [RequiredArgument]
        [Description("When set to false, the timeline will strip any native retweets")]
        public InArgument<bool> IncludeRts { get; set; }

        /// <summary>
        /// Each RuntimeArgument is an In argument bound to its property, and the last constructor
        /// flag marks it required. That flag is true for Count and the four flags and false for the
        /// two user identifiers and the two ID bounds, so only those first five must hold a value
        /// at validation.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument userIDArg = new RuntimeArgument("UserID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.UserID, userIDArg);
            metadata.AddArgument(userIDArg);

            RuntimeArgument usernameArg = new RuntimeArgument("Username", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.Username, usernameArg);
            metadata.AddArgument(usernameArg);

            RuntimeArgument countArg = new RuntimeArgument("Count", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(this.Count, countArg);
            metadata.AddArgument(countArg);

            RuntimeArgument sinceIDArg = new RuntimeArgument("SinceID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.SinceID, sinceIDArg);
            metadata.AddArgument(sinceIDArg);

            RuntimeArgument maxIDArg = new RuntimeArgument("MaxID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.MaxID, maxIDArg);
            metadata.AddArgument(maxIDArg);

            RuntimeArgument trimUserArg = new RuntimeArgument("TrimUser", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.TrimUser, trimUserArg);
            metadata.AddArgument(trimUserArg);

            RuntimeArgument excludeRepliesArg = new RuntimeArgument("ExcludeReplies", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.ExcludeReplies, excludeRepliesArg);
            metadata.AddArgument(excludeRepliesArg);

            RuntimeArgument contributorDetailsArg = new RuntimeArgument("ContributorDetails", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.ContributorDetails, contributorDetailsArg);
            metadata.AddArgument(contributorDetailsArg);

            RuntimeArgument includeRtsArg = new RuntimeArgument("IncludeRts", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.IncludeRts, includeRtsArg);
            metadata.AddArgument(includeRtsArg);

            // Runs last, once all nine arguments are added.
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Cleared first so each execution starts empty rather than piling onto entries from an
            // earlier run of the same instance.
            this.Parameters.Clear();

            // The argument objects, not values read from the context, are added under lower-camel
            // keys that differ in case from the property names; the base's Execute then runs with
            // the same context.
            this.Parameters.Add("userID", UserID);
            this.Parameters.Add("username", Username);
            this.Parameters.Add("count", Count);
            this.Parameters.Add("sinceID", SinceID);
            this.Parameters.Add("maxID", MaxID);
            this.Parameters.Add("trimUser", TrimUser);
            this.Parameters.Add("excludeReplies", ExcludeReplies);
            this.Parameters.Add("contributorDetails", ContributorDetails);
            this.Parameters.Add("includeRts", IncludeRts);

            base.Execute(context);
        }
    }
}
