/*
 * Defines an activity that returns the members of a list as a UserList result, one page at a time.
 * ListID has no default and must be bound, while Cursor defaults to -1. CacheMetadata registers
 * both as required, and Execute passes them as listID and cursor before the base Execute.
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
    [Description("Returns the members of the specified list.")]
    public class GetMembersList : TwitterOperationInvoker<UserList>
    {

        public GetMembersList() : base("GetMembersList")
       {
            // Starts at -1, the first-page value for Twitter's cursored results.
            Cursor = new InArgument<long>(new CSharpValue<long>("-1"));
       }

        [RequiredArgument]
        [Category("Properties"), Description("The numerical id of the list."), Browsable(true)]
        public InArgument<long> ListID { get; set; }

        [RequiredArgument]
        [Category("Properties"), Description("Breaks the results into pages."), Browsable(true)]
        public InArgument<long> Cursor { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var listIDArgument = new RuntimeArgument("ListID", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(ListID, listIDArgument);
            metadata.AddArgument(listIDArgument);
            var cursorArgument = new RuntimeArgument("Cursor", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(Cursor, cursorArgument);
            metadata.AddArgument(cursorArgument);
            base.CacheMetadata(metadata);
        }
        protected override void Execute(NativeActivityContext context)
        {
            // Cleared first so that each run passes exactly these two entries.
            Parameters.Clear();
            Parameters.Add("listID", ListID);
            Parameters.Add("cursor", Cursor);
            base.Execute(context);
        }
    }
}
