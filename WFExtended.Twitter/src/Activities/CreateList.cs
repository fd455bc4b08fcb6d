/*
 * Workflow activity that creates a list for the authenticated user through the CreateList
 * operation and returns a List. Name and Mode are required. Description is optional and registered
 * with a false required flag. Execute forwards all three under lower-case keys before calling the
 * base invoker.
 */
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Framework.Constraints;
using System.Activities.Validation;
using System.Windows.Markup;
using System.Drawing;
namespace WFExtended.Twitter.Activities
{
	[Designer(typeof(ListDesigner))]
	[ToolboxBitmap(typeof(EntryPoint), "Resources.ListToolbox.bmp")]
	[Description("Creates a new list for the authenticated user.")]
	public class CreateList : TwitterOperationInvoker<List>
	{
		public CreateList() : base("CreateList") 
		{ 
			// The expression text is a quoted C# string literal, so it evaluates to the word
			// public rather than being read as an identifier named public.
			Mode = new InArgument<string>( new Microsoft.CSharp.Activities.CSharpValue<string>("\"public\""));
		}

		[Description("The name for the list.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<string> Name { get; set; }

		/// <summary>
		/// Mode is a free string; nothing here rejects values other than public or private.
		/// </summary>
		[Description("Whether your list is public or private. Values can be public or private.")]
		[Category("Properties")]
		[Browsable(true)]
		[RequiredArgument]
		public InArgument<string> Mode { get; set; }

		[Description("The description to give the list.")]
		[Category("Properties")]
		[Browsable(true)]
		public InArgument<string> Description { get; set; }

		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			var name = new RuntimeArgument( "Name", typeof (string), ArgumentDirection.In, true);
			metadata.Bind(this.Name, name);
			metadata.AddArgument(name);

			var mode = new RuntimeArgument( "Mode", typeof(string), ArgumentDirection.In, true);
			metadata.Bind(Mode, mode);
			metadata.AddArgument(mode);

			var description = new RuntimeArgument( "Description", typeof(string), ArgumentDirection.In, false);
			metadata.Bind(Description, description);
			metadata.AddArgument(description);

			base.CacheMetadata(metadata);
		}

		protected override void Execute(NativeActivityContext context)
		{
			// Cleared so each execution sends exactly name, mode and description. Description is
			// added even when unset, in which case its value is null.
			Parameters.Clear();
			Parameters.Add("name", Name);
			Parameters.Add("mode", Mode);
			Parameters.Add( "description", Description);
			base.Execute(context);
		}

		
	}
}
