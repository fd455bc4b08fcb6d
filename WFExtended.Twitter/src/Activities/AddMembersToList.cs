/*
 * Workflow activity that adds several users to a list through the AddMembersToList operation. Both
 * arguments are required. Execute forwards them as listID and usernames. The result type is
 * object, so callers get an untyped result.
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
	[Designer(typeof(ListDesigner))]
	[ToolboxBitmap(typeof(EntryPoint), "Resources.ListToolbox.bmp")]
	[Description("Adds multiple members to a list.")]
	public class AddMembersToList : TwitterOperationInvoker<object>
	{
		public AddMembersToList() : base( "AddMembersToList" )
		{
		}

		[Description("The numerical id of the list.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<long> ListID { get; set; }


		/// <summary>
		/// The names travel as one comma-separated string, for example "alice,bob"; this class
		/// neither splits nor counts them.
		/// </summary>
		[Description("A comma separated list of screen names, up to 100 are allowed in a single request.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<string> UserNames { get; set; }


		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			var listID = new RuntimeArgument( "ListID", typeof (long), ArgumentDirection.In, true);
			metadata.Bind(this.ListID, listID);
			metadata.AddArgument(listID);

			var userNames = new RuntimeArgument( "UserNames", typeof(string), ArgumentDirection.In, true);
			metadata.Bind(UserNames, userNames);
			metadata.AddArgument(userNames);

			base.CacheMetadata(metadata);
		}
		protected override void Execute(NativeActivityContext context)
		{
			Parameters.Clear();
			Parameters.Add("listID", ListID);
			// The key is all lower-case "usernames", unlike the property name UserNames.
			Parameters.Add("usernames", UserNames);
			base.Execute(context);
		}


	}
}
