/*
 * These tests cover timeline and direct-message reads with their Count and SinceID filters. Each
 * test first posts tweets or changes follows under one account, then reads timelines as another.
 * Results come back newest first. Count keeps the first N items, and SinceID drops the given ID
 * and anything older.
 */
using System.Collections.Generic;
using System.Linq;
using WFExtended.Twitter;
using WFExtended.Twitter.Activities;
using Xunit;

namespace WFExtended.Tests
{
    public class TwitterTimelineTests
    {
        /// <summary>
        /// Turns a captured status list into its ID strings, in order, so whole timelines can be
        /// compared as sequences.
        /// </summary>
        private static List<string> Ids(Box<List<Status>> box)
        {
            return box.Value.Select(s => s.IDString).ToList();
        }

        [Fact]
        public void HomeTimelineHoldsTweetsOfANewFriendAndCountAndSinceIDNarrowIt()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var sent = new Box<Status>();
                var before = new Box<List<Status>>();
                var home = new Box<List<Status>>();
                var newest = new Box<List<Status>>();
                var since = new Box<List<Status>>();
                // bob_builds posts before dave_news follows him. Reading the home timeline before
                // and after AddFriendships then shows that the tweet appears only once the follow
                // exists.
                twitter.Run("bob_builds", new SendTweet { Text = "Shipping the new designer today", Result = TwitterWorkflow.Into(sent) });
                twitter.Run("dave_news",
                    new GetHomeTweets { Result = TwitterWorkflow.Into(before) },
                    new AddFriendships { Username = "bob_builds" },
                    new GetHomeTweets { Result = TwitterWorkflow.Into(home) },
                    new GetHomeTweets { Count = 2, Result = TwitterWorkflow.Into(newest) },
                    new GetHomeTweets { SinceID = "400000000000000001", Result = TwitterWorkflow.Into(since) });

                Assert.DoesNotContain(sent.Value.IDString, Ids(before));
                // The new tweet is first, followed by three pre-existing ones ordered by
                // descending ID.
                Assert.Equal(new[] { sent.Value.IDString, "400000000000000004", "400000000000000002", "400000000000000001" }, Ids(home));
                Assert.Equal(Ids(home).Take(2), Ids(newest));
                // SinceID excludes the oldest of the four statuses (400000000000000001) and keeps
                // the three newer ones, which is why the result equals the first three of the home
                // timeline.
                Assert.Equal(Ids(home).Take(3), Ids(since));
            }
        }

        [Fact]
        public void UserTimelineMentionsAndRetweetsOfMe()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var mention = new Box<Status>();
                var bobs = new Box<List<Status>>();
                var latest = new Box<List<Status>>();
                var mentions = new Box<List<Status>>();
                var retweeted = new Box<List<Status>>();
                // The tweet mentions @alice_dev, so it appears in alice_dev's mentions as well as
                // at the top of bob_builds's timeline.
                twitter.Run("bob_builds", new SendTweet { Text = "Reviewing the designer with @alice_dev", Result = TwitterWorkflow.Into(mention) });
                twitter.Run("alice_dev",
                    new GetRecentTweets { Username = "bob_builds", Result = TwitterWorkflow.Into(bobs) },
                    new GetRecentTweets { Username = "bob_builds", Count = 1, Result = TwitterWorkflow.Into(latest) },
                    new GetRecentMentions { Result = TwitterWorkflow.Into(mentions) },
                    new GetRetweetsOfMe { Result = TwitterWorkflow.Into(retweeted) });

                Assert.Equal(new[] { mention.Value.IDString, "400000000000000002" }, Ids(bobs));
                Assert.All(bobs.Value, s => Assert.Equal("bob_builds", s.User.ScreenName));
                Assert.Equal(new[] { mention.Value.IDString }, Ids(latest));
                Assert.Equal(new[] { mention.Value.IDString }, Ids(mentions));
                // Only 400000000000000001 has been retweeted among alice_dev's tweets, and its
                // RetweetCount of 1 matches the single retweet by dave_news.
                var mine = Assert.Single(retweeted.Value);
                Assert.Equal("400000000000000001", mine.IDString);
                Assert.Equal(1, mine.RetweetCount);
            }
        }

        [Fact]
        public void DirectMessagesReceivedAndSentWithCount()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var received = new Box<List<DirectMessage>>();
                var lastReceived = new Box<List<DirectMessage>>();
                var sent = new Box<List<DirectMessage>>();
                var lastSent = new Box<List<DirectMessage>>();
                twitter.Run("alice_dev",
                    new GetDirectMessages { Result = TwitterWorkflow.Into(received) },
                    new GetDirectMessages { Count = 1, Result = TwitterWorkflow.Into(lastReceived) },
                    new GetDirectMessagesSent { Result = TwitterWorkflow.Into(sent) },
                    new GetDirectMessagesSent { Count = 1, Result = TwitterWorkflow.Into(lastSent) });

                // Received messages are newest first, so Count = 1 keeps dave_news's message, the
                // one whose text is asserted below.
                Assert.Equal(new[] { "dave_news", "bob_builds" }, received.Value.Select(m => m.SenderScreenName));
                Assert.All(received.Value, m => Assert.Equal("alice_dev", m.Recipient.ScreenName));
                Assert.Equal("Can you review my list @alice_dev?", Assert.Single(lastReceived.Value).Text);
                Assert.Equal(new[] { "carol_private", "bob_builds" }, sent.Value.Select(m => m.RecipientScreenName));
                // The same Count rule applies to sent messages: only the most recent one is kept,
                // and it is checked by its numeric ID.
                Assert.Equal(500000000000000004, Assert.Single(lastSent.Value).ID);
            }
        }
    }
}
