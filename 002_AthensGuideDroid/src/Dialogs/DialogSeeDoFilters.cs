/*
 * Edits the see-and-do filters (distance, areas and activity categories) on top of
 * DialogFiltersBase, which supplies the shared distance and area state and UI. On create it loads
 * the saved filters into the selections and refreshes the UI. Apply saves the selections and
 * returns an OK result, while clear-all writes empty values and reloads from the database.
 * Categories are loaded the first time the category picker opens and chosen in a multi-choice
 * alert whose ticks replace the selection only on OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Helpers;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using Constants = AthensGuide.Helpers.Constants;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DialogSeeDoFilters : DialogFiltersBase
    {
        /// <summary>
        /// Ids of the selected see-and-do subcategories; an empty list hides the category count
        /// text.
        /// </summary>
        protected List<int> _selectedCategoryIds = new List<int>();
        private List<SubCategory> _categories;
        private TextView _categoriesSelectedText;
        private string _result = "ok";

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate(bundle);
            SetFiltersView(Resource.Layout.dialog_see_do_filters);

            // The extra defaults to true, so categories are hidden only when a caller passes false
            // explicitly; when they are shown, the title switches to the all-filters text.
            if (Intent.GetBooleanExtra("garmelor.extra.FILTERS_SHOW_CATEGORIES", true) == false)
            {
                FindViewById(Resource.Id.DialogSeeDoCategoryGroup).Visibility = ViewStates.Gone;
                FindViewById(Resource.Id.DialogSeeDoCategoryButton).Visibility = ViewStates.Gone;
            }
            else
            {
                FindViewById<TextView>(Resource.Id.DialogFiltersTitle).SetText(Resource.String.DialogFiltersTitleAll);
            }

            // Bindings must run first because UpdateCategoriesUi, called during the retrieve, uses
            // _categoriesSelectedText, which UiBindings assigns.
            UiBindings();
            RetrieveFiltersAndUpdateUi();
        }


        private void RetrieveFiltersAndUpdateUi()
        {
            Filter filter;
            using (var db = SqlConnection.GetDatabase())
            {
                filter = db.GetFilters();
            }

            // With no stored filter row, or with see-do filters not set, the current selections
            // and UI are left as they are.
            if(filter == null || filter.IsSeeDoSet == 0)
                return;

            SelectedDistance = (filter.SeeDoDistance);
            ApplyFilterDistance();

            // Stored areas and categories are comma-separated id strings turned back into lists.
            SelectedAreaIds = AthensGuide.Helpers.HelperFunctions.CommaSepStringToList(filter.SeeDoAreas);
            UpdateAreasUi();

            _selectedCategoryIds = AthensGuide.Helpers.HelperFunctions.CommaSepStringToList(filter.SeeDoActivityCategories);
            UpdateCategoriesUi();
        }

        /// <summary>
        /// Distance and areas are saved together with null for the third list, categories
        /// separately; the result carries a "no_top" result extra for the caller.
        /// </summary>
        private void ApplyFilters()
        {
            using (var db = SqlConnection.GetDatabase())
            {
                db.SaveSeeDoFilters(SelectedDistance, SelectedAreaIds, null);
                db.SaveSeeDoActivityCategories(_selectedCategoryIds);
            }
            Intent data = new Intent();
            data.PutExtra("garmelor.extra.DIALOG_RESULT", "no_top");
            SetResult(Result.Ok, data);
            Finish();
        }

        /// <summary>
        /// Writes zero distance and empty lists, then reloads from the database so the UI shows
        /// what was stored.
        /// </summary>
        private void ClearFilters(object sender, EventArgs eventArgs)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                db.SaveSeeDoFilters(0, new List<int>(), new List<int>());
                db.SaveSeeDoActivityCategories(new List<int>());
            }
            RetrieveFiltersAndUpdateUi();
        }

        private void UiBindings()
        {
            using (var clearAllSelectButton = FindViewById(Resource.Id.DialogFiltersClearAllButton))
            {
                clearAllSelectButton.Click += ClearFilters;
            }

            // Shows the distance section at the top, which this dialog uses.
            FindViewById(Resource.Id.DialogFiltersDistanceTopView).Visibility = ViewStates.Visible;

            using (var applyButton = FindViewById(Resource.Id.dialog_select_map_type_apply_button))
            {
                applyButton.Click += (sender, args) => ApplyFilters();
            }

            DistanceUiBindings();

            // The areas button and the areas group both open the same areas dialog.
            using (var areasButton = FindViewById(Resource.Id.DialogFiltersAreasButton))
            {
                areasButton.Click += (sender, args) => ShowAreasDialog();
            }

            using (var areasGroup = FindViewById(Resource.Id.DialogFiltersAreasGroup))
            {
                areasGroup.Click += (sender, args) => ShowAreasDialog();
            }

            // Kept as a field because UpdateCategoriesUi changes it later.
            _categoriesSelectedText = FindViewById<TextView>(Resource.Id.DialogSeeDoCategoriesSelectedText);
            using (var categoriesButton = FindViewById(Resource.Id.DialogSeeDoCategoryButton))
            {
                categoriesButton.Click += (sender, args) => ShowCategoriesDialog();
            }

            using (var categoriesGroup = FindViewById(Resource.Id.DialogSeeDoCategoryGroup))
            {
                categoriesGroup.Click += (sender, args) => ShowCategoriesDialog();
            }
        }

        /// <summary>
        /// Categories are read once, using the app language code and the see-do category id, and
        /// cached for the activity's lifetime.
        /// </summary>
        private void ShowCategoriesDialog()
        {
            if (_categories == null)
            {
                using (var db = SqlConnection.GetDatabase())
                {
                    _categories = db.GetSubCategories(GetString(Resource.String.App_Full_Language_Code), Constants.CategoryIds.SeeDo)
                        .ToList();
                }  
            }
			
            var alert = new AlertDialog.Builder(this);

            alert.SetTitle(GetString(Resource.String.DialogSeeDoFiltersCategoriesTitle));

            // Initialize values
            string[] withChoices = _categories.Select(a => a.Name).ToArray();
            // Tick states in the same index order as _categories and withChoices, so index i
            // refers to the same category in all three.
            bool[] selectedcategories = _categories.Select(a => _selectedCategoryIds.Contains(a.SubCategoryId)).ToArray();

            // Ticks change only this local array; Cancel drops it and leaves _selectedCategoryIds
            // untouched.
            alert.SetMultiChoiceItems(withChoices, selectedcategories, (sender, args) =>
            {
                selectedcategories[args.Which] = args.IsChecked;
            });

            alert.SetNegativeButton(GetString(Resource.String.Cancel), (sender, args) => { return; });

            alert.SetPositiveButton(GetString(Resource.String.Ok), (sender, args) =>
            {
                // The selection is rebuilt from scratch in category order, e.g. ticks at indexes 0
                // and 2 give the ids of categories 0 and 2.
                _selectedCategoryIds = new List<int>();
                for (int i = 0; i < _categories.Count; i++)
                {
                    if (selectedcategories[i])
                        _selectedCategoryIds.Add(_categories[i].SubCategoryId);
                }
                UpdateCategoriesUi();
            });

            AlertDialog dialog = alert.Show();

            // Color separator line
            int dividerId = this.Resources.GetIdentifier("titleDivider", "id", "android");

            var divider = dialog.FindViewById(dividerId);

            if (divider != null)
                divider.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
        }

        /// <summary>
        /// Hides the count when nothing is selected; otherwise it shows the count using the
        /// hotel-areas format string, e.g. 3 selected ids are formatted with 3.
        /// </summary>
        private void UpdateCategoriesUi()
        {
            if (!_selectedCategoryIds.Any())
            {
                _categoriesSelectedText.Visibility = ViewStates.Gone;
                return;
            }
            _categoriesSelectedText.Text = String.Format(GetString(Resource.String.DialogHotelFiltersSelectedAreas), _selectedCategoryIds.Count);
            _categoriesSelectedText.Visibility = ViewStates.Visible;
        }
    }
}
