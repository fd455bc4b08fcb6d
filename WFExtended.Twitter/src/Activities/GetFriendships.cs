/*
 * Defines a workflow activity that asks how two users relate and yields a RelationshipResult. It
 * sets no defaults, so both screen names must be supplied. CacheMetadata registers the two names
 * as required, and Execute passes them to the base class's Parameters as "sourceUsername" and
 * "targetUsername" before the base Execute runs.
 */
using System.ComponentModel;
using System.Drawing;
using System.Activities;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Twitter.Security;
using WFExtended.Twitter.Channel;
using System.Security.Permissions;
namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap(typeof(EntryPoint), "Resources.RelationshipToolbox.bmp")]
	[Designer(typeof(RelationshipDesigner))]
	[Description("Returns detailed information about the relationship between two arbitrary users.")]
	public class GetFriendships : TwitterOperationInvoker<RelationshipResult>
	{
		public GetFriendships()
			: base("GetFriendships")
		{ }
		[Browsable(true)]
		[Category("Properties")]
		[RequiredArgument]
		[Description("The screen_name of the subject user.")]
		public InArgument<string> SourceUsername { get; set; }
		[Browsable(true)]
		[Category("Properties")]
		[RequiredArgument]
		[Description("The screen_name of the target user.")]
		public InArgument<string> TargetUsername { get; set; }

		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			// Both names are registered as required, matching their RequiredArgument attributes,
			// so validation reports an unbound source or target name.
			RuntimeArgument arg_source = new RuntimeArgument("SourceUsername", typeof(string), ArgumentDirection.In, true);
			metadata.Bind(SourceUsername, arg_source);
			metadata.AddArgument(arg_source);

			RuntimeArgument arg_target = new RuntimeArgument("TargetUsername", typeof(string), ArgumentDirection.In, true);
			metadata.Bind(TargetUsername, arg_target);
			metadata.AddArgument(arg_target);

			base.CacheMetadata(metadata);
		}

		protected override void Execute(NativeActivityContext context)
		{
			// Clearing first leaves only the two keys below for this run.
			Parameters.Clear();
			Parameters.Add("sourceUsername", SourceUsername);
			Parameters.Add("targetUsername", TargetUsername);

			base.Execute(context);
		}
	}
}
