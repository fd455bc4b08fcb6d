using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// The places found and the token that AddGeoPlace needs to create a new place.
    /// </summary>
    [DataContract]
    public class GeoResult
    {
        [DataMember(Name = "places")]
        public List<Place> Places { get; set; }

        [DataMember(Name = "token")]
        public string Token { get; set; }
    }
}
