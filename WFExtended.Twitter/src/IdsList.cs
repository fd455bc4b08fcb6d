using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// One page of user IDs. A cursor of -1 asks for the first page and 0 means there is no more.
    /// </summary>
    [DataContract]
    public class IdsList
    {
        [DataMember(Name = "ids")]
        public List<long> Ids { get; set; }

        [DataMember(Name = "next_cursor")]
        public long NextCursor { get; set; }

        [DataMember(Name = "previous_cursor")]
        public long PreviousCursor { get; set; }
    }
}
