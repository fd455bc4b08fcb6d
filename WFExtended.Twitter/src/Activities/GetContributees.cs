/*
 * Workflow activity that returns the users a given screen name can contribute to, producing a List
 * of User through the base invoker under the operation name "GetContributees". Its constructor
 * seeds two flags with C# expression defaults. CacheMetadata declares all three properties as
 * required runtime arguments, and Execute copies them into the inherited Parameters collection
 * before it delegates to the base class.
 */
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.CSharp.Activities;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    /// <summary>
    /// Returns a collection of users that the specified user can contribute to.
    /// </summary>
    [Designer(typeof(UsersDesigner))]
    [Description("Returns a collection of users that the specified user can contribute to.")]
    [System.Drawing.ToolboxBitmap(typeof(EntryPoint), "Resources.UsersToolbox.bmp")]
    public class GetContributees : TwitterOperationInvoker<List<User>>
    {
        public GetContributees() : base("GetContributees")
        {
            // These defaults are CSharpValue expressions, so "true" and "false" are C# source that
            // the workflow evaluates, not literal strings. A designer user can replace either one.
            this.IncludeEntities = new InArgument<bool>(new CSharpValue<bool>("true"));
            this.SkipStatus = new InArgument<bool>(new CSharpValue<bool>("false"));

        }

        #region Arguments

        #region Username

        [Description("The screen name of the user for whom to return results for.")]
        [Browsable(true)]
        [Category("Properties")]
        [RequiredArgument]
        public InArgument<string> Username { get; set; }

        #endregion

        #region Include Entities
        [Browsable(true)]
        [Category("Properties")]
        [RequiredArgument]
        [Description("The entities node will be omitted when set to false.")]
        public InArgument<bool> IncludeEntities { get; set; }
        #endregion

        #region Skip Status
        [Browsable(true)]
        [Category("Properties")]
        [RequiredArgument]
        [Description("When set to either true statuses will not be included in the returned user objects.")]
        public InArgument<bool> SkipStatus { get; set; }
        #endregion


        #endregion

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // Each property gets a RuntimeArgument named after it, and the trailing true makes it
            // required. Bind links the property to that runtime slot, and AddArgument then
            // registers it.
            var usernameArgument = new RuntimeArgument("Username", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Username, usernameArgument);
            metadata.AddArgument(usernameArgument);

            var includeEntitiesArgument = new RuntimeArgument("IncludeEntities", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(IncludeEntities, includeEntitiesArgument);
            metadata.AddArgument(includeEntitiesArgument);

            var skipStatusArgument = new RuntimeArgument("SkipStatus", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(SkipStatus, skipStatusArgument);
            metadata.AddArgument(skipStatusArgument);

            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Clearing first drops entries left from an earlier run of this instance. The keys are
            // camelCase forms of the property names, and base.Execute comes last so that it sees
            // all three entries.
            Parameters.Clear();
            Parameters.Add("username", Username);
            Parameters.Add("includeEntities", IncludeEntities);
            Parameters.Add("skipStatus", SkipStatus);
            base.Execute(context);
        }
    }
}
