/*
 * Holds rate-limit entries for the two block endpoints, one for ids and one for lists, each keyed
 * by its path.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class BlocksResources
    {
        [DataMember(Name = "/blocks/ids")]
        public RateLimit Ids { get; set; }

        [DataMember(Name = "/blocks/list")]
        public RateLimit List { get; set; }
    }
}
