/*
 * Groups the per-endpoint rate limits by API family: each property maps one top-level JSON key,
 * such as lists or geo, to a class whose members map that family's endpoint paths to RateLimit
 * values. A caller reaches a single limit in two steps, for example
 * Resources.UsersResources.Lookup for the /users/lookup entry. A family missing from the JSON
 * leaves its property null, so callers must check it before reading further.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class RateLimitResources
    {
        [DataMember(Name = "lists")]
        public WFExtended.Twitter.ListsResources ListsResources { get; set; }

        [DataMember(Name = "blocks")]
        public WFExtended.Twitter.BlocksResources BlocksResources { get; set; }

        [DataMember(Name = "geo")]
        public WFExtended.Twitter.GeoResources GeoResources { get; set; }

        [DataMember(Name = "users")]
        public WFExtended.Twitter.UsersResources UsersResources { get; set; }

        [DataMember(Name = "followers")]
        public WFExtended.Twitter.FollowersResources FollowersResources { get; set; }

        [DataMember(Name = "statuses")]
        public WFExtended.Twitter.StatusesResources StatusesResources { get; set; }

        [DataMember(Name = "friends")]
        public WFExtended.Twitter.FriendsResources FriendsResources { get; set; }

        [DataMember(Name = "friendships")]
        public WFExtended.Twitter.FriendshipsResources FriendshipsResources { get; set; }

        [DataMember(Name = "direct_messages")]
        public WFExtended.Twitter.DirectMessagesResources DirectMessagesResources { get; set; }
        
        [DataMember(Name = "account")]
        public AccountResources AccountResources { get; set; }

        [DataMember(Name = "favorites")]
        public WFExtended.Twitter.FavoritesResources FavoritesResources { get; set; }

        [DataMember(Name = "saved_searches")]
        public WFExtended.Twitter.SavedSearchesResources SavedSearchesResources { get; set; }

        [DataMember(Name = "search")]
        public WFExtended.Twitter.SearchResources SearchResources { get; set; }

        [DataMember(Name = "trends")]
        public WFExtended.Twitter.TrendsResources TrendsResources { get; set; }

        [DataMember(Name = "help")]
        public WFExtended.Twitter.HelpResources HelpResources { get; set; }

        /// <summary>
        /// The application family holds the limit for the rate-limit status call itself, so a
        /// caller can see how many more status checks remain.
        /// </summary>
        [DataMember(Name = "application")]
        public WFExtended.Twitter.ApplicationResources ApplicationResources { get; set; }
    }
}
