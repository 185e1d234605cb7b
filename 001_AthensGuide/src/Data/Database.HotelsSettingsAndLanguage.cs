using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using SQLite.Net;
using System.Linq.Expressions;

namespace AthensGuide.Data
{
    public partial class Database : IDisposable
    {
        /// <summary>
        /// Object for locking
        /// </summary>
        private object locker = new object();

        #region Hotel

        /// <summary>
        /// Get hotels by their ids and the app's language
        /// </summary>
        /// <param name="hotelIds"></param>
        /// <returns>List of Hotels</returns>
        /// <param name="languageCode"></param>
        public IEnumerable<Hotel> GetHotels(string languageCode, List<int> hotelIds)
        {
            // An empty or null list returns no hotels. Building the clause from it would give
            // invalid SQL.
            if (hotelIds == null || !hotelIds.Any())
            {
                return new List<Hotel>();
            }

            // The table and column names come from the type and from property expressions, so they
            // follow any rename of Hotel or its properties.
            var query = GetColumnValueInListQuery(
                typeof(Hotel).Name, HelperFunctions.GetPropertyName<Hotel>(h => h.HotelId), hotelIds);

            // This appends to a WHERE clause that already exists, so it relies on the query being
            // non-empty. The guard above ensures that. LIKE without wildcards matches the code as
            // a whole. SQLite's LIKE ignores ASCII case, so "EN" also matches "en".
            query += string.Format(" AND {0} like ?", HelperFunctions.GetPropertyName<Hotel>(h => h.LanguageCode));

            lock (locker)
            {
                try
                {
                    // The single ? placeholder is bound to languageCode. The ids are already
                    // written into the query text.
                    return _sqlConnection.Query<Hotel>(query, languageCode).ToList();
                }
                catch (Exception e)
                {
                    return new List<Hotel>();
                }
            }
        }

        /// <summary>
        /// Get hotels by their ids
        /// </summary>
        /// <param name="hotelIds"></param>
        /// <returns>List of Hotels</returns>
        public IEnumerable<Hotel> GetHotels(List<int> hotelIds)
        {
            if (hotelIds == null || !hotelIds.Any())
            {
                return new List<Hotel>();
            }

            var query = GetColumnValueInListQuery(
                typeof(Hotel).Name, HelperFunctions.GetPropertyName<Hotel>(h => h.HotelId), hotelIds);

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Query<Hotel>(query).ToList();
                }
                catch (Exception e)
                {
                    return new List<Hotel>();
                }
            }
        }

        /// <summary>
        /// Get Hotels nearby a GPS position within a specified radius
        /// </summary>
        /// <param name="longitude"></param>
        /// <param name="latitude"></param>
        /// <param name="distanceMeters"></param>
        /// <param name="languageCode"></param>
        /// <returns>List of Hotels</returns>
        public IEnumerable<Hotel> GetNearbyHotels(string languageCode,
            string longitude, string latitude, int distanceMeters)
        {
            // Coordinates come in as strings. A blank one cannot yield a distance, so the result
            // is an empty list rather than every hotel.
            if (string.IsNullOrWhiteSpace(longitude) || string.IsNullOrWhiteSpace(latitude))
            {
                return new List<Hotel>();
            }

            // DistanceTo is treated as returning kilometres, so it is scaled by 1000 before the
            // comparison with the radius in meters. For example, 0.35 km becomes 350 and passes a
            // 400 m radius. The comparison is strict, so a hotel at exactly the radius is left
            // out.
            return GetHotels(languageCode).Where(h => HelperFunctions.DistanceTo(latitude, longitude, h.Latitude,
                h.Longitude) * 1000 < distanceMeters);
        }

        /// <summary>
        /// Get Hotel by Hotel Id
        /// </summary>
        /// <param name="hotelId"></param>
        /// <param name="languageCode"></param>
        /// <returns>Hotel</returns>
        public Hotel GetHotel(int hotelId, string languageCode)
        {
            lock (locker)
            {
                try
                {
                    // The match requires both language and HotelId, because one HotelId has one
                    // row per language.
                    return _sqlConnection.Table<Hotel>()
                        .Where(h => h.LanguageCode == languageCode && h.HotelId == hotelId).FirstOrDefault();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Get Hotel by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns>Hotel</returns>
        public Hotel GetHotel(string id)
        {
            lock (locker)
            {
                try
                {
                    // Id is the row key, unlike HotelId, which repeats across languages.
                    return _sqlConnection.Table<Hotel>()
                        .Where(f => f.Id == id).FirstOrDefault();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Update the HasCoupons property of hotels
        /// </summary>
        /// <param name="hotelIds"></param>
        /// <param name="hasCoupons"></param>
        public void UpdateHotelCoupons(List<int> hotelIds, bool hasCoupons)
        {
            // Nothing to update. Building the clause from an empty list would give invalid SQL.
            if (hotelIds == null || !hotelIds.Any())
            {
                return;
            }

            // The ids are inlined into the WHERE clause, so only the flag value varies in the
            // statement text.
            var whereClause = string.Format(
                "WHERE {0}", GetColumnInListClause(
                HelperFunctions.GetPropertyName<Hotel>(h => h.HotelId), hotelIds));

            // SQLite has no boolean column type, so the flag is written as 1 or 0.
            var query = string.Format("Update Hotel Set HasCoupons = {0} {1}", hasCoupons ? 1 : 0, whereClause);

            lock (locker)
            {
                try
                {
                    // Query is used to run the UPDATE. The returned rows are ignored, and a
                    // failure is swallowed without telling the caller.
                    _sqlConnection.Query<Hotel>(query);
                }
                catch (Exception e)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Update a hotel
        /// </summary>
        /// <param name="hotel"></param>
        /// <returns>Returns true if succeeded</returns>
        public bool UpdateHotel(Hotel hotel)
        {
            lock (locker)
            {
                try
                {
                    // Update matches rows by primary key, so a hotel without an Id cannot be saved
                    // and false is returned.
                    if (hotel.Id != null)
                    {
                        _sqlConnection.Update(hotel);
                        return true;
                    }

                    return false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Update hotels
        /// </summary>
        /// <param name="hotelList"></param>
        /// <returns></returns>
        public bool UpdateHotels(IEnumerable<Hotel> hotelList)
        {
            lock (locker)
            {
                try
                {
                    // Returns true when at least one row changed, not when every hotel was
                    // updated.
                    return _sqlConnection.UpdateAll(hotelList) > 0;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Get hotel ratings dictionary with hotelId as key and stars as value. Since there could be the same hotel in different languages we filter it by greek
        /// </summary>
        /// <returns>List of Hotel Ids with their corresponding starts</returns>
        public Dictionary<int, int> GetHotelStars()
        {
            var hotelIdColumn = HelperFunctions.GetPropertyName<Hotel>(h => h.HotelId);
            var hotelStarsColumn = HelperFunctions.GetPropertyName<Hotel>(h => h.Stars);
            var hotelLanguageColumn = HelperFunctions.GetPropertyName<Hotel>(h => h.LanguageCode);

            // Only rows whose language is 'el' are read. The same HotelId exists once per
            // language, and ToDictionary throws on a duplicate key. Without the filter, a hotel
            // stored in two languages would make this call fail.
            var query = string.Format(
                "Select {0}, {1} From {2} WHERE {3} LIKE 'el'",
                hotelIdColumn, hotelStarsColumn, typeof(Hotel).Name, hotelLanguageColumn);

            // Only the id and stars columns are selected, so every other property of these Hotel
            // objects keeps its default value. Only HotelId and Stars are used from them.
            return _sqlConnection
                .Query<Hotel>(query)
                .ToDictionary(h => h.HotelId, h => h.Stars);
        }
        #endregion

        #region Application Settings

        /// <summary>
        /// Get the date of the last application data update
        /// </summary>
        /// <param name="languageCode"></param>
        /// <returns></returns>
        public string GetAppDataLastUpdate(string languageCode)
        {
            // Each language has its own marker key, so "en" and "el" track their last update
            // separately. A missing marker reads as an empty string.
            var code = string.Format("LastDataUpdate-{0}", languageCode);
            var applicationSetting = GetApplicationSetting(code);
            if (applicationSetting == null)
            {
                return string.Empty;
            }
            return applicationSetting.Description;
        }

        /// <summary>
        /// Upsert the data of the last data
        /// </summary>
        /// <param name="languageCode"></param>
        /// <param name="newDate"></param>
        /// <returns></returns>
        public bool UpsertAppDataLastUpdate(string languageCode, string newDate)
        {
            var code = string.Format("LastDataUpdate-{0}", languageCode);

            return UpsertApplicationSetting(code, newDate);
        }

        /// <summary>
        /// Get the date of the last ratings sync
        /// </summary>
        /// <returns></returns>
        public string GetLastRatingsSyncDate()
        {
            // A missing marker reads as an empty string, never null.
            var applicationSetting = GetApplicationSetting("LastRatingsSyncDate");
            if (applicationSetting == null)
            {
                return string.Empty;
            }
            return applicationSetting.Description;
        }

        /// <summary>
        /// Upsert the last ratings sync date
        /// </summary>
        /// <param name="newDate"></param>
        /// <returns></returns>
        public bool UpsertLastRatingsSyncDate(string newDate)
        {
            var code = "LastRatingsSyncDate";

            return UpsertApplicationSetting(code, newDate);
        }

        /// <summary>
        /// Get the date of the last weather sync
        /// </summary>
        /// <returns></returns>
        public string GetLastWeatherSyncDate()
        {
            var applicationSetting = GetApplicationSetting("LastWeatherSyncDate");
            if (applicationSetting == null)
            {
                return string.Empty;
            }
            return applicationSetting.Description;
        }

        /// <summary>
        /// Upsert the last weather sync date
        /// </summary>
        /// <param name="newDate"></param>
        /// <returns></returns>
        public bool UpsertLastWeatherSyncDate(string newDate)
        {
            var code = "LastWeatherSyncDate";

            return UpsertApplicationSetting(code, newDate);
        }

        /// <summary>
        /// Get the date of the last coupon sync
        /// </summary>
        /// <returns></returns>
        public string GetLastCouponSyncDate()
        {
            var applicationSetting = GetApplicationSetting("LastCouponSyncDate");
            if (applicationSetting == null)
            {
                return string.Empty;
            }
            return applicationSetting.Description;
        }

        /// <summary>
        /// Upsert the last couopn sync date
        /// </summary>
        /// <param name="newDate"></param>
        /// <returns></returns>
        public bool UpserCouponSyncDate(string newDate)
        {
            var code = "LastCouponSyncDate";

            return UpsertApplicationSetting(code, newDate);
        }

        /// <summary>
        /// Get the application settings
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ApplicationSetting> GetApplicationSettings()
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<ApplicationSetting>()
                        .Select(i => i).ToList();
                }
                catch (Exception e)
                {
                    return new List<ApplicationSetting>();
                }
            }
        }

        /// <summary>
        /// Get an application setting
        /// </summary>
        /// <param name="applicationSettingsCode"></param>
        /// <returns></returns>
        public ApplicationSetting GetApplicationSetting(string applicationSettingsCode)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<ApplicationSetting>()
                        .Where(i => i.Id == applicationSettingsCode).FirstOrDefault();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Update an application setting
        /// </summary>
        public bool UpdateApplicationSetting(ApplicationSetting applicationSetting)
        {
            lock (locker)
            {
                try
                {
                    // A setting without an Id cannot be matched to a row, so nothing is written.
                    if (applicationSetting.Id != null)
                    {
                        // The statement text names the table and the ID column directly rather
                        // than deriving them from the type. Description.ToString() throws on a
                        // null description, and that case ends up as false.
                        _sqlConnection.Execute("UPDATE ApplicationSettings SET Description=? WHERE ID=?", applicationSetting.Description.ToString(), applicationSetting.Id.ToString());
                        return true;
                    }

                    return false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Update a list of application settings
        /// </summary>
        public bool UpdateApplicationSettings(IEnumerable<ApplicationSetting> applicationSettingList)
        {
            lock (locker)
            {
                try
                {                    
                    // Each setting is updated one at a time with no transaction. If one fails, the
                    // ones before it stay updated and the method returns false.
                    foreach (var applicationSetting in applicationSettingList) {
                        _sqlConnection.Update(applicationSetting);
                    }
                    return true;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Delete all application settings
        /// </summary>
        public bool DeleteAllApplicationSettings()
        {
            lock (locker)
            {
                try
                {
                    _sqlConnection.DeleteAll<ApplicationSetting>();
                    return true;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// If the application setting with the code exists then update with the new value if not create new
        /// </summary>
        /// <param name="appSettingCode"></param>
        /// <param name="newDescription"></param>
        public bool UpsertApplicationSetting(string appSettingCode, string newDescription)
        {
            // The lookup takes and releases the lock on its own, before the lock below is taken.
            // The check and the write are therefore not one atomic step.
            var appSetting = GetApplicationSetting(appSettingCode);

            lock (locker)
            {
                try
                {
                    int result;
                    if (appSetting != null)
                    {
                        appSetting.Description = newDescription;
                        result = _sqlConnection.Update(appSetting);
                    }
                    else
                    {
                        // The code becomes the row Id, so each code maps to at most one setting
                        // row.
                        appSetting = new ApplicationSetting
                        {
                            Id = appSettingCode,
                            Description = newDescription
                        };
                        result = _sqlConnection.Insert(appSetting);
                    }
                    // Update and Insert report the number of affected rows, so 0 means nothing was
                    // written.
                    return result > 0;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Delete an application setting
        /// </summary>
        /// <param name="appSettingCode"></param>
        public bool DeleteApplicationSetting(string appSettingCode)
        {
            // Reads under its own lock. A missing setting returns false without trying a delete.
            var appSetting = GetApplicationSetting(appSettingCode);
            if (appSetting == null)
            {
                return false;
            }

            lock (locker)
            {
                try
                {
                    // Delete matches on the primary key of the loaded setting.
                    return _sqlConnection.Delete(appSetting) > 0;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Create a Database
        /// </summary>
        /// <param name="connection"></param>
        public Database(SQLiteConnection connection)
        {
            _sqlConnection = connection;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Disposing a database object
        /// </summary>
        public void Dispose()
        {
            // After this the connection field is null, so any later call fails. Inside the try
            // blocks that failure becomes an empty or false result.
            _sqlConnection.Dispose();
            _sqlConnection = null;
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Return true if the item is inserted or updated
        /// Checks first if the item is already in the database
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemsToUpsert"></param>
        /// <returns></returns>
        protected bool UpsertList<T>(IEnumerable<T> itemsToUpsert)
        {
            if (itemsToUpsert == null)
            {
                return false;
            }

            // The sequence is materialised once so that it is not enumerated twice, once for the
            // count and once for the write.
            var itemList = itemsToUpsert.ToList();
            // An empty input counts as success, while a null input counts as failure.
            if (itemList.Count() == 0)
            {
                return true;
            }

            lock (locker)
            {
                try
                {
                    // InsertOrReplaceAll returns the number of rows written. Success requires
                    // every item to count, so a partial write returns false.
                    return _sqlConnection.InsertOrReplaceAll(itemList) == itemList.Count();
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Return true if the item is inserted
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        /// <returns></returns>
        protected bool InsertObject<T>(T item)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Insert(item) > 0;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Creates a string query where a ceratin column is within list.
        /// E.x. SELECT * FROM table WHERE Id in (1,2,3...)
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        protected string GetColumnValueInListQuery(string tableName, string columnName, List<int> ids)
        {
            // An empty id list gives an empty query string. Callers need to check for it before
            // running the query.
            if (ids == null || !ids.Any())
            {
                return string.Empty;
            }

            return string.Format("select * from {0} Where {1}",
                tableName,
                GetColumnInListClause(columnName, ids));
        }

        /// <summary>
        /// Creates a string query where a ceratin column is within list.
        /// E.x. DELETE * FROM table WHERE Id in (1,2,3...)
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        protected string GetDeleteItemsInListQuery(string tableName, string columnName, List<int> ids)
        {
            // An empty id list gives an empty string, not a statement that deletes all rows.
            if (ids == null || !ids.Any())
            {
                return string.Empty;
            }

            return string.Format("DELETE from {0} Where {1}",
                tableName,
                GetColumnInListClause(columnName, ids));
        }

        /// <summary>
        /// Creates a string query where a ceratin column is within list.
        /// E.x. DELETE * FROM table WHERE Id in (1,2,3...)
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        protected string GetDeleteItemsInListQuery(string tableName, string columnName, List<string> ids)
        {
            // An empty id list gives an empty string, not a statement that deletes all rows.
            if (ids == null || !ids.Any())
            {
                return string.Empty;
            }

            return string.Format("DELETE from {0} Where {1}",
                tableName,
                GetColumnInListClause(columnName, ids));
        }

        /// <summary>
        /// Creates the where clause of a query to fetch values where the value is within the list items
        /// E.x. (SomeColumn == val1 OR SomeColumn == val2 OR SomeColumn == val3 OR SomeColumn == val4...)
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        protected string GetColumnInListClause(string columnName, List<int> ids)
        {
            var inClause = string.Empty;

            inClause += "(";
            // An empty list yields "()". Callers must not pass one, and the public methods return
            // early before reaching here.
            int counter = 0, whileEnd = ids.Count();

            while (counter < whileEnd)
            {
                // Integers are written straight into the SQL text. For example, Col with [3, 7]
                // gives "(Col = 3 OR Col = 7 )".
                inClause += string.Format("{0} = {1} ", columnName, ids[counter]);
                // OR goes between items only, never after the last one.
                if (counter < whileEnd - 1)
                {
                    inClause += "OR ";
                }
                counter++;
            }
            inClause += ")";

            return inClause;
        }

        /// <summary>
        /// Creates the where clause of a query to fetch values where the value is within the list items
        /// E.x. (SomeColumn == val1 OR SomeColumn == val2 OR SomeColumn == val3 OR SomeColumn == val4...)
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        protected string GetColumnInListClause(string columnName, List<string> ids)
        {
            var inClause = string.Empty;

            inClause += "(";
            int counter = 0, whileEnd = ids.Count();

            while (counter < whileEnd)
            {
                // String values are wrapped in single quotes, with any quote inside doubled. A
                // null becomes a comparison with the empty string. For example, ["a'b", null]
                // gives "(Col = 'a''b' OR Col = '' )".
                inClause += string.Format("{0} = '{1}' ", columnName, (ids[counter] ?? string.Empty).Replace("'", "''"));
                if (counter < whileEnd - 1)
                {
                    inClause += "OR ";
                }
                counter++;
            }
            inClause += ")";

            return inClause;
        }
        #endregion

        #region Address

        /// <summary>
        /// Get Address by id
        /// </summary>
        public Address GetAddress(int addressId)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Address>()
                        .Where(a => a.Id == addressId).FirstOrDefault();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }
        #endregion

        #region Language
        /// <summary>
        /// Get the Selected Language
        /// </summary>
        /// <returns>The Selected Language</returns>
        public Language GetLanguageSelected()
        {
            lock (locker)
            {
                try
                {
                    // Any positive IsSelected counts as selected. If several rows are flagged,
                    // only the first one found is returned.
                    return _sqlConnection.Table<Language>()
                        .Where(l => l.IsSelected > 0).FirstOrDefault();
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Set selected language
        /// </summary>
        /// <param name="languageId"></param>
        /// <returns></returns>
        public bool SetLanguageSelected(int languageId)
        {
            // The lookup below takes the lock on its own. The current and the new selection are
            // read under separate locks.
            var selectedLanguage = GetLanguageSelected();
            //If the last selected language is the given language id return
            if (selectedLanguage != null && selectedLanguage.LanguageId == languageId)
            {
                return true;
            }

            var languagesToSave = new List<Language>();
            //Remove last selected language
            if (selectedLanguage != null)
            {
                // The old row is cleared in memory only. It is saved together with the new one in
                // the same UpdateAll, so at most one language stays selected.
                selectedLanguage.IsSelected = 0;
                languagesToSave.Add(selectedLanguage);
            }

            lock (locker)
            {
                try
                {
                    //Set new selected language
                    var language = _sqlConnection.Table<Language>()
                        .Where(l => l.LanguageId == languageId).FirstOrDefault();
                    // An unknown id returns false before anything is saved. The previous selection
                    // is then left unchanged in the database.
                    if (language == null)
                    {
                        return false;
                    }

                    language.IsSelected = 1;
                    languagesToSave.Add(language);
                    // Success means every row in the batch was updated: one row, or two when an
                    // old selection was cleared.
                    return _sqlConnection.UpdateAll(languagesToSave) == languagesToSave.Count;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Set selected language
        /// </summary>
        /// <param name="languageCode"></param>
        /// <returns></returns>
        public bool SetDefaultLanguage(string languageCode)
        {
            var selectedLanguage = GetLanguageSelected();
            //If the last selected language is the given language code return
            if (selectedLanguage != null && selectedLanguage.LanguageCode == languageCode)
            {
                return true;
            }

            var languagesToSave = new List<Language>();
            //Remove last selected language
            if (selectedLanguage != null)
            {
                selectedLanguage.IsSelected = 0;
                languagesToSave.Add(selectedLanguage);
            }

            lock (locker)
            {
                try
                {
                    //Set new selected language
                    var language = _sqlConnection.Table<Language>()
                        .Where(l => l.LanguageCode == languageCode).FirstOrDefault();

                    // An unknown code returns false before anything is saved. The previous
                    // selection is then left unchanged in the database.
                    if (language == null)
                    {
                        return false;
                    }

                    language.IsSelected = 1;
                    languagesToSave.Add(language);
                    // Success means every row in the batch was updated: one row, or two when an
                    // old selection was cleared.
                    return _sqlConnection.UpdateAll(languagesToSave) == languagesToSave.Count;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Remove the selected language
        /// </summary>
        /// <returns></returns>
        public bool RemoveSelectedLanguage()
        {
            lock (locker)
            {
                try
                {
                    // Clears the flag on every row. The result is false when the table is empty,
                    // even though nothing is left selected.
                    return _sqlConnection.Execute(string.Format("UPDATE {0} SET {1} = 0", typeof(Language).Name, HelperFunctions.GetPropertyName<Language>(l => l.IsSelected))) > 0;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }
        #endregion
    }
}
