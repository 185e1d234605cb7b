/*
 * Static helpers for the app. They cover dates stored as fixed 14-digit strings, kilometre
 * distances between coordinates given as strings, URL and property-name checks, and conversion
 * between int lists and comma-separated strings. The filter checks come in pairs for each section:
 * an ...Changed method compares two Filter objects field by field and returns true at the first
 * difference, and an ...Empty method decides whether a section's filters are at their default
 * values. The category variants intersect a GeneralCategory's SubCategories with a comma-separated
 * list stored in Filter, using CommaSepStringToList, so every list must keep that "1,2,3" form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AthensGuide.Business.Models;

namespace AthensGuide.Helpers
{
    public static class HelperFunctions
    {
        /// <summary>
        /// Year down to second with no separators, so every value is exactly 14 digits. Both
        /// conversion methods share it, and changing it breaks any strings already stored.
        /// </summary>
        public const string DateFormatString = "yyyyMMddHHmmss";

        public static string DateTimeToString(DateTime date)
        {
            return date.ToString(DateFormatString);
        }

        /// <summary>
        /// Returns null for null, empty, or any string ParseExact rejects, such as a 12-digit
        /// value, so callers cannot tell a missing date from a malformed one.
        /// </summary>
        public static DateTime? DateTimeFromString(string date)
        {
            if (string.IsNullOrEmpty(date))
                return null;

            try
            {
                return DateTime.ParseExact(date, DateFormatString, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Extension on the first latitude string. The parameter order is lat1, lon1, lat2, lon2.
        /// Returns kilometres, or Double.MaxValue when a point cannot be used, so such points
        /// compare as the farthest.
        /// </summary>
        public static double DistanceTo(this String slat1, String slon1, String slat2, String slon2)
        {
            double lat1;
            double lat2;
            double lon1;
            double lon2;
            // All four values are parsed with the invariant culture, so a dot is the decimal
            // separator whatever the device language is. If any one parse fails, the result is
            // MaxValue.
            if (!double.TryParse(slat1, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out lat1) ||
                !double.TryParse(slat2, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out lat2) ||
                !double.TryParse(slon1, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out lon1) ||
                !double.TryParse(slon2, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out lon2))
            {
                return Double.MaxValue;
            }
            // A coordinate at or below zero also gives MaxValue, so only points with positive
            // latitude and longitude get a real distance.
            if (lat1 <= 0 || lon1 <= 0 || lat2 <= 0 || lon2 <= 0)
            {
                return Double.MaxValue;
            }

            var theta = lon1 - lon2;
            // Spherical law of cosines: the result is the central angle between the two points, in
            // radians.
            var dist = Math.Acos(Math.Sin(Deg2Rad(lat1)) * Math.Sin(Deg2Rad(lat2)) + Math.Cos(Deg2Rad(lat1)) * Math.Cos(Deg2Rad(lat2)) * Math.Cos(Deg2Rad(theta)));
            dist = Rad2Deg(dist);
            // The angle in degrees, times 60 nautical miles per degree, times 1.1515 statute miles
            // per nautical mile. Example: two points one degree of latitude apart on the same
            // meridian give 1 × 60 × 1.1515 = 69.09 miles, then 69.09 × 1.609344 ≈ 111.19 km.
            dist = dist * 60 * 1.1515;
            dist = dist * 1.609344; //km

            return dist;
        }

        /// <summary>
        /// The same distance from a point given as numbers.
        /// </summary>
        public static double DistanceTo(double lat1, double lon1, String slat2, String slon2)
        {
            // The numbers are formatted with the invariant culture so that the string overload
            // parses them back the same way.
            return DistanceTo(lat1.ToString(System.Globalization.CultureInfo.InvariantCulture),
                lon1.ToString(System.Globalization.CultureInfo.InvariantCulture), slat2, slon2);
        }

        private static double Deg2Rad(double deg)
        {
            return (deg * Math.PI / 180.0);
        }

        private static double Rad2Deg(double rad)
        {
            return (rad / Math.PI * 180.0);
        }

        public static bool IsValidUrl(string url)
        {
            // Null, empty and the literal text "null" in any letter case are rejected before the
            // pattern is tried.
            if (string.IsNullOrEmpty(url))
                return false;
            if (url.ToLower() == "null")
                return false;
            // The pattern is not anchored, so a match anywhere in the string is enough: "see
            // example.com" passes. The domain ending must be 2 to 6 lowercase letters, so
            // "EXAMPLE.COM" fails.
            return new System.Text.RegularExpressions.Regex(@"[-a-zA-Z0-9@:%._\+~#=]{2,256}\.[a-z]{2,6}\b([-a-zA-Z0-9@:%_\+.~#?&//=]*)").IsMatch(url);
        }

        /// <summary>
        /// Returns the member name from a lambda such as x =&gt; x.Name, or an empty string when
        /// the expression is null or its body is not a member access.
        /// </summary>
        public static string GetPropertyName<T>(System.Linq.Expressions.Expression<Func<T, object>> exp) where T : class
        {
            if (exp == null || exp.Body == null)
            {
                return string.Empty;
            }
            System.Linq.Expressions.MemberExpression body = exp.Body as System.Linq.Expressions.MemberExpression;
            if (body == null)
            {
                // A value-type property such as x => x.Id, with Id an int, is boxed to object. Its
                // body is then a Convert UnaryExpression, so the member access is read from its
                // operand and "Id" is still returned.
                System.Linq.Expressions.UnaryExpression ubody = exp.Body as System.Linq.Expressions.UnaryExpression;
                if (ubody != null)
                {
                    body = ubody.Operand as System.Linq.Expressions.MemberExpression;
                }
            }
            if (body != null)
            {
                return body.Member.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Example: "3,5,9" gives [3,5,9]. Null or empty input gives an empty list.
        /// </summary>
        public static List<int> CommaSepStringToList(this string list)
        {
            if (string.IsNullOrEmpty(list))
                return new List<int>();
            try
            {
                // Int32.Parse throws on any piece that is not a number. An input such as "3,,9" or
                // "3,a" therefore drops the whole list and returns an empty one, not the valid
                // part.
                return list.Split(',').Select(i => Int32.Parse(i)).ToList();
            }
            catch (Exception)
            {
                return new List<int>();
            }
        }

        /// <summary>
        /// The inverse of CommaSepStringToList: [4,7] gives "4,7". Null or an empty list gives an
        /// empty string.
        /// </summary>
        public static string ListToCommaSepString(this List<int> list)
        {
            if (list == null || !list.Any())
                return string.Empty;
            try
            {
                return string.Join(",", list.Select(i => i.ToString()));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true when currentFilters is null, whatever newFilters is. Otherwise newFilters
        /// must not be null. String fields are compared with plain !=, so null and "" count as
        /// different here, unlike in the other sections' checks, which treat them as equal.
        /// </summary>
        public static bool IsHotelFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            if (currentFilters == null)
                return true;
            if (currentFilters.HotelCategories != newFilters.HotelCategories)
                return true;
            if (currentFilters.HotelAreas != newFilters.HotelAreas)
                return true;
            if (currentFilters.HotelSearchText != newFilters.HotelSearchText)
                return true;
            if (currentFilters.HotelAmea != newFilters.HotelAmea)
                return true;
            if (currentFilters.HotelConferenceRoom != newFilters.HotelConferenceRoom)
                return true;
            if (currentFilters.HotelDistance != newFilters.HotelDistance)
                return true;
            if (currentFilters.HotelMaxPrice != newFilters.HotelMaxPrice)
                return true;
            if (currentFilters.HotelMinPrice != newFilters.HotelMinPrice)
                return true;
            if (currentFilters.HotelPetFriendly != newFilters.HotelPetFriendly)
                return true;
            if (currentFilters.HotelRating != newFilters.HotelRating)
                return true;
            if (currentFilters.HotelWifi != newFilters.HotelWifi)
                return true;
            return false;
        }

        /// <summary>
        /// The filter must not be null. A maximum price of 0 or 1000 both count as unset, so a
        /// slider left at 1000 still reads as empty.
        /// </summary>
        public static bool IsHotelEmpty(Filter hotelFilters)
        {
            return (string.IsNullOrEmpty(hotelFilters.HotelSearchText) 
                && string.IsNullOrEmpty(hotelFilters.HotelAreas) 
                && string.IsNullOrEmpty(hotelFilters.HotelCategories) 
                && hotelFilters.HotelDistance == 0 
                && hotelFilters.HotelRating == 0 
                && hotelFilters.HotelMinPrice == 0 
                && (hotelFilters.HotelMaxPrice == 0 || hotelFilters.HotelMaxPrice == 1000)
                && hotelFilters.HotelAmea == 0 
                && hotelFilters.HotelPetFriendly == 0 
                && hotelFilters.HotelConferenceRoom == 0 
                && hotelFilters.HotelWifi == 0);
        }

        /// <summary>
        /// Returns false, not true, when filters is null or IsEntertainmentSet is 0. Otherwise it
        /// is true only when the entertainment areas and event categories are empty and the
        /// entertainment distance is 0.
        /// </summary>
        public static bool IsEventFiltersEmpty(Filter filters)
        {
            if (filters == null || filters.IsEntertainmentSet == 0)
                return false;
            var isEmpty = string.IsNullOrEmpty(filters.EntertainmentAreas) && string.IsNullOrEmpty(filters.EntertainmentEventCats) && filters.EntertainmentDistance == 0;
            return (isEmpty);
        }

        /// <summary>
        /// Returns true when currentFilters is null, unless newFilters is null too. Each string
        /// field is coalesced to empty first, so null and "" compare equal and do not count as a
        /// change.
        /// </summary>
        public static bool IsEventFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            if (currentFilters == null)
                return newFilters != null;
            if ((currentFilters.EventFromDate ?? string.Empty) != (newFilters.EventFromDate ?? string.Empty))
                return true;
            if ((currentFilters.EventAreas ?? string.Empty) != (newFilters.EventAreas ?? string.Empty))
                return true;
            if ((currentFilters.EventKinds ?? string.Empty) != (newFilters.EventKinds ?? string.Empty))
                return true;
            if ((currentFilters.EventSearchText ?? string.Empty) != (newFilters.EventSearchText ?? string.Empty))
                return true;
            if ((currentFilters.EventToDate ?? string.Empty) != (newFilters.EventToDate ?? string.Empty))
                return true;
            if (currentFilters.EventDistance != newFilters.EventDistance)
                return true;
            return false;
        }

        /// <summary>
        /// The activity category list is compared here as well as the general categories, so
        /// changing either one counts as a change.
        /// </summary>
        public static bool IsSeeDoFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            if (currentFilters == null)
                return newFilters != null;
            if ((currentFilters.SeeDoAreas ?? string.Empty) != (newFilters.SeeDoAreas ?? string.Empty))
                return true;
            if ((currentFilters.SeeDoCategories ?? string.Empty) != (newFilters.SeeDoCategories ?? string.Empty))
                return true;
            if ((currentFilters.SeeDoActivityCategories ?? string.Empty) != (newFilters.SeeDoActivityCategories ?? string.Empty))
                return true;
            if (currentFilters.SeeDoDistance != newFilters.SeeDoDistance)
                return true;

            return false;
        }

        /// <summary>
        /// Empty means no distance, no areas, a minimum price of 0, a maximum price of 0 or 200,
        /// and none of subCats among the selected sub-categories. Example: subCats [3,5] with
        /// FoodFunSubCategories "5,9" intersect in 5, so the result is false.
        /// </summary>
        public static bool IsFoodFunCategoryEmpty(List<int> subCats, Filter foodFunFilters)
        {
            var isChanged = subCats.Intersect(HelperFunctions.CommaSepStringToList(foodFunFilters.FoodFunSubCategories)).Any();
            return (foodFunFilters.FoodFunDistance == 0 && string.IsNullOrEmpty(foodFunFilters.FoodFunAreas) && foodFunFilters.FoodFunMinPrice == 0
                && (foodFunFilters.FoodFunMaxPrice == 0 || foodFunFilters.FoodFunMaxPrice == 200) && !isChanged);
        }

        /// <summary>
        /// Unlike the event check, this one also compares the IsFoodFunSet flag, so switching the
        /// section on or off counts as a change even when every value stays the same.
        /// </summary>
        public static bool IsFoodFunFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            if (currentFilters == null)
                return newFilters != null;
            if (currentFilters.IsFoodFunSet != newFilters.IsFoodFunSet)
                return true;
            if (currentFilters.FoodFunDistance != newFilters.FoodFunDistance)
                return true;
            if ((currentFilters.FoodFunAreas ?? string.Empty) != (newFilters.FoodFunAreas ?? string.Empty))
                return true;
            if ((currentFilters.FoodFunSubCategories ?? string.Empty) != (newFilters.FoodFunSubCategories ?? string.Empty))
                return true;
            if (currentFilters.FoodFunMinPrice != newFilters.FoodFunMinPrice)
                return true;
            if (currentFilters.FoodFunMaxPrice != newFilters.FoodFunMaxPrice)
                return true;
            return false;
        }

        /// <summary>
        /// When isActivity is false, the category term tests string.Empty and always holds, so only
        /// areas and distance decide the result. SeeDoCategories is never read here.
        /// </summary>
        public static bool IsSeeDoEmpty(Filter filters, bool isActivity = false)
        {
            return (string.IsNullOrEmpty(filters.SeeDoAreas) && string.IsNullOrEmpty(isActivity ? filters.SeeDoActivityCategories : string.Empty) && filters.SeeDoDistance == 0);
        }

        /// <summary>
        /// Like IsEventFiltersEmpty, this returns false for a null filter or when IsSeeDoSet is 0,
        /// and checks the general categories, not the activity ones.
        /// </summary>
        public static bool IsSeeDoFiltersEmpty(Filter filters)
        {
            if (filters == null || filters.IsSeeDoSet == 0)
                return false;
            var isEmpty = string.IsNullOrEmpty(filters.SeeDoAreas) && string.IsNullOrEmpty(filters.SeeDoCategories) && filters.SeeDoDistance == 0;
            return isEmpty;
        }

        /// <summary>
        /// Compares the set flag, distance, areas and sub-categories in that order and stops at the
        /// first difference.
        /// </summary>
        public static bool IsShoppingFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            if (currentFilters == null)
                return newFilters != null;
            if (currentFilters.IsShoppingSet != newFilters.IsShoppingSet)
                return true;
            if (currentFilters.ShoppingDistance != newFilters.ShoppingDistance)
                return true;
            if ((currentFilters.ShoppingAreas ?? string.Empty) != (newFilters.ShoppingAreas ?? string.Empty))
                return true;
            if ((currentFilters.ShoppingSubCategories ?? string.Empty) != (newFilters.ShoppingSubCategories ?? string.Empty))
                return true;
            return false;
        }

        /// <summary>
        /// Unlike the food and fun check, this has no price bounds and no intersection with a
        /// category's sub-categories: any selected sub-category makes it non-empty.
        /// </summary>
        public static bool IsShoppingEmpty(Filter shoppingFilters)
        {
            return (shoppingFilters.ShoppingDistance == 0 && string.IsNullOrEmpty(shoppingFilters.ShoppingAreas) && string.IsNullOrEmpty(shoppingFilters.ShoppingSubCategories));
        }

        /// <summary>
        /// Compares both category lists, attraction and company, because IsUsefulInfoCategoryEmpty
        /// reads one or the other depending on the point type.
        /// </summary>
        public static bool IsUsefulInfoFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            if (currentFilters == null)
                return newFilters != null;
            if (currentFilters.IsUsefulInfoSet != newFilters.IsUsefulInfoSet)
                return true;
            if (currentFilters.UsefulInfoDistance != newFilters.UsefulInfoDistance)
                return true;
            if ((currentFilters.UsefulInfoAreas ?? string.Empty) != (newFilters.UsefulInfoAreas ?? string.Empty))
                return true;
            if ((currentFilters.UsefulInfoAttractionCategories ?? string.Empty) != (newFilters.UsefulInfoAttractionCategories ?? string.Empty))
                return true;
            if ((currentFilters.UsefulInfoCompanyCategories ?? string.Empty) != (newFilters.UsefulInfoCompanyCategories ?? string.Empty))
                return true;
            return false;
        }

        public static bool IsUsefulInfoCategoryEmpty(GeneralCategory cat, Filter usefulInfoFilters)
        {
            bool isChanged;
            // Attractions are checked against the attraction category list. Every other point type
            // uses the company category list.
            if (cat.PointType == Constants.PointType.Attraction)
            {
                isChanged = cat.SubCategories.Intersect(HelperFunctions.CommaSepStringToList(usefulInfoFilters.UsefulInfoAttractionCategories)).Any();
            }
            else
                isChanged = cat.SubCategories.Intersect(HelperFunctions.CommaSepStringToList(usefulInfoFilters.UsefulInfoCompanyCategories)).Any();

            return (usefulInfoFilters.UsefulInfoDistance == 0 && string.IsNullOrEmpty(usefulInfoFilters.UsefulInfoAreas) && !isChanged);
        }

        public static bool IsEntertainmentFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            if (currentFilters == null)
                return newFilters != null;
            if (currentFilters.IsEntertainmentSet != newFilters.IsEntertainmentSet)
                return true;
            if (currentFilters.EntertainmentDistance != newFilters.EntertainmentDistance)
                return true;
            if ((currentFilters.EntertainmentAreas ?? string.Empty) != (newFilters.EntertainmentAreas ?? string.Empty))
                return true;
            if ((currentFilters.EntertainmentCompanyCats ?? string.Empty) != (newFilters.EntertainmentCompanyCats ?? string.Empty))
                return true;
            if ((currentFilters.EntertainmentEventCats ?? string.Empty) != (newFilters.EntertainmentEventCats ?? string.Empty))
                return true;
            if ((currentFilters.EntertainmentActivityCats ?? string.Empty) != (newFilters.EntertainmentActivityCats ?? string.Empty))
                return true;
            return false;
        }

        /// <summary>
        /// Activities check the activity category list. IsEntertainmentFiltersChanged also
        /// compares that list, so changing only it is seen as a change.
        /// </summary>
        public static bool IsEntertainmentCategoryEmpty(GeneralCategory cat, Filter entertainmentFilters)
        {
            bool isChanged;
            // Any point type other than Activity is checked against the company category list.
            // EntertainmentEventCats is not read here.
            if (cat.PointType == Constants.PointType.Activity)
            {
                isChanged = cat.SubCategories.Intersect(HelperFunctions.CommaSepStringToList(entertainmentFilters.EntertainmentActivityCats)).Any();
            }
            else
                isChanged = cat.SubCategories.Intersect(HelperFunctions.CommaSepStringToList(entertainmentFilters.EntertainmentCompanyCats)).Any();

            return (entertainmentFilters.EntertainmentDistance == 0 && string.IsNullOrEmpty(entertainmentFilters.EntertainmentAreas) && !isChanged);
        }
    }
}
