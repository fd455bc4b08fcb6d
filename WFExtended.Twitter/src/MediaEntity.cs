using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// One media entry of a tweet's entities (the uploaded photo), not the Media sent with
    /// SendTweetWithMedia.
    /// </summary>
    [DataContract]
    public class MediaEntity
    {
        [DataMember(Name = "id")]
        public long ID { get; set; }

        [DataMember(Name = "id_str")]
        public string IDString { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "media_url")]
        public string MediaUrl { get; set; }

        [DataMember(Name = "media_url_https")]
        public string MediaUrlHttps { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }

        [DataMember(Name = "display_url")]
        public string DisplayUrl { get; set; }

        [DataMember(Name = "expanded_url")]
        public string ExpandedUrl { get; set; }
    }
}
