/*
 * Deserializes a suggested-user category with its users. Name, Slug and Size match
 * SuggestedUserCategory, and Users is added.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// A category of suggested users with its users.
    /// </summary>
    [DataContract]
    public class SuggestedUserList
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "slug")]
        public string Slug { get; set; }

        [DataMember(Name = "size")]
        public int Size { get; set; }

        /// <summary>
        /// Users reuses the full User contract, so each entry may carry a nested latest Status.
        /// </summary>
        [DataMember(Name = "users")]
        public List<User> Users { get; set; }
    }
}
