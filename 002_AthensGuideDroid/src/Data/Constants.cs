/*
 * Collects the Android app's constants on top of the shared Helpers constants. These are string
 * keys for Intent extras passed between activities and dialogs, a list sort order, the DetailsType
 * mapping onto PointType values, offline map file names and database version settings. Many
 * constants are aliases whose value is another constant's string, so a sender and a reader that
 * use different names still use the same extra key. Only the string text has to match.
 */
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Data
{
	public class Constants : AthensGuide.Helpers.Constants
	{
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
		/// The key's text does not follow the constant's name. Intent extras are matched by the
		/// text alone, so renaming the constant changes nothing at runtime, while editing the
		/// string breaks every reader that still uses the old text.
		/// </summary>
		public const string ExtrasKeyDetailsPointType = "garmelor.extra.IS_SHOPPING_COMPANY";

		/// <summary>
		/// ByRecommendation is set equal to Recommended, so both names are the value 0 and compare
		/// equal. Distance is 1.
		/// </summary>
		public enum ListSortOrder { Recommended, Distance, ByRecommendation = Recommended }

		// Other names of the extra keys above, as senders and readers spell them.
		public const string EXTRA_IS_SHOPPING_COMPANY = ExtrasKeyDetailsPointType;
		public const string EXTRA_ITEM_INDEX = ExtrasKeyItemIndex;
		public const string EXTRA_ITEMS_LIST = ExtrasKeyItemsList;
		public const string EXTRA_ITEMS_KIND = ExtrasKeyItemsType;
		public const string EXTRA_IS_TOP = ExtrasKeyisTopAttractions;
		public const string EXTRA_FILTERS_STARTED_FROM_LIST = ExtrasKeyFiltersStartedFromList;
		public const string EXTRA_FILTERS_SHOW_CATEGORIES = ExtrasKeyFitlersShowCategories;
		public const string IS_SHOPPING_COMPANY = ExtrasKeyDetailsPointType;
		public const string ITEM_INDEX = ExtrasKeyItemIndex;
		public const string ITEMS_LIST = ExtrasKeyItemsList;
		public const string ITEMS_KIND = ExtrasKeyItemsType;
		public const string IS_TOP = ExtrasKeyisTopAttractions;
		public const string MAP_MAIN = ExtrasKeyMainMap;
		public const string DIALOG_RESULT = ExtrasKeyDialogResult;
		public const string FILTERS_STARTED_FROM_LIST = ExtrasKeyFiltersStartedFromList;
		/// <summary>
		/// ExtraItemIndex and ExtraNameItemIndex resolve to the same key as ITEM_INDEX and
		/// EXTRA_ITEM_INDEX.
		/// </summary>
		public const string ExtraItemIndex = ExtrasKeyItemIndex;
		public const string ExtraNameItemIndex = ExtrasKeyItemIndex;
		public const string ExtraNameItemList = ExtrasKeyItemsList;
		public const string ExtraNameItemKindList = ExtrasKeyItemsType;

		public static class Extra
		{
			public const string IsShoppingCompany = ExtrasKeyDetailsPointType;
			public const string ITEMINDEX = ExtrasKeyItemIndex;
			public const string ItemsList = ExtrasKeyItemsList;
			public const string ItemsListKind = ExtrasKeyItemsType;
		}

		/// <summary>
		/// Extras.Result is the only value in these nested classes that is not an alias of a key
		/// above. It is the literal "result" key that DialogWriteReview writes its outcome under.
		/// </summary>
		public static class Extras
		{
			public const string ItemIndex = ExtrasKeyItemIndex;
			public const string ItemTypes = ExtrasKeyItemsType;
			public const string ItemId = ExtrasKeyItemId;
			public const string Result = "result";
		}

		/// <summary>
		/// The list a details screen is opened from, sent under ExtrasKeyDetailsPointType and read
		/// back as the point type that colours the screen.
		/// </summary>
		public enum DetailsType
		{
			/// <summary>
			/// Each member takes its number from a PointType, so casting a DetailsType to PointType
			/// gives that point type directly, with no lookup table.
			/// </summary>
			AttractionCompanyShopping = (int)PointType.SeeAndDo,
			ActivityCompanyShopping = (int)PointType.SeedoActivity,
			AttractionCompanyUsefulInfo = (int)PointType.Sightseeing,
			CompanyUsefulInfo = (int)PointType.Service,
			ActivityCompanyEntertainment = (int)PointType.EntertainmentActivity,
			EventCompanyEntertainment = (int)PointType.EntertainmentEvent,
			CompanyCompanyEntertainment = (int)PointType.GoOut,
			CompanyFoodFun = (int)PointType.FoodAndFun
		}

		public const int RequestLocationId = 0;

		public const string OpenWeatherMapServerName = "http://api.openweathermap.org/data/2.5/";
		public const string OpenWeatherMapApiID = "YOUR_OPENWEATHERMAP_API_KEY";

		public const string MapFIleNameGr = "attiki_offline_gr.map";
		public const string MapFileNameEn = "attiki_offline_en.map";

		public const string DbVersionSharedPreferenceKey = "DbVersionSharedPreferenceKey";
	    public const int CurrentDbVersion = 14;
	}
}
