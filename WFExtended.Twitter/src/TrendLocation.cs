/*
 * Maps the JSON members of a trend location onto properties by the names in the DataMember
 * attributes, so the data contract serializer can fill it.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// A location that has trends; the WOEID names it in GetTrendsList.
    /// </summary>
    [DataContract]
    public class TrendLocation
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "woeid")]
        public int WOEID { get; set; }

        [DataMember(Name = "parentid")]
        public int ParentID { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        /// <summary>
        /// Unlike the other members, this name is camel case; the serializer matches names exactly,
        /// so it must stay "countryCode".
        /// </summary>
        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }
    }
}
