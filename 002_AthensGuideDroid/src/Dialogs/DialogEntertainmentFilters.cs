/*
 * Lets the user choose entertainment filters (distance, areas and categories) for one general
 * category passed in as JSON, and saves them to the local database. OnCreate deserializes the
 * category, wires the buttons, and then loads any saved filters into the controls. Distance and
 * area handling come from the DialogFiltersBase base class, while this class owns the category
 * selection in _selectedCategoryIds. The category picker depends on the point type: events choose
 * from subcategories and stores from food-and-fun categories. Each list is loaded from the
 * database the first time its picker opens and kept afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using OsmSharp.IO.Json;
using Constants = AthensGuide.Helpers.Constants;
using Filter = AthensGuide.Business.Models.Filter;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/NoTitleDialog")]
    public class DialogEntertainmentFilters : DialogFiltersBase
    {
        /// <summary>
        /// Holds the chosen ids. For event categories these are SubCategoryId values, and for store
        /// categories they are CategoryId values. Each reload or confirmed picker replaces the list
        /// with a new one.
        /// </summary>
        private List<int> _selectedCategoryIds = new List<int>();
        private string _languageCode;
        private GeneralCategory _genCategory;
        /// <summary>
        /// Both lists start null and are filled once, the first time the matching picker opens.
        /// </summary>
        private List<SubCategory> _calendarCategories;
        private List<CategoryFoodFun> _bussinessCategories;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _languageCode = GetString(Resource.String.languageCode);
            SetFiltersView(Resource.Layout.FiltersEntertainmentLayout);

            // UiBindings reads _genCategory.SubCategories, so the category must be deserialized
            // before it runs.
            _genCategory = JsonConvert.DeserializeObject<GeneralCategory>(Intent.GetStringExtra("garmelor.extra.FILTERS_SHOW_CATEGORIES"));
            UiBindings();

            FindViewById<TextView>(Resource.Id.dialogBase_mapTitle).Text = GetString(Resource.String.filtersEntertainmentTitle);

            // Runs after the bindings so that the saved values go into controls that are already
            // wired.
            RetrieveFiltersAndUpdateUi();
        }

        private void ApplyFilters()
        {
            using (var db = SqlConnection.GetDatabase())
            {
                // Persists the base-class distance and areas together with the chosen categories
                // for this category. It then closes the dialog without setting a result.
                db.SaveEntertainmentFiltersForCategory(_genCategory, SelectedDistance, SelectedAreaIds, _selectedCategoryIds);
            }

            Finish();
        }

        private void RetrieveFiltersAndUpdateUi()
        {
            Filter filter;
            using (var db = SqlConnection.GetDatabase())
            {
                filter = db.GetFilters();
            }

            // When there is no saved row, or the entertainment flag is 0, the controls keep
            // whatever values they already hold.
            if (filter == null || filter.IsEntertainmentSet == 0) return;
            SelectedDistance = filter.EntertainmentDistance;
            ApplyFilterDistance();

            SelectedAreaIds = HelperFunctions.CommaSepStringToList(filter.EntertainmentAreas);
            UpdateAreasUi();

            // Saved ids are read from the event column or the company column, depending on the
            // point type, and narrowed to this category's subcategories. For example, stored 3, 5
            // and 9 checked against subcategories 5, 9 and 12 leave 5 and 9 selected.
            _selectedCategoryIds = (_genCategory.PointType == Constants.PointType.Event ? HelperFunctions.CommaSepStringToList(filter.EntertainmentEventCats)
                : HelperFunctions.CommaSepStringToList(filter.EntertainmentCompanyCats)).Intersect(_genCategory.SubCategories).ToList();
            UpdateCategoriesUi();
        }

        private void UiBindings()
        {
            using (var clearFilters = FindViewById(Resource.Id.dialogBase_resetFilterBtn)) clearFilters.Click += ClearFilters;
            using (var applyFilters = FindViewById(Resource.Id.dialogBase_applyFilterBtn)) applyFilters.Click += (sender, args) => ApplyFilters();

            DistanceUiBindings();

            // Areas
            using (var btnAreas = FindViewById(Resource.Id.filters_btnAreas)) btnAreas.Click += (sender, args) => ShowAreasDialog();
            using (var txtAreas = FindViewById(Resource.Id.filters_txtAreas)) txtAreas.Click += (sender, args) => ShowAreasDialog();

            // Categories
            using (var btnCategories = FindViewById(Resource.Id.filters_btnCatOffers))
            {
                // With zero or one subcategory there is nothing to choose, so the category button
                // and its label are hidden.
                if (_genCategory.SubCategories.Count <= 1) btnCategories.Visibility = ViewStates.Gone;
                btnCategories.Click += (sender, args) => ShowCategoriesDialog();
            }
            using (var txtCategories = FindViewById(Resource.Id.filters_txtCatOffers))
            {
                if (_genCategory.SubCategories.Count <= 1) txtCategories.Visibility = ViewStates.Gone;
                txtCategories.Click += (sender, args) => ShowCategoriesDialog();
            }
        }

        private void ClearFilters(object sender, EventArgs eventArgs)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                // Resets the distance to 0 and all four entertainment id lists to empty, not only
                // those of this category, and then reloads the controls from the database.
                db.SaveEntertainmentFilters(0, new List<int>(), new List<int>(), new List<int>(), new List<int>());
            }

            RetrieveFiltersAndUpdateUi();
        }

        private void ShowCategoriesDialog()
        {
            // Point types other than Event and Store open no picker.
            switch (_genCategory.PointType)
            {
                case Constants.PointType.Event:
                    ShowCalendarCategoriesDialog();
                    break;
                case Constants.PointType.Store:
                    ShowBussinessCategoriesDialog();
                    break;
            }
        }

        private void ShowCalendarCategoriesDialog()
        {
            // The database is opened only on the first call. Later calls reuse the cached list.
            if (_calendarCategories == null) using (var db = SqlConnection.GetDatabase())
                {
                    _calendarCategories = db.GetSubCategories(GetString(Resource.String.languageCode), _genCategory).ToList();
                }

            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(GetString(Resource.String.categories));
            var cats = _calendarCategories.Select(a => a.Name).ToArray();
            // The checked states are built in the same order as the names, so index i of both
            // arrays refers to _calendarCategories[i].
            var selectedcategories = _calendarCategories.Select(a => _selectedCategoryIds.Contains(a.SubCategoryId)).ToArray();
            // Ticking a box only updates this local array. Cancel discards those changes because
            // _selectedCategoryIds is rebuilt only in the OK handler.
            builder.SetMultiChoiceItems(cats, selectedcategories, (sender, args) => selectedcategories[args.Which] = args.IsChecked);
            builder.SetNegativeButton(GetString(Resource.String.cancel), (sender, args) => { });
            builder.SetPositiveButton(GetString(Resource.String.ok), (sender, args) =>
            {
                _selectedCategoryIds = new List<int>();
                for (int i = 0; i < _calendarCategories.Count; i++)
                {
                    // The Contains check keeps an id from being added twice when the category list
                    // holds duplicate ids.
                    if (selectedcategories[i] && !_selectedCategoryIds.Contains(_calendarCategories[i].SubCategoryId)) _selectedCategoryIds.Add(_calendarCategories[i].SubCategoryId);
                }
                UpdateCategoriesUi();
            });

            // Show the dialog to the user
            var dialog = builder.Show();
            // Looks up the platform's title divider by name. When no such view is found,
            // titleDivider is null and the recolouring to white is skipped.
            var divierId = Resources.GetIdentifier("titleDivider", "id", "android");
            var titleDivider = dialog.FindViewById(divierId);
            if (titleDivider != null) titleDivider.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
        }

        private void ShowBussinessCategoriesDialog()
        {
            if (_bussinessCategories == null) using (var db = SqlConnection.GetDatabase())
                {
                    // Uses the same one-time load as the calendar picker, but the ids kept here
                    // are CategoryId values of food-and-fun categories.
                    _bussinessCategories = db.GetFoodFunCategories(GetString(Resource.String.languageCode), _genCategory).ToList();
                }

            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(GetString(Resource.String.categories));
            var cats = _bussinessCategories.Select(a => a.Name).ToArray();
            var selectedcategories = _bussinessCategories.Select(a => _selectedCategoryIds.Contains(a.CategoryId)).ToArray();
            builder.SetMultiChoiceItems(cats, selectedcategories, (sender, args) => selectedcategories[args.Which] = args.IsChecked);
            builder.SetNegativeButton(GetString(Resource.String.cancel), (sender, args) => { });
            builder.SetPositiveButton(GetString(Resource.String.ok), (sender, args) =>
            {
                _selectedCategoryIds = new List<int>();
                for (int i = 0; i < _bussinessCategories.Count; i++)
                {
                    if (selectedcategories[i] && !_selectedCategoryIds.Contains(_bussinessCategories[i].CategoryId)) _selectedCategoryIds.Add(_bussinessCategories[i].CategoryId);
                }
                UpdateCategoriesUi();
            });

            // Show the dialog to the user
            var dialog = builder.Show();
            var divierId = Resources.GetIdentifier("titleDivider", "id", "android");
            var titleDivider = dialog.FindViewById(divierId);
            if (titleDivider != null) titleDivider.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
        }

        private void UpdateCategoriesUi()
        {
            using (var textView = FindViewById<TextView>(Resource.Id.filters_txtCatOffersSelection))
            {
                if (textView == null) return;
                if (!_selectedCategoryIds.Any())
                {
                    textView.Visibility = ViewStates.Gone;
                    return;
                }

                // Shows the count through a format resource. With three ids selected, the number 3
                // is placed into the numOfCategoriesSelected text.
                textView.Text = string.Format(GetString(Resource.String.numOfCategoriesSelected), _selectedCategoryIds.Count);
                textView.Visibility = ViewStates.Visible;
            }
        }
    }
}
