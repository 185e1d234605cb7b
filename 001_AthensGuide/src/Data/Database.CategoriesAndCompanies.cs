/*
 * Reads categories, subcategories and companies for a language code from the shared SQLite
 * connection, and deletes users' trips, routes, coupons, favourites and photos. Every method takes
 * the shared locker before touching _sqlConnection, so calls from different threads run one at a
 * time. Reads are turned into a list with ToList while the lock is still held, so the query runs
 * under the lock and not later when the caller enumerates. Failures never reach the caller: reads
 * give an empty list or null, and deletes give false. Some reads build SQL text with
 * GetColumnValueInListQuery from a column name and a list of ints, then add conditions with a
 * single ? parameter that is bound to the language code.
 */
using SQLite.Net;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite.Net.Attributes;
using System.Linq.Expressions;
using System.Collections;
using SQLiteNetExtensions.Extensions;
 
namespace AthensGuide.Data
{
    public partial class Database : IDisposable  
    {
        /// <summary>
        /// Retrieves the base category entries of the given base category
        /// </summary>
        /// <param name="languageCode"></param>
        /// <returns></returns>
        public IEnumerable<CategoryFoodFun> GetFoodFunSubcategories(string languageCode, int baseCategory) {
            // Base category 0 returns an empty list without touching the database.
            if (baseCategory == 0) {
                return new List<CategoryFoodFun>();
            }

            // Holding the lock here keeps the query from running at the same time as another
            // method on the same connection.
            lock (locker) {
                try {
                    // Only rows with SubCategoryId 0 are kept, so the result holds the base
                    // category entries and none of their subcategories.
                    return _sqlConnection.Table<CategoryFoodFun>().Where(c => c.LanguageCode == languageCode
                                                                             && c.BaseCategoryId == baseCategory
                                                                             && c.SubCategoryId == 0).ToList();
                }
                catch (Exception) {
                    // Any exception becomes an empty list, so a caller cannot tell a failed query
                    // from one with no matching rows.
                    return new List<CategoryFoodFun>();
                }
            }
        }

        /// <summary>
        /// Retrieves the base category entries of the Food and Fun base categories
        /// </summary>
        /// <param name="languageCode"></param>
        /// <returns></returns>
        public IEnumerable<CategoryFoodFun> GetFoodFunSubcategories(string languageCode) {
            // The id list is every value of FoodFunBaseCategoryIds, cast to int, so adding a
            // member to that enum adds it to the filter.
            var query = GetColumnValueInListQuery(typeof(CategoryFoodFun).Name,
                                                  HelperFunctions.GetPropertyName<CategoryFoodFun>(c => c.BaseCategoryId),
                                                  Enum.GetValues(typeof(Constants.FoodFunBaseCategoryIds)).Cast<int>().ToList());
            // The language code is the only parameter and fills the ?. In SQLite, LIKE without
            // wildcards matches the whole value but ignores ASCII case, unlike the == used by the
            // LINQ overload.
            query += "AND SubCategoryId = 0 AND LanguageCode like ?";

            lock (locker) {
                try {
                    // The single argument binds to the one ? appended above.
                    return _sqlConnection.Query<CategoryFoodFun>(query, languageCode).ToList();
                }
                catch (Exception) {
                    return new List<CategoryFoodFun>();
                }
            }
        }

        /// <summary>
        /// Retrieves all the categories Shopping, Food, Fun
        /// </summary>
        /// <param name="languageCode"></param>
        /// <returns></returns>
        public IEnumerable<CategoryFoodFun> GetAllFoodFunCategories(string languageCode) {
            // Only the language filters these rows, so base entries and subcategories of every
            // base category are returned together.
            lock (locker) {
                try {
                    return _sqlConnection.Table<CategoryFoodFun>().Where(c => c.LanguageCode == languageCode)
                                         .ToList();
                }
                catch (Exception) {
                    return new List<CategoryFoodFun>();
                }
            }
        }

        /// <summary>
        /// Returns whatever UpsertList reports for the whole list.
        /// </summary>
        public bool UpsertFoodFunCategories(IEnumerable<CategoryFoodFun> foodFunCategories) {
            return UpsertList(foodFunCategories);
        }

        /// <summary>
        /// Retrieves the base category entries of the Shopping base categories
        /// </summary>
        /// <param name="languageCode"></param>
        /// <returns></returns>
        public IEnumerable<CategoryFoodFun> GetShoppingSubcategories(string languageCode) {
            // Works like the parameterless Food/Fun overload, but takes its ids from
            // ShoppingBaseCategoryIds.
            var query = GetColumnValueInListQuery(typeof(CategoryFoodFun).Name,
                                                  HelperFunctions.GetPropertyName<CategoryFoodFun>(c => c.BaseCategoryId),
                                                  Enum.GetValues(typeof(Constants.ShoppingBaseCategoryIds)).Cast<int>().ToList());
            // Here the column names come from the property-name helper instead of being written in
            // the SQL text, and the leading space keeps them apart from the IN-list text.
            query = string.Concat(query,
                                  string.Format(" AND {0} = 0 AND {1} like ?",
                                                HelperFunctions.GetPropertyName<CategoryFoodFun>(c => c.SubCategoryId),
                                                HelperFunctions.GetPropertyName<CategoryFoodFun>(c => c.LanguageCode)));

            lock (locker) {
                try {
                    return _sqlConnection.Query<CategoryFoodFun>(query, languageCode).ToList();
                }
                catch (Exception) {
                    return new List<CategoryFoodFun>();
                }
            }
        }

        /// <summary>
        /// Retrieves a Category object based on the passed CategoryId and language code
        /// </summary>
        /// <param name="langugeCode"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public Category GetCategory(string langugeCode, int categoryId) {
            // FirstOrDefault returns null when no row matches, and the catch also returns null.
            // Callers must check for null either way.
            lock (locker) {
                try {
                    return _sqlConnection.Table<Category>().Where(c => c.LanguageCode == langugeCode
                                                                     && c.CategoryId == categoryId).FirstOrDefault();
                }
                catch (Exception) {
                    return null;
                }
            }
        }

        /// <summary>
        /// This function returns the list of categories of the selected category
        /// </summary>
        /// <param name="languageCode">The countries initials for translation</param>
        /// <param name="categoryId">The id of the parent category that has been selected from the main screen</param>
        /// <returns>Tha list containing the categories</returns>
        public IEnumerable<SubCategory> GetSubCategories(string languageCode, Constants.CategoryIds categoryId) {
            // The enum is cast to int because the stored CategoryId column holds plain ints.
            lock (locker) {
                try {
                    return _sqlConnection.Table<SubCategory>().Where(
                        sc => sc.LanguageCode == languageCode
                              && sc.CategoryId == (int)categoryId).ToList();
                }
                catch (Exception) {
                    return new List<SubCategory>();
                }
            }
        }

        /// <summary>
        /// This function returns the list of all subcategories
        /// </summary>
        /// <param name="languageCode">The countries initials for translation</param>
        /// <returns>Tha list containing the categories</returns>
        public IEnumerable<SubCategory> GetSubCategories(string languageCode) {
            lock (locker) {
                try {
                    // Gives the subcategories of every category in one language, with no
                    // CategoryId filter.
                    return _sqlConnection.Table<SubCategory>().Where(sc => sc.LanguageCode == languageCode).ToList();
                }
                catch (Exception) {
                    return new List<SubCategory>();
                }
            }
        }

        /// <summary>
        /// The parameters come as id first and language second, the reverse of GetCategory, so
        /// check the order when calling.
        /// </summary>
        public SubCategory GetSubCategory(int subcategoryId, string languageCode) {
            lock (locker) {
                try {
                    // Gives null when the id has no row in that language.
                    return _sqlConnection.Table<SubCategory>().Where(
                        sc => sc.LanguageCode == languageCode
                              && sc.SubCategoryId == subcategoryId).FirstOrDefault();
                }
                catch (Exception) {
                    return null;
                }
            }
        }

        /// <summary>
        /// Each list holds the objects whose rows are to be deleted. Any list may be null or empty
        /// and is then skipped.
        /// </summary>
        public bool ClearUserData(List<Trip> trips, List<Tripday> tripDays, List<TripDayPlan> tripPlans,
            List<Route> routes, List<RouteStop> routeStops, List<Coupon> coupons, List<Favourite> favorites,
            List<Photo> photos) {
            lock (locker) {
                try {
                    // Every delete below runs in one transaction, so on success all the lists are
                    // removed together and the method returns true. If any delete throws, the
                    // method returns false. The transaction is rolled back then, so it does not
                    // stay open on the shared connection.
                    _sqlConnection.BeginTransaction();

                    // The Any() check means DeleteAll is only called when the list has items.
                    if (trips != null && (trips.Any())) {
                        _sqlConnection.DeleteAll(trips);
                    }

                    if (tripDays != null && (tripDays.Any())) {
                        _sqlConnection.DeleteAll(tripDays);
                    }

                    if (tripPlans != null && (tripPlans.Any())) {
                        _sqlConnection.DeleteAll(tripPlans);
                    }

                    if (routes != null && routes.Any()) {
                        _sqlConnection.DeleteAll(routes);
                    }

                    if (routeStops != null && (routeStops.Any())) {
                        _sqlConnection.DeleteAll(routeStops);
                    }

                    if (routeStops != null && (routeStops.Any())) {
                        _sqlConnection.DeleteAll(routeStops);
                    }

                    if (coupons != null && (coupons.Any())) {
                        _sqlConnection.DeleteAll(coupons);
                    }

                    if (favorites != null && (favorites.Any())) {
                        _sqlConnection.DeleteAll(favorites);
                    }

                    if (photos != null && (photos.Any())) {
                        _sqlConnection.DeleteAll(photos);
                    }

                    _sqlConnection.Commit();

                    return true;
                }
                catch (Exception) {
                    _sqlConnection.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="coupons"></param>
        /// <returns></returns>
        public bool ClearCoupons(List<Coupon> coupons) {
            // Unlike the other methods, this one does not open a transaction.
            // Commit is called even when nothing was deleted, and any exception from it is
            // swallowed into a false return.
            lock (locker) {
                try {
                    // A null or empty list deletes nothing, and the method still returns true if
                    // Commit does not throw.
                    if (coupons != null && (coupons.Any())) {
                        _sqlConnection.DeleteAll(coupons);
                    }

                    _sqlConnection.Commit();

                    return true;
                }
                catch (Exception) {
                    return false;
                }
            }
        }

        #region Companies

        /// <summary>
        /// 
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="languageCode"></param>
        /// <returns></returns>
        public Company GetCompany(int companyId, string languageCode) {
            // Both the language and the id must match. With no match or on an exception, it
            // returns null.
            lock (locker) {
                try {
                    return _sqlConnection.Table<Company>().Where(c => c.LanguageCode == languageCode
                                                                     && c.CompanyId == companyId).FirstOrDefault();
                }
                catch (Exception) {
                    return null;
                }
            }
        }

        /// <summary>
        /// A null or empty id list returns early, so no IN-list query is ever built from zero ids.
        /// </summary>
        public IEnumerable<Company> GetCompanies(string languageCode, List<int> companyIds) {
            if (companyIds == null || !companyIds.Any()) {
                return new List<Company>();
            }

            var query = GetColumnValueInListQuery(typeof(Company).Name,
                                                  HelperFunctions.GetPropertyName<Company>(c => c.CompanyId),
                                                  companyIds);
            // The language filter is ANDed after the IN list and bound to the single ? parameter.
            query = string.Concat(query,
                                  string.Format(" AND {0} like ?",
                                                HelperFunctions.GetPropertyName<Company>(c => c.LanguageCode)));

            lock (locker) {
                try {
                    // The order of the rows comes from the query and not from companyIds, and an
                    // id with no row in this language is simply left out.
                    return _sqlConnection.Query<Company>(query, languageCode).ToList();
                }
                catch (Exception) {
                    return new List<Company>();
                }
            }
        }

        /// <summary>
        /// This overload has no language filter, so a company stored in several languages can
        /// appear once for each language.
        /// </summary>
        public IEnumerable<Company> GetCompanies(List<int> companyIds) {
            if (companyIds == null || !companyIds.Any()) {
                return new List<Company>();
            }

            var query = GetColumnValueInListQuery(typeof(Company).Name,
                                                  HelperFunctions.GetPropertyName<Company>(c => c.CompanyId),
                                                  companyIds);

            lock (locker) {
                try {
                    // No arguments are passed, because this query has no ? placeholder.
                    return _sqlConnection.Query<Company>(query).ToList();
                }
                catch (Exception) {
                    return new List<Company>();
                }
            }
        }
        #endregion
    }
}
