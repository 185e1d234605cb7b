/*
 * Read-only SQLite queries for hotels, nearby places, family categories, routes and trip days, all
 * made through the shared _conn. Most methods load one table's rows for a language into a list,
 * filter them in memory by HelperFunctions.DistanceTo and by a GeneralCategory's SubCategories,
 * and then pass the survivors to an AddLiveInfoTo method. Route methods pair each RouteStop with
 * its Attraction or Activity row and fill in its time label, address and area. Trip methods walk
 * from the start date to the end date inclusive and build one entry per day; GetTripDaysActivities
 * also needs the trip field set first.
 */
using System;
using System.Linq;
using AthensGuide.Helpers;
using SQLite.Net;
using SQLite.Net.Async;
using SQLiteNetExtensions.Extensions;
using System.Collections.Generic;
using AthensGuide.Business.Models;
using System.Runtime.Serialization.Json;
using SQLiteNetExtensions;
using AthensGuide.Services;
using static AthensGuide.Helpers.Enumerations;

namespace AthensGuide.Data
{
    public partial class Database :IDisposable
    {
        /// <summary>
        /// The connection under the name this piece reads it by.
        /// </summary>
        private SQLiteConnection _conn
        {
            // Every query below reads through this getter, so all of them share the one
            // _sqlConnection.
            get { return _sqlConnection; }
        }

        /// <summary>
        /// The trip whose activities GetTripDaysActivities lists.
        /// </summary>
        private Trip trip;

        #region Hotel

        /// <summary>
        /// Returns hotels in filter.LanguageCode that lie within filter.HotelDistance of the point
        /// and pass each hotel filter. An empty area or star list, or a zero amenity flag, lets
        /// every hotel through. Example: HotelAreas "3,7" keeps hotels whose MainAreaId is 3 or 7,
        /// and HotelWifi 1 keeps only hotels whose Amenities hold the Wifi value.
        /// </summary>
        public IEnumerable<Hotel> GetHotelsInDistance(double distanseInMeters, double latitude, double longitude, Filter filter)
        {
            // The Hotel rows in the filter's language are loaded before the distance test, because
            // DistanceTo cannot be turned into SQL.
            List<Hotel> hotels = (from hotel in _conn.Table<Hotel>()
                                  where hotel.LanguageCode == filter.LanguageCode
                                  select hotel).AsEnumerable().Where(h => (HelperFunctions.DistanceTo(latitude, longitude, h.Latitude, h.Longitude) * 1000) < filter.HotelDistance).ToList();
            AddLiveInfoToHotels(hotels, filter.LanguageCode);
            // The comma lists are parsed once, before the Where. Int32.Parse throws
            // FormatException on any piece that is not a number, such as the empty piece after a
            // trailing comma.
            List<int> hotelAreas = !string.IsNullOrEmpty(filter.HotelAreas) ? filter.HotelAreas.Split(',').Select(Int32.Parse).ToList() : new List<int>();
            List<int> hotelCategories = !string.IsNullOrEmpty(filter.HotelCategories) ? filter.HotelCategories.Split(',').Select(Int32.Parse).ToList() : new List<int>();
            // The star test compares the hotel's Stars with the HotelCategories numbers. Each of
            // the four amenity tests needs the matching Constants.Amenity value in Amenities.
            return hotels.Where(h =>
                (string.IsNullOrEmpty(filter.HotelAreas) || hotelAreas.Contains(h.MainAreaId)) &&
                (string.IsNullOrEmpty(filter.HotelCategories) || hotelCategories.Contains(h.Stars)) &&
                (filter.HotelAmea == 0 || h.Amenities.Contains((int)Constants.Amenity.DisabledFacilities)) &&
                (filter.HotelPetFriendly == 0 || h.Amenities.Contains((int)Constants.Amenity.PetFriendly)) &&
                (filter.HotelConferenceRoom == 0 || h.Amenities.Contains((int)Constants.Amenity.ConferenceRoom)) &&
                (filter.HotelWifi == 0 || h.Amenities.Contains((int)Constants.Amenity.Wifi)));
        }

        /// <summary>
        /// Adds each HotelAssignedImage row of the language to a new list and returns it; a
        /// language with no rows gives an empty list.
        /// </summary>
        public List<HotelAssignedImage> GetRouteHotelAssignedImages(string languageCode)
        {
            List<HotelAssignedImage> images = new List<HotelAssignedImage>();
            var assignedImages = this._conn.Table<HotelAssignedImage>().Where(t => t.LanguageCode.Equals(languageCode)).ToList();
            foreach (var image in assignedImages)
            {
                images.Add(image);
            }
            return images;
        }

        /// <summary>
        /// Returns null when no Hotel row has this language and HotelId. Otherwise the star, price
        /// and reputation bounds are taken over every Hotel row in all languages, and the returned
        /// row's Stars is shifted up by one.
        /// </summary>
        public Hotel GetHotelById(string languageCode, int hotelId)
        {
            var elementInfo = (from element in _conn.Table<Hotel>()
                               where
                                   element.LanguageCode.Equals(languageCode) &&
                                   element.HotelId.Equals(hotelId)
                               select element
             ).FirstOrDefault();
            if (elementInfo != null)
            {
                var minStars = _conn.Table<Hotel>().Min(t => t.Stars);
                var maxStars = _conn.Table<Hotel>().Max(t => t.Stars);
                var minPrice = _conn.Table<Hotel>().Min(t => t.Price);
                var maxPrice = _conn.Table<Hotel>().Max(t => t.Price);
                var minRating = _conn.Table<Hotel>().Min(t => t.Reputation);
                var maxRating = _conn.Table<Hotel>().Max(t => t.Reputation);

                AddLiveInfoToHotels(new List<Hotel>() { elementInfo }, languageCode);
                elementInfo.Stars = elementInfo.Stars + 1;
                // Dividing by 1.0 makes the span a double, and adding one counts both ends: stored
                // Stars from 0 to 4 give MaxStars 5, and a hotel stored at 2 comes back with Stars
                // 3.
                elementInfo.MaxStars = ((maxStars - minStars) / 1.0) + 1;
                elementInfo.MinPricePoi = Convert.ToInt32(minPrice);
                elementInfo.MaxPricePoi = Convert.ToInt32(maxPrice);
                elementInfo.MinRatingPoi = Convert.ToInt32(minRating);
                elementInfo.MaxRatingPoi = Convert.ToInt32(maxRating);
            }
            return elementInfo;
        }

        public IEnumerable<Hotel> GetHotelByCompanyId(int? companyId, string languageCode)
        {
            // ToList runs the query once, so enumerating the result again does not re-read the
            // table.
            return this._conn.Table<Hotel>().Where(t => t.CompanyId.Equals(companyId) && t.LanguageCode.Equals(languageCode)).ToList().AsEnumerable();
        }

        #endregion

        #region Attractions & Activities

        /// <summary>
        /// Returns attractions first, then activities, as plain objects, and callers tell them
        /// apart by type. Each half runs its own query, and both lists are filled before Concat is
        /// called.
        /// </summary>
        public IEnumerable<object> GetAttractionsAndActivitiesInDistance(double distanseInMeters, double latitude, double longitude, string languageCode)
        {
            return GetAttractionsInDistance(distanseInMeters, latitude, longitude, languageCode).Concat<object>(
                GetActivitiesInDistance(distanseInMeters, latitude, longitude, languageCode));
        }

        public IEnumerable<Attraction> GetAttractionsInDistance(double distanseInMeters, double latitude, double longitude, string languageCode)
        {
            // Only rows with IsRecommended equal to 1 are read. The radius test runs in memory
            // after AsEnumerable: DistanceTo's value is multiplied by 1000 and must be strictly
            // below distanseInMeters, so a value of 0.8 becomes 800 and passes a 1000 radius,
            // while 1.0 does not.
            List<Attraction> attractions = (from attr in _conn.Table<Attraction>()
                                            where attr.LanguageCode == languageCode & attr.IsRecommended == 1
                                            select attr).AsEnumerable().Where(
                                            attr => (HelperFunctions.DistanceTo(latitude, longitude, attr.Latitude, attr.Longitude) * 1000) < distanseInMeters).ToList();
            AddLiveInfoToAttractions(attractions, languageCode);
            return attractions;
        }

        public IEnumerable<Activity> GetActivitiesInDistance(double distanseInMeters, double latitude, double longitude, string languageCode)
        {
            // Unlike attractions, activities are not limited to recommended rows; the same
            // in-memory radius test applies.
            List<Activity> activities = (from attr in _conn.Table<Activity>()
                                         where attr.LanguageCode == languageCode
                                         select attr).AsEnumerable().Where(
                                            attr => (HelperFunctions.DistanceTo(latitude, longitude, attr.Latitude, attr.Longitude) * 1000) < distanseInMeters).ToList();
            AddLiveInfoToActivities(activities, languageCode);
            return activities;
        }


        /// <summary>
        /// GetAttractionInfoForCategory method. Given the category id the desired information is returned.
        /// </summary>
        public IEnumerable<Attraction> GetAttractionInfoForCategory(string languageCode, GeneralCategory infoCategory)
        {
            // Keeps rows whose SubCategoryId is in infoCategory.SubCategories, in table order and
            // with no distance limit. An empty SubCategories list gives an empty result.
            var attractions = new List<Attraction>();
            // Reads rows in the requested language only.
            var allAttractions = _conn.Table<Attraction>().Where(t => t.LanguageCode.Equals(languageCode)).ToList();
            foreach (var item in allAttractions)
            {
                if (infoCategory.SubCategories.Contains(item.SubCategoryId))
                {
                    attractions.Add(item);
                }
            }
            AddLiveInfoToAttractions(attractions, languageCode);

            return attractions;
        }

        /// <summary>
        /// GetSubCategoriesInfoForCategory method. Given the category id the desired information is returned.
        /// </summary>
        public IEnumerable<SubCategory> GetSubCategoriesInfoForCategory(string languageCode, GeneralCategory infoCategory)
        {
            // Uses the same in-memory SubCategoryId match as the attraction variant, over
            // SubCategory rows, with no live-info step.
            var categories = new List<SubCategory>();
            // Reads rows in the requested language only.
            var allCategories = _conn.Table<SubCategory>().Where(t => t.LanguageCode.Equals(languageCode)).ToList();
            foreach (var item in allCategories)
            {
                if (infoCategory.SubCategories.Contains(item.SubCategoryId))
                {
                    categories.Add(item);
                }
            }

            return categories;
        }

        /// <summary>
        /// GetFoodEntertainmentInfoForCategory method. Given the category id the desired information is returned.
        /// </summary>
        public IEnumerable<CategoryFoodFun> GetFoodEntertainmentInfoForCategory(string languageCode, GeneralCategory infoCategory)
        {
            var categories = new List<CategoryFoodFun>();
            // Matches on CategoryId, not on SubCategoryId, against the category's SubCategories
            // list, in the requested language only.
            var allCategories = _conn.Table<CategoryFoodFun>().Where(t => t.LanguageCode.Equals(languageCode)).ToList();
            foreach (var item in allCategories)
            {
                if (infoCategory.SubCategories.Contains(item.CategoryId))
                {
                    categories.Add(item);
                }
            }

            return categories;
        }

        /// <summary>
        /// Unlike the four-argument overload, this reads recommended and other attractions alike.
        /// The radius test runs first, then the SubCategoryId match, then live info on what is
        /// left.
        /// </summary>
        public IEnumerable<Attraction> GetAttractionsInDistance(double distanseInMeters, double latitude, double longitude, string languageCode, GeneralCategory category)
        {
            List<Attraction> attractions = new List<Attraction>();
            var allAttractions = (from attr in _conn.Table<Attraction>()
                                  where attr.LanguageCode == languageCode
                                  select attr).AsEnumerable().Where(
                                      attr => (HelperFunctions.DistanceTo(latitude, longitude, attr.Latitude, attr.Longitude) * 1000) < distanseInMeters).ToList();
            foreach (var item in allAttractions)
            {
                if (category.SubCategories.Contains(item.SubCategoryId))
                {
                    attractions.Add(item);
                }
            }
            AddLiveInfoToAttractions(attractions, languageCode);
            return attractions;
        }

        /// <summary>
        /// GetCompaniesInDistance. Return companies for useful info and food and fun selected category.
        /// </summary>
        /// <param name="distanseInMeters">the redius of user's location</param>
        /// <param name="latitude">user's latitude location</param>
        /// <param name="longitude">user's longitude location</param>
        public IEnumerable<Company> GetCompaniesInDistance(double distanseInMeters, double latitude, double longitude, string languageCode, GeneralCategory category)
        {
            // Works in the same order as the attraction overload: language in the query, radius
            // and SubCategoryId in memory, then AddLiveInfoToCompanies on the survivors.
            List<Company> companies = new List<Company>();
            var allCompanies = (from attr in _conn.Table<Company>()
                                  where attr.LanguageCode == languageCode
                                  select attr).AsEnumerable().Where(
                                     attr => (HelperFunctions.DistanceTo(latitude, longitude, attr.Latitude, attr.Longitude) * 1000) < distanseInMeters).ToList();
            foreach (var item in allCompanies)
            {
                if (category.SubCategories.Contains(item.SubCategoryId))
                {
                    companies.Add(item);
                }
            }
            AddLiveInfoToCompanies(companies, languageCode);
            return companies;
        }

        #endregion

        #region Family

        #region Get Attractions

        #region FamilyExplore

        /// <summary>
        /// Returns the rows whose AttractionId is in attractionIds, in table order rather than list
        /// order. Ids with no row in the language are dropped, repeated ids give one row, and no
        /// live info is added.
        /// </summary>
        public IEnumerable<Attraction> GetAttractionsById(List<int> attractionIds, string languageCode)
        {
            List<Attraction> attractions = _conn.Table<Attraction>().Where(t => t.LanguageCode.Equals(languageCode)).ToList();

            List<Attraction> result = new List<Attraction>();
            foreach (var item in attractions)
            {
                if (attractionIds.Contains(item.AttractionId))
                {
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Narrows the language's attractions to the category's subcategories, then keeps those
        /// within filter.UsefulInfoDistance of the string coordinates, then applies the user's area
        /// and subcategory picks; an empty list means no limit. Example: areas [2] with an empty
        /// subCategories list keeps only attractions inside the radius whose MainAreaId is 2.
        /// </summary>
        public IEnumerable<Attraction> GetAttractionsforFamilyCategory(string languageCode, GeneralCategory category,
            string latitude,
            string longitude,
            Filter filter,
            List<int> areas,
            List<int> subCategories
            )
        {
            List<Attraction> attractions = new List<Attraction>();
            // Loads attractions in the requested language, and live info is added before the distance
            // test, so this does work for rows that get dropped later.
            var allAttractions = this._conn.Table<Attraction>().Where(t => t.LanguageCode.Equals(languageCode)).ToList();
            foreach (var item in allAttractions)
            {
                if (category.SubCategories.Contains(item.SubCategoryId))
                {
                    attractions.Add(item);
                }
            }
            AddLiveInfoToAttractions(attractions, languageCode);
            // ToList materializes the distance test, but the area and subcategory Where stays lazy
            // and reruns on each enumeration of the result.
            var afterFilterResult =
                attractions.Where(attr => (HelperFunctions.DistanceTo(latitude, longitude, attr.Latitude, attr.Longitude) * 1000) < filter.UsefulInfoDistance).ToList().Where(
                    a =>
                        (!areas.Any() || areas.Contains(a.MainAreaId))
                        && (!subCategories.Any() || subCategories.Contains(a.SubCategoryId))
                    );
            return afterFilterResult;
        }

        /// <summary>
        /// GetCompaniesforFamilyCategory. Return companies for useful info or food and fun family category.
        /// </summary>
        /// <param name="category">the subcategories we have, in order to search companies which have the same subcategory</param>
        /// <param name="latitude">user's location</param>
        /// <param name="longitude">user's location</param>
        /// <param name="filters">the radius from the user's location (filter) </param>
        /// <param name="areas"> the selected areas on filter</param>
        /// <param name="subCategories">the selected subcategories on filter</param>
        public IEnumerable<Company> GetCompaniesforFamilyCategory(string languageCode, GeneralCategory category, string latitude, string longitude, Filter filters, List<int> areas, List<int> subCategories)
        {
            List<Company> companies = new List<Company>();
            // Like the attraction variant, only rows in languageCode are read here.
            var allCompanies = this._conn.Table<Company>().Where(t => t.LanguageCode.Equals(languageCode)).ToList();
            foreach (var item in allCompanies)
            {
                if (category.SubCategories.Contains(item.SubCategoryId))
                {
                    companies.Add(item);
                }
            }
            AddLiveInfoToCompanies(companies, languageCode);
            // Radius and filter lists work as in the attraction variant: the scaled distance must
            // be strictly under UsefulInfoDistance, and empty areas or subCategories lists lift
            // that limit.
            var afterFilterResult =
                companies.Where(attr => (HelperFunctions.DistanceTo(latitude, longitude, attr.Latitude, attr.Longitude) * 1000) < filters.UsefulInfoDistance).ToList().Where(
                    a =>
                        (!areas.Any() || areas.Contains(a.MainAreaId))
                        && (!subCategories.Any() || subCategories.Contains(a.SubCategoryId))
                    );
            return afterFilterResult;
        }

        /// <summary>
        /// GetCompaniesById. Return companies that are recommended for FamilyExplore Intelli seter info.
        /// </summary>
        /// <param name="companyIds">the companies which are recommended by the IntelliSeter on backend</param>
        public IEnumerable<Company> GetCompaniesById(List<int> companyIds, string languageCode)
        {
            // Keeps companies of the language whose CompanyId is in companyIds, in table order.
            // Unlike the category queries, no live info is added here.
            List<Company> companies = new List<Company>();
            var allCompanies = this._conn.Table<Company>().Where(t => t.LanguageCode.Equals(languageCode)).ToList();
            foreach (var item in allCompanies)
            {
                if (companyIds.Contains(item.CompanyId))
                {
                    companies.Add(item);
                }
            }

            return companies;
        }

        #endregion

        #region FamilyFindMore, IntelliSeter Category

        public List<Attraction> FilterAttractionBasedOnCategory(GeneralCategory category, FindMoreParameters fm, string languageCode)
        {
            List<Attraction> attractions = new List<Attraction>();
            // The AttractionIds test runs inside the query before ToList, and the SubCategoryId
            // test runs in memory afterwards; an empty SubCategories list returns nothing.
            var allAttractions = this._conn.Table<Attraction>().Where(a => fm.AttractionIds.Contains(a.AttractionId)).ToList();
            foreach (var item in allAttractions)
            {
                if (category.SubCategories.Contains(item.SubCategoryId))
                {
                    attractions.Add(item);
                }
            }

            AddLiveInfoToAttractions(attractions, languageCode);

            return attractions;
        }

        /// <summary>
        /// GetCompaniesBasedOnCategory. Return companies that are recommended for Intelli seter info. (FamilyFindMore on FindMore option).
        /// </summary>
        /// <param name="category">the category which is selected on the family screen</param>
        /// <param name="companyIds">the companies returned by IntelliSeter, will be used to find companies (return only these companies)</param>
        public IEnumerable<Company> GetCompaniesBasedOnCategory(GeneralCategory category, List<int> companyIds, string languageCode)
        {
            List<Company> companies = new List<Company>();
            // As in FilterAttractionBasedOnCategory, companyIds narrows the query and the
            // category's SubCategories narrows the list in memory.
            var allCompanies = this._conn.Table<Company>().Where(a => companyIds.Contains(a.CompanyId)).ToList();
            foreach (var item in allCompanies)
            {
                if (category.SubCategories.Contains(item.SubCategoryId))
                {
                    companies.Add(item);
                }
            }

            AddLiveInfoToCompanies(companies, languageCode);

            return companies;
        }

        #endregion

        #endregion

        #endregion

        #region Route

        /// <summary>
        /// Builds the stop list for a route: every stop of the route in the language, sorted by
        /// SortOrder. Each stop is paired by ActId with its Activity or Attraction row and given a
        /// time label, an address and an area. Stops whose row is missing in the language are left
        /// out of the result.
        /// </summary>
        public List<RouteStop> GetAttractionsAndActivitiesForRoute(int routeId, string languageCode)
        {
            // GetAllWithChildren applies only the RouteId test in the query and also loads the
            // stops' related rows; the language filter and the sort run in memory afterwards.
            List<RouteStop> routesStops = _conn.GetAllWithChildren<RouteStop>(t => t.RouteId == routeId).Where(t => t.LanguageCode == languageCode).OrderBy(t => t.SortOrder).ToList();

            // Both tables are read once here, so each stop is matched in memory instead of by its
            // own query.
            List<Attraction> attractions = this._conn.Table<Attraction>().Where(t => t.LanguageCode == languageCode).ToList();
            List<Activity> activities = this._conn.Table<Activity>().Where(t => t.LanguageCode == languageCode).ToList();

            foreach (RouteStop element in routesStops)
            {
                if (element.IsActivity == true)
                {
                    // FirstOrDefault leaves Activity or Attraction null when the id is missing in
                    // this language; such a stop is skipped and left out of the result.
                    element.Activity = activities.Where(t => t.ActivityId == element.ActId).FirstOrDefault();
                }
                else
                {
                    element.Attraction = attractions.Where(t => t.AttractionId == element.ActId).FirstOrDefault();
                }

                if ((element.IsActivity == true && element.Activity == null) || (element.IsActivity != true && element.Attraction == null))
                {
                    continue;
                }

                // Counts every loaded stop whose DayId equals this stop's Day, including stops
                // skipped above, so all stops of one day share the value: three stops with DayId 2
                // give each Day-2 stop a value of 3.
                element.OrderAfterRemoveAttr = routesStops.Where(o => o.DayId == element.Day).Count();

                // A null or empty DayNight counts as day; any other text goes through
                // EnumHelper.ToEnum.
                DayNight activityDayNight = (!string.IsNullOrEmpty(element.DayNight)) ? EnumHelper.ToEnum<DayNight>(element.DayNight) : DayNight.Day;
                // Hours above 23 roll over into days, so Hour 25 shows as 01 in the label below;
                // Hour 9 with Minute 5 gives "09:05" followed by the day description.
                TimeSpan time = new TimeSpan(element.Hour, element.Minute, 0);

                // Night stops get only the night description, with no clock time.
                element.Time = (activityDayNight == DayNight.Day) ?
                    string.Format("{0:00}:{1:00} {2}", time.Hours, time.Minutes, DayNight.Day.GetDescription())
                    : DayNight.Night.GetDescription();

                if (element.IsActivity == true)
                {
                    // OperationHoursList is replaced with an empty list on every call, so nothing
                    // from an earlier call remains on the activity.
                    element.Activity.OperationHoursList = new List<OperatingHour>();

                    AddOperationHoursToRouteAttractions(activityDayNight, time, element.Activity.Opening);

                    // The Address table is read again for each activity stop. When several rows
                    // share the Id, the last one wins; if none matches, Address keeps its previous
                    // value.
                    foreach (Address checkAddress in _conn.Table<Address>().Where(t => t.LanguageCode == languageCode).ToList())
                    {
                        if (checkAddress.Id == element.Activity.AddressId)
                        {
                            element.Activity.Address = checkAddress;
                        }
                    }

                    // Area works the same way: the last Area row of the language whose AreaId
                    // equals the activity's AreaId is stored on the stop.
                    foreach (Area checkRouteStopArea in _conn.Table<Area>().Where(t => t.LanguageCode == languageCode).ToList())
                    {
                        if (checkRouteStopArea.AreaId == element.Activity.AreaId)
                        {
                            element.Area = checkRouteStopArea;
                        }
                    }
                }
                else
                {
                    element.Attraction.AttAndOperatingHoursList = new List<OperatingHour>();

                    AddOperationHoursToRouteAttractions(activityDayNight, time, element.Attraction.Opening);

                    // Attraction stops use the same address and area matching as activity stops,
                    // keyed on the attraction's AddressId and AreaId.
                    foreach (Address checkAttAddress in _conn.Table<Address>().Where(t => t.LanguageCode == languageCode).ToList())
                    {
                        if (checkAttAddress.Id == element.Attraction.AddressId)
                        {
                            element.Attraction.Address = checkAttAddress;
                        }
                    }

                    foreach (Area checkStopArea in _conn.Table<Area>().Where(t => t.LanguageCode == languageCode).ToList())
                    {
                        if (checkStopArea.AreaId == element.Attraction.AreaId)
                        {
                            element.Area = checkStopArea;
                        }
                    }
                }
            }

            // Drops the stops skipped above, whose Activity or Attraction stayed null, and sorts
            // the rest by SortOrder again.
            return routesStops.Where(t => t.IsActivity == true ? t.Activity != null : t.Attraction != null).OrderBy(t => t.SortOrder).ToList();
        }

        /// <summary>
        /// Returns the Name of the first Category row with this CategoryId in any language, or an
        /// empty string when there is none.
        /// </summary>
        public string GetCategoryDescription(int id)
        {
            string categoryDescription = "";
            var result = (from category in _conn.Table<Category>()
                          where category.CategoryId == id
                          select category).FirstOrDefault();
            if (result != null)
            {
                categoryDescription = result.Name;
            }
            return categoryDescription;
        }

        #endregion

        #region Trip

        /// <summary>
        /// GetDatesList. Returns the dates between the start and end date passed by the user
        /// </summary>
        /// <param name="startDate">The start date of the trip</param>
        /// <param name="endDate">The end date of the trip</param>
        public List<DateTime> GetDatesList(DateTime startDate, DateTime endDate)
        {
            // Each date keeps startDate's time of day, and the loop ends once that time passes
            // endDate. Day 1 at 10:00 to day 3 at 09:00 gives days 1 and 2 only, and a startDate
            // after endDate gives an empty list.
            List<DateTime> datesList = new List<DateTime>();
            while (startDate <= endDate)
            {
                datesList.Add(startDate);
                startDate = startDate.AddDays(1);
            }
            return datesList;
        }

        #region MyTrips
        /// <summary>
        /// Returns the first Trip row in table order, or null when the table is empty.
        /// </summary>
        public Trip GetmyTrips()
        {
            return _conn.Table<Trip>().FirstOrDefault();
        }
        #endregion


        /// <summary>
        /// GetAttractionsAndActivitiesForRouteCopy. Returns the stops of a route with their attractions or activities.
        /// </summary>
        public List<RouteStop> GetAttractionsAndActivitiesForRouteCopy(int routeId, string languageCode)
        {
            // Unlike GetAttractionsAndActivitiesForRoute, this reads RouteStop rows with a plain
            // Table query, so related child rows are not loaded, and both the RouteId and the
            // language tests run in the query. The loop then matches that method step by step.
            List<RouteStop> routeStops = this._conn.Table<RouteStop>().Where(t => t.RouteId == routeId).Where(t => t.LanguageCode == languageCode).OrderBy(t => t.SortOrder).ToList();

            List<Attraction> allAttractions = this._conn.Table<Attraction>().Where(t => t.LanguageCode == languageCode).ToList();
            List<Activity> allActivities = this._conn.Table<Activity>().Where(t => t.LanguageCode == languageCode).ToList();

            foreach (RouteStop routeStop in routeStops)
            {
                if (routeStop.IsActivity == true)
                {
                    routeStop.Activity = allActivities.Where(t => t.ActivityId == routeStop.ActId).FirstOrDefault();
                }
                else
                {
                    routeStop.Attraction = allAttractions.Where(t => t.AttractionId == routeStop.ActId).FirstOrDefault();
                }

                if ((routeStop.IsActivity == true && routeStop.Activity == null) || (routeStop.IsActivity != true && routeStop.Attraction == null))
                {
                    continue;
                }

                routeStop.OrderAfterRemoveAttr = routeStops.Where(o => o.DayId == routeStop.Day).Count();

                DayNight activityDayNight = (!string.IsNullOrEmpty(routeStop.DayNight)) ? EnumHelper.ToEnum<DayNight>(routeStop.DayNight) : DayNight.Day;
                TimeSpan time = new TimeSpan(routeStop.Hour, routeStop.Minute, 0);

                routeStop.Time = (activityDayNight == DayNight.Day) ?
                    String.Format("{0:00}:{1:00} {2}", time.Hours, time.Minutes, DayNight.Day.GetDescription())
                    : DayNight.Night.GetDescription();

                if (routeStop.IsActivity == true)
                {
                    routeStop.Activity.OperationHoursList = new List<OperatingHour>();

                    AddOperationHoursToRouteAttractions(activityDayNight, time, routeStop.Activity.Opening);

                    // The Address and Area lists are read again for every stop, here into named
                    // locals. Matching and last-match-wins behave as in the other route method.
                    List<Address> routeActivitiesAddresses = _conn.Table<Address>().Where(t => t.LanguageCode == languageCode).ToList();
                    foreach (Address checkAddress in routeActivitiesAddresses)
                    {
                        if (checkAddress.Id == routeStop.Activity.AddressId)
                        {
                            routeStop.Activity.Address = checkAddress;
                        }
                    }

                    List<Area> routeActivitiesLocations = _conn.Table<Area>().Where(t => t.LanguageCode == languageCode).ToList();
                    foreach (Area checkRouteStopArea in routeActivitiesLocations)
                    {
                        if (checkRouteStopArea.AreaId == routeStop.Activity.AreaId)
                        {
                            routeStop.Area = checkRouteStopArea;
                        }
                    }

                }
                else
                {
                    routeStop.Attraction.AttAndOperatingHoursList = new List<OperatingHour>();

                    AddOperationHoursToRouteAttractions(activityDayNight, time, routeStop.Attraction.Opening);

                    List<Address> routeAttractionsAddresses = this._conn.Table<Address>().Where(t => t.LanguageCode == languageCode).ToList();
                    foreach (Address checkAttAddress in routeAttractionsAddresses)
                    {
                        if (checkAttAddress.Id == routeStop.Attraction.AddressId)
                        {
                            routeStop.Attraction.Address = checkAttAddress;
                        }
                    }

                    List<Area> routeAttractionsLocations = this._conn.Table<Area>().Where(t => t.LanguageCode == languageCode).ToList();
                    foreach (Area checkStopArea in routeAttractionsLocations)
                    {
                        if (checkStopArea.AreaId == routeStop.Attraction.AreaId)
                        {
                            routeStop.Area = checkStopArea;
                        }
                    }
                }
            }
            return routeStops.Where(t => t.IsActivity == true ? t.Activity != null : t.Attraction != null).OrderBy(t => t.SortOrder).ToList();
        }

        /// <summary>
        /// Builds one TripDay per date from tripDate to endDate inclusive, labelled Today, Tomorrow
        /// or with the short day format. Each entry gets the TripDayAtt rows stored under that
        /// date's day-of-year number.
        /// </summary>
        public List<TripDay> GetTripDays(DateTime tripDate, DateTime endDate, string languageCode)
        {
            List<TripDay> tripDays = new List<TripDay>();

            // A new TripDay replaces td after each Add, so every entry is its own object; reusing
            // one object would leave every entry showing the last date.
            TripDay td = new TripDay();

            while (tripDate <= endDate)
            {
                td.MyTripDate = tripDate;
                // Today and Tomorrow are decided by day-of-year numbers alone: with today at day
                // 100, a date at day 101 gets Tomorrow whatever its year.
                if (tripDate.DayOfYear.Equals(DateTime.Now.DayOfYear))
                {
                    td.Day = StringResources.Today_TripDays + string.Format(StringResources.String_WithDate, tripDate.ToString(Constants.TripDateHeaderFormatText));
                }
                else if (tripDate.DayOfYear.Equals(DateTime.Now.DayOfYear + 1))
                {
                    td.Day = StringResources.Tomorrow_TripDays + string.Format(StringResources.String_WithDate, tripDate.ToString(Constants.TripDateHeaderFormatText));
                }
                else
                {
                    td.Day = string.Format(StringResources.Day_TripDays, tripDate.ToString(Constants.TripDateHeaderFormatShortDayText));
                }

                // CategoryId receives a Name string, taken from the first Category row with
                // CategoryId 146 in any language; the same query runs on every pass.
                td.CategoryId = this._conn.Table<Category>().Where(t => t.CategoryId == 146).Select(t => t.Name).FirstOrDefault();

                // TripDayId is matched against the day-of-year number inside GetAllWithChildren,
                // while the language filter and SortOrder are applied in memory.
                td.TripDayAtt = this._conn.GetAllWithChildren<TripDayAtt>(t => t.TripDayId == tripDate.DayOfYear).Where(t => t.LanguageCode == languageCode).OrderBy(t => t.SortOrder).ToList();

                tripDate = tripDate.AddDays(1);
                tripDays.Add(td);

                td = new TripDay();
            }
            return tripDays;
        }

        /// <summary>
        /// Walks the days the same way as GetTripDays, but each entry lists the TripActivity rows
        /// of this.trip for that date, so trip must be set before the call.
        /// </summary>
        public List<TripDayAct> GetTripDaysActivities(DateTime tripDate, DateTime endDate, string languageCode)
        {
            List<TripDayAct> tripDaysActivities = new List<TripDayAct>();

            TripDayAct tda = new TripDayAct();

            while (tripDate <= endDate)
            {
                tda.MyTripActivitiesDate = tripDate;
                if (tripDate.DayOfYear.Equals(DateTime.Now.DayOfYear))
                {
                    tda.Day = StringResources.Today_TripDays + string.Format(StringResources.String_WithDate, tripDate.ToString(Constants.TripDateHeaderFormatText));
                }
                else if (tripDate.DayOfYear.Equals(DateTime.Now.DayOfYear + 1))
                {
                    tda.Day = StringResources.Tomorrow_TripDays + string.Format(StringResources.String_WithDate, tripDate.ToString(Constants.TripDateHeaderFormatText));
                }
                else
                {
                    tda.Day = string.Format(StringResources.Day_TripDays, tripDate.ToString(Constants.TripDateHeaderFormatShortDayText));
                }

                // Unlike GetTripDays, this reads the category name in the requested language, from
                // CategoryId 145.
                tda.CategoryId = this._conn.Table<Category>().Where(t => t.LanguageCode == languageCode).Where(t => t.CategoryId == 145).Select(t => t.Name).FirstOrDefault();


                // Date is stored as text and compared with the day-of-year number as a string: day
                // 45 matches "45", not "045".
                tda.TripActivities = this._conn.GetAllWithChildren<TripActivity>(t => t.TripId.Equals(this.trip.MyTripId))
                                    .Where(t => t.Date == tripDate.DayOfYear.ToString()).OrderBy(t => t.SortOrder).ToList();

                tripDate = tripDate.AddDays(1);

                tripDaysActivities.Add(tda);

                tda = new TripDayAct();
            }
            // Every entry carries the name from the same category query, and LINQ's OrderBy is
            // stable, so the date order built above is kept.
            return tripDaysActivities.OrderBy(t => t.CategoryId).ToList();
        }

        #endregion

        #region Live info

        // The rows already hold what the lists show: ratings are written into them by the daily
        // ratings update, and a hotel's Amenities come from its AmenityIds.
        private void AddLiveInfoToHotels(List<Hotel> hotels, string languageCode)
        {
        }

        /// <summary>
        /// Has an empty body like AddLiveInfoToHotels, so attraction lists come back from this step
        /// unchanged.
        /// </summary>
        private void AddLiveInfoToAttractions(List<Attraction> attractions, string languageCode)
        {
        }

        private void AddLiveInfoToActivities(List<Activity> activities, string languageCode)
        {
        }

        private void AddLiveInfoToCompanies(List<Company> companies, string languageCode)
        {
        }

        /// <summary>
        /// The opening hours that hold at the given time.
        /// </summary>
        private List<OperatingHour> AddOperationHoursToRouteAttractions(DayNight dayNight, TimeSpan time, List<OperatingHour> opening)
        {
            // A null Opening gives an empty list rather than an exception.
            if (opening == null)
            {
                return new List<OperatingHour>();
            }
            return opening.Where(o =>
            {
                TimeSpan from, to;
                // Entries whose HourFrom or HourTo does not parse as a TimeSpan are dropped
                // instead of throwing.
                if (!TimeSpan.TryParse(o.HourFrom, out from) || !TimeSpan.TryParse(o.HourTo, out to))
                {
                    return false;
                }
                // Both ends are inclusive: "09:00" to "17:00" keeps 17:00 and drops 17:01. A range
                // whose start is after its end, such as "22:00" to "02:00", matches no time.
                return from <= time && time <= to;
            }).ToList();
        }

        #endregion
    }
}
