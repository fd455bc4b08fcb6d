using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// How a search ran; NextResults is the query string of the next page, null on the last one.
    /// </summary>
    [DataContract]
    public class SearchMetadata
    {
        [DataMember(Name = "query")]
        public string Query { get; set; }

        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "max_id")]
        public long MaxID { get; set; }

        [DataMember(Name = "max_id_str")]
        public string MaxIDString { get; set; }

        [DataMember(Name = "since_id")]
        public long SinceID { get; set; }

        [DataMember(Name = "since_id_str")]
        public string SinceIDString { get; set; }

        [DataMember(Name = "next_results")]
        public string NextResults { get; set; }

        [DataMember(Name = "refresh_url")]
        public string RefreshUrl { get; set; }
    }
}
