/*
 * Rate-limit entries for the three trend endpoints, available, place and closest, each keyed by
 * its path.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class TrendsResources
    {
        [DataMember(Name = "/trends/available")]
        public RateLimit Available { get; set; }

        [DataMember(Name = "/trends/place")]
        public RateLimit Place { get; set; }

        [DataMember(Name = "/trends/closest")]
        public RateLimit Closest { get; set; }
    }
}
