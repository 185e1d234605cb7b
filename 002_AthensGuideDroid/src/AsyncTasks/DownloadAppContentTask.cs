/*
 * Downloads the guide's content for one language and writes it into the local database as an
 * Android AsyncTask. OnPreExecute runs on the UI thread: it refuses to start when another download
 * is flagged in DataManager or the device is offline, and otherwise sets up a progress
 * notification. DoInBackground asks the server which categories changed since the last stored sync
 * date, then fetches areas, activities, attractions with companies, events and hotels. It upserts
 * each fetched batch, applies the server's deletions and records the new sync date. OnPostExecute
 * or OnCancelled then finishes the notification, clears the shared downloading flag and advances
 * the notification id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Support.V4.App;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Data;
using AthensGuide.Helpers;
using AthensGuide.Services;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.AsyncTasks
{
	/// <summary>
	/// Every phase reports its progress as an absolute percentage on one notification, so the
	/// percentages passed to ShowProgress and the Upsert methods must keep rising in the order the
	/// phases run.
	/// </summary>
	public class DownloadAppContentTask : AsyncTask
	{
		/// <summary>
		/// Supplies strings, system services and the files directory, and is checked before the
		/// callback runs, because the task can outlive the activity.
		/// </summary>
		private readonly Android.App.Activity _context;
		private readonly Action _callback;
		private readonly int _languageId;
		private readonly string _languageCode;

		/// <summary>
		/// Read from the database at the start of DoInBackground and sent unchanged as the
		/// since-date of every list request.
		/// </summary>
		private string _lastSyncDate;
		private NotificationManager _notificationManager;
		private NotificationCompat.Builder _builder;

		/// <summary>
		/// Set only once OnPreExecute passes all of its checks; DoInBackground and OnPostExecute do
		/// nothing while it is false, so a refused run leaves the shared DataManager flags
		/// untouched.
		/// </summary>
		private bool _shouldStartDownload;

		public DownloadAppContentTask(Android.App.Activity context, int languageId, string languageCode, Action callback)
		{
			_context = context;
			_callback = callback;
			_languageId = languageId;
			_languageCode = languageCode;
		}

		protected override void OnPreExecute()
		{
			// Reset first, so that every early return below leaves the task in its do-nothing
			// state.
			_shouldStartDownload = false;

			if (DataManager.Instance.IsDownloadingContent)
			{
				Toast.MakeText(_context, _context.GetString(Resource.String.another_download_process), ToastLength.Short).Show();
				return;
			}

			// Helpers.IsOnline is given the no-internet message, so any notice to the user comes
			// from that helper and not from this method.
			if (!Helpers.IsOnline(_context, _context.GetString(Resource.String.no_internet_message)))
			{
				return;
			}

			Toast.MakeText(_context, _context.GetString(Resource.String.download_app_content), ToastLength.Short).Show();

			// Set on the UI thread before any background work, so a second task created meanwhile
			// sees the flag and refuses to start.
			DataManager.Instance.IsDownloadingContent = true;
			_shouldStartDownload = true;

			try
			{
				_notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);
				_builder = new NotificationCompat.Builder(_context);
			}
			catch (Exception)
			{
				// The download still goes ahead without a notification: ShowProgress and the
				// finishing code check both fields for null and then skip their notification work.
				return;
			}

			_builder.SetContentTitle(_context.GetString(Resource.String.app_name));
			_builder.SetContentText("Downloading application content");
			_builder.SetSmallIcon(Android.Resource.Drawable.StatSysDownload);
		}

		protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
		{
			if (!_shouldStartDownload)
			{
				return false;
			}

			using (Database database = SqlConnection.GetDatabase())
			{
				// A separate short-lived connection is opened for each step, and the same pattern
				// is used throughout.
				_lastSyncDate = database.GetAppDataLastUpdate(_languageCode);
			}

			// used for checking whether or not we have to download data for the 4 categories
			DateTime? lastSyncDateTime = HelperFunctions.DateTimeFromString(_lastSyncDate);

			// Cancellation is polled between network calls and database writes, and each poll
			// returns false; a cancelled AsyncTask reports through OnCancelled, not OnPostExecute.
			if (IsCancelled)
			{
				return false;
			}

			UpdatedContentResponse updatedContentResponse = RestWebServices.CheckForUpdatedContent(_languageId);

			if (updatedContentResponse.ResponseState != ResponseBase.OK)
			{
				return false;
			}

			// Only the first entry is read, so an OK response is expected to hold at least one
			// item with the per-category modification dates.
			UpdatedContentClass updatedContent = updatedContentResponse.ResponseData.List[0];

			if (IsCancelled)
			{
				return false;
			}

			ShowProgress(2);

			ResponseBase activitiesResponse = null;
			ResponseBase attractionsResponse = null;
			ResponseBase companiesResponse = null;
			ResponseBase eventsResponse = null;
			ResponseBase hotelsResponse = null;

			List<int> topAttractions = null;
			
			// get the areas
			AreaListResponse areaResponse = RestWebServices.GetAreaList(_languageId);

			// NO_CONTENT means there are no areas to store and is not treated as an error; any
			// other state that is not OK ends the run.
			if ((areaResponse.ResponseState != ResponseBase.OK) && (areaResponse.ResponseState != ResponseBase.NO_CONTENT))
			{
				return false;
			}

			if (areaResponse.ResponseState == ResponseBase.OK)
			{
				UpsertAreas(areaResponse.ResponseData.List);
			}

			ShowProgress(5);

			if (IsCancelled)
			{
				return false;
			}

			// The same test guards each category: fetch when nothing has been synced yet, or when
			// the server date is later than the last sync. For example, last sync 1 March and
			// activities modified 5 March means a fetch. A null server date compared with a
			// non-null sync date gives false, so that category is skipped.
			DateTime? activityDate = HelperFunctions.DateTimeFromString(updatedContent.ActivitiesLastModification);

			if (((lastSyncDateTime != null) && (activityDate > lastSyncDateTime)) || lastSyncDateTime == null)
			{
				activitiesResponse = RestWebServices.GetActivitiesList(_languageId, _lastSyncDate);

				// An activities request without content only skips activities, while a failed
				// request ends the whole run with false.
				if (activitiesResponse.ResponseState != ResponseBase.OK)
				{
					if (activitiesResponse.ResponseState != ResponseBase.NO_CONTENT)
					{
						return false;
					}

					activitiesResponse = null;
				}
			}

			if (IsCancelled)
			{
				return false;
			}

			ShowProgress(12);

			DateTime? poiDate = HelperFunctions.DateTimeFromString(updatedContent.PoisLastModification);

			// Attractions and companies share the point-of-interest date, so a change there
			// fetches both lists.
			if (((lastSyncDateTime != null) && (poiDate > lastSyncDateTime)) || lastSyncDateTime == null)
			{
				attractionsResponse = RestWebServices.GetAttractions(_languageId, _lastSyncDate);

				if ((attractionsResponse.ResponseState != ResponseBase.OK) && (attractionsResponse.ResponseState != ResponseBase.NO_CONTENT))
				{
					return false;
				}

				if (attractionsResponse.ResponseState == ResponseBase.NO_CONTENT)
				{
					attractionsResponse = null;
				}

				// The fetched responses are only held here; all database writes happen later,
				// after every list has been downloaded.
				ShowProgress(15);

				// update the top attractions
				topAttractions = Constants.TopAttractions;

				companiesResponse = RestWebServices.GetCompanies(_languageId, _lastSyncDate);

				if ((companiesResponse.ResponseState != ResponseBase.OK) && (companiesResponse.ResponseState != ResponseBase.NO_CONTENT))
				{
					return false;
				}

				if (companiesResponse.ResponseState == ResponseBase.NO_CONTENT)
				{
					companiesResponse = null;
				}
			}

			if (IsCancelled)
			{
				return false;
			}

			ShowProgress(20);

			DateTime? eventsDate = HelperFunctions.DateTimeFromString(updatedContent.EventsLastModification);

			if (((lastSyncDateTime != null) && (eventsDate > lastSyncDateTime)) || lastSyncDateTime == null)
			{
				eventsResponse = RestWebServices.GetEvents(_languageId, _lastSyncDate);

				if ((eventsResponse.ResponseState != ResponseBase.OK) && (eventsResponse.ResponseState != ResponseBase.NO_CONTENT))
				{
					return false;
				}

				if (eventsResponse.ResponseState == ResponseBase.NO_CONTENT)
				{
					eventsResponse = null;
				}
			}

			if (IsCancelled)
			{
				return false;
			}

			ShowProgress(25);

			DateTime? hotelDate = HelperFunctions.DateTimeFromString(updatedContent.HotelsLastModification);

			if (((lastSyncDateTime != null) && (hotelDate > lastSyncDateTime)) || lastSyncDateTime == null)
			{
				hotelsResponse = RestWebServices.GetHotel(_languageId, _lastSyncDate);

				if ((hotelsResponse.ResponseState != ResponseBase.OK) && (hotelsResponse.ResponseState != ResponseBase.NO_CONTENT))
				{
					return false;
				}

				if (hotelsResponse.ResponseState == ResponseBase.NO_CONTENT)
				{
					hotelsResponse = null;
				}
			}

			if (IsCancelled)
			{
				return false;
			}

			ShowProgress(30);

			List<Area> areas;

			// Read after UpsertAreas, so the areas saved in this run are included in the list
			// handed to every item converter below.
			using (Database database = SqlConnection.GetDatabase())
			{
				areas = database.GetAreas(_languageCode).ToList();
			}

			if (activitiesResponse != null)
			{
				// The two numbers are the starting percentage and the share of the bar for this
				// phase: 30 plus 7 ends near 37, which is the next ShowProgress value.
				UpsertActivites(((ActivitiesListResponse)activitiesResponse).ResponseData.List, areas, 30, 7);
			}

			if (IsCancelled)
			{
				return false;
			}

			ShowProgress(37);

			if (attractionsResponse != null)
			{
				// Top attractions are written after the attraction rows, and only when the
				// attraction upsert was reached.
				UpsertAttractions(((AttractionListResponse)attractionsResponse).ResponseData.List, areas, 37, 17);

				// update the top attractions
				using (Database database = SqlConnection.GetDatabase())
				{
					database.UpdateTopAttractions(_languageCode, topAttractions);
				}
			}

			if (IsCancelled)
			{
				return false;
			}

			ShowProgress(47);

			if (companiesResponse != null)
			{
				UpsertCompanies(((CompanyListResponse)companiesResponse).ResponseData.List, areas, 47, 17);
			}

			if (IsCancelled)
			{
				return false;
			}

			ShowProgress(64);

			if (eventsResponse != null)
			{
				UpsertEvents(((EventsListResponse)eventsResponse).ResponseData.List, areas, 64, 16);
			}

			if (IsCancelled)
			{
				return false;
			}

			ShowProgress(80);

			if (hotelsResponse != null)
			{
				List<Hotel> dataHotels = UpsertHotels(((HotelsListResponse) hotelsResponse).ResponseData.List, areas, 80, 19);

				// Star back-filling is skipped when the task is downloading Greek content.
				if (_languageId != (int)Constants.LanguageIds.Greek)
				{
					CheckHotelStars(dataHotels);
				}
			}

			if (IsCancelled)
			{
				return false;
			}

			ShowProgress(99);

			// get the deleted list
			DeletedListResponse deletedResponse = RestWebServices.GetDeleted(_lastSyncDate);

			if ((deletedResponse.ResponseState != ResponseBase.OK) && (deletedResponse.ResponseState != ResponseBase.NO_CONTENT))
			{
				return false;
			}

			if (deletedResponse.ResponseState == ResponseBase.OK)
			{
				DeleteEntities(deletedResponse.ResponseData);
			}

			// The sync date is stored only after every phase has succeeded. It is the server's
			// CurrentDate, so the next run compares the server's modification dates against the
			// server's own clock.
			using (Database database = SqlConnection.GetDatabase())
			{
				database.SetLanguageDownloaded(_languageId);
				database.UpsertAppDataLastUpdate(_languageCode, updatedContent.CurrentDate);
			}

			// These shared flags tell the rest of the app that content is now current.
			DataManager.Instance.IsAppContentChecked = true;
			DataManager.Instance.IsNeedAppContentUpdate = false;

			return true;
		}

		protected override void OnPostExecute(Java.Lang.Object result)
		{
			// A run that never started owns neither the notification nor the downloading flag, so
			// it must not reset them.
			if (!_shouldStartDownload)
			{
				return;
			}

			if ((_notificationManager != null) && (_builder != null))
			{
				// The result is the boxed bool returned by DoInBackground and is converted back
				// with the cast.
				string resultText = (bool) result ? "Download complete" : "Download Failed";

				_builder.SetContentText(resultText)
						.SetProgress(0, 0, false)
						.SetSmallIcon(Android.Resource.Drawable.StatSysDownloadDone);

				// Reuses the current NotificationId, so the finished state replaces the progress
				// notification instead of adding a new one.
				_notificationManager.Notify(DataManager.Instance.NotificationId, _builder.Build());

				_notificationManager.Dispose();
				_builder.Dispose();
			}

			// Forces a full collection after the large download and conversion work.
			GC.Collect(GC.MaxGeneration);

			string toastMessage = (bool) result
				? _context.GetString(Resource.String.download_content_completed)
				: _context.GetString(Resource.String.download_content_failed);

			Toast.MakeText(_context, toastMessage, ToastLength.Short).Show();

			// The callback could touch UI that no longer exists, so it runs only while the
			// activity is still alive.
			if ((_callback != null) && !_context.IsDestroyed && !_context.IsFinishing)
			{
				_callback();
			}

			DataManager.Instance.IsDownloadingContent = false;
			// Incremented only after the final notify, so the next task creates a new notification
			// and does not overwrite this one.
			DataManager.Instance.NotificationId++;
		}

		protected override void OnCancelled()
		{
			// AsyncTask calls this in place of OnPostExecute after a cancel. No toast or callback
			// is shown here; the notification and the shared flags are still finished off the same
			// way.
			base.OnCancelled();

			if ((_notificationManager != null) && (_builder != null))
			{
				_builder.SetContentText("Download Canceled")
						.SetProgress(0, 0, false)
						.SetSmallIcon(Android.Resource.Drawable.StatSysDownloadDone);

				_notificationManager.Notify(DataManager.Instance.NotificationId, _builder.Build());

				_notificationManager.Dispose();
				_builder.Dispose();
			}

			DataManager.Instance.IsDownloadingContent = false;
			DataManager.Instance.NotificationId++;
		}

		/// <summary>
		/// Takes an absolute percentage out of 100 and re-posts the same notification id each time,
		/// so the bar moves in place.
		/// </summary>
		private void ShowProgress(int percentage)
		{
			if ((_notificationManager == null) || (_builder == null))
			{
				return;
			}

			_builder.SetProgress(100, percentage, false);
			_notificationManager.Notify(DataManager.Instance.NotificationId, _builder.Build());
		}

		/// <summary>
		/// Each server area becomes its main Area followed by its sub-areas, which are given the
		/// main area's AreaId, and all of them are written in one upsert.
		/// </summary>
		private void UpsertAreas(List<AreaResponse> areas)
		{
			List<Area> areasList = new List<Area>();

			foreach (AreaResponse areaResponse in areas)
			{
				Area mainArea = areaResponse.GetMainArea(_languageCode);
				areasList.Add(mainArea);
				areasList.AddRange(areaResponse.GetSubAreas(_languageCode, mainArea.AreaId));
			}

			using (Database database = SqlConnection.GetDatabase())
			{
				database.UpsertAreas(areasList);
			}
		}

		/// <summary>
		/// Category 9 is handled apart: its child categories are stored as food-and-fun categories,
		/// and it is skipped entirely when it has no children; every other category contributes
		/// subcategories.
		/// </summary>
		private void UpsertSubCategories(List<CategoryResponse> categories)
		{
			List<SubCategory> subCategories = new List<SubCategory>();
			List<CategoryFoodFun> foodFunCategories = new List<CategoryFoodFun>();

			foreach (CategoryResponse category in categories)
			{
				if (category.CategoryId != 9)
				{
					subCategories.AddRange(category.GetSubCategories(_languageCode));
					continue;
				}

				if (category.ChildCategories == null)
				{
					continue;
				}

				foreach (CategoryResponse catResponse in category.ChildCategories.List)
				{
					foodFunCategories.AddRange(catResponse.GetFoodFunCategories(_languageCode, 0, 0));
				}
			}

			using (Database database = SqlConnection.GetDatabase())
			{
				database.UpsertSubCategories(subCategories);
				database.UpsertFoodFunCategories(foodFunCategories);
			}
		}

		/// <summary>
		/// Progress grows by totalProgress divided by the item count for each item and is truncated
		/// when shown. For example, 14 activities from 30 over 7 add 0.5 each, showing 30, 31, 31,
		/// 32 and so on up to 37.
		/// </summary>
		private void UpsertActivites(List<ActivityResponse> activities, List<Area> areas, int startProgress, int totalProgress)
		{
			float progress = startProgress;
			float addedProgress = totalProgress / (float)activities.Count;

			using (Database database = SqlConnection.GetDatabase())
			{
				// Existing addresses and photos for this point type are loaded once up front, so
				// each item is matched in memory by ObjectId.
				List<Address> addresses = database.GetAddresses(_languageCode, Constants.PointType.Activity).ToList();
				List<Photo> photos = database.GetPhotos(Constants.PointType.Activity).ToList();

				List<Business.Models.Activity> dataActivities = new List<Business.Models.Activity>();
				List<Address> dataAddresses = new List<Address>();
				List<Photo> dataPhotos = new List<Photo>();

				string imagePath = _context.FilesDir.AbsolutePath;

				foreach (ActivityResponse activity in activities)
				{
					int addressId = 0;
					int photoId = 0;

					if (activity.AddressInfo != null)
					{
						Address dataAddress = activity.AddressInfo.GetDataAddress(_languageCode, activity.Id, Constants.PointType.Activity);
						Address existAddress = addresses.FirstOrDefault(ad => ad.ObjectId == activity.Id);

						// A known address keeps its stored Id and is queued for the batch upsert.
						// A new one is inserted at once, and its Id, or 0 while still null,
						// becomes the activity's addressId.
						if (existAddress != null)
						{
							dataAddress.Id = existAddress.Id;
							dataAddresses.Add(dataAddress);
						}
						else
						{
							database.InsertAddress(dataAddress);
						}

						addressId = dataAddress.Id ?? 0;
					}

					Photo existPhoto = photos.FirstOrDefault(p => p.ObjectId == activity.Id);
					// The helper gets the existing photo, which may be null, along with the
					// database and the files directory, and returns null when there is no photo to
					// link; photoId then stays 0.
					Photo dataPhoto = Helpers.DownloadImageInfoPhoto(activity.ImageInfo, existPhoto, activity.Id, Constants.PointType.Activity, imagePath, database);

					if (dataPhoto != null)
					{
						dataPhotos.Add(dataPhoto);
						photoId = dataPhoto.Id;
					}

					dataActivities.Add(activity.GetActivity(_languageCode, addressId, photoId, areas));

					progress += addedProgress;
					ShowProgress((int)progress);

					if (IsCancelled)
					{
						// Returning here skips the batch writes below, so none of this run's
						// activities, photos or queued addresses are saved; addresses already
						// inserted in the loop stay.
						return;
					}
				}

				// Photos and addresses are written before the rows that hold their ids.
				database.UpsertPhotos(dataPhotos);
				database.UpsertAddresses(dataAddresses);
				database.UpsertActivities(dataActivities);
			}
		}

		private void UpsertAttractions(List<AttractionResponse> attractions, List<Area> areas, int startProgress, int totalProgress)
		{
			float progress = startProgress;
			float addedProgress = totalProgress/(float) attractions.Count;

			using (Database database = SqlConnection.GetDatabase())
			{
				List<Address> addresses = database.GetAddresses(_languageCode, Constants.PointType.Poi).ToList();
				List<Photo> photos = database.GetPhotos(Constants.PointType.Poi).ToList();

				List<Attraction> dataAttractions = new List<Attraction>();
				List<Address> dataAddresses = new List<Address>();
				List<Photo> dataPhotos = new List<Photo>();

				string imagePath = _context.FilesDir.AbsolutePath;

				foreach (AttractionResponse attr in attractions)
				{
					int addressId = 0;
					int photoId = 0;

					if (attr.AddressInfo != null)
					{
						Address dataAddress = attr.AddressInfo.GetDataAddress(_languageCode, attr.Id, Constants.PointType.Poi);
						Address existAddress = addresses.FirstOrDefault(ad => ad.ObjectId == attr.Id);

						if (existAddress != null)
						{
							dataAddress.Id = existAddress.Id;
							dataAddresses.Add(dataAddress);
						}
						else
						{
							database.InsertAddress(dataAddress);
						}

						addressId = dataAddress.Id ?? 0;
					}

					Photo existPhoto = photos.FirstOrDefault(p => p.ObjectId == attr.Id);
					Photo dataPhoto = Helpers.DownloadImageInfoPhoto(attr.ImageInfo, existPhoto, attr.Id, Constants.PointType.Poi, imagePath, database);

					if (dataPhoto != null)
					{
						dataPhotos.Add(dataPhoto);
						photoId = dataPhoto.Id;
					}

					dataAttractions.Add(attr.GetDataObject(_languageCode, addressId, photoId, areas));

					progress += addedProgress;
					ShowProgress((int)progress);

					if (IsCancelled)
					{
						return;
					}
				}

				// upsert the rows in the database
				database.UpsertPhotos(dataPhotos);
				database.UpsertAddresses(dataAddresses);
				database.UpsertAttractions(dataAttractions);
			}
		}

		private void UpsertCompanies(List<CompanyResponse> companies, List<Area> areas, int startProgress, int totalProgress)
		{
			float progress = startProgress;
			float addedProgress = totalProgress/(float) companies.Count;

			using (Database database = SqlConnection.GetDatabase())
			{
				List<Address> addresses = database.GetAddresses(_languageCode, Constants.PointType.Company).ToList();
				List<Photo> photos = database.GetPhotos(Constants.PointType.Company).ToList();
				// Used to turn a company's server subcategory into its category, subcategory and
				// owning base category.
				List<CategoryFoodFun> foodfunCategories = database.GetAllFoodFunCategories(_languageCode).ToList();

				// The four groups of base categories whose companies get a photo; companies in
				// other categories keep photoId 0.
				List<int> foodCategories = Enum.GetValues(typeof(Constants.FoodFunBaseCategoryIds)).Cast<int>().ToList();
				List<int> shopCategories = Enum.GetValues(typeof(Constants.ShoppingBaseCategoryIds)).Cast<int>().ToList();
				List<int> usefulCategories =
					Constants.UsefulInfoCategories.Where(gc => gc.PointType == Constants.PointType.Company).Select(gc => gc.BaseCategoryId).ToList();
				List<int> entertainmentCategories =
					Constants.EntertainmentCategories.Where(gc => gc.PointType == Constants.PointType.Company).Select(gc => gc.BaseCategoryId).ToList();

				List<Address> dataAddresses = new List<Address>();
				List<Company> dataCompanies = new List<Company>();
				List<Photo> dataPhotos = new List<Photo>();

				string imagePath = _context.FilesDir.AbsolutePath;

				foreach (CompanyResponse comp in companies)
				{
					int addressId = 0;
					int photoId = 0;

					if (comp.AddressInfo != null)
					{
						Address dataAddress = comp.AddressInfo.GetDataAddress(_languageCode, comp.Id, Constants.PointType.Company);
						Address existAddress = addresses.FirstOrDefault(a => a.ObjectId == comp.Id);

						if (existAddress != null)
						{
							dataAddress.Id = existAddress.Id;
							dataAddresses.Add(dataAddress);
						}
						else
						{
							database.InsertAddress(dataAddress);
						}

						addressId = dataAddress.Id ?? 0;
					}

					int categoryId = 0;
					int subCategoryId = 0;
					int ownerBaseCategory = 0;

					if (comp.CategoryInfo != null)
					{
						CategoryFoodFun foodFun = foodfunCategories.FirstOrDefault(c => c.CategoryId == comp.CategoryInfo.SubcategoryId);

						if (foodFun != null)
						{
							categoryId = comp.CategoryInfo.SubcategoryId;
							// A food-and-fun category with no positive parent subcategory or base
							// category stands in for itself. For example, SubCategoryId 0 and
							// CategoryId 42 give subCategoryId 42.
							subCategoryId = foodFun.SubCategoryId > 0 ? foodFun.SubCategoryId : foodFun.CategoryId;
							ownerBaseCategory = foodFun.BaseCategoryId > 0 ? foodFun.BaseCategoryId : foodFun.CategoryId;
						}
					}

					// A company without CategoryInfo or without a matching category keeps
					// ownerBaseCategory 0, so it gets a photo only if one of these lists contains
					// 0.
					if (foodCategories.Contains(ownerBaseCategory) || shopCategories.Contains(ownerBaseCategory) || usefulCategories.Contains(ownerBaseCategory) ||
						entertainmentCategories.Contains(ownerBaseCategory))
					{
						Photo existPhoto = photos.FirstOrDefault(p => p.ObjectId == comp.Id);
						Photo dataPhoto = Helpers.DownloadImageInfoPhoto(comp.ImageInfo, existPhoto, comp.Id, Constants.PointType.Company, imagePath, database);

						if (dataPhoto != null)
						{
							dataPhotos.Add(dataPhoto);
							photoId = dataPhoto.Id;
						}
					}

					dataCompanies.Add(comp.GetCompany(_languageCode, addressId, photoId, categoryId, subCategoryId, ownerBaseCategory, areas));

					progress += addedProgress;
					ShowProgress((int)progress);

					if (IsCancelled)
					{
						return;
					}
				}

				database.UpsertPhotos(dataPhotos);
				database.UpsertAddresses(dataAddresses);
				database.UpsertCompanies(dataCompanies);
			}
		}

		private void UpsertEvents(List<EventResponse> events, List<Area> areas, int startProgress, int totalProgress)
		{
			float progress = startProgress;
			float addedProgress = totalProgress/(float) events.Count;

			using (Database database = SqlConnection.GetDatabase())
			{
				List<Event> dataEvents = new List<Event>();
				List<Photo> dataPhotos = new List<Photo>();
				List<Photo> photos = database.GetPhotos(Constants.PointType.Event).ToList();

				string imagePath = _context.FilesDir.AbsolutePath;

				foreach (EventResponse ev in events)
				{
					int addressId = 0;
					int photoId = 0;

					// Event addresses are not matched against stored ones: each event with
					// AddressInfo has its address inserted directly.
					if (ev.AddressInfo != null)
					{
						Address dataAddress = ev.AddressInfo.GetDataAddress(_languageCode, ev.Id, Constants.PointType.Event);
						database.InsertAddress(dataAddress);
						addressId = dataAddress.Id ?? 0;
					}

					Photo existPhoto = photos.FirstOrDefault(p => p.ObjectId == ev.Id);
					Photo dataPhoto = Helpers.DownloadImageInfoPhoto(ev.ImageInfo, existPhoto, ev.Id, Constants.PointType.Event, imagePath, database);

					if (dataPhoto != null)
					{
						dataPhotos.Add(dataPhoto);
						photoId = dataPhoto.Id;
					}

					dataEvents.Add(ev.GetEvent(_languageCode, addressId, photoId, areas));

					progress += addedProgress;
					ShowProgress((int)progress);

					if (IsCancelled)
					{
						return;
					}
				}

				database.UpsertPhotos(dataPhotos);
				database.UpsertEvents(dataEvents);
			}
		}

		private List<Hotel> UpsertHotels(List<HotelResponse> hotels, List<Area> areas, int startProgress, int totalProgress)
		{
			List<Hotel> dataHotels = new List<Hotel>();

			float progress = startProgress;
			// Works like the activity upsert, but also returns the built hotels so that
			// CheckHotelStars can adjust and rewrite them.
			float addedProgress = totalProgress/(float) hotels.Count;

			using (Database database = SqlConnection.GetDatabase())
			{
				List<Address> addresses = database.GetAddresses(_languageCode, Constants.PointType.Hotel).ToList();
				List<Photo> photos = database.GetPhotos(Constants.PointType.Hotel).ToList();

				List<Photo> dataPhotos = new List<Photo>();
				List<Address> dataAddresses = new List<Address>();

				string imagePath = _context.FilesDir.AbsolutePath;

				foreach (HotelResponse hotel in hotels)
				{
					int addressId = 0;
					int photoId = 0;

					if (hotel.AddressInfo != null)
					{
						Address dataAddress = hotel.AddressInfo.GetDataAddress(_languageCode, hotel.Id, Constants.PointType.Hotel);
						Address existAddress = addresses.FirstOrDefault(a => a.ObjectId == hotel.Id);

						if (existAddress != null)
						{
							dataAddress.Id = existAddress.Id;
							dataAddresses.Add(dataAddress);
						}
						else
						{
							database.InsertAddress(dataAddress);
						}

						addressId = dataAddress.Id ?? 0;
					}

					Photo existPhoto = photos.FirstOrDefault(p => p.ObjectId == hotel.Id);
					Photo dataPhoto = Helpers.DownloadImageInfoPhoto(hotel.ImageInfo, existPhoto, hotel.Id, Constants.PointType.Hotel, imagePath, database);

					if (dataPhoto != null)
					{
						dataPhotos.Add(dataPhoto);
						photoId = dataPhoto.Id;
					}

					// Here photoId is passed before addressId, the reverse of the other
					// converters.
					dataHotels.Add(hotel.GetHotel(_languageCode, photoId, addressId, areas));

					progress += addedProgress;
					ShowProgress((int)progress);

					if (IsCancelled)
					{
						return dataHotels;
					}
				}

				database.UpsertPhotos(dataPhotos);
				database.UpsertAddresses(dataAddresses);
				database.UpsertHotels(dataHotels);
			}

			return dataHotels;
		}

		/// <summary>
		/// Only hotels whose Stars value is below 1 are filled in, from the stored star counts
		/// keyed by HotelId. Hotels with no stored count keep their value, and then the whole list
		/// is written back with UpdateHotels.
		/// </summary>
		private void CheckHotelStars(List<Hotel> hotels)
		{
			Dictionary<int, int> stars;

			using (Database database = SqlConnection.GetDatabase())
			{
				stars = database.GetHotelStars();
			}

			foreach (Hotel hotel in hotels.Where(h => h.Stars < 1))
			{
				int starCount;

				if (stars.TryGetValue(hotel.HotelId, out starCount))
				{
					hotel.Stars = starCount;
				}
			}

			using (Database database = SqlConnection.GetDatabase())
			{
				database.UpdateHotels(hotels);
			}
		}

		/// <summary>
		/// Deleted entries are split by comparing their type name with the name Constants gives for
		/// each point type; entries matching no name are ignored, and all five delete calls run on
		/// one connection even when a list is empty.
		/// </summary>
		private void DeleteEntities(List<DeletedResponse> response)
		{
			string objectTypeName = Constants.GetObjectTypeName(Constants.PointType.Hotel);
			List<int> hotelIds = response.Where(r => r.TourismObjectType == objectTypeName).Select(r => r.TourismObjectId).ToList();

			objectTypeName = Constants.GetObjectTypeName(Constants.PointType.Poi);
			List<int> attractionIds = response.Where(r => r.TourismObjectType == objectTypeName).Select(r => r.TourismObjectId).ToList();

			objectTypeName = Constants.GetObjectTypeName(Constants.PointType.Event);
			List<int> eventIds = response.Where(r => r.TourismObjectType == objectTypeName).Select(r => r.TourismObjectId).ToList();

			objectTypeName = Constants.GetObjectTypeName(Constants.PointType.Company);
			List<int> companyIds = response.Where(r => r.TourismObjectType == objectTypeName).Select(r => r.TourismObjectId).ToList();

			objectTypeName = Constants.GetObjectTypeName(Constants.PointType.Activity);
			List<int> activityIds = response.Where(r => r.TourismObjectType == objectTypeName).Select(r => r.TourismObjectId).ToList();

			using (Database database = SqlConnection.GetDatabase())
			{
				database.DeleteHotels(hotelIds);
				database.DeleteAttractions(attractionIds);
				database.DeleteEvents(eventIds);
				database.DeleteCompanies(companyIds);
				database.DeleteActivities(activityIds);
			}
		}
	}
}
