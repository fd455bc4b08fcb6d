/*
 * Defines an activity that posts a status update through the TwitterOperationInvoker base and
 * returns the resulting Status. The constructor sets defaults, CacheMetadata declares each
 * argument with its type and required flag, and Execute refills Parameters with seven arguments
 * before calling the base Execute. Only the text and the two flags are required, while the reply
 * target, coordinates and place are optional.
 */
using System.Activities;
using System.Activities.Presentation;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Web;
using WFExtended.Framework;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    #region SendTweet
    [Designer(typeof(SendTweetDesigner))]
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TweetsToolbox.bmp")]
    [Description("Updates the authenticating user's current status, also known as tweeting.")]
    public class SendTweet : TwitterOperationInvoker<Status>
    {
        #region Properties

        /// <summary>
        /// Required, and with no default set in the constructor, the user must bind it before the
        /// designer's validation passes.
        /// </summary>
        [RequiredArgument]
        [Category("Parameters")]
        [Browsable(true)]
        [Description("The text of your status update")]
        public InArgument<string> Text { get; set; }

        [Category("Parameters")]
        [Browsable(true)]
        [Description("The ID of an existing status that the update is in reply to.")]
        public InArgument<string> InReplyToStatusID { get; set; }

        /// <summary>
        /// Latitude and longitude are held as strings and passed on as they are, with no range or
        /// format check in this class.
        /// </summary>
        [Category("Parameters")]
        [Browsable(true)]
        [Description("The latitude of the location this tweet refers to.")]
        public InArgument<string> Latitude { get; set; }

        [Category("Parameters")]
        [Browsable(true)]
        [Description("The longitude of the location this tweet refers to.")]
        public InArgument<string> Longitude { get; set; }

        [Category("Parameters")]
        [Browsable(true)]
        [Description("A place in the world. These IDs can be retrieved from ReverseGeoCode.")]
        public InArgument<string> PlaceID { get; set; }

        /// <summary>
        /// Required, but the constructor defaults it to true, so a fresh instance passes validation
        /// without being bound.
        /// </summary>
        [Category("Parameters")]
        [RequiredArgument]
        [Browsable(true)]
        [Description("Whether or not to put a pin on the exact coordinates a tweet has been sent from.")]
        public InArgument<bool> DisplayCoordinates { get; set; }

        [Category("Parameters")]
        [RequiredArgument]
        [Browsable(true)]
        [Description("Trim User")]
        public InArgument<bool> TrimUser { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Only the two flags get defaults, true for DisplayCoordinates and false for TrimUser.
        /// Text and the optional strings stay null until set.
        /// </summary>
        public SendTweet()
            : base("SendTweet")
        {
            DisplayCoordinates = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("true"));
            TrimUser = new InArgument<bool>(new Microsoft.CSharp.Activities.CSharpValue<bool>("false"));
        }
        #endregion

        #region CacheMetadata
        /// <summary>
        /// Declared required: Text, DisplayCoordinates and TrimUser, matching their attributes. The
        /// reply ID, coordinates and place ID are optional. base.CacheMetadata runs after all seven
        /// are added.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument textArgument = new RuntimeArgument("Text", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(this.Text, textArgument);
            metadata.AddArgument(textArgument);

            RuntimeArgument inReplyToStatusIDArgument = new RuntimeArgument("InReplyToStatusID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.InReplyToStatusID, inReplyToStatusIDArgument);
            metadata.AddArgument(inReplyToStatusIDArgument);

            RuntimeArgument latitudeArgument = new RuntimeArgument("Latitude", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.Latitude, latitudeArgument);
            metadata.AddArgument(latitudeArgument);

            RuntimeArgument longitudeArgument = new RuntimeArgument("Longitude", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.Longitude, longitudeArgument);
            metadata.AddArgument(longitudeArgument);

            RuntimeArgument placeIDArgument = new RuntimeArgument("PlaceID", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.PlaceID, placeIDArgument);
            metadata.AddArgument(placeIDArgument);

            RuntimeArgument displayCoordinatesArgument = new RuntimeArgument("DisplayCoordinates", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.DisplayCoordinates, displayCoordinatesArgument);
            metadata.AddArgument(displayCoordinatesArgument);

            RuntimeArgument trimUserArgument = new RuntimeArgument("TrimUser", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(this.TrimUser, trimUserArgument);
            metadata.AddArgument(trimUserArgument);

            base.CacheMetadata(metadata);
        }
        #endregion

        #region Execute
        /// <summary>
        /// Clears Parameters so each run starts empty, then adds every argument under its key.
        /// Optional ones are added even when unset and then evaluate to null. base.Execute must
        /// come after the adds.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            Parameters.Clear();
            Parameters.Add("text", Text);
            Parameters.Add("inReplyToStatusID", InReplyToStatusID);
            Parameters.Add("latitude", Latitude);
            Parameters.Add("longitude", Longitude);
            Parameters.Add("placeID", PlaceID);
            Parameters.Add("displayCoordinates", DisplayCoordinates);
            Parameters.Add("trimUser", TrimUser);
            
            base.Execute(context);
        }

        #endregion
    }
    #endregion
}
