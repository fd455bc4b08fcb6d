/*
 * Defines an activity that returns the lists a given screen name is subscribed to, as a Lists
 * result. It has the same shape as GetListsOwned and differs only in the operation name. The
 * constructor defaults Cursor to -1 and Count to 20, CacheMetadata registers all three properties
 * as required, and Execute passes username, count and cursor to the base Execute.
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
    [Description("Obtain a collection of the lists the specified user is subscribed to.")]
    public class GetListsSubscriptions : TwitterOperationInvoker<Lists>
    {
        public GetListsSubscriptions()
            : base("GetListsSubscriptions")
        {
            // A cursor of -1 asks Twitter for the first page. To continue, a workflow rebinds
            // Cursor to the next cursor from the earlier result.
            Cursor = new InArgument<long>(new CSharpValue<long>("-1"));
            Count = new InArgument<int>(new CSharpValue<int>("20"));
        }

        #region Properties
        /// <summary>
        /// This is the only input without a constructor default, so an unbound Username is the one
        /// that fails validation.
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
            // Reset before adding so that reuse of the activity never carries over or repeats
            // keys.
            Parameters.Clear();
            Parameters.Add("username", Username);
            Parameters.Add("count", Count);
            Parameters.Add("cursor", Cursor);
            base.Execute(context);
        }
    }
}
