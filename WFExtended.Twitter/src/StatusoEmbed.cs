using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// The oEmbed representation of a tweet; Html is the markup to embed.
    /// </summary>
    [DataContract]
    public class StatusoEmbed
    {
        [DataMember(Name = "html")]
        public string Html { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }

        [DataMember(Name = "author_name")]
        public string AuthorName { get; set; }

        [DataMember(Name = "author_url")]
        public string AuthorUrl { get; set; }

        [DataMember(Name = "provider_name")]
        public string ProviderName { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        /// <summary>
        /// Null when the service sends no width.
        /// </summary>
        [DataMember(Name = "width")]
        public int? Width { get; set; }
    }
}
