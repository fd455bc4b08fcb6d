/*
 * Binds one list object from the service's JSON through DataContract serialization, each property
 * to the member named in its DataMember. User nests the full User contract, which can itself carry
 * a latest Status.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// A list of users. Mode is "public" or "private"; User is the owner.
    /// </summary>
    [DataContract]
    public class List
    {
        /// <summary>
        /// ID and IDString hold the same identifier, once as a number and once as text.
        /// </summary>
        [DataMember(Name = "id")]
        public long ID { get; set; }

        [DataMember(Name = "id_str")]
        public string IDString { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "slug")]
        public string Slug { get; set; }

        [DataMember(Name = "full_name")]
        public string FullName { get; set; }

        /// <summary>
        /// Mode is a plain string, so no check limits it to the two values.
        /// </summary>
        [DataMember(Name = "mode")]
        public string Mode { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Both counts are int, and a member the JSON leaves out keeps the default 0.
        /// </summary>
        [DataMember(Name = "member_count")]
        public int MemberCount { get; set; }

        [DataMember(Name = "subscriber_count")]
        public int SubscriberCount { get; set; }

        /// <summary>
        /// CreatedAt stays as the raw string and is never parsed to a DateTime.
        /// </summary>
        [DataMember(Name = "created_at")]
        public string CreatedAt { get; set; }

        [DataMember(Name = "user")]
        public WFExtended.Twitter.User User { get; set; }
    }
}
