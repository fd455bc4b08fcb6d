/*
 * Workflow activity that deletes a list through the DeleteList operation and returns a List. It
 * needs only the required numeric ListID, which Execute sends under the key listID.
 */
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using  System.Drawing;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Framework.Constraints;
using System.Activities.Validation;

namespace WFExtended.Twitter.Activities
{
	[Designer(typeof(ListDesigner))]
	[Description("Deletes the specified list.")]
	[ToolboxBitmap(typeof(EntryPoint), "Resources.ListToolbox.bmp")]
	public class DeleteList : TwitterOperationInvoker<List>
	{
		public DeleteList() : base( "DeleteList" ) {}

		[Description("The numerical id of the list.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<long> ListID { get; set; }


		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			var listID = new RuntimeArgument( "ListID", typeof(long), ArgumentDirection.In, true);
			metadata.Bind(this.ListID, listID);
			metadata.AddArgument(listID);

			base.CacheMetadata(metadata);
		}
		protected override void Execute(NativeActivityContext context)
		{
			// Reset each run so listID is the only entry the base invoker sees from this activity.
			Parameters.Clear();
			Parameters.Add("listID", ListID);
			base.Execute(context);
		}
	}
}
