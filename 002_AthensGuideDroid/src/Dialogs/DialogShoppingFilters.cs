/*
 * Runs the shopping filter dialog and builds on DialogFiltersBase, which supplies the distance and
 * area state and their UI helpers. OnCreate sets the layout, binds the controls and then loads the
 * saved filters into the inherited distance and area state and the local category list. Categories
 * are picked in an AlertDialog multi-choice list that works on a copy of the checks until
 * confirmed. Apply saves the distance, areas and categories to the database and returns Result.Ok
 * to the caller. Clear saves zero and empty lists and reloads.
 */
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DialogShoppingFilters : DialogFiltersBase
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout must be set before UiBindings finds views, and UiBindings must run before
            // RetrieveFiltersAndUpdateUi because UpdateCategoriesUi uses _categoriesSelectedText
            // assigned there.
            SetFiltersView(Resource.Layout.filters_shopping_dialog);
            UiBindings();
            FindViewById<TextView>(Resource.Id.categories_header).Text = GetString(Resource.String.shopping_categories_header_text);

            RetrieveFiltersAndUpdateUi();
        }

        private void RetrieveFiltersAndUpdateUi()
        {
            Business.Models.Filter filters;
            using (var db = SqlConnection.GetDatabase())
            {
                filters = db.GetFilters();
            }

            // first time some filters are not set
            if (filters == null || filters.IsShoppingSet == 0)
            {
                return;
            }

            SelectedDistance = filters.ShoppingDistance;
            ApplyFilterDistance();

            // Areas and subcategories are stored as strings and turned into id lists before the
            // matching UI is refreshed.
            SelectedAreaIds = HelperFunctions.CommaSepStringToList(filters.ShoppingAreas);
            UpdateAreasUi();

            _selectedCategoryIds = HelperFunctions.CommaSepStringToList(filters.ShoppingSubCategories);
            UpdateCategoriesUi();
        }

        private void UiBindings()
        {
            using (var clearButton = FindViewById(Resource.Id.clear_filters))
            {
                clearButton.Click += ClearFilters;
            }

            using (var applyButton = FindViewById(Resource.Id.apply_filters))
            {
                applyButton.Click += (sender, args) =>
                {
                    ApplyFilters();
                };
            }

            DistanceUiBindings();
            
            // Tapping either the areas row or its header opens the same picker; the categories row
            // and its header below work the same way.
            using (var multiSelectAreas = FindViewById(Resource.Id.areas))
            {
                multiSelectAreas.Click += (sender, args) =>
                {
                    ShowAreasDialog();
                };
            }

            using (var multiSelectAreas = FindViewById(Resource.Id.areas_header))
            {
                multiSelectAreas.Click += (sender, args) =>
                {
                    ShowAreasDialog();
                };
            }

            // Cached for UpdateCategoriesUi, which toggles its visibility and text.
            _categoriesSelectedText = FindViewById<TextView>(Resource.Id.categories_selected);
            using (var multiSelectCategories = FindViewById(Resource.Id.categories))
            {
                multiSelectCategories.Click += (sender, args) =>
                {
                    ShowCategoriesDialog();
                };
            }
            using (var multiSelectCategories = FindViewById(Resource.Id.categories_header))
            {
                multiSelectCategories.Click += (sender, args) =>
                {
                    ShowCategoriesDialog();
                };
            }
        }

        private void ApplyFilters()
        {
            using (var db = SqlConnection.GetDatabase())
            {
                // Saves all three selections together, including the distance and area ids kept by
                // the base class.
                db.SaveShoppingFilters(SelectedDistance, SelectedAreaIds, _selectedCategoryIds);
            }

            var intent = new Intent();
            intent.PutExtra("garmelor.extra.DIALOG_RESULT", "no_top");
            // The caller receives Result.Ok along with this string extra.
            SetResult(Result.Ok, intent);
            Finish();
        }

        public DialogShoppingFilters() { }

        /// <summary>
        /// Starts empty and is replaced with a new list whenever the user confirms the categories
        /// picker or saved filters load.
        /// </summary>
        private List<int> _selectedCategoryIds = new List<int>();
        private TextView _categoriesSelectedText;


        private void ClearFilters(object sender, EventArgs eventArgs)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                // Writes a zero distance and empty lists, then reloads so the controls show
                // whatever the database now holds.
                db.SaveShoppingFilters(0, new List<int>(), new List<int>());
            }
            RetrieveFiltersAndUpdateUi();
        }
        

        private void ShowCategoriesDialog()
        {
            List<CategoryFoodFun> categories;
            using (var db = SqlConnection.GetDatabase())
            {
                // Subcategories are fetched in the language given by the App_Full_Language_Code
                // string resource.
                categories = db.GetShoppingSubcategories(GetString(Resource.String.App_Full_Language_Code)).ToList();
            }

            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(GetString(Resource.String.select_all_that_apply));
            var choices = categories.Select(a => a.Name).ToArray();
            // This checked array is parallel to choices by index and starts from the current
            // selection.
            var selectedcategories = categories.Select(a => _selectedCategoryIds.Contains(a.CategoryId)).ToArray();

            // Toggles change only the local array; _selectedCategoryIds is untouched until the
            // positive button.
            builder.SetMultiChoiceItems(choices, selectedcategories,
                (sender, args) => { selectedcategories[args.Which] = args.IsChecked; });

            // Cancel discards the toggles, since the array is local to this call.
            builder.SetNegativeButton(GetString(Resource.String.dialog_negative), (sender, args) => { return; });

            builder.SetPositiveButton(GetString(Resource.String.dialog_positive), (sender, args) =>
            {
                // The selection is rebuilt from the array; with category ids 4, 9, 12 and checks
                // true, false, true the result is 4 and 12.
                _selectedCategoryIds = new List<int>();
                for (var i = 0; i < categories.Count; i++)
                {
                    if (selectedcategories[i])
                    {
                        _selectedCategoryIds.Add(categories[i].CategoryId);
                    }
                }
                UpdateCategoriesUi();
            });

            // Figure out the dialog divider color
            var dialog = builder.Show();
            // Looks up the framework's titleDivider id at run time; the view may not exist, hence
            // the null-conditional call.
            var dividerID = Resources.GetIdentifier("titleDivider", "id", "android"); // Android framework resources;
            var divider = dialog.FindViewById(dividerID);
            divider?.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
        }

        private void UpdateCategoriesUi()
        {
            // No selection hides the summary; otherwise it shows the count, such as 2, through the
            // some_of_are_selected format string.
            if (!_selectedCategoryIds.Any())
            {
                _categoriesSelectedText.Visibility = ViewStates.Gone;
                return;
            }

            _categoriesSelectedText.Text = string.Format(GetString(Resource.String.some_of_are_selected), _selectedCategoryIds.Count);
            _categoriesSelectedText.Visibility = ViewStates.Visible;
        }
    }
}
