/*
 * Shows the useful-info categories as swipeable pages with matching tabs, in this section's
 * colours. The base class's SetMainContentView calls SetupViewpagerAdapter, which loads the
 * categories for the current language into _categories. OnCreate then labels the tabs from that
 * list, so the tab setup must run after SetMainContentView. The current page index selects the
 * category used for the filter indicator, the list point type and the filter dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Dialogs;
using AthensGuide.Droid.Fragments;
using AthensGuide.Droid.Views;
using AthensGuide.Helpers;
using OsmSharp.IO.Json;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;
    using PointType = AthensGuide.Helpers.Constants.PointType;

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class UsefulInfoActivity : ViewPagerActivityBase<FragmentUsefulInfo>
    {
        /// <summary>
        /// One entry per pager page, in page order, so ViewPager.CurrentItem indexes it.
        /// </summary>
        List<GeneralCategory> _categories;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetMainContentView(Resource.Layout.ContentUsefulInfo);

            SetActionbarTitles(GetString(Resource.String.useful_info), string.Empty);
            SetupSearchBar();
            SetSearchBarColor(Helpers.GetColorFromResource(this, Resource.Color.actionbar_end_useful_info));
            SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.tabs_end_useful_info));
            FiltersDesc.SetColors(Helpers.GetColorFromResource(this, Resource.Color.filter_text_color_useful_info), Helpers.GetColorFromResource(this, Resource.Color.filter_text_border_color_useful_info));
            // The tab labels are the category names, laid out against the screen width read by the
            // base class.
            Tabs.SetItems(_categories.Select(c=>c.Name).ToList(),ScreenSize.X);
        }

        protected override PagerAdapterBase<FragmentUsefulInfo> SetupViewpagerAdapter()
        {
            using (var db = SqlConnection.GetDatabase())
            {
                // Read once when the adapter is built; the same list backs both the adapter and
                // the tabs.
                _categories = db.GetUsefulInfoCategories(LanguageCode).ToList();
            }
            return new PagerAdapterUsefulInfo(SupportFragmentManager, _categories);
        }

        protected override void ViewPagerOnPageSelected(object sender, ViewPager.PageSelectedEventArgs args)
        {
            base.ViewPagerOnPageSelected(sender, args);
        }

        protected override void UpdateFilterIndicator()
        {
            // The indicator reflects the current page's filters, its point type and its category.
            Helpers.UpdateIndicator(PagerAdapter.GetCurrentPageFilters(ViewPager.CurrentItem), GetListPointType(), FiltersIndicator, _categories[ViewPager.CurrentItem], null);
        }

        protected override bool IsFiltersChanged(Filter currentFilters, Filter newFilters) { return HelperFunctions.IsUsefulInfoFiltersChanged(currentFilters, newFilters); }

        protected override PointType GetListPointType()
        {
            // The attraction categories list useful-info attractions, the others companies.
            if (_categories[ViewPager.CurrentItem].PointType == PointType.Attraction)
                return PointType.UsefulInfoAttraction;
            return PointType.UsefulInfoCompany;
        }

        protected override void ShowFilters()
        {
            var intent = new Intent(this, typeof (DialogUsefulInfoFilters));
            intent.PutExtra(Data.Constants.ExtrasKeyFiltersStartedFromList, true);
            // The current category is sent to the filter dialog as JSON, with a flag marking that
            // the dialog was opened from a list.
            intent.PutExtra(Data.Constants.ExtrasKeyFitlersShowCategories, JsonConvert.SerializeObject(_categories[ViewPager.CurrentItem]));
            StartActivity(intent);
        }
    }
}
