/*
 * Shows one list page of places to see or things to do. It picks a top list, an activities list or
 * an attractions list for one subcategory by comparing the subcategory's name with string
 * resources. NewInstance packs the subcategory and sort order into the arguments, and OnCreateView
 * reads them and starts SetupAdapter. SetupAdapter loads rows on a background task, records the
 * list kind in _fragmentType and installs the adapter on the UI thread. The hosting page's later
 * calls (sort, filter, favourites, reload, title, map, filters) branch on _fragmentType or on the
 * adapter's runtime type, so they rely on that setup having run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Activities;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using static AthensGuide.Droid.Data.Constants;
using AthensGuide.Helpers;
using static AthensGuide.Helpers.Constants;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using OsmSharp.IO.Json;
using DroidHelpers = AthensGuide.Droid.Helpers;
using Activity = Android.App.Activity;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Fragments
{
    public class FragmentSeeDo : Android.Support.V4.App.Fragment, IPageFragment
    {
        /// <summary>
        /// Stores the inputs in Arguments so the fragment can be rebuilt with the same state: the
        /// subcategory as JSON text under "category" and the sort order as its integer value under
        /// "orderingIndex", cast back to the enum in OnCreateView.
        /// </summary>
        public static FragmentSeeDo NewInstance(SubCategory subCat, ListSortOrder orderingIndex)
        {
            var f = new FragmentSeeDo();
            var args = new Bundle();
            args.PutString("category", JsonConvert.SerializeObject(subCat));
            args.PutInt("orderingIndex", (int) orderingIndex);
            f.Arguments = args;
            return f;
        }

        private SubCategory _subCategory;
        private ListSortOrder _orderingIndex;

        /// <summary>
        /// Read from a string resource and passed to every database query and area lookup, so rows
        /// come back in the language of the app's current resources.
        /// </summary>
        private string _languageCode;

        private ListView _listView;
        private View _noResultsView;

        /// <summary>
        /// Display width in pixels, handed only to the top-list adapter.
        /// </summary>
        private int _screenWidth;

        /// <summary>
        /// True from the start of UpdateListData until its new rows are set on the UI thread;
        /// ChangeTitle waits while it is set so the count it shows is not taken from the old rows.
        /// </summary>
        private bool _isReloadingData;

        /// <summary>
        /// Assigned inside SetupAdapter's background task just before the adapter is built; until
        /// then it holds the enum default, Top.
        /// </summary>
        private SeeDoFragmentType _fragmentType;

        /// <summary>
        /// Top is the shopping-titled list of top attractions, SubCategory the attractions of one
        /// subcategory, Activity the activity list.
        /// </summary>
        private enum SeeDoFragmentType
        {
            Top,
            SubCategory,
            Activity
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // State is rebuilt from the bundle each time the view is created, not kept from an
            // earlier view.
            _subCategory =
                JsonConvert.DeserializeObject<SubCategory>(Arguments.GetString("category"));
            _orderingIndex = (ListSortOrder) Arguments.GetInt("orderingIndex");
            _languageCode = GetString(Resource.String.language_code);

            var displayMetrics = new Point();
            // GetSize fills the point with the display size in pixels, and only the X value is
            // kept.
            Activity.WindowManager.DefaultDisplay.GetSize(displayMetrics);
            _screenWidth = displayMetrics.X;

            var view = inflater.Inflate(Resource.Layout.SeeDoListViewWithEmptyView, container, false);
            _listView = view.FindViewById<ListView>(Resource.Id.listview);
            _noResultsView = view.FindViewById(Resource.Id.txt_no_results);

            _listView.ItemClick += OnItemClick;

            // Loading is asynchronous, so when the view is returned the adapter is still null and
            // the list empty.
            SetupAdapter();

            return view;
        }

        /// <summary>
        /// Opens the details screen for the tapped row and passes the ids of every item the adapter
        /// currently holds, with the tapped position as an index into that id array.
        /// </summary>
        private void OnItemClick(object sender, AdapterView.ItemClickEventArgs args)
        {
            int[] items = null;
            PointType? pointType = null;

            switch (_fragmentType)
            {
                case SeeDoFragmentType.Top:
                case SeeDoFragmentType.SubCategory:
                    // Top and SubCategory both use attraction adapters, so both send attraction
                    // ids with the SeeDo kind.
                    items = ((AdapterSearchLocationBase<Attraction>) _listView.Adapter).Items.Select(a => a.AttractionId).ToArray();
                    pointType = PointType.SeeDo;
                    break;
                case SeeDoFragmentType.Activity:
                    items = ((AdapterSearchLocationBase<Business.Models.Activity>) _listView.Adapter).Items.Select(a => a.ActivityId).ToArray();
                    pointType = PointType.Activity;
                    break;
            }

            var elementType = _fragmentType != SeeDoFragmentType.Activity
                ? typeof(AttractionDetailsActivity)
                : typeof (ActivityDetailsActivity);
            var intent = new Intent(Activity, elementType);
            intent.SetFlags(ActivityFlags.ReorderToFront);
            // The switch covers every enum member, so the fallback of 0 is sent only if
            // _fragmentType holds a value outside them.
            intent.PutExtra(Constants.EXTRA_IS_SHOPPING_COMPANY, (int?) pointType ?? 0);
            intent.PutExtra(Constants.EXTRA_ITEM_INDEX, args.Position);
            intent.PutExtra(Constants.EXTRA_ITEMS_LIST, items);

            StartActivity(intent);
        }

        private void SetupAdapter()
        {
            // Location lookup, favourites and database reads run off the UI thread, and each
            // change to _listView or _noResultsView is posted back with RunOnUiThread.
            Task.Factory.StartNew(() =>
            {
                var l = LocationListenerSingleton.Instance.CurrentLocation;
                // When the helper chooses the city center, longitude and latitude stay null and
                // the queries get null. Otherwise the invariant culture keeps a dot as the decimal
                // separator, so 23.7275 never becomes 23,7275.
                var useCityCenter = DroidHelpers.ShouldUseCityCenter(l);
                var longitude = useCityCenter ? null : l.Longitude.ToString(CultureInfo.InvariantCulture);
                var latitude = useCityCenter ? null : l.Latitude.ToString(CultureInfo.InvariantCulture);
                // The adapter may still be null here, so the kind is taken from the subcategory
                // name, the same test that picks the branch below.
                var pointType = _subCategory.Name == GetString(Resource.String.activitytitle) ? PointType.Activity : PointType.Attraction;
                // Favourite ids are limited to this list's object type, so an attraction and an
                // activity with the same id are not mixed.
                var favIds = DataManager.Instance.GetFavorites()
                    .Where(f => f.ObjectType == (int) pointType)
                    .Select(a => a.ObjectId)
                    .ToList();
                // The shopping-titled subcategory selects the Top list, which uses neither the
                // coordinates nor the subcategory id.
                if (_subCategory.Name == GetString(Resource.String.shoppingtitle))
                {
                    _fragmentType = SeeDoFragmentType.Top;

                    List<Attraction> attractions;
                    using (var database = SqlConnection.GetDatabase())
                    {
                        attractions = database.GetTopAttractions(_languageCode).ToList();
                    }
                    // This branch passes the no-results view to the adapter and leaves its
                    // visibility as it is.
                    Activity.RunOnUiThread(() =>
                        _listView.Adapter = new AdapterSeeDoTop(Activity, attractions, favIds,
                            _noResultsView, useCityCenter, _screenWidth, _orderingIndex));
                }
                else if (_subCategory.Name == GetString(Resource.String.activitytitle))
                {
                    _fragmentType = SeeDoFragmentType.Activity;

                    List<Business.Models.Activity> activities;
                    List<SubCategory> subCategories;
                    using (var database = SqlConnection.GetDatabase())
                    {
                        activities = database.GetActivitiesFiltered(_languageCode, longitude, latitude).ToList();
                        // The activity category's subcategories are passed to the adapter with the
                        // rows.
                        subCategories =
                            database.GetSubCategories(_languageCode, CategoryIds.Activity).ToList();
                    }
                    Activity.RunOnUiThread(() =>
                    {
                        _listView.Adapter = new AdapterActivity(Activity,
                            activities,
                            DataManager.Instance.GetAreas(_languageCode),
                            subCategories,
                            favIds,
                            _noResultsView,
                            useCityCenter,
                            _orderingIndex);
                        // Hides the empty-state view when at least one activity was returned and
                        // shows it otherwise.
                        _noResultsView.Visibility = activities.Any() ? ViewStates.Gone : ViewStates.Visible;
                    });
                }
                else
                {
                    _fragmentType = SeeDoFragmentType.SubCategory;

                    List<Attraction> attractions;
                    using (var database = SqlConnection.GetDatabase())
                    {
                        attractions =
                            database.GetAttractionsFilteredByCategory(_subCategory.SubCategoryId, _languageCode,
                                longitude,
                                latitude).ToList();
                    }
                    Activity.RunOnUiThread(() =>
                    {
                        // The subcategory list handed over contains only this fragment's
                        // subcategory.
                        _listView.Adapter = new AdapterAttraction(Activity,
                            attractions, DataManager.Instance.GetAreas(_languageCode), new List<SubCategory> { _subCategory }, favIds,
                            _noResultsView, useCityCenter, _orderingIndex, true);
                        _noResultsView.Visibility = attractions.Any() ? ViewStates.Gone : ViewStates.Visible;
                    });
                }
            });
        }

        /// <summary>
        /// Picks the cast from _fragmentType, so Top and SubCategory both go through the attraction
        /// base type.
        /// </summary>
        public void ChangeSortItem(ListSortOrder index)
        {
            if (_fragmentType == SeeDoFragmentType.Activity)
                ((AdapterSearchLocationBase<Business.Models.Activity>) _listView.Adapter).ChangeOrdering(index);
            else
                ((AdapterSearchLocationBase<Attraction>) _listView.Adapter).ChangeOrdering(index);
        }

        public void FilterItems(string filterText)
        {
            // Returns without effect if SetupAdapter has not yet installed an adapter.
            if (_listView.Adapter == null)
                return;
            if (_fragmentType == SeeDoFragmentType.Activity)
                ((AdapterSearchLocationBase<Business.Models.Activity>) _listView.Adapter).FilterItems(filterText);
            else
                ((AdapterSearchLocationBase<Attraction>) _listView.Adapter).FilterItems(filterText);
        }

        /// <summary>
        /// Reloads favourite ids for the list's object type and gives them to whichever adapter is
        /// installed. With no adapter, the type test falls to Attraction and no branch matches, so
        /// nothing changes.
        /// </summary>
        public void UpdateFavIds()
        {
            var pointType = _listView.Adapter is AdapterActivity ? PointType.Activity : PointType.Attraction;
            var favIds =
                DataManager.Instance.GetFavorites()
                    .Where(f => f.ObjectType == (int) pointType)
                    .Select(a => a.ObjectId)
                    .ToList();
            if (_listView.Adapter is AdapterAttraction)
            {
                ((AdapterAttraction) _listView.Adapter).SetFavorites(favIds);
            }
            else if (_listView.Adapter is AdapterSeeDoTop)
            {
                ((AdapterSeeDoTop) _listView.Adapter).SetFavorites(favIds);
            }
            else if (_listView.Adapter is AdapterActivity)
            {
                ((AdapterActivity) _listView.Adapter).SetFavorites(favIds);
            }
        }

        public void UpdateListData()
        {
            // Stops when there is no host activity or the fragment is not added, since GetString
            // and RunOnUiThread below need one.
            if (Activity == null || !IsAdded)
                return;
            // The Top list is not reloaded here.
            if (_subCategory.Name == GetString(Resource.String.shoppingtitle))
                return;

            // Set before the task starts so that a ChangeTitle call made right after this one
            // already waits.
            _isReloadingData = true;
            Task.Factory.StartNew(() =>
            {
                List<Attraction> attractions = null;
                List<Business.Models.Activity> activities = null;

                var l = LocationListenerSingleton.Instance.CurrentLocation;
                var useCityCenter = DroidHelpers.ShouldUseCityCenter(l);
                var longitude = useCityCenter ? null : l.Longitude.ToString(CultureInfo.InvariantCulture);
                var latitude = useCityCenter ? null : l.Latitude.ToString(CultureInfo.InvariantCulture);

                using (var database = SqlConnection.GetDatabase())
                {
                    // The query is chosen by adapter type, and any adapter other than
                    // AdapterAttraction, including none, leads to the activity query.
                    if (_listView.Adapter is AdapterAttraction)
                        attractions =
                            database.GetAttractionsFilteredByCategory(_subCategory.SubCategoryId, _languageCode,
                                longitude,
                                latitude)
                                .ToList();
                    else
                        activities = database.GetActivitiesFiltered(_languageCode, longitude, latitude).ToList();
                }

                Activity.RunOnUiThread(() =>
                {
                    // Only attraction and activity adapters get the new rows, together with the
                    // same useCityCenter value the query used.
                    if (_listView.Adapter is AdapterAttraction)
                        ((AdapterAttraction) _listView.Adapter).SetItems(attractions, useCityCenter);
                    else if (_listView.Adapter is AdapterActivity)
                        ((AdapterActivity) _listView.Adapter).SetItems(activities, useCityCenter);

                    // Cleared only after SetItems, so a waiting ChangeTitle reads the new count.
                    _isReloadingData = false;
                });
            });
        }

        /// <summary>
        /// Sets the action bar title and item count. While the adapter is missing or a reload is
        /// pending, it retries on a background task every 300 ms until both clear or the fragment
        /// is detached.
        /// </summary>
        public void ChangeTitle()
        {
            var activity = Activity as ActionBarActivityBase;
            if (activity == null || !IsAdded)
                return;
            if (_listView.Adapter == null || _isReloadingData)
            {
                Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(300);
                    ChangeTitle();
                });
                return;
            }
            
            // The Top list never gets a count title from here.
            if (_subCategory.Name != GetString(Resource.String.shoppingtitle))
            {
                // Any adapter that is not AdapterAttraction is treated as AdapterActivity.
                var itemsNumber = _listView.Adapter is AdapterAttraction
                    ? ((AdapterAttraction) _listView.Adapter).Items.Count
                    : ((AdapterActivity) _listView.Adapter).Items.Count;
                // Posted to the UI thread because retries arrive from a background task.
                activity.RunOnUiThread(()=>activity.SetActionbarTitles(GetString(Resource.String.to_see_do), itemsNumber.ToString()));
            }
        }

        /// <summary>
        /// Opens the map for the current list kind, sending the kind as a one-element array of
        /// PointType values.
        /// </summary>
        public void ShowMap()
        {
            var intent = new Intent(Context, typeof (MapActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);

            switch (_fragmentType)
            {
                case SeeDoFragmentType.Top:
                    intent.PutExtra(Constants.EXTRA_IS_TOP, true);
                    intent.PutExtra(Constants.EXTRA_ITEMS_KIND, new[] {(int) PointType.SeeDo});
                    break;
                case SeeDoFragmentType.SubCategory:
                    intent.PutExtra(Constants.EXTRA_ITEMS_KIND, new[] {(int) PointType.SeeDo});
                    // Before the map opens, the saved SeeDo filters are rewritten. Distance and
                    // areas keep their stored values, while the subcategory list becomes just this
                    // subcategory. If nothing is stored, a new Filter supplies the distance and
                    // areas.
                    using (var db = SqlConnection.GetDatabase())
                    {
                        var filter = db.GetFilters() ?? new Filter();
                        db.SaveSeeDoFilters(filter.SeeDoDistance, HelperFunctions.CommaSepStringToList(filter.SeeDoAreas),
                            new List<int>{ _subCategory.SubCategoryId });
                    }
                    break;
                case SeeDoFragmentType.Activity:
                    intent.PutExtra(Constants.EXTRA_ITEMS_KIND, new[] {(int) PointType.Activity});
                    break;
            }
            StartActivity(intent);
        }

        /// <summary>
        /// Returns the stored filters, or null for the Top list or when none are saved; the
        /// database is read in every case.
        /// </summary>
        public Filter GetUsedFilters()
        {
            Filter filters;
            using (var db = SqlConnection.GetDatabase())
            {
                filters = db.GetFilters();
            }
            if (filters == null)
                return null;
            if (_fragmentType == SeeDoFragmentType.Top)
                return null;
            return filters;
        }
    }
}
