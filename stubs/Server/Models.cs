// Replacement of the app's web service and outside services: the records read from the data
// files under Data/ and kept, changed, by the server's store.
using System;
using System.Collections.Generic;

namespace CityGuide.Server
{
    // A text in each language, keyed by language code ("en", "el").
    public class Text : Dictionary<string, string>
    {
        public string In(string lang)
        {
            string value;
            if (TryGetValue(lang, out value) || TryGetValue("en", out value))
            {
                return value;
            }
            return null;
        }
    }

    public class ContentFile
    {
        public Text City { get; set; }
        public Dictionary<string, Text> Categories { get; set; }
        public Dictionary<string, Text> Amenities { get; set; }
        public List<Region> Regions { get; set; }
        public List<Place> Attractions { get; set; }
        public List<Place> Activities { get; set; }
        public List<Place> Businesses { get; set; }
        public List<Place> Events { get; set; }
        public List<Place> Hotels { get; set; }
        public List<Deletion> Deleted { get; set; }
    }

    public class Region
    {
        public int RegionId { get; set; }
        public Text Name { get; set; }
        public string Modified { get; set; }
        public List<Region> Children { get; set; }
    }

    // One tourism object of any kind; fields a kind does not use stay empty.
    public class Place
    {
        public int Id { get; set; }
        public string Kind { get; set; }
        public Text Name { get; set; }
        public Text Abstract { get; set; }
        public Text Description { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public Text Street { get; set; }
        public string Number { get; set; }
        public string ZipCode { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string WebSite { get; set; }
        public int RegionId { get; set; }
        public int CategoryId { get; set; }
        public int SubcategoryId { get; set; }
        public bool IsRecommended { get; set; }
        public float Price { get; set; }
        public int ExtraPhotos { get; set; }
        public float Rating { get; set; }
        public string Modified { get; set; }
        // activities
        public string DateFrom { get; set; }
        public string DateUntil { get; set; }
        // events: dates counted in days from the server's start
        public int StartInDays { get; set; }
        public int Days { get; set; }
        public float MinPrice { get; set; }
        // hotels
        public int Stars { get; set; }
        public List<int> Amenities { get; set; }
        public bool Pool { get; set; }
        public string CheckInTime { get; set; }
        public string CheckOutTime { get; set; }
        public string ContactPerson { get; set; }
        public string BookingUrl { get; set; }
    }

    public class Deletion
    {
        public string Type { get; set; }
        public int Id { get; set; }
        public string Date { get; set; }
    }

    public class UsersFile
    {
        public List<User> Users { get; set; }
        public List<Review> Reviews { get; set; }
        public List<FavouriteEntry> Favourites { get; set; }
        public List<Trip> Trips { get; set; }
        public List<RouteEntry> Routes { get; set; }
    }

    public class User
    {
        public int UserId { get; set; }
        public string UserGuid { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Nickname { get; set; }
        public int Gender { get; set; }
        public string BirthDate { get; set; }
        public string Avatar { get; set; }
        public string FacebookId { get; set; }
        public string TwitterId { get; set; }
        public string GoogleId { get; set; }
        public int PasswordResetRequests { get; set; }
    }

    public class Review
    {
        public int ReviewId { get; set; }
        public string ObjectType { get; set; }
        public int ObjectId { get; set; }
        public string UserGuid { get; set; }
        public float Rating { get; set; }
        public string Title { get; set; }
        public string ReviewText { get; set; }
        public string Pros { get; set; }
        public string Cons { get; set; }
        public int TravelMonth { get; set; }
        public int TravelYear { get; set; }
        public string Date { get; set; }
    }

    public class FavouriteEntry
    {
        public int EntryId { get; set; }
        public string UserGuid { get; set; }
        public string ObjectType { get; set; }
        public int ObjectId { get; set; }
        public string Date { get; set; }
    }

    // Stored in the shape the app reads (UserTrips/Synchronize), plus the owner and change date.
    public class Trip
    {
        public string UserGuid { get; set; }
        public string Modified { get; set; }
        // When set, the arrival (and the flight) are that many days after the server's start.
        public int? ArrivalInDays { get; set; }
        public int UserTripId { get; set; }
        public string Origin { get; set; }
        public string ArrivalDate { get; set; }
        public int Duration { get; set; }
        public List<int> Tags { get; set; }
        public string OriginShort { get; set; }
        public string OriginLat { get; set; }
        public string OriginLng { get; set; }
        public string FlightNb { get; set; }
        public string FlightDeparture { get; set; }
        public string FlightArrival { get; set; }
        public string OriginAirport { get; set; }
        public string DestinationAirport { get; set; }
        public string Airline { get; set; }
        public string AirlineCode { get; set; }
        public int FlightStops { get; set; }
        public List<TripDay> TripDays { get; set; }
    }

    public class TripDay
    {
        public int Id { get; set; }
        public int Order { get; set; }
        public int StayHotel { get; set; }
        public string Notes { get; set; }
        public List<DayPlanEntry> DayPlan { get; set; }
    }

    public class DayPlanEntry
    {
        public int Id { get; set; }
        public int Order { get; set; }
        public string ObjectType { get; set; }
        public int TourismObjectId { get; set; }
        public int Duration { get; set; }
        public int Distance { get; set; }
        public string TravelMode { get; set; }
    }

    public class RouteEntry
    {
        public int Id { get; set; }
        public string OwnerGuid { get; set; }
        public bool IsPublic { get; set; }
        public Text Title { get; set; }
        public Text Description { get; set; }
        public string Created { get; set; }
        public string Modified { get; set; }
        public List<RouteStopEntry> Stops { get; set; }
    }

    public class RouteStopEntry
    {
        public int StopId { get; set; }
        public int SortOrder { get; set; }
        public Text Name { get; set; }
        public int RelatedAttraction { get; set; }
        public int RelatedBusiness { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int Distance { get; set; }
        public int Duration { get; set; }
        public string TravelMode { get; set; }
    }

    public class CouponsFile
    {
        public List<CouponHotel> Hotels { get; set; }
        public List<Claim> Claims { get; set; }
    }

    public class CouponHotel
    {
        public int HotelId { get; set; }
        public int Code { get; set; }
        public List<CouponOffer> Offers { get; set; }
    }

    public class CouponOffer
    {
        public string CouponId { get; set; }
        public string CouponGuid { get; set; }
        public Text Name { get; set; }
        public Text Description { get; set; }
        public int DiscountAmount { get; set; }
        public double DiscountPercentage { get; set; }
        public int TotalAvailable { get; set; }
        public int AvailablePerUser { get; set; }
        public int TotalPersons { get; set; }
        public int BusinessId { get; set; }
        public bool IsActive { get; set; }
        public string ValidFrom { get; set; }
        public string ValidUntil { get; set; }
    }

    // A coupon a user holds: status 1 active, 4 released (the app's CouponResponseStatus).
    public class Claim
    {
        public int Id { get; set; }
        public string Barcode { get; set; }
        public string CouponId { get; set; }
        public string UserGuid { get; set; }
        public int HotelId { get; set; }
        public int Status { get; set; }
        public string ClaimDate { get; set; }
        public string ReleaseDate { get; set; }
        public string RedemptionDate { get; set; }
    }

    public class WeatherFile
    {
        public List<WeatherCondition> Conditions { get; set; }
        // Normal daily minimum and maximum (°C) of each month, January first.
        public List<float[]> Normals { get; set; }
    }

    public class WeatherCondition
    {
        public int Id { get; set; }
        public string Main { get; set; }
        public string Icon { get; set; }
        public int Clouds { get; set; }
        public Text Description { get; set; }
    }

    // A profile the sign-in stand-in created through /oauth/token.
    public class SocialIdentity
    {
        public string Provider { get; set; }
        public string Id { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
