/*
 * Looks up useful-info attractions and companies for one language, and stores, reads and clears
 * weather days. The two useful-info lookups first fetch the useful-info categories for the
 * language and keep those of their own point type. They then match rows by language, by the
 * caller's id list and by category. Every table access runs inside the shared locker lock.
 * Exceptions are caught and turned into an empty list, or into false for deletion, so callers
 * never see database errors.
 */
using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using SQLite.Net;
using SQLiteNetExtensions.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using static AthensGuide.Helpers.Constants;

namespace AthensGuide.Data
{
    public partial class Database : IDisposable
    {
        #region Useful Info
        public IEnumerable<Attraction> GetUsefulInfoAttractions(string languageCode, List<int> attractionIds)
        {
            List<Attraction> attractions = new List<Attraction>();

            // A null or empty id list returns an empty result before any category lookup or lock.
            if (attractionIds == null || !attractionIds.Any())
                return attractions;

            // Categories are fetched before the lock is taken. An empty category list leaves the
            // result empty even when ids were given.
            var categories = GetUsefulInfoCategories(languageCode).Where(c => c.PointType == PointType.Attraction).ToList();

            lock (locker)
            {
                try
                {
                    for (int i = 0; i < categories.Count; i++)
                    {
                        // The whole Attraction table is loaded once per category and filtered in
                        // memory; an attraction whose main category matches several useful-info
                        // categories is kept once, below.
                        attractions.AddRange(_sqlConnection.Table<Attraction>().ToList().Where(a => a.LanguageCode == languageCode && attractionIds.Contains(a.AttractionId) && a.MainCategoryId == categories[i].BaseCategoryId));
                    }
                }
                catch (Exception ex)
                {
                    // A failure on any category discards the rows already gathered, so the caller
                    // never gets a partial list.
                    return new List<Attraction>();
                }
            }

            // Grouping by AttractionId keeps the first row for each id, so matches with ids 5, 7,
            // 5 come back as 5, 7.
            return attractions.GroupBy(a => a.AttractionId).Select(g => g.First());
        }

        public IEnumerable<Company> GetUsefulInfoCompanies(string languageCode, List<int> companyIds)
        {
            if (companyIds == null || !companyIds.Any())
                return new List<Company>();

            List<Company> companies = new List<Company>();
            var categories = GetUsefulInfoCategories(languageCode).Where(c => c.PointType == PointType.Company).ToList();

            lock (locker)
            {
                try
                {
                    for (int i = 0; i < categories.Count; i++)
                    {
                        // Companies are matched on BaseCategoryId, whereas attractions are matched
                        // on MainCategoryId.
                        companies.AddRange(_sqlConnection.Table<Company>().ToList().Where(c => c.LanguageCode == languageCode && companyIds.Contains(c.CompanyId) && c.BaseCategoryId == categories[i].BaseCategoryId));
                    }
                }
                catch (Exception ex)
                {
                    return new List<Company>();
                }
            }

            // Duplicates are removed with Company's own equality, not by CompanyId as the
            // attraction lookup does.
            return companies.Distinct();
        }
        #endregion

        #region ExtraInfo
        /// <summary>
        /// The bool result comes straight from UpsertList.
        /// </summary>
        public bool UpsertWeatherDays(List<WeatherDay> weatherDays) => UpsertList(weatherDays);

        public IEnumerable<WeatherDay> GetWeatherDays()
        {
            lock (locker)
            {
                try
                {
                    // ToList runs the query while the lock is still held.
                    return _sqlConnection.Table<WeatherDay>().Select(i => i).ToList();
                }
                catch (Exception ex)
                {
                    return new List<WeatherDay>();
                }
            }
        }

        public bool DeleteAllWeatherDays()
        {
            lock (locker)
            {
                try
                {
                    _sqlConnection.DeleteAll<WeatherDay>();
                    // True means only that DeleteAll did not throw.
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }
        #endregion
    }
}
