/*
 * Wraps each web-service call the app makes in one static method that builds a RestSharp request,
 * sends it synchronously and maps the JSON reply onto a response type. Every call creates its own
 * client, so the methods share no state and can be called in any order. POST calls put their
 * fields in an inner JSON object, serialize it to a string, and send that string under a single
 * RequestData key. Failures are caught and become an empty response object, or null for the
 * methods that return lists or bytes, so callers test the result instead of catching. The
 * social-login region runs an OAuth2 sign-in UI for Google or Facebook, reads the profile, and
 * hands the identity to a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RestSharp;
using AthensGuide.Services;
using AthensGuide.Helpers;
using System.Net;
using RestSharp.Deserializers;
using System.Json;
using Android.Util;
using System.Threading.Tasks;
using Xamarin.Auth;
using Android.App;
using Android.Content;
using JsonObject = RestSharp.JsonObject;

namespace AthensGuide.Droid.Data
{
    /// <summary>
    /// Handles communication with the web service.
    /// </summary>
    public class RestWebServices
    {
        /// <summary>
        /// Registers a new account. Execute blocks the calling thread until the reply arrives, as
        /// it does in every method here.
        /// </summary>
        public static ResponseBase Signup(string username, string password, string name, string surname, string nickName, bool male, string birthdate, string avatar)
        {
            // A new RestClient is created for each call, so no client state is shared between
            // calls.
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("PortalUser/SignUp", Method.POST);
            request.RequestFormat = DataFormat.Json;

            JsonObject requestData = new JsonObject();
            requestData.Add("UserName", username);
            requestData.Add("Password", password);
            requestData.Add("Name", name);
            requestData.Add("Surname", surname);
            // Gender is sent as a number: true becomes 1 and false becomes 0.
            requestData.Add("Gender", male ? 1 : 0);
            // Optional fields are left out entirely when null or empty, so the server sees no key
            // rather than an empty string.
            if (!string.IsNullOrEmpty(nickName))
                requestData.Add("Nickname", nickName);
            if (!string.IsNullOrEmpty(birthdate))
                requestData.Add("BirthDate", birthdate);
            if (!string.IsNullOrEmpty(avatar))
                requestData.Add("Avatar", avatar);

            JsonObject json = new JsonObject();
            // requestData.ToString() serializes the inner object. The body therefore becomes
            // {"RequestData":"{\"UserName\":...}"}, with the inner JSON as an escaped string
            // value. The other POST methods built on RequestData use the same two-level shape.
            json.Add("RequestData", requestData.ToString());
            request.AddJsonBody(json);

            try
            {
                // The request and the deserialization share one try block, so a transport error or
                // a body that cannot be mapped ends in the catch.
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<ResponseBase>(response);
            }
            catch (Exception ex)
            {
                // On any exception the caller gets a newly constructed ResponseBase, never null,
                // so failure must be read from its fields.
                return new ResponseBase();
            }
        }

        /// <summary>
        /// Password login. The inner object carries Method set to "password" next to the user name
        /// and password.
        /// </summary>
        public static LoginResponse Login(string username, string password)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("PortalUser/Login", Method.POST);
            request.RequestFormat = DataFormat.Json;
            
            string loginMethod = "password";
            JsonObject requestData = new JsonObject();
            requestData.Add("Method", loginMethod);
            requestData.Add("UserName", username);
            requestData.Add("Password", password);

            JsonObject json = new JsonObject();
            json.Add("RequestData", requestData.ToString());
            request.AddJsonBody(json);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<LoginResponse>(response);
            }
            catch (Exception ex)
            {
                // Failure yields a newly constructed LoginResponse, never null.
                return new LoginResponse();
            }
        }

        /// <summary>
        /// Sends the current and the new password for the given user in the wrapped RequestData
        /// body.
        /// </summary>
        public static ResponseBase ChangePassword(string username, string oldPassword, string newPassword)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("PortalUser/ChangePassword", Method.POST);
            request.RequestFormat = DataFormat.Json;

            JsonObject requestData = new JsonObject();
            requestData.Add("UserName", username);
            requestData.Add("OldPassword", oldPassword);
            requestData.Add("NewPassword", newPassword);

            JsonObject json = new JsonObject();
            json.Add("RequestData", requestData.ToString());
            request.AddJsonBody(json);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<ResponseBase>(response);
            }
            catch (Exception ex)
            {
                return new ResponseBase();
            }
        }

        /// <summary>
        /// Updates the profile fields of the account given by oldUsername and password, posting to
        /// UpdateUserInfo.
        /// </summary>
        public static ResponseBase ChangeProfile(string oldUsername, string password, string firstname, string lastname, string nickname, string facebookId, string twitterId, string googleId)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("PortalUser/UpdateUserInfo", Method.POST);
            request.RequestFormat = DataFormat.Json;

            JsonObject requestData = new JsonObject();
            // UserId and NewUserName are always sent with null values; only ExistingUserName and
            // ExistingPassword carry the account's identity in this call.
            requestData.Add("UserId", null);
            requestData.Add("NewUserName", null);
            requestData.Add("ExistingUserName", oldUsername);
            requestData.Add("ExistingPassword", password);
            requestData.Add("Name", firstname);
            requestData.Add("Surname", lastname);
            // Unlike Signup, the nickname and social ids are always sent as keys, even when null
            // or empty.
            requestData.Add("Nickname", nickname);
            requestData.Add("FacebookId", facebookId);
            requestData.Add("TwitterId", twitterId);
            requestData.Add("GoogleId", googleId);

            JsonObject json = new JsonObject();
            json.Add("RequestData", requestData.ToString());
            request.AddJsonBody(json);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<ResponseBase>(response);
            }
            catch (Exception ex)
            {
                return new ResponseBase();
            }
        }

        /// <summary>
        /// Asks the server to start a password reset. It is a GET with the user name as the
        /// userName query parameter and no body.
        /// </summary>
        public static ResponseBase RequestPasswordChange(string username)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("PortalUser/RequestPasswordChange", Method.GET);
            request.RequestFormat = DataFormat.Json;

            request.AddParameter("userName", username);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<ResponseBase>(response);
            }
            catch (Exception ex)
            {
                return new ResponseBase();
            }
        }

        /// <summary>
        /// Fetches the sync context for one language. userId is optional and is passed through as
        /// the userid parameter when omitted.
        /// </summary>
        public static UpdatedContentResponse CheckForUpdatedContent(int languageCode, string userId = null)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Mobile/GetSyncContext", Method.GET);

            // languageCode is the numeric code sent as lang; the Synchronize calls below take the
            // same int code.
            request.AddParameter("lang", languageCode);
            request.AddParameter("userid", userId);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<UpdatedContentResponse>(response);
            }
            catch (Exception ex)
            {
                return new UpdatedContentResponse();
            }
        }

        /// <summary>
        /// Fetches ratings, passing modifiedSince through as an unparsed string.
        /// </summary>
        public static RatingsListResponse GetRatings(string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("TourismObjects/GetRatings", Method.GET);

            request.AddParameter("modifiedSince", modifiedSince);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<RatingsListResponse>(response);
            }
            catch (Exception ex)
            {
                return new RatingsListResponse();
            }
        }

        /// <summary>
        /// Trip sync is a GET keyed by userId. The reply maps to UserTripsResponse, or to a new
        /// empty one on failure.
        /// </summary>
        public static UserTripsResponse GetUserTrips(string userId, string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("UserTrips/Synchronize", Method.GET);

            request.AddParameter("userId", userId);
            
            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<UserTripsResponse>(response);
            }
            catch (Exception ex)
            {
                return new UserTripsResponse();
            }
        }

        /// <summary>
        /// Same shape as GetUserTrips, against Favorites/Synchronize, returning FavouritesResponse.
        /// </summary>
        public static FavouritesResponse GetUserFavourites(string userId, string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Favorites/Synchronize", Method.GET);

            request.AddParameter("userId", userId);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<FavouritesResponse>(response);
            }
            catch (Exception ex)
            {
                return new FavouritesResponse();
            }
        }

        /// <summary>
        /// Coupon sync adds the lang code to the userId query.
        /// </summary>
        public static CouponsResponse GetUserCoupons(string userId, string modifiedSince, int languageCode)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("UserCoupons/Synchronize", Method.GET);

            request.AddParameter("userId", userId);
            request.AddParameter("lang", languageCode);
            
            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<CouponsResponse>(response);
            }
            catch (Exception ex)
            {
                return new CouponsResponse();
            }
        }

        /// <summary>
        /// Route sync sends both lang and userId as query parameters and returns an empty
        /// RoutesResponse on failure.
        /// </summary>
        public static RoutesResponse GetUserRoutes(string userId, string modifiedSince, int languageCode)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Routes/Synchronize", Method.GET);

            request.AddParameter("lang", languageCode);
            request.AddParameter("userId", userId);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<RoutesResponse>(response);
            }
            catch (Exception ex)
            {
                return new RoutesResponse();
            }
        }

        /// <summary>
        /// Forecast call against ServiceUris.Weather rather than the app's own service.
        /// languageCode is a string here, unlike the int codes used elsewhere.
        /// </summary>
        public static WeatherResponse GetWeatherReport(string languageCode)
        {
            var client = new RestClient(ServiceUris.Weather);
            var request = new RestRequest("forecast/daily", Method.GET);

            // The location, the unit system and the output mode are fixed. cnt comes from
            // Constants.NumberOfWeatherDays, so the number of forecast days is set in one place.
            request.AddParameter("q", "Athens,Gr");
            request.AddParameter("APPID", "YOUR_OPENWEATHERMAP_APPID");
            request.AddParameter("mode", "json");
            request.AddParameter("units", "metric");
            request.AddParameter("cnt", Constants.NumberOfWeatherDays);
            request.AddParameter("lang", languageCode);

            var response = client.Execute(request) as RestResponse;
            // The status code is checked before deserializing, so any non-200 reply returns an
            // empty WeatherResponse without reading the body.
            if (response.StatusCode != HttpStatusCode.OK)
                return new WeatherResponse();

            try
            {
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<WeatherResponse>(response);
            }
            catch (Exception ex)
            {
                return new WeatherResponse();
            }
        }

        /// <summary>
        /// Category sync for one language, passing lang and modifiedSince unchanged.
        /// </summary>
        public static CategoryListResponse GetCategories(int languageCode, string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Categories/Synchronize", Method.GET);

            request.AddParameter("lang", languageCode);
            request.AddParameter("modifiedSince", modifiedSince);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<CategoryListResponse>(response);
            }
            catch (Exception ex)
            {
                return new CategoryListResponse();
            }
        }

        /// <summary>
        /// Region sync. modifiedSince is optional here and defaults to null; failure gives an empty
        /// AreaListResponse.
        /// </summary>
        public static AreaListResponse GetAreaList(int languageCode, string modifiedSince = null)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Regions/Synchronize", Method.GET);

            request.AddParameter("lang", languageCode);
            request.AddParameter("modifiedSince", modifiedSince);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<AreaListResponse>(response);
            }
            catch (Exception ex)
            {
                return new AreaListResponse();
            }
        }

        /// <summary>
        /// Activities sync, with the same lang and modifiedSince query and an empty response on
        /// failure.
        /// </summary>
        public static ActivitiesListResponse GetActivitiesList(int languageCode, string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Activities/Synchronize", Method.GET);

            request.AddParameter("lang", languageCode);
            request.AddParameter("modifiedSince", modifiedSince);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<ActivitiesListResponse>(response);
            }
            catch (Exception ex)
            {
                return new ActivitiesListResponse();
            }
        }

        /// <summary>
        /// Attractions sync, built the same way as the other Synchronize calls.
        /// </summary>
        public static AttractionListResponse GetAttractions(int languageCode, string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Attractions/Synchronize", Method.GET);

            request.AddParameter("lang", languageCode);
            request.AddParameter("modifiedSince", modifiedSince);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<AttractionListResponse>(response);
            }
            catch (Exception ex)
            {
                return new AttractionListResponse();
            }
        }

        /// <summary>
        /// Business sync, returning CompanyListResponse or an empty one on failure.
        /// </summary>
        public static CompanyListResponse GetCompanies(int languageCode, string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Business/Synchronize", Method.GET);

            request.AddParameter("lang", languageCode);
            request.AddParameter("modifiedSince", modifiedSince);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<CompanyListResponse>(response);
            }
            catch (Exception ex)
            {
                return new CompanyListResponse();
            }
        }

        /// <summary>
        /// Events sync, with the same query shape as the calls above.
        /// </summary>
        public static EventsListResponse GetEvents(int languageCode, string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Events/Synchronize", Method.GET);

            request.AddParameter("lang", languageCode);
            request.AddParameter("modifiedSince", modifiedSince);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<EventsListResponse>(response);
            }
            catch (Exception ex)
            {
                return new EventsListResponse();
            }
        }

        /// <summary>
        /// Hotel sync, returning HotelsListResponse or an empty one on failure.
        /// </summary>
        public static HotelsListResponse GetHotel(int languageCode, string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Hotel/Synchronize", Method.GET);

            request.AddParameter("lang", languageCode);
            request.AddParameter("modifiedSince", modifiedSince);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<HotelsListResponse>(response);
            }
            catch (Exception ex)
            {
                return new HotelsListResponse();
            }
        }

        /// <summary>
        /// Fetches the ids of removed tourism objects.
        /// </summary>
        public static DeletedListResponse GetDeleted(string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("TourismObject/GetDeleted", Method.GET);

            // modifiedSince is added only when it is non-empty, so an empty value sends the
            // request with no date parameter at all.
            if (!String.IsNullOrEmpty(modifiedSince))
            {
                request.AddParameter("modifiedSince", modifiedSince);
            }
            
            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<DeletedListResponse>(response);
            }
            catch (Exception ex)
            {
                return new DeletedListResponse();
            }
        }

        /// <summary>
        /// Returns only the ids of the top-ranked objects of one type, in the order the server
        /// lists them.
        /// </summary>
        public static List<int> GetTopIds(int languageId, Constants.PointType pointType)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("TourismObject/TopTen", Method.GET);

            // Constants.GetObjectTypeName turns the PointType enum into the type name the endpoint
            // takes; languageId is sent as cultureId.
            request.AddParameter("objectType", Constants.GetObjectTypeName(pointType));
            request.AddParameter("cultureId", languageId);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                var topList = deserializer.Deserialize<TopEntitiesListResponse>(response);

                // A missing ResponseData or List throws inside the try, so that case also yields
                // null.
                return topList.ResponseData.List.Select(l => l.Id).ToList();
            }
            catch (Exception ex)
            {
                // Unlike the methods that return objects, failure here returns null, so callers
                // must null-check before using the list.
                return null;
            }
        }

        /// <summary>
        /// Reviews arrive as a generic ResponseBase whose ResponseData is a JSON string. That
        /// string is parsed by DeserializeReviews rather than by RestSharp.
        /// </summary>
        public static List<AthensGuide.Business.Models.Review> GetReviews(int objectId, Constants.PointType pointType)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("TourismObjects/GetReviews", Method.GET);

            string objectType = Constants.GetObjectTypeName(pointType);

            request.AddParameter("objectType", objectType);
            request.AddParameter("tourismObjectId", objectId);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                var reviewResponse = deserializer.Deserialize<ResponseBase>(response);

                // Any state other than Constants.ResponseState.Success returns null, just as a
                // transport failure does.
                if (reviewResponse.ResponseState != (int)Constants.ResponseState.Success)
                {
                    return null;
                }

                // The object id and the point type, cast to int, are passed down so each review
                // can be stamped with the object it was requested for.
                var reviews = DeserializeReviews(reviewResponse.ResponseData, objectId, (int)pointType);
                return reviews;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Parses ResponseData, which is expected to be an object holding a List array of review
        /// objects.
        /// </summary>
        private static List<AthensGuide.Business.Models.Review> DeserializeReviews(string responseData, int pointId, int pointType)
        {
            var json = JsonValue.Parse(responseData);

            // A missing List key returns null rather than an empty list. For example, {"List":[]}
            // yields an empty list, while {} yields null.
            if (json == null || !json.ContainsKey("List")) return null;

            // The List value is serialized back to text and parsed again. The as cast makes a
            // value that is not an array give null.
            var items = JsonValue.Parse(json["List"].ToString()) as System.Json.JsonArray;

            if (items == null) return null;

            List<AthensGuide.Business.Models.Review> reviews = new List<Business.Models.Review>();

            foreach (var item in items)
            {
                // Items that fail to convert come back null and are skipped, so one bad review
                // does not discard the rest.
                var review = DeserializeReview(item);

                if (review != null)
                {
                    // PointType and PointId are set here from the request arguments, replacing
                    // whatever DeserializeReview left.
                    review.PointType = pointType;
                    review.PointId = pointId;

                    reviews.Add(review);
                }
            }

            return reviews;
        }

        /// <summary>
        /// Maps one review object field by field. A null value falls back to an empty string or 0,
        /// and any lookup or cast exception returns null for the whole review. For example,
        /// "Rating":4.5 with "Title":null gives Rating 4.5 and Title "".
        /// </summary>
        private static AthensGuide.Business.Models.Review DeserializeReview(JsonValue reviewJson)
        {
            try
            {
                return new AthensGuide.Business.Models.Review()
                {
                    Cons = (string)(reviewJson["Cons"] ?? string.Empty),
                    Pros = (string)(reviewJson["Pros"] ?? string.Empty),
                    ReviewId = (int)(reviewJson["ReviewId"] ?? 0),
                    Rating = (float)(reviewJson["Rating"] ?? 0),
                    ReviewText = (string)(reviewJson["ReviewText"] ?? string.Empty),
                    Title = (string)(reviewJson["Title"] ?? string.Empty),
                    TravelMonth = (int)(reviewJson["TravelMonth"] ?? 0),
                    TravelYear = (int)(reviewJson["TravelYear"] ?? 0),
                    UserId = (int)(reviewJson["UserId"] ?? 0),
                    UserName = (string)(reviewJson["UserName"] ?? string.Empty)
                };
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Posts a review for one object. The user is identified by user name and password together
        /// with the social ids, all sent in the wrapped RequestData body.
        /// </summary>
        public static ResponseBase WriteReview(string username, string password, string facebookId, string twitterId, string googleId, int objectId, 
            Constants.PointType objectType, int rating, string title, string comment, string pros, string cons)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("PortalUser/CreateUserReview", Method.POST);
            request.RequestFormat = DataFormat.Json;

            JsonObject requestData = new JsonObject();
            requestData.Add("Method", "password");
            requestData.Add("UserName", username);
            requestData.Add("Password", password);

            requestData.Add("FacebookId", facebookId);
            requestData.Add("TwitterId", twitterId);
            // The social ids are always sent as keys, even when null.
            requestData.Add("GoogleId", googleId);

            requestData.Add("ObjectId", objectId);
            // ObjectType is the name of the PointType, as in GetReviews and GetTopIds.
            requestData.Add("ObjectType", Constants.GetObjectTypeName(objectType));
            requestData.Add("Rating", rating);
            requestData.Add("Title", title);
            requestData.Add("Comment", comment);
            requestData.Add("Pros", pros);
            requestData.Add("Cons", cons);

            JsonObject json = new JsonObject();
            json.Add("RequestData", requestData.ToString());
            request.AddJsonBody(json);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<ResponseBase>(response);
            }
            catch (Exception ex)
            {
                return new ResponseBase();
            }
        }

        /// <summary>
        /// Fetches hotel coupon status, passing modifiedSince unchanged.
        /// </summary>
        public static HotelCouponListResponse GetHotelCoupons(string modifiedSince)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("Hotel/CouponStatus", Method.GET);

            request.AddParameter("modifiedSince", modifiedSince);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<HotelCouponListResponse>(response);
            }
            catch (Exception ex)
            {
                return new HotelCouponListResponse();
            }
        }

        /// <summary>
        /// Asks which coupons a user can get for a hotel coupon code and a number of remaining
        /// days. All four values go in the query string.
        /// </summary>
        public static AvailableCouponsResponseBase GetAvailableCouponsForCode(int languageCode, string userId, int hotelCouponCode, int daysRemaining)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("UserCoupons/Available", Method.GET);

            request.AddParameter("userId", userId);
            request.AddParameter("lang", languageCode);
            request.AddParameter("code", hotelCouponCode);
            request.AddParameter("days", daysRemaining);
            
            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<AvailableCouponsResponseBase>(response);
            }
            catch (Exception ex)
            {
                return new AvailableCouponsResponseBase();
            }
        }

        /// <summary>
        /// Claims the given coupons for a user under one hotel coupon code.
        /// </summary>
        public static CouponsResponse ClaimCoupon(int languageCode, string userId, int hotelCouponCode, string[] claimedCouponIds)
        {
            var client = new RestClient(ServiceUris.WebService);
            // lang, userId and code are formatted into the resource path as a query string, while
            // the coupon ids travel in the body.
            var request = new RestRequest(string.Format("UserCoupons/Claim?lang={0}&userId={1}&code={2}", languageCode, userId, hotelCouponCode), Method.POST);
            // The Accept header asks for a JSON reply, which JsonDeserializer then reads.
            request.AddHeader("Accept", "application/json");
            request.RequestFormat = DataFormat.Json;
            var arr = new RestSharp.JsonArray();
            // The body is a bare JSON array of id strings, not the RequestData wrapper. For
            // example, ids "5" and "9" give ["5","9"].
            arr.AddRange(claimedCouponIds);
            // With ParameterType.RequestBody, RestSharp uses the parameter name as the body's
            // content type, which is why the name is "application/json".
            request.AddParameter("application/json", arr.ToString(), ParameterType.RequestBody);
            
            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<CouponsResponse>(response);
            }
            catch (Exception ex)
            {
                return new CouponsResponse();
            }
        }

        /// <summary>
        /// Mirrors ClaimCoupon against UserCoupons/Release, with the same query string and bare
        /// array body. The reply maps to CouponsResponse.
        /// </summary>
        public static CouponsResponse ReleaseCoupon(int languageCode, string userId, int hotelCouponCode, string[] releasedCouponIds)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest(string.Format("UserCoupons/Release?lang={0}&userId={1}&code={2}", languageCode, userId, hotelCouponCode), Method.POST);
            request.AddHeader("Accept", "application/json");
            request.RequestFormat = DataFormat.Json;
            var arr = new RestSharp.JsonArray();
            arr.AddRange(releasedCouponIds);
            request.AddParameter("application/json", arr.ToString(), ParameterType.RequestBody);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<CouponsResponse>(response);
            }
            catch (Exception ex)
            {
                return new CouponsResponse();
            }
        }

        /// <summary>
        /// Requests the extra photos of one object, identified by its type name, its id and the
        /// culture id.
        /// </summary>
        public static ExtraPhotosListResponse GetExtraPhotos(int languageId, int objectId, Constants.PointType objectType)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("TourismObjects/GetPhotos", Method.GET);

            string objectTypeName = Constants.GetObjectTypeName(objectType);

            request.AddParameter("objectType", objectTypeName);
            request.AddParameter("tourismObjectId", objectId);
            request.AddParameter("cultureId", languageId);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<ExtraPhotosListResponse>(response);
            }
            catch (Exception ex)
            {
                return new ExtraPhotosListResponse();
            }
        }

        /// <summary>
        /// Downloads raw bytes synchronously with WebClient. Any failure returns null, so a null
        /// result means no image.
        /// </summary>
        public static byte[] DownloadImage(string url)
        {
            WebClient c = new WebClient();

            try
            {
                return c.DownloadData(url);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #region social login

        /// <summary>
        /// Starts Google sign-in. It shows the OAuth2 UI and, on completion, fetches the profile
        /// and reports it through one of the two callbacks.
        /// </summary>
        public static void GoogleAuthenticate(Context context, Action socialErrorCallback, Action<string, string, string, string, string> socialSuccessCallback)
        {
            // building oauth2 authenticator will actually be used
            var auth = new OAuth2Authenticator(
                clientId: "YOUR_GOOGLE_CLIENT_ID",
                scope: "https://www.googleapis.com/auth/userinfo.email",
                authorizeUrl: new Uri(ServiceUris.GoogleSignIn),
                redirectUrl: new Uri("https://sso.city-guide.example/c/portal/google_login?cmd=token"),
                getUsernameAsync: null);

            // If authorization succeeds or is canceled, .Completed will be fired.
            auth.Completed += (sender, args) =>
            {
                string accessToken = string.Empty;

                // A cancelled or failed sign-in, or a missing access_token, goes to the error
                // callback before anything blocks the UI.
                if (!args.IsAuthenticated || !args.Account.Properties.TryGetValue("access_token", out accessToken))
                {
                    socialErrorCallback();
                    return;
                }

                // The UI is blocked only once a token is in hand, just before the profile lookup
                // starts.
                AthensGuide.Droid.Helpers.BlockUi(context);

                // GetGoogleAccount makes a blocking HTTP call, so it runs in a started task. Both
                // callbacks are then invoked from inside that task.
                Task.Factory.StartNew(() =>
                {
                    string email, googleId, firstName, lastName, gender;
                    RestWebServices.GetGoogleAccount(accessToken, out email, out googleId, out firstName, out lastName, out gender);

                    // Both the email and the Google id are required; either being null or empty
                    // counts as a failure.
                    if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(googleId))
                    {
                        socialErrorCallback();
                        return;
                    }

                    // The callback's fourth argument carries a Facebook id and the fifth a Google
                    // id, so Google passes null as the fourth. FacebookAuthenticate fills them the
                    // other way round.
                    socialSuccessCallback(email, firstName, lastName, null, googleId);
                });
            };
            // The Completed handler is attached before the UI starts, so it is in place when the
            // user finishes or cancels.
            context.StartActivity(auth.GetUI(context));
        }

        /// <summary>
        /// Starts Facebook sign-in. After authentication it reads the id, names and email from the
        /// profile endpoint.
        /// </summary>
        public static void FacebookAuthenticate(Context context, Action socialErrorCallback, Action<string, string, string, string, string> socialSuccessCallback)
        {
            // building oauth2 authenticator will actually be used
            var auth = new OAuth2Authenticator(
                clientId: "YOUR_FACEBOOK_APP_ID",
                scope: "email",
                authorizeUrl: new Uri(ServiceUris.FacebookSignIn),
                redirectUrl: new Uri("http://www.facebook.com/connect/login_success.html"),
                getUsernameAsync: null);

            // If authorization succeeds or is canceled, .Completed will be fired.
            auth.Completed += (sender, args) =>
            {
                // Only IsAuthenticated is checked here. The token stays inside args.Account, which
                // OAuth2Request uses below.
                if (!args.IsAuthenticated)
                {
                    socialErrorCallback();
                    return;
                }

                AthensGuide.Droid.Helpers.BlockUi(context);

                // The fields parameter limits the profile reply to the four values read below.
                var queryParameters = new Dictionary<string, string>
                {
                    { "fields", "id,first_name,last_name,email" }
                };

                var request = new OAuth2Request("GET", new Uri(ServiceUris.FacebookProfile), queryParameters, args.Account);
                // ContinueWith runs whether the request succeeded or faulted, so the failure case
                // is checked inside.
                request.GetResponseAsync().ContinueWith(t =>
                {
                    bool isAuthenticated = false;
                    string id = null;
                    string email = null;
                    string firstName = null;
                    string lastName = null;

                    if (t.IsFaulted)
                    {
                        // A faulted request is logged with the inner exception's message and
                        // leaves isAuthenticated false, which leads to the error callback.
                        Log.Error("Xamarin.Auth", t.Exception.InnerException.Message);
                    }
                    else
                    {
                        var json = JsonValue.Parse(t.Result.GetResponseText());

                        if (json != null)
                        {
                            // ToString on a JsonValue yields JSON text, so string values keep
                            // their quotes, and Replace strips them: "\"123\"" becomes 123. A
                            // missing key gives an empty string.
                            id = json.ContainsKey("id") ? ((object)json["id"]).ToString().Replace("\"", "") : string.Empty;
                            email = json.ContainsKey("email") ? ((object)json["email"]).ToString().Replace("\"", "") : string.Empty;
                            firstName = json.ContainsKey("first_name") ? ((object)json["first_name"]).ToString().Replace("\"", "") : string.Empty;
                            lastName = json.ContainsKey("last_name") ? ((object)json["last_name"]).ToString().Replace("\"", "") : string.Empty;

                            // Success needs both an id and an email, as with Google.
                            isAuthenticated = !string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(email);
                        }
                    }

                    if (!isAuthenticated)
                    {
                        socialErrorCallback();
                        return;
                    }

                    // The Facebook id goes in the fourth argument and the Google argument is null.
                    socialSuccessCallback(email, firstName, lastName, id, null);
                });
            };
            context.StartActivity(auth.GetUI(context));
        }

        /// <summary>
        /// Looks up a Google profile with an access token and returns its fields through out
        /// parameters instead of a response object.
        /// </summary>
        public static void GetGoogleAccount(string accessToken, out string email, out string googleId, out string firstName, out string lastName, out string gender)
        {
            var client = new RestClient(ServiceUris.GoogleProfile);
            // The token is appended to the path as the access_token query value.
            var request = new RestRequest(String.Format("oauth2/v1/userinfo?access_token={0}", accessToken));
            var response = client.Execute(request) as RestResponse;

            // All outputs start as null, so every early return leaves them null. After a
            // successful parse, missing keys become empty strings instead.
            email = googleId = firstName = lastName = gender = null;

            // A null response, a non-200 status or an empty body ends the lookup with null
            // outputs.
            if (response == null || response.StatusCode != HttpStatusCode.OK ||
                String.IsNullOrEmpty(response.Content))
                return;

            var json = JsonValue.Parse(response.Content);

            if (json == null)
                return;

            // As in the Facebook handler, ToString keeps the JSON quotes and Replace removes them.
            googleId = json.ContainsKey("id") ? ((object)json["id"]).ToString().Replace("\"", "") : string.Empty;
            email = json.ContainsKey("email") ? ((object)json["email"]).ToString().Replace("\"", "") : string.Empty;
            firstName = json.ContainsKey("given_name") ? ((object)json["given_name"]).ToString().Replace("\"", "") : string.Empty;
            lastName = json.ContainsKey("family_name") ? ((object)json["family_name"]).ToString().Replace("\"", "") : string.Empty;
            gender = json.ContainsKey("gender") ? ((object)json["gender"]).ToString().Replace("\"", "") : string.Empty;
        }

        /// <summary>
        /// Logs a user in by social identity, using the email as the user name.
        /// </summary>
        public static SocialLoginResponse SocialLogin(string email, string firstName, string lastName, string googleId, string facebookId)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("PortalUser/LoginSocial", Method.POST);
            request.RequestFormat = DataFormat.Json;

            JsonObject requestData = new JsonObject();
            requestData.Add("UserName", email);
            // A null first name or surname is sent as an empty string.
            requestData.Add("Name", firstName ?? string.Empty);
            requestData.Add("Surname", lastName ?? string.Empty);
            
            // Only the social ids that are present are added to the request.
            if (!string.IsNullOrEmpty(facebookId))
                requestData.Add("FacebookId", facebookId);
            if (!string.IsNullOrEmpty(googleId))
                requestData.Add("GoogleId", googleId);

            string md5hashSrc = string.Format("{0}-{1}-{2}", email, facebookId ?? googleId, DateTime.UtcNow.ToString("yyyyMMdd"));
            var md5 = System.Security.Cryptography.MD5.Create();
            // Encoding.ASCII turns any non-ASCII character into a question mark before hashing.
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(md5hashSrc);
            byte[] hash = md5.ComputeHash(inputBytes);

            // Convert the byte array to hexadecimal string
            StringBuilder sb = new StringBuilder();
            // Each byte becomes two uppercase hex digits, giving a 32-character string for the
            // 16-byte MD5 digest.
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }

            // Md5Hash is sent inside RequestData together with the other fields.
            requestData.Add("Md5Hash", sb.ToString());

            JsonObject json = new JsonObject();
            json.Add("RequestData", requestData.ToString());
            request.AddJsonBody(json);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<SocialLoginResponse>(response);
            }
            catch (Exception ex)
            {
                // Any failure gives a newly constructed SocialLoginResponse.
                return new SocialLoginResponse();
            }
        }

        #endregion

        /// <summary>
        /// Saves the comment for one day of a trip. TripId and DayId are numbers and Comments is
        /// the text, all in the wrapped RequestData body.
        /// </summary>
        public static ResponseBase UpdateTripDayComments(int tripId, int tripDayId, string comment)
        {
            var client = new RestClient(ServiceUris.WebService);
            var request = new RestRequest("UserTrips/UpdateTripDayComments", Method.POST);
            request.RequestFormat = DataFormat.Json;

            JsonObject requestData = new JsonObject();
            requestData.Add("TripId", tripId);
            requestData.Add("DayId", tripDayId);
            requestData.Add("Comments", comment);

            JsonObject json = new JsonObject();
            json.Add("RequestData", requestData.ToString());
            request.AddJsonBody(json);

            try
            {
                var response = client.Execute(request) as RestResponse;
                JsonDeserializer deserializer = new JsonDeserializer();
                return deserializer.Deserialize<ResponseBase>(response);
            }
            catch (Exception ex)
            {
                // Failure gives a newly constructed ResponseBase, never null.
                return new ResponseBase();
            }
        }
    }
}
