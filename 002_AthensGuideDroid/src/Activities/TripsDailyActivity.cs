/*
 * Shows one saved trip as a list of its days, with its date range and an optional flight-info
 * panel. OnCreate hands the launch intent to OnNewIntent, which stores the trip id and calls
 * GetTrip. GetTrip reads the trip, its days, their plans and the matching photos from the database
 * on a worker task. ShowTrip and ShowTripDaysList then fill the screen in a continuation on the
 * caller's context. _tripDays is shared: the load fills it, and both the list adapter and
 * StartTripDayDetailsActivity read it when a day is tapped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Dialogs;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;
    using PointType = AthensGuide.Helpers.Constants.PointType;

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TripsDailyActivity : ActionBarActivityBase
    {
        #region variables

        /// <summary>
        /// Trip id taken from the intent extras; 0 when the extra is missing.
        /// </summary>
        int _tripId;
        /// <summary>
        /// Days of the loaded trip in query order; list row positions index into this list.
        /// </summary>
        List<Tripday> _tripDays;
        /// <summary>
        /// Format string with two placeholders, filled with the start and end dates.
        /// </summary>
        string _tripFromToStringFormat;
        /// <summary>
        /// Culture named by the culture string resource; used only for the month name in the title.
        /// </summary>
        CultureInfo _culture;

        #endregion

        #region base methods

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestWindowFeature(WindowFeatures.NoTitle);
            SetMainContentView(Resource.Layout.ContentTripsDaily);
            // Read before the load starts, because ShowTrip formats the title month with it.
            _culture = new CultureInfo(GetString(Resource.String.culture));

            _tripFromToStringFormat = GetString(Resource.String.trip_from_to);
            HideBottomMenuButtons();
            // Reuses the new-intent path, so the first launch loads the trip the same way a later
            // intent does.
            OnNewIntent(Intent);

            using (var expandList = FindViewById<ListView>(Resource.Id.tripsDaily_list))
            {
                // The tapped row's position is an index into _tripDays.
                expandList.ItemClick += (sender, args) => StartTripDayDetailsActivity(args.Position);
            }
            // Hidden until ShowTrip finds flight info for the trip.
            FindViewById(Resource.Id.frameFlightInfo).Visibility = ViewStates.Gone;
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // A missing id extra yields 0, which is looked up like any other id; ShowTrip closes
            // the screen if no trip is found.
            _tripId = Intent.GetIntExtra(Data.Constants.ExtrasKeyItemId, 0);
            GetTrip();
        }

        protected override void OnStop()
        {
            base.OnStop();
            GC.Collect(GC.MaxGeneration);
        }

        void HideBottomMenuButtons()
        {
            FindViewById(Resource.Id.bottom_menu_buttons).Visibility = ViewStates.Gone;
        }

        void GetTrip()
        {
            // The UI stays blocked until the continuation below unblocks it, which happens whether
            // or not a trip was found.
            Helpers.BlockUi(this);
            // These locals are filled on the worker task and read in the continuation, which
            // starts only after the task ends.
            Trip trip = null;
            var dayPlans = new List<TripDayPlan>();
            var photos = new List<Photo>();
            Task.Factory.StartNew(() =>
                                      {
                                          using (var db = SqlConnection.GetDatabase())
                                          {
                                              trip = db.GetUserTrip(_tripId);
                                              _tripDays = db.GetTripDays(_tripId).ToList();
                                              // One query per day; the plans of all days are
                                              // collected into one list.
                                              foreach (var day in _tripDays)
                                                  dayPlans.AddRange(db.GetTripDayPlans(day.Id.Value));
                                              // Photos are fetched once per distinct object type
                                              // and kept only if their object id belongs to some
                                              // plan. For example, plans for objects 4 and 9 of
                                              // one type give one GetPhotos call, whose results
                                              // are filtered to ids 4 and 9.
                                              var objectIds = dayPlans.Select(dp => dp.TourismObjectId).Distinct();
                                              var objectTypes = dayPlans.Select(dp => dp.ObjectType).Distinct();
                                              foreach (var objectType in objectTypes)
                                              {
                                                  photos.AddRange(db.GetPhotos((PointType) objectType).Where(p => objectIds.Contains(p.ObjectId)));
                                              }
                                          }
                                      }).ContinueWith(task =>
                                                          {
                                                              // Runs on the synchronization context that was
                                                              // current when GetTrip was called, so views can be
                                                              // touched here.
                                                              ShowTrip(trip);
                                                              // A null trip makes ShowTrip finish the activity, so
                                                              // the list is filled only for a found trip.
                                                              if (trip != null)
                                                                  ShowTripDaysList(trip, dayPlans, photos);
                                                              Helpers.UnBlockUi();
                                                          }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Closes the screen when the trip is missing; otherwise sets the title, the date range
        /// line and the flight-info panel.
        /// </summary>
        void ShowTrip(Trip trip)
        {
            if (trip == null)
            {
                Log.Error("TripsDailyActivity", "could not find trip with the specified id");
                Finish();
                return;
            }
            // A null result leaves the title without a month and the start date empty.
            var arrivalDate = HelperFunctions.DateTimeFromString(trip.ArrivalDate);
            // The dates use a fixed day/month/two-digit-year pattern, while the title month uses
            // _culture.
            var arrivalDateText = arrivalDate.HasValue ? arrivalDate.Value.ToString("dd/MM/yy") : string.Empty;
            SetActionbarTitles(trip.Origin + ((arrivalDate.HasValue) ? arrivalDate.Value.ToString(", MMMM yyyy", _culture) : string.Empty), string.Empty);
            // The end date counts the arrival day as day one: a Duration of 3 ends two days after
            // arrival.
            var departDate = (arrivalDate.GetValueOrDefault().AddDays(trip.Duration - 1));
            using (var departureArrivalDates = FindViewById<TextView>(Resource.Id.textTripDepartReturn))
            {
                departureArrivalDates.Text = string.Format(_tripFromToStringFormat, arrivalDateText, departDate.ToString("dd/MM/yy"));
            }
            // The flight panel appears only when the trip has flight info; tapping it opens
            // DialogGetToAthens for this trip.
            if (string.IsNullOrEmpty(trip.FlightInfo))
            {
                FindViewById(Resource.Id.frameFlightInfo).Visibility = ViewStates.Gone;
            }
            else
            {
                FindViewById(Resource.Id.frameFlightInfo).Visibility = ViewStates.Visible;
                FindViewById(Resource.Id.frameFlightInfo).Click += delegate { GetToAthens(trip.Id); };
            }
        }

        /// <summary>
        /// Creates the adapter on the first load. On later loads, such as after a new intent, it
        /// swaps in the new data, refreshes the rows and moves the selection back to the first row
        /// after any header.
        /// </summary>
        void ShowTripDaysList(Trip trip, List<TripDayPlan> dayPlans, List<Photo> photos)
        {
            var expandableList = FindViewById<ListView>(Resource.Id.tripsDaily_list);

            if (expandableList.Adapter == null)
                expandableList.Adapter = new AdapterTripDaily(this, _tripDays, dayPlans, photos, trip.ArrivalDate, expandableList);
            else
            {
                ((AdapterTripDaily)expandableList.Adapter).SetData(_tripDays, dayPlans, photos, trip.ArrivalDate);
                ((AdapterTripDaily)expandableList.Adapter).NotifyDataSetChanged();
                expandableList.SetSelectionAfterHeaderView();
            }
        }

        void StartTripDayDetailsActivity(int position)
        {
            var intent = new Intent(this, typeof(TripDayDetailsActivity));
            // Brings an existing details activity to the front instead of stacking another one.
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Data.Constants.ExtrasKeyItemIndex, position);
            // The details screen gets the tapped index plus all day ids in list order; a day
            // without an id is sent as 0.
            var idsList = _tripDays.Select(day => day.Id.GetValueOrDefault(0)).ToArray();
            intent.PutExtra(Data.Constants.ExtrasKeyItemsList, idsList);
            StartActivity(intent);
        }

        void GetToAthens(string Origin)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(GetString(Resource.String.GetToAthens_extended));
            builder.SetPositiveButton(GetString(Resource.String.GetToAthens_route), (sender, args) =>
            {
                var uri = Android.Net.Uri.Parse(string.Format("http://maps.google.com/maps?saddr={0}&daddr={1}", Origin, "Athens,Greece"));
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            });
            builder.SetNegativeButton(GetString(Resource.String.no), (sender, args) => { });
            builder.Create().Show();
        }

        /// <summary>
        /// Passes the trip id under the item-index extra key.
        /// </summary>
        void GetToAthens(int tripid)
        {
            var intent = new Intent(this, typeof(DialogGetToAthens));
            intent.PutExtra(Data.Constants.ExtrasKeyItemIndex, tripid);
            StartActivity(intent);
        }

        #endregion
    }
}
