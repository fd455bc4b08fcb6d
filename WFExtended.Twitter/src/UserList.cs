using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// One page of users. A cursor of -1 asks for the first page and 0 means there is no more.
    /// </summary>
    [DataContract]
    public class UserList
    {
        [DataMember(Name = "users")]
        public List<User> Users { get; set; }

        [DataMember(Name = "next_cursor")]
        public long NextCursor { get; set; }

        [DataMember(Name = "previous_cursor")]
        public long PreviousCursor { get; set; }
    }
}
