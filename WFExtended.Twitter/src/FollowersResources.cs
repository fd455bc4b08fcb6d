/*
 * Rate-limit entries for the follower list and follower id endpoints, each bound to the JSON key
 * holding its path.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class FollowersResources
    {
        [DataMember(Name = "/followers/list")]
        public RateLimit List { get; set; }

        [DataMember(Name = "/followers/ids")]
        public RateLimit Ids { get; set; }
    }
}
