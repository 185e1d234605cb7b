// Replacement of the app's web service (MobileService.svc/srv): users, content synchronisation,
// reviews and ratings, trips, favourites, routes and coupons, answered from the server's store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace CityGuide.Server
{
    public static class MobileService
    {
        public const string Prefix = "/Services/MobileService.svc/srv";

        private const int Success = 1;
        private const int NoData = 2;
        private const int Failure = -1;

        public static void Map(WebApplication app, Store store)
        {
            var srv = app.MapGroup(Prefix);

            // Users
            MapPost(srv, store, "/PortalUser/SignUp", SignUp);
            MapPost(srv, store, "/PortalUser/Login", Login);
            MapPost(srv, store, "/PortalUser/LoginSocial", LoginSocial);
            MapPost(srv, store, "/PortalUser/ChangePassword", ChangePassword);
            MapPost(srv, store, "/PortalUser/UpdateUserInfo", UpdateUserInfo);
            MapPost(srv, store, "/PortalUser/CreateUserReview", CreateUserReview);
            MapGet(srv, store, "/PortalUser/RequestPasswordChange", RequestPasswordChange);

            // Content
            MapGet(srv, store, "/Mobile/GetSyncContext", GetSyncContext);
            MapGet(srv, store, "/Regions/Synchronize", Regions);
            MapGet(srv, store, "/Attractions/Synchronize", (s, r) => PlacesSince(s, r, "attraction"));
            MapGet(srv, store, "/Activities/Synchronize", (s, r) => PlacesSince(s, r, "activity"));
            MapGet(srv, store, "/Business/Synchronize", (s, r) => PlacesSince(s, r, "business"));
            MapGet(srv, store, "/Events/Synchronize", (s, r) => PlacesSince(s, r, "event"));
            MapGet(srv, store, "/Hotel/Synchronize", (s, r) => PlacesSince(s, r, "hotel"));
            MapGet(srv, store, "/TourismObject/GetDeleted", GetDeleted);
            MapGet(srv, store, "/TourismObject/TopTen", TopTen);
            MapGet(srv, store, "/TourismObjects/GetRatings", GetRatings);
            MapGet(srv, store, "/TourismObjects/GetReviews", GetReviews);
            MapGet(srv, store, "/TourismObjects/GetPhotos", GetPhotos);
            MapGet(srv, store, "/Hotel/CouponStatus", CouponStatus);

            // User content
            MapGet(srv, store, "/UserTrips/Synchronize", UserTrips);
            MapPost(srv, store, "/UserTrips/UpdateTripDayComments", UpdateTripDayComments);
            MapGet(srv, store, "/Favorites/Synchronize", Favourites);
            MapGet(srv, store, "/Routes/Synchronize", UserRoutes);
            MapGet(srv, store, "/UserCoupons/Synchronize", UserCoupons);
            MapGet(srv, store, "/UserCoupons/Available", AvailableCoupons);
            srv.MapPost("/UserCoupons/Claim", async (HttpRequest r) =>
            {
                var ids = await ReadArray(r);
                lock (store.Sync)
                {
                    return ClaimCoupons(store, r, ids);
                }
            });
            srv.MapPost("/UserCoupons/Release", async (HttpRequest r) =>
            {
                var ids = await ReadArray(r);
                lock (store.Sync)
                {
                    return ReleaseCoupons(store, r, ids);
                }
            });
        }

        private static void MapGet(RouteGroupBuilder srv, Store store, string path, Func<Store, HttpRequest, IResult> handler)
        {
            srv.MapGet(path, (HttpRequest r) =>
            {
                lock (store.Sync)
                {
                    return handler(store, r);
                }
            });
        }

        // POSTs carry {"RequestData": "<json text>"}: the inner object is parsed a second time.
        private static void MapPost(RouteGroupBuilder srv, Store store, string path, Func<Store, HttpRequest, JsonObject, IResult> handler)
        {
            srv.MapPost(path, async (HttpRequest r) =>
            {
                var data = await ReadRequestData(r);
                if (data == null)
                {
                    return Fail("The request carries no RequestData object.");
                }
                lock (store.Sync)
                {
                    return handler(store, r, data);
                }
            });
        }

        #region Helpers

        private static async Task<JsonNode> ReadBody(HttpRequest r)
        {
            using (var reader = new StreamReader(r.Body, Encoding.UTF8))
            {
                var text = await reader.ReadToEndAsync();
                try
                {
                    return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
                }
                catch (JsonException)
                {
                    return null;
                }
            }
        }

        private static async Task<JsonObject> ReadRequestData(HttpRequest r)
        {
            var body = await ReadBody(r) as JsonObject;
            var inner = body == null ? null : body["RequestData"];
            if (inner is JsonObject)
            {
                return (JsonObject)inner;
            }
            if (inner is JsonValue && inner.GetValueKind() == JsonValueKind.String)
            {
                try
                {
                    return JsonNode.Parse(inner.GetValue<string>()) as JsonObject;
                }
                catch (JsonException)
                {
                    return null;
                }
            }
            return null;
        }

        private static async Task<List<string>> ReadArray(HttpRequest r)
        {
            var body = await ReadBody(r) as JsonArray;
            if (body == null)
            {
                return null;
            }
            return body.Where(n => n is JsonValue).Select(n => n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString()).ToList();
        }

        private static string Str(JsonObject data, string key)
        {
            var node = data[key];
            if (node == null)
            {
                return null;
            }
            return node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
        }

        private static int? Int(JsonObject data, string key)
        {
            int value;
            var text = Str(data, key);
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (int?)null;
        }

        private static int? QueryInt(HttpRequest r, string key)
        {
            int value;
            return int.TryParse(r.Query[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (int?)null;
        }

        private static IResult Reply(int state, string message, object data)
        {
            return ServerApp.Json(new Dictionary<string, object>
            {
                { "ResponseState", state },
                { "ResponseMessage", message ?? "" },
                { "ResponseData", data }
            });
        }

        private static IResult Fail(string message)
        {
            return Reply(Failure, message, null);
        }

        // The list envelope: {"Total": n, "List": [...]}, state 2 when the list is empty and the
        // caller treats that as "nothing new".
        private static IResult ListReply(IList<object> items, bool emptyIsNoData)
        {
            var state = items.Count > 0 || !emptyIsNoData ? Success : NoData;
            return Reply(state, "", new { Total = items.Count, List = items });
        }

        private static int LanguageId(HttpRequest r, string key = "lang")
        {
            var id = QueryInt(r, key);
            return id == 69 ? 69 : 50;
        }

        private static string LanguageCode(int languageId)
        {
            return languageId == 69 ? "el" : "en";
        }

        // "modifiedSince": empty or absent means everything; anything else must be yyyyMMddHHmmss.
        private static bool Since(HttpRequest r, out DateTime? since)
        {
            string text = r.Query["modifiedSince"];
            since = Dates.Parse(text);
            return string.IsNullOrEmpty(text) || since != null;
        }

        private static string T(Text text, string lang)
        {
            return text == null ? "" : text.In(lang) ?? "";
        }

        private static string Coord(double value)
        {
            return value.ToString("0.000000", CultureInfo.InvariantCulture);
        }

        private static string RegionGuid(int regionId)
        {
            var bytes = MD5.HashData(Encoding.ASCII.GetBytes("region-" + regionId));
            return new Guid(bytes).ToString();
        }

        private static string CategoryName(Store store, int id, string lang)
        {
            Text name;
            return store.Content.Categories != null && store.Content.Categories.TryGetValue(id.ToString(CultureInfo.InvariantCulture), out name) ? T(name, lang) : "";
        }

        private static bool ValidEmail(string text)
        {
            MailAddress address;
            return !string.IsNullOrWhiteSpace(text) && MailAddress.TryCreate(text.Trim(), out address) && address.Address == text.Trim();
        }

        #endregion

        #region Users

        private static object UserData(User user)
        {
            return new
            {
                user.UserId,
                user.UserGuid,
                user.UserName,
                user.Name,
                user.Surname,
                user.Nickname,
                user.FacebookId,
                user.TwitterId,
                user.GoogleId,
                user.Gender,
                user.BirthDate,
                user.Avatar
            };
        }

        private static IResult SignUp(Store store, HttpRequest r, JsonObject data)
        {
            var userName = Str(data, "UserName");
            var password = Str(data, "Password");
            var name = Str(data, "Name");
            var surname = Str(data, "Surname");
            if (!ValidEmail(userName))
            {
                return Fail("The user name must be an e-mail address.");
            }
            if (string.IsNullOrEmpty(password) || string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(surname))
            {
                return Fail("Password, name and surname are required.");
            }
            if (store.UserByName(userName) != null)
            {
                return Fail("A user with this e-mail already exists.");
            }
            var user = store.AddUser(userName, password, name.Trim(), surname.Trim(), Int(data, "Gender") ?? 0);
            user.Nickname = Str(data, "Nickname");
            user.BirthDate = Str(data, "BirthDate");
            user.Avatar = Str(data, "Avatar");
            return Reply(Success, "Your account has been created.", user.UserGuid);
        }

        private static IResult Login(Store store, HttpRequest r, JsonObject data)
        {
            if (Str(data, "Method") != "password")
            {
                return Fail("Unsupported sign-in method.");
            }
            var user = store.CheckPassword(Str(data, "UserName"), Str(data, "Password"));
            if (user == null)
            {
                return Fail("Invalid user name or password.");
            }
            return Reply(Success, "", UserData(user));
        }

        // The app hashes "<e-mail>-<provider id>-<UTC yyyyMMdd>" (MD5, upper-case hex); the id
        // must be the one the profile service gave for that e-mail, under its provider's key.
        private static IResult LoginSocial(Store store, HttpRequest r, JsonObject data)
        {
            var email = Str(data, "UserName");
            var facebookId = Str(data, "FacebookId");
            var googleId = Str(data, "GoogleId");
            var presented = !string.IsNullOrEmpty(facebookId) ? facebookId : googleId;
            if (!ValidEmail(email) || string.IsNullOrEmpty(presented))
            {
                return Fail("An e-mail and a social account id are required.");
            }
            var today = DateTime.UtcNow.Date;
            var hash = Str(data, "Md5Hash") ?? "";
            var hashOk = new[] { today, today.AddDays(-1), today.AddDays(1) }.Any(day =>
                Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(email + "-" + presented + "-" + day.ToString("yyyyMMdd", CultureInfo.InvariantCulture)))) == hash);
            if (!hashOk)
            {
                return Fail("The request signature is not valid.");
            }
            var provider = !string.IsNullOrEmpty(facebookId) ? "facebook" : "google";
            if (presented != Store.SocialId(provider, email))
            {
                return Fail("The social account does not belong to this e-mail.");
            }

            var user = store.UserByName(email);
            if (user == null)
            {
                // First social sign-in: an account with a generated password the app keeps.
                var password = Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant();
                user = store.AddUser(email, password, Str(data, "Name") ?? "", Str(data, "Surname") ?? "", 0);
            }
            if (provider == "facebook")
            {
                user.FacebookId = presented;
            }
            else
            {
                user.GoogleId = presented;
            }
            return Reply(Success, "", new
            {
                user.UserName,
                user.Password,
                UserId = user.UserId.ToString(CultureInfo.InvariantCulture),
                user.Name,
                user.Surname,
                user.FacebookId,
                user.GoogleId,
                user.Gender,
                user.UserGuid
            });
        }

        private static IResult ChangePassword(Store store, HttpRequest r, JsonObject data)
        {
            var user = store.CheckPassword(Str(data, "UserName"), Str(data, "OldPassword"));
            if (user == null)
            {
                return Fail("The current password is not correct.");
            }
            var newPassword = Str(data, "NewPassword");
            if (string.IsNullOrEmpty(newPassword))
            {
                return Fail("The new password is empty.");
            }
            user.Password = newPassword;
            return Reply(Success, "Your password has been changed.", null);
        }

        private static IResult UpdateUserInfo(Store store, HttpRequest r, JsonObject data)
        {
            var user = store.CheckPassword(Str(data, "ExistingUserName"), Str(data, "ExistingPassword"));
            if (user == null)
            {
                return Fail("Invalid user name or password.");
            }
            var name = Str(data, "Name");
            var surname = Str(data, "Surname");
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(surname))
            {
                return Fail("Name and surname are required.");
            }
            var newUserName = Str(data, "NewUserName");
            if (!string.IsNullOrEmpty(newUserName) && !string.Equals(newUserName, user.UserName, StringComparison.OrdinalIgnoreCase))
            {
                if (!ValidEmail(newUserName) || store.UserByName(newUserName) != null)
                {
                    return Fail("The new user name is not available.");
                }
                user.UserName = newUserName.Trim();
            }
            user.Name = name.Trim();
            user.Surname = surname.Trim();
            user.Nickname = Str(data, "Nickname") ?? "";
            // Ids are linked or kept, never cleared by an update that does not name them.
            user.FacebookId = Str(data, "FacebookId") ?? user.FacebookId;
            user.TwitterId = Str(data, "TwitterId") ?? user.TwitterId;
            user.GoogleId = Str(data, "GoogleId") ?? user.GoogleId;
            return Reply(Success, "Your profile has been updated.", null);
        }

        private static IResult RequestPasswordChange(Store store, HttpRequest r)
        {
            var user = store.UserByName(r.Query["userName"]);
            if (user == null)
            {
                return Fail("No account uses this e-mail.");
            }
            user.PasswordResetRequests++;
            return Reply(Success, "Instructions to change your password have been sent to " + user.UserName + ".", null);
        }

        private static IResult CreateUserReview(Store store, HttpRequest r, JsonObject data)
        {
            if (Str(data, "Method") != "password")
            {
                return Fail("Unsupported sign-in method.");
            }
            var user = store.CheckPassword(Str(data, "UserName"), Str(data, "Password"));
            if (user == null)
            {
                return Fail("Invalid user name or password.");
            }
            var kind = Store.Kind(Str(data, "ObjectType"));
            var place = store.FindPlace(kind, Int(data, "ObjectId") ?? 0);
            if (place == null)
            {
                return Fail("The reviewed item does not exist.");
            }
            var rating = Int(data, "Rating") ?? 0;
            var title = Str(data, "Title");
            var comment = Str(data, "Comment");
            if (rating < 1 || rating > 5 || string.IsNullOrWhiteSpace(title) || string.IsNullOrWhiteSpace(comment))
            {
                return Fail("A rating from 1 to 5, a title and a comment are required.");
            }
            store.Reviews.Add(new Review
            {
                ReviewId = store.Reviews.Count == 0 ? 1 : store.Reviews.Max(x => x.ReviewId) + 1,
                ObjectType = kind,
                ObjectId = place.Id,
                UserGuid = user.UserGuid,
                Rating = rating,
                Title = title.Trim(),
                ReviewText = comment.Trim(),
                Pros = Str(data, "Pros") ?? "",
                Cons = Str(data, "Cons") ?? "",
                Date = store.Stamp()
            });
            return Reply(Success, "Thank you for your review.", null);
        }

        #endregion

        #region Content

        private static IResult GetSyncContext(Store store, HttpRequest r)
        {
            var user = store.UserByGuid(r.Query["userid"]);
            string trips = null, favourites = null, coupons = null, routes = null;
            if (user != null)
            {
                trips = Dates.Latest(store.Trips.Where(t => t.UserGuid == user.UserGuid).Select(t => t.Modified));
                favourites = Dates.Latest(store.Favourites.Where(f => f.UserGuid == user.UserGuid).Select(f => f.Date));
                coupons = Dates.Latest(store.ClaimsOf(user.UserGuid).SelectMany(c => new[] { c.ClaimDate, c.ReleaseDate }));
                routes = Dates.Latest(store.RoutesOf(user.UserGuid).Select(x => x.Modified));
            }
            var context = new Dictionary<string, object>
            {
                { "CurrentDate", store.CurrentDate() },
                { "PoisLastModification", Dates.Latest(store.Places("attraction").Concat(store.Places("business")).Select(p => p.Modified)) },
                { "ActivitiesLastModification", Dates.Latest(store.Places("activity").Select(p => p.Modified)) },
                { "HotelsLastModification", Dates.Latest(store.Places("hotel").Select(p => p.Modified)) },
                { "EventsLastModification", Dates.Latest(store.Places("event").Select(p => p.Modified)) },
                { "RoutesLastModification", routes },
                { "FavoritesLastModification", favourites },
                { "TripLastModification", trips },
                { "CouponsLastModification", coupons },
                { "UserRoutesLastModification", routes },
                { "LastDeletion", Dates.Latest(store.Content.Deleted.Select(d => d.Date)) }
            };
            return Reply(Success, "", new { Total = 1, List = new[] { context } });
        }

        private static string RegionModified(Region region)
        {
            return Dates.Latest(new[] { region.Modified }.Concat((region.Children ?? new List<Region>()).Select(RegionModified)));
        }

        private static object AreaJson(Region region, int languageId)
        {
            var children = (region.Children ?? new List<Region>()).Select(c => AreaJson(c, languageId)).ToList();
            return new Dictionary<string, object>
            {
                { "RegionId", region.RegionId },
                { "CultureId", languageId },
                { "Name", T(region.Name, LanguageCode(languageId)) },
                { "ChildRegions", children.Count == 0 ? null : new { Total = children.Count, List = children } }
            };
        }

        private static IResult Regions(Store store, HttpRequest r)
        {
            DateTime? since;
            if (!Since(r, out since))
            {
                return Fail("modifiedSince must be yyyyMMddHHmmss.");
            }
            var languageId = LanguageId(r);
            var list = (store.Content.Regions ?? new List<Region>())
                .Where(x => Dates.After(RegionModified(x), since))
                .Select(x => AreaJson(x, languageId)).ToList();
            return ListReply(list, true);
        }

        public static Dictionary<string, object> PlaceJson(Store store, Place p, string lang, string baseUrl)
        {
            Region region;
            store.RegionsById.TryGetValue(p.RegionId, out region);
            var name = p.Kind + "-" + p.Id.ToString(CultureInfo.InvariantCulture);
            var json = new Dictionary<string, object>
            {
                { "Id", p.Id },
                { "Name", T(p.Name, lang) },
                { "Abstract", T(p.Abstract, lang) },
                { "Description", T(p.Description, lang) },
                { "Location", new { Longitude = Coord(p.Longitude), Latitude = Coord(p.Latitude) } },
                { "AddressInfo", new { Street = T(p.Street, lang), p.Number, City = T(store.Content.City, lang), p.ZipCode } },
                { "ContactInfo", new { p.Email, Fax = p.Phone, p.WebSite } },
                { "RegionInfo", region == null ? null : new { Region = T(region.Name, lang), RegionGuid = RegionGuid(region.RegionId), region.RegionId } },
                {
                    "CategoryInfo", new
                    {
                        p.CategoryId,
                        p.SubcategoryId,
                        Subcategory = CategoryName(store, p.SubcategoryId, lang),
                        Category = CategoryName(store, p.CategoryId, lang),
                        ClassName = p.Kind
                    }
                },
                { "ImageInfo", new { Thumb = store.PhotoUrl(baseUrl, name + "-th"), Image = store.PhotoUrl(baseUrl, name) } },
                { "IsRecommended", p.IsRecommended },
                { "ObjectType", p.Kind },
                { "DateInfo", p.Modified },
                { "ContentId", name },
                { "Price", p.Price }
            };
            switch (p.Kind)
            {
                case "activity":
                    json["DateFrom"] = p.DateFrom;
                    json["DateUntil"] = p.DateUntil;
                    json["RelatedAttractions"] = new object[0];
                    break;
                case "attraction":
                    json["RegionId"] = p.RegionId;
                    json["Region"] = region == null ? "" : T(region.Name, lang);
                    break;
                case "business":
                    json["BusinessGuid"] = RegionGuid(100000 + p.Id);
                    break;
                case "event":
                    var start = store.Started.Date.AddDays(p.StartInDays);
                    var end = start.AddDays(Math.Max(p.Days, 1) - 1);
                    json["StartDate"] = Dates.Text(start.AddHours(20));
                    json["EndDate"] = Dates.Text(end.AddHours(23));
                    json["DateFrom"] = json["StartDate"];
                    json["DateUntil"] = json["EndDate"];
                    json["MinPrice"] = p.MinPrice;
                    break;
                case "hotel":
                    var amenities = p.Amenities ?? new List<int>();
                    json["Amenities"] = amenities.Select(id =>
                    {
                        Text amenity = null;
                        if (store.Content.Amenities != null)
                        {
                            store.Content.Amenities.TryGetValue(id.ToString(CultureInfo.InvariantCulture), out amenity);
                        }
                        return new { ContentIds = "amenity-" + id, Id = id, Name = T(amenity, lang) };
                    }).ToList();
                    json["Stars"] = p.Stars;
                    json["Reputation"] = store.Rating(p);
                    json["TotalReviews"] = store.ReviewsOf("hotel", p.Id).Count();
                    json["HasCoupons"] = store.HotelHasCoupons(p.Id);
                    json["WiFi"] = amenities.Contains(157);
                    json["DisabledFacilities"] = amenities.Contains(25);
                    json["PetFriendly"] = amenities.Contains(55);
                    json["Pool"] = p.Pool;
                    json["CheckInTime"] = p.CheckInTime;
                    json["CheckOutTime"] = p.CheckOutTime;
                    json["ContactPerson"] = p.ContactPerson;
                    json["BookingUrl"] = p.BookingUrl;
                    break;
            }
            return json;
        }

        private static IResult PlacesSince(Store store, HttpRequest r, string kind)
        {
            DateTime? since;
            if (!Since(r, out since))
            {
                return Fail("modifiedSince must be yyyyMMddHHmmss.");
            }
            var lang = LanguageCode(LanguageId(r));
            var baseUrl = ServerApp.BaseUrl(r);
            var list = store.Places(kind).Where(p => Dates.After(p.Modified, since))
                .OrderBy(p => p.Id).Select(p => (object)PlaceJson(store, p, lang, baseUrl)).ToList();
            return ListReply(list, true);
        }

        private static IResult GetDeleted(Store store, HttpRequest r)
        {
            DateTime? since;
            if (!Since(r, out since))
            {
                return Fail("modifiedSince must be yyyyMMddHHmmss.");
            }
            var list = store.Content.Deleted.Where(d => Dates.After(d.Date, since))
                .Select(d => new { TourismObjectId = d.Id, TourismObjectType = d.Type, DeletionDate = d.Date }).ToList();
            return Reply(list.Count > 0 ? Success : NoData, "", list);
        }

        private static IResult TopTen(Store store, HttpRequest r)
        {
            var kind = Store.Kind(r.Query["objectType"]);
            if (kind == null)
            {
                return Fail("Unknown object type.");
            }
            var list = store.Places(kind).OrderByDescending(store.Rating).ThenBy(p => p.Id).Take(10)
                .Select(p => (object)new { p.Id }).ToList();
            return ListReply(list, true);
        }

        // Current average of every object whose reviews changed after modifiedSince.
        private static IResult GetRatings(Store store, HttpRequest r)
        {
            DateTime? since;
            if (!Since(r, out since))
            {
                return Fail("modifiedSince must be yyyyMMddHHmmss.");
            }
            var list = store.Reviews.GroupBy(x => new { x.ObjectType, x.ObjectId })
                .Where(g => Dates.After(Dates.Latest(g.Select(x => x.Date)), since))
                .Select(g => store.FindPlace(g.Key.ObjectType, g.Key.ObjectId))
                .Where(p => p != null)
                .OrderBy(p => p.Kind).ThenBy(p => p.Id)
                .Select(p => (object)new { ObjectId = p.Id, ObjectType = p.Kind, Rating = store.Rating(p) }).ToList();
            return ListReply(list, true);
        }

        private static IResult GetReviews(Store store, HttpRequest r)
        {
            var place = store.FindPlace(Store.Kind(r.Query["objectType"]), QueryInt(r, "tourismObjectId") ?? 0);
            if (place == null)
            {
                return Fail("Unknown object.");
            }
            var list = store.ReviewsOf(place.Kind, place.Id).OrderByDescending(x => x.Date).ThenByDescending(x => x.ReviewId).Select(x =>
            {
                var user = store.UserByGuid(x.UserGuid);
                return (object)new
                {
                    x.ReviewId,
                    x.Rating,
                    Title = x.Title ?? "",
                    ReviewText = x.ReviewText ?? "",
                    Pros = x.Pros ?? "",
                    Cons = x.Cons ?? "",
                    UserName = Store.DisplayName(user),
                    x.TravelMonth,
                    x.TravelYear,
                    UserId = user == null ? 0 : user.UserId
                };
            }).ToList();
            return Reply(Success, "", new { Total = list.Count, List = list });
        }

        private static IResult GetPhotos(Store store, HttpRequest r)
        {
            var place = store.FindPlace(Store.Kind(r.Query["objectType"]), QueryInt(r, "tourismObjectId") ?? 0);
            if (place == null)
            {
                return Fail("Unknown object.");
            }
            var lang = LanguageCode(LanguageId(r, "cultureId"));
            var baseUrl = ServerApp.BaseUrl(r);
            var list = Enumerable.Range(1, Math.Max(place.ExtraPhotos, 0)).Select(n => (object)new
            {
                PhotoFile = store.PhotoUrl(baseUrl, place.Kind + "-" + place.Id + "-" + n),
                Source = "City guide server",
                Caption = T(place.Name, lang) + " (" + n + ")",
                Copyright = "CC0"
            }).ToList();
            return ListReply(list, true);
        }

        // Hotels whose coupon state (or the hotel) changed after modifiedSince: key = hotel id,
        // value = the hotel has coupons that can be claimed now.
        private static IResult CouponStatus(Store store, HttpRequest r)
        {
            DateTime? since;
            if (!Since(r, out since))
            {
                return Fail("modifiedSince must be yyyyMMddHHmmss.");
            }
            var list = store.Places("hotel").Where(h => Dates.After(store.CouponStatusDate(h), since))
                .OrderBy(h => h.Id).Select(h => new { key = h.Id, value = store.HotelHasCoupons(h.Id) }).ToList();
            return Reply(Success, "", list);
        }

        #endregion

        #region User content

        private static IResult UserTrips(Store store, HttpRequest r)
        {
            var user = store.UserByGuid(r.Query["userId"]);
            if (user == null)
            {
                return Fail("Unknown user.");
            }
            var list = store.Trips.Where(t => t.UserGuid == user.UserGuid).OrderBy(t => t.UserTripId)
                .Select(t => (object)TripJson(store, t)).ToList();
            return ListReply(list, false);
        }

        private static Dictionary<string, object> TripJson(Store store, Trip t)
        {
            var days = (t.TripDays ?? new List<TripDay>()).OrderBy(d => d.Order).Select(d => new
            {
                d.Id,
                d.Order,
                d.StayHotel,
                Notes = d.Notes ?? "",
                DayPlan = (d.DayPlan ?? new List<DayPlanEntry>()).OrderBy(x => x.Order).Select(x =>
                {
                    var place = store.FindPlace(Store.Kind(x.ObjectType), x.TourismObjectId);
                    return new
                    {
                        x.Id,
                        x.Order,
                        ObjectId = x.ObjectType + "-" + x.TourismObjectId,
                        x.TourismObjectId,
                        ObjectType = x.ObjectType ?? "",
                        Title = place == null ? "" : T(place.Name, "en"),
                        x.Duration,
                        x.Distance,
                        TravelMode = x.TravelMode ?? "",
                        Polyline = "",
                        SegmentWaypoints = ""
                    };
                }).ToList()
            }).ToList();
            return new Dictionary<string, object>
            {
                { "UserTripId", t.UserTripId },
                { "Origin", t.Origin },
                { "ArrivalDate", t.ArrivalDate },
                { "Duration", t.Duration },
                { "Tags", t.Tags ?? new List<int>() },
                { "OriginShort", t.OriginShort },
                { "OriginLat", t.OriginLat },
                { "OriginLng", t.OriginLng },
                { "FlightNb", t.FlightNb ?? "" },
                { "FlightDeparture", t.FlightDeparture },
                { "FlightArrival", t.FlightArrival },
                { "OriginAirport", t.OriginAirport },
                { "DestinationAirport", t.DestinationAirport },
                { "Airline", t.Airline },
                { "AirlineCode", t.AirlineCode },
                { "FlightStops", t.FlightStops },
                { "TripDays", days }
            };
        }

        private static IResult UpdateTripDayComments(Store store, HttpRequest r, JsonObject data)
        {
            var trip = store.Trips.FirstOrDefault(t => t.UserTripId == (Int(data, "TripId") ?? -1));
            var day = trip == null || trip.TripDays == null ? null : trip.TripDays.FirstOrDefault(d => d.Id == (Int(data, "DayId") ?? -1));
            if (day == null)
            {
                return Fail("Unknown trip day.");
            }
            day.Notes = Str(data, "Comments") ?? "";
            trip.Modified = store.Stamp();
            return Reply(Success, "", null);
        }

        private static IResult Favourites(Store store, HttpRequest r)
        {
            var user = store.UserByGuid(r.Query["userId"]);
            if (user == null)
            {
                return Fail("Unknown user.");
            }
            var list = store.Favourites.Where(f => f.UserGuid == user.UserGuid)
                .Select(f => new { Entry = f, Place = store.FindPlace(Store.Kind(f.ObjectType), f.ObjectId) })
                .Where(x => x.Place != null).OrderBy(x => x.Entry.EntryId)
                .Select(x => (object)new
                {
                    EntryContentId = "favourite-" + x.Entry.EntryId,
                    x.Entry.EntryId,
                    x.Entry.ObjectId,
                    Type = x.Place.Kind,
                    PointName = T(x.Place.Name, "en"),
                    Abstract = T(x.Place.Abstract, "en"),
                    LastDate = x.Entry.Date,
                    Rating = store.Rating(x.Place),
                    CategoryInfo = CategoryName(store, x.Place.SubcategoryId, "en")
                }).ToList();
            return ListReply(list, false);
        }

        private static IResult UserRoutes(Store store, HttpRequest r)
        {
            var user = store.UserByGuid(r.Query["userId"]);
            if (user == null)
            {
                return Fail("Unknown user.");
            }
            var lang = LanguageCode(LanguageId(r));
            var baseUrl = ServerApp.BaseUrl(r);
            var list = store.RoutesOf(user.UserGuid).OrderBy(x => x.Id).Select(route => (object)new
            {
                route.Id,
                route.IsPublic,
                DateInfo = new { Creation = route.Created, LastModification = route.Modified },
                Title = T(route.Title, lang),
                Description = T(route.Description, lang),
                ImageInfo = new { Thumb = store.PhotoUrl(baseUrl, "route-" + route.Id), Image = store.PhotoUrl(baseUrl, "route-" + route.Id) },
                RouteStops = (route.Stops ?? new List<RouteStopEntry>()).OrderBy(s => s.SortOrder).Select(s =>
                {
                    var related = s.RelatedAttraction > 0 ? store.FindPlace("attraction", s.RelatedAttraction)
                        : s.RelatedBusiness > 0 ? store.FindPlace("business", s.RelatedBusiness) : null;
                    var own = s.Latitude != 0 && s.Longitude != 0;
                    return new
                    {
                        s.StopId,
                        s.SortOrder,
                        Name = s.Name != null ? T(s.Name, lang) : related != null ? T(related.Name, lang) : "",
                        StopLocation = new
                        {
                            Longitude = Coord(own || related == null ? s.Longitude : related.Longitude),
                            Latitude = Coord(own || related == null ? s.Latitude : related.Latitude)
                        },
                        s.RelatedAttraction,
                        s.RelatedBusiness,
                        Photo = related != null ? store.PhotoUrl(baseUrl, related.Kind + "-" + related.Id) : store.PhotoUrl(baseUrl, "routestop-" + s.StopId),
                        SegmentWaypoints = "",
                        s.Distance,
                        s.Duration,
                        TravelMode = s.TravelMode ?? "",
                        Polyline = ""
                    };
                }).ToList()
            }).ToList();
            return ListReply(list, false);
        }

        private static object CouponJson(Store store, Claim claim, string lang, string baseUrl)
        {
            var offer = store.OfferOf(claim);
            return new
            {
                claim.Id,
                Description = offer == null ? "" : T(offer.Description, lang),
                claim.Barcode,
                QRCode = baseUrl + "/qr/" + claim.Barcode + ".png",
                Title = offer == null ? "" : T(offer.Name, lang),
                ValidFrom = offer == null ? null : offer.ValidFrom,
                ValidUntil = offer == null ? null : offer.ValidUntil,
                claim.RedemptionDate,
                RelatedCompany = offer == null ? 0 : offer.BusinessId,
                claim.HotelId,
                claim.Status
            };
        }

        private static IResult UserCoupons(Store store, HttpRequest r)
        {
            var user = store.UserByGuid(r.Query["userId"]);
            if (user == null)
            {
                return Fail("Unknown user.");
            }
            var lang = LanguageCode(LanguageId(r));
            var baseUrl = ServerApp.BaseUrl(r);
            var list = store.ClaimsOf(user.UserGuid).Where(c => c.Status == 1).OrderBy(c => c.Id)
                .Select(c => CouponJson(store, c, lang, baseUrl)).ToList();
            return ListReply(list, false);
        }

        // An offer the user can claim now: open, not sold out, and below the per-user limit
        // (counting the ones already held and those taken earlier in the same claim).
        private static bool Claimable(Store store, User user, CouponHotel hotel, CouponOffer offer, int alsoTaking)
        {
            var held = store.ClaimsOf(user.UserGuid).Count(c => c.HotelId == hotel.HotelId && c.CouponId == offer.CouponId && c.Status == 1);
            var perUser = offer.AvailablePerUser > 0 ? offer.AvailablePerUser : 1;
            return store.OfferOpen(offer, DateTime.UtcNow) && store.CurrentAvailable(hotel, offer) - alsoTaking > 0 && held + alsoTaking < perUser;
        }

        private static IResult AvailableCoupons(Store store, HttpRequest r)
        {
            var user = store.UserByGuid(r.Query["userId"]);
            var hotel = store.CouponHotels.FirstOrDefault(h => h.Code == (QueryInt(r, "code") ?? -1));
            var days = QueryInt(r, "days") ?? 0;
            string error = user == null ? "Unknown user." : hotel == null ? "Invalid hotel code." : days < 1 ? "The number of days must be at least 1." : null;
            if (error != null)
            {
                return Reply(Failure, error, new object[0]);
            }
            var lang = LanguageCode(LanguageId(r));
            var today = DateTime.UtcNow.Date;
            var list = hotel.Offers.Where(o => Claimable(store, user, hotel, o, 0)).Select(o =>
            {
                var until = Dates.Parse(o.ValidUntil);
                var to = today.AddDays(days).AddSeconds(-1);
                return (object)new
                {
                    o.CouponGuid,
                    o.CouponId,
                    Name = T(o.Name, lang),
                    Description = T(o.Description, lang),
                    o.DiscountAmount,
                    o.DiscountPercentage,
                    o.TotalAvailable,
                    CurrentAvailable = store.CurrentAvailable(hotel, o),
                    AvailableForPeriod = new { DateFrom = Dates.Text(today), DateTo = Dates.Text(until != null && until.Value < to ? until.Value : to) },
                    o.AvailablePerUser,
                    o.TotalPersons,
                    o.BusinessId,
                    o.IsActive
                };
            }).ToList();
            return Reply(list.Count > 0 ? Success : NoData, "", list);
        }

        private static IResult ClaimCoupons(Store store, HttpRequest r, List<string> couponIds)
        {
            var user = store.UserByGuid(r.Query["userId"]);
            var hotel = store.CouponHotels.FirstOrDefault(h => h.Code == (QueryInt(r, "code") ?? -1));
            if (user == null || hotel == null)
            {
                return Fail(user == null ? "Unknown user." : "Invalid hotel code.");
            }
            if (couponIds == null || couponIds.Count == 0)
            {
                return Fail("No coupons were chosen.");
            }
            var offers = new List<CouponOffer>();
            foreach (var couponId in couponIds)
            {
                var offer = store.Offer(hotel, couponId);
                if (offer == null || !Claimable(store, user, hotel, offer, offers.Count(o => o == offer)))
                {
                    return Fail("Coupon " + couponId + " is not available.");
                }
                offers.Add(offer);
            }
            var lang = LanguageCode(LanguageId(r));
            var baseUrl = ServerApp.BaseUrl(r);
            var claimed = new List<object>();
            foreach (var offer in offers)
            {
                var claim = new Claim
                {
                    Barcode = store.NextBarcode(),
                    Id = store.Claims.Count == 0 ? 1 : store.Claims.Max(c => c.Id) + 1,
                    CouponId = offer.CouponId,
                    UserGuid = user.UserGuid,
                    HotelId = hotel.HotelId,
                    Status = 1,
                    ClaimDate = store.Stamp()
                };
                store.Claims.Add(claim);
                claimed.Add(CouponJson(store, claim, lang, baseUrl));
            }
            store.CouponStatusChanged(hotel.HotelId);
            return ListReply(claimed, false);
        }

        // The app sends the hotel id it stored with each coupon as the code; the hotel's coupon
        // code is accepted too.
        private static IResult ReleaseCoupons(Store store, HttpRequest r, List<string> barcodes)
        {
            var user = store.UserByGuid(r.Query["userId"]);
            var code = QueryInt(r, "code") ?? -1;
            var hotel = store.CouponHotels.FirstOrDefault(h => h.HotelId == code) ?? store.CouponHotels.FirstOrDefault(h => h.Code == code);
            if (user == null || hotel == null)
            {
                return Fail(user == null ? "Unknown user." : "Invalid hotel code.");
            }
            if (barcodes == null || barcodes.Count == 0)
            {
                return Fail("No coupons were chosen.");
            }
            var claims = new List<Claim>();
            foreach (var barcode in barcodes.Distinct())
            {
                var claim = store.ClaimsOf(user.UserGuid).FirstOrDefault(c => c.Barcode == barcode && c.HotelId == hotel.HotelId && c.Status == 1);
                if (claim == null)
                {
                    return Fail("Coupon " + barcode + " is not held by this user at this hotel.");
                }
                claims.Add(claim);
            }
            var lang = LanguageCode(LanguageId(r));
            var baseUrl = ServerApp.BaseUrl(r);
            foreach (var claim in claims)
            {
                claim.Status = 4;
                claim.ReleaseDate = store.Stamp();
            }
            store.CouponStatusChanged(hotel.HotelId);
            return ListReply(claims.Select(c => CouponJson(store, c, lang, baseUrl)).ToList(), false);
        }

        #endregion
    }
}
