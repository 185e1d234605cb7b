/*
 * Shows the user's favourites as six icon tabs, one page per type in FavoriteFragmentTypes. The
 * filter description, bottom margin and divider are hidden because this screen has no filters.
 * Selecting a page only moves the tab highlight, and the map button opens a dialog for choosing
 * the map type instead of a map.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Dialogs;
using AthensGuide.Droid.Fragments;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class FavoritesActivity : ViewPagerActivityBase<FragmentFavorite>
    {
        /// <summary>
        /// Its order sets the page order, matches the icon lists by index and is read by
        /// GetListPointType, so adding or moving a type means changing the icon lists too.
        /// </summary>
        public static List<Constants.PointType> FavoriteFragmentTypes = new List<Constants.PointType>
        {
            Constants.PointType.Hotel,
            Constants.PointType.SeeDoFavourites,
            Constants.PointType.FoodFunFavourites,
            Constants.PointType.EntertainmentFavourites,
            Constants.PointType.ShoppingFavourites,
            Constants.PointType.UsefulInfoFavourites
        };
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetMainContentView(Resource.Layout.ListParent);

            SetActionbarTitles(GetString(Resource.String.title_favorites), string.Empty);

            SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.tabs_light_red));
            FiltersDesc.Visibility = ViewStates.Gone;
            FindViewById(Resource.Id.margin_bottom).Visibility = ViewStates.Gone;
            FindViewById(Resource.Id.list_parent_filters_divider).Visibility = ViewStates.Gone;

            // Each icon must sit at the same index as its type in FavoriteFragmentTypes; the two
            // icon lists and the type list hold six entries each.
            var iconResourcesList = new List<int>
            {
                Resource.Drawable.icon_favorites_see_monument,
                Resource.Drawable.icon_favorites_see_museum,
                Resource.Drawable.icon_favorites_see_venue,
                Resource.Drawable.icon_favorites_see_city,
                Resource.Drawable.icon_favorites_see_shopping,
                Resource.Drawable.icon_favorites_see_island
            };
            var selectedIconResourcesList = new List<int>
            {
                Resource.Drawable.icon_favorites_see_monument_selected,
                Resource.Drawable.icon_favorites_see_museum_selected,
                Resource.Drawable.icon_favorites_see_venue_selected,
                Resource.Drawable.icon_favorites_see_city_selected,
                Resource.Drawable.icon_favorites_see_shopping_selected,
                Resource.Drawable.icon_favorites_see_island_selected
            };

            Tabs.SetItems(selectedIconResourcesList, iconResourcesList, ScreenSize.X);
        }

        protected override void ShowMap()
        {
            StartActivity(typeof(DialogMapTypeSelect));

            // Whether the screen closes after starting the dialog depends on FinishOnLeave from
            // the base class.
            if (FinishOnLeave)
            {
                Finish();
            }
        }

        protected override void ViewPagerOnPageSelected(object sender, ViewPager.PageSelectedEventArgs pageSelectedEventArgs)
        {
            // Does not call the base handler; it only keeps the tab highlight in step with the
            // page.
            Tabs.SetSelectedItem(ViewPager.CurrentItem);
        }

        protected override PagerAdapterBase<FragmentFavorite> SetupViewpagerAdapter()
        {
            // ToList hands the adapter its own copy of the static list.
            return new PagerAdapterFavorites(SupportFragmentManager, FavoriteFragmentTypes.ToList());
        }

        protected override bool IsFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            // Every filter update is treated as a change.
            return true;
        }

        protected override Constants.PointType GetListPointType()
        {
            // The current page index maps straight to its favourite type.
            return FavoriteFragmentTypes[ViewPager.CurrentItem];
        }
    }
}
