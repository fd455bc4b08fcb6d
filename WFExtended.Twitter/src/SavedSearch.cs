/*
 * Binds one saved search from the service's JSON, each property to the member named in its
 * DataMember.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// A saved search of the authenticating user.
    /// </summary>
    [DataContract]
    public class SavedSearch
    {
        [DataMember(Name = "id")]
        public long ID { get; set; }

        [DataMember(Name = "id_str")]
        public string IDString { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Query is the search text as sent, and CreatedAt below stays an unparsed string.
        /// </summary>
        [DataMember(Name = "query")]
        public string Query { get; set; }

        [DataMember(Name = "created_at")]
        public string CreatedAt { get; set; }
    }
}
