/*
 * Reads and writes reviews, routes, route stops, trips, trip days and day plans through the shared
 * SQLite connection, as part of the partial Database class. Each direct use of _sqlConnection here
 * sits inside lock(locker), and most methods catch exceptions and return an empty list, null or
 * false rather than throwing. Replace-style saves delete the rows stored under a key and then
 * insert the new set. Some methods are built from others: UpsertReviewsNumber loads entities
 * through the list getters and saves them through the matching Upsert method, GetUserTripDays
 * gathers the days of each trip, and GetNearbySeeDo loads rows under the lock and then filters
 * them by distance outside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using AthensGuide.Helpers;
using SQLite.Net;
using SQLiteNetExtensions.Extensions;
using AthensGuide.Business.Models;

namespace AthensGuide.Data
{
    public partial class Database : IDisposable
    {
        #region Get Reviews

        /// <summary>
        /// Matches on both the point id and the point type, which is stored as an int. A failed
        /// query yields an empty list, so callers cannot tell an error from a point with no
        /// reviews.
        /// </summary>
        public IEnumerable<Review> GetReviews(int pointId, Constants.PointType pointType)
        {
            lock (locker)
            {
                try
                {
                    // ToList runs the query while the lock is still held, so no deferred query
                    // escapes the lock.
                    return _sqlConnection.Table<Review>().Where(rv => rv.PointType == (int)pointType && rv.PointId == pointId).ToList();
                }
                catch (Exception ex)
                {
                    return new List<Review>();
                }
            }
        }

        #endregion

        #region Upsert Reviews

        /// <summary>
        /// Returns true only when InsertAll reports at least one inserted row. An empty reviews
        /// list therefore returns false, even though the old rows were already deleted.
        /// </summary>
        public bool UpsertReviews(IEnumerable<Review> reviews, int pointId, Constants.PointType pointType)
        {
            // The old rows are read under the lock so the delete below removes exactly the
            // reviews stored for this point and type. The new list then takes their place.
            lock (locker)
            {
                // GetReviews takes locker again; a C# lock is re-entrant for the same thread, so
                // this does not deadlock.
                IEnumerable<Review> revs = GetReviews(pointId, pointType);
                try
                {
                    // If the delete throws, nothing is inserted and the method returns false.
                    _sqlConnection.DeleteAll(revs);
                    // The true argument makes InsertAll run its inserts inside one transaction.
                    return _sqlConnection.InsertAll(reviews, true) > 0;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        #endregion

        #region Upsert ReviewsNumber

        /// <summary>
        /// Only the list that matches pointType is loaded, so the other lists stay null and only
        /// one Upsert call runs. For a point type outside the switch, nothing is loaded and the
        /// method still returns true.
        /// </summary>
        public bool UpsertReviewsNumber(Constants.PointType pointType, int pointId, int reviewsNumber)
        {
            // The getters take a list of ids, so the single point id is wrapped in a one-item
            // list.
            List<int> ids = new List<int> { pointId };

            List<Hotel> Hotels = null;
            List<Attraction> Attractions = null;
            List<Event> Events = null;
            List<Company> Companies = null;
            List<Activity> Activities = null;

            switch (pointType)
            {
                case Constants.PointType.Hotel:
                    Hotels = GetHotels(ids).ToList();
                    foreach (Hotel ht in Hotels) ht.TotalReviews = reviewsNumber;
                    break;
                case Constants.PointType.Attraction:
                    Attractions = GetAttractions(ids).ToList();
                    foreach (Attraction attraction in Attractions) attraction.TotalReviews = reviewsNumber;
                    break;
                case Constants.PointType.Event:
                    Events = GetEvents(ids).ToList();
                    foreach (Event ev in Events) ev.TotalReviews = reviewsNumber;
                    break;
                case Constants.PointType.Company:
                    Companies = GetCompanies(ids).ToList();
                    foreach (Company company in Companies) company.TotalReviews = reviewsNumber;
                    break;
                case Constants.PointType.Activity:
                    Activities = GetActivities(ids).ToList();
                    foreach (Activity activity in Activities) activity.TotalReviews = reviewsNumber;
                    break;
            }

            // The entity lookups above run before this lock. Here the results of the Upsert calls
            // are ignored, so true means only that nothing threw.
            lock (locker)
            {
                try
                {
                    if (Hotels != null) this.UpsertHotels(Hotels);
                    if (Attractions != null) this.UpsertAttractions(Attractions);
                    if (Events != null) this.UpsertEvents(Events);
                    if (Companies != null) this.UpsertCompanies(Companies);
                    if (Activities != null) this.UpsertActivities(Activities);
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        #endregion

        #region Add Review

        /// <summary>
        /// isSynced is stored as 1 or 0. The method returns true when Insert reports a row written
        /// and false on any exception.
        /// </summary>
        public bool AddReview(float rating, string title, string pros, string cons, string reviewText, int month, int year, int userId, string username, int pointId, Constants.PointType pointType, bool isSynced)
        {
            Review review = new Review
            {
                Rating = rating,
                Title = title,
                Cons = cons,
                Pros = pros,
                ReviewText = reviewText,
                TravelMonth = month,
                TravelYear = year,
                UserId = userId,
                UserName = username,
                PointId = pointId,
                PointType = (int)pointType,
                IsSynced = isSynced ? 1 : 0
            };

            lock (locker)
            {
                try
                {
                    return _sqlConnection.Insert(review) > 0;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        #endregion



        #region Get UserRoutes

        /// <summary>
        /// Returns only rows with IsPublic equal to 0 that belong to the given user, so public
        /// routes are left out even when they belong to that user.
        /// </summary>
        public IEnumerable<AthensGuide.Business.Models.Route> GetUserRoutes(string userId)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<AthensGuide.Business.Models.Route>().Where(r => r.IsPublic == 0 && r.UserId == userId).ToList();
                }
                catch (Exception ex)
                {
                    return new List<AthensGuide.Business.Models.Route>();
                }
            }
        }

        #endregion

        #region Get Route

        /// <summary>
        /// Returns null both when no route has this id and when the query fails.
        /// </summary>
        public AthensGuide.Business.Models.Route GetRoute(int routeId)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<AthensGuide.Business.Models.Route>().Where(r => r.Id == routeId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        #endregion

        #region Get Route Stops

        public IEnumerable<AthensGuide.Business.Models.RouteStop> GetRouteStops(int routeId)
        {
            lock (locker)
            {
                try
                {
                    // Stops come back in ascending SortOrder, so callers get them in route
                    // sequence.
                    return _sqlConnection.Table<AthensGuide.Business.Models.RouteStop>().Where(r => r.RouteId == routeId).OrderBy(r => r.SortOrder).ToList();
                }
                catch (Exception ex)
                {
                    return new List<AthensGuide.Business.Models.RouteStop>();
                }
            }
        }

        #endregion

        #region Upsert Routes

        /// <summary>
        /// Delegates the whole save to the generic UpsertList helper.
        /// </summary>
        public bool UpsertRoutes(IEnumerable<AthensGuide.Business.Models.Route> routes)
        {
            return this.UpsertList<AthensGuide.Business.Models.Route>(routes);
        }

        #endregion

        #region Insert Route Stop

        public bool InsertRouteStop(AthensGuide.Business.Models.RouteStop routeStop)
        {
            return this.InsertObject<AthensGuide.Business.Models.RouteStop>(routeStop);
        }

        #endregion

        #region Upsert Route Stops

        /// <summary>
        /// Replaces every stop stored for routeId with routeStops. The new stops are not checked
        /// against routeId, and an empty list simply clears the route and still returns true.
        /// </summary>
        public bool UpsertRouteStops(IEnumerable<AthensGuide.Business.Models.RouteStop> routeStops, int routeId)
        {
            lock (locker)
            {
                try
                {
                    // The query is deferred and is enumerated by DeleteAll, still under the lock.
                    IEnumerable<AthensGuide.Business.Models.RouteStop> oldStops = _sqlConnection.Table<AthensGuide.Business.Models.RouteStop>().Where(rs => rs.RouteId == routeId);
                    _sqlConnection.DeleteAll(oldStops);

                    _sqlConnection.InsertAll(routeStops, true);
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        #endregion

        #region Upsert Route Stop (Visited)

        /// <summary>
        /// Loads the stop, sets its Visited flag and writes it back. Returns false when the stop
        /// does not exist, when Update changes no row, or on an exception.
        /// </summary>
        public bool UpsertRouteStopVisited(bool visited, int routeStopId)
        {
            lock (locker)
            {
                try
                {
                    AthensGuide.Business.Models.RouteStop routeStop = _sqlConnection.Table<AthensGuide.Business.Models.RouteStop>().Where(rs => rs.Id == routeStopId).FirstOrDefault();
                    if (routeStop == null) return false;

                    routeStop.Visited = visited;
                    return _sqlConnection.Update(routeStop) > 0;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        #endregion



        #region Get Seedo Attractions

        /// <summary>
        /// Takes the language-filtered attractions and keeps only those whose main category is the
        /// attractions category.
        /// </summary>
        public IEnumerable<Attraction> GetSeedoAttractions(string languageCode, List<int> attractionIds)
        {
            return GetAttractions(languageCode, attractionIds).Where(a => a.MainCategoryId == (int)Constants.CategoryIds.AttractionsCategoryId);
        }

        #endregion

        #region Get Activities

        /// <summary>
        /// Loads by id first, then drops rows whose LanguageCode differs, so ids stored only in
        /// another language return nothing.
        /// </summary>
        public IEnumerable<Activity> GetActivities(string languageCode, List<int> activityIds)
        {
            return GetActivities(activityIds).Where(a => a.LanguageCode == languageCode);
        }

        #endregion



        #region Get Nearby Seedo

        /// <summary>
        /// Both out lists start empty, so callers always receive non-null lists, including on blank
        /// coordinates or a database error.
        /// </summary>
        public void GetNearbySeeDo(string languageCode, string longitude, string latitude, int distanceMeters,
            out List<Attraction> attractions, out List<Activity> activities)
        {
            attractions = new List<Attraction>();
            activities = new List<Activity>();
            // Without both coordinates no distance can be computed, so the method returns the two
            // empty lists at once.
            if (string.IsNullOrWhiteSpace(longitude) || string.IsNullOrWhiteSpace(latitude)) return;

            lock (locker)
            {
                try
                {
                    // Rows are narrowed only by language and category here; distance is applied
                    // after the lock is released.
                    attractions = _sqlConnection.Table<Attraction>().Where(attr =>
                        attr.LanguageCode == languageCode &&
                        attr.MainCategoryId == (int)Constants.CategoryIds.AttractionsCategoryId)
                            .ToList();

                    // If this query throws, the empty catch keeps any attractions already loaded
                    // and leaves activities empty.
                    activities = _sqlConnection.Table<Activity>().Where(act =>
                        act.LanguageCode == languageCode)
                            .ToList();
                }
                catch (Exception ex)
                {
                }
            }

            // Filter by distance
            attractions = attractions.Where(a => HelperFunctions.DistanceTo(latitude, longitude, a.Latitude, a.Longitude) * 1000 <= distanceMeters).ToList();
            // DistanceTo is scaled by 1000 before it is compared with metres. For example, a
            // result of 0.35 becomes 350, which passes when distanceMeters is 500 and fails when
            // it is 300.
            activities = activities.Where(a => HelperFunctions.DistanceTo(latitude, longitude, a.Latitude, a.Longitude) * 1000 <= distanceMeters).ToList();
        }
        #endregion



        #region Get UserTrips

        /// <summary>
        /// Matches trips on the string user id; a failed query yields an empty list.
        /// </summary>
        public IEnumerable<Trip> GetUserTrips(string userId)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Trip>().Where(tr => tr.UserId == userId).ToList();
                }
                catch (Exception ex)
                {
                    return new List<Trip>();
                }
            }
        }

        #endregion

        #region Get UserTrip

        /// <summary>
        /// Returns null both when no trip has this id and when the query fails.
        /// </summary>
        public Trip GetUserTrip(int tripId)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Trip>().Where(t => t.Id == tripId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        #endregion

        #region Get TripDays

        /// <summary>
        /// Applies no ordering, so days come back in whatever order SQLite returns them.
        /// </summary>
        public IEnumerable<Tripday> GetTripDays(int tripId)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Tripday>().Where(td => td.TripId == tripId).ToList();
                }
                catch (Exception ex)
                {
                    return new List<Tripday>();
                }
            }
        }

        #endregion

        #region Get UserTripDays

        /// <summary>
        /// Each GetTripDays call takes the lock separately, so the combined result is not one
        /// atomic read. A trip whose day query fails adds no days.
        /// </summary>
        public IEnumerable<Tripday> GetUserTripDays(string userId)
        {
            List<Tripday> tripDays = new List<Tripday>();
            foreach (Trip trip in GetUserTrips(userId))
            {
                tripDays.AddRange(GetTripDays(trip.Id));
            }
            return tripDays;
        }

        #endregion

        #region Get TripDayPlans

        /// <summary>
        /// Plans are ordered by their Order value so a day's items come back in sequence.
        /// </summary>
        public IEnumerable<TripDayPlan> GetTripDayPlans(int tripdayId)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<TripDayPlan>().Where(tdp => tdp.TripDayId == tripdayId).OrderBy(t => t.Order).ToList();
                }
                catch (Exception ex)
                {
                    return new List<TripDayPlan>();
                }
            }
        }

        #endregion

        #region Get TripDay

        /// <summary>
        /// Returns null both when no day has this id and when the query fails.
        /// </summary>
        public Tripday GetTripDay(int tripdayid)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Tripday>().Where(td => td.Id == tripdayid).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        #endregion
    }
}
