using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// A tweet. The numeric ID and its string form arrive as separate members; created_at is kept
    /// as the raw string.
    /// </summary>
    [DataContract]
    public class Status
    {
        [DataMember(Name = "created_at")]
        public string CreatedAt { get; set; }

        [DataMember(Name = "id")]
        public long ID { get; set; }

        [DataMember(Name = "id_str")]
        public string IDString { get; set; }

        [DataMember(Name = "text")]
        public string Text { get; set; }

        [DataMember(Name = "user")]
        public WFExtended.Twitter.User User { get; set; }

        [DataMember(Name = "entities")]
        public WFExtended.Twitter.Entities Entities { get; set; }

        [DataMember(Name = "in_reply_to_status_id_str")]
        public string InReplyToStatusIDString { get; set; }

        [DataMember(Name = "in_reply_to_screen_name")]
        public string InReplyToScreenName { get; set; }

        [DataMember(Name = "retweet_count")]
        public int RetweetCount { get; set; }

        [DataMember(Name = "favorited")]
        public bool Favorited { get; set; }

        /// <summary>
        /// Null unless this tweet is a retweet; then it holds the original tweet.
        /// </summary>
        [DataMember(Name = "retweeted_status")]
        public WFExtended.Twitter.Status RetweetedStatus { get; set; }

        [DataMember(Name = "place")]
        public WFExtended.Twitter.Place Place { get; set; }
    }
}
