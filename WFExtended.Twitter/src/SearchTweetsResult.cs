using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// Answer of a search: the tweets found and the search metadata.
    /// </summary>
    [DataContract]
    public class SearchTweetsResult
    {
        [DataMember(Name = "statuses")]
        public List<Status> Statuses { get; set; }

        [DataMember(Name = "search_metadata")]
        public WFExtended.Twitter.SearchMetadata SearchMetadata { get; set; }
    }
}
