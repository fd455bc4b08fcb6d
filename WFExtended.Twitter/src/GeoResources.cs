/*
 * Rate-limit entries for the geo endpoints, each keyed by its path.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class GeoResources
    {
        [DataMember(Name = "/geo/similar_places")]
        public RateLimit SimilarPlaces { get; set; }

        [DataMember(Name = "/geo/search")]
        public RateLimit Search { get; set; }

        [DataMember(Name = "/geo/reverse_geocode")]
        public RateLimit ReverseGeocode { get; set; }

        /// <summary>
        /// The key holds the :place_id placeholder as literal text and must be matched exactly as
        /// written.
        /// </summary>
        [DataMember(Name = "/geo/id/:place_id")]
        public RateLimit IdPlaceId { get; set; }
    }
}
