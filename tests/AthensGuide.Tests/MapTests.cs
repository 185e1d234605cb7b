using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// The map screens: the main map of the chosen kinds and a list's map.
    /// </summary>
    [Collection("device")]
    public class MapTests
    {
        // The index of the marker the map shows at the coordinates given.
        private static string MarkerAt(AppSession app, string coordinates)
        {
            return app.Screen.Split('\n').Select(l => l.Trim()).First(l => l.StartsWith("marker ") && l.EndsWith(" " + coordinates)).Split(' ')[1];
        }

        [Fact]
        public void TheMainMapShowsTheNearbyPlacesAndAMarkerOpensItsPopupAndDetails()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap gomap_button");
            Assert.StartsWith("== MapActivity", app.Screen);

            // The hotel is in a cluster until the cluster is tapped.
            app.Run("marker 0");
            app.Run("marker " + MarkerAt(app, "37.9757,23.7352"));
            Assert.Contains("infobox_title TextView \"Square Grand Hotel\"", app.Screen);
            app.Run("tap infobox_linearLayout");
            Assert.StartsWith("== HotelDetailsActivity", app.Screen);
            Assert.Contains("textInfoDetailsTitle TextView \"Square Grand Hotel\"", app.Screen);
        }

        [Fact]
        public void AListsMapShowsItsItemsZoomsAndCentresOnMyLocation()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap button_see_do", "item viewpager 1", "tap gomap_button");
            Assert.StartsWith("== MapActivity", app.Screen);
            Assert.Equal(2, app.Screen.Split('\n').Count(l => l.Trim().StartsWith("marker ")));
            app.Run("marker " + MarkerAt(app, "37.9715,23.7290"));
            Assert.Contains("infobox_title TextView \"Museum of Ancient Pottery\"", app.Screen);

            Assert.Contains("zoom 14", app.Run("tap map_zoomin"));
            app.Run("location 37.9750 23.7300", "tap map_gps_button");
            Assert.Contains("centre 37.9750,23.7300", app.Screen);
        }
    
        [Fact]
        public void TheMapFiltersNarrowItsMarkersAndTheListButtonOpensTheList()
        {
            var app = AppSession.AtMainMenu();
            // From the events, the filter's results count the 4 events once, with the 10 other
            // entertainment places.
            app.Run("tap button_entertainment", "item viewpager 3", "tap gomap_button", "tap showfilter_button", "tap showResButton");
            Assert.Contains("txtSubtitle TextView \"14\"", app.Screen);

            app.Run("back", "back", "tap button_see_do", "item viewpager 4", "tap gomap_button");
            Assert.Equal(6, app.Screen.Split('\n').Count(l => l.Trim().StartsWith("marker ")));

            app.Run("tap showfilter_button", "tap areaLayout", "item dialog 0", "tap Done", "tap showResButton");
            Assert.StartsWith("== MapActivity", app.Screen);
            Assert.Equal(3, app.Screen.Split('\n').Count(l => l.Trim().StartsWith("marker ")));

            app.Run("tap golist_button");
            Assert.StartsWith("== SeeDoActivity", app.Screen);

            // Food subcategories kept from the list's filter are sent when the map's filter is applied.
            using (var db = app.OpenDatabase())
                db.SaveFoodFunFilters(0, new List<int>(), new List<int> { 111 }, 0, 0);
            app.Run("back", "tap button_food", "tap gomap_button", "tap showfilter_button", "tap showResButton");
            Assert.StartsWith("== MapActivity", app.Screen);
            Assert.Contains("marker 0 37.9758,23.7345", app.Screen);
        }
    }
}
