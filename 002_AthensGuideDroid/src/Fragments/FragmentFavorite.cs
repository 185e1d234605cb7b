/*
 * Shows the user's saved favourites for one favourites category and opens the matching details
 * screen when a row is tapped. NewInstance stores the category in the fragment arguments.
 * OnCreateView reads it back, wires the click handler and calls UpdateListData. UpdateListData
 * runs on a background task and picks a loader by category. Each loader takes favourite ids from
 * DataManager, fetches the matching rows through a database connection opened for that call, and
 * wraps them in FavoriteWrapper. The first load builds the adapter on the UI thread, and later
 * loads pass the new list to the existing adapter. The remaining IPageFragment members do nothing
 * or return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.Content;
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
using static AthensGuide.Helpers.Constants;

namespace AthensGuide.Droid.Fragments
{
	public class FragmentFavorite : Fragment, IPageFragment
	{
		/// <summary>
		/// Category this fragment lists. It chooses the loader in UpdateListData and the
		/// details-type extra in OnItemClick.
		/// </summary>
		private PointType _fragmentType;
		private string _languageCode;
		private ListView _listView;
		private View _noResultsView;
		/// <summary>
		/// Null until the first load completes. While it is null, UpdateListData builds a new
		/// adapter instead of refreshing this one.
		/// </summary>
		private AdapterFavorites _adapter;

		public static FragmentFavorite NewInstance(PointType fragmentType)
		{
			var frag = new FragmentFavorite();
			var args = new Bundle();
			// The enum is stored as its int value so the Bundle can hold it. OnCreateView casts it
			// back.
			args.PutInt("category", (int)fragmentType);
			frag.Arguments = args;
			
			return frag;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Reads the value stored by NewInstance, so the fragment needs arguments set that way
			// before its view is created.
			_fragmentType = (PointType)Arguments.GetInt("category");
			_languageCode = GetString(Resource.String.key_language_code);

			var view = inflater.Inflate(Resource.Layout.fragment_fav_host_restaurant, container, false);
			_listView = view.FindViewById<ListView>(Resource.Id.list_hr);
			_noResultsView = view.FindViewById(Resource.Id.no_results_view);
			// Clearing the adapter makes the next load build a fresh adapter for this newly
			// inflated list view rather than refresh one bound to an earlier view.
			_adapter = null;

			_listView.ItemClick += OnItemClick;

			UpdateListData();
			
			return view;
		}

		void OnItemClick(object sender, AdapterView.ItemClickEventArgs args)
		{
			// The tapped wrapper supplies both the id to open and its PointType, which selects the
			// details activity.
			var selectedPoint = _adapter[args.Position];

			var pointIds = new [] { selectedPoint.ItemId };
			Type pointActivityClass = null;
			// Each point type maps to its own details activity. Any other type leaves the class
			// null, and the tap is ignored below.
			switch (selectedPoint.PointType)
			{
				case PointType.Hotel:
					pointActivityClass = typeof(HotelDetailsActivity);
					break;
				case PointType.Attraction:
					pointActivityClass = typeof(AttractionDetailsActivity);
					break;
				case PointType.Event:
					pointActivityClass = typeof(EventDetailsActivity);
					break;
				case PointType.Company:
					pointActivityClass = typeof(CompanyDetailsActivity);
					break;
				case PointType.Activity:
					pointActivityClass = typeof(ActivityDetailsActivity);
					break;
			}

			if (pointActivityClass == null)
				return;

			var intent = new Intent(Activity, pointActivityClass);

			// some categories have a special options menu - set a flag for that
			if (_fragmentType == PointType.SeeDoFavourites)
			{
				// Under SeeDo favourites, an Attraction sends AttractionCompanyShopping and an
				// Activity sends ActivityCompanyShopping. Combinations with no branch send no
				// details-type extra at all.
				if (selectedPoint.PointType == PointType.Attraction)
					intent.PutExtra("garmelor.extra.IS_SHOPPING_COMPANY", (int)DetailsType.AttractionCompanyShopping);
				if (selectedPoint.PointType == PointType.Activity)
					intent.PutExtra("garmelor.extra.IS_SHOPPING_COMPANY", (int)DetailsType.ActivityCompanyShopping);
			}
			else if (_fragmentType == PointType.UsefulInfoFavourites)
			{
				// Under UsefulInfo favourites, Attractions and Companies get their UsefulInfo
				// variants, and other types get no extra.
				if (selectedPoint.PointType == PointType.Attraction)
					intent.PutExtra("garmelor.extra.IS_SHOPPING_COMPANY", (int)DetailsType.AttractionCompanyUsefulInfo);
				if (selectedPoint.PointType == PointType.Company)
					intent.PutExtra("garmelor.extra.IS_SHOPPING_COMPANY", (int)DetailsType.CompanyUsefulInfo);
			}
			else if (_fragmentType == PointType.EntertainmentFavourites)
			{
				// Under Entertainment favourites, Activities, Events and Companies each get their
				// own Entertainment variant.
				if (selectedPoint.PointType == PointType.Activity)
					intent.PutExtra("garmelor.extra.IS_SHOPPING_COMPANY", (int)DetailsType.ActivityCompanyEntertainment);
				else if (selectedPoint.PointType == PointType.Event)
					intent.PutExtra("garmelor.extra.IS_SHOPPING_COMPANY", (int)DetailsType.EventCompanyEntertainment);
				else if (selectedPoint.PointType == PointType.Company)
					intent.PutExtra("garmelor.extra.IS_SHOPPING_COMPANY", (int)DetailsType.CompanyCompanyEntertainment);
			}

			// ReorderToFront brings an existing instance of the details activity forward instead
			// of stacking a new copy.
			intent.SetFlags(ActivityFlags.ReorderToFront);
			// The details screen gets a one-element id list and index 0, so it is given only the
			// tapped item.
			intent.PutExtra("garmelor.extra.ITEM_INDEX", 0);
			intent.PutExtra("garmelor.extra.ITEMS_LIST", pointIds);

			StartActivity(intent);
		}

		public void UpdateListData()
		{
			// Database reads happen on a thread-pool task, and every view change is posted back
			// with RunOnUiThread.
			Task.Factory.StartNew(
				() =>
				{
					List<FavoriteWrapper> favorites = null;

					// A category with no case here leaves favorites null. The method then returns
					// without touching the list or the empty view.
					switch (_fragmentType)
					{
						case PointType.Hotel:
							favorites = GetFavoriteHotels();
							break;
						case PointType.SeeDoFavourites:
							favorites = GetFavoriteSeeDo();
							break;
						case PointType.FoodFunFavourites:
							favorites = GetFavoriteFoodFun();
							break;
						case PointType.EntertainmentFavourites:
							favorites = GetFavoriteEntertainments();
							break;
						case PointType.ShoppingFavourites:
							favorites = GetFavoriteShopping();
							break;
						case PointType.UsefulInfoFavourites:
							favorites = GetFavoriteUseful();
							break;
					}

					if (favorites == null)
						return;

					// Without a known location, the adapter is told to fall back to the city
					// centre.
					var useCityCenter = LocationListenerSingleton.Instance.CurrentLocation == null;

					// Subcategories and food-fun categories are read only when building the first
					// adapter, because only the adapter constructor takes them.
					if (_adapter == null)
					{
						List<SubCategory> subCategories;
						List<CategoryFoodFun> foodFunCats;
						using (var db = SqlConnection.GetDatabase())
						{
							subCategories = db.GetSubCategories(_languageCode).ToList();
							foodFunCats = db.GetAllFoodFunCategories(_languageCode).ToList();
						}

						Activity.RunOnUiThread(
							() =>
							{
								// One assignment sets both the field, used later for refreshes and
								// clicks, and the list view's adapter.
								_listView.Adapter =
									_adapter =
									new AdapterFavorites(
										Activity,
										favorites,
										DataManager.Instance.GetAreas(_languageCode),
										subCategories,
										foodFunCats,
										useCityCenter);

								// The empty view follows whether the loaded list has any items.
								_noResultsView.Visibility = favorites.Any() ? ViewStates.Gone : ViewStates.Visible;
							}
						);
					}
					else
					{
						Activity.RunOnUiThread(() =>
						{
							// Later loads keep the same adapter and swap in the new favourites and
							// location flag.
							_adapter.SetFavorites(favorites, useCityCenter);
							_noResultsView.Visibility = favorites.Any() ? ViewStates.Gone : ViewStates.Visible;
						});
					}
				}
			);
		}

		public void FilterItems(string searchText)
		{
			// this fragment does not support filtering
		}

		public void UpdateFavIds()
		{
			// this is basically useless here
		}

		public void ChangeTitle()
		{
			// this fragment always shows the same title
		}

		public void ShowMap()
		{
			// this fragment does not support this feature
		}

		/// <summary>
		/// No filters apply to favourites, so callers receive null.
		/// </summary>
		public AthensGuide.Business.Models.Filter GetUsedFilters()
		{
			return null;
		}

		/// <summary>
		/// Keeps only favourite records whose ObjectType equals Hotel's int value, then loads those
		/// hotels. The connection is disposed once the list is built.
		/// </summary>
		private List<FavoriteWrapper> GetFavoriteHotels()
		{
			using (var database = SqlConnection.GetDatabase())
			{
				var favoriteHotels =
					database.GetHotels(
						_languageCode,
						DataManager.Instance.GetFavorites()
							.Where(f => f.ObjectType == (int)PointType.Hotel)
							.Select(f => f.ObjectId).ToList()).ToList();

				return favoriteHotels.Select(hotel => new FavoriteWrapper(hotel)).ToList();
			}
		}

		/// <summary>
		/// The result holds attractions first, then activities, in the order the two queries return
		/// them.
		/// </summary>
		private List<FavoriteWrapper> GetFavoriteSeeDo()
		{
			var favorites = new List<FavoriteWrapper>();

			// Ids are collected before the database is opened, so the connection is held only for
			// the two queries.
			var attrIds = DataManager.Instance.GetFavorites(PointType.Attraction).Select(f => f.ObjectId).ToList();
			var activityIds = DataManager.Instance.GetFavorites(PointType.Activity).Select(f => f.ObjectId).ToList();

			using (var database = SqlConnection.GetDatabase())
			{
				favorites.AddRange(
					database.GetSeedoAttractions(_languageCode, attrIds).Select(attr => new FavoriteWrapper(attr)));
				favorites.AddRange(
					database.GetActivities(_languageCode, activityIds).Select(act => new FavoriteWrapper(act)));
			}

			return favorites;
		}

		/// <summary>
		/// Companies favourited anywhere are passed in, and the food-fun query decides which of
		/// them are returned.
		/// </summary>
		private List<FavoriteWrapper> GetFavoriteFoodFun()
		{
			var companyIds = DataManager.Instance.GetFavorites(PointType.Company).Select(f => f.ObjectId).ToList();

			using (var database = SqlConnection.GetDatabase())
			{
				return database.GetFoodFunCompanies(_languageCode, companyIds).Select(comp => new FavoriteWrapper(comp)).ToList();
			}
		}

		/// <summary>
		/// The entertainment list is ordered activities, then events, then companies.
		/// </summary>
		private List<FavoriteWrapper> GetFavoriteEntertainments()
		{
			var favorites = new List<FavoriteWrapper>();

			var activityIds = DataManager.Instance.GetFavorites(PointType.Activity).Select(f => f.ObjectId).ToList();
			var eventIds = DataManager.Instance.GetFavorites(PointType.Event).Select(f => f.ObjectId).ToList();
			var companyIds = DataManager.Instance.GetFavorites(PointType.Company).Select(f => f.ObjectId).ToList();

			using (var database = SqlConnection.GetDatabase())
			{
				favorites.AddRange(
					database.GetEntertainmentActivities(_languageCode, activityIds).Select(act => new FavoriteWrapper(act)));
				favorites.AddRange(database.GetEntertainmentEvents(_languageCode, eventIds).Select(ev => new FavoriteWrapper(ev)));
				favorites.AddRange(
					database.GetEntertainmentCompanies(_languageCode, companyIds).Select(comp => new FavoriteWrapper(comp)));
			}

			return favorites;
		}

		/// <summary>
		/// Like the food-fun loader, but the shopping query chooses among the favourite company
		/// ids.
		/// </summary>
		private List<FavoriteWrapper> GetFavoriteShopping()
		{
			var companyIds = DataManager.Instance.GetFavorites(PointType.Company).Select(f => f.ObjectId).ToList();

			using (var database = SqlConnection.GetDatabase())
			{
				return database.GetShoppingCompanies(_languageCode, companyIds).Select(comp => new FavoriteWrapper(comp)).ToList();
			}
		}

		/// <summary>
		/// The useful-info list holds companies first, then attractions.
		/// </summary>
		private List<FavoriteWrapper> GetFavoriteUseful()
		{
			var favorites = new List<FavoriteWrapper>();

			var companyIds = DataManager.Instance.GetFavorites(PointType.Company).Select(f => f.ObjectId).ToList();
			var attrIds = DataManager.Instance.GetFavorites(PointType.Attraction).Select(f => f.ObjectId).ToList();
			
			using (var database = SqlConnection.GetDatabase())
			{
				favorites.AddRange(database.GetUsefulInfoCompanies(_languageCode, companyIds).Select(comp => new FavoriteWrapper(comp)));
				favorites.AddRange(database.GetUsefulInfoAttractions(_languageCode, attrIds).Select(attr => new FavoriteWrapper(attr)));
			}

			return favorites;
		}
	}
}
