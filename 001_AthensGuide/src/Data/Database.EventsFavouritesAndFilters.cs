using System;
using System.Collections.Generic;
using System.Linq;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using SQLite.Net;

namespace AthensGuide.Data
{
	public partial class Database : IDisposable
	{
		/// <summary>
		/// Get Entertainment companies that are included in a list
		/// </summary>
		/// <param name="languageCode">The language code of the texts</param>
		/// <param name="ids">List item.Ids</param>
		/// <returns></returns>
		public IEnumerable<Company> GetEntertainmentCompanies(string languageCode, List<int> ids)
		{
			// Null or empty ids give an empty list without touching the database.
			if (ids == null || !ids.Any())
				return new List<Company>();

			var companies = new List<Company>();
			// Only categories whose PointType is Company are used; if there are none the result is
			// empty even when ids are given.
			var entertainmentCategories =
				GetEntertainmentCategories(languageCode).Where(c => c.PointType == Constants.PointType.Company).ToList();

			lock (locker)
			{
				try
				{
					// One query per entertainment category, each limited to the given ids, the
					// language and that category's BaseCategoryId; a company in several of these
					// categories can come back more than once.
					for (int i = 0; i < entertainmentCategories.Count; i++)
					{
						GeneralCategory item = entertainmentCategories[i];
						string query = GetColumnValueInListQuery(typeof(Company).Name,
							HelperFunctions.GetPropertyName<Company>(c => c.CompanyId), ids);
						// The language is bound as a parameter to LIKE, so any % or _ in it acts
						// as a wildcard.
						query += string.Format(" AND {0} like ?", HelperFunctions.GetPropertyName<Company>(c => c.LanguageCode));
						query += string.Format(" AND {0} = {1}", HelperFunctions.GetPropertyName<Company>(c => c.BaseCategoryId),
							item.BaseCategoryId);
						companies.AddRange(_sqlConnection.Query<Company>(query, languageCode).ToList());
					}

					// Distinct removes only repeats that Company's own equality treats as equal;
					// without an override that is reference equality, and each query returns fresh
					// objects.
					return companies.Distinct();
				}
				catch (Exception)
				{
					return new List<Company>();
				}
			}
		}

		/// <summary>
		/// Has user specified any custom filters at all for any evvents?
		/// </summary>
		public bool AreEventFiltersSet()
		{
			lock (locker)
			{
				try
				{
					Filter filters = GetFilters();

					// Filters count as set only when a saved row exists and IsEventSet is above
					// zero.
					return filters != null && filters.IsEventSet > 0;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Filter events
		/// </summary>
		public IEnumerable<Event> GetEventsFiltered(string languageCode, String longitude, String latitude)
		{
			lock (locker)
			{
				try
				{
					Filter filter = GetFilters();
					// With no saved filter row, or IsEventSet at zero or below, all events in the
					// language are returned unfiltered.
					if (filter == null || filter.IsEventSet <= 0)
					{
						return _sqlConnection.Table<Event>().Where(ev => ev.LanguageCode == languageCode).ToList();
					}
					// An empty search text matches every title; otherwise the match ignores case
					// by lowering both sides.
					bool dontSearchTitle = string.IsNullOrEmpty(filter.EventSearchText);
					List<Event> events = _sqlConnection.Table<Event>().Where(
						ev => ev.LanguageCode == languageCode &&
						      (dontSearchTitle ||
						       (ev.Title.ToLower().Contains(filter.EventSearchText.ToLower())))
						  ).ToList();
					if (filter.EventDistance > 0 && !String.IsNullOrEmpty(longitude) &&
					    !String.IsNullOrEmpty(latitude))
					{
						// Only applied when a distance is set and both coordinates are non-empty;
						// otherwise every event that matched the text stays in, whatever its
						// location.
						events = events.Where(e => HelperFunctions.DistanceTo(latitude, longitude, e.Latitude, e.Longitude) * 1000 <= filter.EventDistance)
							.ToList();
					}
					List<int>
						eventAreas = HelperFunctions.CommaSepStringToList(filter.EventAreas);
					List<int>
						eventKinds = HelperFunctions.CommaSepStringToList(filter.EventKinds);
					// This Where is deferred, so the date parsing in it runs when the caller
					// enumerates, after the lock is released and outside the catch below.
					return events.Where(
						e =>
						{
							// Only DateFrom is compared, so an event that began before the
							// from-date is dropped even if it is still running on that date.
							var eventDateFrom = HelperFunctions.DateTimeFromString(e.DateFrom).GetValueOrDefault();
							// An event passes only if its area and its kind are both in the saved
							// lists, so an empty area or kind list drops every event once event
							// filters are set.
							return eventAreas.Contains(e.MainAreaId)
							       && eventKinds.Contains(e.SubCategoryId)
							       &&
							       (String.IsNullOrEmpty(filter.EventFromDate) || eventDateFrom.Date >= HelperFunctions.DateTimeFromString(filter.EventFromDate).GetValueOrDefault().Date)
							       &&
							       (String.IsNullOrEmpty(filter.EventToDate) || eventDateFrom.Date <= HelperFunctions.DateTimeFromString(filter.EventToDate).GetValueOrDefault().Date);
						});
				}
				catch (Exception)
				{
					return new List<Event>();
				}
			}
		}

		public IEnumerable<Event> GetEvents(string languageCode)
		{
			lock (locker)
			{
				try
				{
					return _sqlConnection.Table<Event>().Where(ev => ev.LanguageCode == languageCode).ToList();
				}
				catch (Exception)
				{
					return new List<Event>();
				}
			}
		}

		/// <summary>
		/// Get Events that are included in a list
		/// </summary>
		/// <param name="languageCode">The language code of the texts</param>
		/// <param name="ids">List item.Ids</param>
		/// <returns></returns>
		public IEnumerable<Event> GetEvents(string languageCode, List<int> ids)
		{
			if (ids == null || !ids.Any())
				return new List<Event>();

			// The id list goes into the query text, while the language is passed as a parameter.
			string query = GetColumnValueInListQuery(typeof(Event).Name,
				HelperFunctions.GetPropertyName<Event>(e => e.EventId), ids);
			query += string.Format(" AND {0} like ?", HelperFunctions.GetPropertyName<Event>(e => e.LanguageCode));
			lock (locker)
			{
				try
				{
					return _sqlConnection.Query<Event>(query, languageCode).ToList();
				}
				catch (Exception)
				{
					return new List<Event>();
				}
			}
		}

		/// <summary>
		/// Get specified events
		/// </summary>
		/// <param name="eventIds"></param>
		/// <returns></returns>
		public IEnumerable<Event> GetEvents(List<int> eventIds)
		{
			if (eventIds == null || !eventIds.Any())
				return new List<Event>();

			string query = GetColumnValueInListQuery(typeof(Event).Name,
				HelperFunctions.GetPropertyName<Event>(e => e.EventId), eventIds);
			lock (locker)
			{
				try
				{
					// Unlike the overload above, this query is not limited by language, so one id
					// can return a row per language.
					return _sqlConnection.Query<Event>(query).ToList();
				}
				catch (Exception)
				{
					return new List<Event>();
				}
			}
		}

		/// <summary>
		/// Retrieves nearby events
		/// </summary>
		/// <param name="latitude">Current Latitude</param>
		/// <param name="longitude">Current Longitude</param>
		/// <param name="distanceMeters">The distance to be used to retrieve near points of interest</param>
		/// <returns></returns>
		public IEnumerable<Event> GetNearbyEvents(string languageCode, string longitude, string latitude, int distanceMeters)
		{
			// Without both coordinates nothing is treated as nearby and the list is empty.
			if (String.IsNullOrWhiteSpace(longitude) || String.IsNullOrWhiteSpace(latitude))
				return new List<Event>();
			// DistanceTo gives kilometres, so it is scaled by 1000 to compare with meters; for
			// example 0.8 km becomes 800 and passes a 1000 m limit.
			IEnumerable<Event> nearbyEvents = GetEvents(languageCode).Where(ev => HelperFunctions.DistanceTo(latitude, longitude,
				ev.Latitude, ev.Longitude) * 1000 // 1000 meters / km
			                                                                      <
			                                                                      distanceMeters);
			// The distance test is deferred and runs each time the result is enumerated.
			return nearbyEvents;
		}

		/// <summary>
		/// Retrieves a single event
		/// </summary>
		/// <param name="eventId"></param>
		/// <param name="languageCode"></param>
		/// <returns></returns>
		public Event GetEvent(int eventId, string languageCode)
		{
			lock (locker)
			{
				try
				{
					return
						_sqlConnection.Table<Event>()
							.Where(ev => ev.LanguageCode == languageCode && ev.EventId == eventId)
							.FirstOrDefault();
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		#region ..:: Favourites ::..

		/// <summary>
		/// Retrieves the current user associated favourites
		/// </summary>
		/// <returns></returns>
		public IEnumerable<Favourite> GetUsertFavourites(string userId = null)
		{
			// A null user is stored as an empty string for the comparison; favourites with a null
			// UserId are returned for every user.
			userId = userId ?? String.Empty;
			lock (locker)
			{
				try
				{
					return _sqlConnection.Table<Favourite>().Where(fv => fv.UserId == userId || fv.UserId == null).ToList();
				}
				catch (Exception)
				{
					return new List<Favourite>();
				}
			}
		}

		/// <summary>
		/// Inserts or Updates Favourites
		/// </summary>
		/// <param name="favourites">Favourite items</param>
		/// <returns></returns>
		public bool UpsertFavourites(IEnumerable<Favourite> favourites)
		{
			return UpsertList(favourites);
		}

		/// <summary>
		/// Inserts a Favourite object
		/// </summary>
		/// <param name="pointType">PointType</param>
		/// <param name="pointId">Point.Id</param>
		/// <returns></returns>
		public Favourite AddToFavorites(Constants.PointType pointType, int pointId)
		{
			lock (locker)
			{
				// New favourites get a fresh Guid as Id and no user; nothing here stops the same
				// point being added twice.
				var fv = new Favourite()
				{
					Id = Guid.NewGuid().ToString(),
					UserId = null,
					ObjectId = pointId,
					ObjectType = (int)pointType
				};
				try
				{
					// Insert returns the number of rows written, so zero means nothing was stored
					// and null is returned.
					if (_sqlConnection.Insert(fv) > 0)
						return fv;
					return null;
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Deletes Favourite object
		/// </summary>
		/// <param name="pointType">PointType</param>
		/// <param name="pointId">Point.Id</param>
		/// <returns></returns>
		public bool RemoveFavorite(Constants.PointType pointType, int pointId)
		{
			lock (locker)
			{
				try
				{
					// Only the first match is deleted, so a point added twice stays a favourite
					// after one removal.
					Favourite fv = _sqlConnection.Table<Favourite>()
						.Where(f => f.ObjectId == pointId && f.ObjectType == (int)pointType)
						.FirstOrDefault();
					if (fv == null)
						return false;
					return _sqlConnection.Delete(fv) > 0;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		#endregion ..:: Favourites ::..

		#region ..:: Filters ::..

		/// <summary>
		/// Retrieves the current user specified filters, regardless of action
		/// </summary>
		/// <returns>Filter</returns>
		public Filter GetFilters()
		{
			lock (locker)
			{
				try
				{
					// Only the first row is read, so all filter settings live in a single Filter
					// row.
					return
						_sqlConnection.Table<Filter>().Select(f => f).FirstOrDefault();
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Retrieves the current user specified map type filters
		/// </summary>
		/// <returns>MapTypeFilter</returns>
		public MapTypeFilters GetMapTypeFilters()
		{
			lock (locker)
			{
				try
				{
					return
						_sqlConnection.Table<MapTypeFilters>().Select(f => f).FirstOrDefault();
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Save the current common filters
		/// </summary>
		/// <param name="distance">Distance in Meters</param>
		/// <returns>true, if save succeeded</returns>
		public bool SaveCommonFilters(int distance, List<int> areas)
		{
			// Reusing the stored row keeps the settings of the other sections; a new Filter is
			// made only when none is saved yet.
			Filter item = GetFilters() ?? new Filter();
			// Only the shared distance and areas change here, and no Is...Set flag is raised.
			item.Distance = distance;
			item.Areas = HelperFunctions.ListToCommaSepString(areas);
			return UpsertFilter(item);
		}

		/// <summary>
		/// Save the current filtered hotel options
		/// </summary>
		/// <param name="searchText">Text to search in the hotel title</param>
		/// <param name="distance">Distance in Meters</param>
		/// <param name="areas">Areas</param>
		/// <param name="categories">Categories</param>
		/// <param name="rating">Rating</param>
		/// <param name="minPrice">Minimum Price</param>
		/// <param name="maxPrice">Maximum Price</param>
		/// <param name="amea">Amea</param>
		/// <param name="petFriendly">Pet Friendly</param>
		/// <param name="confRoom">Conference Room</param>
		/// <param name="wifi">Wifi</param>
		/// <returns>true, if save succeeded</returns>
		public bool SaveHotelFilters(string searchText, int distance, List<int> areas, List<int> categories, int rating, float minPrice, float maxPrice, bool amea, bool petFriendly, bool confRoom, bool wifi)
		{
			Filter item = GetFilters() ?? new Filter();
			// Raising the flag marks hotel filters as in use; booleans are stored as 1 or 0.
			item.IsHotelSet = 1;
			item.HotelSearchText = searchText;
			item.HotelDistance = distance;
			item.HotelAreas = HelperFunctions.ListToCommaSepString(areas);
			item.HotelCategories = HelperFunctions.ListToCommaSepString(categories);
			item.HotelRating = rating;
			item.HotelMinPrice = minPrice;
			item.HotelMaxPrice = maxPrice;
			item.HotelAmea = amea ? 1 : 0;
			item.HotelPetFriendly = petFriendly ? 1 : 0;
			item.HotelConferenceRoom = confRoom ? 1 : 0;
			item.HotelWifi = wifi ? 1 : 0;

			return UpsertFilter(item);
		}

		/// <summary>
		/// Save the current filtered seedo options
		/// </summary>
		/// <param name="distance">Distance in Meters</param>
		/// <param name="areas">Areas</param>
		/// <param name="categories">Categories</param>
		/// <returns>true, if save succeeded</returns>
		public bool SaveSeeDoFilters(int distance, List<int> areas, List<int> categories)
		{
			Filter item = GetFilters() ?? new Filter();
			item.IsSeeDoSet = 1;
			item.SeeDoDistance = distance;
			item.SeeDoAreas = HelperFunctions.ListToCommaSepString(areas);
			item.SeeDoCategories = HelperFunctions.ListToCommaSepString(categories);
			return UpsertFilter(item);
		}

		/// <summary>
		/// Save the current filtered seedo options
		/// </summary>
		/// <param name="activityCategories">Activity Categories</param>
		/// <returns>true, if save succeeded</returns>
		public bool SaveSeeDoActivityCategories(List<int> activityCategories)
		{
			Filter item = GetFilters() ?? new Filter();
			// Saving activity categories also marks the See/Do filters as set, but leaves the
			// See/Do distance and areas as they were.
			item.IsSeeDoSet = 1;
			item.SeeDoActivityCategories = HelperFunctions.ListToCommaSepString(activityCategories);
			return UpsertFilter(item);
		}

		/// <summary>
		/// Save the current filtered event options
		/// </summary>
		/// <param name="searchText">Text to search for</param>
		/// <param name="distance">Distance</param>
		/// <param name="areas">Areas</param>
		/// <param name="kinds">Kinds</param>
		/// <param name="fromDate">Date From</param>
		/// <param name="toDate">Date To</param>
		/// <returns>true, if save succeeded</returns>
		public bool SaveEventFilters(string searchText, int distance, List<int> areas, List<int> kinds, DateTime? fromDate, DateTime? toDate)
		{
			Filter item = GetFilters() ?? new Filter();
			// IsEventSet stays 1 from here on, so GetEventsFiltered applies these filters on every
			// later call.
			item.IsEventSet = 1;
			item.EventSearchText = searchText;
			item.EventDistance = distance;
			item.EventAreas = HelperFunctions.ListToCommaSepString(areas);
			item.EventKinds = HelperFunctions.ListToCommaSepString(kinds);
			// A missing date is stored as an empty string, which GetEventsFiltered reads as no
			// bound on that side.
			item.EventFromDate = fromDate.HasValue ? HelperFunctions.DateTimeToString(fromDate.Value) : String.Empty;
			item.EventToDate = toDate.HasValue ? HelperFunctions.DateTimeToString(toDate.Value) : String.Empty;
			return UpsertFilter(item);
		}

		/// <summary>
		/// Save the current map filters
		/// </summary>
		/// <param name="showHotels">Show Hotels</param>
		/// <param name="showSeeDo">Show SeeDos</param>
		/// <param name="showEvents">Show Events</param>
		/// <param name="showFoodFun">Show Food&Fun</param>
		/// <param name="showShopping">Show Shopping</param>
		/// <param name="showActivities">Show Activities</param>
		/// <param name="showUseful">Show Useful Info</param>
		/// <returns></returns>
		public bool SaveMapTypeFilters(int showHotels, int showSeeDo, int showEvents, int showFoodFun,
			int showShopping, int showActivities, int showUseful)
		{
			// The map settings keep their own single row, separate from Filter.
			MapTypeFilters item = GetMapTypeFilters() ?? new MapTypeFilters();
			item.ShowEvents = showEvents;
			item.ShowHotels = showHotels;
			item.ShowSeeDo = showSeeDo;
			item.ShowFoodFun = showFoodFun;
			item.ShowShopping = showShopping;
			item.ShowActivites = showActivities;
			item.ShowUseFul = showUseful;
			return UpsertMapTypeFilters(item);
		}

		/// <summary>
		/// Save the current filtered shopping options
		/// </summary>
		/// <param name="distance">Distance in Meters</param>
		/// <param name="areas">Areas</param>
		/// <param name="subCategories">SubCategory Ids</param>
		/// <returns></returns>
		public bool SaveShoppingFilters(int distance, List<int> areas, List<int> subCategories)
		{
			Filter item = GetFilters() ?? new Filter();
			item.IsShoppingSet = 1;
			item.ShoppingAreas = HelperFunctions.ListToCommaSepString(areas);
			item.ShoppingDistance = distance;
			item.ShoppingSubCategories = HelperFunctions.ListToCommaSepString(subCategories);
			return UpsertFilter(item);
		}

		#endregion ..:: Filters ::..
	}
}
