/*
 * Workflow activity that saves a search query for the authenticated user through the
 * AddSavedSearch operation and returns a SavedSearch. Query is the only argument. It is required,
 * registered in CacheMetadata and sent under the key query.
 */
using System.Activities;
using System.ComponentModel;
using System.Windows.Markup;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Activities.Designers;
using WFExtended.Framework;
using WFExtended.Framework.Constraints;
using System.Activities.Validation;
namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap( typeof(EntryPoint), "Resources.SavedSearchToolbox.bmp")]
	[Description("Create a new saved search for the authenticated user.")]		
	[Designer( typeof(AddSavedSearchDesigner) )]
	public class AddSavedSearch : TwitterOperationInvoker<SavedSearch>
	{
		public AddSavedSearch() : base( "AddSavedSearch" ) {}

		[Description("The query of the search the user would like to save.")]
		[Category("Parameters")]
		[RequiredArgument]
		[Browsable(true)]
		public InArgument<string> Query { get; set; }

	
		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			var query = new RuntimeArgument( "Query", typeof (string), ArgumentDirection.In, true);
			metadata.Bind(this.Query, query);
			metadata.AddArgument(query);
			base.CacheMetadata(metadata);
		}
		protected override void Execute(NativeActivityContext context)
		{
			// Clearing keeps a repeated execution from adding query twice to the same dictionary.
			Parameters.Clear();
			Parameters.Add( "query", Query );
			base.Execute(context);
		}
	}
}
