using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// Answer of the similar places search: everything sits under the "result" member.
    /// </summary>
    [DataContract]
    public class GeoSearchResult
    {
        [DataMember(Name = "result")]
        public WFExtended.Twitter.GeoResult Result { get; set; }
    }
}
