/*
 * Reads companies and coupons through the shared _sqlConnection, with every database call made
 * while the shared locker object is held. Company queries are built as SQL text from base-category
 * ids taken from one or both category enums, plus a language match passed as a parameter. Most
 * company queries are then narrowed in memory by the saved Filter from GetFilters, using distance
 * from the given coordinates, price range, areas and subcategories. Errors thrown inside each try
 * block are caught and turned into an empty list or false. Coupon methods select rows by user id
 * and barcode and write a redemption date back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AthensGuide.Business;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;

namespace AthensGuide.Data
{
    public partial class Database : IDisposable
    {
        

		/// <summary>
		/// Returns companies of every food-and-fun base category in the given language. Only when
		/// the saved filter has IsFoodFunSet above zero are the rows narrowed; otherwise every
		/// matching row comes back.
		/// </summary>
		public IEnumerable<Company> GetCompaniesFiltered(string languageCode, string longitude, string latitude)
		{
			string tableName = typeof(Company).Name;
            // The base-category condition lists every value of the FoodFunBaseCategoryIds enum.
            // The language condition is appended with a ? placeholder, so languageCode is bound as
            // a parameter and is not pasted into the SQL.
            string query = GetColumnValueInListQuery(tableName, HelperFunctions.GetPropertyName<Company>(c => c.BaseCategoryId),
                Enum.GetValues(typeof(Constants.FoodFunBaseCategoryIds)).Cast<int>().ToList());
            query = query + string.Format(" AND {0} like ?", HelperFunctions.GetPropertyName<Company>(c => c.LanguageCode));
            lock (locker)
            {
                try
                {
                    // GetFilters runs while locker is held, in the same try block as the query, so
                    // an error there also yields an empty list.
                    var filter = this.GetFilters();
                    var isFilterSet = filter != null && filter.IsFoodFunSet > 0;
                    // The rows stay a lazy sequence so that the Where steps below stack up; the
                    // final ToList evaluates them all inside the try block.
                    var companies = _sqlConnection.Query<Company>(query, languageCode).AsEnumerable();

                    // With no saved filter, or IsFoodFunSet at zero, the unfiltered rows are
                    // returned. The distance step below applies only when both a positive distance
                    // and both coordinates are present.
                    if (!isFilterSet)
                        return companies.ToList();

                    //Check distance
                    if (filter.FoodFunDistance > 0 && !string.IsNullOrEmpty(longitude) && !string.IsNullOrEmpty(latitude))
                        companies = companies.Where(h =>
                            HelperFunctions.DistanceTo(latitude, longitude, h.Latitude, h.Longitude) * 1000 < filter.FoodFunDistance);

                    //Check area / category
                    var areas = HelperFunctions.CommaSepStringToList(filter.FoodFunAreas);
                    var categories = HelperFunctions.CommaSepStringToList(filter.FoodFunSubCategories);
                    // An unset value in each condition means no limit. A minimum or maximum price
                    // of 0 skips that bound, and a null or empty area or subcategory string lets
                    // every company through. For example, a minimum of 10 and a maximum of 0 keep
                    // every company priced 10 or more.
                    return companies.Where(c =>
                            ((filter.FoodFunMinPrice == 0 || filter.FoodFunMinPrice <= c.Price) &&
                            (filter.FoodFunMaxPrice == 0 || filter.FoodFunMaxPrice >= c.Price)) &&
                            (string.IsNullOrEmpty(filter.FoodFunAreas) || areas.Contains(c.MainAreaId)) &&
                            (string.IsNullOrEmpty(filter.FoodFunSubCategories) || categories.Contains(c.SubCategoryId))).ToList();
                }
                catch (Exception ex) //USED TO CATCH ALL EXCEPTION TYPES FOR APPCENTER
                { return new List<Company>(); }
            }
		}

		/// <summary>
		/// Handles one base category. Here only the query and GetFilters run under the lock; the
		/// filtering runs afterwards on the materialised list, after the lock is released.
		/// </summary>
		public IEnumerable<Company> GetCompaniesFilteredByBaseCategory(int baseCategory, string languageCode, string longitude, string latitude)
		{
			string tableName = typeof(Company).Name;
            // The IN-list helper gets a one-item list, so only companies of that base category
            // match.
            string query = GetColumnValueInListQuery(tableName, HelperFunctions.GetPropertyName<Company>(c => c.BaseCategoryId), new List<int>() { baseCategory});
            query = query + string.Format("AND {0} like ?", HelperFunctions.GetPropertyName<Company>(c => c.LanguageCode));
            List<Company> companies;
            Filter filter;

            lock (locker)
            {
                try
                {
                    filter = this.GetFilters();
                    companies = _sqlConnection.Query<Company>(query, languageCode).ToList();
                }
                catch(Exception ex)
                {
                    return new List<Company>();
                }

            }
            // If no filter is saved, or IsFoodFunSet is 0, the list is returned as queried.
            if (filter == null || filter.IsFoodFunSet == 0)
                return companies;


            //Check distance
            if (filter.FoodFunDistance > 0 && !string.IsNullOrEmpty(longitude) && !string.IsNullOrEmpty(latitude))         
                companies = companies.Where(h =>
                            HelperFunctions.DistanceTo(latitude, longitude, h.Latitude, h.Longitude) * 1000 < filter.FoodFunDistance).ToList();

            //Check Categories
            var subCategories = GetFoodFunSubcategories(languageCode, baseCategory).ToList();

            //Check area / category
            var areas = HelperFunctions.CommaSepStringToList(filter.FoodFunAreas);
            // The filter's subcategory ids are compared with the subcategories that belong to this
            // base category, read through GetFoodFunSubcategories.
            var filterSubCats = HelperFunctions.CommaSepStringToList(filter.FoodFunSubCategories);
            // The subcategory test applies only if the filter names at least one subcategory of
            // this base category. With base subcategories {3,4}, a filter of {7} shares none, so
            // all companies pass; a filter of {3,7} keeps only companies whose SubCategoryId is 3
            // or 7.
            return companies.Where(c =>
                ((filter.FoodFunMinPrice == 0 || filter.FoodFunMinPrice <= c.Price) &&
                (filter.FoodFunMaxPrice == 0 || filter.FoodFunMaxPrice >= c.Price)) &&
                (string.IsNullOrEmpty(filter.FoodFunAreas) || areas.Contains(c.MainAreaId)) &&
                //Only if the user has not selected any Subcategory filter, otherwise check if the subcategory is in the filter list
                ((!subCategories.Select(sc => sc.CategoryId).Intersect(filterSubCats).Any()) || filterSubCats.Contains(c.SubCategoryId)));
        }

        /// <summary>
        /// This is the shopping counterpart of GetCompaniesFiltered. It follows the same flow but
        /// is keyed on IsShoppingSet and the Shopping filter fields, and it has no price test.
        /// </summary>
        public IEnumerable<Company> GetShoppingCompanies(string languageCode, string longitude, string latitude)
		{
			string tableName = typeof(Company).Name;
            string query = GetColumnValueInListQuery(tableName, HelperFunctions.GetPropertyName<Company>(c => c.BaseCategoryId),
                Enum.GetValues(typeof(Constants.ShoppingBaseCategoryIds)).Cast<int>().ToList());
            query = query + string.Format(" AND {0} like ?", HelperFunctions.GetPropertyName<Company>(c => c.LanguageCode));
            lock (locker)
            {
                try
                {
                    var filter = this.GetFilters();
                    // A null filter counts as unset, so every shopping company in the language is
                    // returned.
                    var isFilterSet = filter != null && filter.IsShoppingSet > 0;
                    var companies = _sqlConnection.Query<Company>(query, languageCode).AsEnumerable();

                    if (!isFilterSet)
                        return companies.ToList();

                    //Check distance
                    if (filter.ShoppingDistance > 0 && !string.IsNullOrEmpty(longitude) && !string.IsNullOrEmpty(latitude))
                        companies = companies.Where(h =>
                            HelperFunctions.DistanceTo(latitude, longitude, h.Latitude, h.Longitude) * 1000 < filter.ShoppingDistance);

                    //Check area / category
                    var areas = HelperFunctions.CommaSepStringToList(filter.ShoppingAreas);
                    var categories = HelperFunctions.CommaSepStringToList(filter.ShoppingSubCategories);
                    // Only area and subcategory are tested. An empty setting for either one lets
                    // every company through.
                    return companies.Where(c =>
                            (string.IsNullOrEmpty(filter.ShoppingAreas) || areas.Contains(c.MainAreaId)) &&
                            (string.IsNullOrEmpty(filter.ShoppingSubCategories) || categories.Contains(c.SubCategoryId))).ToList();
                }
                catch (Exception ex) //USED TO CATCH ALL EXCEPTION TYPES FOR APPCENTER
                { return new List<Company>(); }
            }
		}

        /// <summary>
        /// The filtered methods skip the distance test when coordinates are missing. This method
        /// instead returns an empty list when either coordinate is null, empty or whitespace.
        /// </summary>
        public IEnumerable<Company> GetNearbyCompanies(string languageCode, string longitude, string latitude, int distanceMeters)
        {
            if (string.IsNullOrWhiteSpace(longitude) || string.IsNullOrWhiteSpace(latitude))
                return new List<Company>();

            var baseCategoryIds = new List<int>();
            // Food-and-fun and shopping base-category ids are combined, so the single query covers
            // both groups.
            baseCategoryIds.AddRange(Enum.GetValues(typeof(Constants.FoodFunBaseCategoryIds)).Cast<int>());
            baseCategoryIds.AddRange(Enum.GetValues(typeof(Constants.ShoppingBaseCategoryIds)).Cast<int>());

            var tableName = typeof(Company).Name;
            var query = GetColumnValueInListQuery(tableName, HelperFunctions.GetPropertyName<Company>(c => c.BaseCategoryId), baseCategoryIds);
            query = query + string.Format(" AND {0} like ?", HelperFunctions.GetPropertyName<Company>(c => c.LanguageCode));
            List<Company> companies;

            lock (locker)
            {
                try
                {
                    // Unlike the other queries, the result is not followed by ToList here.
                    companies = _sqlConnection.Query<Company>(query, languageCode);
                }
                catch (Exception ex) //USED TO CATCH ALL EXCEPTION TYPES FOR APPCENTER
                { return new List<Company>(); }
            }
            // The DistanceTo result is multiplied by 1000 before it is compared with
            // distanceMeters. For example, 0.35 becomes 350, which passes a limit of 500. The
            // Where is returned unevaluated, so the distance test runs only when the caller
            // enumerates, outside the lock and the try block.
            return companies.Where(h =>
                            HelperFunctions.DistanceTo(latitude, longitude, h.Latitude, h.Longitude) * 1000 < distanceMeters);
        }

        /// <summary>
        /// Fetches specific food-and-fun companies by id. A row must match the base category, the
        /// language and the id list.
        /// </summary>
        public IEnumerable<Company> GetFoodFunCompanies(string languageCode, List<int> companyIds)
        {
            // A null or empty id list returns at once, so no query with an empty id condition is
            // ever built.
            if (companyIds == null || !companyIds.Any()) return new List<Company>();

            var tableName = typeof(Company).Name;
            var query = GetColumnValueInListQuery(tableName, HelperFunctions.GetPropertyName<Company>(c => c.BaseCategoryId),
                Enum.GetValues(typeof(Constants.FoodFunBaseCategoryIds)).Cast<int>().ToList());
            query = query + string.Format(" AND {0} like ?", HelperFunctions.GetPropertyName<Company>(c => c.LanguageCode));
            // The CompanyId condition is joined to the earlier conditions with AND, so ids that
            // belong to other base categories or languages are dropped.
            query = query + " AND " + string.Format(GetColumnInListClause(HelperFunctions.GetPropertyName<Company>(c => c.CompanyId), companyIds));

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Query<Company>(query, languageCode).ToList();
                }
                catch (Exception ex) //USED TO CATCH ALL EXCEPTION TYPES FOR APPCENTER
                { return new List<Company>(); }
            }
        }
        /// <summary>
        /// This is the shopping counterpart of the id lookup above. The same guard and query shape
        /// are used with ShoppingBaseCategoryIds.
        /// </summary>
        public IEnumerable<Company> GetShoppingCompanies(string languageCode, List<int> companyIds)
        {
            if (companyIds == null || !companyIds.Any()) return new List<Company>();

            var tableName = typeof(Company).Name;
            var query = GetColumnValueInListQuery(tableName, HelperFunctions.GetPropertyName<Company>(c => c.BaseCategoryId),
                Enum.GetValues(typeof(Constants.ShoppingBaseCategoryIds)).Cast<int>().ToList());
            query = query + string.Format(" AND {0} like ?", HelperFunctions.GetPropertyName<Company>(c => c.LanguageCode));
            query = query + " AND " + string.Format(GetColumnInListClause(HelperFunctions.GetPropertyName<Company>(c => c.CompanyId), companyIds));

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Query<Company>(query, languageCode).ToList();
                }
                catch (Exception ex) //USED TO CATCH ALL EXCEPTION TYPES FOR APPCENTER
                { return new List<Company>(); }
            }
        }

        //--- Coupons
        public IEnumerable<Coupon> GetUserCoupons(string userId)
        {
            lock (locker)
            {
                try
                {
                    // Every coupon row whose UserId equals userId is returned; a user with no
                    // coupons gets an empty list.
                    return _sqlConnection.Table<Coupon>().Where(c => c.UserId == userId).ToList();
                }
                catch (Exception ex) //USED TO CATCH ALL EXCEPTION TYPES FOR APPCENTER
                { return new List<Coupon>(); }
            }
        }

        public IEnumerable<Coupon> GetCoupons(string userId, List<string> barcodes)
        {
            lock (locker)
            {
                try
                {
                    // A row must have a barcode in the given list and belong to userId. Barcodes
                    // with no matching row are simply absent from the result.
                    return _sqlConnection.Table<Coupon>().Where(p => barcodes.Contains(p.Barcode) && p.UserId == userId).ToList();
                }
                catch (Exception ex) //USED TO CATCH ALL EXCEPTION TYPES FOR APPCENTER
                { return new List<Coupon>(); }
            }
        }

        public bool UpsertRedeemedCoupon(string date, string barcode)
        {
            lock (locker)
            {
                try
                {
                    // Matching is by barcode alone, whatever the user. If several rows share the
                    // barcode, only the first one returned is updated.
                    var c = _sqlConnection.Table<Coupon>().Where(p => p.Barcode == barcode).FirstOrDefault();
                    // A barcode with no stored row gives false, and no row is created.
                    if (c == null)
                        return false;

                    c.RedemptionDate = date;
                    // Update reports the number of affected rows, so the method is true only when
                    // the row was written.
                    return _sqlConnection.Update(c) > 0;
                }
                catch (Exception ex) //USED TO CATCH ALL EXCEPTION TYPES FOR APPCENTER
                { return false; }
            }
        }

        /// <summary>
        /// The whole list is passed to UpsertList, and its result is returned unchanged.
        /// </summary>
        public bool UpsertCoupons(List<Coupon> coupons)
        { return this.UpsertList(coupons); }
        //---
    }
}
