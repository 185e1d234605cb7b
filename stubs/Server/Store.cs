// Replacement of the app's web service and outside services: the state the server keeps between
// requests (content, users, reviews, favourites, trips, routes, coupons, sign-in tokens), seeded
// from the data files and changed only through the endpoints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace CityGuide.Server
{
    /// <summary>
    /// Holds in memory the state the stub server answers from. Load reads content.json, users.json,
    /// coupons.json and weather.json once, tags each place with its kind and indexes regions by id.
    /// It also moves seeded trip dates so they fall relative to the start day. Stamp and
    /// CurrentDate keep change stamps and handed-out sync dates ordered at one-second precision, in
    /// the yyyyMMddHHmmss text format that Dates reads and writes. Sign-in tokens live in a private
    /// map that only IssueToken fills and Identity reads.
    /// </summary>
    public static class Dates
    {
        public const string Format = "yyyyMMddHHmmss";

        public static string Text(DateTime date)
        {
            return date.ToString(Format, CultureInfo.InvariantCulture);
        }

        public static DateTime? Parse(string text)
        {
            DateTime value;
            if (!string.IsNullOrEmpty(text) && DateTime.TryParseExact(text, Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                return value;
            }
            return null;
        }

        // True when the stamp is newer than the given "modified since" (none: everything is newer).
        public static bool After(string stamp, DateTime? since)
        {
            if (since == null)
            {
                return true;
            }
            var date = Parse(stamp);
            return date != null && date.Value > since.Value;
        }

        public static string Latest(IEnumerable<string> stamps)
        {
            DateTime? latest = null;
            foreach (var stamp in stamps)
            {
                var date = Parse(stamp);
                if (date != null && (latest == null || date.Value > latest.Value))
                {
                    latest = date;
                }
            }
            return latest == null ? null : Text(latest.Value);
        }
    }

    public class Store
    {
        public static readonly string[] PlaceKinds = { "attraction", "activity", "business", "event", "hotel" };

        public readonly object Sync = new object();
        public ContentFile Content { get; private set; }
        public Dictionary<int, Region> RegionsById { get; private set; }
        public List<User> Users { get; private set; }
        public List<Review> Reviews { get; private set; }
        public List<FavouriteEntry> Favourites { get; private set; }
        public List<Trip> Trips { get; private set; }
        public List<RouteEntry> Routes { get; private set; }
        public List<CouponHotel> CouponHotels { get; private set; }
        public List<Claim> Claims { get; private set; }
        public WeatherFile Weather { get; private set; }
        public DateTime Started { get; private set; }

        private readonly Dictionary<string, SocialIdentity> _tokens = new Dictionary<string, SocialIdentity>();
        private readonly Dictionary<int, string> _couponStatusChanged = new Dictionary<int, string>();
        private DateTime _issued;
        private DateTime _latest;

        public static Store Load(string dataDir)
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip };
            Func<string, string> read = name => File.ReadAllText(Path.Combine(dataDir, name));
            var content = JsonSerializer.Deserialize<ContentFile>(read("content.json"), options);
            var users = JsonSerializer.Deserialize<UsersFile>(read("users.json"), options);
            var coupons = JsonSerializer.Deserialize<CouponsFile>(read("coupons.json"), options);
            var store = new Store
            {
                Content = content,
                Users = users.Users ?? new List<User>(),
                Reviews = users.Reviews ?? new List<Review>(),
                Favourites = users.Favourites ?? new List<FavouriteEntry>(),
                Trips = users.Trips ?? new List<Trip>(),
                Routes = users.Routes ?? new List<RouteEntry>(),
                CouponHotels = coupons.Hotels ?? new List<CouponHotel>(),
                Claims = coupons.Claims ?? new List<Claim>(),
                Weather = JsonSerializer.Deserialize<WeatherFile>(read("weather.json"), options),
                Started = DateTime.UtcNow,
                RegionsById = new Dictionary<int, Region>()
            };
            content.Deleted = content.Deleted ?? new List<Deletion>();
            foreach (var kind in PlaceKinds)
            {
                foreach (var place in store.Places(kind))
                {
                    place.Kind = kind;
                }
            }
            store.IndexRegions(content.Regions);
            foreach (var trip in store.Trips.Where(t => t.ArrivalInDays != null))
            {
                var arrival = store.Started.Date.AddDays(trip.ArrivalInDays.Value).AddHours(14);
                trip.ArrivalDate = Dates.Text(arrival);
                trip.FlightArrival = Dates.Text(arrival);
                trip.FlightDeparture = Dates.Text(arrival.AddHours(-3));
            }
            return store;
        }

        private void IndexRegions(List<Region> regions)
        {
            foreach (var region in regions ?? new List<Region>())
            {
                RegionsById[region.RegionId] = region;
                IndexRegions(region.Children);
            }
        }

        public List<Place> Places(string kind)
        {
            switch (kind)
            {
                case "attraction": return Content.Attractions ?? (Content.Attractions = new List<Place>());
                case "activity": return Content.Activities ?? (Content.Activities = new List<Place>());
                case "business": return Content.Businesses ?? (Content.Businesses = new List<Place>());
                case "event": return Content.Events ?? (Content.Events = new List<Place>());
                case "hotel": return Content.Hotels ?? (Content.Hotels = new List<Place>());
                default: return null;
            }
        }

        // The app sends "" as the type of a business (its company screens have no type name).
        public static string Kind(string objectType)
        {
            var kind = string.IsNullOrEmpty(objectType) ? "business" : objectType.Trim().ToLowerInvariant();
            return PlaceKinds.Contains(kind) ? kind : null;
        }

        public Place FindPlace(string kind, int id)
        {
            var list = kind == null ? null : Places(kind);
            return list == null ? null : list.FirstOrDefault(p => p.Id == id);
        }

        // A stamp for a change made now: always later than any date handed out before, so an
        // app that synchronised with an earlier CurrentDate sees the change.
        public string Stamp()
        {
            var now = Truncate(DateTime.UtcNow);
            var stamp = now > _issued ? now : _issued.AddSeconds(1);
            if (stamp > _latest)
            {
                _latest = stamp;
            }
            return Dates.Text(stamp);
        }

        // The server's "now" for GetSyncContext: never earlier than any change stamped so far.
        public string CurrentDate()
        {
            var now = Truncate(DateTime.UtcNow);
            var current = now > _latest ? now : _latest;
            if (current > _issued)
            {
                _issued = current;
            }
            return Dates.Text(current);
        }

        private static DateTime Truncate(DateTime date)
        {
            return new DateTime(date.Ticks - date.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);
        }

        public User UserByName(string userName)
        {
            if (string.IsNullOrWhiteSpace(userName))
            {
                return null;
            }
            return Users.FirstOrDefault(u => string.Equals(u.UserName, userName.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public User UserByGuid(string guid)
        {
            if (string.IsNullOrWhiteSpace(guid))
            {
                return null;
            }
            return Users.FirstOrDefault(u => string.Equals(u.UserGuid, guid.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public User CheckPassword(string userName, string password)
        {
            var user = UserByName(userName);
            return user != null && password != null && user.Password == password ? user : null;
        }

        public User AddUser(string userName, string password, string name, string surname, int gender)
        {
            var user = new User
            {
                UserId = Users.Count == 0 ? 1 : Users.Max(u => u.UserId) + 1,
                UserGuid = Guid.NewGuid().ToString(),
                UserName = userName.Trim(),
                Password = password,
                Name = name,
                Surname = surname,
                Gender = gender
            };
            Users.Add(user);
            return user;
        }

        public static string DisplayName(User user)
        {
            if (user == null)
            {
                return "";
            }
            if (!string.IsNullOrEmpty(user.Nickname))
            {
                return user.Nickname;
            }
            return string.IsNullOrEmpty(user.Surname) ? user.Name : user.Name + " " + user.Surname.Substring(0, 1) + ".";
        }

        // Average of the object's reviews; the seeded rating when it has none.
        public float Rating(Place place)
        {
            var reviews = ReviewsOf(place.Kind, place.Id).ToList();
            if (reviews.Count == 0)
            {
                return place.Rating;
            }
            return (float)Math.Round(reviews.Average(r => r.Rating), 1);
        }

        public IEnumerable<Review> ReviewsOf(string kind, int id)
        {
            return Reviews.Where(r => r.ObjectType == kind && r.ObjectId == id);
        }

        public void TouchPlace(Place place)
        {
            place.Modified = Stamp();
        }

        public void DeletePlace(Place place)
        {
            Places(place.Kind).Remove(place);
            Content.Deleted.Add(new Deletion { Type = place.Kind, Id = place.Id, Date = Stamp() });
        }

        public IEnumerable<RouteEntry> RoutesOf(string userGuid)
        {
            return Routes.Where(r => r.IsPublic || string.Equals(r.OwnerGuid, userGuid, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerable<Claim> ClaimsOf(string userGuid)
        {
            return Claims.Where(c => string.Equals(c.UserGuid, userGuid, StringComparison.OrdinalIgnoreCase));
        }

        public CouponOffer Offer(CouponHotel hotel, string couponId)
        {
            return hotel.Offers.FirstOrDefault(o => o.CouponId == couponId);
        }

        public CouponOffer OfferOf(Claim claim)
        {
            var hotel = CouponHotels.FirstOrDefault(h => h.HotelId == claim.HotelId);
            return hotel == null ? null : Offer(hotel, claim.CouponId);
        }

        public int CurrentAvailable(CouponHotel hotel, CouponOffer offer)
        {
            return offer.TotalAvailable - Claims.Count(c => c.HotelId == hotel.HotelId && c.CouponId == offer.CouponId && c.Status == 1);
        }

        public bool OfferOpen(CouponOffer offer, DateTime now)
        {
            var from = Dates.Parse(offer.ValidFrom);
            var until = Dates.Parse(offer.ValidUntil);
            return offer.IsActive && (from == null || from.Value <= now) && (until == null || until.Value >= now);
        }

        public bool HotelHasCoupons(int hotelId)
        {
            var hotel = CouponHotels.FirstOrDefault(h => h.HotelId == hotelId);
            var now = DateTime.UtcNow;
            return hotel != null && hotel.Offers.Any(o => OfferOpen(o, now) && CurrentAvailable(hotel, o) > 0);
        }

        public void CouponStatusChanged(int hotelId)
        {
            _couponStatusChanged[hotelId] = Stamp();
        }

        public string CouponStatusDate(Place hotel)
        {
            string changed;
            _couponStatusChanged.TryGetValue(hotel.Id, out changed);
            return Dates.Latest(new[] { hotel.Modified, changed });
        }

        public string NextBarcode()
        {
            // Digits only: the app keeps just the digits of a barcode as its key.
            var next = Claims.Count == 0 ? 1 : Claims.Max(c => c.Id) + 1;
            return "80" + next.ToString("D8", CultureInfo.InvariantCulture);
        }

        public string PhotoUrl(string baseUrl, string name)
        {
            return baseUrl + "/photos/" + name + ".png";
        }

        // A photo name the server hands out: <kind>-<id>, <kind>-<id>-th, <kind>-<id>-<n> (extra
        // photo n), route-<id>, routestop-<id>.
        public bool PhotoExists(string name)
        {
            var parts = name.Split('-');
            int id;
            if (parts.Length < 2 || !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out id))
            {
                return false;
            }
            if (parts.Length == 2 && parts[0] == "route")
            {
                return Routes.Any(r => r.Id == id);
            }
            if (parts.Length == 2 && parts[0] == "routestop")
            {
                return Routes.Any(r => r.Stops.Any(s => s.StopId == id));
            }
            var place = FindPlace(Kind(parts[0]) == parts[0] ? parts[0] : null, id);
            if (place == null || parts.Length > 3)
            {
                return false;
            }
            int extra;
            return parts.Length == 2 || parts[2] == "th" ||
                   (int.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out extra) && extra >= 1 && extra <= place.ExtraPhotos);
        }

        // Profile ids are stable per provider and e-mail, like a real provider's account id.
        public static string SocialId(string provider, string email)
        {
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes(provider + ":" + email.Trim().ToLowerInvariant()));
            var digits = new StringBuilder("1");
            var length = provider == "google" ? 21 : 16;
            for (var i = 0; digits.Length < length; i++)
            {
                digits.Append((char)('0' + hash[i % hash.Length] % 10));
            }
            return digits.ToString();
        }

        public string IssueToken(string provider, string email, string firstName, string lastName)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            _tokens[token] = new SocialIdentity
            {
                Provider = provider,
                Id = SocialId(provider, email),
                Email = email.Trim(),
                FirstName = firstName ?? "",
                LastName = lastName ?? ""
            };
            return token;
        }

        /// <summary>
        /// A token stays valid until the server stops, because nothing here expires or revokes it.
        /// Google and Facebook access tokens expire.
        /// </summary>
        public SocialIdentity Identity(string provider, string token)
        {
            SocialIdentity identity;
            if (token != null && _tokens.TryGetValue(token, out identity) && identity.Provider == provider)
            {
                return identity;
            }
            return null;
        }
    }
}
