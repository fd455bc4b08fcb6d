/*
 * Rate-limit entries for the status endpoints, each keyed by its path.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class StatusesResources
    {
        [DataMember(Name = "/statuses/mentions_timeline")]
        public RateLimit MentionsTimeline { get; set; }

        /// <summary>
        /// Keys with :id, here and in RetweetsId, are path templates matched as literal text, so
        /// each name must stay exactly as written.
        /// </summary>
        [DataMember(Name = "/statuses/show/:id")]
        public RateLimit ShowId { get; set; }

        [DataMember(Name = "/statuses/oembed")]
        public RateLimit Oembed { get; set; }

        [DataMember(Name = "/statuses/home_timeline")]
        public RateLimit HomeTimeline { get; set; }

        [DataMember(Name = "/statuses/user_timeline")]
        public RateLimit UserTimeline { get; set; }

        [DataMember(Name = "/statuses/retweets_of_me")]
        public RateLimit RetweetsOfMe { get; set; }

        [DataMember(Name = "/statuses/retweets/:id")]
        public RateLimit RetweetsId { get; set; }
    }
}
