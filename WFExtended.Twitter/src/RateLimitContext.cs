/*
 * Holds the access token string reported with a rate-limit status response.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class RateLimitContext
    {
        [DataMember(Name="access_token")]
        public string AccessToken { get; set; }
    }
}
