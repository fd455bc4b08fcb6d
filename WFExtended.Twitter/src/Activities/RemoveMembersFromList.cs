/*
 * Workflow activity that removes several users from a list by screen name. It takes two required
 * arguments: the Int64 list id and a comma separated string of names. CacheMetadata registers
 * both, and Execute places them in Parameters as "listID" and "usernames". The base invoker for
 * "RemoveMembersFromList" then takes over.
 */
namespace WFExtended.Twitter.Activities
{
    using System;
    using System.Linq;
    using System.Activities;
    using System.ComponentModel;

    [Designer(typeof(Designers.ListDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(EntryPoint), "Resources.ListToolbox.bmp")]
    [Description("Removes multiple members from a list.")]
    public class RemoveMembersFromList : TwitterOperationInvoker<Object>
    {
        public RemoveMembersFromList() : base("RemoveMembersFromList") { }

        [Category("Properties")]
        [Browsable(true)]
        [RequiredArgument]
        [Description("The numerical id of the list.")]
        public InArgument<Int64> ListID { get; set; }

        [Category("Properties")]
        [Browsable(true)]
        [RequiredArgument]
        [Description("A comma separated list of screen names, up to 100 are allowed in a single request.")]
        public InArgument<String> UserNames { get; set; }



        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var _ListID = new RuntimeArgument("ListID", typeof(Int64), ArgumentDirection.In, true);
            metadata.Bind(this.ListID, _ListID);
            metadata.AddArgument(_ListID);

            // The names stay a single string, for example "name1,name2". No splitting and no check
            // of the 100-name limit happens here.
            var _UserNames = new RuntimeArgument("UserNames", typeof(String), ArgumentDirection.In, true);
            metadata.Bind(this.UserNames, _UserNames);
            metadata.AddArgument(_UserNames);

            base.CacheMetadata(metadata);
        }


        protected override void Execute(NativeActivityContext context)
        {
            Parameters.Clear();
            // Both keys are added right after Clear, so a reused instance carries no entries from
            // an earlier run into base.Execute.
            Parameters.Add("listID", ListID);
            Parameters.Add("usernames", UserNames);

            base.Execute(context);
        }

    }
}
