/*
 * Drives the app through text commands run by AppSession ("tap", "item", "type", "location",
 * "back") and checks the screen text each command returns. Every test starts at the main menu from
 * its own copy of the English data directory. The tests belong to the "device" collection, so they
 * share one replacement server and never run in parallel. The browsing steps repeat: open a list,
 * read its titles with Titles, set filters in a dialog, search, clear, then open an entry. Titles
 * picks the quoted text from each screen line that names the view id followed by " TextView".
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// Browsing the lists from the main menu, on content synced from the replacement server.
    /// </summary>
    [Collection("device")]
    public class BrowsingTests
    {
        [Fact]
        public void HotelsAreFilteredByMainAreaStarsAndAmenitiesSearchedAndOpened()
        {
            // Through AtMainMenu, each test works on a fresh copy of the data directory, so its
            // filters and searches stay in that copy.
            var app = AppSession.AtMainMenu();
            // The hotels list is reached through the filter dialog's apply button, as the next
            // assertion shows; the location is set first so distances can be measured from it.
            app.Run("location 37.9660 23.7250", "tap button_container_hotels", "tap dialog_filter_hotels_btn");
            Assert.StartsWith("== HotelsActivity", app.Screen);
            // With the dialog's defaults, all four hotels of the synced content are listed.
            Assert.Equal(4, app.Titles("textViewA").Length);
            // The location given at the main menu is the one the distances are measured from.
            Assert.Contains("FiltersDescriptionSortTv TextView \"Distance from you\"", app.Screen);

            // The search narrows the list to titles matching the typed text.
            app.Run("tap layoutSearch", "type txtSearch grand");
            Assert.Equal(new[] { "Square Grand Hotel" }, app.Titles("textViewA"));
            // Typing an empty text clears the search, so the filters below start from the full
            // list.
            app.Run("type txtSearch ");

            // Two star ratings and areas 0 to 2 are chosen; the description lists them as "3
            // areas, 5*, 4*", highest rating first although 4 was tapped first.
            app.Run("tap showfilter_button", "tap filter_stars_4", "tap filter_stars_5",
                "tap dialog_filter_all_areas_btn", "item dialog 0", "item dialog 1", "item dialog 2", "tap Done", "tap dialog_filter_hotels_btn");
            Assert.Contains("FiltersDescriptionDescTv TextView \"Filters: 3 areas, 5*, 4*\"", app.Screen);
            // The titles are sorted before comparing, so only which hotels remain is checked, not
            // their order.
            Assert.Equal(new[] { "Olive Tree Hotel", "Square Grand Hotel" }, app.Titles("textViewA").OrderBy(t => t));

            // The pet-friendly amenity is added to the stars and areas already chosen, leaving one
            // of the two hotels.
            app.Run("tap showfilter_button", "tap dialog_button_pet_friendly", "tap dialog_filter_hotels_btn");
            Assert.Equal(new[] { "Square Grand Hotel" }, app.Titles("textViewA"));
            // Row 0 is the only hotel left, so its details screen must show that title.
            app.Run("item hotels_list 0");
            Assert.StartsWith("== HotelDetailsActivity", app.Screen);
            Assert.Contains("textInfoDetailsTitle TextView \"Square Grand Hotel\"", app.Screen);
        }

        [Fact]
        public void SeeDoDayTripsAreSortedByDistanceFilteredByCategorySearchedAndOpened()
        {
            var app = AppSession.AtMainMenu();
            // Pager page 4 is opened, and its titles are read in the default order before any sort
            // is chosen.
            app.Run("tap button_see_do", "item viewpager 4");
            var recommendedFirst = app.Titles("Attraction_Activity_Title");
            Assert.Equal(6, recommendedFirst.Length);

            // Spinner entry 1 switches the sort to distance.
            app.Run("item FiltersDescriptionSortSpin 1");
            var byDistance = app.Titles("Attraction_Activity_Title");
            // Each distance text starts with a number followed by a space; it is parsed with the
            // invariant culture, so a text such as "1.2 ..." reads as 1.2 on any machine.
            var distances = app.Titles("Attraction_Activity_Distance").Select(d => double.Parse(d.Split(' ')[0], CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(recommendedFirst.OrderBy(t => t), byDistance.OrderBy(t => t));
            // Together with the set check above, this proves the sort reordered the same six
            // titles instead of leaving them as they were.
            Assert.NotEqual(recommendedFirst, byDistance);
            Assert.Equal(distances.OrderBy(d => d), distances);

            // Areas 0 to 2 and category 2 are chosen, and then the dialog is applied with its
            // apply button.
            app.Run("tap showfilter_button", "tap DialogFiltersAreasButton", "item dialog 0", "item dialog 1", "item dialog 2", "tap Done",
                "tap DialogSeeDoCategoryButton", "item dialog 2", "tap OK", "tap dialog_select_map_type_apply_button");
            Assert.Equal(new[] { "Old Town Walking Tour", "Street Food Tour" }, app.Titles("Attraction_Activity_Title"));
            Assert.Contains("FiltersDescriptionDescTv TextView \"Filters: 3 areas, 1 category\"", app.Screen);

            app.Run("tap layoutSearch", "type txtSearch food");
            Assert.Equal(new[] { "Street Food Tour" }, app.Titles("Attraction_Activity_Title"));
            // After the search is cleared, the filter still holds, so row 1 is "Street Food Tour",
            // the second title asserted above.
            app.Run("type txtSearch ", "item listview 1");
            Assert.StartsWith("== ActivityDetailsActivity", app.Screen);
            Assert.Contains("textInfoDetailsTitle TextView \"Street Food Tour\"", app.Screen);
        }

        [Fact]
        public void FoodFunIsFilteredByAreaClearedSearchedAndOpened()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap button_food");
            var all = app.Titles("header");
            // At least two places are needed, because the test later opens the second one.
            Assert.True(all.Length >= 2);

            // Keeping only area 0 leaves a single taverna.
            app.Run("tap showfilter_button", "tap filters_areas", "item dialog 0", "tap Done", "tap filters_apply");
            Assert.Equal(new[] { "Three Brothers Taverna" }, app.Titles("header"));

            app.Run("tap showfilter_button", "tap filters_clear", "tap filters_apply");
            // Clearing the filters restores the full list in its original order.
            Assert.Equal(all, app.Titles("header"));

            app.Run("tap layoutSearch", "type txtSearch fish");
            Assert.Equal(new[] { "Blue Fish Seafood" }, app.Titles("header"));
            app.Run("type txtSearch ");
            // An empty search also restores the list exactly.
            Assert.Equal(all, app.Titles("header"));

            // Row 1 opens the place whose title was second in the saved full list.
            app.Run("item list_hr 1");
            Assert.StartsWith("== CompanyDetailsActivity", app.Screen);
            Assert.Contains("textInfoDetailsTitle TextView \"" + all[1] + "\"", app.Screen);
        }

        [Fact]
        public void ShoppingIsFilteredByCategoryClearedSearchedAndOpened()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap button_shopping");
            var all = app.Titles("header");
            // At least two shops must be listed for the filter and search steps below to narrow
            // anything.
            Assert.True(all.Length >= 2);
            // The first location found reloads the list with distances from it.
            Assert.Contains("FiltersDescriptionSortTv TextView \"Distance from you\"", app.Run("location 37.9660 23.7250"));

            // Category 1 alone leaves a single shop, and the description counts one category.
            app.Run("tap showfilter_button", "tap categories", "item dialog 1", "tap OK", "tap apply_filters");
            Assert.Equal(new[] { "Souvenir Corner" }, app.Titles("header"));
            Assert.Contains("FiltersDescriptionDescTv TextView \"Filters: 1 category\"", app.Screen);

            app.Run("tap showfilter_button", "tap clear_filters", "tap apply_filters");
            Assert.Equal(all, app.Titles("header"));

            app.Run("tap layoutSearch", "type txtSearch sandal");
            Assert.Equal(new[] { "Leather Sandals Workshop" }, app.Titles("header"));

            // With the search cleared, row 0 of this list is the first title saved at the start.
            app.Run("type txtSearch ", "item lvFavorites 0");
            Assert.StartsWith("== CompanyDetailsActivity", app.Screen);
            Assert.Contains("textInfoDetailsTitle TextView \"" + all[0] + "\"", app.Screen);
        }
    
        [Fact]
        public void UsefulInfoTabsListTheirPlacesAreFilteredByCategoryClearedAndMapped()
        {
            var app = AppSession.AtMainMenu();
            // The second tab is read first so that its list can be compared after filters are set
            // on the first tab.
            app.Run("tap button_useful_info", "item viewpager 2");
            var secondPlaces = app.Titles("Attraction_Activity_Title");
            app.Run("item viewpager 1");
            var firstPlaces = app.Titles("Attraction_Activity_Title");
            Assert.Equal(new[] { "Central General Hospital", "Old Town Pharmacy" }, firstPlaces.OrderBy(t => t));
            // The second tab shows three places that the first tab does not list.
            Assert.Equal(3, secondPlaces.Except(firstPlaces).Count());

            // Category 1 and areas 0 to 2 are chosen; the description counts "3 areas, 1
            // category".
            app.Run("tap showfilter_button", "tap btn_useful_info_filters_category", "item dialog 1", "tap OK",
                "tap btn_useful_info_filters_area", "item dialog 0", "item dialog 1", "item dialog 2", "tap Done", "tap btn_useful_info_filters_apply");
            Assert.Equal(new[] { "Old Town Pharmacy" }, app.Titles("Attraction_Activity_Title"));
            Assert.Contains("FiltersDescriptionDescTv TextView \"Filters: 3 areas, 1 category\"", app.Screen);

            // The category chosen under this tab leaves the other tab's places.
            app.Run("item viewpager 2");
            Assert.Equal(secondPlaces, app.Titles("Attraction_Activity_Title"));

            app.Run("item viewpager 1", "item FragmentUsefulInfo_listView 0");
            Assert.StartsWith("== AttractionDetailsActivity", app.Screen);
            Assert.Contains("textInfoDetailsTitle TextView \"Old Town Pharmacy\"", app.Screen);

            // Back returns to the filtered list, and clearing plus applying restores the first
            // tab's titles in the same order.
            app.Run("back", "tap showfilter_button", "tap btn_useful_info_filters_clear", "tap btn_useful_info_filters_apply");
            Assert.Equal(firstPlaces, app.Titles("Attraction_Activity_Title"));

            app.Run("item viewpager 0");
            var services = app.Titles("header");
            // Page 0 lists two services under the "header" id.
            Assert.Equal(2, services.Length);
            app.Run("tap gomap_button");
            // The map prints one line starting with "marker " for each place, so two services give
            // two markers.
            Assert.Equal(2, app.Screen.Split('\n').Count(l => l.Trim().StartsWith("marker ")));
            app.Run("back");
            Assert.Equal(services, app.Titles("header"));
        }

        [Fact]
        public void EntertainmentTabsListTheirPlacesAreFilteredByAreaClearedAndMapped()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap button_entertainment");
            // Pages 0 to 2 list activities and pages 4 and 5 list companies, each showing two
            // places; page 3 is not a list and is skipped.
            foreach (var page in new[] { 0, 1, 2, 4, 5 })
            {
                app.Run("item viewpager " + page);
                Assert.Equal(2, app.Titles(page < 3 ? "Attraction_Activity_Title" : "header").Length);
            }

            // On page 4, keeping area 0 leaves one club, and the subtitle shows that count.
            app.Run("item viewpager 4", "tap showfilter_button", "tap filters_btnAreas", "item dialog 0", "tap Done", "tap dialogBase_applyFilterBtn");
            Assert.Equal(new[] { "Harbour Jazz Club" }, app.Titles("header"));
            Assert.Contains("txtSubtitle TextView \"1\"", app.Screen);
            Assert.Contains("FiltersDescriptionDescTv TextView \"Filters: 1 area\"", app.Screen);

            app.Run("item list_view 0");
            Assert.StartsWith("== CompanyDetailsActivity", app.Screen);
            Assert.Contains("textInfoDetailsTitle TextView \"Harbour Jazz Club\"", app.Screen);

            // Resetting and applying brings both companies back.
            app.Run("back", "tap showfilter_button", "tap dialogBase_resetFilterBtn", "tap dialogBase_applyFilterBtn");
            Assert.Equal(2, app.Titles("header").Length);

            app.Run("item viewpager 0", "tap gomap_button");
            Assert.Equal(2, app.Screen.Split('\n').Count(l => l.Trim().StartsWith("marker ")));
            app.Run("back");
            Assert.Equal(2, app.Titles("Attraction_Activity_Title").Length);

            // A kept company subcategory is counted on the companies' page, not on the activities'.
            using (var db = app.OpenDatabase())
                db.SaveEntertainmentFilters(0, new List<int>(), new List<int> { 151 }, new List<int>(), new List<int>());
            app.Run("item viewpager 4");
            // Page 4 shows the filter saved in the database.
            Assert.Contains("FiltersDescriptionDescTv TextView \"Filters: 1 category\"", app.Screen);
            app.Run("item viewpager 0");
            // The activities page shows no filter description line at all.
            Assert.DoesNotContain("FiltersDescriptionDescTv", app.Screen);
        }

        [Fact]
        public void ACalendarDayShowsItsEventsWhichTheCategoryFilterNarrowsAndOpens()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap button_entertainment", "item viewpager 3");
            // The server's events start 2 (a concert), 5 (a play) and 12 days (a concert) after today.
            var concert = System.DateTime.Today.AddDays(2);
            // When the concert day falls in next month, the calendar is moved forward one month
            // first.
            if (concert.Month != System.DateTime.Today.Month)
                app.Run("tap calendar_next_button");
            // The grid begins on Sunday, because DayOfWeek.Sunday is 0; for a month that starts on
            // a Wednesday (3), day 5 lands in cell 3 + 5 - 1 = 7.
            var cell = (int)new System.DateTime(concert.Year, concert.Month, 1).DayOfWeek + concert.Day - 1;
            app.Run("item calendar_grid " + cell);
            Assert.Equal(new[] { "Summer Jazz Night" }, app.Titles("event_title"));

            app.Run("tap showfilter_button", "tap filters_btnCatOffers", "item dialog 1", "tap OK",
                "tap filters_btnAreas", "item dialog 0", "item dialog 1", "item dialog 2", "tap Done", "tap dialogBase_applyFilterBtn");
            // With category 1 chosen, the concert no longer appears on its day.
            Assert.Empty(app.Titles("event_title"));

            // The category choice is changed again while the areas stay set, and the same day is
            // picked again to read its events.
            app.Run("tap showfilter_button", "tap filters_btnCatOffers", "item dialog 0", "item dialog 1", "tap OK", "tap dialogBase_applyFilterBtn");
            app.Run("item calendar_grid " + cell);
            Assert.Equal(new[] { "Summer Jazz Night" }, app.Titles("event_title"));
            // Row 0 is the only event listed, so its details screen must show the concert's title.
            app.Run("item events_list 0");
            Assert.StartsWith("== EventDetailsActivity", app.Screen);
            Assert.Contains("textInfoDetailsTitle TextView \"Summer Jazz Night\"", app.Screen);
        }
    }
}
