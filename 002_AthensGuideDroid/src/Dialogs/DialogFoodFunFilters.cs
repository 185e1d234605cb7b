/*
 * Shows the food and fun filter screen for one main category taken from the launch intent, with
 * distance buttons, an areas picker, a subcategory picker and a price range slider. OnCreate sets
 * the layout and binds the views, then loads the saved filters and the category's subcategories
 * from the local database into them. Edits are held in fields until Apply saves them for that
 * category and closes the screen, and Clear writes default values and reloads. The slider handlers
 * keep the lower and upper prices at least 10 apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using RangeSlider;
using Filter = AthensGuide.Business.Models.Filter;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/NoTitleDialog")]
    public class DialogFoodFunFilters : DialogFiltersBase
    {
        /// <summary>
        /// Top of the price range; it is the starting upper price and the upper value that Clear
        /// saves.
        /// </summary>
        private const int MaxPrice = 200;

        private string _languageCode;
        /// <summary>
        /// Main category from the intent, -1 when the extra is missing; it decides which
        /// subcategories are loaded and which category Apply saves for.
        /// </summary>
        private int _categoryId;
        /// <summary>
        /// Chosen price bounds, stored as whole numbers by the slider handlers.
        /// </summary>
        private float _minPrice;
        private float _maxPrice = MaxPrice;
        private List<int> _selectedSubCategories;
        /// <summary>
        /// Ids of the ticked subcategories, narrowed on load to those still present in _categories.
        /// </summary>
        private List<int> _selectedCategoryIds;
        /// <summary>
        /// Subcategories of the main category, reloaded each time the filters are read.
        /// </summary>
        private List<CategoryFoodFun> _categories;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The language code and the category are read before the data load, which uses both.
            _languageCode = GetString(Resource.String.App_Full_Language_Code);
            _categoryId = Intent.GetIntExtra("garmelor.extra.MAIN_CATEGORY", -1);
            SetFiltersView(Resource.Layout.DialogFoodFunFilters);

            // UI Bindings
            UiBindings();

            // set title
            FindViewById<TextView>(Resource.Id.filters_title).Text = GetString(Resource.String.str_food_fun);

            // Runs after UiBindings so that the distance buttons exist and the slider range is
            // already set when the saved prices are applied.
            RetrieveFiltersAndUpdateUi();
        }

        private void ApplyFilters()
        {
            using (var db = SqlConnection.GetDatabase())
            {
                // Saves distance and areas from the base class together with subcategories and
                // prices for the current main category, then closes.
                db.SaveFoodFunFiltersForBaseCategory(_categoryId, SelectedDistance, 
                    SelectedAreaIds, _selectedCategoryIds, _minPrice, _maxPrice);
            }
            Finish();
        }

        private void RetrieveFiltersAndUpdateUi()
        {
            Filter filters;
            using (var db = SqlConnection.GetDatabase())
            {
                // A missing filters row falls back to a default Filter, so the loading below
                // always has values to work with.
                filters = db.GetFilters() ?? new Filter();
                // Subcategories are loaded on the same connection so that the saved selection can
                // be checked against them.
                _categories = db.GetFoodFunSubcategories(_languageCode, _categoryId).ToList();
            }

            SelectedDistance = filters.FoodFunDistance;
            ApplyFilterDistance();

            // only keep the valid selected ids
            _selectedCategoryIds = _categories.Select(sc => sc.CategoryId)
                .Intersect(HelperFunctions.CommaSepStringToList(filters.FoodFunSubCategories)).ToList();
            // The label counts the intersected list: Intersect keeps stored ids that are current
            // subcategories, in subcategory order and without duplicates, so stored 3,7,9 against
            // subcategories 3,9,12 gives 3 and 9.
            UpdateCategoriesUi();

            SelectedAreaIds = HelperFunctions.CommaSepStringToList(filters.FoodFunAreas);
            UpdateAreasUi();

            _minPrice = filters.FoodFunMinPrice;
            // A stored upper price of zero or less keeps the current upper price, which is
            // MaxPrice on first load.
            _maxPrice = filters.FoodFunMaxPrice > 0 ? filters.FoodFunMaxPrice : _maxPrice;
            // The slider shows the loaded bounds inside the range fixed in UiBindings.
            RangeSliderView priceSlider = FindViewById<RangeSliderView>(Resource.Id.filter_price_slider);
            priceSlider.LeftValue = _minPrice;
            priceSlider.RightValue = _maxPrice;
        }

        private void UiBindings()
        {
            using (var btnClear = FindViewById(Resource.Id.filters_clear))
            {
                btnClear.Click += ClearFilters;
            }

            using (var btnApply = FindViewById(Resource.Id.filters_apply))
            {
                btnApply.Click += (sender, args) => ApplyFilters();
            }

            DistanceUiBindings();

            // areas filter
            using (var btnShowAreas = FindViewById(Resource.Id.filters_areas))
            {
                btnShowAreas.Click += (sender, args) => ShowAreasDialog();
            }

            using (var btnShowAreasArrow = FindViewById(Resource.Id.filters_areas_arrow))
            {
                btnShowAreasArrow.Click += (sender, args) => ShowAreasDialog();
            }

            using (var btnShowCategories = FindViewById(Resource.Id.filter_sub_category_text))
            {
                btnShowCategories.Click += (sender, args) => ShowCategoryFilterDialog();
            }

            using (var btnShowCategoriesArrow = FindViewById(Resource.Id.filter_sub_category_arrow))
            {
                btnShowCategoriesArrow.Click += (sender, args) => ShowCategoryFilterDialog();
            }
            
            var minPriceTextView = FindViewById<TextView>(Resource.Id.filter_min_price);
            var maxPriceTextView = FindViewById<TextView>(Resource.Id.filter_max_price);
            RangeSliderView priceSlider = FindViewById<RangeSliderView>(Resource.Id.filter_price_slider);
            // UiBindings runs before any filters are loaded, so the range comes from the starting
            // fields: 0 to MaxPrice.
            priceSlider.MinValue = _minPrice;
            priceSlider.MaxValue = _maxPrice;
            // The handles move in steps of 10.
            priceSlider.Step = 10;

            priceSlider.LeftValueChanged += value =>
            {
                // The lower handle may not come within 10 of the upper price; with an upper price
                // of 150, a lower value of 145 is pushed back to 140 and the handle is moved
                // there.
                if (value > _maxPrice - 10)
                {
                    value = _maxPrice - 10;
                    priceSlider.LeftValue = value;
                }
                // Stored as a whole number and echoed in the min price label.
                _minPrice = Convert.ToInt32(value);
                minPriceTextView.Text = _minPrice.ToString();
            };

            priceSlider.RightValueChanged += value =>
            {
                // Same rule for the upper handle: with a lower price of 50, a value of 55 becomes
                // 60.
                if (value < _minPrice + 10)
                {
                    value = _minPrice + 10;
                    priceSlider.RightValue = value;
                }
                _maxPrice = Convert.ToInt32(value);
                maxPriceTextView.Text = _maxPrice.ToString();
            };
        }

        private void ClearFilters(object sender, EventArgs eventArgs)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                // Clear saves distance 0, no areas, no subcategories and the full 0 to MaxPrice
                // range, then reloads so the views show those values.
                db.SaveFoodFunFilters(0, new List<int>(), new List<int>(), 0, MaxPrice);
            }
            RetrieveFiltersAndUpdateUi();
        }

        /// <summary>
        /// Multi-choice list of the loaded subcategories with the current choices ticked. Ticks
        /// edit only the local flags. Done rebuilds _selectedCategoryIds in list order and
        /// refreshes the label, and Cancel leaves the choice as it was.
        /// </summary>
        private void ShowCategoryFilterDialog()
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(GetString(Resource.String.str_select_more_than_one));
            var categoryNames = _categories.Select(a => a.Name).ToArray();
            var selectedCategories = _categories.Select(a => _selectedCategoryIds.Contains(a.CategoryId)).ToArray();

            builder.SetMultiChoiceItems(categoryNames, selectedCategories, (sender, args) =>
            {
                selectedCategories[args.Which] = args.IsChecked;
            });
            builder.SetNegativeButton(GetString(Resource.String.str_cancel), (sender, args) => { });
            builder.SetPositiveButton(GetString(Resource.String.str_done), (sender, args) =>
            {
                _selectedCategoryIds = new List<int>();
                for (int i = 0; i < _categories.Count; i++)
                {
                    if (selectedCategories[i])
                    {
                        _selectedCategoryIds.Add(_categories[i].CategoryId);
                    }
                }

                UpdateCategoriesUi();
            });
            var dialog = builder.Show();

            // Set a custom color for a dialog's title divider 
            int resourceId = Resources.GetIdentifier("titleDivider", "id", "android");
            // Paints the platform title divider white when the dialog has one.
            View titleDivider = dialog.FindViewById(resourceId);

            if (titleDivider != null)
            {
                titleDivider.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
            }
        }

        private void ShowCategoryExFilterDialog()
        {
            var mainCategoryNames = GetFoodFunMainCategories();
            var subCategoriesDic = GetFoodFunSubCategories(mainCategoryNames);
            
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resource.String.str_food_fun_select_type);
            var listView = new ExpandableListView(this);
            listView.SetGroupIndicator(null);
            var myAdapter = new AdapterFoodFunCategoryExList(this, mainCategoryNames, subCategoriesDic, _selectedSubCategories);

            listView.SetAdapter(myAdapter);
            builder.SetView(listView);

            builder.SetNegativeButton(GetString(Resource.String.str_cancel), (sender, args) => { });
            builder.SetPositiveButton(GetString(Resource.String.str_done), (sender, args) =>
            {
                _selectedSubCategories = myAdapter.GetSelectedSubcategories();
                UpdateCategoriesUi();
                myAdapter.Dispose();
                listView.Dispose();
            });
            Dialog dialog = builder.Create();
            dialog.Show();

            // Set a custom color for a dialog's title divider 
            int resourceId = Resources.GetIdentifier("titleDivider", "id", "android");
            View titleDivider = dialog.FindViewById(resourceId);

            if (titleDivider != null)
            {
                titleDivider.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
            }           
        }
        
        private List<CategoryFoodFun> GetFoodFunMainCategories()
        {
            using (var db = SqlConnection.GetDatabase())
            {
                return db.GetFoodFunBaseCategories(_languageCode).ToList();
            }
        }

        private Dictionary<int, List<CategoryFoodFun>> GetFoodFunSubCategories(List<CategoryFoodFun> mainCategories)
        {
            var dic = new Dictionary<int, List<CategoryFoodFun>>();
            using (var db = SqlConnection.GetDatabase())
            {
                for (int i = 0; i < mainCategories.Count; i++)
                {
                    int mainCategoryId = mainCategories[i].CategoryId;
                    var subCategories = db.GetFoodFunSubcategories(_languageCode, mainCategoryId).ToList();
                    dic.Add(mainCategoryId, subCategories);
                }
            }
            return dic;
        }

        /// <summary>
        /// Shows the number of chosen subcategories, or hides the label when there are none; it
        /// returns early when the layout lacks the label.
        /// </summary>
        private void UpdateCategoriesUi()
        {
            using(var textView = FindViewById<TextView>(Resource.Id.filter_sub_category_selected_text))
            {
                if (textView == null)
                {
                    return;
                }

                if (!_selectedCategoryIds.Any())
                {
                    textView.Visibility = ViewStates.Gone;
                    return;
                }

                textView.Text = string.Format(GetString(Resource.String.str_n_items_selected), _selectedCategoryIds.Count);
                textView.Visibility = ViewStates.Visible;
            }
        }
    }
}
