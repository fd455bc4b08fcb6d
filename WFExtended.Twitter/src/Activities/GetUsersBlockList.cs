/*
 * Exposes Twitter's list of blocked users as a workflow activity, with the base invoker
 * parameterized with UserList. All three inputs get C# expression defaults in the constructor, are
 * declared required in CacheMetadata and are copied into Parameters in Execute. So a freshly
 * placed activity has every required argument already bound.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Dynamic;
using System.Runtime.Serialization.Json;
using System.ComponentModel.Design;
using WFExtended.Twitter.Activities.Designers;
using WFExtended.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(Twitter.EntryPoint), "Resources.UsersToolbox.bmp")]
    [Designer(typeof(WFExtended.Twitter.Activities.Designers.UsersDesigner))]
    [Description("Returns a collection of user objects that the authenticating user is blocking.")]
    public class GetUsersBlockList : TwitterOperationInvoker<UserList>
    {
        public GetUsersBlockList()
            : base("GetUsersBlockList")
        {
            // The defaults turn entities on, keep statuses (SkipStatus is false) and set the
            // cursor to -1, which the Twitter API reads as the first page.
            IncludeEntities = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
            SkipStatus = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
            Cursor = new InArgument<long>(new Microsoft.CSharp.Activities.CSharpValue<long>("-1"));
        }

        [Category("Properties")]
        [Description("The entities node will be omitted when set to false.")]
        [Browsable(true)]
        [RequiredArgument]
        public InArgument<bool> IncludeEntities { get; set; }

        [Category("Properties")]
        [Description("When set to either true statuses will not be included in the returned user objects.")]
        [Browsable(true)]
        [RequiredArgument]
        public InArgument<bool> SkipStatus { get; set; }

        [Category("Properties")]
        [Description("Causes the list of IDs to be broken into pages of no more than 5000 IDs at a time. ")]
        [Browsable(true)]
        [RequiredArgument]
        public InArgument<long> Cursor { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The runtime arguments are declared in the same order that Execute adds their keys;
            // each runtime argument is named after its property, while each key uses the lower
            // camel case form.
            var rtIncludeEntitiesArg = new RuntimeArgument("IncludeEntities", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(IncludeEntities, rtIncludeEntitiesArg);
            metadata.AddArgument(rtIncludeEntitiesArg);

            var rtSkipStatusArg = new RuntimeArgument("SkipStatus", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(SkipStatus, rtSkipStatusArg);
            metadata.AddArgument(rtSkipStatusArg);

            var rtCursorArg = new RuntimeArgument("Cursor", typeof(long), ArgumentDirection.In, true);
            metadata.Bind(Cursor, rtCursorArg);
            metadata.AddArgument(rtCursorArg);

            base.CacheMetadata(metadata);

        }

        /// <summary>
        /// Starting from an empty Parameters map keeps the Add calls below from meeting keys left
        /// there by an earlier run of this same activity object.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            //clear the input parameters dictionary to prevent exceptions
            this.Parameters.Clear();

            //add activity-specific parameters in the Parameters dictionary, i.e. this.Parameters.Add("paramName", (InArgument)paramName);
            this.Parameters.Add("includeEntities", IncludeEntities);
            // The base receives these exact spellings, so renaming a key changes what it is given.
            this.Parameters.Add("skipStatus", SkipStatus);
            this.Parameters.Add("cursor", Cursor);

            //invoke the base activity's Execute method to actually call the method
            base.Execute(context);
        }
    }
}
