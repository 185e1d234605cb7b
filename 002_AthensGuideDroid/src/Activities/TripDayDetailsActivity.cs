/*
 * Shows one day of a user trip: its date, total duration, editable note and the list of planned
 * places. The intent supplies a list of day ids and a position in it. The next and previous
 * buttons wrap around that list. ShowCurrentItem loads the day, its trip, plans, companies and
 * photos from the local database on a background task. Then it fills the views on the UI thread. A
 * tapped plan row opens the details screen for its place type. Pressing Enter in the note sends
 * the text to the web service, and on success it is also stored locally.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using AthensGuide.Services;
using AthensGuide.Business.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;
using AthensGuide.Droid.Adapters;
using TripDayPlan = AthensGuide.Business.Models.TripDayPlan;

namespace AthensGuide.Droid.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class TripDayDetailsActivity : ActionBarActivityBase
    {
        private const string LogTag = "TripDayDetailsActivity";

        /// <summary>
        /// Position in _itemIds of the shown day. The navigation handlers keep it within
        /// 0..Length-1.
        /// </summary>
        private int _itemIndex;
        private int[] _itemIds;

        private string _tripDayBrowserStringFormat;
        private string _tripDayDurationHoursFormat;
        private string _tripDayDurationMinsFormat;
        private CultureInfo _culture;
        /// <summary>
        /// Id of the day now shown. SaveNote compares it with the id captured when the note handler
        /// was made.
        /// </summary>
        private int _currentTripDayId;
        /// <summary>
        /// The current handlers are kept here so the next load can unsubscribe them before adding
        /// new ones.
        /// </summary>
        private EventHandler<AdapterView.ItemClickEventArgs> _planClick;
        private EventHandler<TextView.EditorActionEventArgs> _noteEditorAction;
        private List<Photo> _photos;
        private List<Company> _companies;
        /// <summary>
        /// Note text as loaded for the shown day. It is restored when a save cannot be made or
        /// fails.
        /// </summary>
        private string _originalTripNote;
        private string languageCode;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestWindowFeature(WindowFeatures.NoTitle);
            SetMainContentView(Resource.Layout.trip_day_details);

            _tripDayBrowserStringFormat = GetString(Resource.String.TripDayBrowserStringFormat);
            _tripDayDurationHoursFormat = GetString(Resource.String.TripDayDurationHoursFormat);
            _tripDayDurationMinsFormat = GetString(Resource.String.TripDayDurationMinsFormat);
            languageCode = GetString(Resource.String.languageCode);

            HideBottomMenuButtons();
            // The navigation clicks are bound once here. They read _itemIds, which OnNewIntent
            // fills just after.
            UiBindings();

            // Culture from the languageCode resource. It is used to format the month and year
            // headline.
            _culture = new CultureInfo(GetString(Resource.String.languageCode));

            // Runs the same intent handling as a reordered-to-front launch, so the first show and
            // later intents share one path.
            OnNewIntent(Intent);
        }


        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            _itemIndex = intent.GetIntExtra(Data.Constants.ExtrasKeyItemIndex, -1);
            _itemIds = intent.GetIntArrayExtra(Data.Constants.ExtrasKeyItemsList);

            // The index must lie in 0..length-1 of a non-null id array; otherwise the screen
            // closes. Finish does not end OnCreate, so return here before ShowCurrentItem
            // indexes _itemIds.
            if (_itemIds == null || _itemIds.Length <= _itemIndex || _itemIndex < 0) {
                Log.Error(LogTag, "wrong intent parameters passed");
                Finish();
                return;
            }

            ShowCurrentItem();
        }

        private void HideBottomMenuButtons()
        {
            FindViewById(Resource.Id.menu_buttons).Visibility = ViewStates.Gone;
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Forces a collection of every generation each time the screen stops.
            System.GC.Collect(System.GC.MaxGeneration);
        }

        /// <summary>
        /// The UI is blocked while the data loads. The continuation runs on the UI thread, because
        /// it is scheduled with FromCurrentSynchronizationContext, so it may touch views. It also
        /// unblocks the UI.
        /// </summary>
        private void ShowCurrentItem()
        {
            Helpers.BlockUi(this);

            Trip trip = null;
            Tripday tripDay = null;
            List<TripDayPlan> tripDayPlans = null;
            List<Company> companies = new List<Company>();
            _photos = new List<Photo>();


            Task.Factory.StartNew(() => {
                using (Database database = SqlConnection.GetDatabase()) {

                    int tripDayId = _itemIds[_itemIndex];

                    tripDay = database.GetTripDay(tripDayId);
                    trip = database.GetUserTrip(tripDay.TripId);
                    tripDayPlans = database.GetTripDayPlans(tripDayId).ToList();

                    // Only plans whose type is Company contribute ids here. Companies are then
                    // fetched in the app language.
                    var companyTourismObjects = tripDayPlans.Where(tdp => tdp.ObjectType == (int)AthensGuide.Helpers.Constants.PointType.Company).Select(c => c.TourismObjectId).ToList();
                    companies = database.GetCompanies(languageCode, companyTourismObjects).ToList();

                    var objectIds = tripDayPlans.Select(dp => dp.TourismObjectId).Distinct();
                    // Photos are fetched once per distinct object type and kept only if their
                    // ObjectId is among this day's objects. Ids are matched without regard to
                    // type.
                    foreach (var objectType in tripDayPlans.Select(dp => dp.ObjectType).Distinct()) {
                        _photos.AddRange(database.GetPhotos((AthensGuide.Helpers.Constants.PointType)objectType).Where(p => objectIds.Contains(p.ObjectId)));
                    }
                }
            }).ContinueWith(task => {
                ShowDayPlanList(tripDayPlans, _photos, companies);
                // Cached for ShowDescription, which finds company rows here instead of querying
                // the database.
                _companies = companies;

                ShowTripDay(tripDay, tripDayPlans, trip);

                Helpers.UnBlockUi();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ShowTripDay(Tripday tripDay, List<TripDayPlan> tripDayPlans, Trip trip)
        {
            if (tripDay == null) {
                Log.Error(LogTag, "could not find event with the specified id");
                Finish();
                return;
            }

            // The headline shows the arrival month and year. The day's own date is arrival plus
            // DayOrder - 1 days, so DayOrder 1 is the arrival day and DayOrder 3 is two days
            // later. If the arrival date can't be read, there is no headline and no date.
            DateTime? arrivalDate = HelperFunctions.DateTimeFromString(trip.ArrivalDate);
            DateTime? tripDayDate = null;
            if (arrivalDate != null) {
                string dateHeadline = arrivalDate.Value.ToString("MMMM yyyy", _culture);
                SetActionbarTitles(trip.Origin, dateHeadline);

                tripDayDate = arrivalDate.Value.AddDays(tripDay.DayOrder - 1);
            }
            else
            {
                SetActionbarTitles(trip.Origin, null);
            }


            string formatedTripDayDate = tripDayDate != null ? tripDayDate.Value.ToString("dd/MM/yy") : string.Empty;
            using (var dateTextView = FindViewById<TextView>(Resource.Id.trip_day_date_text_view)) {
                dateTextView.Text = string.Format(_tripDayBrowserStringFormat, tripDay.DayOrder, formatedTripDayDate);
            }

            var totalDuration = tripDayPlans.Sum(dp => dp.Duraction);
            using (var durationTextView = FindViewById<TextView>(Resource.Id.trip_day_duration_text_view)) {
                // Below 60 the minutes format gets the total. From 60 upward the hours format gets
                // totalDuration / 60. For an integer total of 150 that is 2, so the remaining 30
                // minutes are not shown.
                durationTextView.Text = totalDuration >= 60 ? string.Format(_tripDayDurationHoursFormat, totalDuration / 60) : string.Format(_tripDayDurationMinsFormat, totalDuration);
            }

            _currentTripDayId = tripDay.Id.GetValueOrDefault();

            TextView tripNotes = FindViewById<TextView>(Resource.Id.trip_day_note_text_view);
            tripNotes.Text = _originalTripNote = tripDay.Notes;
            // Together with SetLines(6), the note wraps onto six visible lines instead of
            // scrolling sideways.
            tripNotes.SetHorizontallyScrolling(false);
            tripNotes.SetLines(6);
            // The current day and trip ids are captured in the handler, and SaveNote checks them
            // against the current day before saving. Only the shown day's handler stays
            // subscribed, so a day shown again saves its note once.
            if (_noteEditorAction != null)
                tripNotes.EditorAction -= _noteEditorAction;
            _noteEditorAction = (sender, e) => SaveNote(sender, e, tripDay.Id.Value, trip.Id);
            tripNotes.EditorAction += _noteEditorAction;
        }

        /// <summary>
        /// Saves only on an Enter key-down that comes with ImeNull, and only when the captured day
        /// is still the shown one. Any other editor action is marked unhandled, so the view's
        /// default handling goes on.
        /// </summary>
        private void SaveNote(object sender, TextView.EditorActionEventArgs e, int tripDayId, int tripId)
        {
            TextView textView = (TextView)sender;

            if (e.ActionId == ImeAction.ImeNull
                && e.Event.KeyCode == Keycode.Enter && e.Event.Action == KeyEventActions.Down
                && _currentTripDayId == tripDayId)
            {
                SendNoteToDB(textView, tripDayId, tripId);
                return;
            }
            e.Handled = false;
        }

        /// <summary>
        /// The keyboard is hidden and focus dropped first. When offline, the edit is undone and
        /// nothing is sent.
        /// </summary>
        private void SendNoteToDB(TextView note, int tripDayId, int tripId)
        {
            note.ClearFocus();

            var imm = (InputMethodManager)GetSystemService(InputMethodService);
            imm.HideSoftInputFromWindow(note.WindowToken, HideSoftInputFlags.None);

            if (!Helpers.IsOnline(this))
            {
                note.Text = _originalTripNote;
                Helpers.ShowError(this, "You must be online to edit trip notes");
                return;
            }

            Helpers.BlockUi(this);
            Task.Factory.StartNew(() => {

                // The web service call is made first. The local database is updated only when the
                // call reports Success, so local notes follow the server.
                var response = RestWebServices.UpdateTripDayComments(tripId, tripDayId, note.Text);

                if (response.ResponseState == (int)AthensGuide.Helpers.Constants.ResponseState.Success) {
                    using (Database database = SqlConnection.GetDatabase()) {
                        database.UpsertTripdayNote(note.Text, tripDayId);
                    }
                }

                // Views may only change on the UI thread. A failed response restores the loaded
                // note and shows a toast. Either way the UI is unblocked.
                RunOnUiThread(() => {
                    if (response.ResponseState != (int)AthensGuide.Helpers.Constants.ResponseState.Success) {
                        note.Text = _originalTripNote;
                        Toast.MakeText(this, GetString(Resource.String.TripDayNoteSaveErrorMessage), ToastLength.Short).Show();
                    }

                    Helpers.UnBlockUi();
                });
            });
        }

        /// <summary>
        /// Each Start*Details helper passes a one-item id list at index 0, the same index-and-list
        /// pair this screen reads in OnNewIntent. ReorderToFront brings an existing instance of the
        /// target screen forward.
        /// </summary>
        private void StartRouteDetailsActivity(int id)
        {
            Intent intent = new Intent(this, typeof(RouteDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Data.Constants.ExtrasKeyItemIndex, 0);
            intent.PutExtra(Data.Constants.ExtrasKeyItemsList, new int[] {id});
            StartActivity(intent);
        }

        private void StartHotelDetailsActivity(int id)
        {
            Intent intent = new Intent(this, typeof(HotelDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Data.Constants.ExtrasKeyItemIndex, 0);
            intent.PutExtra(Data.Constants.ExtrasKeyItemsList, new int[] {id});
            StartActivity(intent);
        }

        private void StartEventDetailsActivity(int id)
        {
            Intent intent = new Intent(this, typeof(EventDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Data.Constants.ExtrasKeyItemIndex, 0);
            intent.PutExtra(Data.Constants.ExtrasKeyItemsList, new int[] {id});
            StartActivity(intent);
        }

        private void StartSeeDoDetailsActivity(int id)
        {
            Intent intent = new Intent(this, typeof(AttractionDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            // This helper and StartActivitiesActivity also pass a point type, so the details
            // screen knows which kind of item the id belongs to.
            intent.PutExtra(Data.Constants.ExtrasKeyDetailsPointType, (int)AthensGuide.Helpers.Constants.PointType.SeedoAttraction);
            intent.PutExtra(Data.Constants.ExtrasKeyItemIndex, 0);
            intent.PutExtra(Data.Constants.ExtrasKeyItemsList, new int[] {id});
            StartActivity(intent);
        }

        private void StartActivitiesActivity(int id)
        {
            Intent intent = new Intent(this, typeof(ActivityDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Data.Constants.ExtrasKeyDetailsPointType, (int)AthensGuide.Helpers.Constants.PointType.SeedoActivity);
            intent.PutExtra(Data.Constants.ExtrasKeyItemIndex, 0);
            intent.PutExtra(Data.Constants.ExtrasKeyItemsList, new int[] {id});
            StartActivity(intent);
        }

        private void StartFoodFunDetailsActivity(int id)
        {
            Intent intent = new Intent(this, typeof(CompanyDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Data.Constants.ExtrasKeyItemIndex, 0);
            intent.PutExtra(Data.Constants.ExtrasKeyItemsList, new int[] {id});
            StartActivity(intent);
        }

        /// <summary>
        /// position indexes the sorted list the adapter shows. The database is opened on the UI
        /// thread. A type with no case here, or an object not found, opens nothing.
        /// </summary>
        private void ShowDescription(int position, List<TripDayPlan> tripDayPlans)
        {
            using (Database database = SqlConnection.GetDatabase()) {
                TripDayPlan tripDayPlan = tripDayPlans[position];
                switch (tripDayPlan.ObjectType) {
                    case (int)AthensGuide.Helpers.Constants.PointType.Hotel:
                        Hotel hotel = database.GetHotel(tripDayPlan.TourismObjectId, languageCode);

                        if (hotel != null) {
                            StartHotelDetailsActivity(hotel.HotelId);
                        }
                        break;

                    case (int)AthensGuide.Helpers.Constants.PointType.Attraction:
                        Attraction attraction = database.GetAttraction(tripDayPlan.TourismObjectId, languageCode);
                        if (attraction != null) {
                            StartSeeDoDetailsActivity(attraction.AttractionId);
                        }
                        break;

                    case (int)AthensGuide.Helpers.Constants.PointType.Event:
                        Event evt = database.GetEvent(tripDayPlan.TourismObjectId, languageCode);
                        if (evt != null) {
                            StartEventDetailsActivity(evt.EventId);
                        }
                        break;

                    case (int)AthensGuide.Helpers.Constants.PointType.Company:
                        // Company rows are looked up in the list cached by the last load. The
                        // row's TourismObjectId is matched against CompanyId.
                        if (_companies != null) {
                            Company company = _companies.Find(c => c.CompanyId == tripDayPlan.TourismObjectId);

                            if (company != null) {
                                StartFoodFunDetailsActivity(company.CompanyId);
                            }
                        }

                        break;
                        
                    case (int)AthensGuide.Helpers.Constants.PointType.Route:
                        Route route = database.GetRoute(tripDayPlan.TourismObjectId);
                        if (route != null) {
                            StartRouteDetailsActivity(route.Id);
                        }
                        break;
                        
                    //things to do
                    case (int)AthensGuide.Helpers.Constants.PointType.Activity:
                        AthensGuide.Business.Models.Activity activity = database.GetActivity(tripDayPlan.TourismObjectId, languageCode);
                        if (activity != null) {
                            StartActivitiesActivity(activity.ActivityId);
                        }
                        
                        break;
                }
            }
        }


        /// <summary>
        /// Moves activity plans to the end, then route plans after them. Other plans keep their
        /// order. For example, [Route, Hotel, Activity, Event] becomes [Hotel, Event, Activity,
        /// Route]. Except works as a set operation, so repeated entries among the plans it keeps
        /// come out once. When there is nothing to move, the input list itself is returned.
        /// </summary>
        public List<TripDayPlan> SortTripDayPlans(List<TripDayPlan> dayPlans)
        {
            var routesPlans = dayPlans.Where(td => td.ObjectType == (int)AthensGuide.Helpers.Constants.PointType.Route).ToList();
            var activitiesTodo = dayPlans.Where(td => td.ObjectType == (int)AthensGuide.Helpers.Constants.PointType.Activity).ToList();


            if (activitiesTodo != null && activitiesTodo.Count > 0)
            {
                dayPlans = dayPlans.Except(activitiesTodo).ToList();
                dayPlans.AddRange(activitiesTodo);
            }

            if (routesPlans != null && routesPlans.Count > 0)
            {
                dayPlans = dayPlans.Except(routesPlans).ToList();
                dayPlans.AddRange(routesPlans);
            }

            return dayPlans;
        }

        private void ShowDayPlanList(List<TripDayPlan> tripDayPlans, List<Photo> photos, List<Company> companies)
        {
            tripDayPlans = this.SortTripDayPlans(tripDayPlans);

            using (ListView tripDayPlanListView = FindViewById<ListView>(Resource.Id.trip_day_plan_list_view))
            {
                // The adapter is created on the first load only. Later loads replace its data and
                // scroll back to the first row.
                if (tripDayPlanListView.Adapter == null)
                {
                    tripDayPlanListView.Adapter = new AdapterTripDayPlans(this, tripDayPlans, photos, companies);
                }
                else
                {
                    ((AdapterTripDayPlans)tripDayPlanListView.Adapter).SetTripDays(tripDayPlans);
                    ((AdapterTripDayPlans)tripDayPlanListView.Adapter).SetPhotos(photos);
                    ((AdapterTripDayPlans)tripDayPlanListView.Adapter).SetCompanies(companies);
                    ((AdapterTripDayPlans)tripDayPlanListView.Adapter).NotifyDataSetChanged();
                    tripDayPlanListView.SetSelectionAfterHeaderView();
                }

                // Only the shown day's handler stays subscribed. Clicks use the sorted list, so
                // positions match the rows the adapter shows.
                if (_planClick != null)
                    tripDayPlanListView.ItemClick -= _planClick;
                _planClick = (sender, args) => ShowDescription(args.Position, tripDayPlans);
                tripDayPlanListView.ItemClick += _planClick;
            }
        }

        private void UiBindings()
        {
            using (View nextTripDayView = FindViewById(Resource.Id.navigation_next)) {
                nextTripDayView.Click += (sender, args) => {
                    AnimateClick((View)sender);

                    // Wraps forward: with 3 days, index 2 becomes 3 % 3 = 0.
                    _itemIndex = ++_itemIndex % _itemIds.Length;
                    ShowCurrentItem();
                };
            }

            using (View previousTripDayView = FindViewById(Resource.Id.navigation_previous)) {
                previousTripDayView.Click += (sender, args) => {
                    AnimateClick((View)sender);

                    // Wraps backward: from index 0 it goes to the last day.
                    _itemIndex--;
                    if (_itemIndex < 0) {
                        _itemIndex = _itemIds.Length - 1;
                    }
                    ShowCurrentItem();
                };
            }
        }
    }
}
