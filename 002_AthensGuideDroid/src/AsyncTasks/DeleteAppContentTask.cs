/*
 * Wipes locally stored user data on a background thread. Saved filters for sights, events, food
 * and hotels are reset to empty defaults, each saved user's trips, routes, coupons, favourites and
 * their photos are deleted, and then the saved users and the selected language are removed. The UI
 * is blocked before the work starts and unblocked afterwards. Once the work is done, a toast is
 * shown, any logged-in user is logged out, and the main menu is restarted as a fresh task.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using AthensGuide.Droid.Activities;
using System;
using System.Diagnostics;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.AsyncTasks {
    public class DeleteAppContentTask : AsyncTask {
        /// <summary>
        /// A weak reference lets the activity be collected while the task runs, so each callback
        /// must fetch the target before using it.
        /// </summary>
        private readonly WeakReference<Activity> _context;
        public DeleteAppContentTask(Activity context) {
            _context = new WeakReference<Activity>(context);
        }

        protected override void OnPreExecute() {
            Activity con;
            _context.TryGetTarget(out con);
            Droid.Helpers.BlockUi(con);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params) {
            using (var db = Data.SqlConnection.GetDatabase()) {
                // Filters are overwritten with empty selections and fixed default numbers rather
                // than deleted.
                db.SaveSeeDoFilters(0, new List<int>(), new List<int>());
                db.SaveEventFilters(string.Empty, 0, new List<int>(), new List<int>(), null, null);
                db.SaveFoodFunFilters(0, new List<int>(), new List<int>(), 0f, -1f);
                db.SaveHotelFilters(string.Empty, 0, new List<int>(), new List<int>(), 0, 0f, -1f, false, false, false, false);

                foreach (var user in db.GetSavedAppUsers()) {
                    DeleteUserContent(user.Id, db);
                }
                // Users are removed only after the loop, because the loop reads the saved user
                // list to find whose content to delete.
                db.DeleteSavedAppUsers();
                db.RemoveSelectedLanguage();
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result) {
            // Unblocking comes before the target check, so the UI is released even when the
            // activity is gone.
            Droid.Helpers.UnBlockUi();
            Activity con;
            if (!_context.TryGetTarget(out con)) {
                return;
            }
            Toast.MakeText(con, Resource.String.all_yourownCONTENTHasBeenDeletedMessage, ToastLength.Short).Show();
            if (Data.DataManager.Instance.IsUserLoggedIn)
                Data.DataManager.Instance.LogOut();
            // This runs after DoInBackground removed the selected language.
            Droid.Helpers.SetLocale(con);
            var intent = new Intent(con, typeof(MainMenuActivity));
            // ClearTask together with NewTask empties the back stack, so the new main menu is the
            // only activity left.
            intent.AddFlags(ActivityFlags.ClearTask);
            intent.AddFlags(ActivityFlags.NewTask);
            con.StartActivity(intent);
            con.Finish();
        }

        public static void DeleteUserContent(string userId, Database db) {
            var trips = db.GetUserTrips(userId).ToList();
            var routes = db.GetUserRoutes(userId).ToList();
            var coupons = db.GetUserCoupons(userId).ToList();
            // Favourites are filtered again by UserId, so only rows owned by this user are
            // deleted.
            var favorites = db.GetUsertFavourites(userId).Where(f => f.UserId == userId).ToList();
            DeleteUserContent(db, trips, routes, coupons, favorites);
        }

        /// <summary>
        /// Dependent rows are collected level by level: the days of each trip, the plans of each
        /// day, and the stops of each route. Photos are gathered from routes, stops and coupons
        /// whose photo id is above zero.
        /// </summary>
        public static void DeleteUserContent(Database db, List<Trip> trips, List<Route> routes, List<Coupon> coupons, List<Favourite> favorites) {
            var photos = new List<Photo>();
            var tripDays = new List<Tripday>();
            foreach (var t in trips) {
                tripDays.AddRange(db.GetTripDays(t.Id));
            }
            var tripDayPlans = new List<TripDayPlan>();
            foreach (var tripday in tripDays) {
                tripDayPlans.AddRange(db.GetTripDayPlans((int)tripday.Id));
            }
            var routeStops = new List<RouteStop>();
            foreach (var route in routes) {
                routeStops.AddRange(db.GetRouteStops(route.Id));
                if (route.MainPhotoId > 0) {
                    photos.Add(db.GetPhoto(route.MainPhotoId));
                }
            }
            foreach (var routeStop in routeStops.Where(rs => rs.MainPhotoId > 0)) {
                photos.Add(db.GetPhoto(routeStop.MainPhotoId));
            }
            photos.AddRange(coupons.Where(c => c.PhotoId > 0).Select(c => db.GetPhoto(c.PhotoId)));
            // Image files are deleted only after the rows are cleared. If ClearUserData returns
            // false, both the files and the rows stay.
            if (!db.ClearUserData(trips, tripDays, tripDayPlans, routes, routeStops, coupons, favorites, photos)) {
                return;
            }
            // Photos with an empty path have no file and are skipped.
            foreach (var photo in photos.Where(p => !string.IsNullOrEmpty(p.ImagePath))) {
                Droid.Helpers.DeleteImage(photo.ImagePath);
            }
        }
    }
}
