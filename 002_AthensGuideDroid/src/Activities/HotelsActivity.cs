/*
 * Shows the hotel list, fetched through the database's filtered-hotel query and sorted by distance
 * from either the user's location or the city center. OnResume reads the saved filters, sends the
 * user to the filter dialog if no hotel filter has been set, and reloads the list only when the
 * filters differ from the ones last applied. ShowHotelsList loads areas, hotels and the logged-in
 * user's trip hotel ids on a background task, then builds or refreshes the adapter on the UI
 * thread. If no location is known yet, the activity waits for one fix and reloads when it arrives;
 * OnStop detaches that listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Locations;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Dialogs;
using AthensGuide.Droid.Views;
using AthensGuide.Helpers;
using Android.Views.InputMethods;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;
    using Constants = AthensGuide.Droid.Data.Constants;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class HotelsActivity : ActionBarActivityBase
    {
        /// <summary>
        /// Filter applied to the current list; OnResume compares it with the saved filter to decide
        /// whether a reload is needed, and it stays null until the first load.
        /// </summary>
        AthensGuide.Business.Models.Filter currentFilters;
        /// <summary>
        /// Location used for distances; stays null until a fix arrives, and the background query
        /// reads it only when the city center is not used.
        /// </summary>
        Location currentLocation;
        /// <summary>
        /// Ids of hotels the user stays at on trip days; null means not loaded yet, and it becomes
        /// an empty list when no user is logged in.
        /// </summary>
        List<int> userTripHotelIds;
        FiltersDescriptionView ftlDescView;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetMainContentView(Resource.Layout.Hotels);
            SetActionbarTitles(GetString(Resource.String.htl_List), string.Empty);
            SetupSearchBar();
            SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.main_title));
            SetSearchBarColor(Helpers.GetColorFromResource(this, Resource.Color.fltr_title));
            ftlDescView = FindViewById<FiltersDescriptionView>(Resource.Id.filters_description);
            ftlDescView.SetColors(Helpers.GetColorFromResource(this, Resource.Color.fltr_title),
                Helpers.GetColorFromResource(this, Resource.Color.not_favorite_blue_text));
            using (var hotelsList = FindViewById<ListView>(Resource.Id.hotels_list))
            {
                // The tapped position is passed on, so it must index the adapter's current items.
                hotelsList.ItemClick += ((sender, args) => StartHotelDetailsActivity(args.Position));
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            AthensGuide.Business.Models.Filter filters;
            using (var database = SqlConnection.GetDatabase())
            {
                filters = database.GetFilters();
                // No saved filter, or a hotel flag of 0, means hotel filters were never chosen;
                // the filter dialog opens and nothing else runs, and this method runs again when
                // the user returns.
                if (filters == null || filters.IsHotelSet == 0)
                {
                    ShowFilters();
                    return;
                }
            }
            if (HelperFunctions.IsHotelEmpty(filters))
            {
                FindViewById(Resource.Id.mapIcon).Visibility = ViewStates.Gone;
            }
            else
            {
                FindViewById(Resource.Id.mapIcon).Visibility = ViewStates.Visible;
            }

            currentLocation = LocationListenerSingleton.Instance.CurrentLocation;
            // The handler is removed before it is added so repeated resumes never attach it twice.
            if (currentLocation == null)
            {
                LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
                LocationListenerSingleton.Instance.LocationChanged += LocationFound;
                LocationListenerSingleton.Instance.RequestUpdates(this);
            }
            // The list loads asynchronously, so its continuation runs later on the UI thread and
            // reads the currentFilters assigned just below.
            if (HelperFunctions.IsHotelFiltersChanged(currentFilters, filters))
            {
                ShowHotelsList();
                currentFilters = filters;
                HideSearchBar();
            }
            // Favorites are refreshed on every resume, even when the list itself is not reloaded.
            using (var hotelsList = FindViewById<ListView>(Resource.Id.hotels_list))
            {
                var adapter = hotelsList.Adapter as AdapterHotelsList;
                if (adapter != null)
                {
                    var favs = (from f in DataManager.Instance.GetFavorites()
                                where f.ObjectType == (int)Constants.PointType.Hotel
                                select f.ObjectId).ToList();
                    adapter.SetFavorites(favs);
                }
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
            LocationListenerSingleton.Instance.RemoveUpdates();
            GC.Collect(GC.MaxGeneration);
        }

        void ShowHotelsList()
        {
            // The UI stays blocked until the continuation below calls UnBlockUi.
            Helpers.BlockUi(this);
            List<Hotel> hotels = null;
            List<Area> areas = null;
            // Decided once on the UI thread and passed to both the query and the adapter so the
            // distances and their display agree.
            var useCityCenter = Helpers.ShouldUseCityCenter(LocationListenerSingleton.Instance.CurrentLocation);
            Task.Factory.StartNew(() =>
                {
                    areas = DataManager.Instance.GetAreas(GetString(Resource.String.all_areas_const));
                    IEnumerable<Tripday> tripDays = null;
                    // Invariant culture keeps a point as the decimal separator, so 23.7275 never
                    // becomes "23,7275" on a Greek-locale device; empty strings are passed when
                    // the city center is used.
                    var useLongitude = useCityCenter ? string.Empty : currentLocation.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    var useLatitude = useCityCenter ? string.Empty : currentLocation.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    using (var database = SqlConnection.GetDatabase())
                    {
                        hotels = database.GetHotelsFiltered(
                            GetString(Resource.String.all_areas_const),
                            useLongitude,
                            useLatitude).ToList();
                        // Trip days are read only on the first load, and only for a logged-in
                        // user.
                        if (userTripHotelIds == null && DataManager.Instance.IsUserLoggedIn)
                        {
                            tripDays = database.GetUserTripDays(DataManager.Instance.LoggedInUser.Id);
                        }
                    }
                    if (userTripHotelIds == null)
                    {
                        // Distinct keeps a hotel once even if it is the stay hotel on several
                        // days.
                        userTripHotelIds = tripDays != null ? tripDays.Select(td => td.StayHotel).Distinct().ToList() : new List<int>();
                    }
                }).ContinueWith(task =>
                    {
                        // FromCurrentSynchronizationContext makes this continuation run on the UI
                        // thread, where the list view can be touched.
                        using (var hotelsList = FindViewById<ListView>(Resource.Id.hotels_list))
                        {
                            // The first load creates the adapter with favorites and the empty
                            // view; later loads only replace its items.
                            if (hotelsList.Adapter == null)
                            {
                                var favs = (from f in DataManager.Instance.GetFavorites()
                                            where f.ObjectType == (int)Constants.PointType.Hotel
                                            select f.ObjectId).ToList();
                                var emptyView = FindViewById(Resource.Id.empty_info_layout);
                                hotelsList.Adapter = new AdapterHotelsList(this, hotels, areas, favs, userTripHotelIds, emptyView, useCityCenter, AthensGuide.Droid.Data.Constants.ListSortOrder.Distance);
                                emptyView.Visibility = hotels.Any() ? ViewStates.Gone : ViewStates.Visible;
                            }
                            else
                            {
                                ((AdapterHotelsList)hotelsList.Adapter).SetItems(hotels, useCityCenter);
                                // After new items are set, the list scrolls back to its first item
                                // below the header.
                                hotelsList.SetSelectionAfterHeaderView();
                            }
                        }
                        // Sets the count that ShowItemsNumber then displays.
                        ItemsCount = hotels.Count;
                        ShowItemsNumber();
                        ftlDescView.UpdateDescription(currentFilters, useCityCenter, AthensGuide.Helpers.Constants.PointType.Hotel);
                        Helpers.UnBlockUi();
                    }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void StartHotelDetailsActivity(int position)
        {
            List<Hotel> hotels;
            using (var hotelsList = FindViewById<ListView>(Resource.Id.hotels_list))
            {
                // Items are taken from the adapter so the index matches the rows actually shown.
                hotels = ((AdapterHotelsList)hotelsList.Adapter).Items;
            }
            var intent = new Android.Content.Intent(this, typeof(HotelDetailsActivity));
            // ReorderToFront brings an existing detail activity forward instead of stacking a new
            // one.
            intent.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.ExtrasKeyItemIndex, position);
            var hotelIds = hotels.Select(h => h.HotelId).ToArray();
            // The detail screen receives both the tapped index and the full id list that index
            // refers to.
            intent.PutExtra(Constants.ExtrasKeyItemsList, hotelIds);
            StartActivity(intent);
        }

        /// <summary>
        /// Only the first fix is needed. Updates stop right away and the handler detaches, so later
        /// movement does not change the stored location. The list is then reloaded with it.
        /// </summary>
        void LocationFound(Location loc)
        {
            LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
            LocationListenerSingleton.Instance.RemoveUpdates();
            currentLocation = loc;
            // The location event may arrive off the UI thread, while ShowHotelsList blocks the UI
            // and schedules its continuation on the current context, so it must start on the UI
            // thread.
            RunOnUiThread(ShowHotelsList);
        }

        protected override void ShowFilters()
        {
            var intent = new Android.Content.Intent(this, typeof(DialogHotelsFilter));
            // Tells the filter dialog it was opened from this list.
            intent.PutExtra(Data.Constants.ExtrasKeyFiltersStartedFromList, true);
            StartActivity(intent);
        }

        protected override void ShowMap()
        {
            // open map
            var intent = new Android.Content.Intent(this, typeof(MapActivity));
            // The map takes an array of point types; here it holds only hotels.
            intent.PutExtra(Data.Constants.ExtrasKeyItemsType, new[] { (int)AthensGuide.Helpers.Constants.PointType.Hotel });
            StartActivity(intent);
        }
        protected override void SearchAction(string searchText)
        {
            using (var list = FindViewById<ListView>(Resource.Id.hotels_list))
            {
                var adapter = list.Adapter as AdapterHotelsList;
                // Before the first load there is no adapter, so a search does nothing.
                if (adapter == null) return;
                adapter.FilterItems(searchText);
            }
        }
    }
}
