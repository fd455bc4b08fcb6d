/*
 * These xUnit tests cover Twitter list activities against a TwitterWorkflow created inside each
 * test. Each call to Run names an account and passes a sequence of activities. The assertions rely
 * on those activities running in the order given. An activity's Result is bound with
 * TwitterWorkflow.Into, so its value can be read from the matching Box after Run returns. The
 * first test covers one list from creation through membership changes to deletion. The second
 * covers subscribing to and unsubscribing from the pre-existing WfPeople list, and checks that a
 * subscriber is not treated as a member.
 */
using System.Collections.Generic;
using System.Linq;
using WFExtended.Twitter;
using WFExtended.Twitter.Activities;
using Xunit;

namespace WFExtended.Tests
{
    public class TwitterListsTests
    {
        private const long WfPeople = 600000001;

        /// <summary>
        /// Keeps the order of the users, so Assert.Equal against an array checks both which screen
        /// names are present and their sequence.
        /// </summary>
        private static string[] Names(IEnumerable<User> users)
        {
            return users.Select(u => u.ScreenName).ToArray();
        }

        [Fact]
        public void OwnerCreatesFillsReadsEmptiesAndDeletesList()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var created = new Box<List>();
                // The full name asserted below is "@" plus the owner plus a slug built from the
                // name: "Builders " becomes the lowercase, hyphenated "builders-" and the reserved
                // characters are replaced by words and hyphens. The description, by contrast, is
                // read back unchanged.
                twitter.Run("alice_dev", new CreateList { Name = "Builders " + TwitterWorkflow.ReservedCharacters, Description = "They ship " + TwitterWorkflow.ReservedCharacters, Result = TwitterWorkflow.Into(created) });
                long id = created.Value.ID;
                Assert.Equal("@alice_dev/builders-tag-more-c-100", created.Value.FullName);
                Assert.Equal("public", created.Value.Mode);

                var shown = new Box<List>();
                var members = new Box<UserList>();
                var member = new Box<User>();
                var tweets = new Box<List<Status>>();
                var owned = new Box<Lists>();
                // AddMembersToList runs first, so every read in the same Run already sees both
                // members.
                twitter.Run("alice_dev",
                    new AddMembersToList { ListID = id, UserNames = "bob_builds,dave_news" },
                    new GetList { ListID = id, Result = TwitterWorkflow.Into(shown) },
                    new GetMembersList { ListID = id, Result = TwitterWorkflow.Into(members) },
                    new GetMemberList { ListID = id, UserName = "dave_news", Result = TwitterWorkflow.Into(member) },
                    new GetTweetsFromList { ListID = id, Result = TwitterWorkflow.Into(tweets) },
                    new GetListsOwned { Username = "alice_dev", Result = TwitterWorkflow.Into(owned) });
                Assert.Equal(2, shown.Value.MemberCount);
                Assert.Equal("They ship " + TwitterWorkflow.ReservedCharacters, shown.Value.Description);
                Assert.Equal(new[] { "bob_builds", "dave_news" }, Names(members.Value.Users));
                Assert.Equal("dave_news", member.Value.ScreenName);
                // The list timeline holds tweets only from the list's members, dave_news first and
                // then bob_builds.
                Assert.Equal(new[] { "dave_news", "bob_builds" }, Names(tweets.Value.Select(s => s.User)));
                // The new list is returned before the pre-existing WfPeople list in both the owned
                // and the membership results.
                Assert.Equal(new[] { id, WfPeople }, owned.Value.Items.Select(l => l.ID));

                var memberships = new Box<Lists>();
                twitter.Run("bob_builds", new GetMembershipsLists { Username = "bob_builds", Result = TwitterWorkflow.Into(memberships) });
                Assert.Equal(new[] { id, WfPeople }, memberships.Value.Items.Select(l => l.ID));

                var left = new Box<UserList>();
                var deleted = new Box<List>();
                twitter.Run("alice_dev",
                    new RemoveMembersFromList { ListID = id, UserNames = "dave_news" },
                    new GetMembersList { ListID = id, Result = TwitterWorkflow.Into(left) },
                    new DeleteList { ListID = id, Result = TwitterWorkflow.Into(deleted) });
                Assert.Equal(new[] { "bob_builds" }, Names(left.Value.Users));
                Assert.Equal("Builders " + TwitterWorkflow.ReservedCharacters, deleted.Value.Name);
                // Once DeleteList has run, reading the same ID raises NotFoundException rather
                // than returning an empty list.
                Assert.Throws<NotFoundException>(() => twitter.Run("alice_dev", new GetList { ListID = id }));
            }
        }

        [Fact]
        public void SubscriberJoinsAndLeavesListAndNonMemberIsNotFound()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var subscribed = new Box<List>();
                var subscribers = new Box<UserList>();
                var subscriptions = new Box<Lists>();
                var userLists = new Box<List<List>>();
                twitter.Run("carol_private",
                    new ListSubscribes { ListID = WfPeople, Result = TwitterWorkflow.Into(subscribed) },
                    new GetSubscribersList { ListID = WfPeople, Result = TwitterWorkflow.Into(subscribers) },
                    new GetListsSubscriptions { Username = "carol_private", Result = TwitterWorkflow.Into(subscriptions) },
                    new GetUserLists { Username = "carol_private", Result = TwitterWorkflow.Into(userLists) });
                // The count is 2 because bob_builds was already a subscriber before carol_private
                // joined.
                Assert.Equal(2, subscribed.Value.SubscriberCount);
                Assert.Equal(new[] { "bob_builds", "carol_private" }, Names(subscribers.Value.Users));
                Assert.Equal("@alice_dev/wf-people", Assert.Single(subscriptions.Value.Items).FullName);
                // GetUserLists for carol_private returns the list she subscribed to, even though
                // she owns no lists.
                Assert.Equal(WfPeople, Assert.Single(userLists.Value).ID);

                var after = new Box<UserList>();
                twitter.Run("carol_private",
                    new ListUnSubscribes { ListID = WfPeople },
                    new GetSubscribersList { ListID = WfPeople, Result = TwitterWorkflow.Into(after) });
                Assert.Equal(new[] { "bob_builds" }, Names(after.Value.Users));

                // carol_private has only subscribed and then left, so she was never a member. The
                // member lookup therefore fails, and the exception's Resource names the REST path
                // that was called.
                var missing = Assert.Throws<NotFoundException>(() => twitter.Run("alice_dev",
                    new GetMemberList { ListID = WfPeople, UserName = "carol_private" }));
                Assert.Equal("/1.1/lists/members/show.json", missing.Resource);
            }
        }
    }
}
