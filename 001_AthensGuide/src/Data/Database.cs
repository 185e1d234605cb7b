/*
 * Wraps one SQLite.Net connection with queries for app users, attractions, activities and
 * food-and-fun categories. Each method locks on locker, so calls from different threads are
 * serialized. Reads use either the Table<T> LINQ API or raw SQL: GetColumnValueInListQuery builds
 * an IN clause, and some methods append more conditions to it. Every method catches exceptions and
 * returns false, null or an empty list instead. The filtered attraction and activity queries load
 * all rows for one language, then narrow them in memory using the filter returned by GetFilters:
 * distance from the given coordinates, areas and categories.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using AthensGuide.Business.Models;
using SQLite.Net;
using SQLiteNetExtensions.Extensions;
using AthensGuide.Helpers;

#endregion

namespace AthensGuide.Data
{
    public partial class Database : IDisposable
    {
        /// <summary>
        /// Single connection shared by every method here; each use of it sits inside lock (locker).
        /// </summary>
        private SQLiteConnection _sqlConnection;

        #region User QUERIES

        /// <summary>
        /// Builds a new Appuser and inserts it. A failed insert, such as a constraint violation, is
        /// caught and reported as false rather than thrown.
        /// </summary>
        public bool AddUser(string userId, string password, string firstName, string lastName, string username)
        {
            var user = new Appuser()
            {
                Id = userId,
                Password = password,
                FirstName = firstName,
                LastName = lastName,
                Username = username,
            };

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Insert(user) > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the first Appuser whose Id matches, or null if none matches or the query throws.
        /// </summary>
        public Appuser GetAppUser(string id)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Appuser>().Where(i => i.Id == id).FirstOrDefault();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns every stored user as a materialized list. On failure it returns null, not an
        /// empty list, so callers must check for null.
        /// </summary>
        public IEnumerable<Appuser> GetSavedAppUsers()
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Appuser>().ToList();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Removes all rows of the Appuser table; returns true only if DeleteAll did not throw.
        /// </summary>
        public bool DeleteSavedAppUsers()
        {
            lock (locker)
            {
                try
                {
                    _sqlConnection.DeleteAll<Appuser>();
                    return true;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Inserts or replaces the user while keeping the already stored DateSinceLastSynchronize.
        /// Without this step, a user object coming from elsewhere would overwrite the sync date
        /// with whatever it carries.
        /// </summary>
        public bool UpsertAppuser(Appuser user)
        {
            // The lookup takes and releases locker before the write below takes it again.
            Appuser userInfo = GetAppUser(user.Id);
            if (userInfo != null)
            {
                user.DateSinceLastSynchronize = userInfo.DateSinceLastSynchronize;
            }

            lock (locker)
            {
                try
                {
                    return _sqlConnection.InsertOrReplace(user) > 0;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Changes only the sync date of an existing user. It returns false when the user is
        /// missing, so no new row is ever created here.
        /// </summary>
        public bool UpdateUserSyncDate(string userId, string syncDate)
        {
            Appuser user = GetAppUser(userId);
            if (user == null)
            {
                return false;
            }
            user.DateSinceLastSynchronize = syncDate;
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Update(user) > 0;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        #endregion

        #region Attractions
        /// <summary>
        /// Only attractions with IsSelected above zero are returned, sorted ascending by
        /// SelectedOrder.
        /// </summary>
        public IEnumerable<Attraction> GetTopAttractions(String languageCode)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Attraction>().Where(a => a.LanguageCode == languageCode && a.IsSelected > 0)
                        .OrderBy(a => a.SelectedOrder).ToList();
                }
                catch (Exception exception)
                {
                    return new List<Attraction>();
                }
            }
        }

        /// <summary>
        /// Loads every attraction for the language, then applies the stored filter in memory. The
        /// empty list returned on any exception is indistinguishable from "nothing matched".
        /// </summary>
        public IEnumerable<Attraction> GetAttractionsFiltered(String languageCode, string longitude, string latitude)
        {
            lock (locker)
            {
                try
                {
                    var filter = GetFilters();

                    var attractions = _sqlConnection.Table<Attraction>().Where(attr => attr.LanguageCode == languageCode).ToList();

                    // With no filter, or IsSeeDoSet equal to 0, the full language list is returned
                    // unfiltered.
                    if ((filter == null) || (filter.IsSeeDoSet == 0))
                        return attractions;

                    // The distance test runs only when SeeDoDistance is positive and both
                    // coordinates are non-empty. DistanceTo's result is multiplied by 1000 before
                    // the comparison: a result of 0.4 becomes 400, which passes when SeeDoDistance
                    // is 500.
                    if (filter.SeeDoDistance > 0 && !string.IsNullOrEmpty(longitude) && !string.IsNullOrEmpty(latitude))
                        attractions = attractions.Where(i => HelperFunctions.DistanceTo(latitude, longitude, i.Latitude, i.Longitude) * 1000 <= filter.SeeDoDistance).ToList();

                    var areas = HelperFunctions.CommaSepStringToList(filter.SeeDoAreas);
                    var categories = HelperFunctions.CommaSepStringToList(filter.SeeDoCategories);

                    // An empty SeeDoAreas means any area passes, but the category test is always
                    // applied. The returned Where is deferred and is enumerated after the lock is
                    // released, over the already loaded list.
                    return attractions.Where(attr => (string.IsNullOrEmpty(filter.SeeDoAreas) || areas.Contains(attr.MainAreaId)) && (categories.Contains(attr.SubCategoryId)));
                }
                catch (Exception exception)
                {
                    return new List<Attraction>();
                }
            }
        }

        /// <summary>
        /// Same steps as GetAttractionsFiltered, except that the subcategory is fixed by
        /// subcategoryId in the SQL query, so the stored category filter is not used.
        /// </summary>
        public IEnumerable<Attraction> GetAttractionsFilteredByCategory(int subcategoryId, String languageCode, string longitude, string latitude)
        {
            lock (locker)
            {
                try
                {
                    var filter = GetFilters();

                    var attractions =
                        _sqlConnection.Table<Attraction>().Where(attr => (attr.LanguageCode == languageCode) && (attr.SubCategoryId == subcategoryId)).ToList();

                    if ((filter == null) || (filter.IsSeeDoSet == 0))
                        return attractions;

                    if (filter.SeeDoDistance > 0 && !string.IsNullOrEmpty(longitude) && !string.IsNullOrEmpty(latitude))
                        attractions = attractions.Where(i => HelperFunctions.DistanceTo(latitude, longitude, i.Latitude, i.Longitude) * 1000 <= filter.SeeDoDistance).ToList();

                    var areas = HelperFunctions.CommaSepStringToList(filter.SeeDoAreas);

                    // An empty SeeDoAreas lets every area through; the result is a deferred Where
                    // over the in-memory list.
                    return attractions.Where(attr => (string.IsNullOrEmpty(filter.SeeDoAreas) || areas.Contains(attr.MainAreaId)));
                }
                catch (Exception exception)
                {
                    return new List<Attraction>();
                }
            }
        }

        /// <summary>
        /// Activity version of the filtered query: it loads the language's activities, then applies
        /// distance, area and activity-category filters from the stored filter.
        /// </summary>
        public IEnumerable<Activity> GetActivitiesFiltered(String languageCode, string longitude, string latitude)
        {
            lock (locker)
            {
                try
                {
                    var filter = GetFilters();

                    var activities = _sqlConnection.Table<Activity>().Where(attr => attr.LanguageCode == languageCode).ToList();

                    if ((filter == null) || (filter.IsSeeDoSet == 0))
                        return activities;

                    if (filter.SeeDoDistance > 0 && !string.IsNullOrEmpty(longitude) && !string.IsNullOrEmpty(latitude))
                        activities = activities.Where(i => HelperFunctions.DistanceTo(latitude, longitude, i.Latitude, i.Longitude) * 1000 <= filter.SeeDoDistance).ToList();

                    var areas = HelperFunctions.CommaSepStringToList(filter.SeeDoAreas);
                    var categories = HelperFunctions.CommaSepStringToList(filter.SeeDoActivityCategories);

                    // Here both checks are optional. An empty SeeDoAreas or an empty
                    // SeeDoActivityCategories disables that check.
                    return activities.Where(attr => (string.IsNullOrEmpty(filter.SeeDoAreas) || areas.Contains(attr.MainAreaId))
                        && (string.IsNullOrEmpty(filter.SeeDoActivityCategories) || categories.Contains(attr.SubCategoryId)));
                }
                catch (Exception exception)
                {
                    return new List<Activity>();
                }
            }
        }

        /// <summary>
        /// A null or empty id list returns an empty list before any SQL is built. The ids go into
        /// the IN clause and the query is run with no bound parameters.
        /// </summary>
        public IEnumerable<Activity> GetActivities(List<int> activityIds)
        {
            if ((activityIds == null) || (!activityIds.Any())) return new List<Activity>();

            //Example Query
            //SELECT * FROM Activity WHERE ActivityId IN (811 ,814);
            var tableName = typeof (Activity).Name;

            // The column name comes from the ActivityId property, and the table name from the
            // Activity type name.
            var query = GetColumnValueInListQuery(tableName, HelperFunctions.GetPropertyName<Activity>(a => a.ActivityId), activityIds);

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Query<Activity>(query).ToList();
                }
                catch (Exception exception)
                {
                    return new List<Activity>();
                }
            }
        }

        /// <summary>
        /// Matches on both language and id; returns null when no row matches or the query throws.
        /// </summary>
        public Attraction GetAttraction(int attractionId, String languageCode)
        {
            lock (locker)
            {
                try
                {
                    return
                        _sqlConnection.Table<Attraction>()
                            .Where(attr => ((attr.LanguageCode == languageCode) && (attr.AttractionId == attractionId)))
                            .FirstOrDefault();
                }
                catch (Exception exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns every attraction in the given language as a materialized list.
        /// </summary>
        public IEnumerable<Attraction> GetAttractions(String languageCode)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Attraction>().Where(attr => attr.LanguageCode == languageCode).ToList();
                }
                catch (Exception exception)
                {
                    return new List<Attraction>();
                }
            }
        }

        /// <summary>
        /// Fetches attractions by id, limited to one language. A null or empty id list returns an
        /// empty list without querying.
        /// </summary>
        public IEnumerable<Attraction> GetAttractions(String languageCode, List<int> ids)
        {
            if ((ids == null) || (!ids.Any())) return new List<Attraction>();

            //Example Query
            //SELECT * FROM Attraction WHERE AttractionId IN (811 ,814) AND LanguageCode like "EN";
            var tableName = typeof (Attraction).Name;

            var query = GetColumnValueInListQuery(tableName, HelperFunctions.GetPropertyName<Attraction>(a => a.AttractionId), ids);
            // The language is bound as a parameter to LIKE. SQLite's LIKE ignores ASCII case, so
            // "en" also matches "EN". A % or _ in languageCode acts as a wildcard.
            query += string.Format(" AND {0} like ?", HelperFunctions.GetPropertyName<Attraction>(c => c.LanguageCode));

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Query<Attraction>(query, languageCode).ToList();
                }
                catch (Exception exception)
                {
                    return new List<Attraction>();
                }
            }
        }

        /// <summary>
        /// Unlike the overload above, no language condition is added, so rows for every language
        /// code that match the ids are returned.
        /// </summary>
        public IEnumerable<Attraction> GetAttractions(List<int> attractionIds)
        {
            if ((attractionIds == null) || (!attractionIds.Any())) return new List<Attraction>();

            var tableName = typeof(Attraction).Name;

            var query = GetColumnValueInListQuery(tableName, HelperFunctions.GetPropertyName<Attraction>(a => a.AttractionId), attractionIds);

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Query<Attraction>(query).ToList();
                }
                catch (Exception exception)
                {
                    return new List<Attraction>();
                }
            }
        }

        #endregion

        #region Category FoodFun

        /// <summary>
        /// Returns the category matching both language and id, or null when none matches or the
        /// query throws.
        /// </summary>
        public CategoryFoodFun GetFoodFunCategory(String languageCode, int categoryId)
        {
            lock (locker)
            {
                try
                {
                    return
                        _sqlConnection.Table<CategoryFoodFun>()
                            .Where(c => ((c.LanguageCode == languageCode) && (c.CategoryId == categoryId)))
                            .FirstOrDefault();
                }
                catch (Exception exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The IN list is every value of Constants.FoodFunBaseCategoryIds cast to int. Only rows
        /// whose BaseCategoryId is 0 and whose language matches are kept.
        /// </summary>
        public IEnumerable<CategoryFoodFun> GetFoodFunBaseCategories(String languageCode)
        {
            //Example Query
            //SELECT * FROM CategoryFoodFun WHERE CategoryId IN (38 ,39) AND BaseCategoryId = 0 AND LanguageCode like "EN";
            var tableName = typeof (CategoryFoodFun).Name;
            var query = GetColumnValueInListQuery(tableName, 
                HelperFunctions.GetPropertyName<CategoryFoodFun>(c => c.CategoryId), Enum.GetValues(typeof(Constants.FoodFunBaseCategoryIds)).Cast<int>().ToList());
            // The extra conditions are appended after the IN clause, so they assume the query
            // built above ends in a form that accepts " AND ...".
            query += string.Format(" AND {0} = 0 AND {1} like ?",
                HelperFunctions.GetPropertyName<CategoryFoodFun>(c => c.BaseCategoryId),
                HelperFunctions.GetPropertyName<CategoryFoodFun>(c => c.LanguageCode));

            lock (locker)
            {
                try
                {
                    // languageCode fills the single ? placeholder; the result is a materialized
                    // list, or an empty one on failure.
                    return _sqlConnection.Query<CategoryFoodFun>(query, languageCode).ToList();
                }
                catch (Exception exception)
                {
                    return new List<CategoryFoodFun>();
                }
            }
        }
        #endregion
    }
}
