/*
 * Rate-limit entries for the five friendship endpoints, each bound by a DataMember name equal to
 * its path.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class FriendshipsResources
    {
        [DataMember(Name = "/friendships/incoming")]
        public RateLimit Incoming { get; set; }

        [DataMember(Name = "/friendships/lookup")]
        public RateLimit Lookup { get; set; }

        [DataMember(Name = "/friendships/outgoing")]
        public RateLimit Outgoing { get; set; }

        /// <summary>
        /// The nested path no_retweets/ids is matched as one whole key, not as a nested object.
        /// </summary>
        [DataMember(Name = "/friendships/no_retweets/ids")]
        public RateLimit NoRetweetsIds { get; set; }

        [DataMember(Name = "/friendships/show")]
        public RateLimit Show { get; set; }
    }
}
