/*
 * Retrieves a page of subscribers for one list, yielding a UserList. ListID and Cursor are
 * required arguments, registered in CacheMetadata and passed through Parameters to the base
 * invoker.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(EntryPoint), "Resources.ListToolbox.bmp")]
    [Description("Returns the subscribers of the specified list.")]
    [Designer(typeof(ListDesigner))]
    public class GetSubscribersList : TwitterOperationInvoker<UserList>
    {
        public GetSubscribersList()
            : base("GetSubscribersList")
        {
            // Cursor starts at the expression -1, which Twitter's cursoring treats as the first
            // page; to fetch a later page the workflow must set a different cursor.
            this.Cursor = new InArgument<long>(new global::Microsoft.CSharp.Activities.CSharpValue<long>("-1"));
        }




        /// <summary>
        /// ListID is a long with no default, so it must be bound before validation passes.
        /// </summary>
        [RequiredArgument]
        [Category("Properties")]
        [Browsable(true)]
        [Description("The numerical id of the list.")]
        public InArgument<long> ListID { get; set; }

        [RequiredArgument]
        [Category("Properties")]
        [Browsable(true)]
        [Description("Breaks the results into pages.")]
        public InArgument<long> Cursor { get; set; }




        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument listIDArg = new RuntimeArgument("ListID", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(this.ListID, listIDArg);
            metadata.AddArgument(listIDArg);

            RuntimeArgument cursorArg = new RuntimeArgument("Cursor", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(this.Cursor, cursorArg);
            metadata.AddArgument(cursorArg);

            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Cleared so entries from a previous run are not kept alongside listID and cursor.
            this.Parameters.Clear();

            this.Parameters.Add("listID", ListID);
            this.Parameters.Add("cursor", Cursor);
           

            base.Execute(context);
        }
    }
}
