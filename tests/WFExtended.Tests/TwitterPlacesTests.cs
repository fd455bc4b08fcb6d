/*
 * These tests cover saved searches, geo places, trend locations and help endpoints, each against
 * its own TwitterWorkflow. Saved searches belong to an account: they are read and deleted by ID
 * and are not visible to other accounts. A new place is added with a token returned from a
 * similar-places query, and other accounts can then read it. The help test uses a small rate limit
 * so it can check how each call lowers the remaining count.
 */
using System.Collections.Generic;
using System.Linq;
using WFExtended.Twitter;
using WFExtended.Twitter.Activities;
using Xunit;

namespace WFExtended.Tests
{
    public class TwitterPlacesTests
    {
        /// <summary>
        /// IDs of places that already exist. They are used to look for similar places and to read
        /// the existing city back.
        /// </summary>
        private const string Paris = "09f6a7707f18e0b1";
        private const string France = "f3bfc7dcc928977f";

        [Fact]
        public void SavedSearchIsAddedListedReadAndDeleted()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var added = new Box<SavedSearch>();
                var listed = new Box<List<SavedSearch>>();
                twitter.Run("alice_dev",
                    new AddSavedSearch { Query = TwitterWorkflow.ReservedCharacters, Result = TwitterWorkflow.Into(added) },
                    new GetSavedSearchesList { Result = TwitterWorkflow.Into(listed) });
                // The search that already existed, "#wf4", is listed before the one just added,
                // and the query is stored with its reserved characters unchanged.
                Assert.Equal(new[] { "#wf4", TwitterWorkflow.ReservedCharacters }, listed.Value.Select(s => s.Query));

                var read = new Box<SavedSearch>();
                var deleted = new Box<SavedSearch>();
                var left = new Box<List<SavedSearch>>();
                twitter.Run("alice_dev",
                    new GetSavedSearch { ID = added.Value.IDString, Result = TwitterWorkflow.Into(read) },
                    new DeleteSavedSearch { ID = added.Value.IDString, Result = TwitterWorkflow.Into(deleted) },
                    new GetSavedSearchesList { Result = TwitterWorkflow.Into(left) });
                Assert.Equal(TwitterWorkflow.ReservedCharacters, read.Value.Query);
                Assert.Equal(added.Value.ID, deleted.Value.ID);
                // After the delete, only the pre-existing search 700000001 remains.
                Assert.Equal(700000001, Assert.Single(left.Value).ID);

                // Another account's saved search is not found.
                Assert.Throws<NotFoundException>(() => twitter.Run("bob_builds", new GetSavedSearch { ID = "700000001" }));
            }
        }

        [Fact]
        public void SimilarPlacesTokenAddsPlaceThatIsReadBack()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var similar = new Box<GeoSearchResult>();
                twitter.Run("alice_dev", new GetSimilarPlaces
                {
                    Latitude = "48.8606", Longitude = "2.3376", Name = "Paris Louvre", ContainedWithin = France,
                    Result = TwitterWorkflow.Into(similar)
                });
                Assert.Equal(Paris, Assert.Single(similar.Value.Result.Places).ID);
                // The token from this query is passed to AddGeoPlace below, so the two steps must
                // run in this order.
                Assert.False(string.IsNullOrEmpty(similar.Value.Result.Token));

                var added = new Box<Place>();
                twitter.Run("alice_dev", new AddGeoPlace
                {
                    Name = "Paris Louvre", ContainedWithin = France, Token = similar.Value.Result.Token,
                    Latitude = "48.8606", Longitude = "2.3376", StreetAddress = "Rue de Rivoli", Result = TwitterWorkflow.Into(added)
                });
                // The new place's full name joins its own name with the country it is contained
                // in, and the place is typed "poi".
                Assert.Equal("Paris Louvre, France", added.Value.FullName);
                Assert.Equal("poi", added.Value.PlaceType);

                var read = new Box<Place>();
                var city = new Box<Place>();
                twitter.Run("bob_builds",
                    new GetPlace { PlaceID = added.Value.ID, Result = TwitterWorkflow.Into(read) },
                    new GetPlace { PlaceID = Paris, Result = TwitterWorkflow.Into(city) });
                Assert.Equal("Paris Louvre", read.Value.Name);
                // Another account, bob_builds, can read the new place, and its country code comes
                // from the containing place.
                Assert.Equal("FR", read.Value.CountryCode);
                Assert.Equal("Paris, France", city.Value.FullName);
            }
        }

        [Fact]
        public void TrendLocationsAvailableClosestAndTrendsOfPlace()
        {
            using (var twitter = new TwitterWorkflow())
            {
                var available = new Box<List<TrendLocation>>();
                var closest = new Box<List<TrendLocation>>();
                var trends = new Box<List<TrendsResult>>();
                // Both tweets use "#lanternfish", so it appears as a trend in the result. The
                // second tweet also carries reserved characters in its text.
                twitter.Run("alice_dev",
                    new SendTweet { Text = "Quokka bulletin #lanternfish" },
                    new SendTweet { Text = "#lanternfish & C++ 100% sighted" },
                    new GetTrendLocations { Result = TwitterWorkflow.Into(available) },
                    new GetTrendLocations { Latitude = "51.5", Longitude = "-0.1", Result = TwitterWorkflow.Into(closest) },
                    new GetTrendsList { WOEID = 44418, Result = TwitterWorkflow.Into(trends) });
                // Without coordinates, every available location is returned in this order. With
                // coordinates, only the closest one is returned.
                Assert.Equal(new[] { 1, 23424977, 2487956, 44418, 615702 }, available.Value.Select(l => l.WOEID));
                Assert.Equal("London", Assert.Single(closest.Value).Name);
                var result = Assert.Single(trends.Value);
                // The trends for the requested place list "#wf4" ahead of the newly tweeted
                // "#lanternfish".
                Assert.Equal(new[] { "#wf4", "#lanternfish" }, result.Trends.Select(t => t.Name));
                Assert.Equal(44418, Assert.Single(result.Locations).WOEID);
            }
        }

        [Fact]
        public void HelpGivesLanguagesTermsAndFallingRateLimit()
        {
            // Each resource starts with 15 calls, and each call to a resource lowers its own
            // Remaining count.
            using (var twitter = new TwitterWorkflow(rateLimit: 15))
            {
                var before = new Box<RateLimitStatus>();
                var languages = new Box<List<Language>>();
                var terms = new Box<TermsOfService>();
                var after = new Box<RateLimitStatus>();
                twitter.Run("alice_dev",
                    new GetRateLimit { Result = TwitterWorkflow.Into(before) },
                    new GetLanguages { Result = TwitterWorkflow.Into(languages) },
                    new GetLanguages(),
                    new GetTermsOfService { Result = TwitterWorkflow.Into(terms) },
                    new GetRateLimit { Result = TwitterWorkflow.Into(after) });
                Assert.Contains(languages.Value, l => l.Code == "fr" && l.Name == "French");
                Assert.StartsWith("Terms of Service", terms.Value.Content);

                // The rate-limit context reports the access token of the account the activities
                // ran under.
                Assert.Equal(twitter.Account("alice_dev").AccessToken, after.Value.RateLimitContext.AccessToken);
                Assert.Equal(15, before.Value.Resources.HelpResources.Languages.Remaining);
                // Worked through: Languages was called twice (15 - 2 = 13) and Tos once (15 - 1 =
                // 14). The rate-limit endpoint was also called twice, and its second reading
                // already counts itself, giving 13.
                Assert.Equal(13, after.Value.Resources.HelpResources.Languages.Remaining);
                Assert.Equal(14, after.Value.Resources.HelpResources.Tos.Remaining);
                Assert.Equal(13, after.Value.Resources.ApplicationResources.RateLimitStatus.Remaining);
            }
        }
    }
}
