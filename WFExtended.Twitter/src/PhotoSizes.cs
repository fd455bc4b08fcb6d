/*
 * The four named photo sizes, thumb, small, medium and large, each a PhotoSize; a key absent from
 * the JSON leaves its property null.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class PhotoSizes
    {
        [DataMember(Name="thumb")]
        public WFExtended.Twitter.PhotoSize Thumb { get; set; }
        
        [DataMember(Name="small")]
        public WFExtended.Twitter.PhotoSize Small { get; set; }
        
        [DataMember(Name="medium")]
        public WFExtended.Twitter.PhotoSize Medium { get; set; }
        
        [DataMember(Name="large")]
        public WFExtended.Twitter.PhotoSize Large { get; set; }
    }
}
