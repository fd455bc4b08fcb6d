using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// One side of a relationship: whether this user follows the other and is followed by it.
    /// </summary>
    [DataContract]
    public class RelationshipUser
    {
        [DataMember(Name = "id")]
        public long ID { get; set; }

        [DataMember(Name = "id_str")]
        public string IDString { get; set; }

        [DataMember(Name = "screen_name")]
        public string ScreenName { get; set; }

        [DataMember(Name = "following")]
        public bool Following { get; set; }

        [DataMember(Name = "followed_by")]
        public bool FollowedBy { get; set; }
    }
}
