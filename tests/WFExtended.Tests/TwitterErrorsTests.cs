/*
 * Tests how the Twitter activities and their exception observer turn failures into typed
 * exceptions. Calls are made against the local Twitter host: with unknown keys, and with a rate
 * limit of one call per three seconds, both with and without automatic retry. The HTTP-status
 * mapping is checked with a small HttpListener that answers each request with the status code
 * named in its path. Further tests cover the validation rule that an activity must sit inside
 * TwitterProxy, and check OAuth percent-encoding and signing against fixed expected values.
 */
using System;
using System.Activities.Validation;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;
using System.Threading;
using WFExtended.Twitter;
using WFExtended.Twitter.Activities;
using WFExtended.Twitter.Security;
using Xunit;

namespace WFExtended.Tests
{
    public class TwitterErrorsTests
    {
        [Fact]
        public void UnknownKeysAreForbidden()
        {
            using (var twitter = new TwitterWorkflow())
            {
                // No seeded account has these keys, so the host answers 401, as the assertion on
                // the inner response shows, and that surfaces as ForbiddenException.
                var forbidden = Assert.Throws<ForbiddenException>(() => twitter.Run("NoSuchKey", "NoSuchSecret", "0-NoSuchToken", "NoSuchTokenSecret",
                    new TwitterExtension(), new GetLanguages()));
                // Resource carries the request path, /1.1/ prefix included, not the full URL.
                Assert.Equal("/1.1/help/languages.json", forbidden.Resource);
                var answer = (HttpWebResponse)Assert.IsType<WebException>(forbidden.InnerException).Response;
                Assert.Equal(HttpStatusCode.Unauthorized, answer.StatusCode);
            }
        }

        [Fact]
        public void RateLimitFailsWithoutAutoRetryAndWaitsWithIt()
        {
            // One call per three-second window, so a second call made within the window is over
            // the limit.
            using (var twitter = new TwitterWorkflow(rateLimit: 1, rateWindowSeconds: 3))
            {
                var noRetry = new TwitterExtension { EnableRateLimitAutoRetry = false };
                // The first GetLanguages uses up the single allowed call, and the second one fails
                // at once because retry is off.
                var limited = Assert.Throws<RateLimitException>(() => twitter.Run("alice_dev", noRetry, new GetLanguages(), new GetLanguages()));
                Assert.Equal("/1.1/help/languages.json", limited.Resource);

                // The 3.5 s delay is longer than the 3 s window, so a retried call lands in a
                // fresh window. The first call of this run may itself still be limited by the
                // earlier run, and the retry covers that case too.
                var retry = new TwitterExtension { EnableRateLimitAutoRetry = true, RateLimitAutoRetryDelay = TimeSpan.FromSeconds(3.5) };
                var languages = new Box<List<Language>>();
                var clock = Stopwatch.StartNew();
                twitter.Run("alice_dev", retry, new GetLanguages(), new GetLanguages { Result = TwitterWorkflow.Into(languages) });
                // At least 3.5 s shows that a limited call waited one full retry delay before it
                // succeeded.
                Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(3.5), "the call waited " + clock.Elapsed);
                Assert.Equal(5, languages.Value.Count);
            }
        }

        /// <summary>
        /// The WebException of a request to a listener that answers the status code of its path.
        /// </summary>
        private static WebException Answer(string baseAddress, int code)
        {
            try
            {
                WebRequest.Create(baseAddress + code).GetResponse().Close();
            }
            catch (WebException failure)
            {
                return failure;
            }
            throw new InvalidOperationException("no failure for " + code);
        }

        [Fact]
        public void ObserverMapsHttpStatusCodesToTypedExceptions()
        {
            string address = string.Format("http://127.0.0.1:{0}/", CalculatorHost.FreePort());
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(address);
                listener.Start();
                var serve = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var context = listener.GetContext();
                            context.Response.StatusCode = int.Parse(context.Request.Url.Segments[1]);
                            context.Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }) { IsBackground = true };
                serve.Start();

                var observer = new TwitterExceptionObserver();
                var notFound = Assert.Throws<NotFoundException>(() => observer.OnError(Answer(address, 404)));
                Assert.Equal("/404", notFound.Resource);
                // A 400 maps to NotFoundException as well, not only a 404.
                Assert.Throws<NotFoundException>(() => observer.OnError(Answer(address, 400)));
                // The WebException is found as the inner exception of a WCF
                // EndpointNotFoundException.
                Assert.Throws<NotFoundException>(() => observer.OnError(new EndpointNotFoundException("wrapped", Answer(address, 404))));
                Assert.Throws<ForbiddenException>(() => observer.OnError(Answer(address, 401)));
                Assert.Throws<ForbiddenException>(() => observer.OnError(Answer(address, 403)));
                var limited = Assert.Throws<RateLimitException>(() => observer.OnError(Answer(address, 429)));
                // The original WebException stays reachable as the inner exception.
                Assert.IsType<WebException>(limited.InnerException);
                // Codes 402 and 500, and failures that are not web failures, are not mapped:
                // OnError returns without throwing.
                observer.OnError(Answer(address, 402));
                observer.OnError(Answer(address, 500));
                observer.OnError(new TimeoutException("not a web failure"));
                listener.Stop();
            }
        }

        [Fact]
        public void ActivityOutsideTwitterProxyIsReported()
        {
            var outside = ActivityValidationServices.Validate(new GetLanguages()).Errors;
            // Outside TwitterProxy, validation reports an error on the Proxy property, and the
            // message names the generic invoker type.
            Assert.Contains(outside, e => e.PropertyName == "Proxy" && e.Message == "TwitterOperationInvoker`1 must be inside activity of Type TwitterProxy");

            var inside = ActivityValidationServices.Validate(new TwitterProxy
            {
                ConsumerKey = "key", ConsumerSecret = "secret", AccessToken = "token", AccessTokenSecret = "token secret",
                Body = new GetLanguages()
            }).Errors;
            // Once all four credentials are set and the activity is the proxy's body, there are no
            // validation errors.
            Assert.Empty(inside);
        }

        [Fact]
        public void SignatureMatchesTwittersPublishedExample()
        {
            const string status = "Hello Ladies + Gentlemen, a signed OAuth request!";
            var parameters = new Dictionary<string, string>
            {
                { "status", status },
                { "include_entities", "true" },
                { "oauth_version", "1.0" },
                { "oauth_token", "379629081-TrCcUDmFiGpMDrEGElAFRpVFFO2IwXVlP3tqZFKd" },
                { "oauth_timestamp", "1318622958" },
                { "oauth_signature_method", "HMAC-SHA1" },
                { "oauth_nonce", "kYjzVBB8Y0ZFabxSWbWovY3uYSQ2pTgmZeNu2VS4cg" },
                { "oauth_consumer_key", "xvz1evFS4wEEPTGEFPHBog" }
            };
            // Percent-encoding escapes anything outside the RFC 3986 unreserved set: a space
            // becomes %20, "+" becomes %2B, "," becomes %2C and "!" becomes %21.
            Assert.Equal("Hello%20Ladies%20%2B%20Gentlemen%2C%20a%20signed%20OAuth%20request%21", OAuthMessageInspector.PercentEncode(status));
            // The expected value is the Base64 form of a 20-byte HMAC-SHA1 digest, so it is 28
            // characters long and ends in "=".
            Assert.Equal("hCtSmYh+iHYCEqBWrE7C7hYmtUk=", OAuthMessageInspector.GetSignature("POST", "https://api.twitter.com/1.1/statuses/update.json",
                parameters, "kAcSOqF21Fu85e7zjz7ZN2U4ZRhfV3WpwPAoE3Z7kBw", "LswwdoUaIvS8ltyTt5jkRh4J50vUPVVHtR2YPi5kE"));
        }
    }
}
