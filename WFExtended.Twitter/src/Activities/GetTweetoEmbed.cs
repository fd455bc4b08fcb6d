/*
 * Exposes Twitter's tweet-embed lookup as a workflow activity, with the base invoker parameterized
 * with StatusoEmbed. The constructor names the operation and seeds C# expression defaults for six
 * of the nine inputs. CacheMetadata declares all nine as runtime arguments: seven are required,
 * and Url and Lang are optional. Execute rebuilds the Parameters map with one key per argument and
 * then defers to the base invoker. The three parts must stay in step, so an input added to one
 * needs matching entries in the other two.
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
    /// <summary>
    /// The bitmap is looked up as an embedded resource in the assembly of Twitter.EntryPoint, and
    /// the designer is the same TweetsIDDesigner that GetTweet uses.
    /// </summary>
    [ToolboxBitmap(typeof(Twitter.EntryPoint), "Resources.TweetsToolbox.bmp")]
    [Designer(typeof(WFExtended.Twitter.Activities.Designers.TweetsIDDesigner))]
    [Description("Returns information allowing the creation of an embedded representation of a Tweet on third party sites.")]
    public class GetTweetoEmbed : TwitterOperationInvoker<StatusoEmbed>
    {
        public GetTweetoEmbed()
            : base("GetTweetoEmbed")
        {
            // MaxWidth defaults to the C# expression 250, so unless it is changed the embed is
            // requested 250 pixels wide; the three bool flags below all default to false.
            MaxWidth = new InArgument<int>(new Microsoft.CSharp.Activities.CSharpValue<int>("250"));
            HideMedia = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
            HideThread = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
            OmitScript = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
            // The expression text is itself a quoted C# string literal because it is compiled as
            // C# source; without the inner quotes, center would be read as an identifier and would
            // not compile. Related works the same way and yields twitter.
            Align = new InArgument<string>(new Microsoft.CSharp.Activities.CSharpValue<string>("\"center\""));
            Related = new InArgument<string>(new Microsoft.CSharp.Activities.CSharpValue<string>("\"twitter\""));
        }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("The  ID of the desired status.")]
        [RequiredArgument]
        public InArgument<string> ID { get; set; }

        /// <summary>
        /// Url has no RequiredArgument and no default, so it may be left unbound; ID stays required
        /// even when Url is supplied.
        /// </summary>
        [Browsable(true)]
        [Category("Parameters")]
        [Description("The URL of the Tweet/status to be embedded.")]
        public InArgument<string> Url { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("The maximum width in pixels that the embed should be rendered at.")]
        [RequiredArgument]
        public InArgument<int> MaxWidth { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("Specifies whether the embedded Tweet should automatically expand images")]
        [RequiredArgument]
        public InArgument<bool> HideMedia { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("Specifies whether the embedded Tweet should automatically show the original message")]
        [RequiredArgument]
        public InArgument<bool> HideThread { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("Specifies whether the embedded Tweet HTML should include a script element pointing to widgets.js")]
        [RequiredArgument]
        public InArgument<bool> OmitScript { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("Specifies whether the embedded Tweet should be left aligned, right aligned, or centered in the page.")]
        [RequiredArgument]
        public InArgument<string> Align { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("A value for the TWT related parameter.")]
        [RequiredArgument]
        public InArgument<string> Related { get; set; }

        /// <summary>
        /// Lang is optional and has no default, so when it is not set the property stays null.
        /// </summary>
        [Browsable(true)]
        [Category("Parameters")]
        [Description("Language code for the rendered embed.")]
        public InArgument<string> Lang { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var rtIDArg = new RuntimeArgument("ID", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(ID, rtIDArg);
            metadata.AddArgument(rtIDArg);

            // The false here makes Url optional at run time, matching the missing RequiredArgument
            // attribute; Lang below is declared the same way, while every other input here is
            // required.
            var rtUrlArg = new RuntimeArgument("Url", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.Url, rtUrlArg);
            metadata.AddArgument(rtUrlArg);

            var rtMaxWidthArg = new RuntimeArgument("MaxWidth", typeof(int), ArgumentDirection.In, true);
            metadata.Bind(MaxWidth, rtMaxWidthArg);
            metadata.AddArgument(rtMaxWidthArg);

            var rtHideMediaArg = new RuntimeArgument("HideMedia", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(HideMedia, rtHideMediaArg);
            metadata.AddArgument(rtHideMediaArg);

            var rtHideThreadArg = new RuntimeArgument("HideThread", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(HideThread, rtHideThreadArg);
            metadata.AddArgument(rtHideThreadArg);

            var rtOmitScriptArg = new RuntimeArgument("OmitScript", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(OmitScript, rtOmitScriptArg);
            metadata.AddArgument(rtOmitScriptArg);

            var rtAlignArg = new RuntimeArgument("Align", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Align, rtAlignArg);
            metadata.AddArgument(rtAlignArg);

            var rtRelatedArg = new RuntimeArgument("Related", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Related, rtRelatedArg);
            metadata.AddArgument(rtRelatedArg);

            var rtLangArg = new RuntimeArgument("Lang", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.Lang, rtLangArg);
            metadata.AddArgument(rtLangArg);

            base.CacheMetadata(metadata);

        }

        /// <summary>
        /// The Parameters map belongs to the activity object rather than to one run, so each
        /// execution starts by emptying it before the same keys are added again.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            //clear the input parameters dictionary to prevent exceptions
            this.Parameters.Clear();

            //add activity-specific parameters in the Parameters dictionary, i.e. this.Parameters.Add("paramName", (InArgument)paramName);
            this.Parameters.Add("statusID", ID);
            // Url and Lang are added even when unset, so the key set never depends on which
            // optional inputs were given; the value stored for them may be null.
            this.Parameters.Add("url", Url);
            this.Parameters.Add("maxWidth", MaxWidth);
            this.Parameters.Add("hideMedia", HideMedia);
            this.Parameters.Add("hideThread", HideThread);
            this.Parameters.Add("omitScript", OmitScript);
            this.Parameters.Add("align", Align);
            this.Parameters.Add("related", Related);
            this.Parameters.Add("lang", Lang);

            //invoke the base activity's Execute method to actually call the method
            base.Execute(context);
        }
    }
}
