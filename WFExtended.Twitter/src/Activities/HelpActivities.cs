/*
 * Defines two parameterless activities, each naming a Twitter help operation for the
 * TwitterOperationInvoker base. One returns a list of Language and the other returns
 * TermsOfService, and both appear on the canvas through HelpDesigner.
 */
using System.Activities;
using System.Activities.Presentation;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;
using System.ServiceModel;
using WFExtended.Framework;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;
using System.Windows;

namespace WFExtended.Twitter.Activities
{
    #region GetLanguages
    [Designer(typeof(HelpDesigner))]
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TwitterHelpToolbox.bmp")]
    [Description("Gets the list of languages supported by Twitter.")]
    public class GetLanguages : TwitterOperationInvoker<List<Language>>
    {
        /// <summary>
        /// No arguments or overrides here: the operation name passed to the base constructor is the
        /// only setting, and the base class handles metadata and execution.
        /// </summary>
        public GetLanguages()
            : base("GetLanguages")
        { }
    }
    #endregion

    #region GetTermsOfService
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TwitterHelpToolbox.bmp")]
    [Description("Gets the Twitter Terms of Service.")]
    [Designer(typeof(HelpDesigner))]
    public class GetTermsOfService : TwitterOperationInvoker<TermsOfService>
    {
        public GetTermsOfService()
            : base("GetTermsOfService")
        { }
    }
    #endregion
}
