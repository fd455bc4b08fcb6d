/*
 * Returns the suggested user categories as a List<SuggestedUserCategory>, with one optional Lang
 * argument that Execute forwards to the base invoker through Parameters.
 */
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(EntryPoint), "Resources.SuggestedUserToolbox.bmp")]
    [Designer(typeof(GetSuggestedUserCategoriesDesigner))]
    [Description("Returns the list of suggested user categories.")]
    public class GetSuggestedUserCategories : TwitterOperationInvoker<List<SuggestedUserCategory>>
    {
        public GetSuggestedUserCategories()
            : base("GetSuggestedUserCategories")
        {

        }



        [Browsable(true)]
        [Category("Parameters")]
        [Description("The code lang")]
        public InArgument<string> Lang { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // This constructor overload takes no required flag, so Lang is optional and validation
            // passes without it.
            RuntimeArgument langArg = new RuntimeArgument("Lang", typeof(string), ArgumentDirection.In);
            metadata.Bind(this.Lang, langArg);
            metadata.AddArgument(langArg);


            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Cleared of any earlier run's entries, after which Lang is added under the key lang
            // whether or not it was set.
            this.Parameters.Clear();

            this.Parameters.Add("lang", Lang);

            base.Execute(context);
        }
    }
}
