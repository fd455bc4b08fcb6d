/*
 * Defines an activity that fetches the lists owned by a given screen name as a Lists result. The
 * constructor sets Cursor to -1 and Count to 20 as C# expression defaults. CacheMetadata registers
 * Username, Count and Cursor as required arguments. Execute rebuilds Parameters with username,
 * count and cursor entries, in that order, before the base Execute runs.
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
    [Description("Returns the lists owned by the specified Twitter user.")]
    public class GetListsOwned : TwitterOperationInvoker<Lists>
    {
        public GetListsOwned()
            : base("GetListsOwned")
        {
            // -1 is the cursor value that Twitter's cursored endpoints take for the first page;
            // later pages need the next cursor from an earlier response.
            Cursor = new InArgument<long>(new CSharpValue<long>("-1"));
            Count = new InArgument<int>(new CSharpValue<int>("20"));
        }

        #region Properties
        /// <summary>
        /// Required with no default, so it must be bound. Count and Cursor already meet their
        /// requirement through the constructor defaults.
        /// </summary>
        [RequiredArgument]
        [Category("Properties"), Description("The screen name of the user for whom to return results for."), Browsable(true)]
        public InArgument<string> Username { get; set; }


        [RequiredArgument]
        [Category("Properties"), Description("Specifies the number of IDs attempt retrieval of, up to a maximum of 5,000 per distinct request."),Browsable(true)]
        public InArgument<int> Count { get; set; }

        [RequiredArgument]
        [Category("Properties"), Description("Causes the results to be broken into pages of no more than 20 records at a time."),Browsable(true)]
        public InArgument<long> Cursor { get; set; }
        #endregion
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var usernameArgument = new RuntimeArgument("Username", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Username, usernameArgument);
            metadata.AddArgument(usernameArgument);
            var countArgument = new RuntimeArgument("Count", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(Count, countArgument);
            metadata.AddArgument(countArgument);
            var cursorArgument = new RuntimeArgument("Cursor", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(Cursor, cursorArgument);
            metadata.AddArgument(cursorArgument);
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Clearing first leaves only these three entries, whatever an earlier execution added.
            Parameters.Clear();
            Parameters.Add("username", Username);
            Parameters.Add("count", Count);
            Parameters.Add("cursor", Cursor);
            base.Execute(context);
        }
    }
}
