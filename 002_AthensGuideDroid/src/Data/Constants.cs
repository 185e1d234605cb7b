using AthensGuide.Helpers;

namespace AthensGuide.Droid.Data
{
	public class Constants
	{
		/// <summary>
		/// Extra keys are shared between activities; changing a string breaks reading extras put by
		/// the other side.
		/// </summary>
		public const string ExtrasKeyItemId = "garmelor.extra.ITEM_ID";
		public const string ExtrasKeyItemIndex = "garmelor.extra.ITEM_INDEX";
		public const string ExtrasKeyItemsList = "garmelor.extra.ITEMS_LIST";
		public const string ExtrasKeyItemsType = "garmelor.extra.ITEMS_KIND";
		public const string ExtrasKeyMainMap = "garmelor.extra.MAP_MAIN";
		public const string ExtrasKeyMainCategoryId = "garmelor.extra.MAIN_CATEGORY";
        public const string ExtrasKeyisTopAttractions = "garmelor.extra.IS_TOP";
		public const string ExtrasKeyUserContentDialog = "garmelor.extra.USER_CONTENT_DIALOG";

		public const string ExtrasKeyFiltersStartedFromList = "garmelor.extra.FILTERS_STARTED_FROM_LIST";
		public const string ExtrasKeyFitlersShowCategories = "garmelor.extra.FILTERS_SHOW_CATEGORIES";

		public const string ExtrasKeyDialogResult = "garmelor.extra.DIALOG_RESULT";

		public const string ExtrasKeyDialogCouponCode = "garmelor.extra.DIALOG_RESULT_CODE";
		public const string ExtrasKeyDialogCouponDays = "garmelor.extra.DIALOG_RESULT_DAYS";
		/// <summary>
		/// Key name and string differ; the string value is what must match between sender and
		/// receiver.
		/// </summary>
		public const string ExtrasKeyDetailsPointType = "garmelor.extra.IS_SHOPPING_COMPANY";

		public enum ListSortOrder { Recommended, Distance }

		public const int RequestLocationId = 0;

		public const string OpenWeatherMapServerName = "http://api.openweathermap.org/data/2.5/";
		public const string OpenWeatherMapApiID = "YOUR_OPENWEATHERMAP_API_KEY";

		public const string MapFIleNameGr = "attiki_offline_gr.map";
		public const string MapFileNameEn = "attiki_offline_en.map";

		public const string DbVersionSharedPreferenceKey = "DbVersionSharedPreferenceKey";
	    /// <summary>
	    /// Bumping this number is what marks the stored database version as out of date against the
	    /// one in shared preferences.
	    /// </summary>
	    public const int CurrentDbVersion = 14;
	}
}
