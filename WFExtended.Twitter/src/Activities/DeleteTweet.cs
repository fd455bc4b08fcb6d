/*
 * Sends the DeleteTweet operation for one status. Two required inputs, the status ID and the
 * TrimUser flag, are registered in CacheMetadata. On each run, Execute rebuilds Parameters from
 * them and passes control to the inherited invoker, which calls the operation through the
 * twitterProxy variable and types the result as Status. Only ID has to be set in the designer,
 * because TrimUser already has a default.
 */
using System.Activities;
using System.ComponentModel;
using System.Windows.Markup;

using WFExtended.Twitter.Activities.Designers;
using WFExtended.Framework;
using WFExtended.Framework.Constraints;

using System.Activities.Validation;
using System.Drawing;

namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap(typeof(EntryPoint), "Resources.TweetsToolbox.bmp")]
	[Designer(typeof(TweetsIDDesigner))]
	[Description("Destroys the status specified by the required ID parameter.")]
	public class DeleteTweet : TwitterOperationInvoker<Status>
	{
		/// <summary>
		/// TrimUser is required, so it defaults to false.
		/// </summary>
		public DeleteTweet() : base("DeleteTweet") { 
			// The expression text is the C# literal false. If a designer clears this argument, the
			// required check fails validation.
			TrimUser = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
		}

		[Description("The  ID of the desired status.")]
		[Category("Parameters")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<string> ID { get; set; }


		[Description("Trim User")]
		[Category("Parameters")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<bool> TrimUser { get; set; }


		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			// ID is a string, so the status identifier is passed on as text with no numeric check.
			var id = new RuntimeArgument( "ID", typeof(string), ArgumentDirection.In, true);
			metadata.Bind(this.ID, id);
			metadata.AddArgument(id);

			var trimUser = new RuntimeArgument( "TrimUser", typeof(bool), ArgumentDirection.In, true);
			metadata.Bind(this.TrimUser, trimUser);
			metadata.AddArgument(trimUser);

			base.CacheMetadata(metadata);
		}

		/// <summary>
		/// Cleared before each run so keys are never added twice. ID goes out as "statusID" and
		/// TrimUser as "trimUser".
		/// </summary>
		protected override void Execute(NativeActivityContext context)
		{
			Parameters.Clear();
			Parameters.Add("statusID", ID);
			Parameters.Add("trimUser", TrimUser);

			// Both keys are in place before the base call, so the operation receives ID and
			// TrimUser together.
			base.Execute(context);
		}

		
	}
}
