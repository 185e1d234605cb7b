/*
 * Shows entertainment as tabbed pages, one per category loaded from the database.
 * SetupViewpagerAdapter fills _categories and builds the pager adapter, and every later method
 * indexes _categories by ViewPager.CurrentItem, so category order is also page and tab order.
 * Selecting an Event page hides the subtitle and the search option. The current category decides
 * the list point type, the filter indicator and the category sent to the filters dialog.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Fragments;
using AthensGuide.Helpers;
using OsmSharp.IO.Json;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;
    using Constants = AthensGuide.Droid.Data.Constants;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EntertainmentActivity : ViewPagerActivityBase<FragmentEntertainment>
    {
        /// <summary>
        /// Filled only by SetupViewpagerAdapter; index i is page i of the pager and tab i of the
        /// tab strip.
        /// </summary>
        private List<GeneralCategory> _categories;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetMainContentView(Resource.Layout.ListParent);

            SetActionbarTitles(GetString(Resource.String.entertainment_title), string.Empty);
            SetupSearchBar();

            SetSearchBarColor(Helpers.GetColorFromResource(this, Resource.Color.toolbar_search_entertainment));
            SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.tabs_light_blue));     

            FiltersDesc.SetColors(Helpers.GetColorFromResource(this, Resource.Color.filters_desc_blue_light_bg), Helpers.GetColorFromResource(this, Resource.Color.filters_desc_blue_light_text));

            // Needs _categories, which only SetupViewpagerAdapter fills, so the adapter must
            // already be set up by this point or this line meets a null list.
            Tabs.SetItems(_categories.Select(c => c.Name).ToList(), ScreenSize.X);
        }

        protected override void ViewPagerOnPageSelected(object sender, ViewPager.PageSelectedEventArgs args)
        {
            base.ViewPagerOnPageSelected(sender, args);

            // Event pages have no search; leaving one shows search again, but the subtitle is not
            // restored here.
            if (_categories[ViewPager.CurrentItem].PointType == Constants.PointType.Event)
            {
                HideSubtitle();
                HideSearchOption();
            }
            else
            {
                ShowSearchOption();
            }
        }

        protected override PagerAdapterBase<FragmentEntertainment> SetupViewpagerAdapter()
        {
            // ToList reads every category before the connection is disposed at the end of the
            // using statement.
            using (var database = SqlConnection.GetDatabase())
                _categories = database.GetEntertainmentCategories(LanguageCode).ToList();

            return new PagerAdapterEntertainment(SupportFragmentManager, _categories);
        }

        protected override bool IsFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            // Decides whether newly chosen filters differ enough from the current ones to count as
            // a change.
            return HelperFunctions.IsEntertainmentFiltersChanged(currentFilters, newFilters);
        }

        /// <summary>
        /// Maps the selected category to the point type the list and filter indicator use:
        /// Company becomes EntertainmentCompany, Activity EntertainmentActivity, anything else
        /// EntertainmentEvent.
        /// </summary>
        protected override Constants.PointType GetListPointType()
        {
            switch (_categories[ViewPager.CurrentItem].PointType)
            {
                case Constants.PointType.Company:
                    return Constants.PointType.EntertainmentCompany;
                case Constants.PointType.Activity:
                    return Constants.PointType.EntertainmentActivity;
                default:
                    return Constants.PointType.EntertainmentEvent;
            }
        }

        protected override void UpdateFilterIndicator()
        {
            // Passes the current category as well, so the indicator reflects filters for that
            // category only.
            Helpers.UpdateIndicator(PagerAdapter.GetCurrentPageFilters(ViewPager.CurrentItem), GetListPointType(), FiltersIndicator, _categories[ViewPager.CurrentItem]);
        }

        protected override void ShowFilters()
        {
            // The dialog gets the current category as a JSON string and a flag saying it was
            // opened from the list.
            var intent = new Intent(this, typeof(AthensGuide.Droid.Dialogs.DialogEntertainmentFilters));
            intent.PutExtra("garmelor.extra.FILTERS_STARTED_FROM_LIST", true);
            intent.PutExtra("garmelor.extra.FILTERS_SHOW_CATEGORIES", JsonConvert.SerializeObject(_categories[ViewPager.CurrentItem]));
            StartActivity(intent);
        }
    }
}
