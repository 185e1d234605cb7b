using System;
using System.Collections.Generic;
using System.Linq;
using SQLite.Net;
using AthensGuide.Helpers;
using AthensGuide.Business.Models;

namespace AthensGuide.Data
{
    public partial class Database : IDisposable
    {
        /// <summary>
        /// Gets the activity.
        /// </summary>
        /// <param name="activityid">The activityid.</param>
        /// <param name="languageCode">The language code.</param>
        /// <returns></returns>
        public Activity GetActivity(int activityid, string languageCode)
        {
            // All database access in this class is serialized on locker; any exception is
            // swallowed and turned into a null, false or empty result, so callers cannot tell a
            // missing row from a failure.
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Activity>()
                        .Where(x => x.LanguageCode == languageCode && x.ActivityId == activityid)
                        .FirstOrDefault();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the flight information.
        /// </summary>
        /// <param name="flightnb">The flightnb.</param>
        /// <returns></returns>
        public FlightInfo GetFlightInfo(string flightnb)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<FlightInfo>()
                        .Where(fi => fi.FlightNb == flightnb)
                        .FirstOrDefault();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Inserts the or updates a flightInfo to the database.
        /// </summary>
        /// <param name="flightInfo">The flight information.</param>
        /// <returns></returns>
        public bool UpsertFlighInfo(FlightInfo flightInfo)
        {
            lock (locker)
            {
                try
                {
                    // InsertOrReplace replaces the whole stored row matching the primary key, so
                    // fields left unset on the object overwrite stored values.
                    return (_sqlConnection.InsertOrReplace(flightInfo) > 0);
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Inserts the or updates a trip to the database.
        /// </summary>
        /// <param name="trip">The trip.</param>
        /// <returns></returns>
        public bool UpsertTrip(Trip trip)
        {
            lock (locker)
            {
                try
                {
                    return (_sqlConnection.InsertOrReplace(trip) > 0);
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Inserts the or updates a tripday to the database.
        /// </summary>
        /// <param name="tripday">The tripday.</param>
        /// <returns></returns>
        public bool UpsertTripday(Tripday tripday)
        {
            lock (locker)
            {
                try
                {
                    return (_sqlConnection.InsertOrReplace(tripday) > 0);
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Inserts the or updates tripday plans to the database.
        /// </summary>
        /// <param name="tripdayPlans">The tripday plans.</param>
        /// <returns></returns>
        public bool UpsertTripdayPlans(IEnumerable<TripDayPlan> tripdayPlans)
        {
            return UpsertList(tripdayPlans);
        }

        /// <summary>
        /// Inserts the or updates the notes of a tripday to the database.
        /// </summary>
        /// <param name="notes">The notes.</param>
        /// <param name="tripDayId">The trip day identifier.</param>
        /// <returns></returns>
        public bool UpsertTripdayNote(string notes, int tripDayId)
        {
            lock (locker)
            {
                try
                {
                    // Only the Notes field of an existing trip day changes; a missing trip day
                    // returns false and no row is inserted, despite the method name.
                    var tripDay = _sqlConnection.Table<Tripday>()
                            .Where(td => td.Id == tripDayId)
                            .FirstOrDefault();

                    if (tripDay == null)
                        return false;

                    tripDay.Notes = notes;

                    return _sqlConnection.Update(tripDay) > 0;

                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Inserts the or updates activities to the database.
        /// </summary>
        /// <param name="activities">The activities.</param>
        /// <returns></returns>
        public bool UpsertActivities(IEnumerable <Activity> activities)
        {
            return UpsertList(activities);
        }

        /// <summary>
        /// Inserts the or updates activity attractions to the database.
        /// </summary>
        /// <param name="activityAttractions">The activity attractions.</param>
        /// <returns></returns>
        public bool UpsertActivityAttractions(IEnumerable<ActivityAttraction> activityAttractions)
        {
            return UpsertList(activityAttractions);
        }

        /// <summary>
        /// Inserts the or updates areas to the database.
        /// </summary>
        /// <param name="areas">The areas.</param>
        /// <returns></returns>
        public bool UpsertAreas(IEnumerable<Area> areas)
        {
            return UpsertList(areas);
        }

        /// <summary>
        /// Inserts the or updates sub categories to the database.
        /// </summary>
        /// <param name="subCategories">The sub categories.</param>
        /// <returns></returns>
        public bool UpsertSubCategories(IEnumerable<SubCategory> subCategories)
        {
            return UpsertList(subCategories);
        }

        /// <summary>
        /// Inserts the or updates an address to the database.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        public bool InsertAddress(Address address)
        {
            return InsertObject(address);
        }

        /// <summary>
        /// Gets the addresses for all the points matching the type.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <param name="pointType">The type of point.</param>
        /// <returns></returns>
        public IEnumerable<Address> GetAddresses(string languageCode, Constants.PointType pointType)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Address>()
                        .Where(ad => ad.LanguageCode == languageCode && ad.ObjectType == (int)pointType)
                        .ToList();
                }
                catch (Exception e)
                {
                    return new List<Address>();
                }
            }
        }
        
        /// <summary>
        /// Inserts the or updates addresses to the database.
        /// </summary>
        /// <param name="addresses">The addresses.</param>
        /// <returns></returns>
        public bool UpsertAddresses(IEnumerable<Address> addresses)
        {
            return UpsertList(addresses);
        }
        
        /// <summary>
        /// Inserts the or updates attractions to the database.
        /// </summary>
        /// <param name="attractions">The attractions.</param>
        /// <returns></returns>
        public bool UpsertAttractions(IEnumerable<Attraction> attractions)
        {
            return UpsertList(attractions);
        }

        /// <summary>
        /// Inserts the or updates companies to the database.
        /// </summary>
        /// <param name="companies">The companies.</param>
        /// <returns></returns>
        public bool UpsertCompanies(IEnumerable<Company> companies)
        {
            return UpsertList(companies);
        }

        /// <summary>
        /// Inserts the or updates events to the database.
        /// </summary>
        /// <param name="events">The events.</param>
        /// <returns></returns>
        public bool UpsertEvents(IEnumerable<Event> events)
        {
            return UpsertList(events);
        }

        /// <summary>
        /// Inserts the or updates hotels to the database.
        /// </summary>
        /// <param name="hotels">The hotels.</param>
        /// <returns></returns>
        public bool UpsertHotels(IEnumerable<Hotel> hotels)
        {
            return UpsertList(hotels);
        }

        /// <summary>
        /// Updates the top attractions selection and ordering.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <param name="attractionIds">The attraction ids.</param>
        /// <returns></returns>
        public bool UpdateTopAttractions(string languageCode, List<int> attractionIds)
        {
            // Only attractions found for the given ids are updated; ids with no stored attraction
            // are skipped but still use up a position, so SelectedOrder follows the caller's list
            // order. For ids [7, 3, 9] where 3 is missing, 7 gets order 1 and 9 gets order 3.
            var attractions = GetAttractions(languageCode, attractionIds).ToList();
            int i = 1;
            foreach (int id in attractionIds)
            {
                var att = attractions.FirstOrDefault(a => a.AttractionId == id);
                if (att != null)
                {
                    att.IsSelected = 1;
                    att.SelectedOrder = i;
                }
                ++i;
            }
            

            // The reset clears IsSelected and SelectedOrder for every attraction whose
            // LanguageCode matches, using a bound parameter; table and column names come from the
            // model type and property expressions, so renaming a property keeps the SQL in step.
            string q = string.Format("UPDATE {0} SET {1} = 0, {2} = 0 WHERE {3} like ?",
                            typeof(Attraction).Name,
                            HelperFunctions.GetPropertyName<Attraction>(a => a.IsSelected),
                            HelperFunctions.GetPropertyName<Attraction>(a => a.SelectedOrder),
                            HelperFunctions.GetPropertyName<Attraction>(a => a.LanguageCode));

            lock (locker)
            {
                try
                {
                    // The reset must run before UpdateAll, otherwise previously selected
                    // attractions not in the new list would keep their old flags and order.
                    _sqlConnection.Query<Attraction>(q, languageCode);
                    var res = _sqlConnection.UpdateAll(attractions, true);

                    // Success means every matched attraction was updated; the reset row count is
                    // not checked, and an empty id list returns true after clearing all selections
                    // for the language.
                    return (res == attractions.Count);
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        #region Useful info
        /// <summary>
        /// Gets the useful information categories.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <returns></returns>
        public IEnumerable<GeneralCategory> GetUsefulInfoCategories(string languageCode)
        {
            // The entries are the objects held by Constants.UsefulInfoCategories, so setting Name
            // and SubCategories here also changes the shared list seen by later calls.
            var infoCategories = Constants.UsefulInfoCategories.ToList();

            foreach (var ic in infoCategories)
            {
                // The second-to-last entry of UsefulInfoCategories takes its name from category id
                // 0, whatever its own flags say; reordering that constant list changes which entry
                // is renamed.
                if (infoCategories.IndexOf(ic) == (infoCategories.Count - 2))
                {
                    var category = GetCategory(languageCode, 0);
                    ic.Name = (category != null) ? category.Name : string.Empty;
                }
                else if (ic.IsStandardCategory)
                {
                    var category = GetCategory(languageCode, ic.BaseCategoryId);
                    ic.Name = (category != null) ? category.Name : string.Empty;
                }
                else
                {
                    var category = GetFoodFunCategory(languageCode, ic.BaseCategoryId);
                    ic.Name = (category != null) ? category.Name : string.Empty;
                    // Food and fun subcategory ids are loaded only once, from the "el" rows, and
                    // cached on the category; later calls in any language reuse them.
                    if (ic.SubCategories == null)
                        ic.SubCategories = GetFoodFunCategories("el", ic).Select(c => c.CategoryId).ToList();
                }

            }

            return infoCategories;
        }

        /// <summary>
        /// Gets the sub categories for the given general category.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <param name="infoCategory">The info category.</param>
        /// <returns></returns>
        public IEnumerable<SubCategory> GetSubCategories(string languageCode, GeneralCategory infoCategory)
        {

            var cats = new List<SubCategory>();
            // Only standard categories have subcategories in the SubCategory table; a null or food
            // and fun category gives an empty list.
            if (infoCategory == null || !infoCategory.IsStandardCategory)
                return cats;

            lock (locker)
            {
                try
                {
                    cats = _sqlConnection.Table<SubCategory>()
                        .Where(sc => sc.LanguageCode == languageCode && sc.CategoryId == infoCategory.BaseCategoryId)
                        .ToList();
                }
                catch (Exception e)
                {
                    return cats;
                }
            }

            // A null or empty SubCategories list on the category means no restriction, so every
            // subcategory of the base category is returned.
            if (infoCategory.SubCategories == null || !infoCategory.SubCategories.Any())
                return cats;

            return cats.Where(sc => infoCategory.SubCategories.Contains(sc.SubCategoryId));
        }

        /// <summary>
        /// Gets the food and fun categories for the given foodfun general category.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <param name="infoCategory">The info category.</param>
        /// <returns></returns>
        public IEnumerable<CategoryFoodFun> GetFoodFunCategories(string languageCode, GeneralCategory infoCategory)
        {
            
            var cats = new List<CategoryFoodFun>();
            // Mirror of GetSubCategories: only non-standard, food and fun categories are read from
            // CategoryFoodFun, matched by BaseCategoryId.
            if (infoCategory == null || infoCategory.IsStandardCategory)
                return cats;

            lock (locker)
            {
                try
                {
                    cats = _sqlConnection.Table<CategoryFoodFun>()
                        .Where(c => c.LanguageCode == languageCode && c.BaseCategoryId == infoCategory.BaseCategoryId)
                        .ToList();
                }
                catch (Exception e)
                {
                    return cats;
                }
            }

            // As with subcategories, no id list means all food and fun categories of the base
            // category are returned.
            if (infoCategory.SubCategories == null || !infoCategory.SubCategories.Any())
                return cats;

            return cats.Where(c => infoCategory.SubCategories.Contains(c.CategoryId));
        }
        
        /// <summary>
        /// Gets the useful information attractions that match to the given category and filters.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <param name="category">The category.</param>
        /// <param name="longitude">The longitude.</param>
        /// <param name="latitude">The latitude.</param>
        /// <returns></returns>
        public IEnumerable<Attraction> GetUsefulInfoAttractionsFilteredForCategory(string languageCode, GeneralCategory category, string longitude, string latitude)
        {
            List<Attraction> att;
            lock (locker)
            {
                try
                {
                    att = _sqlConnection.Table<Attraction>()
                        .Where(a => a.LanguageCode == languageCode && a.MainCategoryId == category.BaseCategoryId)
                        .ToList();
                }
                catch (Exception e)
                {
                    return new List<Attraction>();
                }
            }

            // Attractions with no info values, or outside this tab's own subcategories, are dropped
            // before any filter is applied, so they never appear even when no filter is set.
            att = att
                .Where(a => AttractionInfoValues.HasValues(a) && category.SubCategories.Contains(a.SubCategoryId))
                .ToList();


            var filter = GetFilters();

            // With no saved filter, or the useful info filter switched off, the list is returned
            // unfiltered.
            if (filter == null || filter.IsUsefulInfoSet == 0)
                return att;

            // Distance filtering needs a positive distance and both coordinates; if either
            // coordinate is missing the distance limit is ignored rather than excluding
            // everything.
            if (filter.UsefulInfoDistance > 0 && !string.IsNullOrEmpty(longitude) && !string.IsNullOrEmpty(latitude))
                att = att.Where(a => HelperFunctions.DistanceTo(latitude, longitude, a.Latitude, a.Longitude) * 1000 <= filter.UsefulInfoDistance).ToList();

            var selectedAreas = HelperFunctions.CommaSepStringToList(filter.UsefulInfoAreas);
            // Chosen subcategories are narrowed to those that belong to this category, so
            // selections made under other categories have no effect here.
            var selectedSubCategories = HelperFunctions.CommaSepStringToList(filter.UsefulInfoAttractionCategories)
                .Intersect(category.SubCategories)
                .ToList();

            // An empty area selection, or no subcategory chosen under this category, keeps every
            // attraction of the tab.
            return att
                .Where(a => string.IsNullOrEmpty(filter.UsefulInfoAreas) || selectedAreas.Contains(a.MainAreaId))
                .Where(a => !selectedSubCategories.Any() || selectedSubCategories.Contains(a.SubCategoryId));
        }

        /// <summary>
        /// Gets the useful information companies that match to the given category and filters.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <param name="category">The category.</param>
        /// <param name="longitude">The longitude.</param>
        /// <param name="latitude">The latitude.</param>
        /// <returns></returns>
        public IEnumerable<Company> GetUsefulInfoCompaniesFilteredForCategory(string languageCode, GeneralCategory category, string longitude, string latitude)
        {
            IEnumerable<Company> com;
            lock (locker)
            {
                try
                {
                    com = _sqlConnection.Table<Company>()
                        .Where(c => c.LanguageCode == languageCode && c.BaseCategoryId == category.BaseCategoryId)
                        .ToList();
                }
                catch (Exception e)
                {
                    return new List<Company>();
                }
            }

            var filters = GetFilters();

            if (filters == null || filters.IsUsefulInfoSet == 0)
                return com;

            // Same distance rule as for attractions; companies are not checked for info values.
            if (filters.UsefulInfoDistance > 0 && !string.IsNullOrEmpty(longitude) && !string.IsNullOrEmpty(latitude))
                com = com.Where(c => HelperFunctions.DistanceTo(latitude, longitude, c.Latitude, c.Longitude) * 1000 <= filters.UsefulInfoDistance).ToList();

            var selectedAreas = HelperFunctions.CommaSepStringToList(filters.UsefulInfoAreas);
            // Unlike attractions, the company subcategory selection is not intersected with the
            // category's own subcategory ids.
            var selectedSubCategories = HelperFunctions.CommaSepStringToList(filters.UsefulInfoCompanyCategories);

            return com
                .Where(a => string.IsNullOrEmpty(filters.UsefulInfoAreas) || selectedAreas.Contains(a.MainAreaId))
                .Where(a => string.IsNullOrEmpty(filters.UsefulInfoCompanyCategories) || selectedSubCategories.Contains(a.SubCategoryId));
        }
        #endregion
    }
}
