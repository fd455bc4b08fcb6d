using System.Collections.Generic;
using WFExtended.Twitter;
using WFExtended.Twitter.Activities;
using Xunit;

namespace WFExtended.Tests
{
    public class TwitterTweetsTests
    {
        [Fact]
        public void SendTweetIsStoredAndReadBack()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var sent = new Box<Status>();
                var read = new Box<Status>();
                twitter.Run("alice_dev", new SendTweet { Text = "hello from a workflow", Result = TwitterWorkflow.Into(sent) });
                twitter.Run("bob_builds", new GetTweet { ID = sent.Value.IDString, Result = TwitterWorkflow.Into(read) });
                Assert.Equal("hello from a workflow", read.Value.Text);
                Assert.Equal("alice_dev", read.Value.User.ScreenName);
            }
        }
    }
}
