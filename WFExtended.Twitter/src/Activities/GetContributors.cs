/*
 * Defines a workflow activity that has the base Twitter invoker run the "GetContributors"
 * operation and yield a list of users. CacheMetadata declares its three inputs to the runtime. On
 * each execution, Execute places them in the shared Parameters collection under lowercase keys and
 * then hands control to the base Execute.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Microsoft.CSharp.Activities;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap(typeof(EntryPoint), "Resources.UsersToolbox.bmp")]
	[Description("Returns a collection of users who can contribute to the specified account.")]
	[Designer(typeof(UsersDesigner))]
	public class GetContributors : TwitterOperationInvoker<List<User>>
	{
		public GetContributors() : base("GetContributors")
		{
			// The defaults are C# expressions evaluated by the workflow runtime, so a newly placed
			// activity includes entities and keeps statuses unless these arguments are overridden.
			IncludeEntities = new InArgument<Boolean>(new CSharpValue<Boolean>("true"));
			SkipStatus = new InArgument<Boolean>(new CSharpValue<Boolean>("false"));
		}

		[RequiredArgument, Description("The screen name of the user for whom to return results for.")]
		[Category("Properties"), Browsable(true)]
		public InArgument<String> Username { get; set; }
		[RequiredArgument, Description("The entities node will be omitted when set to false.")]
		[Category("Properties"), Browsable(true)]
		public InArgument<Boolean> IncludeEntities { get; set; }
		[RequiredArgument, Description("When set to either true statuses will not be included in the returned user objects.")]
		[Category("Properties"), Browsable(true)]
		public InArgument<Boolean> SkipStatus { get; set; }

		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			// The final true marks the argument as required, so workflow validation fails if it is
			// left unbound. All three arguments are required here, which is why the two flags get
			// defaults in the constructor.
			RuntimeArgument usernameArgument = new RuntimeArgument("Username", typeof(String), ArgumentDirection.In, true);
			metadata.Bind(Username, usernameArgument);
			metadata.AddArgument(usernameArgument);

			RuntimeArgument includeEntitiesArgument = new RuntimeArgument("IncludeEntities", typeof(Boolean), ArgumentDirection.In, true);
			metadata.Bind(IncludeEntities, includeEntitiesArgument);
			metadata.AddArgument(includeEntitiesArgument);

			RuntimeArgument skipStatusArgument = new RuntimeArgument("SkipStatus", typeof(Boolean), ArgumentDirection.In, true);
			metadata.Bind(SkipStatus, skipStatusArgument);
			metadata.AddArgument(skipStatusArgument);

			base.CacheMetadata(metadata);
		}


		protected override void Execute(NativeActivityContext context)
		{
			// Clearing first keeps entries from an earlier execution of the same instance from
			// remaining. The argument objects themselves are stored, not values read from the
			// context.
			Parameters.Clear();

			Parameters.Add("username", Username);
			Parameters.Add("includeEntities", IncludeEntities);
			Parameters.Add("skipStatus", SkipStatus);

			base.Execute(context);
		}
	}
}
