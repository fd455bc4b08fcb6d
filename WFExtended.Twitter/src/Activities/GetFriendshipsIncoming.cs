/*
 * Defines a workflow activity that asks for the IDs of users with pending follow requests to the
 * authenticating user and yields an IdsList. Its only argument is Cursor, which defaults to -1.
 * CacheMetadata registers Cursor as required, and Execute hands it to the base class's Parameters
 * under "cursor" before the base Execute runs.
 */
using System.ComponentModel;
using System.Drawing;
using System.Activities;
using Microsoft.CSharp.Activities;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Twitter.Security;
using WFExtended.Twitter.Channel;
using System.Security.Permissions;

namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap(typeof(EntryPoint), "Resources.RelationshipToolbox.bmp")]
	[Designer(typeof(RelationshipDesigner))]
	[Description("Returns a collection of numeric IDs for every user who has a pending request to follow the authenticating user.")]
	public class GetFriendshipsIncoming : TwitterOperationInvoker<IdsList>
	{
		public GetFriendshipsIncoming()
			: base("GetFriendshipsIncoming")
		{
			Cursor = new InArgument<long>(new CSharpValue<long>("-1"));
		}
		[Browsable(true)]
		[Category("Properties")]
		[RequiredArgument]
		[Description("Causes the results to be broken into pages of no more than 20 records at a time.")]
		public InArgument<long> Cursor { get; set; }

		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			RuntimeArgument arg_cursor = new RuntimeArgument("Cursor", typeof(long), ArgumentDirection.In, true);
			metadata.Bind(Cursor, arg_cursor);
			metadata.AddArgument(arg_cursor);

			base.CacheMetadata(metadata);
		}

		protected override void Execute(NativeActivityContext context)
		{
			// Clearing first means Parameters hold only "cursor" for this run, with nothing left
			// from an earlier execution.
			Parameters.Clear();
			Parameters.Add("cursor", Cursor);

			base.Execute(context);
		}
	}
}
