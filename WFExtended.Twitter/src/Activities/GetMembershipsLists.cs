/*
 * Defines an activity that returns the lists a given screen name has been added to, as a Lists
 * result. Unlike GetListsOwned it has no Count. The constructor defaults only Cursor, to -1,
 * CacheMetadata registers Username and Cursor as required, and Execute passes username and cursor
 * on to the base Execute.
 */
using System.Activities;
using System.ComponentModel;
using Microsoft.CSharp.Activities;
using WFExtended.Twitter.Activities.Designers;
using System.Drawing;

namespace WFExtended.Twitter.Activities
{
     [ToolboxBitmap(typeof(EntryPoint), "Resources.ListToolbox.bmp")]
    [Designer(typeof(ListDesigner))]
    [Description("Returns the lists the specified user has been added to.")]
    public class GetMembershipsLists : TwitterOperationInvoker<Lists>
    {
        public GetMembershipsLists():base("GetMembershipsLists")
        {
            // -1 requests the first page, and any other value continues from an earlier response.
            Cursor = new InArgument<long>(new CSharpValue<long>("-1"));
        }

        [RequiredArgument]
        [Category("Properties"), Description("The screen name of the user for whom to return results for."), Browsable(true)]
        public InArgument<string> Username { get; set; }


        [RequiredArgument]
        [Category("Properties"), Description("Breaks the results into pages."),Browsable(true)]
        public InArgument<long> Cursor { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var usernameArgument = new RuntimeArgument("Username", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Username, usernameArgument);
            metadata.AddArgument(usernameArgument);
            var cursorArgument = new RuntimeArgument("Cursor", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(Cursor, cursorArgument);
            metadata.AddArgument(cursorArgument);
            base.CacheMetadata(metadata);

        }
        protected override void Execute(NativeActivityContext context)
        {
            // Emptied first so only the two current entries are present when the base runs.
            Parameters.Clear();
            Parameters.Add("username", Username);
            Parameters.Add("cursor", Cursor);
            base.Execute(context);
        }
    }
}
