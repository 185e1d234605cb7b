using System.Collections.Generic;
using System.Linq;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// The core's jobs through Database on a copy of the bundled database.
    /// </summary>
    public class DatabaseTests
    {
        [Fact]
        public void UserIsSavedAndReadBack()
        {
            using (var db = BundledDatabase.Open())
            {
                Assert.True(db.AddUser("u-1", "secret", "Maria", "Pappa", "maria@example.org"));
                var user = db.GetAppUser("u-1");
                Assert.Equal("maria@example.org", user.Username);
                Assert.Equal("secret", user.Password);
                Assert.False(db.AddUser("u-1", "other", "M", "P", "m@example.org"));
            }
        }

        [Fact]
        public void SettingIsUpsertedAndReadPerLanguage()
        {
            using (var db = BundledDatabase.Open())
            {
                Assert.Equal(string.Empty, db.GetAppDataLastUpdate("en"));
                Assert.True(db.UpsertAppDataLastUpdate("en", "20261201120000"));
                Assert.True(db.UpsertAppDataLastUpdate("en", "20261213120000"));
                Assert.Equal("20261213120000", db.GetAppDataLastUpdate("en"));
                Assert.Equal(string.Empty, db.GetAppDataLastUpdate("el"));
            }
        }

        [Fact]
        public void LanguagesAreBundledAndOneIsSelected()
        {
            using (var db = BundledDatabase.Open())
            {
                Assert.Equal(new[] { "en", "el" }, db.GetLanguages().Select(l => l.LanguageCode));
                Assert.True(db.SetLanguageSelected((int)Constants.LanguageIds.English));
                Assert.True(db.SetLanguageSelected((int)Constants.LanguageIds.Greek));
                Assert.Equal("el", db.GetLanguageSelected().LanguageCode);
                Assert.Single(db.GetLanguages(), l => l.IsSelected > 0);
            }
        }

        [Fact]
        public void ContentIsUpsertedAndListedByLanguage()
        {
            using (var db = BundledDatabase.Open())
            {
                Assert.True(db.UpsertHotels(new[] { Hotel("en", 1, 3, 5), Hotel("el", 1, 3, 5), Hotel("en", 2, 4, 5) }));
                Assert.Equal(new[] { 1, 2 }, db.GetHotels("en").Select(h => h.HotelId).OrderBy(i => i));
                Assert.Single(db.GetHotels("el"));
            }
        }

        [Fact]
        public void HotelFiltersKeepStarsAreasAndDistance()
        {
            using (var db = BundledDatabase.Open())
            {
                var far = Hotel("en", 3, 3, 5);
                far.Latitude = "37.9420";
                far.Longitude = "23.6465";
                db.UpsertHotels(new[] { Hotel("en", 1, 3, 5), Hotel("en", 2, 4, 5), Hotel("en", 4, 3, 7), far });
                db.SaveHotelFilters("", 2000, new List<int> { 5 }, new List<int> { 3 }, 0, 0, 0, false, false, false, false);

                var hotels = db.GetHotelsFiltered("en", Constants.CityCenterLongitude, Constants.CityCenterLatitude);

                Assert.Equal(new[] { 1 }, hotels.Select(h => h.HotelId));
            }
        }

        [Fact]
        public void UsefulInfoSubCategoriesComeFromTheBundledRows()
        {
            using (var db = BundledDatabase.Open())
            {
                var category = Constants.UsefulInfoCategories[1];
                var names = db.GetSubCategories("en", category).Select(c => c.SubCategoryId).OrderBy(i => i);
                Assert.Equal(category.SubCategories.OrderBy(i => i), names);
                Assert.NotEmpty(db.GetFoodFunCategories("el", Constants.UsefulInfoCategories[0]));
            }
        }

        [Fact]
        public void ClearedUserContentIsDeleted()
        {
            using (var db = BundledDatabase.Open())
            {
                var trips = new List<Trip> { new Trip { Id = 7, UserId = "u-1" }, new Trip { Id = 8, UserId = "u-1" } };
                trips.ForEach(t => Assert.True(db.UpsertTrip(t)));
                Assert.True(db.ClearUserData(trips.Take(1).ToList(), null, null, null, null, null, null, null));
                Assert.Equal(new[] { 8 }, db.GetUserTrips("u-1").Select(t => t.Id));
            }
        }

        private static Hotel Hotel(string languageCode, int hotelId, int stars, int mainAreaId)
        {
            return new Hotel
            {
                Id = Constants.GetEntityIdFormat(languageCode, hotelId),
                HotelId = hotelId,
                LanguageCode = languageCode,
                Title = "Hotel " + hotelId,
                Stars = stars,
                MainAreaId = mainAreaId,
                Latitude = "37.9760",
                Longitude = "23.7350"
            };
        }
    }
}
