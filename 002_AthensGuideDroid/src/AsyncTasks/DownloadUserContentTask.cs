/*
 * Downloads the signed-in user's trips, favourites, coupons and routes from the web service in the
 * background and merges them into the local database. OnPreExecute decides whether a run may start
 * and sets up a progress notification. DoInBackground fetches each category whose server
 * modification date is newer than the user's last sync, then upserts each one and removes local
 * items missing from the fetched lists. OnPostExecute reports the result and releases the shared
 * DataManager flags. Because the DataManager flag is checked and set in OnPreExecute, a second run
 * started before the first finishes is turned away with a toast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using AthensGuide.Services;
using AndroidSupport = Android.Support.V4;
using Activity = Android.App.Activity;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.AsyncTasks
{
    /// <summary>
    /// Background task that syncs one user's content; the Activity is used for strings, toasts,
    /// system services and the files folder.
    /// </summary>
    public class DownloadUserContentTask : AsyncTask
    {
        private readonly Activity _context;
        private readonly string _userId;

        /// <summary>
        /// Set in OnPreExecute and read by DoInBackground and OnPostExecute, so a refused start
        /// skips both the download and the end-of-run reporting.
        /// </summary>
        private bool _shouldStartDownload;
        /// <summary>
        /// Stays null if creating the notification failed; ShowProgress and OnPostExecute then skip
        /// the notification and the sync still runs.
        /// </summary>
        private NotificationManager _notificationManager;
        private AndroidSupport.App.NotificationCompat.Builder _builder;

        public DownloadUserContentTask(Activity context, string userId)
        {
            _context = context;
            _userId = userId;
        }

        protected override void OnPreExecute()
        {
            // Reset first so any early return below leaves the task inert.
            _shouldStartDownload = false;
            if (DataManager.Instance.IsDownloadingContent)
            {
                Toast.MakeText(_context, _context.GetString(Resource.String.PreviousDownloadNotFinished), ToastLength.Short).Show();
                return;
            }
            if (!Helpers.IsOnline(_context, _context.GetString(Resource.String.NoConnectionMessage)))
                return;

            Toast.MakeText(_context, _context.GetString(Resource.String.StartDownloadUserContent), ToastLength.Short).Show();

            // The flag is set before the notification setup, so even if that setup throws, the
            // download still runs and OnPostExecute clears the flag.
            DataManager.Instance.IsDownloadingContent = true;
            _shouldStartDownload = true;

            try
            {
                _notificationManager = (NotificationManager) _context.GetSystemService(Android.Content.Context.NotificationService);
                _builder = new AndroidSupport.App.NotificationCompat.Builder(_context);
            }
            catch (Exception)
            {
                return;
            }
            _builder.SetContentTitle(_context.GetString(Resource.String.app_name));
            _builder.SetContentText("Downloading user content");
            _builder.SetSmallIcon(Android.Resource.Drawable.StatSysDownload);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            // A refused start returns false, but OnPostExecute returns early on the same flag, so
            // nothing is reported.
            if (!_shouldStartDownload)
                return false;

            var languageId = DataManager.Instance.SelectedLanguage.LanguageId;

            var updatedContentResponse = RestWebServices.CheckForUpdatedContent(languageId, _userId);

            // If the update check fails, the sync stops before anything local is touched, and the
            // last sync date stays unchanged.
            if (updatedContentResponse.ResponseState != (int)Constants.ResponseState.Success)
                return false;

            // Only the first entry is read; it carries the per-category modification dates and the
            // server's current date.
            var updatedContent = updatedContentResponse.ResponseData.List[0];

            var lastDate = DataManager.Instance.LoggedInUser.DateSinceLastSynchronize;
            var lastSyncDate = HelperFunctions.DateTimeFromString(lastDate);

            ResponseBase userTrips = null;
            ResponseBase userFavourites = null;
            ResponseBase userCoupons = null;
            ResponseBase userRoutes = null;
            var tripsModifiedDate = HelperFunctions.DateTimeFromString(updatedContent.TripLastModification);
            // A category is fetched when the user has never synced, or when its modification date
            // parses and is later. For example, with a last sync at 10:00, trips modified at 11:00
            // are fetched and trips modified at 09:00 are skipped. An unparseable modification
            // date also skips the category once a sync date exists.
            if (!lastSyncDate.HasValue || (tripsModifiedDate.HasValue && tripsModifiedDate.Value > lastSyncDate.Value))
            {
                userTrips = RestWebServices.GetUserTrips(_userId, null);
                // Every fetch runs before any local write, so a failed request on any category
                // returns false with the database unchanged.
                if (userTrips.ResponseState != (int)Constants.ResponseState.Success && userTrips.ResponseState != (int)Constants.ResponseState.NoData)
                    return false;
                // NoData is treated like an unfetched category: nothing is upserted, and
                // ClearDeletedUserInfo leaves local items of that kind alone.
                if (userTrips.ResponseState == (int)Constants.ResponseState.NoData)
                    userTrips = null;
            }

            // The percentages are fixed milestones on a 0–100 scale, not measured work.
            ShowProgress(10);

            var favsModifiedDate = HelperFunctions.DateTimeFromString(updatedContent.FavoritesLastModification);
            if (!lastSyncDate.HasValue || (favsModifiedDate.HasValue && favsModifiedDate.Value > lastSyncDate.Value))
            {
                userFavourites = RestWebServices.GetUserFavourites(_userId, null);
                if (userFavourites.ResponseState != (int)Constants.ResponseState.Success && userFavourites.ResponseState != (int)Constants.ResponseState.NoData)
                    return false;
                if (userFavourites.ResponseState == (int)Constants.ResponseState.NoData)
                    userFavourites = null;
            }

            ShowProgress(20);

            var couponsModifiedDate = HelperFunctions.DateTimeFromString(updatedContent.CouponsLastModification);
            if (!lastSyncDate.HasValue || (couponsModifiedDate.HasValue && couponsModifiedDate.Value > lastSyncDate.Value))
            {
                // Like the other categories, coupons are always fetched in full rather than
                // since the last sync.
                userCoupons = RestWebServices.GetUserCoupons(_userId, null, languageId);
                if (userCoupons.ResponseState != (int)Constants.ResponseState.Success && userCoupons.ResponseState != (int)Constants.ResponseState.NoData)
                    return false;
                if (userCoupons.ResponseState == (int)Constants.ResponseState.NoData)
                    userCoupons = null;
            }

            ShowProgress(30);

            var routesModifiedDate = HelperFunctions.DateTimeFromString(updatedContent.RoutesLastModification);
            if (!lastSyncDate.HasValue || (routesModifiedDate.HasValue && routesModifiedDate.Value > lastSyncDate.Value))
            {
                userRoutes = RestWebServices.GetUserRoutes(_userId, null, languageId);
                if (userRoutes.ResponseState != (int)Constants.ResponseState.Success && userRoutes.ResponseState != (int)Constants.ResponseState.NoData)
                    return false;
                if (userRoutes.ResponseState == (int)Constants.ResponseState.NoData)
                    userRoutes = null;
            }

            ShowProgress(40);

            if (userTrips != null)
            {
                UpsertUserTrips((UserTripsResponse)userTrips);
            }

            ShowProgress(50);

            if (userRoutes != null)
            {
                UpsertUserRoutes((RoutesResponse)userRoutes);
            }

            ShowProgress(65);

            if (userCoupons != null)
            {
                UpsertUserCoupons((CouponsResponse)userCoupons);
            }

            ShowProgress(80);

            if (userFavourites != null)
            {
                UpsertUserFavourites((FavouritesResponse)userFavourites);
            }

            ShowProgress(95);

            // Casting a null ResponseBase gives null, so categories that were not fetched reach
            // ClearDeletedUserInfo as null.
            ClearDeletedUserInfo((UserTripsResponse)userTrips, (RoutesResponse)userRoutes, (CouponsResponse)userCoupons, (FavouritesResponse)userFavourites);

            // The server's own current date is stored, so the next run compares server
            // modification dates against a server-side timestamp rather than the device clock.
            DataManager.Instance.UpdateUserLastSyncDate(updatedContent.CurrentDate);
            DataManager.Instance.IsNeedUserContentUpdate = false;

            return true;
        }

        /// <summary>
        /// Runs on the UI thread after DoInBackground; result is the boxed bool returned there.
        /// </summary>
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (!_shouldStartDownload)
                return;

            if (_notificationManager != null && _builder != null)
            {
                // SetProgress(0, 0, false) removes the progress bar from the final notification.
                _builder.SetContentText((bool)result ? "Download complete" : "Download failed")
                    .SetProgress(0, 0, false)
                    .SetSmallIcon(Android.Resource.Drawable.StatSysDownloadDone);
                // It uses the same id as the progress updates, so the running notification is
                // replaced by the final one.
                _notificationManager.Notify(DataManager.Instance.NotificationId, _builder.Build());
                _notificationManager.Dispose();
                _builder.Dispose();
            }
            var message = (bool)result ? _context.GetString(Resource.String.DownloadUserContentSuccess) : _context.GetString(Resource.String.DownloadUserContentFailed);
            Toast.MakeText(_context, message, ToastLength.Short).Show();
            // Clearing the flag lets the next download start.
            DataManager.Instance.IsDownloadingContent = false;
            // The id is bumped so the next run posts a new notification instead of overwriting
            // this one.
            DataManager.Instance.NotificationId++;
        }

        #region Container Methods

        /// <summary>
        /// Reposts the notification under the current id with a determinate bar at the given
        /// percent of 100.
        /// </summary>
        private void ShowProgress(int percentage)
        {
            if (_notificationManager != null && _builder != null)
            {
                _builder.SetProgress(100, percentage, false);
                _notificationManager.Notify(DataManager.Instance.NotificationId, _builder.Build());
            }
        }

        /// <summary>
        /// Writes trips in parent-before-child order: flight info, trip, then each trip day and its
        /// plans.
        /// </summary>
        private void UpsertUserTrips(UserTripsResponse response)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                foreach (var t in response.ResponseData.List)
                {
                    var flight = t.GetFlightInfo();
                    // The flight is written first because the trip row refers to its flight
                    // number.
                    db.UpsertFlighInfo(flight);
                    var done = db.UpsertTrip(t.GetDataObject(_userId, flight.FlightNb));
                    // When a trip fails to upsert, its days are skipped; likewise, a failed day
                    // skips its plans.
                    if (!done)
                        continue;

                    foreach (var tripDay in t.TripDays)
                    {
                        // Plans are keyed by the server's day id, copied into a per-iteration
                        // local before being captured by the lambda.
                        var tripDayId = tripDay.Id;
                        done = db.UpsertTripday(tripDay.GetDataObject(t.UserTripId));
                        if (!done)
                            continue;

                        db.UpsertTripdayPlans(tripDay.DayPlan.Select(
                            tp => tp.GetDataObject(tripDayId)));
                    }
                }
            }
        }

        private void UpsertUserFavourites(FavouritesResponse response)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                db.UpsertFavourites(response.ResponseData.List.Select(f => f.GetDataObject(_userId)));
            }
        }

        /// <summary>
        /// Writes routes with their stops and photos, reusing photo records already stored for the
        /// same route or stop.
        /// </summary>
        private void UpsertUserRoutes(RoutesResponse response)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                // Loaded once for the whole response, so each route and stop lookup is an
                // in-memory search.
                var existingRoutePhotos = new List<Photo>();
                existingRoutePhotos.AddRange(db.GetPhotos(Constants.PointType.Route));
                existingRoutePhotos.AddRange(db.GetPhotos(Constants.PointType.RouteStop));

                var routesList = new List<Business.Models.Route>();
                var newPhotos = new List<Photo>();

                var folder = _context.FilesDir.AbsolutePath;

                foreach (var r in response.ResponseData.List)
                {
                    var routeId = r.Id;
                    var exPhoto = existingRoutePhotos.Find(p => p.ObjectType == (int) Constants.PointType.Route && p.ObjectId == routeId);
                    // The matching stored photo, or null, is passed in so the helper can work from
                    // the existing record.
                    var routePhoto = Helpers.DownloadImageInfoPhoto(r.ImageInfo, exPhoto, routeId, Constants.PointType.Route, folder, db, false, false);

                    // 0 is stored as the photo id when a route or stop has no photo.
                    int mainPhotoId = 0;
                    if (routePhoto != null)
                    {
                        newPhotos.Add(routePhoto);
                        mainPhotoId = routePhoto.Id;
                    }

                    // Route rows are collected and written after the loop, once their photos are
                    // written.
                    routesList.Add(r.GetDataObject(_userId, mainPhotoId));

                    var stopsList = new List<RouteStop>();
                    foreach (var routeStopResponse in r.RouteStops)
                    {
                        var exStopPhoto = existingRoutePhotos.Find(p => p.ObjectType == (int)Constants.PointType.RouteStop && p.ObjectId == routeStopResponse.StopId);
                        // Stops with no photo string pass a null image info, like routes without
                        // an image.
                        var imageInfo = string.IsNullOrEmpty(routeStopResponse.Photo)
                            ? null
                            : new ImageInfoResponse {Image = routeStopResponse.Photo};
                        var stopPhoto = Helpers.DownloadImageInfoPhoto(imageInfo, exStopPhoto, routeStopResponse.StopId, Constants.PointType.RouteStop, folder, db, false, false);
                        mainPhotoId = 0;
                        if (stopPhoto != null)
                        {
                            newPhotos.Add(stopPhoto);
                            mainPhotoId = stopPhoto.Id;
                        }

                        stopsList.Add(routeStopResponse.GetDataObject(routeId, mainPhotoId));
                    }

                    // Stops are written per route inside the loop, while routes and photos are
                    // written in bulk at the end.
                    db.UpsertRouteStops(stopsList, routeId);
                }

                db.UpsertPhotos(newPhotos);
                db.UpsertRoutes(routesList);
            }
        }

        /// <summary>
        /// Stores the user's coupons that have Ok status, together with their QR code photos. An
        /// empty or null list returns without opening the database.
        /// </summary>
        private void UpsertUserCoupons(CouponsResponse response)
        {
            if (response.ResponseData.List == null || !response.ResponseData.List.Any())
                return;
            using (var db = SqlConnection.GetDatabase())
            {
                var existingQrPhotos = db.GetPhotos(Constants.PointType.Coupon).ToList();
                var existingCoupons = db.GetUserCoupons(_userId).ToList();

                var photos = new List<Photo>();
                var coupons = new List<Coupon>();

                var folder = _context.FilesDir.AbsolutePath;

                foreach (var couponItemResponse in response.ResponseData.List)
                {
                    // Coupons with any other status are neither stored nor given a photo.
                    if (couponItemResponse.Status != (int) Constants.CouponStatus.Ok)
                        continue;

                    // The local coupon is matched by barcode. GetDataObject is called with
                    // placeholder arguments only to read the barcode, and it runs once for each
                    // stored coupon compared.
                    var existingCoupon = existingCoupons.FirstOrDefault(c => c.Barcode == couponItemResponse.GetDataObject("", 0).Barcode);
                    Photo exQr = null;
                    if (existingCoupon != null)
                    {
                        // The stored coupon's QR photo is found through the coupon's PhotoId
                        // rather than by object id, so 0 is passed as the object id below.
                        exQr = existingQrPhotos.Find(p => p.Id == existingCoupon.PhotoId);
                    }
                    var imageInfo = couponItemResponse.QRCode == null
                        ? null
                        : new ImageInfoResponse { Image = couponItemResponse.QRCode };
                    var qrPhoto = Helpers.DownloadImageInfoPhoto(imageInfo, exQr, 0, Constants.PointType.Coupon, folder, db, false, true);
                    int photoId = 0;
                    if (qrPhoto != null)
                    {
                        photos.Add(qrPhoto);
                        photoId = qrPhoto.Id;
                    }

                    coupons.Add(couponItemResponse.GetDataObject(_userId, photoId));

                }

                // The coupon sync date is the device's UTC now, written before the photos and
                // coupons themselves.
                var couponSyncDate = HelperFunctions.DateTimeToString(DateTime.UtcNow);
                db.UpserCouponSyncDate(couponSyncDate);

                db.UpsertPhotos(photos);
                db.UpsertCoupons(coupons);
            }
        }

        /// <summary>
        /// Local items whose id (or barcode for coupons) is missing from the fetched list are
        /// treated as removed on the server. Every category is fetched in full, so each response
        /// lists every current item.
        /// </summary>
        private void ClearDeletedUserInfo(UserTripsResponse trips, RoutesResponse routes, CouponsResponse coupons, FavouritesResponse favs)
        {
            // Each category is checked only when its response and list are present, so a category
            // that was not fetched keeps every local item.
            using (var db = SqlConnection.GetDatabase())
            {
                var deletedTrips = new List<Trip>();
                if (trips != null && trips.ResponseData != null && trips.ResponseData.List != null)
                {
                    deletedTrips = db.GetUserTrips(_userId).ToList();
                    // Trips are compared by the Id produced by GetDataObject; the empty arguments
                    // only satisfy its signature.
                    deletedTrips = deletedTrips.Where(t => !trips.ResponseData.List.Any(nt => nt.GetDataObject("", "").Id == t.Id)).ToList();
                }
                var deletedRoutes = new List<Business.Models.Route>();
                if (routes != null && routes.ResponseData != null && routes.ResponseData.List != null)
                {
                    deletedRoutes = db.GetUserRoutes(_userId).ToList();
                    deletedRoutes = deletedRoutes.Where(r => !routes.ResponseData.List.Any(nr => nr.GetDataObject(string.Empty, 0).Id == r.Id)).ToList();
                }
                var deletedCoupons = new List<Coupon>();
                if (coupons != null && coupons.ResponseData != null && coupons.ResponseData.List != null)
                {
                    deletedCoupons = db.GetUserCoupons(_userId).ToList();
                    deletedCoupons = deletedCoupons.Where(r => !coupons.ResponseData.List.Any(nc => nc.GetDataObject(string.Empty, 0).Barcode == r.Barcode)).ToList();
                }
                var deletedFavs = new List<Favourite>();
                if (favs != null && favs.ResponseData != null && favs.ResponseData.List != null)
                {
                    // Favourites are also filtered to this user's id before comparison.
                    var userfavs = db.GetUsertFavourites(_userId).Where(f => f.UserId == _userId).ToList();
                    deletedFavs = userfavs.Where(f => !favs.ResponseData.List.Any(nc => nc.GetDataObject(string.Empty).Id == f.Id)).ToList();
                }

                // All four lists, some possibly empty, are deleted through one shared routine on
                // the same connection.
                DeleteAppContentTask.DeleteUserContent(db, deletedTrips, deletedRoutes, deletedCoupons, deletedFavs);
            }
        }

        #endregion
    }
}
