/*
 * Fetches the users of one suggested-user category as a List<UserWithStatus>. It takes only the
 * required Slug argument and, unlike GetSuggestedUserList, has no Lang.
 */
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    /// <summary>
    /// Uses the same designer and icon as GetSuggestedUserList.
    /// </summary>
    [ToolboxBitmap(typeof(EntryPoint), "Resources.SuggestedUserToolbox.bmp")]
    [Designer(typeof(GetSuggestedUserListDesigner))]
    [Description("Access the users in a given category of the Twitter suggested user list.")]
	public class GetSuggestedUserListWithStatus : TwitterOperationInvoker<List<UserWithStatus>>
    {
        public GetSuggestedUserListWithStatus()
            : base("GetSuggestedUserListWithStatus")
        {

        }



        /// <summary>
        /// Has no default, so validation fails until a slug is bound.
        /// </summary>
        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("The short name of list or a category")]
        public InArgument<string> Slug { get; set; }




        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument slugArg = new RuntimeArgument("Slug", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(this.Slug, slugArg);
            metadata.AddArgument(slugArg);


            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Cleared so only this run's slug entry reaches the base.
            this.Parameters.Clear();

            this.Parameters.Add("slug", Slug);


            base.Execute(context);
        }
    }
}
