/*
 * Binds a user object from the service's JSON through DataContract. Status nests the Status
 * contract, whose own User member points back to this type. So a tweet can hold its author, and
 * that author can hold a latest tweet.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// A user account. Status holds the user's latest tweet when the service includes it, else
    /// null.
    /// </summary>
    [DataContract]
    public class User
    {
        /// <summary>
        /// ID and IDString carry the same identifier as a number and as text.
        /// </summary>
        [DataMember(Name = "id")]
        public long ID { get; set; }

        [DataMember(Name = "id_str")]
        public string IDString { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "screen_name")]
        public string ScreenName { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "created_at")]
        public string CreatedAt { get; set; }

        /// <summary>
        /// Protected is false when the member is absent.
        /// </summary>
        [DataMember(Name = "protected")]
        public bool Protected { get; set; }

        /// <summary>
        /// The three counts are int, and each stays 0 if the JSON leaves it out.
        /// </summary>
        [DataMember(Name = "followers_count")]
        public int FollowersCount { get; set; }

        [DataMember(Name = "friends_count")]
        public int FriendsCount { get; set; }

        [DataMember(Name = "statuses_count")]
        public int StatusesCount { get; set; }

        /// <summary>
        /// Status stays null when the member is missing.
        /// </summary>
        [DataMember(Name = "status")]
        public WFExtended.Twitter.Status Status { get; set; }
    }
}
