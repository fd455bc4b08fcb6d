/*
 * Defines three workflow activities that call Twitter operations through the
 * TwitterOperationInvoker base. Two of them fetch direct messages, received and sent, and the
 * third reads rate-limit status. Each one passes an operation name to the base constructor and
 * fixes its result type through the generic parameter. The two message activities follow the same
 * sequence: the constructor gives the arguments defaults, CacheMetadata declares each argument to
 * the runtime with its type and required flag, and Execute refills the inherited Parameters
 * collection under fixed keys before calling the base Execute.
 */
using System;
using System.Activities;
using System.Activities.Presentation;
using System.Collections.Generic;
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
    #region GetDirectMessages
    /// <summary>
    /// Result is typed as a list of DirectMessage through the base's generic parameter, and the
    /// canvas uses DirectMessageResultDesigner.
    /// </summary>
    [Designer(typeof(DirectMessageResultDesigner))]
    [ToolboxBitmap(typeof(EntryPoint), @"Resources.DirectMessageToolbox.bmp")]
    [Description("Returns the most recent direct messages sent to the authenticating user.")]
    public class GetDirectMessages : TwitterOperationInvoker<List<DirectMessage>>
    {
        #region Properties

        [Category("Navigation")]

        [Browsable(true)]

        [Description("Results with an ID greater than")]
        public InArgument<string> SinceID { get; set; }

        [Category("Navigation")]

        [Browsable(true)]

        [Description("Results with an ID less than")]
        public InArgument<string> MaxID { get; set; }
        
        /// <summary>
        /// RequiredArgument makes the workflow designer report a validation error when Count is
        /// unbound. The constructor's default keeps a fresh instance from failing that check.
        /// </summary>
        [RequiredArgument]
        [Category("Navigation")]
        [Browsable(true)]
        [Description("Number of tweets per page")]
        public InArgument<int> Count { get; set; }
        
        [RequiredArgument]
        [Category("Parameters")]
        [Browsable(true)]
        [Description(@"The entities node will be disincluded when set to false")]
        public InArgument<bool> IncludeEntities { get; set; }

        [RequiredArgument]
        [Category("Parameters")]
        [Browsable(true)]
        [Description(@"The entities node will be disincluded when set to false")]
        public InArgument<bool> SkipStatus { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Names the operation for the base invoker. GetDirectMessagesSent passes a different name
        /// but follows the same pattern.
        /// </summary>
        public GetDirectMessages()
            : base("GetDirectMessagesWithOptions")
        {
            // Defaults are C# expression texts: "20" evaluates to 20 messages per page, and "true"
            // and "false" set the flags. SinceID and MaxID get no expression, so they evaluate to
            // null unless the workflow sets them.
            Count = new InArgument<int>(new Microsoft.CSharp.Activities.CSharpValue<int>("20"));
            SinceID = new InArgument<string>();
            MaxID = new InArgument<string>();
            IncludeEntities = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
            SkipStatus = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
        }

        #endregion

        #region CacheMetadata

        /// <summary>
        /// Declares each argument by hand: a RuntimeArgument gets a name, type, direction and
        /// required flag, is bound to its property and is then added. Count, IncludeEntities and
        /// SkipStatus are declared required, matching their RequiredArgument attributes, while the
        /// two ID bounds are optional.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument countArgument = new RuntimeArgument("Count", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(this.Count, countArgument);
            metadata.AddArgument(countArgument);

            RuntimeArgument sinceIDArgument = new RuntimeArgument("SinceID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.SinceID, sinceIDArgument);
            metadata.AddArgument(sinceIDArgument);

            RuntimeArgument maxIDArgument = new RuntimeArgument("MaxID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.MaxID, maxIDArgument);
            metadata.AddArgument(maxIDArgument);

            RuntimeArgument includeEntitiesArgument = new RuntimeArgument("IncludeEntities", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.IncludeEntities, includeEntitiesArgument);
            metadata.AddArgument(includeEntitiesArgument);

            RuntimeArgument skipStatusArgument = new RuntimeArgument("SkipStatus", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.SkipStatus, skipStatusArgument);
            metadata.AddArgument(skipStatusArgument);

            // Runs after the local arguments are declared, so the base's own metadata is added as
            // well.
            base.CacheMetadata(metadata);
        }

        #endregion
        
        #region Execute

        /// <summary>
        /// Rebuilds Parameters on each run, and clearing first stops entries from an earlier run of
        /// the same instance from being kept. The InArgument objects themselves are stored under
        /// the keys, not their evaluated values. base.Execute comes last so it sees the full set.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            Parameters.Clear();
            Parameters.Add("sinceID", SinceID);
            Parameters.Add("maxID", MaxID);
            Parameters.Add("count", Count);
            Parameters.Add("includeEntities", IncludeEntities);
            Parameters.Add("skipStatus", SkipStatus);
            
            base.Execute(context);
        }

        #endregion
    }
    #endregion

    #region GetDirectMessagesSent
    /// <summary>
    /// Same shape as GetDirectMessages but without SkipStatus, so it declares and passes four
    /// arguments instead of five.
    /// </summary>
    [Designer(typeof(DirectMessageResultDesigner))]
    [ToolboxBitmap(typeof(EntryPoint), @"Resources.DirectMessageToolbox.bmp")]
    [Description("Returns the most recent direct messages sent by the authenticating user.")]
    public class GetDirectMessagesSent : TwitterOperationInvoker<List<DirectMessage>>
    {
        #region Properties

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

        public GetDirectMessagesSent()
            : base("GetDirectMessagesSentWithOptions")
        {
            // Same defaults as GetDirectMessages: 20 per page, entities included, and null ID
            // bounds.
            Count = new InArgument<int>(new Microsoft.CSharp.Activities.CSharpValue<int>("20"));
            SinceID = new InArgument<string>();
            MaxID = new InArgument<string>();
            IncludeEntities = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
        }

        #endregion

        #region CacheMetadata

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument countArgument = new RuntimeArgument("Count", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(this.Count, countArgument);
            metadata.AddArgument(countArgument);

            RuntimeArgument sinceIDArgument = new RuntimeArgument("SinceID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.SinceID, sinceIDArgument);
            metadata.AddArgument(sinceIDArgument);

            RuntimeArgument maxIDArgument = new RuntimeArgument("MaxID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.MaxID, maxIDArgument);
            metadata.AddArgument(maxIDArgument);

            RuntimeArgument includeEntitiesArgument = new RuntimeArgument("IncludeEntities", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.IncludeEntities, includeEntitiesArgument);
            metadata.AddArgument(includeEntitiesArgument);

            base.CacheMetadata(metadata);
        }

        #endregion
        
        #region Execute

        /// <summary>
        /// Same keys as GetDirectMessages except skipStatus, cleared and refilled before the base
        /// runs.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            Parameters.Clear();
            Parameters.Add("sinceID", SinceID);
            Parameters.Add("maxID", MaxID);
            Parameters.Add("count", Count);
            Parameters.Add("includeEntities", IncludeEntities);

            base.Execute(context);
        }

        #endregion
    }
    #endregion

    #region GetRateLimit
    /// <summary>
    /// Has no arguments of its own and overrides neither CacheMetadata nor Execute. It only names
    /// the operation, so the base class's behaviour runs unchanged and yields a RateLimitStatus.
    /// </summary>
    [Designer(typeof(HelpDesigner))]
    [ToolboxBitmap(typeof(EntryPoint), @"Resources.TwitterHelpToolbox.bmp")]
    [Description("Gets the current rate limits for methods belonging to the specified resource families.")]
    public class GetRateLimit : TwitterOperationInvoker<RateLimitStatus>
    {
        public GetRateLimit()
            : base("GetRateLimitStatus")
        { }
    }
    #endregion
}
