using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace WFExtended.Twitter
{
    /// <summary>
    /// The fields of a tweet with media, written by RequestStream as the multipart/form-data body
    /// of statuses/update_with_media. A null field is left out of the body; the boundary is fixed
    /// for the process, so the channel can announce it in the Content-Type.
    /// </summary>
    public class TweetWithMediaRequest
    {
        /// <summary>
        /// The path of the operation, relative to the base address.
        /// </summary>
        public const string ResourcePath = "statuses/update_with_media.json";

        /// <summary>
        /// A random boundary; it cannot be guessed from the content, so it does not occur in it.
        /// </summary>
        public static readonly string Boundary = "----WFExtendedTwitter" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// The Content-Type of the body, with its boundary.
        /// </summary>
        public static string ContentType
        {
            get { return "multipart/form-data; boundary=" + Boundary; }
        }

        public string Text { get; set; }

        public Media Media { get; set; }

        public bool PossiblySensitive { get; set; }

        public string InReplyToStatusID { get; set; }

        public string Latitude { get; set; }

        public string Longitude { get; set; }

        public string PlaceID { get; set; }

        public bool DisplayCoordinates { get; set; }

        /// <summary>
        /// A new stream holding the body, at position 0: the parts status, media[],
        /// possibly_sensitive, in_reply_to_status_id, lat, long, place_id and display_coordinates.
        /// </summary>
        public Stream RequestStream
        {
            get
            {
                var stream = new MemoryStream();

                WriteField(stream, "status", Text);

                if (Media != null && Media.Content != null)
                {
                    // A file part needs a file name; "media" stands in for a missing one.
                    string filename = string.IsNullOrEmpty(Media.Filename) ? "media" : Media.Filename.Replace("\"", "%22").Replace("\r", "").Replace("\n", "");
                    Write(stream, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"media[]\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n", Boundary, filename));
                    stream.Write(Media.Content, 0, Media.Content.Length);
                    Write(stream, "\r\n");
                }

                WriteField(stream, "possibly_sensitive", PossiblySensitive ? "true" : "false");
                WriteField(stream, "in_reply_to_status_id", InReplyToStatusID);
                WriteField(stream, "lat", Latitude);
                WriteField(stream, "long", Longitude);
                WriteField(stream, "place_id", PlaceID);
                WriteField(stream, "display_coordinates", DisplayCoordinates ? "true" : "false");

                Write(stream, string.Format("--{0}--\r\n", Boundary));

                stream.Position = 0;
                return stream;
            }
        }

        private static void WriteField(Stream stream, string name, string value)
        {
            if (value == null)
                return;

            Write(stream, string.Format(CultureInfo.InvariantCulture, "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", Boundary, name, value));
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
