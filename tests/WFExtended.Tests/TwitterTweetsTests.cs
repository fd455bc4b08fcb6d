/*
 * These tests cover posting, replying, reading, embedding, deleting, retweets, search and
 * favorites. The reply and media tests take IDs and paths from earlier results within the same
 * test, so the steps must stay in order. Writes such as deleting a tweet or removing a favorite
 * are visible to later reads on the same workflow. Missing items are reported with
 * NotFoundException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WFExtended.Twitter;
using WFExtended.Twitter.Activities;
using Xunit;

namespace WFExtended.Tests
{
    public class TwitterTweetsTests
    {
        [Fact]
        public void SendTweetAndReplyAreStoredReadBackAndEmbedded()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var sent = new Box<Status>();
                var reply = new Box<Status>();
                var read = new Box<Status>();
                var embed = new Box<StatusoEmbed>();
                // The text includes the reserved characters, so the assertions check that it
                // survives posting and reading back unchanged.
                const string text = "hello from a workflow " + TwitterWorkflow.ReservedCharacters;
                twitter.Run("alice_dev", new SendTweet { Text = text, Result = TwitterWorkflow.Into(sent) });
                twitter.Run("bob_builds",
                    new SendTweet { Text = "hello back", InReplyToStatusID = sent.Value.IDString, Result = TwitterWorkflow.Into(reply) },
                    new GetTweet { ID = sent.Value.IDString, Result = TwitterWorkflow.Into(read) },
                    new GetTweetoEmbed { ID = sent.Value.IDString, Result = TwitterWorkflow.Into(embed) });

                Assert.Equal(text, sent.Value.Text);
                Assert.Equal("alice_dev", sent.Value.User.ScreenName);
                // The reply takes its in-reply-to ID and screen name from alice_dev's tweet, while
                // its author is bob_builds, the account the Run is for.
                Assert.Equal(sent.Value.IDString, reply.Value.InReplyToStatusIDString);
                Assert.Equal("alice_dev", reply.Value.InReplyToScreenName);
                Assert.Equal("bob_builds", reply.Value.User.ScreenName);
                Assert.Equal(sent.Value.ID, read.Value.ID);
                Assert.Equal(text, read.Value.Text);
                Assert.Contains("hello from a workflow", embed.Value.Html);
                Assert.Equal("Alice Martin", embed.Value.AuthorName);
            }
        }

        [Fact]
        public void SendTweetWithMediaUploadsAFileAndRefusesAPathThatIsNoUri()
        {
            // A uniquely named temp file keeps separate test runs from colliding, and the finally
            // block deletes it even if an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(path, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3, 4 });
            try
            {
                using (var twitter = new TwitterWorkflow())
                {
                    var sent = new Box<Status>();
                    twitter.Run("alice_dev", new SendTweetWithMedia
                    {
                        Text = "a picture from a workflow",
                        MediaPath = new Uri(path).AbsoluteUri,
                        MediaName = "diagram.png",
                        Result = TwitterWorkflow.Into(sent)
                    });
                    Assert.Equal("a picture from a workflow", sent.Value.Text);
                    var media = Assert.Single(sent.Value.Entities.Media);
                    Assert.Equal("photo", media.Type);
                    Assert.EndsWith(".png", media.MediaUrl);

                    // A bare file name is not a URI, and it is rejected with NotFoundException.
                    Assert.Throws<NotFoundException>(() => twitter.Run("alice_dev", new SendTweetWithMedia
                    {
                        Text = "no picture",
                        MediaPath = "diagram.png"
                    }));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void DeletedTweetIsNotFoundAnyMore()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var deleted = new Box<Status>();
                // DeleteTweet returns the removed status with its text. A later GetTweet for the
                // same ID raises NotFoundException.
                twitter.Run("alice_dev", new DeleteTweet { ID = "400000000000000001", Result = TwitterWorkflow.Into(deleted) });
                Assert.Equal("400000000000000001", deleted.Value.IDString);
                Assert.StartsWith("Hello from the workflow designer", deleted.Value.Text);
                Assert.Throws<NotFoundException>(() => twitter.Run("alice_dev", new GetTweet { ID = "400000000000000001" }));
            }
        }

        [Fact]
        public void GetRetweetsListsTheRetweetsOfAStatus()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var retweets = new Box<List<Status>>();
                var none = new Box<List<Status>>();
                twitter.Run("bob_builds",
                    new GetRetweets { ID = "400000000000000001", Result = TwitterWorkflow.Into(retweets) },
                    new GetRetweets { ID = "400000000000000002", Result = TwitterWorkflow.Into(none) });
                // The only retweet of 400000000000000001 is by dave_news, and it links back to the
                // original through RetweetedStatus. A status with no retweets yields an empty
                // list, not null.
                var retweet = Assert.Single(retweets.Value);
                Assert.Equal("dave_news", retweet.User.ScreenName);
                Assert.Equal("400000000000000001", retweet.RetweetedStatus.IDString);
                Assert.Empty(none.Value);
            }
        }

        [Fact]
        public void SearchTweetsFindsMatchingTweetsBeforeUntil()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var found = new Box<SearchTweetsResult>();
                var before = new Box<SearchTweetsResult>();
                twitter.Run("alice_dev",
                    new SearchTweets { Query = "#wf4", Result = TwitterWorkflow.Into(found) },
                    new SearchTweets { Query = "#wf4", Until = new DateTime(2013, 9, 1), Result = TwitterWorkflow.Into(before) });
                var ids = found.Value.Statuses.Select(s => s.IDString).ToList();
                Assert.Contains("400000000000000001", ids);
                Assert.Contains("400000000000000002", ids);
                // 400000000000000003 is left out because its text does not contain "wf4", and
                // every status that is returned does.
                Assert.DoesNotContain("400000000000000003", ids);
                Assert.All(found.Value.Statuses, s => Assert.Contains("wf4", s.Text));
                Assert.Empty(before.Value.Statuses);
            }
        }

        [Fact]
        public void FavoriteIsListedUntilDeleted()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var added = new Box<Status>();
                var mine = new Box<List<Status>>();
                var bobs = new Box<List<Status>>();
                var deleted = new Box<Status>();
                var after = new Box<List<Status>>();
                twitter.Run("alice_dev",
                    new AddFavorite { ID = "400000000000000002", Result = TwitterWorkflow.Into(added) },
                    new GetFavorites { Result = TwitterWorkflow.Into(mine) },
                    new GetFavorites { Username = "bob_builds", Result = TwitterWorkflow.Into(bobs) },
                    new DeleteFavorite { ID = "400000000000000002", Result = TwitterWorkflow.Into(deleted) },
                    new GetFavorites { Result = TwitterWorkflow.Into(after) });
                Assert.True(added.Value.Favorited);
                Assert.Equal("400000000000000002", Assert.Single(mine.Value).IDString);
                // When a username is given, GetFavorites reads that account's favorites instead of
                // the running account's. bob_builds already has a favorite.
                Assert.Equal("400000000000000001", Assert.Single(bobs.Value).IDString);
                Assert.False(deleted.Value.Favorited);
                // Removing the only favorite leaves alice_dev with an empty list.
                Assert.Empty(after.Value);
            }
        }
    }
}
