using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// One trending topic; Query is the search query for it.
    /// </summary>
    [DataContract]
    public class Trend
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "query")]
        public string Query { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }
    }
}
