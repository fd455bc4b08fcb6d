/*
 * Defines a search activity that passes a query and optional filters to the
 * TwitterOperationInvoker base and returns a SearchTweetsResult. Most inputs go straight into the
 * Parameters collection, but two are converted first. The design-time ResultType enum becomes a
 * string, and the Until date becomes a date-only string, each written into a hidden helper
 * argument during Execute. Those helpers must be declared in CacheMetadata for the writes to work.
 * The constructor gives every argument except Lang an initial instance.
 */
using System;
using System.Activities;
using System.Activities.Presentation;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Web;
using WFExtended.Framework;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    #region SearchTweets

    [Designer(typeof(SearchTweetsDesigner))]
    [ToolboxBitmap(typeof(EntryPoint), "Resources.SearchTweetsToolbox.bmp")]
    [Description("Gets a collection of relevant Tweets matching a specified query")]
    public class SearchTweets : TwitterOperationInvoker<SearchTweetsResult>
    {
        #region Properties
        [Category("Parameters")]

        [Browsable(true)]
        [Description("Search query")]
        [RequiredArgument]
        public InArgument<string> Query { get; set; }

        [Category("Parameters")]
        [Browsable(true)]
        [Description("The code lang")]
        public InArgument<string> Lang { get; set; }

        /// <summary>
        /// A plain enum property rather than an InArgument, so it is fixed in the designer and
        /// cannot come from a workflow variable. Execute converts it to text through
        /// ResultTypeArgument.
        /// </summary>
        [Category("Parameters")]
        [Browsable(true)]
        [Description("Type of search results")]
        public SearchResultType ResultType { get; set; }

        /// <summary>
        /// Hidden from the property grid, it only carries the ResultType text that Execute writes.
        /// That lets the value be added to Parameters as an argument like the others.
        /// </summary>
        [Browsable(false)]
        public InArgument<string> ResultTypeArgument { get; set; }

        [Category("Parameters")]
        
        [Browsable(true)]
        [Description("latitude,longitude,radius")]
        public InArgument<string> GeoCode { get; set; }

        
        /// <summary>
        /// When left unset this evaluates to DateTime.MinValue, which Execute treats as no date
        /// given.
        /// </summary>
        [Category("Navigation")]

        [Browsable(true)]
        [Description("Returns tweets generated before the given date.")]
        public InArgument<DateTime> Until { get; set; }

        /// <summary>
        /// Hidden helper that holds Until as text, and it stays null when Until is unset.
        /// </summary>
        [Browsable(false)]
        public InArgument<string> UntilStringArgument { get; set; }

        [Category("Navigation")]

        [Browsable(true)]

        [Description("Results with an ID greater than")]
        public InArgument<string> SinceID { get; set; }

        [Category("Navigation")]

        [Browsable(true)]

        [Description("Results with an ID less than")]
        public InArgument<string> MaxID { get; set; }

        [Category("Navigation")]

        [Browsable(true)]
        
        [Description("Number of tweets per page")]
        [RequiredArgument]
        public InArgument<int> Count { get; set; }

        [RequiredArgument]
        [Category("Parameters")]
        [Browsable(true)]
        [Description(@"The entities node will be disincluded when set to false")]
        public InArgument<bool> IncludeEntities { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Count defaults to 15 and IncludeEntities to true. The other arguments start with no
        /// expression and evaluate to null or DateTime.MinValue, and Lang gets no instance here at
        /// all.
        /// </summary>
        public SearchTweets()
            : base("SearchTweetsWithOptions")
        {
            Query = new InArgument<string>();
            ResultTypeArgument = new InArgument<string>();
            Count = new InArgument<int>(new Microsoft.CSharp.Activities.CSharpValue<int>("15"));
            GeoCode = new InArgument<string>();
            Until = new InArgument<DateTime>();
            UntilStringArgument = new InArgument<string>();
            SinceID = new InArgument<string>();
            MaxID = new InArgument<string>();
            IncludeEntities = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
        }
        #endregion

        #region CacheMetadata

        /// <summary>
        /// Query, Count and IncludeEntities are declared required, and every other argument,
        /// including both hidden helpers, is optional.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument queryArgument = new RuntimeArgument("Query", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(this.Query, queryArgument);
            metadata.AddArgument(queryArgument);

            // Must be declared here, though not required as only Execute fills it, because calling
            // Set on an undeclared argument fails at run time.
            RuntimeArgument resultTypeArgument = new RuntimeArgument("ResultTypeArgument", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.ResultTypeArgument, resultTypeArgument);
            metadata.AddArgument(resultTypeArgument);

            RuntimeArgument countArgument = new RuntimeArgument("Count", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(this.Count, countArgument);
            metadata.AddArgument(countArgument);

            RuntimeArgument geoCodeArgument = new RuntimeArgument("GeoCode", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.GeoCode, geoCodeArgument);
            metadata.AddArgument(geoCodeArgument);

            RuntimeArgument untilArgument = new RuntimeArgument("Until", typeof(DateTime), ArgumentDirection.In, false);
            metadata.Bind(this.Until, untilArgument);
            metadata.AddArgument(untilArgument);

            // Declared for the same reason as ResultTypeArgument, because Execute sets it only
            // when Until has a value.
            RuntimeArgument untilStringArgument = new RuntimeArgument("UntilStringArgument", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.UntilStringArgument, untilStringArgument);
            metadata.AddArgument(untilStringArgument);

            RuntimeArgument sinceIDArgument = new RuntimeArgument("SinceID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.SinceID, sinceIDArgument);
            metadata.AddArgument(sinceIDArgument);

            RuntimeArgument maxIDArgument = new RuntimeArgument("MaxID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.MaxID, maxIDArgument);
            metadata.AddArgument(maxIDArgument);

            RuntimeArgument langArgument = new RuntimeArgument("Lang", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.Lang, langArgument);
            metadata.AddArgument(langArgument);

            RuntimeArgument includeEntitiesArgument = new RuntimeArgument("IncludeEntities", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.IncludeEntities, includeEntitiesArgument);
            metadata.AddArgument(includeEntitiesArgument);
            
            base.CacheMetadata(metadata);
        }
        #endregion

        #region Execute
        /// <summary>
        /// Clears Parameters so each run starts empty, refills it, then calls base.Execute last so
        /// every entry is present.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            Parameters.Clear();
            Parameters.Add("searchQuery", Query);
            Parameters.Add("lang", Lang);
            // Enum ToString yields the chosen member's name, so that name's text is what the
            // "resultType" entry carries.
            ResultTypeArgument.Set(context, ResultType.ToString());
            Parameters.Add("resultType", ResultTypeArgument);
            Parameters.Add("geocode", GeoCode);
            // MinValue is what an unbound DateTime argument yields, so only a date the workflow
            // actually supplied is formatted. The format keeps a four-digit year, month and day
            // and drops the time of day.
            if (Until.Get(context) != DateTime.MinValue)
            {
                UntilStringArgument.Set(context, string.Format("{0:yyyy-MM-dd}", Until.Get(context)));
            }
            // Added whether or not Until was set, and when it was not, the helper evaluates to
            // null.
            Parameters.Add("until", UntilStringArgument);
            Parameters.Add("sinceID", SinceID);
            Parameters.Add("maxID", MaxID);
            Parameters.Add("count", Count);
            Parameters.Add("includeEntities", IncludeEntities);

            base.Execute(context);
        }
        #endregion
    }

    #endregion
}
