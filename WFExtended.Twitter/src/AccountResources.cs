/*
 * Holds the rate-limit entries for the account endpoints, each read from the JSON key named after
 * its endpoint path.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class AccountResources
    {
        [DataMember(Name = "/account/verify_credentials")]
        public RateLimit VerifyCredentials { get; set; }

        [DataMember(Name = "/account/settings")]
        public RateLimit Settings { get; set; }
    }
}
