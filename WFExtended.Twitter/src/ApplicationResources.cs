/*
 * Holds the rate-limit entry for the rate-limit status endpoint itself, keyed by its path.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class ApplicationResources
    {
        [DataMember(Name = "/application/rate_limit_status")]
        public RateLimit RateLimitStatus { get; set; }
    }
}
