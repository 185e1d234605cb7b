/*
 * Lists See and Do content in a tabbed view pager whose pages come from the attraction
 * subcategories in the database. SetupViewpagerAdapter loads those subcategories, adds an "all"
 * tab and a day trip tab, sorts them and builds the pager adapter; OnCreate names the tabs from
 * the same list. The search icon and filter bar are hidden on the first page and shown on the
 * others, and the sort order chosen in the filter bar is passed to the pager adapter. The last
 * page is treated as the day trip list when picking the point type and the filter dialog options.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Views;

using AthensGuide.Data;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Activities;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using AthensGuide.Droid.Dialogs;
using AthensGuide.Droid.Views;
using AthensGuide.Droid.Fragments;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Activities
{    
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class SeeDoActivity : ViewPagerActivityBase <FragmentSeeDo> 
	{
		/// <summary>
		/// Tabs in page order; it is assigned only in SetupViewpagerAdapter, so that must have run
		/// before Tabs.SetItems in OnCreate reads it.
		/// </summary>
		private List<SubCategory> _categories;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            SetMainContentView(Resource.Layout.layout_list_viewpager);
            SetActionbarTitles(GetString(Resource.String.seeandDoTab), string.Empty);

            SetupSearchBar();

            SetSearchBarColor(Helpers.GetColorFromResource(this, Resource.Color.dark_red));
            SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.dark_red));

            FiltersDesc.SetColors(Helpers.GetColorFromResource(this, Resource.Color.gray_filters_activity_list_bar_seedo_backround), 
                Helpers.GetColorFromResource(this, Resource.Color.customer_favorites_dark_red));
            FiltersDesc.Setup(true);
            // The cast gives null if PagerAdapter is another adapter type, and the sort change is
            // then dropped.
            FiltersDesc.SortItemChanged += (Constants.ListSortOrder sortOrder) =>
            {
                PagerAdapterSeeDo adapter = PagerAdapter as PagerAdapterSeeDo;
                if (adapter != null)
                {
                    adapter.SortingChanged(sortOrder);
                }
            };

            Tabs.SetItems(_categories.Select(c => c.Name).ToList(), ScreenSize.X);
            FindViewById(Resource.Id.iv_list_search).Visibility = ViewStates.Gone;
            // Starts in the state for page 0, where ViewPagerOnPageSelected also hides both.
            FiltersDesc.Visibility = ViewStates.Gone;
        }

        protected override void ViewPagerOnPageSelected(object sender, Android.Support.V4.View.ViewPager.PageSelectedEventArgs args)
        {
            base.ViewPagerOnPageSelected(sender, args);

            FindViewById(Resource.Id.iv_list_search).Visibility = args.Position > 0 ? ViewStates.Visible : ViewStates.Gone;
            FiltersDesc.Visibility = args.Position > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override Adapters.PagerAdapterBase <FragmentSeeDo> SetupViewpagerAdapter()
        {
            using (Database db = SqlConnection.GetDatabase())
            {
                _categories = db.GetSubCategories(LanguageCode, Constants.CategoryIds.Attractions).ToList();
            }

            // The "all" tab gets SortOrder 0 and the day trip tab gets 13. OrderBy keeps equal
            // keys in their current order, so "all" stays first even if a database subcategory
            // also has 0. The day trip tab is last only while no subcategory has a SortOrder above
            // 13, which GetListPointType and ShowFilters rely on.
            _categories.Insert(0, new SubCategory() { Name = GetString(Resource.String.tab_all), SortOrder = 0 });
            _categories.Add(new SubCategory() { Name = GetString(Resource.String.day_trip_category), SortOrder = 13 });

            if (_categories != null)
            {
                _categories = _categories.OrderBy(p => p.SortOrder).ToList();
            }

            PagerAdapterSeeDo adapter = new PagerAdapterSeeDo(SupportFragmentManager, _categories);
            return adapter;
        }

        protected override bool IsFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            return HelperFunctions.IsSeeDoFiltersChanged(currentFilters, newFilters);
        }

        protected override Constants.PointType GetListPointType()
        {
            // The last page is the day trip (activities) list; the others list attractions.
            if (ViewPager.CurrentItem == PagerAdapter.Count - 1)
            {
                return Constants.PointType.SeeDoActivity;
            }

            return Constants.PointType.SeeDoAttraction;
        }

        protected override void UpdateFilterIndicator()
        {
            // The indicator shows the filters of the current page, read for the point type of that
            // page.
            Helpers.UpdateIndicator(PagerAdapter.GetCurrentPageFilters(ViewPager.CurrentItem), GetListPointType(), FiltersIndicator);
        }

		protected override void ShowFilters()
		{
			var intent = new Intent(this, typeof(DialogSeeDoFilters));
			intent.PutExtra (Constants.EXTRA_FILTERS_STARTED_FROM_LIST, true);
		    // The dialog is asked to show categories only on the last (day trip) page.
		    intent.PutExtra(Constants.EXTRA_FILTERS_SHOW_CATEGORIES, ViewPager.CurrentItem == ViewPager.Adapter.Count - 1); 
            StartActivity(intent);
		}
	}
}
