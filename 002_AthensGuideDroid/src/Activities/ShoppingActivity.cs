/*
 * Lists shopping companies read from the database with the device coordinates, or with none when
 * the city center is to be used. OnResume asks for one location fix if none is known, and
 * refreshes favorites on an existing adapter. It reloads the list only when the stored shopping
 * filters differ from those last used; a first location fix later reloads it again through
 * LocationFound. ShowShoppingList reads companies and subcategories on a worker thread. On the UI
 * thread it then either builds the list adapter or swaps in the new items, and updates the count
 * and the filter description. Tapping a row opens company details with the tapped position and the
 * ids of the adapter's rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Runtime;

using AthensGuide.Data;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Activities;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Views;
using AthensGuide.Helpers;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ShoppingActivity : ActionBarActivityBase
    {
        /// <summary>
        /// Created on the first ShowShoppingList pass and reused after that; it is null until then,
        /// which OnResume and SearchAction check.
        /// </summary>
        private AdapterCompany _adapter;    
        private string _languageCode;

        /// <summary>
        /// Filters the list was last loaded with; it is null until the first OnResume, which forces
        /// the first load.
        /// </summary>
        private Filter _currentFilters;

        private FiltersDescriptionView _filtersDesc;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetMainContentView(Resource.Layout.layout_favorites_shopping);

            SetActionbarTitles(GetString(Resource.String.shopping), string.Empty);

            SetupSearchBar();
            SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.dark_red_shopping));
            SetSearchBarColor(Helpers.GetColorFromResource(this, Resource.Color.gray_shopping));

            _filtersDesc = FindViewById<FiltersDescriptionView>(Resource.Id.fdv_description);
            _filtersDesc.SetColors(Helpers.GetColorFromResource(this, Resource.Color.gray), Helpers.GetColorFromResource(this, Resource.Color.dark_red_shopping_filters));

            using (var listView = FindViewById<ListView>(Resource.Id.lvFavorites))
            {
                listView.ItemClick += StartCompanyDetailsActivity;
            }

            // Set in OnCreate, before OnResume can start the worker that reads it.
            _languageCode = GetString(Resource.String.appLanguageCode);
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (LocationListenerSingleton.Instance.CurrentLocation == null)
            {
                // Removing the handler first keeps repeated resumes from adding it twice, so one
                // fix never triggers two reloads.
                LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
                LocationListenerSingleton.Instance.LocationChanged += LocationFound;
                LocationListenerSingleton.Instance.RequestUpdates(this);
            }

            if (_adapter != null)
            {
                // Re-read on each resume so that favorite changes made elsewhere show up; skipped
                // before the adapter exists, since its constructor reads favorites itself.
                List<int> newFavorites = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int)Constants.PointType.Company)
                    .Select(f => f.ObjectId).ToList();
                _adapter.SetFavorites(newFavorites);
            }

            Filter filters;
            using (Database db = SqlConnection.GetDatabase())
            {
                filters = db.GetFilters();
            }

            // Example: on the first resume _currentFilters is null, so the list always loads;
            // later resumes reload only if IsShoppingFiltersChanged reports a difference.
            if (_currentFilters == null || HelperFunctions.IsShoppingFiltersChanged(_currentFilters, filters))
            {
                _currentFilters = filters;

                HideSearchBar();
                ShowShoppingList();
            }

            // tv_no_filters is hidden when the filters are null or empty for shopping, and shown
            // otherwise.
            if (filters == null || HelperFunctions.IsShoppingEmpty(filters))
            {
                FindViewById(Resource.Id.tv_no_filters).Visibility = ViewStates.Gone;
            }
            else
            {
                FindViewById(Resource.Id.tv_no_filters).Visibility = ViewStates.Visible;
            }
        }

        protected override void OnStop()
        {
            base.OnStop();

            // Pairs with OnResume: the handler and the updates are dropped whenever the screen
            // stops, so a fix that arrives later does not reload the list.
            LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
            LocationListenerSingleton.Instance.RemoveUpdates();

            System.GC.Collect(System.GC.MaxGeneration);
        }

        private void LocationFound(Location loc)
        {
            // One fix is enough: after the first location the listener unsubscribes and stops
            // updates. The list is then reloaded with it.
            LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
            LocationListenerSingleton.Instance.RemoveUpdates();
            // ShowShoppingList blocks the UI and touches views, so it is started on the UI thread.
            RunOnUiThread(ShowShoppingList);
        }

		protected override void ShowFilters()
		{
			var intent = new Intent(this, typeof(Dialogs.DialogShoppingFilters));
			intent.PutExtra (Constants.EXTRA_FILTERS_STARTED_FROM_LIST, true);
			StartActivity(intent);
		}

        private void ShowShoppingList()
        {
            Helpers.BlockUi(this);

            Task.Factory.StartNew(() =>
                {
                    List<Company> shoppingCompanies;
                    List<CategoryFoodFun> categories;

                    bool useCityCenter;
                    string latitude, longitude;
                    // Read on the worker before the query; both strings are null when the city
                    // center is to be used.
                    GetLongLat(out longitude, out latitude, out useCityCenter);
                    
                    using (Database db = SqlConnection.GetDatabase())
                    {
                        shoppingCompanies = db.GetShoppingCompanies(_languageCode, longitude, latitude).ToList();
                        categories = db.GetShoppingSubcategories(_languageCode).ToList();
                    }

                    RunOnUiThread(() =>
                        {
                            if (_adapter == null)
                            {
                                var favoritesIds = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int)Constants.PointType.Company)
                                    .Select(f => f.ObjectId).ToList();
                                var noResultsLayout = FindViewById(Resource.Id.layout_empty_list);
                                // Only on the first load: the adapter gets the favorite company
                                // ids, the areas, the subcategories and the empty-list layout,
                                // which is shown here if no company came back.
                                _adapter = new AdapterCompany(this, shoppingCompanies, DataManager.Instance.GetAreas(_languageCode), categories, 
                                    favoritesIds, noResultsLayout, useCityCenter);

                                noResultsLayout.Visibility = shoppingCompanies.Any() ? ViewStates.Gone : ViewStates.Visible;

                                using (ListView listView = FindViewById<ListView>(Resource.Id.lvFavorites))
                                {
                                    listView.Adapter = _adapter;
                                }
                            }
                            else
                            {
                                // Later loads keep the adapter and give it the new companies and
                                // the city-center flag.
                                _adapter.SetItems(shoppingCompanies, useCityCenter);
                            }

                            // The count is that of the query result, not of any search-filtered
                            // view.
                            ItemsCount = shoppingCompanies.Count;
                            ShowItemsNumber();

                            _filtersDesc.UpdateDescription(_currentFilters, useCityCenter, Constants.PointType.Shopping);

                            Helpers.UnBlockUi();
                        });
                });
        }
         
        private void StartCompanyDetailsActivity(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position and the ids both come from the adapter's Items, so e.Position indexes
            // into the array passed along.
            List<Company> companies = _adapter.Items;

            int selectedIndex = e.Position;

            var intent = new Intent(this, typeof(CompanyDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            // The shopping point type is sent as an int under EXTRA_IS_SHOPPING_COMPANY.
            intent.PutExtra(Constants.EXTRA_IS_SHOPPING_COMPANY, (int)Constants.PointType.Shopping);

            intent.PutExtra(Constants.EXTRA_ITEM_INDEX, selectedIndex);
            int[] retrievedIds = companies.Select(h => h.CompanyId).ToArray();
            intent.PutExtra(Constants.EXTRA_ITEMS_LIST, retrievedIds);

            StartActivity(intent);
        }

        private void GetLongLat(out string longitude, out string latitude, out bool useCityCenter)
        {
            Location currentLoc = LocationListenerSingleton.Instance.CurrentLocation;

            useCityCenter = Helpers.ShouldUseCityCenter(currentLoc);
            if (useCityCenter)
            {
                longitude = null;
                latitude = null;
                return;
            }

            // Invariant culture always writes a dot as the decimal mark, e.g. 23.72 and not 23,72
            // under a comma locale, so the query gets the same text on any device.
            longitude = currentLoc.Longitude.ToString(CultureInfo.InvariantCulture);
            latitude = currentLoc.Latitude.ToString(CultureInfo.InvariantCulture);
        }

        protected override void SearchAction(string searchText)
        {
            if (_adapter == null)
            {
                return;
            }

            // Search input is ignored until the first load has built the adapter.
            _adapter.FilterItems(searchText);
        }

        protected override void ShowMap()
        {
            var intent = new Intent(this, typeof(MapActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            // Only the shopping kind is passed here, with no item index.
            intent.PutExtra(Constants.EXTRA_ITEMS_KIND, new[] { (int)Constants.PointType.Shopping });
            StartActivity(intent);
        }
    }
}
