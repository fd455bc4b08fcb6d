/*
 * Defines a workflow activity that asks the Twitter operation invoker base for the home timeline
 * as a list of Status objects. The constructor names the operation and gives most inputs default
 * expressions. CacheMetadata registers each input property as a runtime argument so the workflow
 * runtime can validate and bind it. Execute then copies the argument objects into the inherited
 * Parameters collection under camel-case keys, and must do so before it calls the base Execute.
 */
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.CSharp.Activities;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    /// <summary>
    /// The result type is List&lt;Status&gt;, and the designer and toolbox bitmap are the same ones
    /// GetRecentMentions uses.
    /// </summary>
    [Description("Returns a collection of the most recent Tweets and retweets posted by the authenticating user and the users they follow.")]
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TimelineToolbox.bmp")]
    [Designer(typeof(TimelineDesigner))]
    public class GetHomeTweets : TwitterOperationInvoker<List<Status>>
    {
        /// <summary>
        /// The string passed to the base is the operation name. Each default is C# expression text,
        /// such as "50", that the workflow runtime evaluates when the argument is read, so a
        /// designer can replace it with any other expression.
        /// </summary>
        public GetHomeTweets() : base("GetHomeTweets")
        {
            Count = new InArgument<int>(new CSharpValue<int>("50"));
            IncludeEntities = new InArgument<bool>(new CSharpValue<bool>("true"));
            TrimUser = new InArgument<bool>(new CSharpValue<bool>("false"));
            ExcludeReplies = new InArgument<bool>(new CSharpValue<bool>("false"));
            ContributorDetails = new InArgument<bool>(new CSharpValue<bool>("true"));
        }
        /// <summary>
        /// Required both by this attribute and by the isRequired flag in CacheMetadata; the
        /// constructor default of 50 satisfies the requirement unless it is removed.
        /// </summary>
        [RequiredArgument]
        [Category("Navigation"), Description("Number of tweets per page"),Browsable(true)]
        public InArgument<int> Count { get; set; }
        
        /// <summary>
        /// Optional: it has no RequiredArgument attribute and no default, so it may stay unbound.
        /// </summary>
        [Category("Navigation"), Description("Results with an ID greater than"),Browsable(true)]
        public InArgument<string> SinceID { get; set; }

        [Browsable(true),Category("Navigation"), Description("Results with an ID less than")]
        public InArgument<string> MaxID { get; set; }

    
        [Category("Parameters"), Description("When set to either true, each tweet returned in a timeline will include a user object including only the status authors numerical ID."),RequiredArgument,Browsable(true)]
        public InArgument<bool> TrimUser { get; set; }

        [Category("Parameters"), Description("This parameter will prevent replies from appearing in the returned timeline.")
            ,RequiredArgument, Browsable(true)]
        public InArgument<bool> ExcludeReplies { get; set; }


        [Browsable(true),Category("Parameters"), Description("This parameter enhances the contributors element of the status response to include the screen_name of the contributor. "),RequiredArgument]
        public InArgument<bool> ContributorDetails { get; set; }

        [Category("Parameters"), Description("The entities node will be disincluded when set to false"),RequiredArgument,Browsable(true)]
        public InArgument<bool> IncludeEntities { get; set; }

        protected override void  CacheMetadata(NativeActivityMetadata metadata)
        {
            // The fourth constructor argument is isRequired. Bind links the property to this
            // runtime argument and AddArgument registers it, so both calls are needed for the
            // property to take part at run time.
            var countArgument = new RuntimeArgument("Count",typeof(int),ArgumentDirection.In,true);
            metadata.Bind(Count, countArgument);
            metadata.AddArgument(countArgument);

            // SinceID and MaxID are registered as not required, which matches their missing
            // RequiredArgument attribute.
            var sinceArgument = new RuntimeArgument("SinceID", typeof(string), ArgumentDirection.In,false);
            metadata.Bind(SinceID, sinceArgument);
            metadata.AddArgument(sinceArgument);

            var maxIDArgument = new RuntimeArgument("MaxID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(MaxID, maxIDArgument);
            metadata.AddArgument(maxIDArgument);

            var includeEntitiesArgument = new RuntimeArgument("IncludeEntities", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(IncludeEntities, includeEntitiesArgument);
            metadata.AddArgument(includeEntitiesArgument);

            var trimUserArgument = new RuntimeArgument("TrimUser", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(TrimUser, trimUserArgument);
            metadata.AddArgument(trimUserArgument);

            var excludeRepliesArgument = new RuntimeArgument("ExcludeReplies", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(ExcludeReplies, excludeRepliesArgument);
            metadata.AddArgument(excludeRepliesArgument);

            var contributorsArgument = new RuntimeArgument("ContributorDetails", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(ContributorDetails, contributorsArgument);
            metadata.AddArgument(contributorsArgument);

            // Called last, after all seven of this activity's arguments are registered.
            base.CacheMetadata(metadata);
        }
        protected override void Execute(NativeActivityContext context)
        {
            // Cleared first so each execution starts from an empty collection instead of adding
            // the same seven keys a second time.
            Parameters.Clear();
            // The InArgument objects themselves are added, not values read from the context. The
            // keys are camel-case and differ from the runtime argument names.
            Parameters.Add("count", Count);
            Parameters.Add("sinceID", SinceID);
            Parameters.Add("maxID", MaxID);
            Parameters.Add("trimUser", TrimUser);
            Parameters.Add("excludeReplies", ExcludeReplies);
            Parameters.Add("contributorDetails", ContributorDetails);
            Parameters.Add("includeEntities", IncludeEntities);

            base.Execute(context);
        }
    }
}
