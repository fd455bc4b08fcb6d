/*
 * Rate-limit entries for the saved search endpoints; the destroy and show keys keep the literal
 * :id placeholder, so each path template is one entry.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class SavedSearchesResources
    {
        [DataMember(Name = "/saved_searches/destroy/:id")]
        public RateLimit DestroyId { get; set; }

        [DataMember(Name = "/saved_searches/list")]
        public RateLimit List { get; set; }

        [DataMember(Name = "/saved_searches/show/:id")]
        public RateLimit ShowId { get; set; }
    }
}
