using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// The authenticating user's connections with one looked-up user: "following",
    /// "following_requested", "followed_by", "blocking" or "none".
    /// </summary>
    [DataContract]
    public class FriendshipsLookup
    {
        [DataMember(Name = "id")]
        public long ID { get; set; }

        [DataMember(Name = "id_str")]
        public string IDString { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "screen_name")]
        public string ScreenName { get; set; }

        [DataMember(Name = "connections")]
        public List<string> Connections { get; set; }
    }
}
