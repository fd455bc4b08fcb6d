/*
 * These tests cover follows, follow requests to protected accounts, user profile data, suggested
 * users and blocks. Each test runs activities under a named account and checks the results
 * captured through Box. The assertions rely on the follow graph the workflow starts with:
 * alice_dev already follows bob_builds, dave_news already follows alice_dev, and carol_private
 * follows alice_dev but not the reverse. Within a single Run, the later reads see the effect of
 * the earlier writes.
 */
using System.Collections.Generic;
using System.Linq;
using WFExtended.Twitter;
using WFExtended.Twitter.Activities;
using Xunit;

namespace WFExtended.Tests
{
    public class TwitterPeopleTests
    {
        /// <summary>
        /// User IDs compared with the IDs lists, which return numeric IDs instead of screen names.
        /// </summary>
        private const long Alice = 3000000001, Bob = 3000000002, Carol = 3000000003, Dave = 3000000004;

        [Fact]
        public void FollowingShowsInFriendsFollowersAndFriendshipsUntilDeleted()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var followed = new Box<User>();
                var friends = new Box<UserList>();
                var friendsIds = new Box<IdsList>();
                var followers = new Box<UserList>();
                var followersIds = new Box<IdsList>();
                var link = new Box<RelationshipResult>();
                var lookup = new Box<List<WFExtended.Twitter.FriendshipsLookup>>();
                var unfollowed = new Box<User>();
                var friendsAfter = new Box<IdsList>();
                var linkAfter = new Box<RelationshipResult>();
                // One Run both follows and unfollows dave_news. The reads between the two steps
                // see the new friendship, and the reads after DeleteFriendships see it removed.
                // Moving any read changes what it returns.
                twitter.Run("alice_dev",
                    new AddFriendships { Username = "dave_news", Result = TwitterWorkflow.Into(followed) },
                    new GetFriends { Result = TwitterWorkflow.Into(friends) },
                    new GetFriendsIds { Username = "alice_dev", Result = TwitterWorkflow.Into(friendsIds) },
                    new GetFollowers { Username = "dave_news", Result = TwitterWorkflow.Into(followers) },
                    new GetFollowersIds { Username = "dave_news", Result = TwitterWorkflow.Into(followersIds) },
                    new GetFriendships { SourceUsername = "alice_dev", TargetUsername = "dave_news", Result = TwitterWorkflow.Into(link) },
                    new WFExtended.Twitter.Activities.FriendshipsLookup { Usernames = "dave_news,carol_private", Result = TwitterWorkflow.Into(lookup) },
                    new DeleteFriendships { Username = "dave_news", Result = TwitterWorkflow.Into(unfollowed) },
                    new GetFriendsIds { Username = "alice_dev", Result = TwitterWorkflow.Into(friendsAfter) },
                    new GetFriendships { SourceUsername = "alice_dev", TargetUsername = "dave_news", Result = TwitterWorkflow.Into(linkAfter) });

                Assert.Equal("dave_news", followed.Value.ScreenName);
                // A count of 1 means alice_dev is dave_news's only follower once the follow is in
                // place.
                Assert.Equal(1, followed.Value.FollowersCount);
                // The newest friend comes first, and NextCursor 0 shows that the whole list fits
                // in a single page.
                Assert.Equal(new[] { "dave_news", "bob_builds" }, friends.Value.Users.Select(u => u.ScreenName));
                Assert.Equal(0, friends.Value.NextCursor);
                Assert.Equal(new[] { Dave, Bob }, friendsIds.Value.Ids);
                Assert.Equal("alice_dev", Assert.Single(followers.Value.Users).ScreenName);
                Assert.Equal(new[] { Alice }, followersIds.Value.Ids);
                Assert.True(link.Value.Relationship.Source.Following);
                // FollowedBy is already true because dave_news followed alice_dev before the test
                // began.
                Assert.True(link.Value.Relationship.Source.FollowedBy);
                Assert.Equal("dave_news", link.Value.Relationship.Target.ScreenName);
                Assert.Equal(new[] { "following", "followed_by" }, lookup.Value.Single(l => l.ScreenName == "dave_news").Connections);
                // carol_private follows alice_dev, but alice_dev does not follow her, so only
                // "followed_by" is reported.
                Assert.Equal(new[] { "followed_by" }, lookup.Value.Single(l => l.ScreenName == "carol_private").Connections);
                Assert.Equal(0, unfollowed.Value.FollowersCount);
                Assert.Equal(new[] { Bob }, friendsAfter.Value.Ids);
                Assert.False(linkAfter.Value.Relationship.Source.Following);
                // Unfollowing changes only alice_dev's side of the relationship. dave_news still
                // follows her.
                Assert.True(linkAfter.Value.Relationship.Source.FollowedBy);
            }
        }

        [Fact]
        public void FollowingAProtectedAccountWaitsAsARequest()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var requested = new Box<User>();
                var outgoing = new Box<IdsList>();
                var lookup = new Box<List<WFExtended.Twitter.FriendshipsLookup>>();
                var incoming = new Box<IdsList>();
                twitter.Run("alice_dev",
                    new AddFriendships { Username = "carol_private", Result = TwitterWorkflow.Into(requested) },
                    new GetFriendshipsOutgoing { Result = TwitterWorkflow.Into(outgoing) },
                    new WFExtended.Twitter.Activities.FriendshipsLookup { Usernames = "carol_private", Result = TwitterWorkflow.Into(lookup) });
                twitter.Run("carol_private", new GetFriendshipsIncoming { Result = TwitterWorkflow.Into(incoming) });

                Assert.True(requested.Value.Protected);
                // Because carol_private is protected, the follow stays a pending request. It shows
                // up as "following_requested" in the lookup, not as "following".
                Assert.Equal(1, requested.Value.FollowersCount);
                Assert.Equal(new[] { Carol }, outgoing.Value.Ids);
                Assert.Equal(new[] { "following_requested", "followed_by" }, Assert.Single(lookup.Value).Connections);
                // carol_private sees the incoming requests in the order Alice and then Dave, so a
                // request from Dave was already pending when the test started.
                Assert.Equal(new[] { Alice, Dave }, incoming.Value.Ids);
            }
        }

        [Fact]
        public void UserBannerSettingsAndContributors()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var carol = new Box<User>();
                var bob = new Box<User>();
                var banner = new Box<UserPhoto>();
                var settings = new Box<UserSettings>();
                var contributees = new Box<List<User>>();
                var contributors = new Box<List<User>>();
                twitter.Run("alice_dev",
                    new GetUser { Username = "carol_private", Result = TwitterWorkflow.Into(carol) },
                    new GetUser { Username = "bob_builds", Result = TwitterWorkflow.Into(bob) },
                    new GetUserBanner { Username = "alice_dev", Result = TwitterWorkflow.Into(banner) },
                    new GetUserSettings { Result = TwitterWorkflow.Into(settings) },
                    new GetContributees { Username = "alice_dev", Result = TwitterWorkflow.Into(contributees) },
                    new GetContributors { Username = "dave_news", Result = TwitterWorkflow.Into(contributors) });

                Assert.Equal("Carol Dupont", carol.Value.Name);
                Assert.True(carol.Value.Protected);
                // Status is null for the protected carol_private, while bob_builds's profile
                // includes his latest status.
                Assert.Null(carol.Value.Status);
                Assert.Equal("400000000000000002", bob.Value.Status.IDString);
                Assert.Equal(520, banner.Value.Sizes.Web.Width);
                Assert.Equal(320, banner.Value.Sizes.MobileRetina.Height);
                Assert.Equal("alice_dev", settings.Value.ScreenName);
                Assert.True(settings.Value.GeoEnabled);
                Assert.Equal(2487956, Assert.Single(settings.Value.TrendLocations).WOEID);
                Assert.Equal(new[] { "dave_news" }, contributees.Value.Select(u => u.ScreenName));
                Assert.Equal(new[] { "alice_dev", "bob_builds" }, contributors.Value.Select(u => u.ScreenName));
                // carol_private has no banner, so asking for it raises NotFoundException instead
                // of returning an empty photo.
                Assert.Throws<NotFoundException>(() => twitter.Run("alice_dev", new GetUserBanner { Username = "carol_private" }));
            }
        }

        [Fact]
        public void SuggestedCategoriesAndTheirUsers()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var categories = new Box<List<SuggestedUserCategory>>();
                var technology = new Box<SuggestedUserList>();
                var news = new Box<List<UserWithStatus>>();
                twitter.Run("alice_dev",
                    new GetSuggestedUserCategories { Result = TwitterWorkflow.Into(categories) },
                    new GetSuggestedUserList { Slug = "technology", Result = TwitterWorkflow.Into(technology) },
                    new GetSuggestedUserListWithStatus { Slug = "news", Result = TwitterWorkflow.Into(news) });

                // The categories come back in a fixed order, and Size for the first category,
                // "technology", matches the two users listed under it.
                Assert.Equal(new[] { "technology", "news" }, categories.Value.Select(c => c.Slug));
                Assert.Equal(2, categories.Value[0].Size);
                Assert.Equal("Technology", technology.Value.Name);
                Assert.Equal(new[] { "alice_dev", "bob_builds" }, technology.Value.Users.Select(u => u.ScreenName));
                // The "news" category has only one user, and each entry includes that user's
                // latest status.
                var dave = Assert.Single(news.Value);
                Assert.Equal("dave_news", dave.ScreenName);
                Assert.Equal("400000000000000004", dave.Status.IDString);
            }
        }

        [Fact]
        public void BlockedUserIsListedUntilRemoved()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var blocked = new Box<User>();
                var ids = new Box<IdsList>();
                var list = new Box<UserList>();
                var unblocked = new Box<User>();
                var idsAfter = new Box<IdsList>();
                twitter.Run("alice_dev",
                    new AddUserBlock { Username = "dave_news", Result = TwitterWorkflow.Into(blocked) },
                    new GetUsersBlockIds { Result = TwitterWorkflow.Into(ids) },
                    new GetUsersBlockList { Result = TwitterWorkflow.Into(list) },
                    new RemoveUserBlock { Username = "dave_news", Result = TwitterWorkflow.Into(unblocked) },
                    new GetUsersBlockIds { Result = TwitterWorkflow.Into(idsAfter) });

                Assert.Equal("dave_news", blocked.Value.ScreenName);
                Assert.Equal(new[] { Dave }, ids.Value.Ids);
                Assert.Equal("dave_news", Assert.Single(list.Value.Users).ScreenName);
                Assert.Equal(Dave, unblocked.Value.ID);
                // Once RemoveUserBlock has run in the same Run, the ID list is empty rather than
                // missing.
                Assert.Empty(idsAfter.Value.Ids);
            }
        }
    }
}
