using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// One banner variant: its address and pixel size. The single-letter members are "h" and "w".
    /// </summary>
    [DataContract]
    public class UserPhotoSize
    {
        [DataMember(Name = "h")]
        public int Height { get; set; }

        [DataMember(Name = "w")]
        public int Width { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }
    }
}
