/*
 * Tests content jobs by driving AppSession and then inspecting the app's database, files under its
 * data directory, or the screen dump. Some tests first change the server: they edit the
 * ServerFixture's Store under its Sync lock or write reviews through the app's web service class.
 * They then start a new session on the same data directory, so the app starts again on the stored
 * files against the changed server. These server changes persist for the collection, which is why
 * other tests meet the update offer and skip it.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// The content jobs: sync, user content, ratings, weather, language, offline map, deleting.
    /// </summary>
    [Collection("device")]
    public class ContentTests
    {
        /// <summary>
        /// The shared fixture; used here to edit the server's places directly.
        /// </summary>
        private readonly ServerFixture _server;

        public ContentTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheOfferedUpdateBringsTheServersChangeAndDeletion()
        {
            // The content is downloaded before the server changes, so the restart below has
            // something to update.
            var before = AppSession.AtMainMenu();
            // All three store changes happen while holding the store's Sync object, so they count
            // as one step for any code that locks on it.
            lock (_server.Store.Sync)
            {
                var hotel = _server.Store.FindPlace("hotel", 2004);
                hotel.Name["en"] = "Hotel Lycabettus View";
                _server.Store.TouchPlace(hotel);
                _server.Store.DeletePlace(_server.Store.FindPlace("activity", 804));
            }

            // A new session on the same directory loads the app in a fresh context, as a new
            // process would, against the changed server.
            var app = AppSession.Start(before.DataDirectory);
            app.Run("tap textviewsecSkipButton");
            // The server's content now differs from the download, so skipping the walkthrough
            // leads to the update offer.
            Assert.StartsWith("== DialogUpdatedContent", app.Screen);
            // sign_in_button accepts the offer; skip_button, which SkipUpdateOffer uses, would
            // decline it.
            app.Run("tap sign_in_button");

            using (var db = app.OpenDatabase())
            {
                Assert.Equal("Hotel Lycabettus View", db.GetHotel(2004, "en").Title);
                // The deleted activity must have no English row left after the update.
                Assert.DoesNotContain(db.GetActivities(new System.Collections.Generic.List<int> { 804 }), a => a.LanguageCode == "en");
                // An untouched hotel must survive the update, so the update applied changes rather
                // than dropping the table's rows.
                Assert.Contains(db.GetHotels("en"), h => h.HotelId == 2001);
            }
        }

        [Fact]
        public void TheUsersContentIsDownloadedFromTheDrawer()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap menu_button", "tap nav_drawer_login");
            app.LogIn();
            app.SkipUpdateOffer();

            app.Run("tap menu_button", "tap nav_drawer_update_content");

            Assert.Contains("toast: Your content has been downloaded.", app.Screen);
            using (var db = app.OpenDatabase())
            {
                var user = app.LoggedInUserId();
                Assert.Equal(2, db.GetUserTrips(user).Count());
                Assert.NotEmpty(db.GetUserRoutes(user));
                Assert.NotEmpty(db.GetUserCoupons(user));
            }
        }

        [Fact]
        public void RatingsOfEventsAndCompaniesAreApplied()
        {
            // The copied content predates the two reviews written next, so the stored ratings
            // differ from the server's.
            var app = AppSession.StartWithEnglish();
            // Reviews written after the content was downloaded change the two ratings on the server.
            Droid.Data.RestWebServices.WriteReview(AppSession.DemoUser, AppSession.DemoPassword, null, null, null, 1002, Helpers.Constants.PointType.Event, 1, "Too loud", "Loud.", "Music", "Queue");
            Droid.Data.RestWebServices.WriteReview(AppSession.DemoUser, AppSession.DemoPassword, null, null, null, 902, Helpers.Constants.PointType.Company, 1, "Cold food", "Slow.", "View", "Prices");
            // The stored ratings sync date is emptied before the restart, so the restart's ratings
            // sync does not depend on the date the copied download left behind.
            using (var db = app.OpenDatabase())
                db.UpsertLastRatingsSyncDate(string.Empty);

            app = AppSession.Start(app.DataDirectory);

            // The expected values come from the server's current ratings rather than fixed
            // numbers, because every review written to the store moves them.
            var rated = Droid.Data.RestWebServices.GetRatings(null).ResponseData.List;
            using (var db = app.OpenDatabase())
            {
                // The server names the kinds "event" and "business"; the app stores them as events
                // and companies.
                Assert.Equal(rated.Single(r => r.ObjectType == "event" && r.ObjectId == 1002).Rating, db.GetEvents(new System.Collections.Generic.List<int> { 1002 }).First().Rating);
                Assert.Equal(rated.Single(r => r.ObjectType == "business" && r.ObjectId == 902).Rating, db.GetCompanies(new System.Collections.Generic.List<int> { 902 }).First().Rating);
            }
        }

        [Fact]
        public void TheMainMenuShowsTheStoredFourDayWeather()
        {
            var app = AppSession.AtMainMenu();

            // The current temperature and the widget at index 3 (the fourth day) both have text.
            Assert.Contains("text_view_temperature TextView \"", app.Screen);
            Assert.Contains("text_view_widget_temp_3 TextView \"", app.Screen);
            using (var db = app.OpenDatabase())
                Assert.Equal(4, db.GetWeatherDays().Count());
        }

        [Fact]
        public void ALanguageChosenLaterIsDownloadedSelectedAndShown()
        {
            var app = AppSession.AtMainMenu();

            // Entry 1 of the language list is the one the test then expects stored as "el", with
            // hotels downloaded for it.
            app.Run("tap menu_button", "tap nav_drawer_settings", "tap change_language", "item languages_list_layout 1");

            Assert.StartsWith("== MainMenuActivity", app.Screen);
            using (var db = app.OpenDatabase())
            {
                Assert.Equal("el", db.GetLanguageSelected().LanguageCode);
                Assert.NotEmpty(db.GetHotels("el"));
            }
            app.Run("tap button_see_do");
            // Titles collects the quoted text of each SeeDoTopItem_Description line, so the
            // museum's Greek name must be among them.
            Assert.Contains("Μουσείο Αρχαίας Κεραμικής", app.Titles("SeeDoTopItem_Description"));

            // Switching back to entry 0 must show the English title again from the English content
            // already stored.
            app.Run("back", "tap menu_button", "tap nav_drawer_settings", "tap change_language", "item languages_list_layout 0", "tap button_see_do");
            Assert.Contains("Museum of Ancient Pottery", app.Titles("SeeDoTopItem_Description"));
        }

        [Fact]
        public void TheOfflineMapIsDownloadedOnlyWhenOnline()
        {
            var app = AppSession.AtMainMenu();
            // The English map file the download writes under the data directory.
            var map = Path.Combine(app.DataDirectory, "Documents", "files", "attiki_offline_en.map");
            // With the network off, the download must not create the file.
            app.Run("tap menu_button", "tap nav_drawer_settings", "network off", "tap download_map");
            Assert.False(File.Exists(map));

            // The download's end is posted once its body is read, which may come after the screen.
            var shown = app.Run("network on", "tap download_map") + app.Run("wait 1000");

            // The toast is searched in both screens joined, since it can show after the tap's
            // screen.
            Assert.Contains("toast: The download completed successfully.", shown);
            Assert.True(File.Exists(map));

            // Offline, the map opens on the downloaded layer; without the file it offers the download.
            File.Delete(map);
            // The file was deleted, so opening the map offline must offer the download instead.
            app.Run("back", "network off", "tap gomap_button");
            Assert.StartsWith("== DialogOfflineMaps", app.Screen);
            // A download from the dialog returns to the main menu once it is done.
            app.Run("network on", "tap OfflineMapsDialogDownloadBtn", "wait 1000");
            Assert.StartsWith("== MainMenuActivity", app.Screen);
            Assert.True(File.Exists(map));
            // With the file present, the map opens offline.
            app.Run("network off", "tap gomap_button");
            Assert.StartsWith("== MapActivity", app.Screen);

            // The English map does not stand for the Greek one.
            app.Run("network on", "back", "tap menu_button", "tap nav_drawer_settings", "tap change_language", "item languages_list_layout 1",
                "tap menu_button", "tap nav_drawer_settings", "tap download_map", "wait 1000");
            // After switching to the second language, the same download button writes a separate
            // "_gr" file.
            Assert.True(File.Exists(Path.Combine(app.DataDirectory, "Documents", "files", "attiki_offline_gr.map")));
        }

        [Fact]
        public void DeletingTheContentLogsOutAndForgetsTheUsers()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap menu_button", "tap nav_drawer_login");
            app.LogIn();
            app.SkipUpdateOffer();

            // The content is deleted with a user logged in, to check that the deletion also logs
            // out.
            app.Run("tap menu_button", "tap nav_drawer_settings", "tap delete_content");

            Assert.Contains("toast: All your downloaded content has been deleted.", app.Screen);
            using (var db = app.OpenDatabase())
            {
                Assert.Empty(db.GetSavedAppUsers());
                Assert.Null(app.LoggedInUserId());
                // The selected language stays English after the deletion.
                Assert.Equal("en", db.GetLanguageSelected().LanguageCode);
            }
        }

        [Fact]
        public void WithLocationOffTheMainMenuPromptsAndTheSwitchOpensTheSystemSettings()
        {
            var app = AppSession.StartWithEnglish();
            // Location is switched off before reaching the main menu, so its GPS prompt is shown.
            app.Run("location off", "tap textviewsecSkipButton");
            Assert.StartsWith("== DialogGps", app.Screen);
            app.Run("tap dialog_gps_off_btn");
            // The dump's intent line records the system settings intent that the app started.
            Assert.Contains("intent: Intent { act=android.settings.LOCATION_SOURCE_SETTINGS }", app.Screen);

            // Location is turned back on before cancelling, and any update offer is skipped, so
            // the settings row is checked on its own.
            app.Run("location on", "tap dialog_gps_cancel_btn");
            app.SkipUpdateOffer();
            app.Run("tap menu_button", "tap nav_drawer_settings", "tap linear_layout_location_status");

            Assert.Contains("intent: Intent { act=android.settings.LOCATION_SOURCE_SETTINGS }", app.Screen);
        }
    }
}
