using System.Linq;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// Browsing the lists from the main menu, on content synced from the replacement server.
    /// </summary>
    [Collection("device")]
    public class BrowsingTests
    {
        [Fact]
        public void HotelsAreFilteredByMainAreaAndStarsSearchedAndOpened()
        {
            var app = AppSession.StartWithEnglish();
            app.Run("tap textviewsecSkipButton");
            app.SkipUpdateOffer();
            app.Run("tap button_container_hotels", "tap filter_stars_3", "tap filter_stars_4", "tap filter_stars_5",
                "tap dialog_filter_all_areas_btn", "item dialog 0", "item dialog 1", "item dialog 2", "tap Done", "tap dialog_filter_hotels_btn");

            Assert.StartsWith("== HotelsActivity", app.Screen);
            Assert.Contains("txtSubtitle TextView \"2\"", app.Screen);
            Assert.Contains("textViewA TextView \"Garden Inn\"", app.Screen);
            Assert.DoesNotContain("Olive Tree Hotel", app.Screen);

            app.Run("tap layoutSearch", "type txtSearch garden");
            Assert.DoesNotContain("[1]", app.Screen);

            app.Run("type txtSearch ");
            var first = app.Screen.Split('\n').First(l => l.Contains("textViewA TextView")).Split('"')[1];
            app.Run("item hotels_list 0");
            Assert.StartsWith("== HotelDetailsActivity", app.Screen);
            Assert.Contains("textInfoDetailsTitle TextView \"" + first + "\"", app.Screen);
        }
    }
}
