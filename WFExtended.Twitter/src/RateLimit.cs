/*
 * One endpoint's limit: allowed calls, calls remaining, and the reset value kept as an int exactly
 * as sent.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class RateLimit
    {
        [DataMember(Name = "limit")]
        public int Limit { get; set; }

        [DataMember(Name = "remaining")]
        public int Remaining { get; set; }

        [DataMember(Name = "reset")]
        public int Reset { get; set; }
    }
}
