/*
 * Binds one place from the service's JSON through DataContract. It is the type held by
 * Status.Place and by GeoResult.Places.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// A named place; the place ID is a string, not a number.
    /// </summary>
    [DataContract]
    public class Place
    {
        /// <summary>
        /// There is no id_str pair here, unlike List or User, because id itself binds to a string.
        /// </summary>
        [DataMember(Name = "id")]
        public string ID { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "full_name")]
        public string FullName { get; set; }

        /// <summary>
        /// PlaceType and CountryCode are free strings, and no set of values is checked.
        /// </summary>
        [DataMember(Name = "place_type")]
        public string PlaceType { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "country_code")]
        public string CountryCode { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }
    }
}
