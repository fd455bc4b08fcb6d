/*
 * Fetches the users in one suggested-user category, returning a SuggestedUserList. Slug is
 * required and Lang optional, and both are registered as runtime arguments and put into Parameters
 * before the base invoker runs.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    /// <summary>
    /// Shares GetSuggestedUserListDesigner with GetSuggestedUserListWithStatus.
    /// </summary>
    [ToolboxBitmap(typeof(EntryPoint), "Resources.SuggestedUserToolbox.bmp")]
    [Designer(typeof(GetSuggestedUserListDesigner))]
    [Description("Access the users in a given category of the Twitter suggested user list.")]
    public class GetSuggestedUserList : TwitterOperationInvoker<SuggestedUserList>
    {
        public GetSuggestedUserList()
            : base("GetSuggestedUserList")
        {

        }



        /// <summary>
        /// No default is set, so the category slug must be bound before validation passes.
        /// </summary>
        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("The short name of list or a category")]
        public InArgument<string> Slug { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("The code lang")]
        public InArgument<string> Lang { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument slugArg = new RuntimeArgument("Slug", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(this.Slug, slugArg);
            metadata.AddArgument(slugArg);

            // Registered with the overload that has no required flag, so Lang may stay unset.
            RuntimeArgument langArg = new RuntimeArgument("Lang", typeof(string), ArgumentDirection.In);
            metadata.Bind(this.Lang, langArg);
            metadata.AddArgument(langArg);

          
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Cleared first, then both keys are added even if Lang is unset.
            this.Parameters.Clear();

            this.Parameters.Add("slug", Slug);
            this.Parameters.Add("lang", Lang);
         

            base.Execute(context);
        }
    }
}
