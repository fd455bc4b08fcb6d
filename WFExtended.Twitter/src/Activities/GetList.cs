/*
 * Defines an activity that requests one list by its numerical ID and returns a List result through
 * the Twitter operation invoker base. CacheMetadata registers ListID as a required long argument,
 * and Execute resets Parameters to the single listID entry before calling the base Execute.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(EntryPoint), "Resources.ListToolbox.bmp")]
    [Designer(typeof(ListDesigner))]
    [Description("Returns the specified list.")]
    public class GetList : TwitterOperationInvoker<List>
    {
        public GetList():base("GetList")
        {

        }

        /// <summary>
        /// It has no constructor default, so a workflow must bind it or validation fails.
        /// </summary>
        [RequiredArgument]
        [Category("Properties"),Description("The numerical id of the list."),Browsable(true)]
        public InArgument<long> ListID { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var listIDArgument = new RuntimeArgument("ListID", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(ListID, listIDArgument);
            metadata.AddArgument(listIDArgument);
            base.CacheMetadata(metadata);
        }
        protected override void Execute(NativeActivityContext context)
        {
            Parameters.Clear();
            Parameters.Add("listID", ListID);
            base.Execute(context);
        }
    }
}
