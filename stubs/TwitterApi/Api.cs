// A stand-in of the Twitter REST API v1.1 for tests and examples: in memory, on loopback.
// It does not verify OAuth signatures. This file: the state (seeded from seed.json), the dispatch
// (routes, caller, rate limit, errors) and the JSON shapes in Twitter's own field names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using static TwitterApi.ApiError;

namespace TwitterApi;

internal sealed class Tweet
{
    public long Id, UserId;
    public long? ReplyTo, RetweetOf;
    public string Text, Lang, PlaceId;
    public DateTime CreatedAt;
    public List<object> Media;
}

internal sealed class Dm { public long Id, From, To; public string Text; public DateTime CreatedAt; }
internal sealed class Saved { public long Id, Owner; public string Query; public DateTime CreatedAt; }
internal sealed class Category { public string Slug, Name; public List<long> Members; }
internal sealed class GeoQuery { public string Name, Within; public double Lat, Long; }

internal sealed class TwList
{
    public long Id, Owner;
    public string Name, Slug, Mode, Description;
    public DateTime CreatedAt;
    public List<long> Members = new(), Subscribers = new();
}

internal sealed class Place
{
    public string Id, Name, FullName, Type, Country, CountryCode, Parent;
    public double Lat, Long;
}

internal sealed class Window { public DateTime Start; public int Calls; }
internal sealed class Location { public long Woeid; public double? Lat, Long; public Dictionary<string, object> Raw; }

internal sealed class Route
{
    public string Method, Key;
    public string[] Segments;
    public Func<Call, object> Run;
}

internal sealed partial class Api
{
    internal readonly List<TwitterApiAccount> Accounts = new();
    readonly List<Tweet> tweets = new();
    readonly List<Dm> dms = new();
    readonly List<TwList> lists = new();
    readonly List<Saved> saved = new();
    readonly List<Category> categories = new();
    readonly List<Location> locations = new();
    readonly List<Place> places = new();
    readonly Dictionary<string, GeoQuery> geoTokens = new();
    readonly object[] languages;
    readonly string tos, baseUrl;
    long lastStatus, lastList, lastSaved, lastMedia = 900000000000000000;
    readonly List<Route> routes = new();
    readonly int limit;
    readonly TimeSpan window;
    readonly Dictionary<string, Window> calls = new();
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    const string DateFormat = "ddd MMM dd HH:mm:ss +0000 yyyy";

    public Api(string seedJson, string baseUrl, int limit, TimeSpan window)
    {
        this.baseUrl = baseUrl;
        this.limit = limit;
        this.window = window;
        var seed = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(seedJson);
        foreach (var a in Arr(seed, "accounts"))
            Accounts.Add(new TwitterApiAccount
            {
                Id = Num(a, "id"), ScreenName = S(a, "screen_name"), Name = S(a, "name"), Protected = true.Equals(Get(a, "protected")),
                ConsumerKey = S(a, "consumer_key"), ConsumerSecret = S(a, "consumer_secret"),
                AccessToken = S(a, "access_token"), AccessTokenSecret = S(a, "access_token_secret"),
                Lang = S(a, "lang") ?? "en", Description = S(a, "description") ?? "",
                CreatedAt = When(a), Banner = Get(a, "banner_sizes"),
                Settings = (Dictionary<string, object>)Get(a, "settings") ?? new Dictionary<string, object>()
            });
        foreach (var a in Arr(seed, "accounts"))
        {
            var me = ByName(S(a, "screen_name"));
            me.Following.AddRange(Ids(a, "following"));
            me.Pending.AddRange(Ids(a, "pending"));
            me.Contributors.AddRange(Ids(a, "contributors"));
            me.Favorites.AddRange(Arr(a, "favorites").Select(Convert.ToInt64));
        }
        foreach (var p in Arr(seed, "places"))
            places.Add(new Place
            {
                Id = S(p, "id"), Name = S(p, "name"), FullName = S(p, "full_name"), Type = S(p, "place_type"), Country = S(p, "country"),
                CountryCode = S(p, "country_code"), Parent = S(p, "contained_within"), Lat = Dbl(p, "lat") ?? 0, Long = Dbl(p, "long") ?? 0
            });
        foreach (var t in Arr(seed, "statuses"))
        {
            var author = ByName(S(t, "user"));
            tweets.Add(new Tweet
            {
                Id = Num(t, "id"), UserId = author.Id, Text = S(t, "text"), CreatedAt = When(t), Lang = author.Lang,
                RetweetOf = Opt(t, "retweet_of"), ReplyTo = Opt(t, "in_reply_to_status_id"), PlaceId = S(t, "place_id")
            });
        }
        tweets.Sort((x, y) => x.Id.CompareTo(y.Id));
        // New status ids count up by one from the highest seeded id. Twitter's ids are time-based
        // Snowflake values.
        lastStatus = tweets.Count > 0 ? tweets.Max(t => t.Id) : 400000000000000000;
        foreach (var d in Arr(seed, "direct_messages"))
            dms.Add(new Dm { Id = Num(d, "id"), From = ByName(S(d, "from")).Id, To = ByName(S(d, "to")).Id, Text = S(d, "text"), CreatedAt = When(d) });
        foreach (var l in Arr(seed, "lists"))
        {
            var list = new TwList
            {
                Id = Num(l, "id"), Owner = ByName(S(l, "owner")).Id, Name = S(l, "name"), Mode = S(l, "mode") ?? "public",
                Description = S(l, "description") ?? "", CreatedAt = When(l)
            };
            list.Slug = Slug(list.Name, list.Owner);
            list.Members.AddRange(Ids(l, "members"));
            list.Subscribers.AddRange(Ids(l, "subscribers"));
            lists.Add(list);
        }
        lastList = lists.Count > 0 ? lists.Max(l => l.Id) : 600000000;
        foreach (var s in Arr(seed, "saved_searches"))
            saved.Add(new Saved { Id = Num(s, "id"), Owner = ByName(S(s, "owner")).Id, Query = S(s, "query"), CreatedAt = When(s) });
        lastSaved = saved.Count > 0 ? saved.Max(s => s.Id) : 700000000;
        foreach (var c in Arr(seed, "suggestions"))
            categories.Add(new Category { Slug = S(c, "slug"), Name = S(c, "name"), Members = Ids(c, "members") });
        foreach (var l in Arr(seed, "trend_locations"))
        {
            var raw = ((Dictionary<string, object>)l).Where(kv => kv.Key != "lat" && kv.Key != "long").ToDictionary(kv => kv.Key, kv => kv.Value);
            raw["url"] = "http://where.yahooapis.com/v1/place/" + Num(l, "woeid");
            locations.Add(new Location { Woeid = Num(l, "woeid"), Lat = Dbl(l, "lat"), Long = Dbl(l, "long"), Raw = raw });
        }
        languages = Arr(seed, "languages");
        tos = S(seed, "tos") ?? "";
        Routes();
    }

    // ---- seed reading helpers
    static object Get(object o, string k) { object v; return ((Dictionary<string, object>)o).TryGetValue(k, out v) ? v : null; }
    static string S(object o, string k) => Get(o, k) as string;
    static long Num(object o, string k) => Convert.ToInt64(Get(o, k), Inv);
    static long? Opt(object o, string k) => Get(o, k) == null ? (long?)null : Num(o, k);
    static double? Dbl(object o, string k) { var v = Get(o, k); return v == null ? (double?)null : Convert.ToDouble(v, Inv); }
    static object[] Arr(object o, string k) => Get(o, k) as object[] ?? new object[0];
    static DateTime When(object o) => S(o, "created_at") == null ? DateTime.UtcNow : ParseDate(S(o, "created_at"));
    List<long> Ids(object o, string k) => Arr(o, k).Select(n => ByName((string)n).Id).ToList();

    internal static string Date(DateTime t) => t.ToString(DateFormat, Inv);
    static DateTime ParseDate(string s)
    {
        return DateTime.ParseExact(s, DateFormat, Inv, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
    }

    // ---- dispatch
    static readonly Regex TokenRx = new Regex("(?:^OAuth\\s+|,\\s*|\\s)oauth_token=\"([^\"]*)\"");

    void R(string method, string pattern, Func<Call, object> run, string key = null)
    {
        routes.Add(new Route { Method = method, Segments = pattern.Split('/'), Run = run, Key = key ?? "/" + pattern });
    }

    public Reply Handle(string method, string rawUrl, string authorization, string contentType, byte[] body)
    {
        lock (this)
        {
            var reply = new Reply();
            try { reply.Body = Dispatch(method, rawUrl, authorization, contentType, body); }
            catch (ApiError e) { reply.Status = e.Status; reply.Body = Error(e.Message, e.Code); }
            catch (Exception e) { reply.Status = 500; reply.Body = Error("Internal error: " + e.Message, 131); }
            return reply;
        }
    }

    static object Error(string message, int code) { return J("errors", new[] { J("message", message, "code", code) }); }

    object Dispatch(string method, string rawUrl, string authorization, string contentType, byte[] body)
    {
        int qi = rawUrl.IndexOf('?');
        string path = qi < 0 ? rawUrl : rawUrl.Substring(0, qi);
        if (!path.StartsWith("/1.1/") || !path.EndsWith(".json") || path.Length <= 10) throw NoPage;
        string[] segs = path.Substring(5, path.Length - 10).Split('/').Select(Uri.UnescapeDataString).ToArray();
        var matching = routes.Where(r => r.Segments.Length == segs.Length
            && r.Segments.Zip(segs, (p, s) => p.StartsWith(":") ? s.Length > 0 : p == s).All(b => b)).ToList();
        if (matching.Count == 0) throw NoPage;
        var route = matching.FirstOrDefault(r => r.Method == method.ToUpperInvariant())
            ?? throw Err(405, 34, "This method requires a " + matching[0].Method + ".");
        var call = new Call();
        for (int i = 0; i < segs.Length; i++) if (route.Segments[i].StartsWith(":")) call.Args.Add(segs[i]);
        if (qi >= 0) call.AddQuery(rawUrl.Substring(qi + 1));
        string ct = (contentType ?? "").ToLowerInvariant();
        if (ct.StartsWith("application/x-www-form-urlencoded")) call.AddQuery(System.Text.Encoding.UTF8.GetString(body));
        else if (ct.StartsWith("multipart/")) call.AddMultipart(body, contentType);

        // Only the oauth_token value is read from the header. The consumer key, timestamp and
        // nonce are ignored, whereas Twitter rejects unknown consumer keys and stale timestamps.
        var m = authorization == null ? null : TokenRx.Match(authorization);
        if (m == null || !m.Success) throw Err(401, 215, "Bad Authentication data.");
        call.Token = Uri.UnescapeDataString(m.Groups[1].Value);
        call.Me = Accounts.FirstOrDefault(a => a.AccessToken == call.Token);
        if (call.Me == null) throw Err(401, 89, "Invalid or expired token.");

        var used = Used(call.Token, route.Key, DateTime.UtcNow);
        // Every route here shares one limit per window. Twitter sets a separate limit for each
        // endpoint, for example 15 or 180 calls per 15 minutes.
        if (used.Calls >= limit) throw Err(429, 88, "Rate limit exceeded");
        used.Calls++;
        return route.Run(call);
    }

    // The current window of a token and a resource key (a new one once the last has ended).
    Window Used(string token, string key, DateTime now)
    {
        if (!calls.TryGetValue(token + " " + key, out var w) || now >= w.Start + window) calls[token + " " + key] = w = new Window { Start = now };
        return w;
    }

    static long Epoch(DateTime t) => (long)(t - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

    // The families and keys that application/rate_limit_status answers (those of the client's *Resources classes).
    const string Modelled = "lists:subscribers,list,memberships,ownerships,subscriptions,members,subscribers/show,statuses,show,members/show;"
        + "blocks:ids,list;geo:similar_places,search,reverse_geocode,id/:place_id;"
        + "users:profile_banner,suggestions/:slug/members,show/:id,suggestions,lookup,search,contributors,contributees,suggestions/:slug;"
        + "followers:list,ids;statuses:mentions_timeline,show/:id,oembed,home_timeline,user_timeline,retweets_of_me,retweets/:id;"
        + "friends:ids,list;friendships:incoming,lookup,outgoing,no_retweets/ids,show;direct_messages:show,sent_and_received,sent,;"
        + "account:verify_credentials,settings;favorites:list;saved_searches:destroy/:id,list,show/:id;search:tweets;"
        + "trends:available,place,closest;help:privacy,tos,configuration,languages;application:rate_limit_status";

    /// <summary>
    /// The resources query parameter is ignored here, so every family in Modelled is always listed.
    /// Twitter uses that parameter to narrow the answer to the named families.
    /// </summary>
    object RateLimitStatus(Call c)
    {
        var now = DateTime.UtcNow;
        var resources = new Dictionary<string, object>();
        foreach (string fam in Modelled.Split(';'))
        {
            string name = fam.Substring(0, fam.IndexOf(':'));
            var keys = new Dictionary<string, object>();
            foreach (string k in fam.Substring(name.Length + 1).Split(','))
            {
                string key = "/" + name + (k.Length > 0 ? "/" + k : "");
                var used = Used(c.Token, key, now);
                keys[key] = J("limit", limit, "remaining", Math.Max(0, limit - used.Calls), "reset", Epoch(used.Start + window));
            }
            resources[name] = keys;
        }
        return J("rate_limit_context", J("access_token", c.Token), "resources", resources);
    }

    // ---- lookups
    static ApiError NotFound(string message, int code) => Err(404, code, message);
    static ApiError NoPage => NotFound("Sorry, that page does not exist.", 34);
    TwitterApiAccount User(long id) => Accounts.FirstOrDefault(a => a.Id == id);
    TwitterApiAccount ByName(string n) => Accounts.FirstOrDefault(a => string.Equals(a.ScreenName, n, StringComparison.OrdinalIgnoreCase));
    Tweet Find(long id) => tweets.FirstOrDefault(t => t.Id == id);
    Place FindPlace(string id) => id == null ? null : places.FirstOrDefault(p => p.Id == id);
    IEnumerable<TwitterApiAccount> Followers(TwitterApiAccount a) => Accounts.Where(x => x.Following.Contains(a.Id));
    bool CanSee(TwitterApiAccount author, TwitterApiAccount me) => !author.Protected || author == me || me.Following.Contains(author.Id);
    bool CanSee(Tweet t, TwitterApiAccount me) => CanSee(User(t.UserId), me);

    // The user named by user_id or screen_name; else the caller, or 400 when one is required.
    TwitterApiAccount Who(Call c, bool callerByDefault)
    {
        long? id = c.Long("user_id");
        string name = c.Str("screen_name");
        if (id == null && name == null)
            return callerByDefault ? c.Me : throw Err(400, 38, "screen_name or user_id parameter is missing.");
        return (id != null ? User(id.Value) : ByName(name)) ?? throw NotFound("User not found.", 50);
    }

    Tweet Visible(long id, TwitterApiAccount me)
    {
        var t = Find(id) ?? throw NotFound("No status found with that ID.", 144);
        if (!CanSee(t, me)) throw Err(403, 179, "Sorry, you are not authorized to see this status.");
        return t;
    }

    static double Km(double lat1, double lon1, double lat2, double lon2)
    {
        double r = Math.PI / 180, dl = (lat2 - lat1) * r, dn = (lon2 - lon1) * r;
        double a = Math.Sin(dl / 2) * Math.Sin(dl / 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Sin(dn / 2) * Math.Sin(dn / 2);
        return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
    }

    string Slug(string name, long owner)
    {
        string b = Regex.Replace(name.ToLowerInvariant(), "[^a-z0-9_]+", "-").Trim('-'), slug = b = b.Length > 0 ? b : "list";
        for (int i = 2; lists.Any(l => l.Owner == owner && l.Slug == slug); i++) slug = b + "-" + i;
        return slug;
    }

    // ---- JSON shapes
    internal static Dictionary<string, object> J(params object[] kv)
    {
        var d = new Dictionary<string, object>();
        for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
        return d;
    }

    static string Str(long? n) => n.HasValue ? n.Value.ToString(Inv) : null;

    Dictionary<string, object> UserJson(TwitterApiAccount a, TwitterApiAccount me, bool withStatus)
    {
        // This is only a subset of Twitter's user object: fields such as profile_image_url,
        // location, url, verified and favourites_count are never set.
        var d = J("id", a.Id, "id_str", Str(a.Id), "name", a.Name, "screen_name", a.ScreenName, "description", a.Description,
            "protected", a.Protected, "followers_count", Followers(a).Count(), "friends_count", a.Following.Count,
            "statuses_count", tweets.Count(t => t.UserId == a.Id), "created_at", Date(a.CreatedAt));
        var latest = withStatus && CanSee(a, me) ? tweets.LastOrDefault(t => t.UserId == a.Id) : null;
        if (latest != null) d["status"] = StatusJson(latest, me, withUser: false);
        return d;
    }

    Dictionary<string, object> StatusJson(Tweet t, TwitterApiAccount me, bool trim = false, bool entities = true, bool withUser = true)
    {
        var author = User(t.UserId);
        var reply = t.ReplyTo.HasValue ? Find(t.ReplyTo.Value) : null;
        var replyTo = reply == null ? null : User(reply.UserId);
        var place = FindPlace(t.PlaceId);
        var d = J("created_at", Date(t.CreatedAt), "id", t.Id, "id_str", Str(t.Id), "text", t.Text,
            "in_reply_to_status_id_str", Str(t.ReplyTo), "in_reply_to_screen_name", replyTo == null ? null : replyTo.ScreenName,
            "place", place == null ? null : PlaceJson(place),
            "retweet_count", tweets.Count(r => r.RetweetOf == (t.RetweetOf ?? t.Id)), "favorited", me.Favorites.Contains(t.Id));
        if (withUser) d["user"] = trim ? J("id", author.Id, "id_str", Str(author.Id)) : UserJson(author, me, false);
        if (entities) d["entities"] = Entities(t.Text, t.Media);
        var original = t.RetweetOf.HasValue ? Find(t.RetweetOf.Value) : null;
        if (original != null) d["retweeted_status"] = StatusJson(original, me, trim, entities);
        return d;
    }

    static readonly Regex EntityRx = new Regex(@"https?://[^\s]+|(?<![\w@#])([@#])(\w+)");

    Dictionary<string, object> Entities(string text, List<object> media)
    {
        List<object> mentions = new(), tags = new(), urls = new();
        foreach (Match x in EntityRx.Matches(text))
        {
            var at = new List<object> { x.Index, x.Index + x.Length };
            // URL entities here carry only url. Twitter's also carry indices, expanded_url and
            // display_url.
            if (!x.Groups[1].Success)
                urls.Add(J("url", x.Value));
            else if (x.Groups[1].Value == "#")
                tags.Add(J("text", x.Groups[2].Value, "indices", at));
            else
            {
                var a = ByName(x.Groups[2].Value);
                if (a != null) mentions.Add(J("screen_name", a.ScreenName, "name", a.Name, "id", a.Id, "id_str", Str(a.Id), "indices", at));
            }
        }
        var d = J("hashtags", tags, "urls", urls, "user_mentions", mentions);
        if (media != null) d["media"] = media;
        return d;
    }

    Dictionary<string, object> PlaceJson(Place p) =>
        J("id", p.Id, "url", baseUrl + "geo/id/" + p.Id + ".json", "place_type", p.Type, "name", p.Name, "full_name", p.FullName,
            "country_code", p.CountryCode, "country", p.Country);

    Dictionary<string, object> ListJson(TwList l, TwitterApiAccount me)
    {
        var owner = User(l.Owner);
        return J("id", l.Id, "id_str", Str(l.Id), "name", l.Name, "slug", l.Slug, "full_name", "@" + owner.ScreenName + "/" + l.Slug,
            "mode", l.Mode, "description", l.Description, "member_count", l.Members.Count, "subscriber_count", l.Subscribers.Count,
            "created_at", Date(l.CreatedAt), "user", UserJson(owner, me, false));
    }

    static object SavedJson(Saved s) =>
        J("id", s.Id, "id_str", Str(s.Id), "query", s.Query, "name", s.Query, "created_at", Date(s.CreatedAt));

    Dictionary<string, object> DmJson(Dm m, TwitterApiAccount me, bool entities)
    {
        TwitterApiAccount from = User(m.From), to = User(m.To);
        var d = J("id", m.Id, "id_str", Str(m.Id), "text", m.Text, "created_at", Date(m.CreatedAt),
            "sender_id", from.Id, "sender_screen_name", from.ScreenName, "sender", UserJson(from, me, false),
            "recipient_id", to.Id, "recipient_screen_name", to.ScreenName, "recipient", UserJson(to, me, false));
        if (entities) d["entities"] = Entities(m.Text, null);
        return d;
    }

    // A cursored page: cursor -1 (or 0/none) is the first page; next_cursor 0 means no more.
    Dictionary<string, object> Page<T>(IList<T> all, Call c, int size, string field, Func<T, object> map)
    {
        // Cursors here are plain offsets into the list: a cursor of 20 skips 20 items, whereas
        // Twitter's cursors are opaque values. The count cap of 5000 applies to every cursored
        // call, including the user lists, where Twitter caps count at 200.
        long cursor = c.Long("cursor") ?? -1;
        size = c.Int("count", size, 5000);
        int off = (int)Math.Min(all.Count, cursor == -1 || cursor == 0 ? 0 : Math.Abs(cursor));
        long next = off + size < all.Count ? off + size : 0, prev = off == 0 ? 0 : off - size <= 0 ? -1 : -(off - size);
        return J(field, all.Skip(off).Take(size).Select(map).ToList(), "next_cursor", next, "previous_cursor", prev);
    }

    // Statuses the caller may see, newest first, after since_id / max_id / exclude_replies / include_rts.
    List<Tweet> Filter(IEnumerable<Tweet> source, Call c)
    {
        long? since = c.Long("since_id"), max = c.Long("max_id");
        bool noReplies = c.Bool("exclude_replies", false), rts = c.Bool("include_rts", true);
        return source.Where(t => CanSee(t, c.Me) && (since == null || t.Id > since) && (max == null || t.Id <= max)
            && !(noReplies && t.ReplyTo.HasValue) && (rts || t.RetweetOf == null)).OrderByDescending(t => t.Id).ToList();
    }

    List<object> Timeline(IEnumerable<Tweet> source, Call c, int count = 20)
    {
        bool trim = c.Trim, entities = c.Entities;
        return Filter(source, c).Take(c.Int("count", count, 200)).Select(t => (object)StatusJson(t, c.Me, trim, entities)).ToList();
    }
}
