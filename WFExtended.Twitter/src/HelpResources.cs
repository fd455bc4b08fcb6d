/*
 * Rate-limit entries for the four help endpoints, privacy, terms of service, configuration and
 * languages, each keyed by its path.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class HelpResources
    {
        [DataMember(Name = "/help/privacy")]
        public RateLimit Privacy { get; set; }

        [DataMember(Name = "/help/tos")]
        public RateLimit Tos { get; set; }

        [DataMember(Name = "/help/configuration")]
        public RateLimit Configuration { get; set; }

        [DataMember(Name = "/help/languages")]
        public RateLimit Languages { get; set; }
    }
}
