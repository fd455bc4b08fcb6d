/*
 * Rate-limit entries for the user endpoints, each bound by the exact JSON key holding its path.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class UsersResources
    {
        [DataMember(Name = "/users/profile_banner")]
        public RateLimit ProfileBanner { get; set; }

        /// <summary>
        /// The :slug placeholder is part of the key text; /users/suggestions/:slug and its /members
        /// form are separate keys from plain /users/suggestions, so each gets its own entry.
        /// </summary>
        [DataMember(Name = "/users/suggestions/:slug/members")]
        public RateLimit SuggestionsSlugMembers { get; set; }

        [DataMember(Name = "/users/show/:id")]
        public RateLimit ShowId { get; set; }

        [DataMember(Name = "/users/suggestions")]
        public RateLimit Suggestions { get; set; }

        [DataMember(Name = "/users/lookup")]
        public RateLimit Lookup { get; set; }

        [DataMember(Name = "/users/search")]
        public RateLimit Search { get; set; }

        [DataMember(Name = "/users/contributors")]
        public RateLimit Contributors { get; set; }

        [DataMember(Name = "/users/contributees")]
        public RateLimit Contributees { get; set; }

        [DataMember(Name = "/users/suggestions/:slug")]
        public RateLimit SuggestionsSlug { get; set; }
    }
}
