/*
 * Holds the rate-limit entry for the tweet search endpoint.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class SearchResources
    {
        [DataMember(Name = "/search/tweets")]
        public RateLimit Tweets { get; set; }
    }
}
