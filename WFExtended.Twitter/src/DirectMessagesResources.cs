/*
 * Rate-limit entries for the direct message endpoints, each keyed by its path.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class DirectMessagesResources
    {
        [DataMember(Name = "/direct_messages/show")]
        public RateLimit Show { get; set; }
        
        [DataMember(Name = "/direct_messages/sent_and_received")]
        public RateLimit SentAndReceived { get; set; }

        [DataMember(Name = "/direct_messages/sent")]
        public RateLimit Sent { get; set; }
        
        /// <summary>
        /// The bare base path is a key of its own; the other three keys extend it, so each member
        /// needs its exact DataMember name.
        /// </summary>
        [DataMember(Name = "/direct_messages")]
        public RateLimit DirectMessages { get; set; }
    }
}
