/*
 * Root object of a rate-limit status response: the context with its access token, and the
 * resources grouped by API family.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class RateLimitStatus
    {
        [DataMember(Name = "rate_limit_context")]
        public RateLimitContext RateLimitContext { get; set; }

        [DataMember(Name = "resources")]
        public WFExtended.Twitter.RateLimitResources Resources { get; set; }
    }
}
