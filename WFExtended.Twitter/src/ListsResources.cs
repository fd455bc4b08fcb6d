/*
 * Rate-limit entries for the list endpoints, each matched by a JSON key that is its full path.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class ListsResources
    {
        [DataMember(Name = "/lists/subscribers")]
        public RateLimit Subscribers { get; set; }

        [DataMember(Name = "/lists/list")]
        public RateLimit List { get; set; }

        [DataMember(Name = "/lists/memberships")]
        public RateLimit Memberships { get; set; }

        [DataMember(Name = "/lists/ownerships")]
        public RateLimit Ownerships { get; set; }

        [DataMember(Name = "/lists/subscriptions")]
        public RateLimit Subscriptions { get; set; }

        [DataMember(Name = "/lists/members")]
        public RateLimit Members { get; set; }

        /// <summary>
        /// The nested path /lists/subscribers/show is a separate key from /lists/subscribers, so
        /// each is read into its own entry.
        /// </summary>
        [DataMember(Name = "/lists/subscribers/show")]
        public RateLimit SubscribersShow { get; set; }

        [DataMember(Name = "/lists/statuses")]
        public RateLimit Statuses { get; set; }

        [DataMember(Name = "/lists/show")]
        public RateLimit Show { get; set; }

        /// <summary>
        /// Likewise, /lists/members/show gets its own entry apart from /lists/members.
        /// </summary>
        [DataMember(Name = "/lists/members/show")]
        public RateLimit MembersShow { get; set; }
    }
}
