/*
 * Shows the events filter screen, a dialog-styled activity that loads the saved event filters from
 * the local database into the distance buttons, the area and kind labels and the two date fields,
 * lets the user change them, and writes them back. OnCreate sets the layout first. UiBindings then
 * attaches the handlers, and only after that does RetrieveFiltersAndUpdateUi fill the views, since
 * both look views up by id. Choices are held in fields (_selectedKindCategoryIds, the two dates
 * and the inherited SelectedDistance and SelectedAreaIds) until Apply saves them in one call and
 * closes the screen. Clear saves empty values and reloads the views from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using Filter = AthensGuide.Business.Models.Filter;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/NoTitleDialog")]
    public class DialogEventsFilters : DialogFiltersBase
    {
        /// <summary>
        /// Both dates are null when unset; the label then shows the localized 'all' text, and null
        /// is what gets saved.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Event kind subcategories, loaded from the database on the first ShowKinds call and
        /// reused after that for this activity instance.
        /// </summary>
        private List<SubCategory> _kindCategories;
        /// <summary>
        /// Ids of the chosen kinds; it starts empty so that Contains and Any work before any saved
        /// filter is loaded.
        /// </summary>
        private List<int> _selectedKindCategoryIds = new List<int>();
        /// <summary>
        /// Count label for the chosen kinds, set in UiBindings; UpdateCategoriesUi uses it without
        /// a null check, so the bindings must run first.
        /// </summary>
        private TextView _selectedKindsText;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout is set through the base so that the right-side sizing applies; every
            // FindViewById call below needs this to have run.
            SetFiltersView(Resource.Layout.DialogEventFilters);

            UiBindings();

            // set title
            FindViewById<TextView>(Resource.Id.filters_title).Text = GetString(Resource.String.str_events);

            // This runs after the bindings so that the distance button list exists when
            // ApplyFilterDistance indexes into it.
            RetrieveFiltersAndUpdateUi();
        }

        private void ApplyFilters()
        {
            // Stays null, so the saved events filter carries no main category id.
            string mainCategoryId = null;
            using (var db = SqlConnection.GetDatabase())
            {
                // Saves every event filter in one call, taking distance and areas from the base
                // class fields and kinds and dates from this class; nothing is written until Apply
                // is pressed.
                db.SaveEventFilters(mainCategoryId, SelectedDistance, SelectedAreaIds, _selectedKindCategoryIds, _fromDate, _toDate);
            }
            // The base class overrides Finish to play the closing slide when the screen was opened
            // in that mode.
            Finish();
        }

        private void RetrieveFiltersAndUpdateUi()
        {
            Filter filters;
            using (var db = SqlConnection.GetDatabase())
            {
                filters = db.GetFilters();
            }
            // With no stored row, or with IsEventSet equal to 0, the views and fields keep their
            // current state.
            if (filters == null || filters.IsEventSet == 0)
            {
                return;
            }

            SelectedDistance = filters.EventDistance;
            // Highlights the distance button whose position matches the stored distance in the
            // base distance table.
            ApplyFilterDistance();

            // Stored areas and kinds are comma separated id strings; they are turned into int
            // lists before each label is refreshed.
            SelectedAreaIds = HelperFunctions.CommaSepStringToList(filters.EventAreas);
            UpdateAreasUi();

            _selectedKindCategoryIds = HelperFunctions.CommaSepStringToList(filters.EventKinds);
            UpdateCategoriesUi();

            // Dates are stored as strings, and UpdateDateText shows 'all' when the parsed result
            // is null.
            _fromDate = HelperFunctions.DateTimeFromString(filters.EventFromDate);
            UpdateDateText(FindViewById<TextView>(Resource.Id.filter_event_from_date), _fromDate);

            _toDate = HelperFunctions.DateTimeFromString(filters.EventToDate);
            UpdateDateText(FindViewById<TextView>(Resource.Id.filter_event_to_date), _toDate);
        }

        private void UpdateDateText(TextView textView, DateTime? date)
        {
            // Writes a two-digit day, month and year separated by dashes; a null date shows the
            // localized 'all' text instead.
            var dateValue = date.HasValue ? date.Value.ToString("dd-MM-yy") : GetString(Resource.String.str_all);
            textView.Text = dateValue;
        }

        private void UiBindings()
        {
            // Each of these views must exist in the layout, because Click is attached without a
            // null check.
            using (var btnClear = FindViewById(Resource.Id.filters_clear)) 
            {
                btnClear.Click += ClearFilters;
            }

            using(var btnApply = FindViewById(Resource.Id.filters_apply))
            {
                btnApply.Click += (sender, args) => ApplyFilters();
            }

            // Fills the base list of distance buttons, which RetrieveFiltersAndUpdateUi needs
            // before it calls ApplyFilterDistance.
            DistanceUiBindings();

            // The areas label and its arrow both open the same multi-choice areas picker from the
            // base class.
            using(var btnShowAreas = FindViewById(Resource.Id.filters_areas))
            {
                btnShowAreas.Click += (sender, args) => ShowAreasDialog();
            }

            using (var btnShowAreasArrow = FindViewById(Resource.Id.filters_areas_arrow))
            {
                btnShowAreasArrow.Click += (sender, args) => ShowAreasDialog();
            }

            _selectedKindsText = FindViewById<TextView>(Resource.Id.filter_kind_selected_text);

            // The kinds label and its arrow both open the kinds picker.
            using (var btnShowCategory = FindViewById(Resource.Id.filter_kind_text))
            {
                btnShowCategory.Click += (sender, args) => ShowKinds();
            }

            using (var btnShowCategoryArrow = FindViewById(Resource.Id.filter_kind_arrow))
            {
                btnShowCategoryArrow.Click += (sender, args) => ShowKinds();
            }

            DateUiBindigs();
        }

        private void ClearFilters(object sender, EventArgs eventArgs)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                // Writes empty values for every event filter (distance 0, no areas, no kinds, no
                // dates), then reloads so the views show what was saved.
                db.SaveEventFilters(String.Empty, 0, new List<int>(), new List<int>(), null, null);
            }

            RetrieveFiltersAndUpdateUi();
        }

        private void DateUiBindigs()
        {
            using (var btnFromDate = FindViewById(Resource.Id.filter_event_from_date))
            {
                btnFromDate.Click += (sender, args) =>
                {
                    // The picker opens on the chosen from date, or on today when none is set.
                    DateTime date = _fromDate ?? DateTime.Now;
                    // DatePickerDialog takes a zero-based month, which is why Month - 1 is passed;
                    // picking a date stores it and refreshes the label.
                    var dialog = new DatePickerDialog(this, dialogTheme, (o, eventArgs) =>
                    {
                        _fromDate = eventArgs.Date;
                        UpdateDateText(FindViewById<TextView>(Resource.Id.filter_event_from_date), _fromDate);
                    }, date.Year, date.Month - 1, date.Day);
                    // The second button clears the from date back to null and shows 'all', so null
                    // is what Apply saves.
                    dialog.SetButton2(GetString(Resource.String.str_clear), (o, eventArgs) =>
                    {
                        _fromDate = null;
                        FindViewById<TextView>(Resource.Id.filter_event_from_date).Text = GetString(Resource.String.str_all);
                    });
                    dialog.SetTitle(Resource.String.str_event_select_from_date);
                    dialog.Show();
                };
            }

            using (var btnToDate = FindViewById(Resource.Id.filter_event_to_date))
            {
                btnToDate.Click += (sender, args) =>
                {
                    // Start day for the to picker is the saved to date, else the day after the
                    // from date, else today; with only a from date set, the picker opens one day
                    // later.
                    DateTime date = _toDate ?? (_fromDate.HasValue ? _fromDate.Value.AddDays(1) : DateTime.Now);
                    var dialog = new DatePickerDialog(this, dialogTheme, (o, eventArgs) =>
                    {
                        _toDate = eventArgs.Date;
                        UpdateDateText(FindViewById<TextView>(Resource.Id.filter_event_to_date), _toDate);
                    }, date.Year, date.Month - 1, date.Day);
                    // Clearing resets only the to date and leaves the from date as it is.
                    dialog.SetButton2(GetString(Resource.String.str_clear), (o, eventArgs) =>
                    {
                        _toDate = null;
                        FindViewById<TextView>(Resource.Id.filter_event_to_date).Text = GetString(Resource.String.str_all);
                    });
                    dialog.SetTitle(Resource.String.str_event_select_to_date);
                    dialog.Show();
                };
            }
        }

        /// <summary>
        /// Opens a multi-choice list of event kinds with the current choices ticked. Ticks change
        /// only the local selectedcategories array. Done rebuilds _selectedKindCategoryIds from it
        /// in list order, while Cancel discards it.
        /// </summary>
        private void ShowKinds()
        {
            if (_kindCategories == null)
            {
                using (var db = SqlConnection.GetDatabase())
                {
                    // Kinds are fetched for the app's language code under the events main
                    // category.
                    _kindCategories =
                        db.GetSubCategories(GetString(Resource.String.App_Full_Language_Code), Constants.CategoryIds.Events).ToList();
                }
            }

            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(GetString(Resource.String.str_event_select_kind));
            var categoryNames = _kindCategories.Select(a => a.Name).ToArray();
            // One flag per kind, true when its SubCategoryId is already chosen; stored ids that
            // match no listed kind are dropped when Done rebuilds the list.
            var selectedcategories = _kindCategories.Select(a => _selectedKindCategoryIds.Contains(a.SubCategoryId)).ToArray();
            builder.SetMultiChoiceItems(categoryNames, selectedcategories, (sender, args) =>
            {
                selectedcategories[args.Which] = args.IsChecked;
            });
            builder.SetNegativeButton(GetString(Resource.String.str_cancel), (sender, args) => { });
            builder.SetPositiveButton(GetString(Resource.String.str_done), (sender, args) =>
            {
                _selectedKindCategoryIds = new List<int>();
                for (int i = 0; i < _kindCategories.Count; i++)
                {
                    if (selectedcategories[i])
                    {
                        _selectedKindCategoryIds.Add(_kindCategories[i].SubCategoryId);
                    }
                }
                UpdateCategoriesUi();
            });
            var dialog = builder.Show();

            // The title divider is looked up by its platform resource name; when the dialog has
            // one it is painted white, and otherwise nothing changes.
            int resourceId = Resources.GetIdentifier("titleDivider", "id", "android");
            View titleDivider = dialog.FindViewById(resourceId);

            if (titleDivider != null)
            {
                titleDivider.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
            }
        }

        private void UpdateCategoriesUi()
        {
            // With no kinds chosen, the count label is hidden instead of showing zero.
            if (!_selectedKindCategoryIds.Any())
            {
                _selectedKindsText.Visibility = ViewStates.Gone;
                return;
            }

            // Fills the localized count format with the number of chosen kinds, so three chosen
            // kinds fill it with 3.
            _selectedKindsText.Text = string.Format(GetString(Resource.String.str_n_items_selected), _selectedKindCategoryIds.Count);
            _selectedKindsText.Visibility = ViewStates.Visible;
        }
    }
}
