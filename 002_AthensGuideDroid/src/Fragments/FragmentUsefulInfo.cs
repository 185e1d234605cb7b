/*
 * Lists useful-info attractions or companies for one general category and opens their detail pages
 * or a map. NewInstance stores the category as JSON in the arguments. OnCreateView restores it and
 * starts SetupAdapter on a background task, which reads the location and favourites, queries the
 * database and then creates the matching adapter on the UI thread. Only one of the two adapter
 * fields is set, chosen by the category's point type, and the later methods (clicks, search,
 * favourites, reloads, title) check which one exists. UpdateListData and ChangeTitle share
 * _isReloadingData so that the title waits until a reload has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Activities;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using OsmSharp.IO.Json;
using Constants = AthensGuide.Helpers.Constants;
using Filter = AthensGuide.Business.Models.Filter;

namespace AthensGuide.Droid.Fragments
{
    public class FragmentUsefulInfo : Android.Support.V4.App.Fragment, IPageFragment
    {
        private GeneralCategory _category;
        private string _languageCode;
        private ListView _listView;
        private View _noResultsView;
        /// <summary>
        /// Set to true at the start of UpdateListData and cleared by its UI-thread update.
        /// ChangeTitle keeps retrying while it is set.
        /// </summary>
        private bool _isReloadingData;
        private AdapterCompany _adapterCompany;
        private AdapterAttraction _adapterAttraction;
        private List<SubCategory> _subCategories;
        private List<CategoryFoodFun> _categories;

        public static FragmentUsefulInfo NewInstance(GeneralCategory category)
        {
            var fragment = new FragmentUsefulInfo();
            var b = new Bundle();
            // The category travels as a JSON string in the arguments bundle, and OnCreateView
            // deserializes it again.
            b.PutString("category", JsonConvert.SerializeObject(category));
            fragment.Arguments = b;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _category = JsonConvert.DeserializeObject<GeneralCategory>(Arguments.GetString("category"));
            _languageCode = GetString(Resource.String.languageCode);

            // Inflate the layout for this fragment
            var view = inflater.Inflate(Resource.Layout.FragmentUsefulInfoLayout, container, false);

            _listView = view.FindViewById<ListView>(Resource.Id.FragmentUsefulInfo_listView);
            _noResultsView = view.FindViewById(Resource.Id.FragmentUsefulInfo_noResults);

            _listView.ItemClick += OnItemClick;

            // The database work runs off the UI thread. Until it finishes, _listView.Adapter stays
            // null, which FilterItems and ChangeTitle check for.
            System.Threading.Tasks.Task.Factory.StartNew(SetupAdapter);

            return view;
        }

        private void OnItemClick(object sender, AdapterView.ItemClickEventArgs args)
        {
            Type intentToStart = null;
            int[] ids = null;
            var itemIndex = args.Position;
            // Starts as the company detail type and is changed only for attractions.
            var detailsType = (int)Data.Constants.DetailsType.CompanyUsefulInfo;

            if (_adapterCompany != null)
            {
                // The detail screen receives the ids of the adapter's items in adapter order,
                // along with the clicked position. For example, position 2 of ids 7, 4 and 9
                // points at id 9.
                ids = _adapterCompany.Items.Select(c => c.CompanyId).ToArray();
                intentToStart = typeof(CompanyDetailsActivity);
            }
            else if (_adapterAttraction != null)
            {
                ids = _adapterAttraction.Items.Select(a => a.AttractionId).ToArray();
                intentToStart = typeof(AttractionDetailsActivity);
                detailsType = (int)Data.Constants.DetailsType.AttractionCompanyUsefulInfo;
            }

            var intent = new Android.Content.Intent(Context, intentToStart);
            // ReorderToFront brings an existing instance of the detail activity to the front
            // instead of stacking a new one.
            intent.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
            intent.PutExtra("garmelor.extra.IS_SHOPPING_COMPANY", detailsType);
            intent.PutExtra("garmelor.extra.ITEM_INDEX", itemIndex);
            intent.PutExtra("garmelor.extra.ITEMS_LIST", ids);
            StartActivity(intent);
        }

        private void SetupAdapter()
        {
            // Retrieve current location and favorites
            var curLocation = LocationListenerSingleton.Instance.CurrentLocation;
            // When ShouldUseCityCenter returns true, longitude and latitude are passed as null
            // instead of the device coordinates.
            var useCityCenter = Helpers.ShouldUseCityCenter(curLocation);
            // Invariant culture keeps a dot as the decimal separator whatever the device locale,
            // giving 23.7275 rather than 23,7275.
            var longitude = useCityCenter ? null : curLocation.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
            var latitude = useCityCenter ? null : curLocation.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Favourites are narrowed to objects of this category's point type before their ids
            // are given to the adapter.
            var favIds = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int)_category.PointType).Select(a => a.ObjectId).ToList();

            switch (_category.PointType)
            {
                case Constants.PointType.Attraction:
                    // attractions
                    List<Attraction> attractions;
                    using (var db = SqlConnection.GetDatabase())
                    {
                        attractions = db.GetUsefulInfoAttractionsFilteredForCategory(_languageCode, _category, longitude, latitude).ToList();
                        // Keeps only the subcategories that belong to this category, for the
                        // adapter to use.
                        _subCategories = db.GetSubCategories(_languageCode).Where(sc => _category.SubCategories.Contains(sc.SubCategoryId)).ToList();
                    }

                    // Adapters and views must be touched on the UI thread, so the adapter is
                    // created there once the queries have completed.
                    Activity.RunOnUiThread(() =>
                    {
                        _listView.Adapter = _adapterAttraction = new AdapterAttraction(Activity, attractions, DataManager.Instance.GetAreas(_languageCode), _subCategories, favIds, _noResultsView, useCityCenter, Data.Constants.ListSortOrder.Distance, false);
                        // The empty-state view is shown only when the query returned no items.
                        _noResultsView.Visibility = attractions.Any() ? ViewStates.Gone : ViewStates.Visible;
                    });
                    break;

                case Constants.PointType.Store:
                    // companies
                    List<Company> companies;
                    using (var db = SqlConnection.GetDatabase())
                    {
                        companies = db.GetUsefulInfoCompaniesFilteredForCategory(_languageCode, _category, longitude, latitude).ToList();
                        _categories = db.GetFoodFunCategories(_languageCode, _category).ToList();
                    }

                    Activity.RunOnUiThread(() =>
                    {
                        _listView.Adapter = _adapterCompany = new AdapterCompany(Activity, companies, DataManager.Instance.GetAreas(_languageCode), _categories, favIds, _noResultsView, useCityCenter, Data.Constants.ListSortOrder.Distance);
                        _noResultsView.Visibility = companies.Any() ? ViewStates.Gone : ViewStates.Visible;
                    });
                    break;
            }
        }

        public void FilterItems(string searchText)
        {
            // Calls that arrive before SetupAdapter has set the adapter are ignored.
            if (_listView.Adapter == null) return;
            if (_adapterCompany != null)
            {
                _adapterCompany.FilterItems(searchText);
            }
            else if (_adapterAttraction != null)
            {
                _adapterAttraction.FilterItems(searchText);
            }
        }

        public void UpdateFavIds()
        {
            // Retrieve favorites
            var favIds = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int)_category.PointType).Select(a => a.ObjectId).ToList();
            // The new favourite ids go to whichever adapter exists. If there is no adapter yet,
            // nothing happens.
            if (_adapterCompany != null)
            {
                _adapterCompany.SetFavorites(favIds);
            }
            else if (_adapterAttraction != null)
            {
                _adapterAttraction.SetFavorites(favIds);
            }
        }

        /// <summary>
        /// Refreshes the items in the existing adapter without rebuilding it. If SetupAdapter
        /// has not created the adapter for this point type yet, the refresh is skipped.
        /// </summary>
        public void UpdateListData()
        {
            // Activity is needed later for RunOnUiThread, so no reload starts while the fragment
            // is detached.
            if (Activity == null || !IsAdded) return;

            _isReloadingData = true;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // Retrieve current location
                var curLocation = LocationListenerSingleton.Instance.CurrentLocation;
                // The location-based parameters are recomputed, so the refreshed list uses the
                // current position.
                var useCityCenter = Helpers.ShouldUseCityCenter(curLocation);
                var longitude = useCityCenter ? null : curLocation.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                var latitude = useCityCenter ? null : curLocation.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);

                switch (_category.PointType)
                {
                    case Constants.PointType.Attraction:
                        // attractions
                        List<Attraction> attractions;
                        using (var db = SqlConnection.GetDatabase())
                        {
                            attractions = db.GetUsefulInfoAttractionsFilteredForCategory(_languageCode, _category, longitude, latitude).ToList();
                        }

                        Activity.RunOnUiThread(() =>
                        {
                            // The flag is cleared only after the new items are set, so ChangeTitle
                            // waits until they are in place.
                            _adapterAttraction?.SetItems(attractions, useCityCenter);
                            _isReloadingData = false;
                        });
                        break;
                    case Constants.PointType.Store:
                        // companies
                        List<Company> companies;
                        using (var db = SqlConnection.GetDatabase())
                        {
                            companies = db.GetUsefulInfoCompaniesFilteredForCategory(_languageCode, _category, longitude, latitude).ToList();
                        }

                        Activity.RunOnUiThread(() =>
                        {
                            _adapterCompany?.SetItems(companies, useCityCenter);
                            _isReloadingData = false;
                        });
                        break;
                }
            });
        }

        public void ChangeTitle()
        {
            var activity = Activity as ActionBarActivityBase;
            if (activity == null || !IsAdded) return;

            // if our data source is still not initialized, queue the task as a new task to run in a few mseconds
            if (_listView.Adapter == null || _isReloadingData)
            {
                // Each retry sleeps 300 ms on a background task and then calls ChangeTitle again.
                // The title is therefore set once an adapter exists and no reload is running.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(300);
                    ChangeTitle();
                });
                return;
            }

            // The count comes from whichever adapter was created and is passed to
            // SetActionbarTitles together with the useful-info title.
            var itemsCount = _adapterCompany != null ? _adapterCompany.Count : _adapterAttraction.Count;
            activity.RunOnUiThread(() => activity.SetActionbarTitles(GetString(Resource.String.usefulInfo), itemsCount.ToString()));
        }

        public void ShowMap()
        {
            var mapIntent = new Android.Content.Intent(Context, typeof(MapActivity));
            mapIntent.SetFlags(Android.Content.ActivityFlags.ReorderToFront);
            // The map receives a single item kind: UsefulAttraction for attraction categories and
            // UsefulCompany for all others.
            var ids = _category.PointType == Constants.PointType.Attraction ? new[] { (int)Constants.PointType.UsefulAttraction } : new[] { (int)Constants.PointType.UsefulCompany };

            // Save the new used filters
            using (var db = SqlConnection.GetDatabase())
            {
                // When no filter row has been saved, a new Filter with default values is used.
                var filter = db.GetFilters() ?? new Filter();
                // The attraction or company category list is chosen by IsStandardCategory and cut
                // down to this category's subcategories. For example, saved 2, 6 and 8 with
                // subcategories 6 and 8 gives 6 and 8.
                var intersection =
                    HelperFunctions.CommaSepStringToList(_category.IsStandardCategory ? filter.UsefulInfoAttractionCategories : filter.UsefulInfoCompanyCategories)
                    .Intersect(_category.SubCategories).ToList();

                // The filters are saved before the map starts, keeping the existing distance and
                // areas.
                db.SaveUsefullInfoFiltersForCategory(_category, filter.UsefulInfoDistance, HelperFunctions.CommaSepStringToList(filter.UsefulInfoAreas), intersection);
            }

            mapIntent.PutExtra("garmelor.extra.ITEMS_KIND", ids);
            // The category is passed as a one-element array of JSON strings.
            mapIntent.PutExtra("category", new[] { JsonConvert.SerializeObject(_category) });

            StartActivity(mapIntent);
        }

        public Filter GetUsedFilters()
        {
            Filter filters;
            using (var db = SqlConnection.GetDatabase())
            {
                filters = db.GetFilters();
            }

            // A null result means no filters have been saved.
            if (filters == null) return null;

            // Get the ones that are relevant to this category
            if (_category.IsStandardCategory)
            {
                // Only the category list that matches this category's type is narrowed. The filter
                // object is changed in memory here and is not saved back.
                filters.UsefulInfoAttractionCategories = HelperFunctions.ListToCommaSepString(
                    HelperFunctions.CommaSepStringToList(filters.UsefulInfoAttractionCategories).Intersect(_category.SubCategories).ToList());
            }
            else
            {
                filters.UsefulInfoCompanyCategories = HelperFunctions.ListToCommaSepString(
                    HelperFunctions.CommaSepStringToList(filters.UsefulInfoCompanyCategories).Intersect(_category.SubCategories).ToList());
            }

            return filters;
        }
    }
}
