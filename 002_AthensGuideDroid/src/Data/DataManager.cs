/*
 * Holds process-wide app state in one lazily created instance: the selected language, the
 * logged-in user, dialog and update flags, online tile layers, and cached areas and favourites
 * read from the local database. CheckForUpdatedContent compares local sync dates with timestamps
 * from the web service and sets the flags that say whether app or user content needs downloading.
 * The area and favourite caches reload only when their language or user changes. Favourite edits
 * go to the database first and then patch the cached list, so GetFavorites must have loaded that
 * list before AddToFavorites or RemoveFromFavorites run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views.Animations;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Helpers;
using AthensGuide.Services;
using OsmSharp.UI.Map.Layers;

namespace AthensGuide.Droid.Data
{
    public class DataManager
    {
        #region Singleton
        private static volatile DataManager _instance;
        private static readonly object _lock = new object();  

        private DataManager() { }

        public static DataManager Instance
        {
            get
            {
                // The outer test skips the lock once the instance exists. The inner test stops two
                // threads that both passed the outer test from creating two instances, and
                // volatile makes the finished reference visible across threads.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                            _instance = new DataManager();
                    }
                }
                return _instance;
            }
        }
        #endregion

        #region Layer
        public LayerTile OnlineEnglish;
        public LayerTile OnlineGreek;

        /// <summary>
        /// Both layers stay null until this runs, so it must be called before any map code reads
        /// OnlineEnglish or OnlineGreek.
        /// </summary>
        public void SetLayers()
        {
            OnlineEnglish = new LayerTile("http://a.basemaps.cartocdn.com/light_nolabels/{0}/{1}/{2}.png", 50);
            OnlineGreek = new LayerTile("http://a.basemaps.cartocdn.com/light_all/{0}/{1}/{2}.png", 50);
        }
        #endregion

        public Language SelectedLanguage;

		#region Draw order booleans
		public bool IsGpsDialogShown;
        public bool IsAppContentDialogShown;
        public bool IsUserContentDialogShown;
        public bool IsDownloadingContent;
        public bool IsAppContentChecked;
        public bool IsNeedAppContentUpdate;
        public bool IsNeedUserContentUpdate;
        public bool IsWeatherUpToDate;

		public int NotificationId = 1;
		#endregion

        #region Login
        public Appuser LoggedInUser { get; private set; }
        public bool IsUserLoggedIn => LoggedInUser != null;

        /// <summary>
        /// The id is written under AppUserLoggedInUserKey whatever GetAppUser returns.
        /// IsUserLoggedIn depends only on the returned user being non-null.
        /// </summary>
        public void LogIn(string id)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                LoggedInUser = db.GetAppUser(id);
                db.UpsertApplicationSetting("AppUserLoggedInUserKey", id);
            }
        }
        public void LogOut()
        {
            LoggedInUser = null;
            IsNeedUserContentUpdate = false;
            IsUserContentDialogShown = false;
            using (var db = SqlConnection.GetDatabase())
            {
                db.DeleteApplicationSetting("AppUserLoggedInUserKey");
            }
        }
        /// <summary>
        /// Requires a logged-in user. Both the in-memory user and the database row get the date, so
        /// CheckForUpdatedContent later compares against it.
        /// </summary>
        public void UpdateUserLastSyncDate(string date)
        {
            LoggedInUser.DateSinceLastSynchronize = date;
            using (var db = SqlConnection.GetDatabase())
            {
                db.UpdateUserSyncDate(LoggedInUser.Id, date);
            }
        }
        #endregion

        public void CheckForUpdatedContent()
	    {
	        DateTime? lastAppSyncDate = null;
            using (var db = SqlConnection.GetDatabase())
                lastAppSyncDate = HelperFunctions.DateTimeFromString(db.GetAppDataLastUpdate(SelectedLanguage.LanguageCode));

            var response = RestWebServices.CheckForUpdatedContent(SelectedLanguage.LanguageId, LoggedInUser?.Id);
            // Only a Warning response state is treated as a usable reply. Any other state returns
            // early and leaves every flag, IsAppContentChecked included, as it was.
            if (response.ResponseState != (int)ResponseBase.ResponseType.Warning)
                return;
            
            var responseList = new List<string>
            {
                response.ResponseData.List[0].PoisLastModification,
                response.ResponseData.List[0].ActivitiesLastModification,
                response.ResponseData.List[0].HotelsLastModification,
                response.ResponseData.List[0].EventsLastModification,
                response.ResponseData.List[0].LastDeletion
            };

            // With no local sync date, content counts as outdated. Otherwise one non-null server
            // timestamp later than the local date is enough, and null entries are skipped before
            // parsing.
            if (!lastAppSyncDate.HasValue)
                IsNeedAppContentUpdate = true;
            else
                IsNeedAppContentUpdate = responseList.Any(d => d != null && HelperFunctions.DateTimeFromString(d) > lastAppSyncDate);
			
            if (LoggedInUser != null)
            {
                var userResponseList = new List<string>
                {
                    response.ResponseData.List[0].CouponsLastModification,
                    response.ResponseData.List[0].FavoritesLastModification,
                    response.ResponseData.List[0].UserRoutesLastModification,
                    response.ResponseData.List[0].TripLastModification
                };

                var userLastSyncDate = HelperFunctions.DateTimeFromString(LoggedInUser.DateSinceLastSynchronize);

                // All four user timestamps being null means nothing user-specific changed.
                // Otherwise a user who never synced always needs an update; for one who has,
                // unparsable dates are dropped before checking whether any is later.
                if (userResponseList.All(ud => ud == null))
                    IsNeedUserContentUpdate = false;
                else
                    IsNeedUserContentUpdate = !userLastSyncDate.HasValue || userResponseList.Select(HelperFunctions.DateTimeFromString).Where(ud => ud.HasValue).Any(ud => ud.Value > userLastSyncDate.Value);
            }

            IsAppContentChecked = true;
	    }

	    #region Animations
        public Animation ClickAnimation { get; set; }
        #endregion

        #region Areas
	    private string _areasLangCode;
	    private List<Area> _areas;
	    public List<Area> GetAreas(string languageCode)
	    {
	        // The cache is keyed by language code alone. Asking again for the same code returns
	        // the same list instance, so a caller that changes that list changes the cache.
	        if (_areasLangCode != languageCode)
	        {
	            _areasLangCode = languageCode;
	            using (var db = SqlConnection.GetDatabase())
	                _areas = db.GetAreas(languageCode).ToList();

                if (languageCode.Equals("el"))
	                _areas.ForEach(a => a.Title = Helpers.GreekTextToLower(Helpers.ToTitleCase(a.Title.ToLower())));
                else
                    _areas.ForEach(a => a.Title = Helpers.ToTitleCase(a.Title.ToLower()));
            }

            return _areas;
        }
        #endregion

        #region Favorites
        private string _favUserId;
	    private List<Favourite> _favourites;
        public List<Favourite> GetFavorites()
	    {
	        var userId = LoggedInUser?.Id;
	        // Reloads when nothing is cached or a non-empty user id differs from the loaded one. A
	        // null id after logout keeps the old list, and the filter below then returns only the
	        // entries whose UserId is null.
	        if (_favourites == null || (!string.IsNullOrEmpty(userId) && userId != _favUserId))
	        {
	            using (var db = SqlConnection.GetDatabase())
	                _favourites = db.GetUsertFavourites(userId).ToList();
	            _favUserId = userId;
	        }
	        return _favourites.Where(f => f.UserId == userId || f.UserId == null).ToList();
	    }

	    public bool AddToFavorites(int objectId, AthensGuide.Helpers.Constants.PointType objectType)
	    {
	        using (var db = SqlConnection.GetDatabase())
	        {
	            var fav = db.AddToFavorites(objectType, objectId);
	            if (fav == null)
	                return false;

	            _favourites.Add(fav);
	            return true;
	        }
	    }

	    public bool RemoveFromFavorites(int objectId, AthensGuide.Helpers.Constants.PointType objectType)
	    {
	        // Only entries with a null UserId are matched, so a favourite tied to a user id
	        // returns false before the database is touched.
	        var dbFav = _favourites.FirstOrDefault(f => f.UserId == null && f.ObjectId == objectId && f.ObjectType == (int)objectType);
	        if (dbFav == null)
	            return false;

	        using (var db = SqlConnection.GetDatabase())
	        {
	            if (!db.RemoveFavorite(objectType, objectId))
	                return false;

	            _favourites.Remove(dbFav);
	            return true;
	        }
	    }

	    public List<Favourite> GetFavorites(AthensGuide.Helpers.Constants.PointType pointType)
	    {
	        return GetFavorites().Where(f => f.ObjectType == (int) pointType).ToList();
	    }
	    #endregion
    }
}
