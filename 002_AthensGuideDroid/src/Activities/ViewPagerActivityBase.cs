/*
 * Base for screens that page through one fragment per tab, using a ViewPager, a tab strip and a
 * filter description. SetMainContentView reads the screen size, finds the filter views and sets up
 * paging with the adapter from SetupViewpagerAdapter, so subclass data is loaded there. On each
 * resume the saved filters are read from the database. When IsFiltersChanged reports a difference
 * from the last applied filters, the pages reload and the header views refresh. A location
 * listener runs between resume and stop until the first fix arrives. Tabs and pager stay in step:
 * a tab click moves the pager, and the page-selected handler marks the tab.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Support.V4.View;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Fragments;
using AthensGuide.Droid.Views;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;
    using PointType = AthensGuide.Helpers.Constants.PointType;

    public abstract class ViewPagerActivityBase<TFragmentType> : ActionBarActivityBase
        where TFragmentType : Android.Support.V4.App.Fragment, IPageFragment
    {
        #region variables

        protected ViewPager ViewPager;
        /// <summary>
        /// Filled with the display size in pixels when the content view is set.
        /// </summary>
        protected Android.Graphics.Point ScreenSize = new Android.Graphics.Point();
        protected SlidingMenuView Tabs;
        protected PagerAdapterBase<TFragmentType> PagerAdapter;
        protected FiltersDescriptionView FiltersDesc;
        protected View FiltersIndicator;
        /// <summary>
        /// Filters last applied to the pages; null until the first resume, where it is compared
        /// with the stored filters.
        /// </summary>
        protected Filter CurrentFilters;

        #endregion

        #region base methods

        protected abstract PagerAdapterBase<TFragmentType> SetupViewpagerAdapter();
        protected abstract bool IsFiltersChanged(Filter currentFilters, Filter newFilters);

        protected override void SetMainContentView(int layoutResourceId)
        {
            base.SetMainContentView(layoutResourceId);

            // Read before paging is set up, so subclasses can size their tabs from it.
            WindowManager.DefaultDisplay.GetSize(ScreenSize);
            FiltersDesc = FindViewById<FiltersDescriptionView>(Resource.Id.listFiltersDesc);
            FiltersIndicator = FindViewById(Resource.Id.filtersIndicator);
            // Builds the adapter through the subclass's SetupViewpagerAdapter, so subclass data is
            // ready once this returns.
            SetupPaging();
        }

        protected override void ShowMap()
        {
            // Guards against calls that arrive before paging has been set up.
            if (PagerAdapter == null)
                return;
            PagerAdapter.ShowMap(ViewPager.CurrentItem);
        }

        protected override void SearchAction(string searchText)
        {
            if (PagerAdapter == null)
                return;
            PagerAdapter.FilterItems(searchText, ViewPager.CurrentItem);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Location is requested only while none is known; removing the handler before adding
            // it keeps a single subscription across repeated resumes.
            if (LocationListenerSingleton.Instance.CurrentLocation == null)
            {
                LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
                LocationListenerSingleton.Instance.LocationChanged += LocationFound;
                LocationListenerSingleton.Instance.RequestUpdates(this);
            }

            Filter filters;
            using (var db = SqlConnection.GetDatabase())
            {
                filters = db.GetFilters();
            }
            // Favourites are refreshed on every resume, even when the filters are unchanged.
            PagerAdapter.SetFavorites();
            // Comparing with the last applied filters skips reloading the pages when nothing has
            // changed.
            if (IsFiltersChanged(CurrentFilters, filters))
            {
                CurrentFilters = filters;
                PagerAdapter.FiltersChanged();
                HideSearchBar();
                PagerAdapter.ChangeTitle(ViewPager.CurrentItem);
                UpdateFiltersDescription();
                UpdateFilterIndicator();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Listening stops with the screen; the next resume subscribes again if there is still
            // no location.
            LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
            LocationListenerSingleton.Instance.RemoveUpdates();
            GC.Collect(GC.MaxGeneration);
        }

        protected abstract PointType GetListPointType();

        #endregion

        #region listener methods

        /// <summary>
        /// Keeps the title, tab, description and indicator in step with the page now shown; an open
        /// search bar is closed first.
        /// </summary>
        protected virtual void ViewPagerOnPageSelected(object sender, ViewPager.PageSelectedEventArgs pageSelectedEventArgs)
        {
            HideSearchBar();
            PagerAdapter.ChangeTitle(ViewPager.CurrentItem);
            Tabs.SetSelectedItem(ViewPager.CurrentItem);
            UpdateFiltersDescription();
            UpdateFilterIndicator();
        }

        protected virtual void TabsOnItemClicked(int pagePos)
        {
            // Animated change; the resulting PageSelected event updates the tab selection.
            ViewPager.SetCurrentItem(pagePos, true);
        }

        /// <summary>
        /// Updates the filter indicator (Used for colored filter button)
        /// </summary>
        protected virtual void UpdateFilterIndicator()
        {
        }

        #endregion

        #region private methods

        void SetupPaging()
        {
            ViewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            ViewPager.Adapter = PagerAdapter = SetupViewpagerAdapter();
            ViewPager.PageSelected += ViewPagerOnPageSelected;
            Tabs = FindViewById<SlidingMenuView>(Resource.Id.slidingMenu);
            Tabs.ItemClicked += TabsOnItemClicked;
            // After a 300 ms pause, the title, description and indicator are set for the first
            // page.
            Task.Factory.StartNew(() =>
                                      {
                                          System.Threading.Thread.Sleep(300); //wait for ui to load properly
                                          PagerAdapter.ChangeTitle(ViewPager.CurrentItem);
                                          UpdateFiltersDescription();
                                          UpdateFilterIndicator();
                                      });
        }

        void UpdateFiltersDescription()
        {
            if (FiltersDesc == null)
                return;
            // Filters and location are read on the calling thread, and only the view update is
            // posted to the UI thread, so the delayed task can call this.
            var filters = PagerAdapter.GetCurrentPageFilters(ViewPager.CurrentItem);
            bool useCityCenter = Helpers.ShouldUseCityCenter(LocationListenerSingleton.Instance.CurrentLocation);
            RunOnUiThread(() =>
                              {
                                  FiltersDesc.UpdateDescription(filters, useCityCenter, GetListPointType());
                              });
        }

        void LocationFound(Android.Locations.Location loc)
        {
            // Only the first fix is needed, so updates stop as soon as one arrives. The pages are
            // then reloaded with it.
            LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
            LocationListenerSingleton.Instance.RemoveUpdates();
            RunOnUiThread(() =>
            {
                PagerAdapter.FiltersChanged();
                PagerAdapter.ChangeTitle(ViewPager.CurrentItem);
                UpdateFiltersDescription();
            });
        }

        #endregion
    }
}
