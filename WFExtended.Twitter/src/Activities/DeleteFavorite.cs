/*
 * Workflow activity that removes a status from favorites through the DeleteFavorite operation. It
 * mirrors AddFavorite in full: the same required ID and IncludeEntities arguments and the same
 * statusID and includeEntities keys. Only the operation name passed to the base constructor
 * differs.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;

using WFExtended.Twitter.Activities.Designers;
using System.Activities.Validation;
using WFExtended.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap(typeof(EntryPoint), "Resources.FavoriteToolbox.bmp")]
	[Description("Un-favorites the status specified in the ID parameter as the authenticating user.")]
	[Designer(typeof(FavoriteDesigner))]
	public class DeleteFavorite : TwitterOperationInvoker<Status>
	{
		public DeleteFavorite() : base("DeleteFavorite") 
		{
			// IncludeEntities defaults to the C# expression true, so the required-argument check
			// passes without a binding.
			IncludeEntities = new InArgument<bool>( new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
		}

		[Description("The  ID of the desired status.")]
		[Category("Parameters")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<string> ID { get; set; }
		
		[Description("The entities node will be disincluded when set to false")]
		[Category("Parameters")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<bool> IncludeEntities { get; set; }


		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			var id = new RuntimeArgument( "ID", typeof(string), ArgumentDirection.In, true);
			metadata.Bind(this.ID, id);
			metadata.AddArgument(id);

			var includeEntities = new RuntimeArgument( "IncludeEntities", typeof(bool), ArgumentDirection.In, true);
			metadata.Bind(this.IncludeEntities, includeEntities);
			metadata.AddArgument(includeEntities);

			base.CacheMetadata(metadata);
		}

		protected override void Execute(NativeActivityContext context)
		{
			// Parameters is cleared before refilling so a re-executed activity does not try to add
			// existing keys again.
			Parameters.Clear();
			Parameters.Add("statusID", ID);
			Parameters.Add("includeEntities", IncludeEntities);
			base.Execute(context);
		}

		
	}
}
