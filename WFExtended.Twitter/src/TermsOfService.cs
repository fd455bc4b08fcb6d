/*
 * Wraps the terms-of-service text, read from the JSON key tos.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class TermsOfService
    {
        [DataMember(Name="tos")]
        public string Content { get; set; }
    }
}
