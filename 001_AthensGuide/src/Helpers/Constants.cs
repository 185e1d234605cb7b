/*
 * Holds the app's fixed values: service and sign-in settings, a two-way lookup between server type
 * strings and PointType, fixed category lists, and the enums that the rest of the app uses. Three
 * small helpers work on these values. GetObjectTypeName reverses ObjectTypeNames.
 * GetEntityIdFormat joins a language code and an id into one key. GetMainAreaId resolves a region
 * to the id of its main area. Apart from the helpers, every member is either a constant or a
 * static field that is set once at type initialisation.
 */
using System.Collections.Generic;
using System.Linq;
using AthensGuide.Business.Models;
using AthensGuide.Services;

namespace AthensGuide.Helpers
{
    public class Constants
    {
        /// <summary>
        /// The value ends with a slash, so a relative method path can be appended to it without
        /// adding a separator.
        /// </summary>
        public const string ServerName = "https://www.cityguide.example/Services/MobileService.svc/srv/";
        public const string FacebookAppId = "YOUR_FACEBOOK_APP_ID";
        public const string GoogleAppId = "YOUR_GOOGLE_CLIENT_ID";
        public const string GoogleRedirectUrl = "https://sso.cityguide.example/c/portal/google_login?cmd=token";

        /// <summary>
        /// Keys are lowercase type strings. Each PointType appears as a value at most once, and
        /// GetObjectTypeName relies on that for its reverse lookup. Types such as SeeDo or Useful
        /// have no entry here.
        /// </summary>
        public static readonly Dictionary<string, PointType> ObjectTypeNames = new Dictionary<string, PointType>
        {
            {"hotel", PointType.Hotel},
            {"attraction", PointType.Attraction},
            {"event", PointType.Event},
            {"business", PointType.Company},
            {"activity", PointType.Activity},
            {"trip", PointType.Trip},
            {"route", PointType.Route},
            {"routestop", PointType.RouteStop},
            {"coupon", PointType.Coupon}
        };

        public const string OfflineMapsUrlEnglish = "http://www.cityguide.example/userfiles/maps/attiki_offline_en.map";
        public const string OfflineMapsUrlGreek = "http://www.cityguide.example/userfiles/maps/attiki_offline_gr.map";
        
        /// <summary>
        /// Scans the values once with Contains and then again with First to get the matching key.
        /// For example, PointType.Company gives "business", while PointType.SeeDo, which has no
        /// entry, gives an empty string rather than throwing.
        /// </summary>
        public static string GetObjectTypeName(PointType pointType)
        {
            return ObjectTypeNames.Values.Contains(pointType) ? 
                ObjectTypeNames.First(otn => otn.Value == pointType).Key : 
                string.Empty;
        }
        
        /// <summary>
        /// For example, "en" with id 42 gives "en-42". Neither part is validated, so a null code
        /// gives "-42".
        /// </summary>
        public static string GetEntityIdFormat(string languageCode, int id)
        {
            return string.Format("{0}-{1}", languageCode, id); ;
        }

        /// <summary>
        /// Returns 0 when either argument is null or when no area has AreaId equal to
        /// regionInfo.RegionId. A matched area with IsMainArea above zero is itself a main area and
        /// returns its own id. Otherwise the method returns its parent: an area 7 with IsMainArea 0
        /// and MainAreaId 3 gives 3.
        /// </summary>
        public static int GetMainAreaId(List<Area> areas, RegionInfo regionInfo)
        {
            if (areas == null || regionInfo == null)
            {
                return 0;
            }

            var area = areas.FirstOrDefault(a => a.AreaId == regionInfo.RegionId);
            if (area == null)
            {
                return 0;
            }
            return (area.IsMainArea > 0) ? area.AreaId : area.MainAreaId;
        }

        #region Services data

        /// <summary>
        /// The second and third entries share the type and the PointsOfInterest category and differ
        /// only in their id lists. The first entry passes a plain 13 with no list.
        /// </summary>
        public static List<GeneralCategory> UsefulInfoCategories = new List<GeneralCategory>
        {
            new GeneralCategory(PointType.Company, false, 13, null, false),
            new GeneralCategory(PointType.Attraction, true, 
                (int) CategoryIds.PointsOfInterest, new List<int> {68, 74, 72, 71}, false),
            new GeneralCategory(PointType.Attraction, true,
                (int) CategoryIds.PointsOfInterest, new List<int> { 66, 67, 69, 70, 73, 75, 86, 87, 172 }, false)
        };

        /// <summary>
        /// The three Activity entries share ActivitiesCategoryId and differ only in the single id
        /// in their lists. The two Company entries pass plain ids with no list.
        /// </summary>
        public static List<GeneralCategory> EntertainmentCategories = new List<GeneralCategory>
        {
            new GeneralCategory(PointType.Activity, true,
                (int) CategoryIds.ActivitiesCategoryId, new List<int> {61}, true),
            new GeneralCategory(PointType.Activity, true,
                (int) CategoryIds.ActivitiesCategoryId, new List<int> {178}, true),
            new GeneralCategory(PointType.Activity, true, 
                (int) CategoryIds.ActivitiesCategoryId, new List<int> { 24 }, true),
            new GeneralCategory(PointType.Event, true, 
                (int) CategoryIds.EventsCategoryId, null, false),
            new GeneralCategory(PointType.Company, false, 
                15, null, false),
            new GeneralCategory(PointType.Company, false, 
                31, null, false)
        };

        /// <summary>
        /// Attraction ids, kept in this order.
        /// </summary>
        public static readonly List<int> TopAttractions = new List<int>
        {
            475, 505, 519, 444, 545, 493, 524, 435, 451, 472, 481, 308
        };

        #endregion

        #region Enums

        /// <summary>
        /// The alias members share values with the primary names, so Succeed equals Success and
        /// Error equals Failure. Because of that, a switch cannot have case labels for both names
        /// of the same value.
        /// </summary>
        public enum ResponseState
        {
            NotImplemented = -2,
            Failure = -1,
            Indeterminate = 0,
            Success = 1,
            NoData = 2,
            Succeed = Success,
            NotFound = NoData,
            Error = Failure,
            None = Indeterminate
        }

        /// <summary>
        /// The values 1, 2 and 4 are each a single bit.
        /// </summary>
        public enum CouponResponseStatus
        {
            commited = 1,
            redeemed = 2,
            cancelled = 4
        }

        /// <summary>
        /// Status of one coupon in the user's list; Ok (as CouponResponseStatus.commited) is a claimed
        /// coupon that still holds.
        /// </summary>
        public enum CouponStatus
        {
            Ok = 1
        }

        /// <summary>
        /// Free-of-charge filter; 0 means no filter.
        /// </summary>
        public enum IsFreeSignal
        {
            IsFree = 1
        }

        /// <summary>
        /// These are fixed numeric ids, not a sequence, so casting an arbitrary int gives an
        /// unnamed value.
        /// </summary>
        public enum LanguageIds
        {
            Greek = 69,
            English = 50,
            German = 65,
            French = 58,
            Spanish = 120,
            Russian = 98,
            Chinese = 28
        }

        public enum Amenity
        {
            ConferenceRoom = 23,
            DisabledFacilities = 25,
            Wifi = 157,
            PetFriendly = 55
        }

        /// <summary>
        /// Several names share a value: Activity, SeeDo and ActivitiesCategoryId are all 21. Which
        /// name ToString returns for such a value is not defined, so compare these as numbers
        /// rather than as names.
        /// </summary>
        public enum CategoryIds
        {
            HotelsCategoryId = 170,
            AttractionsCategoryId = 6,
            EventsCategoryId = 32,
            ProductsCategoryId = 35,
            PointsOfInterest = 39,
            RoutesCategoryId = 26,
            ActivitiesCategoryId = 21,
            BusinessCategoryId = 9,
            Activity = ActivitiesCategoryId,
            Attractions = AttractionsCategoryId,
            Events = EventsCategoryId,
            Poi = PointsOfInterest,
            SeeDo = ActivitiesCategoryId
        }

        public enum ShoppingBaseCategoryIds
        {
            Shopping = 20,
        }

        public enum FoodFunBaseCategoryIds
        {
            Food = 10,
            Coffee = 11,
            Fun = 12
        }

        /// <summary>
        /// Members after Hotel are numbered implicitly: Attraction is 2, Event is 3 and so on up to
        /// AncientMonument. Inserting a member in the middle shifts every later value and every
        /// alias bound to it.
        /// </summary>
        public enum PointType
        {
            Hotel = 1,
            Attraction,
            Event,
            Company,
            Activity,
            Trip,
            Route,
            RouteStop,
            Coupon,
            SeeDo,
            FoodFun,
            Shopping,
            Useful,
            Entertainment,
            UsefulCompany,
            UsefulAttraction,
            SeedoAttraction,
            SeedoActivity,
            EntertainmentActivity,
            EntertainmentEvent,
            EntertainmentCompany,
            Restaurant,
            Tour,
            ToursExcursions,
            EssentialServices,
            RouteAttraction,
            RouteCompany,
            Memorial,
            Historical,
            Castle,
            WaterPoint,
            MonumentStatue,
            SquareMeeting,
            MuseumGallery,
            Theater,
            ArchaeologicalSite,
            AncientMonument,

            // Other names of the members above.
            FF = FoodFun,
            FoodAndFun = FoodFun,
            FoodFunFavourites = FoodFun,
            Business = Company,
            Store = Company,
            /// <summary>
            /// Because Poi equals Attraction, GetObjectTypeName(PointType.Poi) returns
            /// "attraction", and Enum.Parse of "Poi" yields the same value.
            /// </summary>
            Poi = Attraction,
            coupon = Coupon,
            SeeAndDo = SeeDo,
            SeeDoFavourites = SeeDo,
            SeeDoAttraction = SeedoAttraction,
            SeeDoActivity = SeedoActivity,
            ShoppingFavourites = Shopping,
            UsefulInfoFavourites = Useful,
            EntertainmentFavourites = Entertainment,
            AttractionUseful = UsefulAttraction,
            UsefulInfoAttraction = UsefulAttraction,
            CompanyUseful = UsefulCompany,
            UsefulInfoCompany = UsefulCompany,
            EntertainmentAct = EntertainmentActivity,
            ActivityEntertainment = EntertainmentActivity,
            EventEntertainment = EntertainmentEvent,
            BusinessEntertainment = EntertainmentCompany,
            Sightseeing = UsefulAttraction,
            Service = UsefulCompany,
            GoOut = EntertainmentCompany
        }

        #endregion

        public const int NumberOfWeatherDays = 4;
        public const int MaxNumberOfExtraPhotos = 5;
        public const int DownloadImageWidth = 400;
        public const int DownloadThumbWidth = 100;
        /// <summary>
        /// The coordinates are stored as strings with a dot as the decimal separator. Parsing them
        /// under a culture that uses a comma would give wrong numbers unless an invariant culture
        /// is used.
        /// </summary>
        public const string CityCenterLongitude = "23.734904";
        public const string CityCenterLatitude = "37.975527";

        /// <summary>
        /// Name of the app setting entry that holds the logged-in user.
        /// </summary>
        public const string AppSettingLoggedInUser = "AppUserLoggedInUserKey";

        /// <summary>
        /// Date formats of the trip days' headers.
        /// </summary>
        public const string TripDateHeaderFormatText = "dd/MM/yyyy";
        /// <summary>
        /// dddd is the full day name, so the text depends on the current culture's day names.
        /// </summary>
        public const string TripDateHeaderFormatShortDayText = "dddd dd/MM";
    }
}
