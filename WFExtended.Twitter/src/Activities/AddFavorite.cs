/*
 * Workflow activity that favorites a status by running the Twitter operation named AddFavorite
 * through the shared invoker. CacheMetadata declares ID and IncludeEntities as required runtime
 * arguments. Execute then rebuilds Parameters under the keys statusID and includeEntities and
 * hands control to the base invoker.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;

using WFExtended.Twitter.Activities.Designers;
using WFExtended.Framework.Constraints;
using System.Activities.Validation;
using WFExtended.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap(typeof(EntryPoint), "Resources.FavoriteToolbox.bmp")]
	[Description("Favorites the status specified in the ID parameter as the authenticating user.")]		
	[Designer(typeof(FavoriteDesigner))]
	public class AddFavorite : TwitterOperationInvoker<Status>
	{
		public AddFavorite() : base("AddFavorite") 
		{ 
			// IncludeEntities defaults to the C# expression true, so a workflow that never sets it
			// still passes the required-argument check and sends true.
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
			// The last constructor argument marks the runtime argument as required, so the
			// workflow fails validation when ID is left unbound.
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
			// Clearing first drops entries from an earlier run; under the usual IDictionary
			// contract, a second Add of the same key would fail.
			Parameters.Clear();
			Parameters.Add("statusID", ID);
			Parameters.Add("includeEntities", IncludeEntities);
			base.Execute(context);
		}

		
	}
}
