using System;
using System.Linq;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using AthensGuide.Services;
using Xunit;
using Constants = AthensGuide.Helpers.Constants;

namespace AthensGuide.Tests
{
    /// <summary>
    /// The app's web-service calls, made as the app makes them, against the replacement server,
    /// read back through the app's own deserialisation.
    /// </summary>
    [Collection("device")]
    public class WebServiceTests
    {
        private const string DemoUser = "demo@example.org";
        private const string DemoPassword = "demo1234";
        private const int English = (int)Constants.LanguageIds.English;

        private readonly ServerFixture _server;

        public WebServiceTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AccountCallsCheckTheStoredPassword()
        {
            var email = "account-" + Guid.NewGuid().ToString("N") + "@example.org";

            Assert.Equal(ResponseBase.OK, RestWebServices.Signup(email, "first-pass", "Eleni", "Nikou", null, false, null, null).ResponseState);
            var refused = RestWebServices.Login(email, "wrong-pass");
            Assert.NotEqual(ResponseBase.OK, refused.ResponseState);
            Assert.False(string.IsNullOrEmpty(refused.ResponseMessage));
            Assert.Equal("Eleni", RestWebServices.Login(email, "first-pass").ResponseData.Name);

            Assert.NotEqual(ResponseBase.OK, RestWebServices.ChangePassword(email, "wrong-pass", "second-pass").ResponseState);
            Assert.Equal(ResponseBase.OK, RestWebServices.ChangePassword(email, "first-pass", "second-pass").ResponseState);
            Assert.Equal(ResponseBase.OK, RestWebServices.Login(email, "second-pass").ResponseState);
            Assert.NotEqual(ResponseBase.OK, RestWebServices.RequestPasswordChange("nobody-" + email).ResponseState);
        }

        [Fact]
        public void ContentSyncFiltersByModificationDateAndReportsDeletions()
        {
            var context = RestWebServices.CheckForUpdatedContent(English);
            Assert.Equal((int)ResponseBase.ResponseType.Warning, context.ResponseState);
            var now = context.ResponseData.List[0].CurrentDate;

            Assert.NotEmpty(RestWebServices.GetAreaList(English).ResponseData.List);
            var hotels = RestWebServices.GetHotel(English, null);
            Assert.Equal(ResponseBase.OK, hotels.ResponseState);
            Assert.NotEmpty(hotels.ResponseData.List);
            Assert.Equal(ResponseBase.NO_CONTENT, RestWebServices.GetHotel(English, now).ResponseState);
            Assert.Contains(RestWebServices.GetDeleted(null).ResponseData, d => d.TourismObjectType == "hotel");
        }

        [Fact]
        public void UserContentIsTheLoggedInUsers()
        {
            var user = RestWebServices.Login(DemoUser, DemoPassword).ResponseData.UserGuid;

            Assert.Equal(2, RestWebServices.GetUserTrips(user, null).ResponseData.List.Count);
            Assert.NotEmpty(RestWebServices.GetUserFavourites(user, null).ResponseData.List);
            Assert.NotEmpty(RestWebServices.GetUserRoutes(user, null, English).ResponseData.List);
            Assert.NotEmpty(RestWebServices.GetUserCoupons(user, null, English).ResponseData.List);
            Assert.Empty(RestWebServices.GetUserTrips(Guid.NewGuid().ToString(), null).ResponseData?.List ?? new System.Collections.Generic.List<TripResponse>());
        }

        [Fact]
        public void AClaimedCouponIsNoLongerOfferedUntilItIsReleased()
        {
            var email = "coupons-" + Guid.NewGuid().ToString("N") + "@example.org";
            RestWebServices.Signup(email, "pass1234", "Nikos", "Pappas", null, true, null, null);
            var user = RestWebServices.Login(email, "pass1234").ResponseData.UserGuid;

            Assert.NotEqual(ResponseBase.OK, RestWebServices.GetAvailableCouponsForCode(English, user, 1234, 5).ResponseState);
            var offered = RestWebServices.GetAvailableCouponsForCode(English, user, 4711, 5).ResponseData;
            var claimed = offered.First().CouponId;

            Assert.Equal(ResponseBase.OK, RestWebServices.ClaimCoupon(English, user, 4711, new[] { claimed }).ResponseState);
            Assert.DoesNotContain(RestWebServices.GetAvailableCouponsForCode(English, user, 4711, 5).ResponseData, c => c.CouponId == claimed);
            Assert.Contains(RestWebServices.GetUserCoupons(user, null, English).ResponseData.List, c => c.HotelId == 2001);

            var coupon = RestWebServices.GetUserCoupons(user, null, English).ResponseData.List.First();
            Assert.Equal(ResponseBase.OK, RestWebServices.ReleaseCoupon(English, user, coupon.HotelId, new[] { coupon.Barcode }).ResponseState);
            Assert.Contains(RestWebServices.GetAvailableCouponsForCode(English, user, 4711, 5).ResponseData, c => c.CouponId == claimed);
        }

        [Fact]
        public void AWrittenReviewIsListed()
        {
            var title = "Quiet rooms " + Guid.NewGuid().ToString("N").Substring(0, 6);

            var written = RestWebServices.WriteReview(DemoUser, DemoPassword, null, null, null, 2001, Constants.PointType.Hotel, 4, title, "Near the metro.", "View", "Noise");

            Assert.Equal((int)ResponseBase.ResponseType.Warning, written.ResponseState);
            Assert.Contains(RestWebServices.GetReviews(2001, Constants.PointType.Hotel), r => r.Title == title);
        }

        [Fact]
        public void TheWeatherHasFourDays()
        {
            var weather = RestWebServices.GetWeatherReport("en");

            Assert.Equal("200", weather.cod);
            Assert.Equal(Constants.NumberOfWeatherDays, weather.list.Count);
        }

        [Fact]
        public void TheSettingPointsEveryAddressAtTheServerKeepingItsPath()
        {
            Assert.Equal(_server.Url + "/Services/MobileService.svc/srv/", ServiceUris.WebService);
            Assert.Equal(_server.Url + "/data/2.5/", ServiceUris.Weather);

            Environment.SetEnvironmentVariable(ServiceUris.ServerVariable, null);
            try
            {
                Assert.Equal("https://graph.facebook.com/me", ServiceUris.Resolve("https://graph.facebook.com/me"));
            }
            finally
            {
                Environment.SetEnvironmentVariable(ServiceUris.ServerVariable, _server.Url);
            }
        }
    }
}
