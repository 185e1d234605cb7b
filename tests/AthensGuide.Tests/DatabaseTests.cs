/*
 * Checks the app core's database jobs through Database (hotel distance filtering, entertainment
 * subcategory filtering and deleting cleared user content), each on its own copy of the bundled
 * database so the tests don't share stored rows.
 */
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
        public void HotelFiltersKeepOnlyHotelsWithinTheDistanceFromTheCentre()
        {
            // The using block disposes the database copy when the test ends.
            using (var db = AppSession.OpenBundledDatabase())
            {
                // Hotel 1 keeps the helper's default coordinates; hotel 3 is moved to another
                // point so that only one of the two hotels should pass.
                var far = Hotel("en", 3);
                far.Latitude = "37.9420";
                far.Longitude = "23.6465";
                db.UpsertHotels(new[] { Hotel("en", 1), far });
                // Of the saved hotel filters, only the 2000 is non-empty or non-zero, so it alone
                // should decide which hotels are kept.
                db.SaveHotelFilters("", 2000, new List<int>(), new List<int>(), 0, 0, 0, false, false, false, false);

                var hotels = db.GetHotelsFiltered("en", Constants.CityCenterLongitude, Constants.CityCenterLatitude);

                Assert.Equal(new[] { 1 }, hotels.Select(h => h.HotelId));
            }
        }

        [Fact]
        public void EntertainmentCompaniesKeepOnlyTheSavedSubcategoriesOfTheirCategory()
        {
            using (var db = AppSession.OpenBundledDatabase())
            {
                // The category's base id, 15, matches the BaseCategoryId the Company helper sets,
                // and its subcategories, 151 and 152, are the two companies' own.
                var music = new GeneralCategory(Constants.PointType.Company, false, 15, new List<int> { 151, 152 });
                db.UpsertCompanies(new[] { Company(913, 151), Company(915, 152) });
                // Only 151 is saved, so company 915 (subcategory 152) should be dropped.
                db.SaveEntertainmentFilters(0, new List<int>(), new List<int> { 151 }, new List<int>(), new List<int>());

                var companies = db.GetEntertainmentCompaniesFilteredForCategory("en", music, null, null);

                Assert.Equal(new[] { 913 }, companies.Select(c => c.CompanyId));
            }
        }

        [Fact]
        public void ClearedUserContentIsDeleted()
        {
            using (var db = AppSession.OpenBundledDatabase())
            {
                var trips = new List<Trip> { new Trip { Id = 7, UserId = "u-1" }, new Trip { Id = 8, UserId = "u-1" } };
                trips.ForEach(t => Assert.True(db.UpsertTrip(t)));
                // Only the first trip, id 7, is passed and the other kinds are null, so trip 8
                // should remain.
                Assert.True(db.ClearUserData(trips.Take(1).ToList(), null, null, null, null, null, null, null));
                Assert.Equal(new[] { 8 }, db.GetUserTrips("u-1").Select(t => t.Id));
            }
        }

        /// <summary>
        /// The entity Id is built from the language and the company id, and the base category is
        /// fixed at 15 to match the test's category.
        /// </summary>
        private static Company Company(int companyId, int subCategoryId)
        {
            return new Company
            {
                Id = Constants.GetEntityIdFormat("en", companyId),
                CompanyId = companyId,
                LanguageCode = "en",
                BaseCategoryId = 15,
                SubCategoryId = subCategoryId
            };
        }

        /// <summary>
        /// The default coordinates are where a hotel should count as near the centre; callers
        /// override them to place a hotel elsewhere.
        /// </summary>
        private static Hotel Hotel(string languageCode, int hotelId)
        {
            return new Hotel
            {
                Id = Constants.GetEntityIdFormat(languageCode, hotelId),
                HotelId = hotelId,
                LanguageCode = languageCode,
                Title = "Hotel " + hotelId,
                Latitude = "37.9760",
                Longitude = "23.7350"
            };
        }
    }
}
