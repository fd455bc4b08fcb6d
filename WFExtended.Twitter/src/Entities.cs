using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// Entities parsed out of a tweet's text; a kind the service leaves out stays null.
    /// </summary>
    [DataContract]
    public class Entities
    {
        [DataMember(Name = "hashtags")]
        public List<Hashtag> Hashtags { get; set; }

        [DataMember(Name = "urls")]
        public List<Url> Urls { get; set; }

        [DataMember(Name = "user_mentions")]
        public List<UserMention> UserMentions { get; set; }

        [DataMember(Name = "media")]
        public List<MediaEntity> Media { get; set; }
    }
}
