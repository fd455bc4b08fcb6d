/*
 * Workflow activity that blocks a user through the AddUserBlock operation and returns a User.
 * CacheMetadata registers three required arguments: Username, IncludeEntities and SkipStatus.
 * Execute copies them into Parameters as username, includeEntities and skipStatus, then lets the
 * base invoker perform the call.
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
	[ToolboxBitmap(typeof(EntryPoint), "Resources.UsersToolbox.bmp")]
	[Description("Blocks the specified user from following the authenticating user.")]
	[Designer(typeof(UsersDesigner))]
	public class AddUserBlock : TwitterOperationInvoker<User>
	{
		public AddUserBlock() : base("AddUserBlock") 
		{	
			// The two flags get C# expression defaults of true and false. The required-argument
			// checks therefore hold without extra bindings, and only Username must be supplied.
			IncludeEntities = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
			SkipStatus = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
		}
		[Description("The screen name of the potentially blocked user.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<string> Username { get; set; }

		[Description("The entities node will be omitted when set to false.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<bool> IncludeEntities { get; set; }
		
		/// <summary>
		/// Despite the wording of the description, this is a single boolean: true asks for statuses
		/// to be left out, and the default is false.
		/// </summary>
		[Description("When set to either true statuses will not be included in the returned user objects.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<bool> SkipStatus { get; set; }


		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			var username = new RuntimeArgument( "Username", typeof(string), ArgumentDirection.In, true);
			metadata.Bind(this.Username, username);
			metadata.AddArgument(username);

			var includeEntities = new RuntimeArgument( "IncludeEntities", typeof(bool), ArgumentDirection.In, true);
			metadata.Bind( this.IncludeEntities, includeEntities);
			metadata.AddArgument(includeEntities);

			var skipStatus = new RuntimeArgument( "SkipStatus", typeof(bool), ArgumentDirection.In, true);
			metadata.Bind( this.SkipStatus, skipStatus);
			metadata.AddArgument(skipStatus);

			base.CacheMetadata(metadata);
		}

		protected override void Execute(NativeActivityContext context)
		{
			// Reset each run so keys from an earlier execution do not clash with the three Add
			// calls.
			Parameters.Clear();
			Parameters.Add("username", Username);
			Parameters.Add("includeEntities", IncludeEntities);
			Parameters.Add("skipStatus", SkipStatus);
			base.Execute(context);
		}
	}
}
