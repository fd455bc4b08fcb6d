/*
 * Fetches one saved search by its ID as a workflow activity that yields a SavedSearch. The single
 * required ID argument is registered in CacheMetadata and placed in Parameters under the key id
 * before the base invoker runs.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(EntryPoint), "Resources.SavedSearchToolbox.bmp")]
    [Designer(typeof(SavedSearchIDDesigner))]
    [Description("Retrieve the information for the saved search represented by the given id.")]
    public class GetSavedSearch : TwitterOperationInvoker<SavedSearch>
    {
        public GetSavedSearch()
            : base("GetSavedSearch")
        {
        }

        /// <summary>
        /// Has no constructor default, so validation fails until a value or expression is bound.
        /// </summary>
        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("The ID of the saved search.")]
        public InArgument<string> ID { get; set; }




        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument IDArg = new RuntimeArgument("ID", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(this.ID, IDArg);
            metadata.AddArgument(IDArg);


            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Cleared so only this run's id entry is present.
            this.Parameters.Clear();

            this.Parameters.Add("id", ID);
            base.Execute(context);
        }
    }
}
