/*
 * One photo size: width and height read from the short keys w and h, plus a resize mode string.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class PhotoSize
    {
        [DataMember(Name="h")]
        public int Height { get; set; }
        
        [DataMember(Name="resize")]
        public string Resize { get; set; }

        [DataMember(Name="w")]
        public int Width { get; set; }
    }
}
