/*
 * Workflow activity that lifts a block on a user given by screen name, and it is typed to return a
 * User. CacheMetadata registers three required arguments with the runtime: the screen name and two
 * flags. Execute copies them into the inherited Parameters under "username", "includeEntities" and
 * "skipStatus". It then defers to the base invoker for "RemoveUserBlock".
 */
namespace WFExtended.Twitter.Activities
{
    using System;
    using System.Activities;
    using System.ComponentModel;

    [Designer(typeof(Designers.UsersDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(EntryPoint), "Resources.UsersToolbox.bmp")]
    [Description("Un-blocks the user specified in the usernam parameter for the authenticating user.")]
    public class RemoveUserBlock : TwitterOperationInvoker<User>
    {
        public RemoveUserBlock() : base("RemoveUserBlock")
        {
            // The bool literals convert implicitly to constant InArgument<Boolean> values. A new
            // activity therefore defaults to entities included and statuses kept, and the designer
            // can replace either value.
            IncludeEntities = true;
            SkipStatus = false;
        }

        [Description("The screen name of the potentially blocked user. ")]
        [Browsable(true)]
        [RequiredArgument]
        [Category("Properties")]
        public InArgument<String> Username { get; set; }

        [Browsable(true)]
        [Category("Properties")]
        [Description("The entities node will be omitted when set to false.")]
        [RequiredArgument]
        public InArgument<Boolean> IncludeEntities { get; set; }



        [Description("When set to either true statuses will not be included in the returned user objects.")]
        [Browsable(true)]
        [Category("Properties")]
        [RequiredArgument]
        public InArgument<Boolean> SkipStatus { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var _Username = new RuntimeArgument("Username", typeof(String), ArgumentDirection.In, true);
            metadata.Bind(this.Username, _Username);
            metadata.AddArgument(_Username);

            var _IncludeEntities = new RuntimeArgument("IncludeEntities", typeof(Boolean), ArgumentDirection.In, true);
            metadata.Bind(this.IncludeEntities, _IncludeEntities);
            metadata.AddArgument(_IncludeEntities);

            // All three arguments are registered as required, matching their RequiredArgument
            // attributes. The flags must keep some value, and the constructor defaults meet that
            // unless a user clears them.
            var _SkipStatus = new RuntimeArgument("SkipStatus", typeof(Boolean), ArgumentDirection.In, true);
            metadata.Bind(this.SkipStatus, _SkipStatus);
            metadata.AddArgument(_SkipStatus);
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            Parameters.Clear();
            Parameters.Add("username", Username);
            Parameters.Add("includeEntities", IncludeEntities);
            Parameters.Add("skipStatus", SkipStatus);

            base.Execute(context);
        }
    }
}
