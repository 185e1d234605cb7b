/*
 * Shows the distance, area and category filters for one general category and stores them in the
 * local database. OnCreate deserializes the GeneralCategory from a JSON string extra, binds the
 * buttons, and restores saved filters into the base class's distance and area state and into
 * _selectedCategoryIds. Whether the category is standard decides both which saved column is read
 * and which list the picker shows: attraction subcategories or food-and-fun categories. Apply
 * writes the current selections and closes the activity. Clear writes zero distance with empty
 * lists, then reloads from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using Com.D.Lib.Rangeslider;
using OsmSharp.Android.UI;
using OsmSharp.IO.Json;
using TextView = Android.Widget.TextView;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class DialogUsefulInfoFilters : DialogFiltersBase
	{
		private GeneralCategory _genCategory;
		private List<SubCategory> _attractionCategories;
		private List<CategoryFoodFun> _bussinessCategories;
		private TextView _categoriesSelectedText;

	    protected override void OnCreate(Bundle bundle)
	    {
            base.OnCreate(bundle);
	        SetFiltersView(Resource.Layout.dialog_filters_useful_info);

	        _genCategory = JsonConvert.DeserializeObject<GeneralCategory>(Intent.GetStringExtra(Constants.ExtrasKeyFitlersShowCategories));

            UiBindings();
	        FindViewById<TextView>(Resource.Id.text_places_more_info).Text = GetString(Resource.String.useful_info_more_info);
	        RetrieveFiltersAndUpdateUi();
	    }

	    private void RetrieveFiltersAndUpdateUi()
	    {
            Filter filters;
	        using (var db = SqlConnection.GetDatabase())
	        {
	            filters = db.GetFilters();
	        }
	        // If there is no saved filter row, or the row's IsUsefulInfoSet is 0, the screen keeps
	        // its current values.
	        if (filters == null || filters.IsUsefulInfoSet == 0)
	            return;

            SelectedDistance = filters.UsefulInfoDistance;
            ApplyFilterDistance();

            SelectedAreaIds = HelperFunctions.CommaSepStringToList(filters.UsefulInfoAreas);
            UpdateAreasUi();

	        var ids = _genCategory.IsStandardCategory
	            ? filters.UsefulInfoAttractionCategories
	            : filters.UsefulInfoCompanyCategories;
	        // Saved ids are intersected with this category's SubCategories, so ids stored for
	        // other categories drop out. For saved 3,7,9 and SubCategories 7,9,12, the selection
	        // becomes 7 and 9. Intersect also removes duplicates.
	        _selectedCategoryIds = HelperFunctions.CommaSepStringToList(ids).Intersect(_genCategory.SubCategories).ToList();
            UpdateCategoriesUi();
	    }

	    private void ApplyFilters()
	    {
	        using (var db = SqlConnection.GetDatabase())
	        {
	            db.SaveUsefullInfoFiltersForCategory(_genCategory, SelectedDistance, SelectedAreaIds, _selectedCategoryIds);
	        }
	        Finish();
	    }

	    private void ClearFilters(object sender, EventArgs eventArgs)
	    {
	        using (var db = SqlConnection.GetDatabase())
	        {
	            db.SaveUsefullInfoFiltersForCategory(_genCategory, 0, new List<int>(), new List<int>());
	        }

	        // The screen is refreshed from what was just written rather than reset field by field
	        // here, so it shows whatever the database now holds.
	        RetrieveFiltersAndUpdateUi();
	    }

        #region UI Bindings
	    private void UiBindings()
	    {
            using (var v = FindViewById(Resource.Id.btn_useful_info_filters_clear))
                v.Click += ClearFilters;

            FindViewById(Resource.Id.category_filters_separator).Visibility = ViewStates.Visible;
	        using (var v = FindViewById(Resource.Id.btn_useful_info_filters_apply))
	            v.Click += (sender, args) => ApplyFilters();

	        DistanceUiBindings();

	        using (var v = FindViewById(Resource.Id.btn_useful_info_filters_area))
	            v.Click += (sender, args) => ShowAreasDialog();
	        using (var v = FindViewById(Resource.Id.btn_useful_info_filters_area_selected))
	            v.Click += (sender, args) => ShowAreasDialog();

            _categoriesSelectedText = FindViewById<TextView>(Resource.Id.btn_useful_info_filters_category_selected);
	        using (var v = FindViewById(Resource.Id.btn_useful_info_filters_category))
	            v.Click += (sender, args) => ShowCategoriesDialog();
	        // The summary text opens the same picker as the category button.
	        _categoriesSelectedText.Click += (sender, args) => ShowCategoriesDialog();
	    }

		private void ShowCategoriesDialog()
		{
			if (_genCategory.IsStandardCategory)
			{
				ShowAttractionCategoriesDialog();
				return;
			}
			ShowBussinessCategoriesDialog();
		}

	    private void ShowBussinessCategoriesDialog()
	    {
	        // The list is read from the database once per activity instance, in the locale given
	        // by the locale_code string, and later openings reuse it.
	        if (_bussinessCategories == null)
	        {
	            using (var db = SqlConnection.GetDatabase())
	            {
	                _bussinessCategories = db.GetFoodFunCategories(GetString(Resource.String.locale_code), _genCategory).ToList();
	            }
	        }
	        AlertDialog.Builder builder = new AlertDialog.Builder(this);
			builder.SetTitle(GetString(Resource.String.sorting_pref_sort_title));
	        var categories = _bussinessCategories.Select(a => a.Name).ToArray();
	        // The checked array starts from the current selection, and the item callback only
	        // flips entries in it. Cancel discards changes because nothing copies the array back.
	        var selectedcategories = _bussinessCategories.Select(a => _selectedCategoryIds.Contains(a.CategoryId)).ToArray();
            builder.SetMultiChoiceItems(categories, selectedcategories, (s, args) => selectedcategories[args.Which] = args.IsChecked);

			builder.SetNegativeButton(GetString(Resource.String.filters_check_boxes_cancel), (s, args) => { });
			builder.SetPositiveButton(GetString(Resource.String.filters_check_boxes_ok), (s, args) =>
			{
			    // OK rebuilds the selection in list order from the checked rows, and skips an id
			    // already added if two rows share it.
			    _selectedCategoryIds = new List<int>();
			    for (var i = 0; i < _bussinessCategories.Count; i++)
			    {
			        if (!selectedcategories[i] || _selectedCategoryIds.Contains(_bussinessCategories[i].CategoryId))
			            continue;

			        _selectedCategoryIds.Add(_bussinessCategories[i].CategoryId);
			    }
                UpdateCategoriesUi();
			});

			var dialog = builder.Show();

			// Set divider color at AlertDialog
			var dividerId = Resources.GetIdentifier("titleDivider", "id", "android");
			var divider = dialog.FindViewById(dividerId);
			divider?.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
		}

		private void ShowAttractionCategoriesDialog()
		{
		    // Follows the same flow as the business picker, but keyed by SubCategoryId from
		    // GetSubCategories; it is used for standard categories.
		    if (_attractionCategories == null)
		    {
		        using (var db = SqlConnection.GetDatabase())
		        {
		            _attractionCategories = db.GetSubCategories(GetString(Resource.String.locale_code), _genCategory).ToList();
		        }
		    }
		    AlertDialog.Builder builder = new AlertDialog.Builder(this);
			builder.SetTitle(GetString(Resource.String.sorting_pref_sort_title));
		    var categories = _attractionCategories.Select(a => a.Name).ToArray();
		    var selectedcategories = _attractionCategories.Select(a => _selectedCategoryIds.Contains(a.SubCategoryId)).ToArray();
            builder.SetMultiChoiceItems(categories, selectedcategories, (s, args) => selectedcategories[args.Which] = args.IsChecked);

			builder.SetNegativeButton(GetString(Resource.String.filters_check_boxes_cancel), (s, args) => { });
			builder.SetPositiveButton(GetString(Resource.String.filters_check_boxes_ok), (s, args) =>
			{
                _selectedCategoryIds = new List<int>();
			    for (var i = 0; i < _attractionCategories.Count; i++)
			    {
			        if (!selectedcategories[i] || _selectedCategoryIds.Contains(_attractionCategories[i].SubCategoryId))
			            continue;

                    _selectedCategoryIds.Add(_attractionCategories[i].SubCategoryId);
			    }
                UpdateCategoriesUi();
			});

			var dialog = builder.Show();

			// Set divider color at AlertDialog
			var dividerId = Resources.GetIdentifier("titleDivider", "id", "android");
			var divider = dialog.FindViewById(dividerId);
			divider?.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
        }

	    /// <summary>
	    /// Starts empty so the pickers and UpdateCategoriesUi work before any saved filter is
	    /// loaded. Each OK in a picker replaces it with a new list.
	    /// </summary>
	    private List<int> _selectedCategoryIds = new List<int>();

	    private void UpdateCategoriesUi()
	    {
	        // With no selection the summary is hidden. Otherwise it shows the count through
	        // categories_format_selected; two ids fill that format with 2.
	        if (!_selectedCategoryIds.Any())
	        {
	            _categoriesSelectedText.Visibility = ViewStates.Gone;
	            return;
	        }

	        _categoriesSelectedText.Text = string.Format(GetString(Resource.String.categories_format_selected), _selectedCategoryIds.Count);
	        _categoriesSelectedText.Visibility = ViewStates.Visible;
	    }
        #endregion
    }
}
