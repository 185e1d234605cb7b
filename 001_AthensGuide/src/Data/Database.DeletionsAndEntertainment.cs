/*
 * Deletes rows by lists of ids and reads entertainment data (categories, activities, events,
 * companies) through the SQLite connection. Every method except GetEntertainmentCategories takes
 * the shared locker lock around its queries. The delete methods share one pattern: a null or empty
 * id list counts as success, GetDeleteItemsInListQuery builds the statement, and the result
 * compares the affected row count with the list size. The filtered readers first narrow rows by
 * language and category, then apply distance, area, category, price and free-of-charge conditions
 * when GetFilters returns a filter with IsEntertainmentSet turned on. GetEntertainmentCategories
 * fills the names and subcategory ids that the category-based readers match against.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using SQLite.Net;
using Activity = AthensGuide.Business.Models.Activity;
using CategoryFoodFun = AthensGuide.Business.Models.CategoryFoodFun;

namespace AthensGuide.Data
{
    public partial class Database : IDisposable
    {
        #region Functions

        #region Public

        public bool DeleteHotels(List<int> ids)
        {
            // A null or empty list returns true without touching the database, so "nothing to
            // delete" counts as success.
            if (ids == null || !ids.Any()) return true;

            string tableName = typeof(Hotel).Name;

            // The table comes from the model's type name and the column from the HotelId property
            // name, so both follow the model.
            var query = GetDeleteItemsInListQuery(tableName, HelperFunctions.GetPropertyName<Hotel>(h => h.HotelId), ids);

            // Ids that no longer exist also give false: asking for [4, 9] when only 4 is stored
            // removes one row, and 1 is not 2.
            lock (locker)
            {
                try
                {
                    // The delete runs through Execute, so the result is the number of rows the
                    // statement removed; true means that count equals the number of ids asked for,
                    // and any exception gives false.
                    return _sqlConnection.Execute(query) == ids.Count;
                }
                catch (Exception ex)
                {

                }
                return false;
            }

        }
        /// <summary>
        /// Same pattern as DeleteHotels, keyed on AttractionId.
        /// </summary>
        public bool DeleteAttractions(List<int> ids)
        {
            if (ids == null || !ids.Any()) return true;

            string tableName = typeof(Attraction).Name;

            var query = GetDeleteItemsInListQuery(tableName, HelperFunctions.GetPropertyName<Attraction>(h => h.AttractionId), ids);

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Execute(query) == ids.Count;
                }
                catch (Exception ex)
                {

                }
                return false;
            }

        }
        /// <summary>
        /// Same pattern as DeleteHotels, keyed on EventId.
        /// </summary>
        public bool DeleteEvents(List<int> ids)
        {
            if (ids == null || !ids.Any()) return true;

            string tableName = typeof(Event).Name;

            var query = GetDeleteItemsInListQuery(tableName, HelperFunctions.GetPropertyName<Event>(h => h.EventId), ids);

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Execute(query) == ids.Count;
                }
                catch (Exception ex)
                {

                }
                return false;
            }

        }
        /// <summary>
        /// Same pattern as DeleteHotels, keyed on CompanyId.
        /// </summary>
        public bool DeleteCompanies(List<int> ids)
        {
            if (ids == null || !ids.Any()) return true;

            string tableName = typeof(Company).Name;

            var query = GetDeleteItemsInListQuery(tableName, HelperFunctions.GetPropertyName<Company>(h => h.CompanyId), ids);

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Execute(query) == ids.Count;
                }
                catch (Exception ex)
                {

                }
                return false;
            }

        }
        /// <summary>
        /// Same pattern as DeleteHotels, keyed on ActivityId.
        /// </summary>
        public bool DeleteActivities(List<int> ids)
        {
            if (ids == null || !ids.Any()) return true;

            string tableName = typeof(Activity).Name;

            var query = GetDeleteItemsInListQuery(tableName, HelperFunctions.GetPropertyName<Activity>(h => h.ActivityId), ids);

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Execute(query) == ids.Count;
                }
                catch (Exception ex)
                {
                }
                return false;
            }

        }
        /// <summary>
        /// Coupons are keyed by their string Barcode, so this id list holds strings rather than
        /// ints.
        /// </summary>
        public bool DeleteCoupons(List<string> ids)
        {
            if (ids == null || !ids.Any()) return true;

            string tableName = typeof(Coupon).Name;

            var query = GetDeleteItemsInListQuery(tableName, HelperFunctions.GetPropertyName<Coupon>(h => h.Barcode), ids);

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Execute(query) == ids.Count;
                }
                catch (Exception ex)
                {
                }
                return false;
            }

        }
        /// <summary>
        /// Builds the category list from Constants.EntertainmentCategories, setting each entry's
        /// Name for languageCode and filling SubCategories when it is null; a lookup that finds
        /// nothing leaves an empty name.
        /// </summary>
        public IEnumerable<GeneralCategory> GetEntertainmentCategories(string languageCode)
        {

            var categories = Constants.EntertainmentCategories.ToList();

            foreach (var cat in categories)
            {
                if (cat.IsStandardCategory)
                {
                    // A subcategory entry is named from the first id in its SubCategories, so it
                    // must already carry a non-empty list; otherwise First throws, and this method
                    // has no try.
                    if (cat.IsSubcategory)
                    {
                        var subcat = GetSubCategory(cat.SubCategories.First(), languageCode);
                        cat.Name = subcat != null ? subcat.Name : string.Empty;
                    }
                    else
                    {
                        var baseCat = GetCategory(languageCode,cat.BaseCategoryId);
                        cat.Name = baseCat != null ? baseCat.Name : string.Empty;
                    }

                    if (cat.SubCategories == null)
                    {
                        // A base category without a preset list gets every subcategory id of that
                        // base category.
                        cat.SubCategories = GetSubCategories(languageCode, (Constants.CategoryIds) cat.BaseCategoryId).Select(c => c.SubCategoryId).ToList();
                    }

                }
                else
                {
                    // Non-standard entries are named from the food/fun category table instead.
                    var baseCat = GetFoodFunCategory(languageCode, cat.BaseCategoryId);
                    cat.Name = baseCat != null ? baseCat.Name : string.Empty;

                    if (cat.SubCategories == null)
                    {
                        // These ids are read with the language code fixed to "el", whatever
                        // languageCode was passed.
                        cat.SubCategories = GetFoodFunCategories("el", cat).Select(c => c.CategoryId).ToList();
                    }
                }
        }

            return categories;
        }

        public IEnumerable<Activity> GetEntertainmentActivitiesFilteredForCategory(string languageCode, GeneralCategory category, string longitude, string latitude)
        {
            lock (locker)
            {
                try
                {
                    // Rows are pulled by language and base category, then narrowed in memory to
                    // the category's subcategory ids; a null SubCategories throws and the catch
                    // turns that into an empty list.
                    var data = _sqlConnection.Table<Activity>().Where(a => a.LanguageCode == languageCode && a.MainCategoryId == category.BaseCategoryId).ToList();
                    //subfilters
                    data = data.Where(a => category.SubCategories.Contains(a.SubCategoryId)).ToList();
                    
                    //our filters
                    var filter = GetFilters();

                    // With no saved filter, or IsEntertainmentSet at 0, the category-matched list
                    // is returned without further filtering.
                    if (filter == null || filter.IsEntertainmentSet == 0)
                        return data;

                    // Distance filtering needs a positive distance and both coordinates;
                    // DistanceTo is multiplied by 1000 before the comparison, so a result of 1.2
                    // becomes 1200 and passes an EntertainmentDistance of 1500.
                    if (filter.EntertainmentDistance > 0
                        && !string.IsNullOrEmpty(longitude)
                        && !string.IsNullOrEmpty(latitude))
                    {
                        //filter with location
                        data = data.Where(a => HelperFunctions.DistanceTo(latitude, longitude, a.Latitude, a.Longitude) * 1000 <= filter.EntertainmentDistance).ToList();
                    }

                    // An empty EntertainmentAreas string switches off the area test below,
                    // whatever list this call returns.
                    var areas = HelperFunctions.CommaSepStringToList(filter.EntertainmentAreas);
                    
                    // Price bounds are inclusive, so min 0 and max 50 keep a price of 50. A free
                    // signal of 0 ignores IsFreeOfCharge; otherwise a row must be free exactly
                    // when the signal is IsFree. This Where is returned unevaluated and runs when
                    // the caller enumerates it, after the lock is released and outside the try.
                    return data.Where(a => (string.IsNullOrEmpty(filter.EntertainmentAreas) || areas.Contains(a.MainAreaId)) && a.Price >= filter.EntertainmentPriceMin && a.Price <= filter.EntertainmentPriceMax && (filter.EntertainmentIsFreeSignal == 0 || a.IsFreeOfCharge == (filter.EntertainmentIsFreeSignal == Constants.IsFreeSignal.IsFree)));
                }
                catch (Exception ex)
                {
                    return new List<Activity>();
                }
            }

        }

        /// <summary>
        /// Follows the same filter path as the activity version, but over all events of the
        /// language with no category restriction, and it checks MinPrice against the price range.
        /// </summary>
        public IEnumerable<Event> GetEntertainmentEventsFiltered(string languageCode, string longitude, string latitude)
        {
            lock (locker)
            {
                try
                {
                    var data = _sqlConnection.Table<Event>().Where(a => a.LanguageCode == languageCode).ToList();
          
                    //our filters
                    var filter = GetFilters();

                    if (filter == null || filter.IsEntertainmentSet == 0)
                        return data;

                    if (filter.EntertainmentDistance > 0
                        && !string.IsNullOrEmpty(longitude)
                        && !string.IsNullOrEmpty(latitude))
                    {
                        //filter with location
                        data = data.Where(a => HelperFunctions.DistanceTo(latitude, longitude, a.Latitude, a.Longitude) * 1000 <= filter.EntertainmentDistance).ToList();
                    }

                    var areas = HelperFunctions.CommaSepStringToList(filter.EntertainmentAreas);
                    // An empty saved event category or area list keeps every event.
                    var eventCategories = HelperFunctions.CommaSepStringToList(filter.EntertainmentEventCats);
                    // This result is also deferred, so the caller evaluates it outside the lock
                    // and the try.
                    return data.Where(a => (string.IsNullOrEmpty(filter.EntertainmentAreas) || areas.Contains(a.MainAreaId))
                    && (string.IsNullOrEmpty(filter.EntertainmentEventCats) || eventCategories.Contains(a.SubCategoryId))
                    && a.MinPrice >= filter.EntertainmentPriceMin
                    && a.MinPrice <= filter.EntertainmentPriceMax
                    && (filter.EntertainmentIsFreeSignal == 0 || a.IsFreeOfCharge == (filter.EntertainmentIsFreeSignal == Constants.IsFreeSignal.IsFree)));
                }
                catch (Exception ex)
                {
                    return new List<Event>();
                }
            }

        }

        /// <summary>
        /// Companies match on BaseCategoryId, and only the distance, area and company subcategory
        /// filters apply; there is no price or free-of-charge test.
        /// </summary>
        public IEnumerable<Company> GetEntertainmentCompaniesFilteredForCategory(string languageCode, GeneralCategory category, string longitude, string latitude)
        {
            lock (locker)
            {
                try
                {
                    var data = _sqlConnection.Table<Company>().Where(c => c.LanguageCode == languageCode && c.BaseCategoryId == category.BaseCategoryId).ToList();
                
                    //our filters
                    var filters = GetFilters();

                    if (filters == null || filters.IsEntertainmentSet == 0)
                        return data;

                    if (filters.EntertainmentDistance > 0
                        && !string.IsNullOrEmpty(longitude)
                        && !string.IsNullOrEmpty(latitude))
                    {
                        //filter with location
                        data =
                            data.Where(
                                a =>
                                    HelperFunctions.DistanceTo(latitude, longitude, a.Latitude, a.Longitude) * 1000 <=
                                    filters.EntertainmentDistance).ToList();
                    }

                    var areas = HelperFunctions.CommaSepStringToList(filters.EntertainmentAreas);
                  
                    // The company subcategory filter is worked out as the saved company categories
                    // that also belong to this category; when none of them do, every company of
                    // it stays.
                    var subCategories =
                        HelperFunctions.CommaSepStringToList(filters.EntertainmentCompanyCats)
                            .Intersect(category.SubCategories)
                            .ToList();


                    // For saved company categories "3,7" and category subcategories [7, 9], only
                    // companies with SubCategoryId 7 are kept.
                    return data.Where(a => (string.IsNullOrEmpty(filters.EntertainmentAreas) || areas.Contains(a.MainAreaId))
                    && (!subCategories.Any() || subCategories.Contains(a.SubCategoryId)));
                }
                catch (Exception ex)
                {
                    return new List<Company>();
                }
            }

        }

        /// <summary>
        /// Returns the activities whose ids are in the list, found through the activity-type
        /// entertainment categories; a null or empty list, or any exception, gives an empty list.
        /// </summary>
        public IEnumerable<Activity> GetEntertainmentActivities(string languageCode, List<int> ids)
        {
            if (ids == null || !ids.Any()) return new List<Activity>();

            List<Activity> collection = new List<Activity>();

            lock (locker)
            {
                try
                {
                // GetEntertainmentCategories runs while this thread holds locker; C# locks are
                // reentrant, so any lock on locker reached from there does not block it.
                var categories = GetEntertainmentCategories(languageCode).Where(c => c.PointType == Constants.PointType.Activity).ToList();

                for (int i = 0; i < categories.Count; i++)
                {
                    int id = categories[i].BaseCategoryId;

                    // Activities are matched by id, each under the category that lists its
                    // subcategory, so one shared base category does not repeat them.
                    var data = _sqlConnection.Table<Activity>().Where(a => a.LanguageCode == languageCode && a.MainCategoryId == id).ToList().Where(p => ids.Contains(p.ActivityId) && categories[i].SubCategories.Contains(p.SubCategoryId));
                    // AddRange enumerates the deferred Where immediately, so categories[i] is read
                    // while i still points at this category.
                    collection.AddRange(data);
                }
                // An activity picked up under two categories would be added twice; Distinct drops
                // repeats using Activity's equality.
                return collection.Distinct();
                }
                catch (Exception ex)
                {
                    return new List<Activity>();
                }
            }


        }

        /// <summary>
        /// Events are loaded directly by SQL, using an id-list condition from
        /// GetColumnValueInListQuery plus a language clause.
        /// </summary>
        public IEnumerable<Event> GetEntertainmentEvents(string languageCode, List<int> ids)
        {
            if (ids == null || !ids.Any()) return new List<Event>();

            string tableName = typeof(Event).Name;

            var query = GetColumnValueInListQuery(tableName, HelperFunctions.GetPropertyName<Event>(e => e.EventId), ids);

            // The appended AND needs the built query to end in a condition. languageCode is bound
            // as the ? parameter, and SQLite's LIKE matches ASCII letters regardless of case and
            // treats % and _ as wildcards.
            query += string.Format(" AND {0} like ?", HelperFunctions.GetPropertyName<Event>(c => c.LanguageCode));

            lock (locker)
            {
                try
                {
                    // ToList runs the query inside the lock, unlike the deferred results of the
                    // filtered readers.
                    return _sqlConnection.Query<Event>(query, languageCode).ToList();
                }
                catch (Exception ex)
                {
                return new List<Event>();
                }
            }

        }

        #endregion

        #endregion

    }

}
