using AthensGuide.Droid.Data;
using AthensGuide.Services;
using Xunit;
using Constants = AthensGuide.Helpers.Constants;

namespace AthensGuide.Tests
{
    /// <summary>
    /// The content sync's web-service calls, made as the app makes them, against the replacement
    /// server, read back through the app's own deserialisation.
    /// </summary>
    [Collection("device")]
    public class WebServiceTests
    {
        private const int English = (int)Constants.LanguageIds.English;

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
    }
}
