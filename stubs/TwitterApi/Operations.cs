// A stand-in of the Twitter REST API v1.1 for tests and examples: in memory, on loopback.
// It does not verify OAuth signatures. This file: the 66 operations, each computed from the state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using static TwitterApi.ApiError;

namespace TwitterApi;

internal sealed partial class Api
{
    void Routes()
    {
        // Tweets and timelines
        R("GET", "statuses/show", c => StatusJson(Visible(c.NeedLong("id"), c.Me), c.Me, c.Trim, c.Entities), "/statuses/show/:id");
        R("POST", "statuses/update", c => Send(c, c.Need("status"), null));
        R("POST", "statuses/update_with_media", c => Send(c, c.Str("status") ?? "",
            c.Files.Count > 0 ? c.Files : throw Err(400, 38, "media parameter is missing.")));
        R("POST", "statuses/destroy/:id", c =>
        {
            var t = Visible(c.Arg(0), c.Me);
            var json = t.UserId == c.Me.Id ? StatusJson(t, c.Me, c.Trim) : throw Err(403, 183, "You may not delete another user's status.");
            tweets.RemoveAll(x => x.Id == t.Id || x.RetweetOf == t.Id);
            return json;
        });
        R("GET", "statuses/retweets/:id", c => { var t = Visible(c.Arg(0), c.Me); return Timeline(tweets.Where(r => r.RetweetOf == t.Id), c, 100); });
        R("GET", "statuses/retweets_of_me", c => Timeline(tweets.Where(t => t.UserId == c.Me.Id && t.RetweetOf == null
            && tweets.Any(r => r.RetweetOf == t.Id && r.UserId != c.Me.Id)), c));
        R("GET", "statuses/mentions_timeline", c => Timeline(tweets.Where(t => t.RetweetOf == null && Regex.IsMatch(t.Text,
            @"(?<![\w@#])@" + Regex.Escape(c.Me.ScreenName) + @"(?!\w)", RegexOptions.IgnoreCase)), c));
        R("GET", "statuses/home_timeline", c => Timeline(tweets.Where(t => t.UserId == c.Me.Id || c.Me.Following.Contains(t.UserId)), c));
        R("GET", "statuses/user_timeline", c =>
        {
            var u = Who(c, true);
            return CanSee(u, c.Me) ? Timeline(tweets.Where(t => t.UserId == u.Id), c) : throw Err(403, 179, "Sorry, you are not authorized to see these statuses.");
        });
        R("GET", "statuses/oembed", Oembed);
        R("GET", "search/tweets", Search);

        // Direct messages
        R("GET", "direct_messages", c => Messages(dms.Where(m => m.To == c.Me.Id), c));
        R("GET", "direct_messages/sent", c => Messages(dms.Where(m => m.From == c.Me.Id), c));

        // Friends, followers, friendships, blocks
        R("POST", "friendships/create", c =>
        {
            var u = Who(c, false);
            if (u == c.Me) throw Err(403, 158, "You can't follow yourself.");
            if (u.Blocks.Contains(c.Me.Id)) throw Err(403, 162, "You have been blocked from following this account.");
            if (!c.Me.Following.Contains(u.Id) && !c.Me.Pending.Contains(u.Id)) (u.Protected ? c.Me.Pending : c.Me.Following).Add(u.Id);
            return UserJson(u, c.Me, true);
        });
        R("POST", "friendships/destroy", c => { var u = Who(c, false); c.Me.Following.Remove(u.Id); c.Me.Pending.Remove(u.Id); return UserJson(u, c.Me, true); });
        R("GET", "friends/list", c => Users(Who(c, true).Following.AsEnumerable().Reverse().Select(User).ToList(), c));
        R("GET", "followers/list", c => Users(Followers(Who(c, true)).ToList(), c));
        R("GET", "friends/ids", c => Ids(Who(c, true).Following.AsEnumerable().Reverse().ToList(), c));
        R("GET", "followers/ids", c => Ids(Followers(Who(c, true)).Select(a => a.Id).ToList(), c));
        R("GET", "friendships/incoming", c => Ids(Accounts.Where(a => a.Pending.Contains(c.Me.Id)).Select(a => a.Id).ToList(), c));
        R("GET", "friendships/outgoing", c => Ids(c.Me.Pending.AsEnumerable().Reverse().ToList(), c));
        R("GET", "friendships/show", c =>
        {
            var s = c.Str("source_screen_name") != null ? ByName(c.Str("source_screen_name")) ?? throw NotFound("User not found.", 50) : c.Me;
            var t = ByName(c.Need("target_screen_name")) ?? throw NotFound("User not found.", 50);
            return J("relationship", J(
                "source", J("id", s.Id, "id_str", Str(s.Id), "screen_name", s.ScreenName, "following", s.Following.Contains(t.Id),
                    "followed_by", t.Following.Contains(s.Id)),
                "target", J("id", t.Id, "id_str", Str(t.Id), "screen_name", t.ScreenName, "following", t.Following.Contains(s.Id),
                    "followed_by", s.Following.Contains(t.Id))));
        });
        R("GET", "friendships/lookup", c => Named(c).Select(a =>
        {
            var con = new List<object>();
            if (c.Me.Following.Contains(a.Id)) con.Add("following");
            if (c.Me.Pending.Contains(a.Id)) con.Add("following_requested");
            if (a.Following.Contains(c.Me.Id)) con.Add("followed_by");
            if (c.Me.Blocks.Contains(a.Id)) con.Add("blocking");
            if (con.Count == 0) con.Add("none");
            return (object)J("name", a.Name, "screen_name", a.ScreenName, "id", a.Id, "id_str", Str(a.Id), "connections", con);
        }).ToList());
        R("POST", "blocks/create", c =>
        {
            var u = Who(c, false);
            if (!c.Me.Blocks.Contains(u.Id)) c.Me.Blocks.Add(u.Id);
            c.Me.Following.Remove(u.Id); c.Me.Pending.Remove(u.Id); u.Following.Remove(c.Me.Id); u.Pending.Remove(c.Me.Id);
            return UserJson(u, c.Me, c.WithStatus);
        });
        R("POST", "blocks/destroy", c => { var u = Who(c, false); c.Me.Blocks.Remove(u.Id); return UserJson(u, c.Me, c.WithStatus); });
        R("GET", "blocks/ids", c => Ids(c.Me.Blocks.AsEnumerable().Reverse().ToList(), c));
        R("GET", "blocks/list", c => Users(c.Me.Blocks.AsEnumerable().Reverse().Select(User).ToList(), c));

        // Favorites
        R("POST", "favorites/create", c =>
        {
            var t = Visible(c.NeedLong("id"), c.Me);
            if (c.Me.Favorites.Contains(t.Id)) throw Err(403, 139, "You have already favorited this status.");
            c.Me.Favorites.Add(t.Id);
            return StatusJson(t, c.Me, false, c.Entities);
        });
        R("POST", "favorites/destroy", c =>
        {
            var t = Visible(c.NeedLong("id"), c.Me);
            return c.Me.Favorites.Remove(t.Id) ? StatusJson(t, c.Me, false, c.Entities) : throw NotFound("No status found with that ID.", 144);
        });
        R("GET", "favorites/list", c => Timeline(Who(c, true).Favorites.Select(Find).Where(t => t != null), c));

        // Saved searches
        R("POST", "saved_searches/create", c =>
        {
            saved.Add(new Saved { Id = ++lastSaved, Owner = c.Me.Id, Query = c.Need("query"), CreatedAt = DateTime.UtcNow });
            return SavedJson(saved.Last());
        });
        R("GET", "saved_searches/list", c => saved.Where(s => s.Owner == c.Me.Id).Select(SavedJson).ToList());
        R("GET", "saved_searches/show/:id", c => SavedJson(MySaved(c)));
        R("POST", "saved_searches/destroy/:id", c => { var s = MySaved(c); saved.Remove(s); return SavedJson(s); });

        // Lists
        R("POST", "lists/create", c =>
        {
            string name = c.Need("name"), mode = (c.Str("mode") ?? "public").ToLowerInvariant();
            if (mode != "public" && mode != "private") throw Err(400, 44, "mode parameter is invalid.");
            var l = new TwList { Id = ++lastList, Owner = c.Me.Id, Name = name, Slug = Slug(name, c.Me.Id), Mode = mode,
                Description = c.Str("description") ?? "", CreatedAt = DateTime.UtcNow };
            lists.Add(l);
            return ListJson(l, c.Me);
        });
        R("GET", "lists/show", c => ListJson(ListOf(c), c.Me));
        R("POST", "lists/destroy", c => { var l = OwnList(c); lists.Remove(l); return ListJson(l, c.Me); });
        R("POST", "lists/members/create_all", c => { var l = OwnList(c); l.Members.AddRange(Named(c).Select(a => a.Id).Except(l.Members)); return ListJson(l, c.Me); });
        R("POST", "lists/members/destroy_all", c => { var l = OwnList(c); l.Members.RemoveAll(Named(c).Select(a => a.Id).Contains); return ListJson(l, c.Me); });
        R("GET", "lists/members", c => Users(ListOf(c).Members.Select(User).ToList(), c));
        R("GET", "lists/members/show", c =>
        {
            var u = Who(c, false);
            return ListOf(c).Members.Contains(u.Id) ? UserJson(u, c.Me, c.WithStatus) : throw NotFound("The specified user is not a member of this list.", 109);
        });
        R("POST", "lists/subscribers/create", c => { var l = ListOf(c); if (!l.Subscribers.Contains(c.Me.Id)) l.Subscribers.Add(c.Me.Id); return ListJson(l, c.Me); });
        R("POST", "lists/subscribers/destroy", c => { var l = ListOf(c); l.Subscribers.Remove(c.Me.Id); return ListJson(l, c.Me); });
        R("GET", "lists/subscribers", c => Users(ListOf(c).Subscribers.Select(User).ToList(), c));
        R("GET", "lists/subscriptions", c => { var u = Who(c, true); return Lists(SeenLists(c).Where(l => l.Subscribers.Contains(u.Id)), c); });
        R("GET", "lists/ownerships", c => { var u = Who(c, true); return Lists(SeenLists(c).Where(l => l.Owner == u.Id), c); });
        R("GET", "lists/memberships", c => { var u = Who(c, true); return Lists(SeenLists(c).Where(l => l.Members.Contains(u.Id)), c); });
        R("GET", "lists/list", c =>
        {
            var u = Who(c, true);
            return SeenLists(c).Where(l => l.Owner == u.Id).Concat(SeenLists(c).Where(l => l.Owner != u.Id && l.Subscribers.Contains(u.Id)))
                .Select(l => (object)ListJson(l, c.Me)).ToList();
        });
        R("GET", "lists/statuses", c => { var l = ListOf(c); return Timeline(tweets.Where(t => l.Members.Contains(t.UserId)), c); });

        // Places
        R("GET", "geo/id/:place_id", c => PlaceJson(FindPlace(c.Args[0]) ?? throw NoPage));
        R("GET", "geo/similar_places", SimilarPlaces);
        R("POST", "geo/place", AddPlace);

        // Trends
        R("GET", "trends/available", c => locations.Select(l => l.Raw).ToList());
        R("GET", "trends/closest", c =>
        {
            double lat = c.NeedDbl("lat", 90), lon = c.NeedDbl("long", 180);
            return locations.Where(l => l.Lat.HasValue).OrderBy(l => Km(lat, lon, l.Lat.Value, l.Long.Value)).Take(1).Select(l => l.Raw).ToList();
        });
        R("GET", "trends/place", c =>
        {
            long id = c.NeedLong("id");
            var loc = locations.FirstOrDefault(l => l.Woeid == id) ?? throw NoPage;
            var now = DateTime.UtcNow;
            return new[] { J("trends", Trends(), "as_of", now.ToString("yyyy-MM-ddTHH:mm:ssZ", Inv), "created_at", Date(now),
                "locations", new[] { J("name", loc.Raw["name"], "woeid", loc.Woeid) }) };
        });

        // Users, account, suggestions
        R("GET", "users/show", c => UserJson(Who(c, false), c.Me, true), "/users/show/:id");
        R("GET", "users/profile_banner", c => Who(c, false).Banner is object b ? J("sizes", b) : throw NoPage);
        R("GET", "account/settings", c =>
        {
            var d = J("screen_name", c.Me.ScreenName, "protected", c.Me.Protected);
            foreach (var kv in c.Me.Settings) d[kv.Key] = kv.Value;
            return d;
        });
        R("GET", "users/contributees", c => { var u = Who(c, true); return Accounts.Where(a => a.Contributors.Contains(u.Id)).Select(a => UserItem(a, c)).ToList(); });
        R("GET", "users/contributors", c => Who(c, true).Contributors.Select(User).Select(a => UserItem(a, c)).ToList());
        R("GET", "users/suggestions", c => categories.Select(k => J("name", k.Name, "slug", k.Slug, "size", k.Members.Count)).ToList());
        R("GET", "users/suggestions/:slug", c =>
        {
            var k = Category(c);
            return J("name", k.Name, "slug", k.Slug, "size", k.Members.Count, "users", k.Members.Select(id => UserJson(User(id), c.Me, true)).ToList());
        });
        R("GET", "users/suggestions/:slug/members", c => Category(c).Members.Select(id => UserJson(User(id), c.Me, true)).ToList());

        // Help and limits
        R("GET", "help/languages", c => languages);
        R("GET", "help/tos", c => J("tos", tos));
        R("GET", "application/rate_limit_status", RateLimitStatus);
    }

    // ---- helpers of the operations
    object UserItem(TwitterApiAccount a, Call c) => UserJson(a, c.Me, c.WithStatus);
    object Users(IList<TwitterApiAccount> all, Call c) => Page(all, c, 20, "users", a => UserItem(a, c));
    object Ids(IList<long> all, Call c) => Page(all, c, 5000, "ids", id => id);
    object Lists(IEnumerable<TwList> all, Call c) => Page(all.ToList(), c, 20, "lists", l => ListJson(l, c.Me));
    IEnumerable<TwList> SeenLists(Call c) => lists.Where(l => l.Mode == "public" || l.Owner == c.Me.Id).OrderByDescending(l => l.Id);

    // The accounts of the comma-separated screen_name; 404 when none is known.
    List<TwitterApiAccount> Named(Call c)
    {
        var found = c.Need("screen_name").Split(',').Select(n => ByName(n.Trim())).Where(a => a != null).Distinct().ToList();
        return found.Count > 0 ? found : throw NotFound("No user matches for specified terms.", 17);
    }

    TwList ListOf(Call c)
    {
        long id = c.NeedLong("list_id");
        return SeenLists(c).FirstOrDefault(l => l.Id == id) ?? throw NoPage;
    }

    TwList OwnList(Call c) => ListOf(c) is var l && l.Owner == c.Me.Id ? l : throw Err(403, 112, "You are not the owner of this list.");
    Saved MySaved(Call c) => c.Arg(0) is var id && saved.FirstOrDefault(s => s.Id == id && s.Owner == c.Me.Id) is Saved s ? s : throw NoPage;

    Category Category(Call c) => categories.FirstOrDefault(k => k.Slug == c.Args[0]) ?? throw NoPage;

    object Messages(IEnumerable<Dm> source, Call c)
    {
        long? since = c.Long("since_id"), max = c.Long("max_id");
        bool entities = c.Entities;
        return source.Where(m => (since == null || m.Id > since) && (max == null || m.Id <= max)).OrderByDescending(m => m.Id)
            .Take(c.Int("count", 20, 200)).Select(m => DmJson(m, c.Me, entities)).ToList();
    }

    object Send(Call c, string text, List<Part> files)
    {
        // Length is counted in UTF-16 units, with links at full length. Twitter counts normalized
        // characters and counts each link at a fixed t.co length.
        if (text.Length > 140) throw Err(403, 186, "Status is over 140 characters.");
        long? replyTo = c.Long("in_reply_to_status_id");
        c.Dbl("lat", 90); c.Dbl("long", 180);  // checked only: no answer field shows the coordinates
        string placeId = c.Str("place_id");
        if (placeId != null && FindPlace(placeId) == null) throw NoPage;
        var t = new Tweet
        {
            Id = ++lastStatus, UserId = c.Me.Id, Text = text, CreatedAt = DateTime.UtcNow, Lang = c.Me.Lang, PlaceId = placeId,
            ReplyTo = replyTo.HasValue && Find(replyTo.Value) != null ? replyTo : null
        };
        if (files != null) t.Media = files.Select(f => Media(t, f)).ToList();
        // Repeated identical text is accepted here, whereas Twitter rejects a duplicate status
        // with error 187.
        tweets.Add(t);
        return StatusJson(t, c.Me, c.Trim);
    }

    object Media(Tweet t, Part f)
    {
        long id = ++lastMedia;
        string ext = Path.GetExtension(f.FileName ?? "");
        string code = id.ToString("x"), url = "http://pbs.twimg.com/media/" + code + (ext.Length > 0 ? ext : ".png");
        // This media entity has no sizes or indices, both of which Twitter's media entities
        // include.
        return J("id", id, "id_str", Str(id), "media_url", url, "media_url_https", "https" + url.Substring(4),
            "url", "http://t.co/" + code, "display_url", "pic.twitter.com/" + code,
            "expanded_url", "http://twitter.com/" + User(t.UserId).ScreenName + "/status/" + t.Id + "/photo/1", "type", "photo");
    }

    object Oembed(Call c)
    {
        var t = Visible(c.NeedLong("id"), c.Me);
        var a = User(t.UserId);
        string link = "https://twitter.com/" + a.ScreenName + "/status/" + t.Id, align = (c.Str("align") ?? "none").ToLowerInvariant();
        if (!new[] { "none", "left", "right", "center" }.Contains(align)) throw Err(400, 44, "align parameter is invalid.");
        int width = Math.Max(250, Math.Min(550, c.Int("maxwidth", 550, 550)));
        string html = "<blockquote class=\"twitter-tweet\"" + (align != "none" ? " align=\"" + align + "\"" : "") + "><p>"
            + WebUtility.HtmlEncode(t.Text) + "</p>&mdash; "
            + WebUtility.HtmlEncode(a.Name) + " (@" + a.ScreenName + ") <a href=\"" + link + "\">" + t.CreatedAt.ToString("MMMM d, yyyy", Inv) + "</a></blockquote>"
            + (c.Bool("omit_script", false) ? "" : "\n<script async src=\"//platform.twitter.com/widgets.js\" charset=\"utf-8\"></script>");
        return J("url", link, "provider_name", "Twitter", "author_name", a.Name, "author_url", "https://twitter.com/" + a.ScreenName,
            "version", "1.0", "type", "rich", "html", html, "width", width);
    }

    object Search(Call c)
    {
        // Every stored status is searched, whatever its age, and q is read only as words that must
        // all appear. Twitter's search covers only recent statuses and understands operators such
        // as OR, from: and quoted phrases, and result_type, none of which is handled here.
        string q = c.Need("q"), lang = c.Str("lang"), until = c.Str("until");
        DateTime end = DateTime.MaxValue;
        if (until != null && !DateTime.TryParseExact(until, "yyyy-MM-dd", Inv,
            DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out end))
            throw Err(400, 44, "until parameter is invalid.");
        var words = q.ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        var found = Filter(tweets.Where(t => (lang == null || string.Equals(t.Lang, lang, StringComparison.OrdinalIgnoreCase))
            && t.CreatedAt < end && Matches(t, words)), c);
        int count = c.Int("count", 15, 100);
        var page = found.Take(count).ToList();
        string eq = Uri.EscapeDataString(q);
        long maxId = page.Count > 0 ? page[0].Id : c.Long("max_id") ?? 0, sinceId = c.Long("since_id") ?? 0;
        var meta = J("max_id", maxId, "max_id_str", Str(maxId), "query", eq, "refresh_url", "?since_id=" + maxId + "&q=" + eq,
            "count", count, "since_id", sinceId, "since_id_str", Str(sinceId));
        if (found.Count > page.Count)
            meta["next_results"] = "?max_id=" + (page[page.Count - 1].Id - 1) + "&q=" + eq + "&count=" + count;
        return J("statuses", page.Select(t => StatusJson(t, c.Me, false, c.Entities)).ToList(), "search_metadata", meta);
    }

    // Every word of the query is a word of the text (case-insensitive; "wf4" also finds "#wf4").
    bool Matches(Tweet t, string[] words)
    {
        var tokens = new HashSet<string>(Regex.Matches(t.Text.ToLowerInvariant(), @"[@#]?\w+").Cast<Match>()
            .SelectMany(m => new[] { m.Value, m.Value.TrimStart('@', '#') }));
        return words.All(tokens.Contains);
    }

    static readonly HashSet<string> StopWords = new(("the and for with this that from you are was were have has had not but all our out its his her they them "
        + "what when who will just into about your some can now how one two any get got").Split(' '));

    // Words (3 letters or more) and hashtags found in at least two stored statuses (retweets not counted), most frequent first.
    List<object> Trends()
    {
        // Trends are counted from the stored statuses, not from Twitter's trend data. Each entry
        // lacks the tweet_volume and promoted_content fields of Twitter's answer.
        var counts = new Dictionary<string, int>();
        var shown = new Dictionary<string, string>();
        foreach (var t in tweets.Where(t => t.RetweetOf == null))
        {
            string text = Regex.Replace(t.Text, @"https?://\S+", " ");
            foreach (var w in Regex.Matches(text, @"(?<![\w@#])#?\w+").Cast<Match>().Select(m => m.Value)
                .Where(w => w.TrimStart('#').Length >= 3 && w.Any(char.IsLetter) && !StopWords.Contains(w.ToLowerInvariant()))
                .GroupBy(w => w.ToLowerInvariant()))
            {
                int n;
                counts[w.Key] = counts.TryGetValue(w.Key, out n) ? n + 1 : 1;
                if (!shown.ContainsKey(w.Key)) shown[w.Key] = w.First();
            }
        }
        return counts.Where(kv => kv.Value >= 2).OrderByDescending(kv => kv.Value).ThenBy(kv => kv.Key, StringComparer.Ordinal).Take(10)
            .Select(kv =>
            {
                string name = shown[kv.Key], query = Uri.EscapeDataString(name);
                return (object)J("name", name, "query", query, "url", "http://twitter.com/search?q=" + query);
            }).ToList();
    }

    object SimilarPlaces(Call c)
    {
        double lat = c.NeedDbl("lat", 90), lon = c.NeedDbl("long", 180);
        string name = c.Need("name"), within = c.Str("contained_within");
        if (within != null && FindPlace(within) == null) throw NoPage;
        var found = places.Where(p => (p.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf(p.Name, StringComparison.OrdinalIgnoreCase) >= 0)
            && (within == null || p.Parent == within) && Km(lat, lon, p.Lat, p.Long) <= 100)
            .OrderBy(p => Km(lat, lon, p.Lat, p.Long)).Select(p => (object)PlaceJson(p)).ToList();
        string token = Guid.NewGuid().ToString("N");
        geoTokens[token] = new GeoQuery { Name = name, Within = within, Lat = lat, Long = lon };
        return J("result", J("places", found, "token", token));
    }

    object AddPlace(Call c)
    {
        string name = c.Need("name"), within = c.Need("contained_within"), token = c.Need("token");
        double lat = c.NeedDbl("lat", 90), lon = c.NeedDbl("long", 180);
        GeoQuery q;
        if (!geoTokens.TryGetValue(token, out q) || !string.Equals(q.Name, name, StringComparison.OrdinalIgnoreCase)
            || (q.Within != null && q.Within != within) || Km(lat, lon, q.Lat, q.Long) > 1)
            throw Err(400, 44, "token parameter is invalid: get one from geo/similar_places with the same name and place.");
        var parent = FindPlace(within) ?? throw NoPage;
        var p = new Place
        {
            Id = Guid.NewGuid().ToString("N").Substring(0, 16), Name = name, FullName = name + ", " + parent.Name, Type = "poi",
            Country = parent.Country, CountryCode = parent.CountryCode, Lat = lat, Long = lon, Parent = within
        };
        places.Add(p);
        return PlaceJson(p);
    }
}
