/*
 * Models the service layer's replies and turns their items into Business.Models records. Most
 * reply types derive from ResponseBase, which starts in the Failure state, and hide its string
 * ResponseData behind a typed payload; list replies wrap their items in ListResponseClass together
 * with a Total. Item classes offer GetDataObject, GetHotel or similar methods that copy the wire
 * fields into local models. Ids for users, photos, addresses, parent trips, days and routes are
 * not read from the reply: the caller passes them in, so those related records have to be resolved
 * before an item is converted. Area and category replies nest their children, and their methods
 * flatten those trees recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;

namespace AthensGuide.Services
{
	public class ResponseBase
	{
		public ResponseBase()
		{
			// Starting in Failure means an instance whose ResponseState is never assigned is
			// treated as failed rather than as the enum's zero value.
			ResponseState = (int)Constants.ResponseState.Failure;
		}

		/// <summary>
		/// Holds a Constants.ResponseState value cast to int; compare it with OK or NO_CONTENT
		/// rather than with raw numbers.
		/// </summary>
		public int ResponseState { get; set; }
		public string ResponseMessage { get; set; }
		public string ResponseData { get; set; }

		/// <summary>
		/// Response states: a reply with data, and a reply with none. A reply that callers accept
		/// with a warning carries the success state, since the same sync-context reply is checked
		/// against both OK and Warning.
		/// </summary>
		public const int OK = (int)Constants.ResponseState.Success;
		public const int NO_CONTENT = (int)Constants.ResponseState.NoData;

		public enum ResponseType
		{
			Warning = (int)Constants.ResponseState.Success
		}
	}

	/// <summary>
	/// The typed list hides the base string property with new, so it is only visible through a
	/// ListReponseBase&lt;T&gt; reference; read through ResponseBase, the separate string
	/// ResponseData is returned instead.
	/// </summary>
	public class ListReponseBase<T> : ResponseBase
	{
		public new ListResponseClass<T> ResponseData { get; set; }
	}

	/// <summary>
	/// Total and List are set independently; nothing here keeps Total equal to List.Count, so a
	/// page can hold fewer items than Total.
	/// </summary>
	public class ListResponseClass<T>
	{
		public int Total { get; set; }
		public List<T> List { get; set; }
	}

	#region Login

	public class LoginResponse : ResponseBase
	{
		public new LoginResponseData ResponseData { get; set; }
	}

	public class LoginResponseData
	{
		public int UserId { get; set; }
		public string UserGuid { get; set; }
		public string UserName { get; set; }
		public string Name { get; set; }
		public string Surname { get; set; }
		public string Nickname { get; set; }
		public string FacebookId { get; set; }
		public string TwitterId { get; set; }
		public string GoogleId { get; set; }
		public int Gender { get; set; }
		public string BirthDate { get; set; }
		public string Avatar { get; set; }

		/// <summary>
		/// The login reply carries no password, so the caller supplies the one that was used to log
		/// in; Id is taken from UserGuid, not the numeric UserId, and Gender is not copied.
		/// </summary>
		public Appuser GetAppUser(string password)
		{
			return new Appuser
			{
				Id = UserGuid,
				Username = UserName,
				Password = password,
				FirstName = Name,
				LastName = Surname,
				Nickname = Nickname,
				BirthDate = BirthDate,
				Avatar = Avatar,
				FacebookId = FacebookId,
				TwitterId = TwitterId,
				GoogleId = GoogleId
			};
		}
	}

	public class SocialLoginResponse : ResponseBase
	{
		public new SocialLoginResponseData  ResponseData { get; set; }
	}

	public class SocialLoginResponseData
	{
		public string UserName { get; set; }
		public string Password { get; set; }

		public string UserId { get; set; }
		public string Name { get; set; }
		public string Surname { get; set; }
        public string FacebookId { get; set; }
        public string GoogleId { get; set; }
		public int Gender { get; set; }
		public string UserGuid { get; set; }

		/// <summary>
		/// Unlike LoginResponseData, this reply carries its own Password, so no argument is needed;
		/// Nickname, Avatar, BirthDate and Gender are left unset on the Appuser.
		/// </summary>
		public Appuser GetAppUser()
		{
			return new Appuser
			{
				Id = UserGuid,
				Username = UserName,
				Password = Password,
				FirstName = Name,
				LastName = Surname,
				FacebookId = FacebookId,
                GoogleId = GoogleId
			};
		}
	}
    #endregion

    #region UpdatedContent
    public class UpdatedContentResponse : ListReponseBase<UpdatedContentClass>
    {
    }

    public class UpdatedContentClass
    {
        /// <summary>
        /// Every stamp stays a string; nothing here parses or compares them, so their format is
        /// left to the code that reads them.
        /// </summary>
        public string CurrentDate { get; set; }
        public string PoisLastModification { get; set; }
        public string ActivitiesLastModification { get; set; }
        public string HotelsLastModification { get; set; }
        public string EventsLastModification { get; set; }
        public string RoutesLastModification { get; set; }
        public string FavoritesLastModification { get; set; }
        public string TripLastModification { get; set; }
        public string CouponsLastModification { get; set; }
        public string UserRoutesLastModification { get; set; }
        public string LastDeletion { get; set; }
    }

    /// <summary>
    /// Unlike the list replies, the payload is a bare list with no ListResponseClass wrapper and
    /// therefore no Total.
    /// </summary>
    public class DeletedListResponse : ResponseBase
    {
        public new List<DeletedResponse> ResponseData { get; set; }
    }

    public class DeletedResponse
    {
        /// <summary>
        /// Each entry names one removed object by its numeric id and type name, plus the time of
        /// removal as a string.
        /// </summary>
        public int TourismObjectId { get; set; }
        public string TourismObjectType { get; set; }
        public string DeletionDate { get; set; }
    }
    #endregion

    #region TopEntities

    public class TopEntitiesListResponse : ListReponseBase<TopEntityResponse>
    {
    }

    public class TopEntityResponse
    {
        /// <summary>
        /// Top-entity items carry only the id, so any other details must come from the stored
        /// records.
        /// </summary>
        public int Id { get; set; }
    }

	#endregion

	#region Ratings

	public class RatingsListResponse : ListReponseBase<RatingResponse>
	{
	}

	public class RatingResponse
	{
		public int ObjectId { get; set; }
		public string ObjectType { get; set; }
		/// <summary>
		/// A float score per object, keyed by ObjectId together with the ObjectType name.
		/// </summary>
		public float Rating { get; set; }
	}

	#endregion

	#region UserTrips

	public class UserTripsResponse : ListReponseBase<TripResponse>
	{
	}

	public class TripResponse
	{
		public int UserTripId { get; set; }
		public string Origin { get; set; }
		public string ArrivalDate { get; set; }
		public int Duration { get; set; }
		/// <summary>
		/// Tag ids are not copied into the Trip by GetDataObject.
		/// </summary>
		public List<int> Tags { get; set; }
		
		#region Airport Fields
		/// <summary>
		/// Origin airport data; OriginLat and OriginLng reach the Trip, while OriginShort is not
		/// copied by either conversion.
		/// </summary>
		public string OriginShort { get; set; }
		public string OriginLat { get; set; }
		public string OriginLng { get; set; }
		#endregion

		#region Flight Info Fields
		public string FlightNb { get; set; }
		public string FlightDeparture { get; set; }
		public string FlightArrival { get; set; }
		public string OriginAirport { get; set; }
		public string DestinationAirport { get; set; }
		public string Airline { get; set; }
		public string AirlineCode { get; set; }
		public int FlightStops { get; set; }
		#endregion

		#region TripDays
		/// <summary>
		/// GetDataObject does not read TripDays; each day is converted separately with
		/// TripDayResponse.GetDataObject, which needs this trip's id.
		/// </summary>
		public List<TripDayResponse> TripDays { get; set; }
		#endregion

		/// <summary>
		/// Flight details are not copied from this object; the caller passes them in as a ready
		/// string, for example built from GetFlightInfo. OriginLong is filled from OriginLng.
		/// </summary>
		public Trip GetDataObject(string userId, string flightInfo)
		{
			return new Trip
			{
				UserId = userId,
				Id = UserTripId,
				ArrivalDate = ArrivalDate,
				Origin = Origin,
				Duration = Duration,
				OriginLat = OriginLat,
				OriginLong = OriginLng,
				FlightInfo = flightInfo
			};
		}

		/// <summary>
		/// Gathers only the flight fields into one FlightInfo; the origin coordinates and
		/// OriginShort stay out of it.
		/// </summary>
		public FlightInfo GetFlightInfo()
		{
			return new FlightInfo
			{
				FlightNb = FlightNb,
				Airline = Airline,
				AirlineCode = AirlineCode,
				DestinationAirport = DestinationAirport,
				FlightArrival = FlightArrival,
				FlightDeparture = FlightDeparture,
				OriginAirport = OriginAirport,
				FlightStops = FlightStops
			};
		} 
	}

	public class TripDayResponse
	{
		public int Id { get; set; }
		public int Order { get; set; }

		public int StayHotel { get; set; }
		public string Notes { get; set; }

		public List<TripDayPlan> DayPlan { get; set; }

		/// <summary>
		/// Order is stored as DayOrder and the owning trip's id comes from the caller; DayPlan is
		/// not included and each entry needs TripDayPlan.GetDataObject with this day's Id.
		/// </summary>
		public Tripday GetDataObject(int tripId)
		{
			return new Tripday
			{
				TripId = tripId,
				Id = this.Id,
				DayOrder = this.Order,
				Notes = this.Notes,
				StayHotel = this.StayHotel,
			};
		}

	}

	public class TripDayPlan
	{
		public int Id { get; set; }
		public int Order { get; set; }
		/// <summary>
		/// Both the string ObjectId and the numeric TourismObjectId are copied as sent; neither is
		/// used to derive the other.
		/// </summary>
		public string ObjectId { get; set; }
		public int TourismObjectId { get; set; }
		public string ObjectType { get; set; }
		public string Title { get; set; }
		public int Duration { get; set; }
		public int Distance { get; set; }
		public string TravelMode { get; set; }
		public string Polyline { get; set; }
		public string SegmentWaypoints { get; set; }

		public Business.Models.TripDayPlan GetDataObject(int tripDayId)
		{
			// The type name is mapped to its numeric code through Constants.ObjectTypeNames, and a
			// name that is not a key yields 0, so an unexpected type name gives ObjectType 0
			// instead of failing the conversion.
			var objectType =
					Constants.ObjectTypeNames.ContainsKey(ObjectType) ?  (int)Constants.ObjectTypeNames[ObjectType] : 0;

			return new Business.Models.TripDayPlan
			{
				TripDayId = tripDayId,
				Id = this.Id,
				Title = this.Title,
				Duraction = this.Duration,
				ObjectId = ObjectId,
				TourismObjectId = TourismObjectId,
				ObjectType = objectType,
				Order = this.Order,
				Distance = this.Distance,
				TravelMode = this.TravelMode,
				Polyline = this.Polyline,
				SegmentWaypoints = this.SegmentWaypoints
			};
		}
	}
	#endregion

	#region Photo
	public class ExtraPhotosListResponse : ListReponseBase<ExtraPhotoResponse>
	{
	}

	/// <summary>
	/// Photo entries are plain data; no conversion to a local model happens in this class.
	/// </summary>
	public class ExtraPhotoResponse
	{
		public string PhotoFile { get; set; }
		public string Source { get; set; }
		public string Caption { get; set; }
		public string Copyright { get; set; }

	}
	#endregion

    #region Favourites

	public class FavouritesResponse : ListReponseBase<FavouritesItemResponse>
    {
    }

    public class FavouritesItemResponse
    {
        #region Top Fields
        public string EntryContentId { get; set; }
        public int EntryId { get; set; }
        public int ObjectId { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// PointName and the display fields below are not stored by GetDataObject; only ids and the
        /// type end up in the Favourite.
        /// </summary>
        public string PointName { get; set; }
        
        #endregion
        #region Bottom Fields
	    public string Abstract { get; set; }
	    public string LastDate { get; set; }
	    public float Rating { get; set; }
	    public string CategoryInfo { get; set; }

	    #endregion

	    public Business.Models.Favourite GetDataObject(string userId)
	    {
	        // Uses the same name-to-code lookup as TripDayPlan, so an unknown Type becomes 0;
	        // EntryId is turned into the string Id of the Favourite.
	        var objectType = Constants.ObjectTypeNames.ContainsKey(Type) ? (int)Constants.ObjectTypeNames[Type] : 0;
	        return new Favourite
	        {
                Id = EntryId.ToString(),
                ObjectId = ObjectId,
                ObjectType = objectType,
                UserId = userId
	        };
	    }
    }
    #endregion

    #region Coupons
    public class CouponsResponse : ListReponseBase<CouponItemResponse>
    {
    }

    public class CouponItemResponse
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Barcode { get; set; }
        public string QRCode { get; set; }
        public string Title { get; set; }
        public string ValidFrom { get; set; }
        public string ValidUntil { get; set; }
        public string RedemptionDate { get; set; }
        public int RelatedCompany { get; set; }
        public int HotelId { get; set; }
        public int Status { get; set; }

        /// <summary>
        /// Barcode must not be null, because it is split into characters before any check; the
        /// caller supplies the photo id, which defaults to 0.
        /// </summary>
        public Coupon GetDataObject(string userId, int photoId = 0)
        {
            // Keeps only characters for which Char.IsNumber is true, which includes Unicode digits
            // beyond 0–9: "AB-12 34" becomes "1234".
            string editedBarcode = new string (Barcode.ToCharArray().Where(c => Char.IsNumber(c)).ToArray());

            // If no numeric character remains, the original is kept, so "ABCD" stays "ABCD" and an
            // empty Barcode stays empty.
            if (string.IsNullOrEmpty(editedBarcode))
                editedBarcode = this.Barcode;

            // Id, QRCode and Status are not copied; RelatedCompany is stored as RelatedCompanyId.
            return new Coupon
            {
                Barcode = editedBarcode,
                UserId = userId,
                Description = this.Description,
                PhotoId = photoId,
                Title = this.Title,
                ValidFrom = this.ValidFrom,
                ValidUntil = this.ValidUntil,
                RedemptionDate = this.RedemptionDate,
                RelatedCompanyId = this.RelatedCompany,
                HotelId = this.HotelId
            };
        }
    }

    /// <summary>
    /// Does not derive from ResponseBase, so ResponseState does not start at Failure: an unset
    /// state stays 0, and the payload is a bare list without a Total.
    /// </summary>
    public class AvailableCouponsResponseBase
    {
        public List<AvailableCouponItemResponse> ResponseData { get; set; }
        public int ResponseState { get; set; }
        public string ResponseMessage { get; set; }
    }

    public class AvailableForPeriod
    {
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
    }

    public class AvailableCouponItemResponse
    {
        public string CouponGuid { get; set; }
        public string CouponId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int DiscountAmount { get; set; }
        public double DiscountPercentage { get; set; }
        public int TotalAvailable { get; set; }
        public int CurrentAvailable { get; set; }
        /// <summary>
        /// Holds the date range as strings; GetDataObject reads it without a null check, so it must
        /// be present.
        /// </summary>
        public AvailableForPeriod AvailableForPeriod { get; set; }
        public int AvailablePerUser { get; set; }
        public int TotalPersons { get; set; }
        public int BusinessId { get; set; }
        public bool IsActive { get; set; }

        public Coupon GetDataObject(string userId, int photoId = 0)
        {
            // CouponId fills both CouponId and Barcode, so this coupon's barcode is its id string.
            // The discount, availability and person counts are not copied, and RedemptionDate is
            // set to null.
            return new Coupon
            {
                CouponId = this.CouponId,
                Barcode = this.CouponId,
                UserId = userId,
                PhotoId = 0,
                Description = this.Description,
                Title = this.Name,
                ValidFrom = this.AvailableForPeriod.DateFrom,
                ValidUntil = this.AvailableForPeriod.DateTo,
                RedemptionDate = null,
                RelatedCompanyId = this.BusinessId,
            };
        }
    }

	#endregion

    #region Routes

    public class RoutesResponse : ListReponseBase<RoutesItemResponse>
    {
    }

    public class RoutesItemResponse
    {
        public int Id { get; set; }
        public bool IsPublic { get; set; }
        public DateInfoResponse DateInfo { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public ImageInfoResponse ImageInfo { get; set; }
        public List<RouteStopResponse> RouteStops { get; set; }

        /// <summary>
        /// IsPublic is stored as 1 or 0, and the main photo id comes from the caller; RouteStops,
        /// DateInfo and ImageInfo are not part of the returned Route.
        /// </summary>
        public Business.Models.Route GetDataObject(string userId, int photoId)
        {
            return new Business.Models.Route
            {
				Id = Id,
                MainPhotoId = photoId,
                IsPublic = IsPublic ? 1 : 0,
                Title = Title,
                Description = Description,
                UserId = userId
            };
        }
    }

    public class RouteStopResponse
    {
        public int StopId { get; set; }
        public int SortOrder { get; set; }
        public string Name { get; set; }
        public LocationResponse StopLocation { get; set; }
        public int RelatedAttraction { get; set; }
        public int RelatedBusiness { get; set; }
        public string Photo { get; set; }

        public string SegmentWaypoints { get; set; }

        public int Distance { get; set; }
        public int Duration { get; set; }
        public string TravelMode { get; set; }
        public string Polyline { get; set; }

        /// <summary>
        /// StopLocation must be non-null, because its Latitude and Longitude are copied without a
        /// check. The Photo string is not read here; the caller passes the stored photo's id, along
        /// with the route id.
        /// </summary>
        public Business.Models.RouteStop GetDataObject(int routeId, int photoId)
        {
            return new Business.Models.RouteStop
            {
                Id = StopId,
                RouteId = routeId,
                MainPhotoId = photoId,
                SortOrder = SortOrder,
                Name = Name,
                Latitude = this.StopLocation.Latitude,
                Longitude = this.StopLocation.Longitude,
                RelatedAttractionId = this.RelatedAttraction,
                RelatedBusinessId = this.RelatedBusiness,
                SegmentWaypoints = this.SegmentWaypoints,
                Distance = this.Distance,
                Duration = this.Duration,
                TravelMode = this.TravelMode,
                Polyline = this.Polyline
            };
        }
    }

    #endregion

    #region Hotels

    public class HotelsListResponse : ListReponseBase<HotelResponse>
    {
    }

    public class HotelResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Abstract { get; set; }
        public string Description { get; set; }
        public ContactInfo ContactInfo { get; set; }
        public RegionInfo RegionInfo { get; set; }
        public LocationResponse Location { get; set; }
        public AddressInfo AddressInfo { get; set; }
        public CategoryInfo CategoryInfo { get; set; }
        public ImageInfoResponse ImageInfo { get; set; }
        public float Price { get; set; }
        public string CheckInTime { get; set; }
        public string CheckOutTime { get; set; }
        public string ContactPerson { get; set; }
        public string BookingUrl { get; set; }
        public int Stars { get; set; }
        public float Reputation { get; set; }
        public int TotalReviews { get; set; }
        public bool HasCoupons { get; set; }
        public bool WiFi { get; set; }
        public bool DisabledFacilities { get; set; }
        public bool PetFriendly { get; set; }
        public bool Pool { get; set; }
        public bool IsRecommended { get; set; }
        public string AdditionalPhotos { get; set; }
        public string DateInfo { get; set; }
        public string ObjectType { get; set; }
        public string Tags { get; set; }
        public string ContentId { get; set; }
        public List<AmenityResponse> Amenities { get; set; }
        public string RelatedObjects { get; set; }
        public string ObjectTags { get; set; }
        public string DateFrom { get; set; }
        public string DateUntil { get; set; }
        public string Importance { get; set; }
        
        /// <summary>
        /// CategoryInfo, Location, ContactInfo and RegionInfo may be null and then fall back to 0
        /// or an empty string. Amenities has no such guard and must be non-null. WiFi, Pool,
        /// PetFriendly, DisabledFacilities, tags and dates are not copied.
        /// </summary>
        public Business.Models.Hotel GetHotel(string languageCode, int photoId, int addressId, List<Area> areas)
        {
            return new Business.Models.Hotel
            {
                Id = Constants.GetEntityIdFormat(languageCode, Id),
                HotelId = Id,
                LanguageCode = languageCode,
                Title = Name,
                Description = Description,
                ShortDescription = Abstract,
                MainCategoryId = this.CategoryInfo != null ? this.CategoryInfo.CategoryId : 0,
                SubCategoryId = this.CategoryInfo != null ? this.CategoryInfo.SubcategoryId : 0,
                Longitude = Location != null ? Location.Longitude : string.Empty,
                Latitude = Location != null ? Location.Latitude : string.Empty,
                AmenityIds = HelperFunctions.ListToCommaSepString(Amenities.Select(a => a.Id).ToList()),
                HasCoupons = HasCoupons ? 1 : 0,
                Phone = this.ContactInfo != null ? this.ContactInfo.Fax : string.Empty,
                Url = this.ContactInfo != null ? HelperFunctions.IsValidUrl(this.ContactInfo.WebSite) ? this.ContactInfo.WebSite : string.Empty : string.Empty, 
                CheckInTime = CheckInTime,
                CheckOutTime = CheckOutTime,
                Email = this.ContactInfo != null ? this.ContactInfo.Email : string.Empty,
                BookingUrl = HelperFunctions.IsValidUrl(BookingUrl) ? BookingUrl : string.Empty,
                ContactPerson = ContactPerson,
                Stars = Stars,
                Reputation = Reputation,
                Price = Price,
                AreaId = this.RegionInfo != null ? this.RegionInfo.RegionId : 0,
                MainAreaId = Constants.GetMainAreaId(areas, this.RegionInfo),
                TotalReviews = TotalReviews,
                MainPhotoId = photoId,
                AddressId = addressId,
                IsRecommended = IsRecommended ? 1 : 0
            };
        }
    }

    public class AmenityResponse
    {
        public string ContentIds { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
    }
    #endregion

    #region HotelCoupons

    public class HotelCouponListResponse
    {
        public List<HotelCouponResponse> ResponseData { get; set; }
    }

    public class HotelCouponResponse
    {
        /// <summary>
        /// Each entry is a bare key/value pair; the list type has no ResponseState or message.
        /// </summary>
        public int key { get; set; }
        public bool value { get; set; }
    }
	#endregion
	#region Area

	public class AreaListResponse : ListReponseBase<AreaResponse>
	{
	}

	public class AreaResponse
	{
		public int RegionId { get; set; }
		public int CultureId { get; set; }
		public string Name { get; set; }

		public ListResponseClass<AreaResponse> ChildRegions { get; set; }

		/// <summary>
		/// Builds the row for this region itself, marked with IsMainArea 1 and with no MainAreaId
		/// set.
		/// </summary>
		public Business.Models.Area GetMainArea(string languageCode)
		{
			return new Business.Models.Area
			{
				Id = Constants.GetEntityIdFormat(languageCode, RegionId),
				AreaId = RegionId,
				LanguageCode = languageCode,
				Title = Name,
				IsMainArea=1
			};
		}

		/// <summary>
		/// Flattens the whole child tree depth first, adding each child before its own descendants.
		/// Every level receives the same mainAreaId that was passed in, not its immediate parent's
		/// id: for main area 1 with child 2, whose child is 3, the result is [2, 3], both with
		/// MainAreaId 1. This region itself is not in the list.
		/// </summary>
		public List<Business.Models.Area> GetSubAreas(string languageCode, int mainAreaId) 
		{
			// No children ends the recursion with an empty list; when ChildRegions is present, its
			// List must be non-null for the loop.
			if(ChildRegions == null)
				return new List<Business.Models.Area>();

			var list = new List<Business.Models.Area>();

			foreach(var a in ChildRegions.List)
			{
                list.Add(new Business.Models.Area
                {
                    Id = Constants.GetEntityIdFormat(languageCode, a.RegionId),
                    AreaId = a.RegionId,
                    LanguageCode = languageCode,
                    Title = a.Name,
                    IsMainArea=0,
                    MainAreaId=mainAreaId
                });
                list.AddRange(a.GetSubAreas(languageCode, mainAreaId));
			}

            return list;
		}

        /// <summary>
        /// Same depth-first flattening as GetSubAreas, but MainAreaId is not set, so every
        /// descendant gets IsMainArea 0 and the default MainAreaId. The empty case returns a
        /// LinkedList, which callers only see as an IEnumerable.
        /// </summary>
        public IEnumerable<Area> GetDataObjects(string languageCode)
        {
            if (ChildRegions == null)
                return new LinkedList<Area>();

            var list = new List<Area>();

            foreach (var a in ChildRegions.List)
            {
                list.Add(new Area
                {
                    Id = Constants.GetEntityIdFormat(languageCode, a.RegionId),
                    AreaId = a.RegionId,
                    LanguageCode = languageCode,
                    Title = a.Name,
                    IsMainArea=0
                });
                list.AddRange(a.GetDataObjects(languageCode));
            }

            return list;
        }
	}
	#endregion
	#region Category

	public class CategoryListResponse : ListReponseBase<CategoryResponse>
	{
	}

	public class CategoryResponse
	{
		public int CategoryId { get; set; }
		public int CultureId { get; set; }
		public string Name { get; set; }
		public string Icon { get; set; }
		public string Description { get; set; }
		public string DateInfo { get; set; }
        public int ParentCategoryId { get; set; }

		public ListResponseClass<CategoryResponse> ChildCategories { get; set; }

		public IEnumerable<CategoryFoodFun> GetFoodFunCategories(string languageCode, int baseCategory = 0, int subCategory = 0)
		{
			// The current category always comes first and is tagged with the base and sub ids
			// received from its parent, before those ids are updated for its children.
			var list = new List<CategoryFoodFun>() {GetFoodFunCategory(languageCode, baseCategory, subCategory)};

			if (ChildCategories == null )
				return list;
			
			// The first zero slot is filled with this category's id: the root sets the base, its
			// children set the sub, and deeper levels keep both unchanged. For root 10, child 20,
			// grandchild 30 and great-grandchild 40, the results are 10 (0,0), 20 (10,0), 30
			// (10,20) and 40 (10,20).
			if (baseCategory == 0)
				baseCategory = CategoryId;
			else if (subCategory == 0)
				subCategory = CategoryId;

            foreach (var child in ChildCategories.List)
			{
				list.AddRange(child.GetFoodFunCategories(languageCode, baseCategory, subCategory));
			}

			return list;
		}

		private CategoryFoodFun GetFoodFunCategory(string languageCode, int baseCategory, int subCategory) 
		{
			return new CategoryFoodFun
			{
				Id = Constants.GetEntityIdFormat(languageCode, CategoryId),
				LanguageCode = languageCode,
				Name = Name,
				CategoryId = CategoryId,
				BaseCategoryId = baseCategory,
				SubCategoryId = subCategory
			};
		}

		/// <summary>
		/// Visits only the direct children and tags each one with this category's id as CategoryId;
		/// grandchildren are not visited.
		/// </summary>
		public IEnumerable<SubCategory> GetSubCategories(string languageCode) 
		{
			var list = new List<SubCategory>();

			if (ChildCategories == null)
				return list;

			foreach (var c in ChildCategories.List)
			{
                list.Add(c.GetSubCategory(languageCode, CategoryId));
			}

			return list;
		}

		/// <summary>
		/// Id joins the language code with this category's own id; SubCategoryId is this category
		/// and CategoryId is the given parent.
		/// </summary>
		private SubCategory GetSubCategory(string languageCode, int parentCategoryId) 
		{
			return new SubCategory
			{
				Id = Constants.GetEntityIdFormat(languageCode, CategoryId),
				SubCategoryId = CategoryId,
                CategoryId = parentCategoryId,
                LanguageCode = languageCode,
                Name = Name
			};
		}

		/// <summary>
		/// Recursive variant that tags every descendant at any depth with the same
		/// parentCategoryId, in depth-first order.
		/// </summary>
		private IEnumerable<SubCategory> GetChildSubCategories(string languageCode, int parentCategoryId) 
		{
			var list = new List<SubCategory>();

			if (ChildCategories == null)
				return list;

            foreach (var c in ChildCategories.List)
            {
                list.Add(c.GetSubCategory(languageCode, parentCategoryId));
                list.AddRange(c.GetChildSubCategories(languageCode, parentCategoryId));
            }

            return list;
		}
	}


	#endregion
	#region Attraction

	public class AttractionListResponse : ListReponseBase<AttractionResponse>
	{
	}

	public class AttractionResponse
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string Abstract { get; set; }

		public RegionInfo RegionInfo { get; set; }
		public LocationResponse Location { get; set; }
		public AddressInfo AddressInfo { get; set; }
		public ContactInfo ContactInfo { get; set; }
		public CategoryInfo CategoryInfo { get; set; }
		public ImageInfoResponse ImageInfo { get; set; }

		public string DateFrom { get; set; }
		public string DateUntil { get; set; }
		public float Price { get; set; }
		public bool IsRecommended { get; set; }
		public string ObjectType { get; set; }
		public string ContentId { get; set; }
		public string DateInfo { get; set; }
		public string AdditionalPhotos { get; set; }
		public string Region { get; set; }
		public int RegionId { get; set; }
		public string RelatedActivities { get; set; }
		public string Tags { get; set; }
		public string AlternateName { get; set; }
		public string RelatedObjects { get; set; }
		public string ObjectTags { get; set; }
		public string Importance { get; set; }

        /// <summary>
        /// Uses the same language-qualified Id and the same null fallbacks as
        /// HotelResponse.GetHotel. When ContactInfo exists, WebSite is copied as sent; address and
        /// photo ids come from the caller, and the areas list feeds GetMainAreaId.
        /// </summary>
        public Attraction GetDataObject(string languageCode, int addressId, int photoId, List<Area> areas)
		{
			return new Attraction
			{
                Id = Constants.GetEntityIdFormat(languageCode, Id),
				AttractionId = Id,
				LanguageCode = languageCode,
				Title = Name,
				ShortDescription = Abstract,
				Description = Description,
				MainCategoryId = this.CategoryInfo != null ? this.CategoryInfo.CategoryId : 0,
				SubCategoryId = this.CategoryInfo != null ? this.CategoryInfo.SubcategoryId : 0,
				Longitude = Location != null ? Location.Longitude : String.Empty,
				Latitude = Location != null ? Location.Latitude : String.Empty,
				AreaId = this.RegionInfo != null ? this.RegionInfo.RegionId : 0,
				MainAreaId = Constants.GetMainAreaId(areas, this.RegionInfo),
				AddressId = addressId,
				MainPhotoId = photoId,
				Url = this.ContactInfo != null ? this.ContactInfo.WebSite : String.Empty,
				Phone = this.ContactInfo != null ? this.ContactInfo.Fax : String.Empty,
				Email = this.ContactInfo != null ? this.ContactInfo.Email : String.Empty,
				IsRecommended = IsRecommended ? 1 : 0
			};
		}
	}

	#endregion

    #region BusinessCompany

    /// <summary>
    /// List reply whose items are CompanyResponse entries; no conversion is defined here.
    /// </summary>
    public class CompanyListResponse : ListReponseBase<CompanyResponse>
    {
    }

    #endregion
}
