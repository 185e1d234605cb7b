/*
 * Saves the user's filter choices for the food/fun, useful-info, entertainment and hotel sections
 * into one Filter record, and reads areas and hotels from the same SQLite connection. Each save
 * method loads the stored Filter through GetFilters, or starts a new one when there is none, and
 * sets that section's flag to 1. It then writes the section's fields, turning int lists into
 * strings with ListToCommaSepString, and hands the record to UpsertFilter. The per-category savers
 * merge: they keep stored ids that lie outside the category and replace those inside it. The reads
 * lock on the shared locker and turn any exception into an empty list or null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite.Net;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;

namespace AthensGuide.Data
{
    public partial class Database : IDisposable
    {
        /// <summary>
        /// Overwrites every food/fun field with the given values, so stored subcategories from
        /// other base categories are dropped as well.
        /// </summary>
        public bool SaveFoodFunFilters(int distance, List<int> areas, List<int> subcategories, float minPrice, float maxPrice)
        {
            Filter filter = GetFilters() ?? new Filter();

            filter.IsFoodFunSet = 1;
            filter.FoodFunDistance = distance;
            filter.FoodFunAreas = HelperFunctions.ListToCommaSepString(areas);
            filter.FoodFunSubCategories = HelperFunctions.ListToCommaSepString(subcategories);
            filter.FoodFunMinPrice = minPrice;
            filter.FoodFunMaxPrice = maxPrice;

            return UpsertFilter(filter);
        }

        /// <summary>
        /// A base category id of 0 returns false without touching the database; distance, areas and
        /// prices keep their stored values.
        /// </summary>
        public bool SaveFoodFunFiltersCategory(string languageCode, int baseCategoryId)
        {
            if (baseCategoryId == 0)
            {
                return false;
            }
            // Every subcategory of the base category becomes the whole food/fun subcategory list,
            // replacing any earlier list.
            var foodFunSubcategories = GetFoodFunSubcategories(languageCode, baseCategoryId).Select(sc => sc.CategoryId).ToList();

            var filter = GetFilters() ?? new Filter();

            filter.FoodFunSubCategories = HelperFunctions.ListToCommaSepString(foodFunSubcategories);

            filter.IsFoodFunSet = 1;

            return UpsertFilter(filter);
        }

        /// <summary>
        /// Worked example: stored subcategories [1,2,7], base category holding [1,2,3], argument
        /// [2,3,9]; the intersection gives [2,3], the kept outside ids are [7], and [7,2,3] is
        /// stored.
        /// </summary>
        public bool SaveFoodFunFiltersForBaseCategory(int baseCategoryId, int distance, List<int> areas, List<int> subcategories, float minPrice, float maxPrice)
        {
            Filter filter = GetFilters() ?? new Filter();

            filter.IsFoodFunSet = 1;
            filter.FoodFunDistance = distance;
            filter.FoodFunAreas = HelperFunctions.ListToCommaSepString(areas);
            filter.FoodFunMinPrice = minPrice;
            filter.FoodFunMaxPrice = maxPrice;

            // The lookup always uses the language code "el", whatever language the caller shows;
            // only the ids are used afterwards.
            var availableSubCats = GetFoodFunSubcategories("el", baseCategoryId).Select(c => c.CategoryId).Distinct().ToList();

            // Drops requested ids that do not belong to this base category, such as 9 in the
            // example above.
            subcategories = subcategories.Intersect(availableSubCats).ToList();

            // Keeps only the stored ids that belong to other base categories, so saving one
            // category never clears another's choices.
            var subCategories = HelperFunctions.CommaSepStringToList(filter.FoodFunSubCategories).Where(c => !availableSubCats.Contains(c)).ToList();

            subCategories.AddRange(subcategories);

            filter.FoodFunSubCategories = HelperFunctions.ListToCommaSepString(subCategories);

            return UpsertFilter(filter);
        }

        /// <summary>
        /// A null subCategories counts as an empty list, which removes all of this category's ids
        /// while keeping other categories' ids.
        /// </summary>
        public bool SaveUsefullInfoFiltersForCategory(GeneralCategory infoCategory, int distance, List<int> areas, List<int> subCategories)
        {
            subCategories = subCategories ?? new List<int>();

            Filter filter = GetFilters() ?? new Filter();

            filter.IsUsefulInfoSet = 1;
            filter.UsefulInfoDistance = distance;
            filter.UsefulInfoAreas = HelperFunctions.ListToCommaSepString(areas);

            // IsStandardCategory decides whether the attraction list or the company list is merged
            // and written back; the other list is left as stored.
            var otherCatsString = infoCategory.IsStandardCategory ? filter.UsefulInfoAttractionCategories : filter.UsefulInfoCompanyCategories;
            // Example: stored [4,8,12] and category ids [8,12] leave [4] as ids owned by other
            // categories.
            var otherCats = HelperFunctions.CommaSepStringToList(otherCatsString).Except(infoCategory.SubCategories).ToList();

            // Only requested ids that belong to the category survive. With requested [12,20] this
            // gives [12], and the merged result is [4,12].
            var cats = subCategories.Intersect(infoCategory.SubCategories).ToList();
            // Union already removes duplicates, so Distinct changes nothing here.
            var allCats = otherCats.Union(cats).Distinct().ToList();

            if (infoCategory.IsStandardCategory)
            {
                filter.UsefulInfoAttractionCategories = HelperFunctions.ListToCommaSepString(allCats);
            }
            else
            {
                filter.UsefulInfoCompanyCategories = HelperFunctions.ListToCommaSepString(allCats);
            }

            return UpsertFilter(filter);
        }

        public bool SaveUserfulInfoFilters(int distance, List<int> areas, List<int> compCategories, List<int> attrCategories)
        {
            Filter filter = GetFilters() ?? new Filter();

            filter.IsUsefulInfoSet = 1;
            filter.UsefulInfoDistance = distance;
            filter.UsefulInfoAreas = HelperFunctions.ListToCommaSepString(areas);
            filter.UsefulInfoCompanyCategories = HelperFunctions.ListToCommaSepString(compCategories);
            filter.UsefulInfoAttractionCategories = HelperFunctions.ListToCommaSepString(attrCategories);

            return UpsertFilter(filter);
        }

        /// <summary>
        /// The category's point type picks which list changes: event categories are replaced
        /// outright, company categories are merged, and any other type changes only distance and
        /// areas.
        /// </summary>
        public bool SaveEntertainmentFiltersForCategory(GeneralCategory category, int distance, List<int> areas, List<int> subCategories)
        {
            Filter filter = GetFilters() ?? new Filter();

            filter.IsEntertainmentSet = 1;
            filter.EntertainmentDistance = distance;
            filter.EntertainmentAreas = HelperFunctions.ListToCommaSepString(areas);

            if (category.PointType == Constants.PointType.Activity)
            {

            }
            else if (category.PointType == Constants.PointType.Event)
            {
                filter.EntertainmentEventCats = HelperFunctions.ListToCommaSepString(subCategories);
            }
            else if (category.PointType == Constants.PointType.Company)
            {
                // Removes this category's own ids from the stored company list; ids of other
                // categories stay.
                var otherCats = HelperFunctions.CommaSepStringToList(filter.EntertainmentCompanyCats).Except(category.SubCategories).ToList();
                // Unlike the useful-info merge, the new ids are appended without being checked
                // against the category, and null counts as empty.
                otherCats.AddRange(subCategories ?? new List<int>());
                filter.EntertainmentCompanyCats = HelperFunctions.ListToCommaSepString(otherCats);
            }

            return UpsertFilter(filter);
        }

        /// <summary>
        /// Replaces all entertainment fields at once, including all three category lists.
        /// </summary>
        public bool SaveEntertainmentFilters(int distance, List<int> areas, List<int> companyCategories, List<int> eventCategories, List<int> activityCategories)
        {
            Filter filter = GetFilters() ?? new Filter();

            filter.IsEntertainmentSet = 1;
            filter.EntertainmentDistance = distance;
            filter.EntertainmentAreas = HelperFunctions.ListToCommaSepString(areas);
            filter.EntertainmentEventCats = HelperFunctions.ListToCommaSepString(eventCategories);
            filter.EntertainmentCompanyCats = HelperFunctions.ListToCommaSepString(companyCategories);
            filter.EntertainmentActivityCats = HelperFunctions.ListToCommaSepString(activityCategories);

            return UpsertFilter(filter);
        }

        /// <summary>
        /// A non-empty Id marks a record that is already stored, so it is updated. Otherwise a new
        /// Guid string becomes its Id and it is inserted. Returns true only when a row was
        /// affected; any exception returns false.
        /// </summary>
        private bool UpsertFilter(Filter filter)
        {
            lock (locker)
            {
                try
                {
                    if (!string.IsNullOrEmpty(filter.Id))
                        return _sqlConnection.Update(filter) > 0;

                    filter.Id = Guid.NewGuid().ToString();

                    return _sqlConnection.Insert(filter) > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Same update-or-insert rule as UpsertFilter, applied to MapTypeFilters records.
        /// </summary>
        private bool UpsertMapTypeFilters(MapTypeFilters filter)
        {
            lock (locker)
            {
                try
                {
                    if (!string.IsNullOrEmpty(filter.Id))
                        return _sqlConnection.Update(filter) > 0;

                    filter.Id = Guid.NewGuid().ToString();

                    return _sqlConnection.Insert(filter) > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Returns every area for the language, materialised while the lock is held; on error it
        /// returns an empty list.
        /// </summary>
        public IEnumerable<Area> GetAreas(string languageCode)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Area>().Where(a => a.LanguageCode == languageCode).ToList();
                }
                catch (Exception)
                {
                    return new List<Area>();
                }
            }

        }

        /// <summary>
        /// Main areas are those whose IsMainArea value is positive.
        /// </summary>
        public IEnumerable<Area> GetMainAreas(string languageCode)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Area>().Where(a => a.LanguageCode == languageCode && a.IsMainArea > 0).ToList();
                }
                catch (Exception)
                {
                    return new List<Area>();
                }
            }
        }

        /// <summary>
        /// FirstOrDefault returns null when no area has this id in the language, so callers must
        /// handle null both here and on error.
        /// </summary>
        public Area GetArea(int areaId, string languageCode)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Area>().Where(a => a.LanguageCode == languageCode && a.AreaId == areaId).FirstOrDefault();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Matches the title exactly, with case counting, in the given language.
        /// </summary>
        public Area GetArea(string languageCode, string title)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Area>().Where(a => a.LanguageCode == languageCode && a.Title == title).FirstOrDefault();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// True only when a filter record exists and its hotel flag is positive.
        /// </summary>
        public bool AreHotelFiltersSet()
        {
            lock (locker)
            {
                try
                {
                    Filter filter = this.GetFilters();
                    return filter != null && filter.IsHotelSet > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// With no stored filter, or hotel filtering not switched on, every hotel in the language
        /// is returned.
        /// </summary>
        public IEnumerable<Hotel> GetHotelsFiltered(string languageCode, string longitude, string latitude)
        {
            lock (locker)
            {
                try
                {
                    var filter = this.GetFilters();
                    if (filter == null || filter.IsHotelSet <= 0)
                    {
                        return _sqlConnection.Table<Hotel>().Where(h => h.LanguageCode == languageCode).ToList();
                    }

                    // An empty search text skips the title test. Otherwise both sides are
                    // lowercased, so the match ignores case and may fall anywhere in the title.
                    bool dontSearctTitl = string.IsNullOrEmpty(filter.HotelSearchText);
                    // A price bound of zero or less turns that bound off. HotelRating works as a
                    // minimum reputation, so a rating of 3 keeps hotels whose reputation is 3 or
                    // more.
                    var result = _sqlConnection.Table<Hotel>().Where(h => h.LanguageCode == languageCode &&
                                                        (dontSearctTitl || h.Title.ToLower().Contains(filter.HotelSearchText.ToLower())) &&
                                                        (filter.HotelMinPrice <= 0 || filter.HotelMinPrice <= h.Price) &&
                                                        (filter.HotelMaxPrice <= 0 || filter.HotelMaxPrice >= h.Price) &&
                                                        filter.HotelRating <= h.Reputation).ToList();

                    // The distance test runs only when HotelDistance is positive and both
                    // coordinates are given. For example, DistanceTo returning 1.2 becomes 1200,
                    // which passes a HotelDistance of 1500.
                    if (filter.HotelDistance > 0 && !string.IsNullOrEmpty(longitude) && !string.IsNullOrEmpty(latitude))

                        result = result.Where(h => HelperFunctions.DistanceTo(latitude, longitude, h.Latitude, h.Longitude) * 1000 <= filter.HotelDistance).ToList();

                    // The areas list is compared with each hotel's MainAreaId, and the categories
                    // list with its Stars.
                    var hotelAreas = HelperFunctions.CommaSepStringToList(filter.HotelAreas);
                    var hotelCategories = HelperFunctions.CommaSepStringToList(filter.HotelCategories);

                    // An empty HotelAreas or HotelCategories list keeps every hotel; the amenity
                    // flags keep only hotels with that amenity. The result is lazy,
                    // so these checks run when the caller enumerates it, after the lock is
                    // released.
                    return result.Where(h => (string.IsNullOrEmpty(filter.HotelAreas) || hotelAreas.Contains(h.MainAreaId)) &&
                                             (string.IsNullOrEmpty(filter.HotelCategories) || hotelCategories.Contains(h.Stars)) &&
                                             (filter.HotelAmea == 0 || h.Amenities.Contains((int)Constants.Amenity.DisabledFacilities)) &&
                                             (filter.HotelPetFriendly == 0 || h.Amenities.Contains((int)Constants.Amenity.PetFriendly)) &&
                                             (filter.HotelConferenceRoom == 0 || h.Amenities.Contains((int)Constants.Amenity.ConferenceRoom)) &&
                                             (filter.HotelWifi == 0 || h.Amenities.Contains((int)Constants.Amenity.Wifi)));
                }
                catch (Exception)
                {
                    // Any exception while building the query gives an empty list instead of an
                    // error.
                    return new List<Hotel>();
                }
            }
        }

        /// <summary>
        /// Returns hotels for the language with no filtering, materialised inside the lock.
        /// </summary>
        public IEnumerable<Hotel> GetHotels(string languageCode)
        {
            lock (locker)
            {
                try
                {
                    return _sqlConnection.Table<Hotel>().Where(i => i.LanguageCode == languageCode).ToList();
                }
                catch (Exception)
                {
                    return new List<Hotel>();
                }
            }
        }
    }
}
