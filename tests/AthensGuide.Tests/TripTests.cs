/*
 * Drives a logged-in user's trips screens and checks them against the data held by the server
 * fixture. The AtFirstTripDay helper logs in, checks that two trips are listed and opens the first
 * trip. Each test then goes on from that first trip's plan. The note test also counts the server's
 * requests for a path and reads the server's stored trips while holding their Sync lock.
 */
using System.Linq;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// A logged-in user's trips, as the replacement server holds them.
    /// </summary>
    [Collection("device")]
    public class TripTests
    {
        /// <summary>
        /// The server fixture is given to the class through the constructor, so the tests can count
        /// its requests and read its store.
        /// </summary>
        private readonly ServerFixture _server;

        public TripTests(ServerFixture server)
        {
            _server = server;
        }

        // The demo user, logged in, at the first day of the first trip's plan.
        private static AppSession AtFirstTripDay()
        {
            var app = AppSession.LoggedIn();
            app.Run("tap menu_button", "tap nav_drawer_trips");
            Assert.StartsWith("== TripsActivity", app.Screen);
            Assert.Equal(2, app.Titles("trip_item_title").Length);
            app.Run("item my_trips_list_view 0");
            return app;
        }

        [Fact]
        public void ATripShowsItsDaysAndItsFlight()
        {
            var app = AtFirstTripDay();
            Assert.StartsWith("== TripsDailyActivity", app.Screen);
            Assert.Equal(new[] { "Day 1", "Day 2", "Day 3" }, app.Titles("daily_trip_day"));

            app.Run("tap frameFlightInfo");
            Assert.StartsWith("== DialogGetToAthens", app.Screen);
            Assert.Contains("direction_flight_number TextView \"XA123\"", app.Screen);
            // The server's flight lands at 14:00.
            Assert.EndsWith(" 14:00", app.Titles("direction_flight_arrival_time")[0]);
        }

        [Fact]
        public void APlanItemOpensItsDetailsOnceAfterTheDayChanges()
        {
            var app = AtFirstTripDay();
            // Going to the next day and back shows the first day again before its plan items are
            // opened.
            app.Run("item tripsDaily_list 0", "tap navigation_next", "tap navigation_previous");
            var plans = app.Titles("triplist_plans_title");
            Assert.Equal("Olive Tree Hotel", plans[0]);

            foreach (var (index, screen) in new[] { (0, "HotelDetailsActivity"), (1, "CompanyDetailsActivity"), (2, "ActivityDetailsActivity") })
            {
                app.Run("item trip_day_plan_list_view " + index);
                Assert.StartsWith("== " + screen, app.Screen);
                Assert.Contains("textInfoDetailsTitle TextView \"" + plans[index] + "\"", app.Screen);
                // Run returns the screen after its commands, so this checks that one back returns
                // to the day details and that no second details screen was stacked on it.
                Assert.StartsWith("== TripDayDetailsActivity", app.Run("back"));
            }
        }

        [Fact]
        public void ATripDaysNoteIsStoredByTheServer()
        {
            var app = AtFirstTripDay();
            // The day is shown again after the next one, and its note is still sent once.
            app.Run("item tripsDaily_list 0", "tap navigation_next", "tap navigation_previous");
            // The request count is taken before typing, so only the call the typing sends is
            // counted.
            var sent = _server.Requests("/UpdateTripDayComments");
            app.Run("type trip_day_note_text_view Museum first, then lunch.");
            Assert.Equal(sent + 1, _server.Requests("/UpdateTripDayComments"));

            // The store is read under its Sync lock.
            lock (_server.Store.Sync)
                Assert.Contains(_server.Store.Trips.SelectMany(t => t.TripDays), d => d.Notes == "Museum first, then lunch.");
            // Reopening the day shows that the note is still there after leaving the screen.
            app.Run("back", "item tripsDaily_list 0");
            Assert.Contains("trip_day_note_text_view EditText \"Museum first, then lunch.\"", app.Screen);
        }
    }
}
