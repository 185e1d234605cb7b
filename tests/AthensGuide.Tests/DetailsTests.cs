/*
 * Opens details screens from the lists and checks what they show and do. Most tests go through
 * AppSession as the browsing tests do, and read the intents the app fires from the text Run
 * returns. The review test logs in from a fresh start and also reads the server's stored reviews
 * through the injected ServerFixture, which shows that the submitted review reached the server.
 */
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// The details screens opened from a list: paging, contact actions, favourites, reviews, extra
    /// photos, amenities and the item on the map.
    /// </summary>
    [Collection("device")]
    public class DetailsTests
    {
        /// <summary>
        /// Gives the review test access to the server's review store.
        /// </summary>
        private readonly ServerFixture _server;

        public DetailsTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void DetailsShowTheTappedItemSwipeToItsNeighboursAndReportContactIntents()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap button_food", "item list_hr 1");
            Assert.Contains("textInfoDetailsTitle TextView \"Blue Fish Seafood\"", app.Screen);

            // Swiping left shows the neighbouring place, and swiping right comes back to the first
            // one.
            Assert.Contains("textInfoDetailsTitle TextView \"Three Brothers Taverna\"", app.Run("swipe left"));
            Assert.Contains("textInfoDetailsTitle TextView \"Blue Fish Seafood\"", app.Run("swipe right"));

            Assert.Contains("intent: Intent { act=android.intent.action.DIAL dat=tel:+30 210 3000902 }", app.Run("tap relativeContactCall"));
            Assert.Contains("android.intent.extra.EMAIL=[info902@example.org]", app.Run("tap relativeContactEmail"));
            Assert.Contains("act=android.intent.action.VIEW dat=https://www.example.org/places/902", app.Run("tap relativeContactWebsite"));
            Assert.Contains("android.intent.extra.TEXT=https://www.example.org/places/902", app.Run("tap imageInfoDetailsShare"));
            // Tapping directions only offers a choice; tapping Directions fires the maps intent.
            app.Run("tap relativeContactDirection");
            Assert.Contains("dat=http://maps.google.com/maps?daddr=", app.Run("tap Directions"));
        }

        [Fact]
        public void AFavouriteAddedOnDetailsShowsInItsTabAndIsRemovedThere()
        {
            var app = AppSession.AtMainMenu();
            // Two backs return to the main menu, and favourites page 3 is where the added place is
            // listed.
            app.Run("tap button_entertainment", "item list_view 0", "tap imageInfoDetailsFavorite", "back", "back", "tap showfavorites_button", "item viewpager 3");
            Assert.Equal(new[] { "Tennis at the Old Courts" }, app.Titles("Attraction_Activity_Title"));

            app.Run("item list_hr 0");
            Assert.Contains("textInfoDetailsTitle TextView \"Tennis at the Old Courts\"", app.Screen);
            // Tapping the favourite icon again removes the place, and back returns to the
            // favourites screen, now empty.
            app.Run("tap imageInfoDetailsFavorite", "back");
            Assert.StartsWith("== FavoritesActivity", app.Screen);
            Assert.Empty(app.Titles("Attraction_Activity_Title"));
            Assert.Contains("no_results_view View", app.Screen);
        }

        [Fact]
        public void AReviewNeedsATitleAndIsStoredByTheServerAndListed()
        {
            // A fresh start needs the language, the login and the skipped update offer, in this
            // order, before the main menu.
            var app = AppSession.StartWithEnglish();
            app.Run("tap textviewsecLoginButton");
            app.LogIn();
            app.SkipUpdateOffer();
            // Star item 3 gives a rating of 4, which the check on the stored review below
            // confirms.
            app.Run("tap button_shopping", "item lvFavorites 1", "tap imageDetailsReviewIcon", "item user_write_review_star_container 3",
                "type user_write_review_review Good sandals, made while you wait.", "tap btn_user_write_review_submit");
            // Without a title the review is not sent, and the title field shows the error.
            Assert.Contains("user_write_review_title EditText ! Please write a title.", app.Screen);

            app.Run("type user_write_review_title Well made", "tap btn_user_write_review_submit");
            Assert.Contains("detailsReview TextView \"1 review\"", app.Screen);
            // The reviews are read while holding the store's Sync lock.
            lock (_server.Store.Sync)
                Assert.Contains(_server.Store.ReviewsOf("business", 907), r => r.Title == "Well made" && r.Rating == 4);

            app.Run("tap detailsReview");
            Assert.StartsWith("== DialogReviews", app.Screen);
            Assert.Contains("Review_Title TextView \"Well made\"", app.Screen);
        }

        [Fact]
        public void HotelDetailsDownloadExtraPhotosShowAmenitiesBookAndOpenTheMap()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap button_container_hotels", "tap filter_stars_5", "tap dialog_filter_all_areas_btn", "item dialog 0", "tap Done",
                "tap dialog_filter_hotels_btn", "item hotels_list 0");
            Assert.Contains("textInfoDetailsTitle TextView \"Square Grand Hotel\"", app.Screen);

            // The refresh downloads the extra photos, and the counter then shows the first of
            // three.
            Assert.Contains("textExtraPhotosCount TextView \"1 of 3\"", app.Run("tap buttonExtraPhotosRefresh"));
            Assert.Contains("amenity_text TextView \"Wi-Fi\"", app.Run("tap amenities_layout"));
            Assert.Contains("dat=https://www.example.org/book/2003", app.Run("tap buttonDetailsBookNow"));

            // Marker 0 on the details screen opens the full map centred on the hotel.
            app.Run("marker 0");
            Assert.StartsWith("== MapActivity", app.Screen);
            Assert.Contains("marker 0 37.9757,23.7352", app.Screen);

            // The hotel's own popup shows the places within a kilometre.
            app.Run("marker 0", "tap infobox_nearby_points");
            Assert.Contains("infobox_nearby_points TextView \"Hide nearby places\"", app.Screen);
            // A second marker means at least one place lies within the kilometre.
            Assert.Contains("marker 1 ", app.Screen);
        }
    }
}
