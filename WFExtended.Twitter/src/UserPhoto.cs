using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// A user's profile banner: one entry per size.
    /// </summary>
    [DataContract]
    public class UserPhoto
    {
        [DataMember(Name = "sizes")]
        public WFExtended.Twitter.UserPhotoSizes Sizes { get; set; }
    }
}
