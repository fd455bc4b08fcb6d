/*
 * Describes, for WCF's web programming model, each Twitter call the activities can make.
 * TwitterProxy builds a web endpoint from this contract, so each call goes as a GET or POST to the
 * base address plus its UriTemplate, and placeholders are filled by parameter name, not position.
 * Where UriEscapingBehavior is active, it escapes each string argument before the template binds
 * it. Replies are read as JSON into the return type. TweetWithMediaBehavior finds
 * SendTweetWithMedia by its operation name, so renaming that operation drops the multipart
 * handling.
 */
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace WFExtended.Twitter.Channel
{
    /// <summary>
    /// The Twitter REST API v1.1 operations the activities call, by name. Each operation takes the
    /// parameters its activity adds to Parameters, with the same names, order and types; the
    /// UriTemplates are relative to the proxy's base address. A null string is left out of the
    /// query; Mono's UriTemplate then drops the '?' too when it is the first one, so a query
    /// starts with a value that is never null.
    /// </summary>
    [ServiceContract]
    public interface ITwitterService
    {
        #region Timelines

        /// <summary>
        /// Count is an int and leads the query, so the query always has a first value. For example,
        /// count 20 with sinceID and maxID both null binds
        /// statuses/home_timeline.json?count=20&amp;trim_user=..., and since_id and max_id are left
        /// out.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "statuses/home_timeline.json?count={count}&since_id={sinceID}&max_id={maxID}&trim_user={trimUser}&exclude_replies={excludeReplies}&contributor_details={contributorDetails}&include_entities={includeEntities}", ResponseFormat = WebMessageFormat.Json)]
        List<Status> GetHomeTweets(int count, string sinceID, string maxID, bool trimUser, bool excludeReplies, bool contributorDetails, bool includeEntities);

        /// <summary>
        /// Uses the same paging pair as the home timeline: sinceID and maxID are strings, so either
        /// may be null and is then omitted, while count always goes out.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "statuses/mentions_timeline.json?count={count}&since_id={sinceID}&max_id={maxID}&trim_user={trimUser}&contributor_details={contributorDetails}&include_entities={includeEntities}", ResponseFormat = WebMessageFormat.Json)]
        List<Status> GetRecentMentions(int count, string sinceID, string maxID, bool trimUser, bool contributorDetails, bool includeEntities);

        /// <summary>
        /// The method order (userID, username, count) differs from the query order, but binding is
        /// by name, so only the names must match. Either user value may be null and is then
        /// dropped, and count leads so the query never starts with a missing value.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "statuses/user_timeline.json?count={count}&user_id={userID}&screen_name={username}&since_id={sinceID}&max_id={maxID}&trim_user={trimUser}&exclude_replies={excludeReplies}&contributor_details={contributorDetails}&include_rts={includeRts}", ResponseFormat = WebMessageFormat.Json)]
        List<Status> GetRecentTweets(string userID, string username, int count, string sinceID, string maxID, bool trimUser, bool excludeReplies, bool contributorDetails, bool includeRts);

        /// <summary>
        /// Takes no user argument, only paging and flag values, with count first and always sent.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "statuses/retweets_of_me.json?count={count}&since_id={sinceID}&max_id={maxID}&trim_user={trimUser}&include_entities={includeEntities}&include_user_entities={includeUserEntities}", ResponseFormat = WebMessageFormat.Json)]
        List<Status> GetRetweetsOfMe(int count, string sinceID, string maxID, bool trimUser, bool includeEntities, bool includeUserEntities);

        #endregion

        #region Tweets

        /// <summary>
        /// The tweet id goes into the query as id, unlike GetRetweets and DeleteTweet, which put it
        /// in the path.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "statuses/show.json?id={statusID}&trim_user={trimUser}&include_my_retweet={includeMyRetweet}&include_entities={includeEntities}", ResponseFormat = WebMessageFormat.Json)]
        Status GetTweet(string statusID, bool trimUser, bool includeMyRetweet, bool includeEntities);

        /// <summary>
        /// The statusID fills part of a path segment between "retweets/" and ".json"; for example,
        /// statusID 123 gives statuses/retweets/123.json?count=...&amp;trim_user=....
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "statuses/retweets/{statusID}.json?count={count}&trim_user={trimUser}", ResponseFormat = WebMessageFormat.Json)]
        List<Status> GetRetweets(string statusID, int count, bool trimUser);

        /// <summary>
        /// The statusID and url are both strings, so either can be null and is then omitted. The
        /// maxWidth is an int and is always sent, even when it is 0.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "statuses/oembed.json?id={statusID}&url={url}&maxwidth={maxWidth}&hide_media={hideMedia}&hide_thread={hideThread}&omit_script={omitScript}&align={align}&related={related}&lang={lang}", ResponseFormat = WebMessageFormat.Json)]
        StatusoEmbed GetTweetoEmbed(string statusID, string url, int maxWidth, bool hideMedia, bool hideThread, bool omitScript, string align, string related, string lang);

        /// <summary>
        /// A POST whose parameters all bind into the query, so the tweet text travels as status=...
        /// in the address, not in a body. Latitude and longitude are strings, so the caller picks
        /// their formatting and can leave them out with null.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "statuses/update.json?status={text}&in_reply_to_status_id={inReplyToStatusID}&lat={latitude}&long={longitude}&place_id={placeID}&display_coordinates={displayCoordinates}&trim_user={trimUser}", ResponseFormat = WebMessageFormat.Json)]
        Status SendTweet(string text, string inReplyToStatusID, string latitude, string longitude, string placeID, bool displayCoordinates, bool trimUser);

        /// <summary>
        /// The stream is the whole multipart/form-data body (TweetWithMediaRequest.RequestStream),
        /// sent as it is by TweetWithMediaBehavior.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "statuses/update_with_media.json", ResponseFormat = WebMessageFormat.Json)]
        Status SendTweetWithMedia(Stream stream);

        /// <summary>
        /// A POST with the id in the path; for example, statusID 42 binds
        /// statuses/destroy/42.json?trim_user=false.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "statuses/destroy/{statusID}.json?trim_user={trimUser}", ResponseFormat = WebMessageFormat.Json)]
        Status DeleteTweet(string statusID, bool trimUser);

        #endregion

        #region Search

        /// <summary>
        /// The searchQuery leads the query as q. A hashtag such as "#wf" reaches the address as
        /// %23wf, escaped either by the template itself or by UriEscapingBehavior beforehand;
        /// otherwise the "#" would cut the query.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "search/tweets.json?q={searchQuery}&lang={lang}&result_type={resultType}&geocode={geocode}&until={until}&since_id={sinceID}&max_id={maxID}&count={count}&include_entities={includeEntities}", ResponseFormat = WebMessageFormat.Json)]
        SearchTweetsResult SearchTweetsWithOptions(string searchQuery, string lang, string resultType, string geocode, string until, string sinceID, string maxID, int count, bool includeEntities);

        #endregion

        #region Direct Messages

        /// <summary>
        /// Count leads the template although it is third in the method; binding by name makes that
        /// order difference harmless.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "direct_messages.json?count={count}&since_id={sinceID}&max_id={maxID}&include_entities={includeEntities}&skip_status={skipStatus}", ResponseFormat = WebMessageFormat.Json)]
        List<DirectMessage> GetDirectMessagesWithOptions(string sinceID, string maxID, int count, bool includeEntities, bool skipStatus);

        /// <summary>
        /// Same paging as received messages, but without a skip_status flag.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "direct_messages/sent.json?count={count}&since_id={sinceID}&max_id={maxID}&include_entities={includeEntities}", ResponseFormat = WebMessageFormat.Json)]
        List<DirectMessage> GetDirectMessagesSentWithOptions(string sinceID, string maxID, int count, bool includeEntities);

        #endregion

        #region Friends & Followers

        /// <summary>
        /// The cursor is a long and leads the query, so every page request, the first included,
        /// carries an explicit cursor. The userID or username may be null and is then dropped.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "friends/list.json?cursor={cursor}&user_id={userID}&screen_name={username}&skip_status={skipStatus}&include_user_entities={includeUserEntities}", ResponseFormat = WebMessageFormat.Json)]
        UserList GetFriends(string userID, string username, long cursor, bool skipStatus, bool includeUserEntities);

        /// <summary>
        /// Only screen_name names the user here; count and cursor are value types and are always
        /// sent, and ids come back paged in an IdsList.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "friends/ids.json?screen_name={username}&cursor={cursor}&count={count}", ResponseFormat = WebMessageFormat.Json)]
        IdsList GetFriendsIds(string username, long cursor, int count);

        /// <summary>
        /// Mirror of GetFriends on followers/list.json, with the same parameters and cursor paging.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "followers/list.json?cursor={cursor}&user_id={userID}&screen_name={username}&skip_status={skipStatus}&include_user_entities={includeUserEntities}", ResponseFormat = WebMessageFormat.Json)]
        UserList GetFollowers(string userID, string username, long cursor, bool skipStatus, bool includeUserEntities);

        /// <summary>
        /// Mirror of GetFriendsIds for followers, with the same three values.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "followers/ids.json?screen_name={username}&cursor={cursor}&count={count}", ResponseFormat = WebMessageFormat.Json)]
        IdsList GetFollowersIds(string username, long cursor, int count);

        /// <summary>
        /// Both users are named by screen name only; there is no id-based variant here.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "friendships/show.json?source_screen_name={sourceUsername}&target_screen_name={targetUsername}", ResponseFormat = WebMessageFormat.Json)]
        RelationshipResult GetFriendships(string sourceUsername, string targetUsername);

        /// <summary>
        /// Only a cursor, which as a long is always present, so the query is never empty.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "friendships/incoming.json?cursor={cursor}", ResponseFormat = WebMessageFormat.Json)]
        IdsList GetFriendshipsIncoming(long cursor);

        /// <summary>
        /// Same shape as the incoming variant, on friendships/outgoing.json.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "friendships/outgoing.json?cursor={cursor}", ResponseFormat = WebMessageFormat.Json)]
        IdsList GetFriendshipsOutgoing(long cursor);

        /// <summary>
        /// All names travel in the single string usernames: any joining of several names into it
        /// happens before the call, and escaping then applies to the whole string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "friendships/lookup.json?screen_name={usernames}", ResponseFormat = WebMessageFormat.Json)]
        List<FriendshipsLookup> FriendshipsLookup(string usernames);

        /// <summary>
        /// A POST with screen_name and follow in the query; follow is a bool and is always sent as
        /// true or false.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "friendships/create.json?screen_name={username}&follow={follow}", ResponseFormat = WebMessageFormat.Json)]
        User AddFriendships(string username, bool follow);

        /// <summary>
        /// A POST whose only value, the screen name, is in the query.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "friendships/destroy.json?screen_name={username}", ResponseFormat = WebMessageFormat.Json)]
        User DeleteFriendships(string username);

        #endregion

        #region Users

        /// <summary>
        /// Looks up a user by screen name only, with username leading the query.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "users/show.json?screen_name={username}&include_entities={includeEntities}", ResponseFormat = WebMessageFormat.Json)]
        User GetUser(string username, bool includeEntities);

        /// <summary>
        /// Same parameter set as GetContributors; only the path differs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "users/contributees.json?screen_name={username}&include_entities={includeEntities}&skip_status={skipStatus}", ResponseFormat = WebMessageFormat.Json)]
        List<User> GetContributees(string username, bool includeEntities, bool skipStatus);

        /// <summary>
        /// Counterpart of GetContributees on users/contributors.json.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "users/contributors.json?screen_name={username}&include_entities={includeEntities}&skip_status={skipStatus}", ResponseFormat = WebMessageFormat.Json)]
        List<User> GetContributors(string username, bool includeEntities, bool skipStatus);

        /// <summary>
        /// Takes the screen name only and reads the reply into UserPhoto.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "users/profile_banner.json?screen_name={username}", ResponseFormat = WebMessageFormat.Json)]
        UserPhoto GetUserBanner(string username);

        /// <summary>
        /// Has no parameters, so the address is the fixed path account/settings.json under the base
        /// address.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "account/settings.json", ResponseFormat = WebMessageFormat.Json)]
        UserSettings GetUserSettings();

        #endregion

        #region Suggested Users

        /// <summary>
        /// The lang string is the only query value.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "users/suggestions.json?lang={lang}", ResponseFormat = WebMessageFormat.Json)]
        List<SuggestedUserCategory> GetSuggestedUserCategories(string lang);

        /// <summary>
        /// The slug fills a path segment and lang fills the query; for example, slug "music" and
        /// lang "en" give users/suggestions/music.json?lang=en.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "users/suggestions/{slug}.json?lang={lang}", ResponseFormat = WebMessageFormat.Json)]
        SuggestedUserList GetSuggestedUserList(string slug, string lang);

        /// <summary>
        /// Only slug, bound in the path; members come back as UserWithStatus items.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "users/suggestions/{slug}/members.json", ResponseFormat = WebMessageFormat.Json)]
        List<UserWithStatus> GetSuggestedUserListWithStatus(string slug);

        #endregion

        #region Blocks

        /// <summary>
        /// Only a cursor, which is always sent.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "blocks/ids.json?cursor={cursor}", ResponseFormat = WebMessageFormat.Json)]
        IdsList GetUsersBlockIds(long cursor);

        /// <summary>
        /// Here the bools lead and cursor comes last; all three are value types, so every query
        /// value is always present.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "blocks/list.json?include_entities={includeEntities}&skip_status={skipStatus}&cursor={cursor}", ResponseFormat = WebMessageFormat.Json)]
        UserList GetUsersBlockList(bool includeEntities, bool skipStatus, long cursor);

        /// <summary>
        /// A POST naming the user by screen name; both flags go along as true or false.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "blocks/create.json?screen_name={username}&include_entities={includeEntities}&skip_status={skipStatus}", ResponseFormat = WebMessageFormat.Json)]
        User AddUserBlock(string username, bool includeEntities, bool skipStatus);

        /// <summary>
        /// Same parameters as AddUserBlock, on blocks/destroy.json.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "blocks/destroy.json?screen_name={username}&include_entities={includeEntities}&skip_status={skipStatus}", ResponseFormat = WebMessageFormat.Json)]
        User RemoveUserBlock(string username, bool includeEntities, bool skipStatus);

        #endregion

        #region Favorites

        /// <summary>
        /// Works like GetRecentTweets: count leads, userID or username may be null and is then
        /// dropped, and binding by name absorbs the order difference.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "favorites/list.json?count={count}&user_id={userID}&screen_name={username}&since_id={sinceID}&max_id={maxID}&include_entities={includeEntities}", ResponseFormat = WebMessageFormat.Json)]
        List<Status> GetFavorites(string userID, string username, int count, string sinceID, string maxID, bool includeEntities);

        /// <summary>
        /// A POST with the tweet id in the query as id, not in the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "favorites/create.json?id={statusID}&include_entities={includeEntities}", ResponseFormat = WebMessageFormat.Json)]
        Status AddFavorite(string statusID, bool includeEntities);

        /// <summary>
        /// Same shape as AddFavorite, on favorites/destroy.json.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "favorites/destroy.json?id={statusID}&include_entities={includeEntities}", ResponseFormat = WebMessageFormat.Json)]
        Status DeleteFavorite(string statusID, bool includeEntities);

        #endregion

        #region Lists

        /// <summary>
        /// The outer List&lt;&gt; is the generic collection; the inner List is the non-generic type
        /// of that name, the one GetList returns.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "lists/list.json?screen_name={username}", ResponseFormat = WebMessageFormat.Json)]
        List<List> GetUserLists(string username);

        /// <summary>
        /// The listID is a long, so lists are addressed here by numeric id only.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "lists/show.json?list_id={listID}", ResponseFormat = WebMessageFormat.Json)]
        List GetList(long listID);

        /// <summary>
        /// Count and cursor are value types and are always sent; username may be null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "lists/ownerships.json?screen_name={username}&count={count}&cursor={cursor}", ResponseFormat = WebMessageFormat.Json)]
        Lists GetListsOwned(string username, int count, long cursor);

        /// <summary>
        /// Same parameters as GetListsOwned, on lists/subscriptions.json.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "lists/subscriptions.json?screen_name={username}&count={count}&cursor={cursor}", ResponseFormat = WebMessageFormat.Json)]
        Lists GetListsSubscriptions(string username, int count, long cursor);

        /// <summary>
        /// Like GetListsOwned, but without count.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "lists/memberships.json?screen_name={username}&cursor={cursor}", ResponseFormat = WebMessageFormat.Json)]
        Lists GetMembershipsLists(string username, long cursor);

        /// <summary>
        /// Both values are numbers, so the address is always complete; for example, listID 7 and
        /// count 20 give lists/statuses.json?list_id=7&amp;count=20.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "lists/statuses.json?list_id={listID}&count={count}", ResponseFormat = WebMessageFormat.Json)]
        List<Status> GetTweetsFromList(long listID, int count);

        /// <summary>
        /// Members come back in a UserList, paged by cursor.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "lists/members.json?list_id={listID}&cursor={cursor}", ResponseFormat = WebMessageFormat.Json)]
        UserList GetMembersList(long listID, long cursor);

        /// <summary>
        /// Returns a single User for the numeric list id and a screen name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "lists/members/show.json?list_id={listID}&screen_name={username}", ResponseFormat = WebMessageFormat.Json)]
        User GetMemberList(long listID, string username);

        /// <summary>
        /// Same shape as GetMembersList, on lists/subscribers.json.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "lists/subscribers.json?list_id={listID}&cursor={cursor}", ResponseFormat = WebMessageFormat.Json)]
        UserList GetSubscribersList(long listID, long cursor);

        /// <summary>
        /// A POST with name, mode and description all in the query; mode is a free string, so which
        /// values are accepted is left to the caller.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "lists/create.json?name={name}&mode={mode}&description={description}", ResponseFormat = WebMessageFormat.Json)]
        List CreateList(string name, string mode, string description);

        /// <summary>
        /// A POST addressed by the numeric list id alone.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "lists/destroy.json?list_id={listID}", ResponseFormat = WebMessageFormat.Json)]
        List DeleteList(long listID);

        /// <summary>
        /// As with FriendshipsLookup, several names share one usernames string; the reply is typed
        /// object, not List.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "lists/members/create_all.json?list_id={listID}&screen_name={usernames}", ResponseFormat = WebMessageFormat.Json)]
        object AddMembersToList(long listID, string usernames);

        /// <summary>
        /// Counterpart of AddMembersToList on destroy_all.json, also typed object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "lists/members/destroy_all.json?list_id={listID}&screen_name={usernames}", ResponseFormat = WebMessageFormat.Json)]
        object RemoveMembersFromList(long listID, string usernames);

        /// <summary>
        /// Returns a List, whereas ListUnSubscribes is typed object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "lists/subscribers/create.json?list_id={listID}", ResponseFormat = WebMessageFormat.Json)]
        List ListSubscribes(long listID);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "lists/subscribers/destroy.json?list_id={listID}", ResponseFormat = WebMessageFormat.Json)]
        object ListUnSubscribes(long listID);

        #endregion

        #region Saved Searches

        /// <summary>
        /// Has no parameters; the fixed path alone addresses it.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "saved_searches/list.json", ResponseFormat = WebMessageFormat.Json)]
        List<SavedSearch> GetSavedSearchesList();

        /// <summary>
        /// The id is a string in the path; for example, id 9 gives saved_searches/show/9.json.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "saved_searches/show/{id}.json", ResponseFormat = WebMessageFormat.Json)]
        SavedSearch GetSavedSearch(string id);

        /// <summary>
        /// A POST with the search text in the query as query, escaped under the same rules as the q
        /// value of SearchTweetsWithOptions.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "saved_searches/create.json?query={query}", ResponseFormat = WebMessageFormat.Json)]
        SavedSearch AddSavedSearch(string query);

        /// <summary>
        /// A POST with the id in the path and no query.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "saved_searches/destroy/{id}.json", ResponseFormat = WebMessageFormat.Json)]
        SavedSearch DeleteSavedSearch(string id);

        #endregion

        #region Places & Geo

        /// <summary>
        /// The placeID fills the path between "geo/id/" and ".json".
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "geo/id/{placeID}.json", ResponseFormat = WebMessageFormat.Json)]
        Place GetPlace(string placeID);

        /// <summary>
        /// The last query name, attribute:street_address, contains a colon and is a literal in the
        /// template, with streetAddress bound to it; latitude leads the query.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "geo/similar_places.json?lat={latitude}&long={longitude}&name={name}&contained_within={containedWithin}&attribute:street_address={streetAddress}", ResponseFormat = WebMessageFormat.Json)]
        GeoSearchResult GetSimilarPlaces(string latitude, string longitude, string name, string containedWithin, string streetAddress);

        /// <summary>
        /// A POST with every value in the query and name first; token is a plain string passed
        /// along like the others.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "geo/place.json?name={name}&contained_within={containedWithin}&token={token}&lat={latitude}&long={longitude}&attribute:street_address={streetAddress}", ResponseFormat = WebMessageFormat.Json)]
        Place AddGeoPlace(string name, string containedWithin, string token, string latitude, string longitude, string streetAddress);

        #endregion

        #region Trends

        /// <summary>
        /// Has no parameters, so the address is the fixed path trends/available.json.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "trends/available.json", ResponseFormat = WebMessageFormat.Json)]
        List<TrendLocation> GetTrendLocations();

        /// <summary>
        /// Coordinates go as the strings lat and long, as in SendTweet.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "trends/closest.json?lat={latitude}&long={longitude}", ResponseFormat = WebMessageFormat.Json)]
        List<TrendLocation> GetTrendLocationsWithOptions(string latitude, string longitude);

        /// <summary>
        /// The woeid is an int bound as id, so it is always sent.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "trends/place.json?id={woeid}", ResponseFormat = WebMessageFormat.Json)]
        List<TrendsResult> GetTrendsList(int woeid);

        #endregion

        #region Help

        /// <summary>
        /// Uses a fixed path under application/ rather than help/, though it is grouped with the
        /// help calls.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "application/rate_limit_status.json", ResponseFormat = WebMessageFormat.Json)]
        RateLimitStatus GetRateLimitStatus();

        /// <summary>
        /// Has no parameters; the reply is read into a list of Language.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "help/languages.json", ResponseFormat = WebMessageFormat.Json)]
        List<Language> GetLanguages();

        /// <summary>
        /// Has no parameters; the reply is read into TermsOfService.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "help/tos.json", ResponseFormat = WebMessageFormat.Json)]
        TermsOfService GetTermsOfService();

        #endregion
    }
}
