/*
 * Workflow activity that deletes a saved search through the DeleteSavedSearch operation and
 * returns a SavedSearch. The required string ID is registered in CacheMetadata and forwarded under
 * the key id.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Markup;
using WFExtended.Framework;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Framework.Constraints;
using System.Activities.Validation;
namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap( typeof(EntryPoint), "Resources.SavedSearchToolbox.bmp")]
	[Description("Destroys a saved search for the authenticating user.")]
	[Designer( typeof(SavedSearchIDDesigner) )]
	public class DeleteSavedSearch : TwitterOperationInvoker<SavedSearch>
	{
		public DeleteSavedSearch() : base( "DeleteSavedSearch" ) {}

		[Description("The ID of the saved search.")]
		[Category("Parameters")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<string> ID { get; set; }


		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			var id = new RuntimeArgument( "ID", typeof (string), ArgumentDirection.In, true);
			metadata.Bind(this.ID, id);
			metadata.AddArgument(id);

			base.CacheMetadata(metadata);
		}
		protected override void Execute(NativeActivityContext context)
		{
			Parameters.Clear();
			// The key here is plain id, unlike the statusID key the favorite activities use for
			// their ID property.
			Parameters.Add( "id", ID );
			base.Execute(context);
		}
	}
}
