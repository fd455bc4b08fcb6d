/*
 * Defines a workflow activity that asks for the IDs of users a given user follows and yields an
 * IdsList. The constructor sets the Cursor and Count defaults, and CacheMetadata registers those
 * two arguments along with Username. Execute passes the three argument objects to the base class's
 * Parameters and then runs the base Execute.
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
	[Designer(typeof(RelationshipDesigner))]
	[ToolboxBitmap(typeof(EntryPoint), "Resources.RelationshipToolbox.bmp")]
	[Description("Returns a cursored collection of user IDs for every user the specified user is following.")]
	public class GetFriendsIds : TwitterOperationInvoker<IdsList>
	{
		public GetFriendsIds()
			: base("GetFriendsIds")
		{
			// Cursor defaults to -1. Count defaults to 2500, below the 5,000 per-request limit
			// stated in Count's description.
			Cursor = new InArgument<long>(new CSharpValue<long>("-1"));
			Count = new InArgument<int>(new CSharpValue<int>("2500"));
		}
		[Browsable(true)]
		[Category("Properties")]
		[RequiredArgument]
		[Description("The screen name of the user for whom to return results for.")]
		public InArgument<string> Username { get; set; }
		[Browsable(true)]
		[Category("Properties")]
		[RequiredArgument]
		[Description("Causes the results to be broken into pages of no more than 20 records at a time.")]
		public InArgument<long> Cursor { get; set; }
		[Browsable(true)]
		[Category("Properties")]
		[RequiredArgument]
		[Description("Specifies the number of IDs attempt retrieval of, up to a maximum of 5,000 per distinct request.")]
		public InArgument<int> Count { get; set; }

		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			// All three arguments are registered as required, which matches their RequiredArgument
			// attributes. Username has no default, so the workflow must bind it.
			RuntimeArgument arg_username = new RuntimeArgument("Username", typeof(string), ArgumentDirection.In, true);
			metadata.Bind(Username, arg_username);
			metadata.AddArgument(arg_username);

			RuntimeArgument arg_cursor = new RuntimeArgument("Cursor", typeof(long), ArgumentDirection.In, true);
			metadata.Bind(Cursor, arg_cursor);
			metadata.AddArgument(arg_cursor);

			RuntimeArgument arg_count = new RuntimeArgument("Count", typeof(int), ArgumentDirection.In, true);
			metadata.Bind(Count, arg_count);
			metadata.AddArgument(arg_count);

			base.CacheMetadata(metadata);
		}

		protected override void Execute(NativeActivityContext context)
		{
			// Clearing first means only the three keys below are present for this run, each added
			// once.
			Parameters.Clear();
			Parameters.Add("username", Username);
			Parameters.Add("cursor", Cursor);
			Parameters.Add("count", Count);

			base.Execute(context);
		}
	}
}
