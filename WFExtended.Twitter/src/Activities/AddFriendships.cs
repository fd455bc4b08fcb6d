/*
 * Workflow activity that makes the authenticating user follow another user through the
 * AddFriendships operation. The required Username and Follow arguments are registered in
 * CacheMetadata. Execute copies them into Parameters as username and follow before the base
 * invoker runs and yields a User.
 */
using System.Activities;
using System.ComponentModel;
using System.Windows.Markup;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Framework.Constraints;

using System.Activities.Validation;

namespace WFExtended.Twitter.Activities
{
	[Description("Allows the authenticating users to follow the user specified in the ID parameter.")]
	[Designer( typeof( RelationshipDesigner ) )]
	[ToolboxBitmap(typeof(EntryPoint), "Resources.RelationshipToolbox.bmp")]
	public class AddFriendships : TwitterOperationInvoker<User>
	{
		public AddFriendships() : base( "AddFriendships" )
		{
			// Follow defaults to the C# expression true, so notifications are requested unless the
			// workflow binds another value.
			Follow = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
		}

		[Description("The screen name of the user for whom to befriend.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<string> Username { get; set; }

		[Description("Enable notifications for the target user.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<bool> Follow { get; set; }

		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			var username = new RuntimeArgument( "Username", typeof (string), ArgumentDirection.In, true);
			metadata.Bind(this.Username, username);
			metadata.AddArgument(username);

			var follow = new RuntimeArgument( "Follow", typeof (bool), ArgumentDirection.In, true);
			metadata.Bind(this.Follow, follow);
			metadata.AddArgument(follow);

			base.CacheMetadata(metadata);
		}
		protected override void Execute(NativeActivityContext context)
		{
			// Parameters is reset each run so the two Add calls never meet keys left from a
			// previous execution.
			Parameters.Clear();
			Parameters.Add("username", Username);
			Parameters.Add("follow", Follow);
			base.Execute(context);
		}
	}
}
