/*
 * Lists the companies in one food-and-fun category, sorted by distance, with search, favourite
 * marks, an item-count title, a map view and filter preparation. NewInstance stores the category
 * as JSON in the arguments. OnCreateView restores it and starts SetupAdapter on a background task,
 * which queries companies near the user, or near the city centre, and attaches the adapter on the
 * UI thread. UpdateListData reruns the company query and replaces the adapter's items, holding
 * _isReloadingData while it runs. ChangeTitle retries every 300 ms until the adapter exists and no
 * reload is pending. GetUsedFilters trims the stored filter to this category's subcategories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Activities;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using static AthensGuide.Droid.Data.Constants;
using AthensGuide.Helpers;
using static AthensGuide.Helpers.Constants;

using OsmSharp.IO.Json;

namespace AthensGuide.Droid.Fragments
{
	public class FragmentFoodFun : Android.Support.V4.App.Fragment, IPageFragment
	{
		private CategoryFoodFun _category;
		private string _languageCode;
		private ListView _listView;
		private View _noResultsView;
		/// <summary>
		/// Set when UpdateListData starts and cleared on the UI thread once the new items are in
		/// the adapter. ChangeTitle waits while it is set.
		/// </summary>
		private bool _isReloadingData;

		private AdapterCompany _adapter;

		public static FragmentFoodFun NewInstance(CategoryFoodFun category)
		{
			var frag = new FragmentFoodFun();

			// add arguments
			var args = new Bundle();
			// The whole category object is serialised, because the Bundle cannot hold it directly.
			args.PutString("category", JsonConvert.SerializeObject(category));
			frag.Arguments = args;
			return frag;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// get arguments
			_category = JsonConvert.DeserializeObject<CategoryFoodFun>(Arguments.GetString("category"));
			_languageCode = GetString(Resource.String.key_language_code);

			// set the view
			var view = inflater.Inflate(Resource.Layout.fragment_fav_host_restaurant, container, false);
			_listView = view.FindViewById<ListView>(Resource.Id.list_hr);
			_noResultsView = view.FindViewById(Resource.Id.no_results_view);

			_listView.ItemClick += OnItemClick;

			// The list has no adapter until SetupAdapter posts one, which is why FilterItems and
			// ChangeTitle check _listView.Adapter first.
			Task.Factory.StartNew(SetupAdapter);

			return view;
		}

		private void SetupAdapter()
		{
			List<Company> companies = null;
			List<CategoryFoodFun> categories;

			var location = LocationListenerSingleton.Instance.CurrentLocation;
			// When the city centre is used, both coordinates stay null and location is never
			// dereferenced. Otherwise the invariant culture formats them with a dot decimal
			// separator whatever the device locale.
			var useCityCenter = AthensGuide.Droid.Helpers.ShouldUseCityCenter(location);

			var locLong = useCityCenter
				? null
				: location.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
			var locLat = useCityCenter ? null : location.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);

			// Ids of favourited companies are passed to the adapter so it can mark them in the
			// list.
			var favIds = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int)PointType.Company).Select(a => a.ObjectId).ToList();

			using (var db = SqlConnection.GetDatabase())
			{
				companies = db.GetCompaniesFilteredByBaseCategory(_category.CategoryId, _languageCode,
					locLong, locLat).ToList();
				categories = db.GetFoodFunSubcategories(_languageCode, _category.CategoryId).ToList();
			}

			Activity.RunOnUiThread(() =>
				{
					// The adapter also receives the empty view and Distance sort order, matching
					// the location-based query above.
					_listView.Adapter
						= _adapter
						= new AdapterCompany(Activity, companies, DataManager.Instance.GetAreas(_languageCode), categories,
							favIds, _noResultsView, useCityCenter, ListSortOrder.Distance);

					_noResultsView.Visibility = companies.Any() ? ViewStates.Gone : ViewStates.Visible;
				});
		}

		private void OnItemClick(object sender, AdapterView.ItemClickEventArgs args)
		{
			// Ids are taken from the adapter's current items, and the tapped position is sent as
			// the index into that id list.
			var hostRests = _adapter.Items;
			var itemIndex = args.Position;

			var intent = new Intent(Context, typeof(CompanyDetailsActivity));

			intent.SetFlags(ActivityFlags.ReorderToFront);

			// set extras
			intent.PutExtra("garmelor.extra.IS_SHOPPING_COMPANY", (int)DetailsType.CompanyFoodFun);
			intent.PutExtra("garmelor.extra.ITEM_INDEX", itemIndex);
			var hostRestIds = hostRests.Select(h => h.CompanyId).ToArray();
			intent.PutExtra("garmelor.extra.ITEMS_LIST", hostRestIds);

			StartActivity(intent);
		}

		public void FilterItems(string searchText)
		{
			// A search typed before the adapter is attached is ignored.
			if (_listView.Adapter == null)
				return;

			_adapter.FilterItems(searchText);
		}

		public void UpdateFavIds()
		{
			var favIds = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int)PointType.Company).Select(a => a.ObjectId).ToList();
			// Refreshes only the favourite marks. Companies are not re-queried.
			_adapter.SetFavorites(favIds);
		}

		public void UpdateListData()
		{
			// if the fragment is not already initialized, do nothing
			if (Activity == null || !IsAdded)
				return;

			// flag that we are still reloading the data - no title change needed yet
			_isReloadingData = true;

			// run it in a different thread
			Task.Factory.StartNew(
				() =>
				{
					List<Company> companies;

					// get list of companies - run custom query
					var location = LocationListenerSingleton.Instance.CurrentLocation;
					var useCityCenter = AthensGuide.Droid.Helpers.ShouldUseCityCenter(location);

					var locLong = useCityCenter
						? null
						: location.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
					var locLat = useCityCenter ? null : location.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);

					using (var db = SqlConnection.GetDatabase())
						companies = db.GetCompaniesFilteredByBaseCategory(_category.CategoryId, _languageCode,
							locLong, locLat).ToList();

					Activity.RunOnUiThread(() =>
					{
						// With no adapter yet the new list is not applied, and SetupAdapter's own
						// query fills the list instead.
						if (_adapter != null)
							_adapter.SetItems(companies, useCityCenter);
						// Cleared only after SetItems, so a waiting ChangeTitle reads the new
						// count.
						_isReloadingData = false;
					});
				});
		}

		public void ChangeTitle()
		{
			// A host that is not an ActionBarActivityBase gets no title change.
			var actActivity = Activity as ActionBarActivityBase;

			// do not change title if not active
			if (actActivity == null || !IsAdded)
				return;

			// if the data are still reloading, wait until finished 
			if (_listView.Adapter == null || _isReloadingData)
			{
				// Each retry runs ChangeTitle again, which rechecks IsAdded. The retries therefore
				// stop once the fragment is detached.
				Task.Factory.StartNew(() =>
				{
					// wait 300 ms
					Java.Lang.Thread.Sleep(300);
					ChangeTitle();
				});
				return;
			}

			//change action bar title
			actActivity.RunOnUiThread(() => actActivity.SetActionbarTitles(GetString(Resource.String.menu_food_fun), "" + _adapter.Items.Count));
		}

		public void ShowMap()
		{
			var intent = new Intent(Context, typeof(MapActivity));
			// Both the details kind and the category JSON are sent as single-element arrays.
			var extraList = new[] { (int)DetailsType.CompanyFoodFun };
			var extraCategory = new[] { JsonConvert.SerializeObject(_category) };
			intent.PutExtra("garmelor.extra.ITEMS_KIND", extraList);
			intent.PutExtra("ff_category", extraCategory);
			StartActivity(intent);
		}

		public AthensGuide.Business.Models.Filter GetUsedFilters()
		{
			AthensGuide.Business.Models.Filter filters;
			List<int> foodFunCatsAvailable;
			using (var db = SqlConnection.GetDatabase())
			{
				// Ids of the subcategories that actually exist under this category.
				foodFunCatsAvailable = db.GetFoodFunSubcategories(_languageCode, _category.CategoryId).Select(sc => sc.CategoryId).ToList();
				filters = db.GetFilters();
			}

			if (filters == null)
				return null;

			// For example, stored subcategories 3,5,9 with available ids 5,9,12 leave 5 and 9.
			// Intersect keeps the stored order.
			var allowedFoodFunCats = HelperFunctions.CommaSepStringToList(filters.FoodFunSubCategories).Intersect(foodFunCatsAvailable).ToList();
			filters.FoodFunSubCategories = HelperFunctions.ListToCommaSepString(allowedFoodFunCats);

			return filters;
		}
	}
}
