/*
 * Reads and writes language and photo rows through a shared SQLite connection, and every method
 * here that queries directly holds the locker object while it runs. Each such method catches any
 * exception and returns a neutral result instead (false, null or an empty list), so callers cannot
 * tell a failed query from an empty one. Extra photos are linked to hotels, events, attractions
 * and companies through four join tables. Lookups gather photo ids from one or all of these
 * tables, then fetch the Photo rows with one query built by GetColumnValueInListQuery.
 * UpsertExtraPhotos rewrites only a point's join rows; the Photo rows themselves are written
 * through UpsertPhotos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLiteNetExtensions.Extensions;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using Constants = AthensGuide.Helpers.Constants;
using SQLite.Net;

namespace AthensGuide.Data
{
    public partial class Database : IDisposable
    {
        #region Languages
        /// <summary>
        /// Marks one language as downloaded and returns true only when Update reports at least one
        /// changed row; a missing id or any exception gives false.
        /// </summary>
        public bool SetLanguageDownloaded(int languageId)
        {
            lock (locker)
            {
                try
                {
                    var language = _sqlConnection.Table<Language>().Where(l => l.LanguageId == languageId).FirstOrDefault();
                    if (language == null)
                        return false;

                    // IsDownloaded is an int flag: GetLanguagesDownloaded takes values above zero
                    // and GetLanguagesForDownload takes exactly zero, so setting 1 moves the
                    // language from the second list to the first.
                    language.IsDownloaded = 1;
                    if (_sqlConnection.Update(language) > 0)
                        return true;
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public IEnumerable<Language> GetLanguages()
        {
            lock (locker)
            {
                try
                {
                    // ToList runs the query while the lock is still held, so the caller never
                    // enumerates a live table query after the lock is released.
                    return (from l in _sqlConnection.Table<Language>() select l).OrderBy(l => l.Id).ToList();
                }
                catch (Exception)
                {
                    return new List<Language>();
                }
            }
        }

        public IEnumerable<Language> GetLanguagesDownloaded()
        {
            lock (locker)
            {
                try
                {
                    return (from l in _sqlConnection.Table<Language>() where l.IsDownloaded > 0 select l).ToList();
                }
                catch (Exception)
                {
                    return new List<Language>();
                }
            }
        }

        public IEnumerable<Language> GetLanguagesForDownload()
        {
            lock (locker)
            {
                try
                {
                    // A negative IsDownloaded would appear neither here nor in
                    // GetLanguagesDownloaded.
                    return (from l in _sqlConnection.Table<Language>() where l.IsDownloaded == 0 select l).ToList();
                }
                catch (Exception)
                {
                    return new List<Language>();
                }
            }
        } 
        #endregion

        #region Photos
        public Photo GetPhoto(int id)
        {
            lock (locker)
            {
                try
                {
                    // Looks up by primary key; returns null both when no row matches and when the
                    // query throws.
                    return (from p in _sqlConnection.Table<Photo>() where p.Id == id select p).FirstOrDefault();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public Photo GetPhoto(int objectId, Constants.PointType pointType)
        {
            lock (locker)
            {
                try
                {
                    // ObjectType holds the PointType cast to int, and ObjectId holds the owning
                    // point's id; if several rows match, FirstOrDefault returns just one of them.
                    return (from p in _sqlConnection.Table<Photo>() where p.ObjectType == (int)pointType && p.ObjectId == objectId select p).FirstOrDefault();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public IEnumerable<Photo> GetPhotos(Constants.PointType pointType)
        {
            lock (locker)
            {
                try
                {
                    return (from p in _sqlConnection.Table<Photo>() where p.ObjectType == (int)pointType select p).ToList();
                }
                catch (Exception)
                {
                    return new List<Photo>();
                }
            }
        }

        /// <summary>
        /// Reads photo ids from the join table for the given point type, then loads those Photo
        /// rows. Attraction, UsefulAttraction and SeedoAttraction all read the AttractionPhoto
        /// table. Any other point type leaves ids empty and yields an empty list.
        /// </summary>
        public IEnumerable<Photo> GetExtraPhotos(Constants.PointType pointType, int pointId)
        {
            lock (locker)
            {
                try
                {
                    var ids = new List<int>();
                    switch (pointType)
                    {
                        case Constants.PointType.Hotel:
                            ids = _sqlConnection.Table<HotelPhoto>().Where(h => h.HotelId == pointId).Select(h => h.PhotoId).ToList();
                            break;
                        case Constants.PointType.Event:
                            ids = _sqlConnection.Table<EventsPhoto>().Where(h => h.EventId == pointId).Select(h => h.PhotoId).ToList();
                            break;
                        case Constants.PointType.Attraction:
                        case Constants.PointType.UsefulAttraction:
                        case Constants.PointType.SeedoAttraction:
                            ids = _sqlConnection.Table<AttractionPhoto>().Where(h => h.AttractionId == pointId).Select(h => h.PhotoId).ToList();
                            break;
                        case Constants.PointType.Company:
                            ids = _sqlConnection.Table<CompanyPhoto>().Where(p => p.CompanyId == pointId).Select(h => h.PhotoId).ToList();
                            break;
                    }

                    // Returning here means no query is ever built from an empty id list.
                    if (!ids.Any())
                        return new List<Photo>();

                    // Builds raw SQL from the Photo table name, the name of its Id property and
                    // the collected ids, then runs it with Query<Photo>.
                    string columnValueInListQuery = GetColumnValueInListQuery(typeof(Photo).Name, HelperFunctions.GetPropertyName<Photo>(p => p.Id), ids);
                    return _sqlConnection.Query<Photo>(columnValueInListQuery).ToList();
                }
                catch (Exception)
                {
                    return new List<Photo>();
                }
            }
        }

        /// <summary>
        /// Collects ids from all four join tables. A photo linked to several points adds its id
        /// once for each link.
        /// </summary>
        public IEnumerable<Photo> GetExtraPhotos()
        {
            lock (locker)
            {
                try
                {
                    var ids = new List<int>();
                    ids.AddRange(_sqlConnection.Table<HotelPhoto>().Select(hp => hp.PhotoId));
                    ids.AddRange(_sqlConnection.Table<EventsPhoto>().Select(hp => hp.PhotoId));
                    ids.AddRange(_sqlConnection.Table<AttractionPhoto>().Select(hp => hp.PhotoId));
                    ids.AddRange(_sqlConnection.Table<CompanyPhoto>().Select(cp => cp.PhotoId));

                    if (!ids.Any())
                        return new List<Photo>();

                    string columnValueInListQuery = GetColumnValueInListQuery(typeof(Photo).Name, HelperFunctions.GetPropertyName<Photo>(p => p.Id), ids);
                    return _sqlConnection.Query<Photo>(columnValueInListQuery).ToList();
                }
                catch (Exception)
                {
                    return new List<Photo>();
                }
            }
        }

        public bool InsertPhoto(Photo photo)
        {
            return InsertObject(photo);
        }

        public bool UpsertPhotos(IEnumerable<Photo> photos)
        {
            return UpsertList(photos);
        }

        /// <summary>
        /// Replaces a point's photo links by deleting its existing join rows and inserting one row
        /// per photo id. An empty list deletes the links and returns true, since 0 equals 0. Only
        /// Hotel, Event, Attraction and Company have a case here. For any other type, res stays 0,
        /// so the method returns true only when the list is empty.
        /// </summary>
        public bool UpsertExtraPhotos(IEnumerable<Photo> photos, Constants.PointType pointType, int pointId)
        {
            if (photos == null)
                return false;

            // Ids are taken before the lock is acquired, so photos is enumerated only once.
            var ids = photos.Select(p => p.Id).ToList();
            lock (locker)
            {
                try
                {
                    var res = 0;
                    switch (pointType)
                    {
                        case Constants.PointType.Hotel:
                            _sqlConnection.Table<HotelPhoto>().Delete(hp => hp.HotelId == pointId);
                            var hotelPhotos = ids.Select(id => new HotelPhoto { HotelId = pointId, PhotoId = id }).ToList();
                            // The second argument asks SQLite.Net to run the inserts in one
                            // transaction; the delete above runs outside that transaction.
                            res = _sqlConnection.InsertAll(hotelPhotos, true);
                            break;
                        case Constants.PointType.Event:
                            _sqlConnection.Table<EventsPhoto>().Delete(hp => hp.EventId == pointId);
                            var eventPhotos = ids.Select(id => new EventsPhoto { EventId = pointId, PhotoId = id }).ToList();
                            res = _sqlConnection.InsertAll(eventPhotos, true);
                            break;
                        case Constants.PointType.Attraction:
                            _sqlConnection.Table<AttractionPhoto>().Delete(hp => hp.AttractionId == pointId);
                            var attrPhotos = ids.Select(id => new AttractionPhoto { AttractionId = pointId, PhotoId = id }).ToList();
                            res = _sqlConnection.InsertAll(attrPhotos, true);
                            break;
                        case Constants.PointType.Company:
                            _sqlConnection.Table<CompanyPhoto>().Delete(hp => hp.CompanyId == pointId);
                            var compPhotos = ids.Select(id => new CompanyPhoto { CompanyId = pointId, PhotoId = id }).ToList();
                            res = _sqlConnection.InsertAll(compPhotos, true);
                            break;
                    }
                    // Success means every id produced a row. For example, 3 photos need InsertAll
                    // to report 3 inserted rows.
                    return res == ids.Count;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public bool DeletePhotos(IEnumerable<Photo> photos)
        {
            lock (locker)
            {
                try
                {
                    // Returns true whenever no exception occurs, however many of the given photos
                    // actually existed.
                    _sqlConnection.DeleteAll(photos);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Clears every link in all four join tables but leaves the Photo rows untouched.
        /// Afterwards, GetExtraPhotos finds no ids and returns an empty list.
        /// </summary>
        public bool DeleteExtraPhotos()
        {
            lock (locker)
            {
                try
                {
                    // If a later DeleteAll throws, the tables already cleared stay cleared and the
                    // method returns false.
                    _sqlConnection.DeleteAll<HotelPhoto>();
                    _sqlConnection.DeleteAll<EventsPhoto>();
                    _sqlConnection.DeleteAll<AttractionPhoto>();
                    _sqlConnection.DeleteAll<CompanyPhoto>();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        } 
        #endregion
    }
}
