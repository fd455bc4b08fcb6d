/*
 * Holds the rate-limit entry for the favorites list endpoint, keyed by its path.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class FavoritesResources
    {
        [DataMember(Name = "/favorites/list")]
        public RateLimit List { get; set; }
    }
}
