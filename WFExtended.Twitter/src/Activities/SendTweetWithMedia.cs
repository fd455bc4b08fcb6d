/*
 * A workflow activity that posts a status update with one attached media file. The constructor
 * gives the two boolean arguments default values. CacheMetadata registers every public argument
 * with the workflow runtime. Execute copies the argument values into a TweetWithMediaRequest,
 * loads the media bytes from a file or http URI, stores the request's stream in RequestStream, and
 * passes it to the base invoker under the "stream" key before calling base.Execute. A bad path, a
 * missing file or an unsupported scheme each ends in a NotFoundException.
 */
using Microsoft.CSharp.Activities;
using System.Activities;
using System;
using System.Activities.Presentation.Converters;
using System.Activities.Presentation.Model;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [Designer(typeof(SendTweetWithMediaDesigner))]
    [Description("Updates the authenticating user's current status and attaches media for upload.")]
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TweetsToolbox.bmp")]
    public class SendTweetWithMedia : TwitterOperationInvoker<Status>
   {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SendTweetWithMedia()
            : base("SendTweetWithMedia")
        {
            // The defaults are C# expressions that are evaluated at run time, so coordinates are
            // displayed and the tweet is not marked sensitive unless the designer binds other
            // values.
            DisplayCoordinates = new InArgument<bool>(new CSharpValue<bool>("true"));
            PossiblySensitive = new InArgument<bool>(new CSharpValue<bool>("false"));
        }
        #endregion

        [Description("The text of your status update")]
        [Browsable(true), RequiredArgument, Category("Parameters")]
        public InArgument<string> Text { get; set; }

        [Category("Parameters")]
        [Browsable(true), RequiredArgument]

        [Description("Media Path (Local, unc or http Path)")]
        public InArgument<string> MediaPath { get; set; }

        [Browsable(true)]
        [Description("Media Name")]
        [Category("Parameters")]
        public InArgument<string> MediaName { get; set; }

        [Browsable(true), Category("Parameters")]
        [Description("The ID of an existing status that the update is in reply to.")]
        public InArgument<string> InReplyToStatusID { get; set; }

        [Category("Parameters"), Browsable(true)]
        [Description("The latitude of the location this tweet refers to.")]
        public InArgument<string> Latitude { get; set; }

        [Browsable(true), Category("Parameters")]
        [Description("The longitude of the location this tweet refers to.")]
        public InArgument<string> Longitude { get; set; }


        [Browsable(true), Category("Parameters")]
        [Description("A place in the world. These IDs can be retrieved from ReverseGeoCode.")]
        public InArgument<string> PlaceID { get; set; }

        [Browsable(true), Category("Parameters"), RequiredArgument]
        [Description("Whether or not to put a pin on the exact coordinates a tweet has been sent from.")]
        public InArgument<bool> DisplayCoordinates { get; set; }

        [Browsable(true), Category("Parameters"), RequiredArgument]
        [Description("Set to true for content which may not be suitable for every audience.")]
        public InArgument<bool> PossiblySensitive { get; set; }

        /// <summary>
        /// This argument is hidden from the property grid because Execute fills it from the built
        /// request rather than from user input.
        /// </summary>
        [Browsable(false)]
        public InArgument<Stream> RequestStream { get; set; }
        
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The last constructor argument marks the argument as required. It is true only for
            // Text, MediaPath, DisplayCoordinates and PossiblySensitive, which matches their
            // RequiredArgument attributes.
            RuntimeArgument textArg = new RuntimeArgument("Text", typeof(String), ArgumentDirection.In, true);
            metadata.Bind(Text, textArg);
            metadata.AddArgument(textArg);

            RuntimeArgument mediaPathArg = new RuntimeArgument("MediaPath", typeof(String), ArgumentDirection.In, true);
            metadata.Bind(MediaPath, mediaPathArg);
            metadata.AddArgument(mediaPathArg);

            RuntimeArgument mediaNameArg = new RuntimeArgument("MediaName", typeof(String), ArgumentDirection.In, false);
            metadata.Bind(MediaName, mediaNameArg);
            metadata.AddArgument(mediaNameArg);

            RuntimeArgument inReplyToStatusIDArg = new RuntimeArgument("InReplyToStatusID", typeof(String), ArgumentDirection.In, false);
            metadata.Bind(InReplyToStatusID, inReplyToStatusIDArg);
            metadata.AddArgument(inReplyToStatusIDArg);

            RuntimeArgument latitudeArg = new RuntimeArgument("Latitude", typeof(String), ArgumentDirection.In, false);
            metadata.Bind(Latitude, latitudeArg);
            metadata.AddArgument(latitudeArg);

            RuntimeArgument longitudeArg = new RuntimeArgument("Longitude", typeof(String), ArgumentDirection.In, false);
            metadata.Bind(Longitude, longitudeArg);
            metadata.AddArgument(longitudeArg);

            RuntimeArgument placeIDArg = new RuntimeArgument("PlaceID", typeof(String), ArgumentDirection.In, false);
            metadata.Bind(PlaceID, placeIDArg);
            metadata.AddArgument(placeIDArg);

            RuntimeArgument displayCoordsArg = new RuntimeArgument("DisplayCoordinates", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(DisplayCoordinates, displayCoordsArg);
            metadata.AddArgument(displayCoordsArg);

            RuntimeArgument possiblySensitiveArg = new RuntimeArgument("PossiblySensitive", typeof(bool), ArgumentDirection.In, true);
            metadata.Bind(PossiblySensitive, possiblySensitiveArg);
            metadata.AddArgument(possiblySensitiveArg);

            // The base registration runs after these bindings, so the invoker's own metadata is
            // still added.
            base.CacheMetadata(metadata);
        }
        
        protected override void Execute(NativeActivityContext context)
        {
            // Optional arguments that are left unbound read as their default value, which is null
            // for the strings. Media gets only its file name here; its bytes are added once the
            // path has been resolved.
            TweetWithMediaRequest requestParams = new TweetWithMediaRequest
            {
                DisplayCoordinates =  DisplayCoordinates.Get(context),
                InReplyToStatusID =  InReplyToStatusID.Get(context),
                Latitude = Latitude.Get(context),
                Longitude =  Longitude.Get(context),
                Media = new Media 
                {
                    Filename = MediaName.Get(context)
                },
                PlaceID = PlaceID.Get(context),
                PossiblySensitive = PossiblySensitive.Get(context),
                Text = Text.Get(context)
            };
            Uri mediaUri = null;
            try
            {
                mediaUri = new Uri(MediaPath.Get(context));
            }
            catch
            {
                // The original exception is discarded, so this message is the only detail the
                // caller receives.
                throw new NotFoundException("Media Path is not a valid uri !", null);
            }

            requestParams.Media.Content = GetMediaContent(mediaUri);

            // The request's stream is read only after Media.Content has been assigned.
            RequestStream.Set(context, requestParams.RequestStream);

            // Parameters is cleared first so that entries left from an earlier execution do not
            // remain alongside the new stream.
            Parameters.Clear();
            Parameters.Add("stream", RequestStream);
            base.Execute(context);

        }

        private byte[] GetMediaContent(Uri mediaUri)
        {
              // The scheme is compared in lower case, and only file and http are matched. An https
              // or ftp URI falls through to the exception at the end of the method.
              switch(mediaUri.Scheme.ToLower())
              {
                  case "file":
                      if (!System.IO.File.Exists(mediaUri.LocalPath))
                      {
                          throw new NotFoundException(String.Format("Media {0} doesn't exist", mediaUri), null);
                      }

                      // The entire file is read into memory as the upload content.
                      return System.IO.File.ReadAllBytes(mediaUri.LocalPath);
                     
                  case "http":
                      using (MemoryStream stream = new MemoryStream())
                      {
                          // The whole response body is buffered in memory before upload. An HTTP
                          // error status surfaces as the WebException from GetResponse, not as
                          // NotFoundException. The response is disposed so its connection is freed.
                          using (WebResponse response = WebRequest.Create(mediaUri.ToString()).GetResponse())
                          {
                              response.GetResponseStream().CopyTo(stream);
                          }

                          // ToArray returns the buffered response bytes as the media content.
                          return stream.ToArray();
                          
                      }
                 
              }

              throw new NotFoundException(String.Format("Media Scheme {0} Not Supported", mediaUri.Scheme), null);
        }

   }
}
