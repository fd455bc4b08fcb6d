/*
 * Data contract for the authenticating user's account settings. Serialization matches each
 * property to the member named in its DataMember attribute, not to the property name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// Account settings of the authenticating user.
    /// </summary>
    [DataContract]
    public class UserSettings
    {
        [DataMember(Name = "screen_name")]
        public string ScreenName { get; set; }

        [DataMember(Name = "language")]
        public string Language { get; set; }

        [DataMember(Name = "protected")]
        public bool Protected { get; set; }

        [DataMember(Name = "geo_enabled")]
        public bool GeoEnabled { get; set; }

        [DataMember(Name = "always_use_https")]
        public bool AlwaysUseHttps { get; set; }

        [DataMember(Name = "discoverable_by_email")]
        public bool DiscoverableByEmail { get; set; }

        /// <summary>
        /// The wire name is the singular trend_location, but it is read into a list. Because the
        /// mapping goes by Name, renaming this property would not change what it reads.
        /// </summary>
        [DataMember(Name = "trend_location")]
        public List<TrendLocation> TrendLocations { get; set; }
    }
}
