/*
 * Lists the logged-in user's trips. They are loaded from the local database on a background task
 * and shown in a ListView. When the list is empty, a no-data title is shown instead. Tapping a row
 * opens the daily view for that trip, passing its id.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics;

namespace AthensGuide.Droid.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class TripsActivity : ActionBarActivityBase
    {
        /// <summary>
        /// Filled by the background load. Row positions index into it, so it must match the
        /// adapter's data.
        /// </summary>
        private List<Trip> _trips;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);

            RequestWindowFeature (WindowFeatures.NoTitle);
            SetMainContentView(Resource.Layout.trips);
            SetActionbarTitles(GetString(Resource.String.TitleTrips), string.Empty);

            HideBottomMenuButtons();

            using(ListView tripsListView = FindViewById<ListView>(Resource.Id.my_trips_list_view))
            {
                // Bound once here. The list is filled later by ShowTripsList, so a click relies on
                // _trips having been loaded.
                tripsListView.ItemClick += (sender, args) => { StartMyTripsDailyActivity(args.Position); };
            }
           
            ShowTripsList();
        }

        protected override void OnResume()
        {
            base.OnResume ();
        }

        private void HideBottomMenuButtons()
        {
            FindViewById(Resource.Id.menu_buttons).Visibility = ViewStates.Gone;
        }

        private void ShowTripsList()
        {
            Helpers.BlockUi(this);
            // The load runs off the UI thread. The continuation is scheduled on the UI thread so
            // it can update views.
            Task.Factory.StartNew(() => {
                using (Database database = SqlConnection.GetDatabase()) {
                    _trips = database.GetUserTrips(DataManager.Instance.LoggedInUser.Id).ToList();
                }
            }).ContinueWith(task => {
                // If the load failed, the UI is unblocked and the list and no-data title are left
                // as they were.
                if (task.Exception != null) {
                    Helpers.UnBlockUi();
                    return;
                }
                using (ListView listView = FindViewById<ListView>(Resource.Id.my_trips_list_view))
                {

                        // The first load creates the adapter. A later load swaps its trips and
                        // scrolls back to the first row.
                        if (listView.Adapter == null) {
                            listView.Adapter = new AdapterTrips(this, _trips);
                        } else {
                            ((AdapterTrips)listView.Adapter).SetTrips(_trips);
                            ((AdapterTrips)listView.Adapter).NotifyDataSetChanged();
                            listView.SetSelectionAfterHeaderView();
                        }

                }

                FindViewById(Resource.Id.title_no_data).Visibility = _trips.Any() ? ViewStates.Gone : ViewStates.Visible;
                Helpers.UnBlockUi();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void StartMyTripsDailyActivity(int position)
        {
            Intent intent = new Intent (this, typeof(TripsDailyActivity));
            intent.SetFlags (ActivityFlags.ReorderToFront);
            // The trip id goes in the single-item extra, not the index-and-list pair the details
            // screens use.
            intent.PutExtra (Data.Constants.ExtrasKeyItemId, _trips[position].Id);
            StartActivity (intent);
        }
    }
}
