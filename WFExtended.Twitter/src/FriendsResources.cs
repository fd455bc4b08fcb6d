/*
 * Rate-limit entries for the friend id and friend list endpoints, each bound to the JSON key
 * holding its path.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class FriendsResources
    {
        [DataMember(Name = "/friends/ids")]
        public RateLimit Ids { get; set; }
        
        [DataMember(Name = "/friends/list")]
        public RateLimit List { get; set; }
    }
}
