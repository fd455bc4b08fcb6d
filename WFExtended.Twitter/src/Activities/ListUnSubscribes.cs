/*
 * Workflow activity that unsubscribes from a list. CacheMetadata registers the required Int64 list
 * id with the runtime. Execute then stores it under "listID" in the inherited Parameters before
 * the base invoker for operation "ListUnSubscribes" runs.
 */
namespace WFExtended.Twitter.Activities
{ 
    using System;
    using System.Linq;
    using System.Activities;
    using System.ComponentModel;



    [Designer(typeof(Designers.ListDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(EntryPoint), "Resources.ListToolbox.bmp")]
    [Description("Unsubscribes the authenticated user from the specified list.")]
    public class ListUnSubscribes : TwitterOperationInvoker<Object>
    {
        public ListUnSubscribes() : base("ListUnSubscribes") { }

        [Category("Properties")]
        [Browsable(true)]
        [RequiredArgument]
        [Description("The numerical id of the list.")]
        public InArgument<Int64> ListID { get; set; }



        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var _ListID = new RuntimeArgument("ListID", typeof(Int64), ArgumentDirection.In, true);
            metadata.Bind(this.ListID, _ListID);
            metadata.AddArgument(_ListID);


            base.CacheMetadata(metadata);
        }


        protected override void Execute(NativeActivityContext context)
        {
            // Clearing first means a reused instance starts each run with only the key added
            // below. The argument object itself is stored, not a value read from the context.
            Parameters.Clear();
            Parameters.Add("listID", ListID);


            base.Execute(context);
        }



    }
}
