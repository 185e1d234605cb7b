/*
 * Lists food and fun places as tabbed pages, one per base category loaded from the database.
 * SetupViewpagerAdapter fills _categories, OnCreate then builds the tabs from their names, and
 * later methods index _categories by ViewPager.CurrentItem. The filter indicator checks the
 * current filters against that category's subcategories. The filters dialog opens with the current
 * main category.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Dialogs;
using AthensGuide.Droid.Fragments;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;
    using Constants = AthensGuide.Droid.Data.Constants;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class FoodFunActivity : ViewPagerActivityBase<FragmentFoodFun>
    {
        /// <summary>
        /// Filled only by SetupViewpagerAdapter; its order is the page and tab order.
        /// </summary>
        private List<CategoryFoodFun> _categories;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetMainContentView(Resource.Layout.ListParent);

            SetActionbarTitles(GetString(Resource.String.eat_drink_title), string.Empty);
            SetupSearchBar();

            SetSearchBarColor(Helpers.GetColorFromResource(this, Resource.Color.toolbar_search_food_fun));
            SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.tabs_light_orange));

            FiltersDesc.SetColors(Helpers.GetColorFromResource(this, Resource.Color.filters_desc_orange_light_bg), Helpers.GetColorFromResource(this, Resource.Color.filters_desc_orange_light_text));
            // Needs _categories to be filled already by SetupViewpagerAdapter, or this line meets
            // a null list.
            Tabs.SetItems(_categories.Select(c => c.Name).ToList(), ScreenSize.X);
        }

        protected override PagerAdapterBase<FragmentFoodFun> SetupViewpagerAdapter()
        {
            using (var database = SqlConnection.GetDatabase())
                _categories = database.GetFoodFunBaseCategories(LanguageCode).ToList();

            return new PagerAdapterFoodFun(SupportFragmentManager, _categories);
        }

        protected override void UpdateFilterIndicator()
        {
            var filter = PagerAdapter.GetCurrentPageFilters(ViewPager.CurrentItem);
            using (var database = SqlConnection.GetDatabase())
            {
                // Subcategories are requested with the full language code resource, not
                // LanguageCode; when the result is null the indicator is left unchanged.
                var subcategories = database.GetFoodFunSubcategories(GetString(Resource.String.App_Full_Language_Code), _categories[ViewPager.CurrentItem].CategoryId);

                if (subcategories != null)
                {
                    var subcategoryIds = subcategories.Select(s => s.CategoryId).ToList();
                    Helpers.UpdateIndicator(filter, GetListPointType(), FiltersIndicator, subCategories: subcategoryIds);
                }
            }
        }

        protected override bool IsFiltersChanged(Filter currentFilters, Filter newFilters)
        {
            return HelperFunctions.IsFoodFunFiltersChanged(currentFilters, newFilters);
        }

        protected override Constants.PointType GetListPointType()
        {
            // Every page uses FoodAndFun, whatever category it shows.
            return Constants.PointType.FoodAndFun;
        }

        protected override void ShowFilters()
        {
            var intent = new Intent(this, typeof (DialogFoodFunFilters));
            // The dialog gets the current page's category id so it can show filters for it.
            intent.PutExtra("garmelor.extra.MAIN_CATEGORY", _categories[ViewPager.CurrentItem].CategoryId);
            intent.PutExtra("garmelor.extra.FILTERS_STARTED_FROM_LIST", true);
            StartActivity(intent);
        }
    }
}
