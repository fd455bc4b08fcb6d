/*
 * Groups the six banner variants of UserPhoto.Sizes. Each binds from its DataMember name to a
 * UserPhotoSize carrying height, width and URL.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// Banner variants keyed by device; any missing variant stays null.
    /// </summary>
    [DataContract]
    public class UserPhotoSizes
    {
        [DataMember(Name = "web")]
        public WFExtended.Twitter.UserPhotoSize Web { get; set; }

        /// <summary>
        /// The retina variants are separate members beside the plain ones, not a flag on
        /// UserPhotoSize.
        /// </summary>
        [DataMember(Name = "web_retina")]
        public WFExtended.Twitter.UserPhotoSize WebRetina { get; set; }

        [DataMember(Name = "ipad")]
        public WFExtended.Twitter.UserPhotoSize Ipad { get; set; }

        [DataMember(Name = "ipad_retina")]
        public WFExtended.Twitter.UserPhotoSize IpadRetina { get; set; }

        /// <summary>
        /// The mobile entries follow the same pairing as web and ipad.
        /// </summary>
        [DataMember(Name = "mobile")]
        public WFExtended.Twitter.UserPhotoSize Mobile { get; set; }

        [DataMember(Name = "mobile_retina")]
        public WFExtended.Twitter.UserPhotoSize MobileRetina { get; set; }
    }
}
