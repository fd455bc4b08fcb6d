/*
 * Defines an activity that checks whether a screen name belongs to a list and returns a User
 * result. CacheMetadata registers ListID and UserName as required arguments, and neither has a
 * default. Execute rebuilds Parameters with listID and username before calling the base Execute.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using Microsoft.CSharp.Activities;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
     [ToolboxBitmap(typeof(EntryPoint), "Resources.ListToolbox.bmp")]
    [Designer(typeof(ListDesigner))]
    [Description("Check if the specified user is a member of the specified list.")]
    public class GetMemberList : TwitterOperationInvoker<User>
    {
        public GetMemberList() : base("GetMemberList")
       {
            

       }

        [RequiredArgument]
        [Category("Properties"), Description("The numerical id of the list."), Browsable(true)]
        public InArgument<long> ListID { get; set; }

        /// <summary>
        /// The property and the runtime argument are named UserName, but the Parameters key is
        /// lower-case username, the same key the other list activities use.
        /// </summary>
        [RequiredArgument]
        [Category("Properties"), Description("The screen name of the user for whom to return results for."),Browsable(true)]
        public InArgument<string> UserName { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var listIDArgument = new RuntimeArgument("ListID", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(ListID, listIDArgument);
            metadata.AddArgument(listIDArgument);
            var usernameArgument = new RuntimeArgument("UserName", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(UserName, usernameArgument);
            metadata.AddArgument(usernameArgument);
            base.CacheMetadata(metadata);
        }
        protected override void Execute(NativeActivityContext context)
        {
            // Cleared so that only these two entries reach the base.
            Parameters.Clear();
            Parameters.Add("listID", ListID);
            Parameters.Add("username", UserName);
            base.Execute(context);
        }
    }
}
