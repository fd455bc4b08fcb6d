/*
 * Sends the DeleteFriendships operation with a single screen name. CacheMetadata registers
 * Username as a required input. Execute copies that argument into the shared Parameters dictionary
 * under "username" and then hands control to the inherited invoker, which calls the operation
 * through the twitterProxy variable and types the result as User.
 */
using System.Activities;
using System.ComponentModel;
using System.Windows.Markup;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Framework.Constraints;
using System.Activities.Validation;
using System.Drawing;
namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap(typeof(EntryPoint), "Resources.RelationshipToolbox.bmp")]
	[Description("Allows the authenticating user to unfollow the user specified in the ID parameter.")]
	[Designer(typeof(RelationshipDesigner))]
	public class DeleteFriendships : TwitterOperationInvoker<User>
	{
		/// <summary>
		/// Username is the only parameter, and the result is typed as User.
		/// </summary>
		public DeleteFriendships() : base("DeleteFriendships") {}

		[Description("The screen name of the user for whom to befriend.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<string> Username { get; set; }
		

		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			// The last constructor argument is true, so a workflow that leaves Username unbound
			// fails validation before it runs.
			var username = new RuntimeArgument( "Username", typeof(string), ArgumentDirection.In, true);
			metadata.Bind(this.Username, username);
			metadata.AddArgument(username);

			base.CacheMetadata(metadata);
		}
		/// <summary>
		/// Cleared before each run. Username goes out as "username".
		/// </summary>
		protected override void Execute(NativeActivityContext context)
		{
			Parameters.Clear();
			Parameters.Add("username", Username);
			
			// Called only after Parameters holds this run's key, so the base never sees entries
			// from an earlier run.
			base.Execute(context);
		}
	}
}
