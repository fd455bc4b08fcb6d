/*
 * Command-line sample that runs a TwitterProxy workflow posting one status with SendTweet, then
 * reading five home timeline entries with GetHomeTweets, and printing the sent status and each
 * entry's author and text. The first five arguments give the base address and the key and token
 * values, and an optional sixth sets the text.
 */
using System;
using System.Activities;
using System.Activities.Statements;
using System.Collections.Generic;
using System.Linq;
using WFExtended.Twitter;
using WFExtended.Twitter.Activities;

namespace WFExtended.Twitter.Example
{
    /// <summary>
    /// Sends a tweet and reads the home timeline in one workflow, then prints them.
    /// Arguments: base address, consumer key, consumer secret, access token, access token secret
    /// and, optionally, the text of the tweet.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With fewer than the five required arguments, it prints usage to standard error and
            // exits with code 2, while a completed run returns 0.
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: WFExtended.Twitter.Example.exe baseAddress consumerKey consumerSecret accessToken accessTokenSecret [text]");
                return 2;
            }

            var sent = new Variable<Status>("sent");
            var timeline = new Variable<List<Status>>("timeline");
            // Without a sixth argument, the text ends with the current UTC time as HH:mm:ss, so
            // runs a second or more apart send different text. The print step reads sent and
            // timeline only after both activities have set them.
            var workflow = new TwitterProxy
            {
                BaseAddress = args[0],
                ConsumerKey = args[1],
                ConsumerSecret = args[2],
                AccessToken = args[3],
                AccessTokenSecret = args[4],
                Body = new Sequence
                {
                    Variables = { sent, timeline },
                    Activities =
                    {
                        new SendTweet { Text = args.Length > 5 ? args[5] : "Hello from a workflow at " + DateTime.UtcNow.ToString("HH:mm:ss"), Result = sent },
                        new GetHomeTweets { Count = 5, Result = timeline },
                        new InvokeMethod
                        {
                            TargetType = typeof(Console),
                            MethodName = "WriteLine",
                            Parameters =
                            {
                                new InArgument<string>(ctx => string.Format("Sent {0}: {1}{2}Home timeline:{2}{3}", sent.Get(ctx).IDString, sent.Get(ctx).Text, Environment.NewLine,
                                    string.Join(Environment.NewLine, timeline.Get(ctx).Select(s => string.Format("  @{0}: {1}", s.User.ScreenName, s.Text)))))
                            }
                        }
                    }
                }
            };
            var invoker = new WorkflowInvoker(workflow);
            // The extension is added before Invoke so the activities can obtain it at run time. It
            // is set with EnableRateLimitAutoRetry and a 15-second RateLimitAutoRetryDelay.
            invoker.Extensions.Add(new TwitterExtension() { EnableRateLimitAutoRetry = true, RateLimitAutoRetryDelay = TimeSpan.FromSeconds(15) });
            // Invoke runs the workflow to completion on this thread and rethrows any unhandled
            // fault, so the return of 0 is reached only when the workflow completes.
            invoker.Invoke();
            return 0;
        }
    }
}
