/*
 * Lists the authenticated user's saved searches as a List<SavedSearch>. It declares no arguments
 * and overrides nothing, so the operation name and result type given to the base are all it adds.
 */
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(EntryPoint), "Resources.SavedSearchToolbox.bmp")]
    [Designer(typeof(SavedSearchesDesigner))]
    [Description("Returns the authenticated user's saved search queries.")]
    public class GetSavedSearchesList : TwitterOperationInvoker<List<SavedSearch>>
    {
        public GetSavedSearchesList()
            : base("GetSavedSearchesList")
        {
        }
    }
}
