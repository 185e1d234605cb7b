/*
 * Holds a set of saved filter settings in one Filter row, keyed by a string Id and tagged with a
 * LanguageCode. Settings are grouped by section: hotels, see and do, events, food and fun,
 * shopping, useful info and entertainment. Each section has an int Is…Set flag, a distance and
 * area text, plus that section's own categories, prices or dates.
 */
using SQLite.Net.Attributes;
using AthensGuide.Helpers;

namespace AthensGuide.Business.Models
{
    [Table("Filter")]
    public class Filter
    {
        [PrimaryKey]
        public string Id { get; set; }
        /// <summary>
        /// Distance and Areas carry no section prefix, unlike every other distance and area column.
        /// </summary>
        public int Distance { get; set; }
        public string Areas { get; set; }
        /// <summary>
        /// The Is…Set columns are ints rather than bools, so callers compare them with numbers.
        /// </summary>
        public int IsHotelSet { get; set; }
        public string HotelSearchText { get; set; }
        public int HotelDistance { get; set; }
        public string HotelAreas { get; set; }
        public string HotelCategories { get; set; }
        public int HotelRating { get; set; }
        public float HotelMinPrice { get; set; }
        public float HotelMaxPrice { get; set; }
        public int HotelAmea { get; set; }
        public int HotelPetFriendly { get; set; }
        public int HotelConferenceRoom { get; set; }
        public int HotelWifi { get; set; }
        public int IsSeeDoSet { get; set; }
        public int SeeDoDistance { get; set; }
        public string SeeDoAreas { get; set; }
        public string SeeDoCategories { get; set; }
        public string SeeDoActivityCategories { get; set; }
        public int IsEventSet { get; set; }
        public string EventSearchText { get; set; }
        public int EventDistance { get; set; }
        public string EventAreas { get; set; }
        public string EventKinds { get; set; }
        /// <summary>
        /// Event dates are kept as strings, so they must be parsed before any date comparison.
        /// </summary>
        public string EventFromDate { get; set; }
        public string EventToDate { get; set; }
        public int IsFoodFunSet { get; set; }
        public int FoodFunDistance { get; set; }
        public string FoodFunAreas { get; set; }
        public string FoodFunSubCategories { get; set; }
        public float FoodFunMinPrice { get; set; }
        public float FoodFunMaxPrice { get; set; }
        public int IsShoppingSet { get; set; }
        public int ShoppingDistance { get; set; }
        public string ShoppingAreas { get; set; }
        public string ShoppingSubCategories { get; set; }
        public int IsUsefulInfoSet { get; set; }
        public int UsefulInfoDistance { get; set; }
        public string UsefulInfoAreas { get; set; }
        public string UsefulInfoCompanyCategories { get; set; }
        public string UsefulInfoAttractionCategories { get; set; }
        public int IsEntertainmentSet { get; set; }
        public int EntertainmentDistance { get; set; }
        public string EntertainmentAreas { get; set; }
        public string EntertainmentEventCats { get; set; }
        public string EntertainmentCompanyCats { get; set; }
        public string EntertainmentActivityCats { get; set; }
        public float EntertainmentPriceMin { get; set; }
        /// <summary>
        /// Only this maximum gets a non-zero default. A new Filter therefore starts with an
        /// entertainment range of 0 to float.MaxValue, which spans every non-negative price. Every
        /// other min and max price starts at 0.
        /// </summary>
        public float EntertainmentPriceMax { get; set; } = float.MaxValue;
        /// <summary>
        /// An enum from Constants, not an int flag like the other switches.
        /// </summary>
        public Constants.IsFreeSignal EntertainmentIsFreeSignal { get; set; }
        public string LanguageCode { get; set; }
    }
}
