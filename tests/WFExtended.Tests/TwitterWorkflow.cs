using System;
using System.Activities;
using System.Activities.Statements;
using System.Linq;
using TwitterApi;
using WFExtended.Twitter;
using WFExtended.Twitter.Activities;

namespace WFExtended.Tests
{
    /// <summary>
    /// Runs Twitter activities as their users do: inside a TwitterProxy signed with a seed
    /// account's keys, against the stand-in on 127.0.0.1, with a TwitterExtension added.
    /// </summary>
    public sealed class TwitterWorkflow : IDisposable
    {
        /// <summary>
        /// Characters that an address reserves, put into texts that must arrive whole.
        /// </summary>
        public const string ReservedCharacters = "#tag & more + C++ 100%";

        public TwitterWorkflow(int rateLimit = 180, int rateWindowSeconds = 900)
        {
            Server = new TwitterApiServer(0, rateLimit, rateWindowSeconds);
        }

        public TwitterApiServer Server { get; private set; }

        public TwitterApiAccount Account(string screenName)
        {
            return Server.Accounts.Single(a => a.ScreenName == screenName);
        }

        /// <summary>
        /// Runs the activities in order as the account with that screen name.
        /// </summary>
        public void Run(string screenName, params Activity[] activities)
        {
            Run(screenName, new TwitterExtension(), activities);
        }

        public void Run(string screenName, TwitterExtension extension, params Activity[] activities)
        {
            var account = Account(screenName);
            Run(account.ConsumerKey, account.ConsumerSecret, account.AccessToken, account.AccessTokenSecret, extension, activities);
        }

        public void Run(string consumerKey, string consumerSecret, string accessToken, string accessTokenSecret, TwitterExtension extension, params Activity[] activities)
        {
            var body = new Sequence();
            foreach (var activity in activities)
                body.Activities.Add(activity);
            var invoker = new WorkflowInvoker(new TwitterProxy
            {
                ConsumerKey = consumerKey,
                ConsumerSecret = consumerSecret,
                AccessToken = accessToken,
                AccessTokenSecret = accessTokenSecret,
                BaseAddress = Server.BaseAddress.ToString(),
                Body = body
            });
            invoker.Extensions.Add(extension);
            invoker.Invoke();
        }

        /// <summary>
        /// An out argument that writes into the box, read after the run.
        /// </summary>
        public static OutArgument<T> Into<T>(Box<T> box)
        {
            return new OutArgument<T>(ctx => box.Value);
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}
