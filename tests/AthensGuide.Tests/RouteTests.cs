using System.Linq;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// A logged-in user's routes: the list, a route's stops and the route on the map.
    /// </summary>
    [Collection("device")]
    public class RouteTests
    {
        [Fact]
        public void ARoutesStopIsMarkedVisitedAndTheRouteShowsItsStopsOnTheMap()
        {
            var app = AppSession.LoggedIn();
            app.Run("tap menu_button", "tap nav_drawer_routes");
            Assert.StartsWith("== RoutesActivity", app.Screen);
            var title = app.Titles("Route_Title")[0];

            app.Run("item RouteList 0");
            Assert.Contains("chosen_route_title TextView \"" + title + "\"", app.Screen);
            // A one-line description is not cut, so nothing more is offered.
            Assert.DoesNotContain("show_more_less_button", app.Screen);
            var stops = app.Titles("RouteStopTitle");
            app.Run("tap RouteStopList/0/RouteStopVisitedButton", "back", "item RouteList 0");
            using (var db = app.OpenDatabase())
                Assert.Equal(new[] { true }, db.GetRouteStops(1).Where(s => s.Name == stops[0]).Select(s => s.Visited));

            app.Run("tap showMapOnCard");
            Assert.StartsWith("== MapActivity", app.Screen);
            Assert.Equal(stops.Length, app.Screen.Split('\n').Count(l => l.Trim().StartsWith("marker ")));

            // A long description starts cut at three lines, and the button shows and hides the rest.
            using (var db = app.OpenDatabase())
            {
                var route = db.GetRoute(1);
                route.Description = string.Join("\n", Enumerable.Repeat("A stop on the way through the old town.", 12));
                db.UpsertRoutes(new[] { route });
            }
            app.Run("back", "back", "item RouteList 0");
            Assert.Contains("(cut after 3 lines)\n        show_more_less_button TextView \"Show more\"", app.Screen);
            app.Run("tap show_more_less_button");
            Assert.Contains("town.\"\n        show_more_less_button TextView \"Show less\"", app.Screen);
            app.Run("tap show_more_less_button");
            Assert.Contains("(cut after 3 lines)\n        show_more_less_button TextView \"Show more\"", app.Screen);

            // Shown again from the routes list, the route lists its stops once and the button still opens it.
            app.Run("tap menu_button", "tap nav_drawer_routes", "item RouteList 0", "tap show_more_less_button");
            Assert.Equal(stops, app.Titles("RouteStopTitle"));
            Assert.Contains("town.\"\n        show_more_less_button TextView \"Show less\"", app.Screen);
        }

        [Fact]
        public void WithoutALoginTheRoutesScreenOpensEmptyAndLeavesTheScreenUnblocked()
        {
            var app = AppSession.AtMainMenu();
            app.Run("tap button_container_routes");
            Assert.StartsWith("== RoutesActivity", app.Screen);
            Assert.DoesNotContain("dialog:", app.Screen);
        }
    }
}
