/*
 * Tests a logged-in user's coupons by reading titles from the screen dump with Titles and
 * comparing lists before and after each action. AtMyCoupons reaches the demo user's list with
 * their content downloaded. Offered enters a hotel code and a days-left value, then returns the
 * titles on the resulting list. The server keeps claims and releases for the rest of the
 * collection, so the checks count relative to the list read at the start, not against fixed
 * totals.
 */
using System;
using System.Linq;
using AthensGuide.Helpers;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// A logged-in user's coupons: claiming with a hotel's code, using and releasing.
    /// </summary>
    [Collection("device")]
    public class CouponTests
    {
        // The demo user, logged in, at my coupons (the server holds one claimed coupon for them).
        private static AppSession AtMyCoupons()
        {
            // LoggedIn accepts every update offer, so the user's coupons are in the database
            // before the list opens.
            var app = AppSession.LoggedIn();
            app.Run("tap menu_button", "tap nav_drawer_coupons");
            Assert.StartsWith("== CouponsActivity", app.Screen);
            return app;
        }

        private static string[] Offered(AppSession app, string code)
        {
            // From my coupons, bottom_menu_coupons opens the code dialog; the code and a days-left
            // value of 3 are entered before OK.
            app.Run("tap bottom_menu_coupons", "type couponsDialog_codeEditText " + code, "type couponsDialog_daysLeftEditText 3", "tap couponsDialog_okBtn");
            // Confirms that the dialog closed onto the list screen before its titles are read.
            Assert.Contains("txtSebUsefulTitle TextView \"Claimed coupons\"", app.Screen);
            return app.Titles("tvCouponTitle");
        }

        [Fact]
        public void AHotelsCodeOffersItsCouponsWhichOnceClaimedAreMineAndNoLongerOffered()
        {
            var app = AtMyCoupons();
            var mine = app.Titles("tvCouponTitle");
            // Code "1234" yields no coupons.
            Assert.Empty(Offered(app, "1234"));
            // Goes back to my coupons before entering the second code.
            app.Run("back");

            var offered = Offered(app, "4711");
            Assert.True(offered.Length >= 2);
            // Selects the first two offered coupons, then claims them through the bottom menu's
            // confirmation.
            app.Run("item coupons_list_view 0", "item coupons_list_view 1", "tap bottom_menu_coupons", "tap ok_button");
            // My list must grow by exactly the two claimed coupons.
            Assert.Equal(mine.Length + 2, app.Titles("tvCouponTitle").Length);
            Assert.Contains(offered[0], app.Screen);
            Assert.Contains(offered[1], app.Screen);

            // Asking again with the same code must leave out the coupons just claimed.
            var offeredAfter = Offered(app, "4711");
            Assert.DoesNotContain(offered[0], offeredAfter);
            Assert.DoesNotContain(offered[1], offeredAfter);
        }

        [Fact]
        public void ACouponIsUsedOnItsDetailsAndAReleasedOneIsOfferedAgain()
        {
            var app = AtMyCoupons();
            var mine = app.Titles("tvCouponTitle");
            // Opens the first of my coupons; it must not show a state yet.
            app.Run("item coupons_list_view 0");
            Assert.StartsWith("== CouponDetailsActivity", app.Screen);
            Assert.DoesNotContain("couponstate", app.Screen);
            // "button" is the view that redeems the coupon; afterwards the used state is shown.
            app.Run("tap button");
            Assert.Contains("couponstate TextView \"This coupon has been used.\"", app.Screen);
            using (var db = app.OpenDatabase())
            {
                // Single requires exactly one of the user's coupons to have a redemption date.
                var used = db.GetUserCoupons(app.LoggedInUserId()).Single(c => !string.IsNullOrEmpty(c.RedemptionDate));
                // The redemption date must be within the last five minutes (UTC).
                Assert.InRange(HelperFunctions.DateTimeFromString(used.RedemptionDate).Value, DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow);
            }
            // Reopening the coupon shows the used state again, so it was stored.
            app.Run("back", "item coupons_list_view 0");
            Assert.Contains("couponstate TextView \"This coupon has been used.\"", app.Screen);

            // Release mode: layoutReleaseAll, select the first coupon, confirm through the bottom
            // menu. The list drops by one, and the test expects the released coupon among code
            // 4711's offers.
            app.Run("back", "tap layoutReleaseAll", "item coupons_list_view 0", "tap bottom_menu_coupons");
            Assert.Equal(mine.Length - 1, app.Titles("tvCouponTitle").Length);
            Assert.Contains(mine[0], Offered(app, "4711"));
        }
    }
}
