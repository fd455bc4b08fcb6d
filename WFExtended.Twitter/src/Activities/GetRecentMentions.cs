/*
 * Defines an activity that fetches the authenticating user's recent mentions as a list of Status
 * objects through the Twitter operation invoker base. It follows the same flow as GetHomeTweets
 * but has no ExcludeReplies. The constructor sets defaults for Count, IncludeEntities, TrimUser
 * and ContributorDetails. CacheMetadata registers six arguments, with SinceID and MaxID optional,
 * and Execute fills Parameters with six camel-case entries before the base Execute runs.
 */
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.CSharp.Activities;
using WFExtended.Twitter.Activities.Designers;
using System.Drawing;

namespace WFExtended.Twitter.Activities
{
           [ToolboxBitmap(typeof(EntryPoint), "Resources.TimelineToolbox.bmp")]
    [Designer(typeof(TimelineDesigner))]
    [Description("Returns the most recent mentions for the authenticating user.")]
    public class GetRecentMentions : TwitterOperationInvoker<List<Status>>
    {
        public GetRecentMentions():base("GetRecentMentions")
        {
            // The defaults are C# expression text: 50 tweets, entities included, full user objects
            // and contributor details on. SinceID and MaxID get no default and may stay unbound.
            Count  = new InArgument<int>(new CSharpValue<int>("50"));
            IncludeEntities = new InArgument<bool>(new CSharpValue<bool>("true"));
            TrimUser = new InArgument<bool>(new CSharpValue<bool>("false"));
            ContributorDetails = new InArgument<bool>(new CSharpValue<bool>("true"));
        }

        [Description("Number of tweets per page"),Category("Navigation"),RequiredArgument,Browsable(true)]
        public InArgument<int> Count { get; set; }
        
        /// <summary>
        /// An optional paging bound, registered with isRequired set to false in CacheMetadata.
        /// </summary>
        [Category("Navigation"), Description("Results with an ID greater than"),Browsable(true)]
        public InArgument<string> SinceID { get; set; }

        [Browsable(true), Description("Results with an ID less than"), Category("Navigation")]
        public InArgument<string> MaxID { get; set; }

        [Category("Parameters"), Description("When set to either true, each tweet returned in a timeline will include a user object including only the status authors numerical ID."), RequiredArgument, Browsable(true)]
        public InArgument<bool> TrimUser { get; set; }



        [Browsable(true), Description("This parameter enhances the contributors element of the status response to include the screen_name of the contributor. "), RequiredArgument, Category("Parameters")]
        public InArgument<bool> ContributorDetails { get; set; }

        [RequiredArgument, Browsable(true), Description("The entities node will be disincluded when set to false"),Category("Parameters")]
        public InArgument<bool> IncludeEntities { get; set; }

        protected override void  CacheMetadata(NativeActivityMetadata metadata)
        {
            // Each required flag here matches the property's RequiredArgument attribute: true for
            // Count and the three flags, false for SinceID and MaxID.
            var countArgument = new RuntimeArgument("Count", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(Count, countArgument);
            metadata.AddArgument(countArgument);

            var sinceArgument = new RuntimeArgument("SinceID", typeof(string), ArgumentDirection.In, false);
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

            var contributorsArgument = new RuntimeArgument("ContributorDetails", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(ContributorDetails, contributorsArgument);
            metadata.AddArgument(contributorsArgument);

            // Called after all six arguments are registered.
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Cleared so repeated executions don't add the same keys twice. What goes in are the
            // InArgument objects, not evaluated values.
            Parameters.Clear();
            Parameters.Add("count", Count);
            Parameters.Add("sinceID", SinceID);
            Parameters.Add("maxID", MaxID);
            Parameters.Add("trimUser", TrimUser);
            Parameters.Add("contributorDetails", ContributorDetails);
            Parameters.Add("includeEntities", IncludeEntities);

            // Called only once all six entries are in Parameters.
            base.Execute(context);
        }
    }
}
