/*
 * Drives the app on the device through AppSession scripts and checks its text dump of the current
 * screen, whose first line names the activity or dialog shown. Each test starts its own session,
 * and the database checks open the app's database inside a using block. The last test hands the
 * first session's data directory to a new start, so what the first run stored carries over.
 */
using System.Linq;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// The app's start on the device: splash, language choice, walkthrough, main menu.
    /// </summary>
    [Collection("device")]
    public class StartTests
    {
        [Fact]
        public void FirstStartOffersTheBundledLanguages()
        {
            var app = AppSession.Start();

            Assert.StartsWith("== DialogSelectLanguage", app.Screen);
            Assert.Contains("SelectLanguageItemName TextView \"English\"", app.Screen);
            Assert.Contains("SelectLanguageItemName TextView \"Greek\"", app.Screen);
        }

        [Fact]
        public void ChoosingALanguageDownloadsItsContentAndOpensTheWalkthrough()
        {
            var app = AppSession.Start();

            // The checks below expect the second list entry to select Greek ("el").
            app.Run("item LanguageList 1");

            Assert.StartsWith("== WalkthroughActivity", app.Screen);
            using (var db = app.OpenDatabase())
            {
                Assert.Equal("el", db.GetLanguageSelected().LanguageCode);
                Assert.NotEmpty(db.GetHotels("el"));
                // Only the chosen language's content is downloaded, so English hotels stay empty.
                Assert.Empty(db.GetHotels("en"));
                Assert.NotEqual(string.Empty, db.GetAppDataLastUpdate("el"));
            }
        }

        [Fact]
        public void SkippingTheWalkthroughOpensTheMainMenuWithWeatherAndDrawer()
        {
            var app = AppSession.Start();

            app.Run("item LanguageList 0", "tap textviewsecSkipButton");
            Assert.StartsWith("== MainMenuActivity", app.SkipUpdateOffer());
            Assert.Contains("text_view_temperature TextView \"", app.Screen);
            // The drawer's sections appear only after the menu button opens it.
            Assert.DoesNotContain("nav_drawer_hotels_section", app.Screen);

            app.Run("tap menu_button");
            Assert.Contains("nav_drawer_hotels_section", app.Screen);

            // The hotels list asks for its filters first while none are set.
            app.Run("tap nav_drawer_hotels_section");
            Assert.StartsWith("== DialogHotelsFilter", app.Screen);
        }

        [Fact]
        public void ASecondStartSkipsTheLanguageChoice()
        {
            var first = AppSession.Start();
            first.Run("item LanguageList 0");

            // The reused data directory already holds a chosen language, so this start goes
            // straight to the walkthrough.
            var second = AppSession.Start(first.DataDirectory);

            Assert.StartsWith("== WalkthroughActivity", second.Screen);
        }
    }
}
