/*
 * Defines a workflow activity that asks for the users a given user follows and yields a UserList.
 * The constructor passes the operation name to the base and sets defaults for the cursor and the
 * two filter flags. CacheMetadata binds and registers five arguments. Execute copies the same five
 * argument objects into the base class's Parameters before the base Execute takes over.
 */
using System.ComponentModel;
using System.Drawing;
using System.Activities;
using System.Security.Permissions;
using Microsoft.CSharp.Activities;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Twitter.Security;
using WFExtended.Twitter.Channel;
namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap(typeof(EntryPoint), "Resources.RelationshipToolbox.bmp")]
	[Designer(typeof(RelationshipDesigner))]
	[Description("Returns a cursored collection of user objects for every user the specified user is following.")]
	public class GetFriends : TwitterOperationInvoker<UserList>
	{
		/// <summary>
		/// The defaults are C# expressions evaluated by the runtime, giving a cursor of -1,
		/// SkipStatus false and IncludeUserEntities true when the workflow sets nothing else.
		/// </summary>
		public GetFriends()
			: base("GetFriends")
		{
			Cursor = new InArgument<long>(new CSharpValue<long>("-1"));
			SkipStatus = new InArgument<bool>(new CSharpValue<bool>("false"));
			IncludeUserEntities = new InArgument<bool>(new CSharpValue<bool>("true"));
		}
		[Browsable(true)]
		[Category("Properties")]
		[Description("The ID of the user for whom to return results for.")]
		public InArgument<string> UserID { get; set; }
		[Browsable(true)]
		[Category("Properties")]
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
		[Description("When set to either true statuses will not be included in the returned user objects.")]
		public InArgument<bool> SkipStatus { get; set; }
		[Browsable(true)]
		[Category("Properties")]
		[RequiredArgument]
		[Description("The user object entities node will be disincluded when set to false.")]
		public InArgument<bool> IncludeUserEntities { get; set; }

		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			// Both identifiers are registered with the required flag false, so a workflow may name
			// the user by ID, by screen name, or by neither, without failing validation.
			RuntimeArgument arg_userid = new RuntimeArgument("UserID", typeof(string), ArgumentDirection.In, false);
			metadata.Bind(UserID, arg_userid);
			metadata.AddArgument(arg_userid);

			RuntimeArgument arg_username = new RuntimeArgument("Username", typeof(string), ArgumentDirection.In, false);
			metadata.Bind(Username, arg_username);
			metadata.AddArgument(arg_username);

			// Cursor, SkipStatus and IncludeUserEntities are required, but the constructor
			// defaults mean they are bound even if the designer never touches them.
			RuntimeArgument arg_cursor = new RuntimeArgument("Cursor", typeof(long), ArgumentDirection.In, true);
			metadata.Bind(Cursor, arg_cursor);
			metadata.AddArgument(arg_cursor);

			RuntimeArgument arg_skipstatus = new RuntimeArgument("SkipStatus", typeof(bool), ArgumentDirection.In, true);
			metadata.Bind(SkipStatus, arg_skipstatus);
			metadata.AddArgument(arg_skipstatus);

			RuntimeArgument arg_entities = new RuntimeArgument("IncludeUserEntities", typeof(bool), ArgumentDirection.In, true);
			metadata.Bind(IncludeUserEntities, arg_entities);
			metadata.AddArgument(arg_entities);

			base.CacheMetadata(metadata);
		}

		protected override void Execute(NativeActivityContext context)
		{
			// Clearing first means each run adds the five keys below to an empty set, with nothing
			// kept from an earlier execution.
			Parameters.Clear();
			Parameters.Add("userID", UserID);
			Parameters.Add("username", Username);
			Parameters.Add("cursor", Cursor);
			Parameters.Add("skipStatus", SkipStatus);
			Parameters.Add("includeUserEntities", IncludeUserEntities);

			base.Execute(context);
		}
	}
}
