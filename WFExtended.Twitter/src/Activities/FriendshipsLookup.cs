/*
 * Workflow activity that gets the relationships of the authenticating user to a list of screen
 * names and produces a List of WFExtended.Twitter.FriendshipsLookup. The result type is fully
 * qualified because this activity has the same simple name. CacheMetadata registers the one
 * required Usernames argument with the runtime. Execute copies that argument into the inherited
 * Parameters collection and then hands control to the base invoker, which was given the operation
 * name "FriendshipsLookup".
 */
using System.Activities;
using WFExtended.Twitter.Activities.Designers;
using System.ComponentModel;
using System.Collections.Generic;

namespace WFExtended.Twitter.Activities
{
    /// <summary>
    /// Returns the relationships of the authenticating user to the provided list of screen names.
    /// </summary>
    [Designer(typeof(RelationshipDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(EntryPoint), "Resources.RelationshipToolbox.bmp")]
    [Description("Returns the relationships of the authenticating user to the comma-separated list of up to 100 screen_names or user_ids provided.")]
    public class FriendshipsLookup : TwitterOperationInvoker<List<WFExtended.Twitter.FriendshipsLookup>>
    {
        public FriendshipsLookup() : base("FriendshipsLookup") { }

        #region Arguments
        #region Usernames

        [Browsable(true)]
        [Category("Properties")]
        [RequiredArgument]
        [Description("A comma separated list of screen names, up to 100 are allowed in a single request.")]
        public InArgument<string> Usernames { get; set; }

        #endregion
        #endregion

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The final true marks the argument as required, which matches RequiredArgument on the
            // property, so validation flags a workflow that leaves Usernames unbound.
            var usernamesArgument = new RuntimeArgument("Usernames", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Usernames, usernamesArgument);
            metadata.AddArgument(usernamesArgument);
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Parameters belongs to the instance and is reused on each run, so it is emptied
            // first. The InArgument itself, not an evaluated string, is stored under the lowercase
            // key before base.Execute runs.
            Parameters.Clear();
            Parameters.Add("usernames", Usernames);
            base.Execute(context);
        }
    }
}
