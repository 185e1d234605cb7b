/*
 * Shows one entertainment category either as a list of activities or companies, or as a month
 * calendar with the selected day's events listed below it. The category arrives as JSON in the
 * fragment arguments, and its point type decides the layout, the adapter and the database queries.
 * Each load runs on a background task that reads the current location and the database, then
 * switches to the UI thread to create or refresh the adapter. Whichever adapter exists afterwards
 * drives item clicks, search filtering, favourites and the title count, while _isReloadingData
 * marks a load in progress.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Activities;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Views;
using AthensGuide.Helpers;
using OsmSharp.IO.Json;
using Filter = AthensGuide.Business.Models.Filter;

namespace AthensGuide.Droid.Fragments
{
	public class FragmentEntertainment : Fragment, IPageFragment
	{
		#region fields

		/// <summary>
		/// Set from the arguments in OnCreateView; every other method that reads it assumes the
		/// view has already been created.
		/// </summary>
		private GeneralCategory _category;
		private string _languageCode;
		private ListView _listView;
		private View _noResultsView;
		/// <summary>
		/// True from the start of a load until its UI-thread callback finishes; ChangeTitle keeps
		/// retrying while it is set.
		/// </summary>
		private bool _isReloadingData;
		private AdapterActivity _adapterActivity;
		private AdapterCompany _adapterCompany;
		private View _eventsContainer;
		private View _eventsNoResult;
		private CustomCalendarView _eventsCalendar;
		private AdapterEntertainmentEvent _adapterEvent;
		/// <summary>
		/// All loaded events, assigned on the background task; a calendar click narrows them to a
		/// single day.
		/// </summary>
		private List<Event> _events;
		/// <summary>
		/// Starts at today and is applied again after each reload, so the chosen day stays selected
		/// when the data refreshes.
		/// </summary>
		private DateTime _currentCalendarDate;

		#endregion

		#region constructor

		/// <summary>
		/// The category is stored as a JSON string in the argument Bundle, so it comes back with
		/// the arguments when Android recreates the fragment.
		/// </summary>
		public static FragmentEntertainment NewInstance(GeneralCategory category)
		{
			var f = new FragmentEntertainment();
			var args = new Bundle();
			args.PutString("category", JsonConvert.SerializeObject(category));
			f.Arguments = args;
			return f;
		}
		#endregion

		#region lifecycle

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_category = JsonConvert.DeserializeObject<GeneralCategory>(Arguments.GetString("category"));
			_languageCode = GetString(Resource.String.language_code);
			View view;
			// Only the views for the chosen layout are looked up, so the fields for the other
			// layout stay null.
			if (_category.PointType == AthensGuide.Helpers.Constants.PointType.Event)
			{
				view = inflater.Inflate(Resource.Layout.fragment_entertainment_events, container, false);
				_eventsContainer = view.FindViewById(Resource.Id.events_list);
				_eventsNoResult = view.FindViewById(Resource.Id.events_empty);
				_eventsCalendar = view.FindViewById<CustomCalendarView>(Resource.Id.events_calendar);
				_eventsCalendar.SetLocale(GetString(Resource.String.language_code));
				_eventsCalendar.OnCellClicked += CalendarCellClicked;
				_currentCalendarDate = DateTime.Now.Date;
			}
			else
			{
				view = inflater.Inflate(Resource.Layout.fragment_list, container, false);
				_listView = view.FindViewById<ListView>(Resource.Id.list_view);
				_noResultsView = view.FindViewById(Resource.Id.empty_view);
				_listView.ItemClick += OnItemClick;
			}
			// Starts the asynchronous load; the view is returned before any data has arrived.
			UpdateListData();
			return view;
		}

		#endregion

		#region click handlers

		/// <summary>
		/// Handles clicks from both the ListView and the event adapter. It passes the IDs of every
		/// item currently shown, plus the clicked position, so the details screen knows the whole
		/// list and where to start.
		/// </summary>
		private void OnItemClick(object sender, AdapterView.ItemClickEventArgs args)
		{
			Type detailsType = null;
			int[] itemIds = null;
			var position = args.Position;
			// Activity is the default kind; the company and event branches below replace it.
			var itemKind = (int) Data.Constants.DetailsType.ActivityCompanyEntertainment;
			if (_adapterActivity != null)
			{
				itemIds = _adapterActivity.Items.Select(a => a.ActivityId).ToArray();
				detailsType = typeof (ActivityDetailsActivity);
			}
			else if (_adapterCompany != null)
			{
				itemIds = _adapterCompany.Items.Select(c => c.CompanyId).ToArray();
				detailsType = typeof (CompanyDetailsActivity);
				itemKind = (int) Data.Constants.DetailsType.CompanyCompanyEntertainment;
			}
			else if (_adapterEvent != null)
			{
				itemIds = _adapterEvent.Items.Select(e => e.EventId).ToArray();
				detailsType = typeof (EventDetailsActivity);
				itemKind = (int) Data.Constants.DetailsType.EventCompanyEntertainment;
			}
			var intent = new Intent(Context, detailsType);
			// ReorderToFront brings an existing instance of the details activity forward instead
			// of stacking a new copy.
			intent.SetFlags(ActivityFlags.ReorderToFront);
			intent.PutExtra(Data.Constants.ExtrasKeyDetailsPointType, itemKind);
			intent.PutExtra(Data.Constants.ExtrasKeyItemIndex, position);
			intent.PutExtra(Data.Constants.ExtrasKeyItemsList, itemIds);
			StartActivity(intent);
		}

		private void CalendarCellClicked(DateTime cell)
		{
			// Stored before the null check, so a day picked before the events load is still
			// applied when UpdateEvents completes.
			_currentCalendarDate = cell;
			if (_events == null || _adapterEvent == null)
				return;
			// Compares dates only. An event whose DateFrom cannot be parsed becomes
			// DateTime.MinValue and so never matches a day on the calendar.
			var dayEvents = _events.Where(e => HelperFunctions.DateTimeFromString(e.DateFrom).GetValueOrDefault().Date == cell.Date).ToList();
			_adapterEvent.SetItems(dayEvents, LocationListenerSingleton.Instance.CurrentLocation == null);
		}

		#endregion

		#region update data methods

		/// <summary>
		/// Queries on a background task and applies the results on the UI thread. The first load
		/// creates the adapter and later loads only swap its items.
		/// </summary>
		private void UpdateList(List<int> favIds)
		{
			_isReloadingData = true;
			Task.Factory.StartNew(() =>
			{
				var location = LocationListenerSingleton.Instance.CurrentLocation;
				// When the city centre is used, null coordinates are passed to the queries instead
				// of the device location.
				var shouldUseCityCenter = Helpers.ShouldUseCityCenter(location);
				string longi = shouldUseCityCenter ? null : location.Longitude.ToString(CultureInfo.InvariantCulture);
				string lat = shouldUseCityCenter ? null : location.Latitude.ToString(CultureInfo.InvariantCulture);
				if (_category.PointType == AthensGuide.Helpers.Constants.PointType.Activity)
				{
					List<Activity> activities;
					List<SubCategory> subCategories;
					// Results are materialised with ToList before the connection is disposed and
					// before the UI thread uses them.
					using (var db = SqlConnection.GetDatabase())
					{
						activities = db.GetEntertainmentActivitiesFilteredForCategory(_languageCode, _category, longi, lat).ToList();
						subCategories = db.GetSubCategories(_languageCode, _category).ToList();
					}

					Activity.RunOnUiThread(delegate
					{
						if (_adapterActivity == null)
						{
							_listView.Adapter = _adapterActivity = new AdapterActivity(Activity, activities, DataManager.Instance.GetAreas(_languageCode), subCategories, favIds, _noResultsView, shouldUseCityCenter, Data.Constants.ListSortOrder.Distance);
							// Empty-view visibility is set here only when the adapter is created;
							// later refreshes go through SetItems on the adapter, which was given
							// _noResultsView.
							_noResultsView.Visibility = activities.Any() ? ViewStates.Gone : ViewStates.Visible;
						}
						else
							_adapterActivity.SetItems(activities, shouldUseCityCenter);
						_isReloadingData = false;
					});
				}
				else if (_category.PointType == AthensGuide.Helpers.Constants.PointType.Company)
				{
					List<Company> companies;
					List<CategoryFoodFun> subCategories;
					using (var db = SqlConnection.GetDatabase())
					{
						companies = db.GetEntertainmentCompaniesFilteredForCategory(_languageCode, _category, longi, lat).ToList();
						subCategories = db.GetFoodFunCategories(_languageCode, _category).ToList();
					}
					Activity.RunOnUiThread(delegate
					{
						if (_adapterCompany == null)
						{
							_listView.Adapter = _adapterCompany = new AdapterCompany(Activity, companies, DataManager.Instance.GetAreas(_languageCode), subCategories, favIds, _noResultsView, shouldUseCityCenter, Data.Constants.ListSortOrder.Distance);
							_noResultsView.Visibility = companies.Any() ? ViewStates.Gone : ViewStates.Visible;
						}
						else
							_adapterCompany.SetItems(companies, shouldUseCityCenter);
						_isReloadingData = false;
					});
				}
			});
		}
		/// <summary>
		/// Follows the same background-then-UI pattern as UpdateList, but keeps every event in
		/// _events and shows only one day at a time.
		/// </summary>
		private void UpdateEvents(List<int> favIds)
		{
			_isReloadingData = true;
			Task.Factory.StartNew(() =>
			{
				List<SubCategory> subCategories;
				var location = LocationListenerSingleton.Instance.CurrentLocation;
				var shouldUseCityCenter = Helpers.ShouldUseCityCenter(location);
				string longi = shouldUseCityCenter ? null : location.Longitude.ToString(CultureInfo.InvariantCulture);
				string lat = shouldUseCityCenter ? null : location.Latitude.ToString(CultureInfo.InvariantCulture);
				using (var db = SqlConnection.GetDatabase())
				{
					_events = db.GetEntertainmentEventsFiltered(_languageCode, longi, lat).ToList();
					subCategories = db.GetSubCategories(_languageCode, _category).ToList();
				}
				Activity.RunOnUiThread(delegate
				{
					if (_adapterEvent == null)
					{
						// IsNullOrEmpty(longi) is true exactly when the city centre is used,
						// because longi is only null in that case.
						_adapterEvent = new AdapterEntertainmentEvent(_eventsContainer as LinearLayout, DataManager.Instance.GetAreas(_languageCode), subCategories, favIds, _eventsNoResult, string.IsNullOrEmpty(longi));
						// Event rows reuse OnItemClick, which picks the event branch because only
						// _adapterEvent is set.
						_adapterEvent.ItemClick += OnItemClick;
					}
					// Marks the days that have events; dates that cannot be parsed are dropped.
					_eventsCalendar.SetEventDates(_events.Select(e => HelperFunctions.DateTimeFromString(e.DateFrom)).Where(e => e.HasValue).Select(e => e.Value).ToList());
					// Applies the selected day again, which fills the adapter with that day's
					// events.
					CalendarCellClicked(_currentCalendarDate);
					_isReloadingData = false;
				});
			});
		}

		#endregion

		#region data refresh

		/// <summary>
		/// A null Activity means the fragment is detached. Event categories have no text filtering
		/// here.
		/// </summary>
		public void FilterItems(string searchText)
		{
			if (Activity == null)
				return;


			if (_adapterCompany != null)
				_adapterCompany.FilterItems(searchText);
			else if (_adapterActivity != null)
				_adapterActivity.FilterItems(searchText);
		}
		public void UpdateFavIds()
		{
			if (Activity == null)
				return;
			// A favourite counts only when its object type equals this category's point type.
			var favourites = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int) _category.PointType).Select(a => a.ObjectId).ToList();

			if (_adapterCompany != null)
				_adapterCompany.SetFavorites(favourites);
			else if (_adapterActivity != null)
				_adapterActivity.SetFavorites(favourites);
			else if (_adapterEvent != null)
				_adapterEvent.SetFavorites(favourites);
		}
		public void UpdateListData()
		{
			if (Activity == null)
				return;
			var favIds = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int) _category.PointType).Select(a => a.ObjectId).ToList();
			if (_category.PointType == AthensGuide.Helpers.Constants.PointType.Event)
				UpdateEvents(favIds);
			else
				UpdateList(favIds);
		}
		/// <summary>
		/// Event categories never set the title here. Otherwise it sleeps 300 ms on a background
		/// task and calls itself again until the category and adapter exist and no reload is
		/// running; it stops once the fragment is no longer added.
		/// </summary>
		public void ChangeTitle()
		{
			var activity = Activity as ActionBarActivityBase;
			if (activity == null || !IsAdded)
				return;
			if (_category != null && _category.PointType == AthensGuide.Helpers.Constants.PointType.Event)
				return;
			if (_category == null || _listView.Adapter == null || _isReloadingData)
			{
				Task.Factory.StartNew(() =>
				{
					Java.Lang.Thread.Sleep(300);
					ChangeTitle();
				});
				return;
			}
			var itemsCount = 0;
			if (_adapterCompany != null) itemsCount = _adapterCompany.Items.Count;
			else if (_adapterActivity != null) itemsCount = _adapterActivity.Items.Count;
			// The title shows the adapter's item count and is set on the UI thread.
			activity.RunOnUiThread(() => activity.SetActionbarTitles(GetString(Resource.String.category_screen_name_entertainment), itemsCount.ToString()));
		}
		/// <summary>
		/// Before opening the map, the saved entertainment filters are written back for this
		/// category. Event and company IDs are limited to this category's subcategories, while
		/// activities save an empty ID list.
		/// </summary>
		public void ShowMap()
		{
			var intent = new Intent(Context, typeof (MapActivity));
			intent.SetFlags(ActivityFlags.ReorderToFront);
			int[] pointsType;
			var ids = new List<int>();
			using (var db = SqlConnection.GetDatabase())
			{
				// With no saved filter, a default Filter supplies the distance, areas and
				// categories.
				var filter = db.GetFilters() ?? new Filter();

				switch (_category.PointType)
				{
				case AthensGuide.Helpers.Constants.PointType.Event:
					pointsType = new[] {(int) AthensGuide.Helpers.Constants.PointType.EntertainmentEvent};
					ids = filter.EntertainmentEventCats.CommaSepStringToList().Intersect(_category.SubCategories).ToList();
					break;
				case AthensGuide.Helpers.Constants.PointType.Activity:
					pointsType = new[] { (int) AthensGuide.Helpers.Constants.PointType.EntertainmentActivity };
					break;
				default:
					pointsType = new[] { (int) AthensGuide.Helpers.Constants.PointType.EntertainmentCompany };
					ids = filter.EntertainmentCompanyCats.CommaSepStringToList().Intersect(_category.SubCategories).ToList();
					break;
				}

				db.SaveEntertainmentFiltersForCategory(_category, filter.EntertainmentDistance, filter.EntertainmentAreas.CommaSepStringToList(), ids);

			}
			intent.PutExtra(Data.Constants.ExtrasKeyItemsType, pointsType);
			// The category is passed as a one-element string array holding its JSON.
			intent.PutExtra("ent_category", new[] {JsonConvert.SerializeObject(_category)});
			StartActivity(intent);
		}
		/// <summary>
		/// Returns null when no filters are saved. For company categories, the returned copy keeps
		/// only IDs that are also subcategories here: for example, saved 1,2,5 and subcategories
		/// 2,5,7 leave 2,5. The narrowed result is not saved.
		/// </summary>
		public Filter GetUsedFilters()
		{
			using (var db = SqlConnection.GetDatabase())
			{
				var f = db.GetFilters();
				if (f == null)
					return null;
				if (_category.PointType == AthensGuide.Helpers.Constants.PointType.Company)
					f.EntertainmentCompanyCats = f.EntertainmentCompanyCats.CommaSepStringToList().Intersect(_category.SubCategories).ToList().ListToCommaSepString();
				return f;
			}
		}
		#endregion
	}
}
