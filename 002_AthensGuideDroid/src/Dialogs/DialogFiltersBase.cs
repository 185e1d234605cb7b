// Dialog gets animated from the right side.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.Dialogs
{
    /// <summary>
    /// Base activity for the filter screens, holding the distance buttons, the areas picker, the
    /// star toggles and the slide-in presentation that subclasses share; subclasses call
    /// base.OnCreate, then SetFiltersView, then bind their own views.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/NoTitleDialog")]
    public class DialogFiltersBase: Activity
    {
        /// <summary>
        /// Distances in the same order as the buttons added in DistanceUiBindings; one shared index
        /// links a value to its button.
        /// </summary>
        private readonly int[] _distanceValues = { 0, 500, 1000, 2000, 5000 };
        /// <summary>
        /// Current distance, set by SelectDistance from _distanceValues; 0 matches the first
        /// button.
        /// </summary>
        protected int SelectedDistance = 0;
        /// <summary>
        /// Filled by DistanceUiBindings and disposed in OnDestroy, so each subclass has to call
        /// DistanceUiBindings.
        /// </summary>
        private List<ImageButton> _distanceButtons;
        /// <summary>
        /// Main areas, loaded on the first ShowAreasDialog call and kept for later calls.
        /// </summary>
        private List<Area> _areas;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Chooses the dialogTheme value that subclasses pass to their date pickers: one value
            // for API level 23 and up, another for lower levels.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                dialogTheme = 16973939;
            }
            else
            {
                dialogTheme = 3;
            }

            // The extra is false unless the caller sets it; it drives the opening slide, the close
            // on outside touch, the narrow right-aligned window and the closing slide in Finish.
            _isAnimateTransition = Intent.GetBooleanExtra("garmelor.extra.FILTERS_STARTED_FROM_LIST", false);
            if (_isAnimateTransition)
            {
                OverridePendingTransition(Resource.Animation.activity_open_translate, 0);
            }

            // Touching outside the window closes the screen only in the slide-in mode.
            SetFinishOnTouchOutside(_isAnimateTransition);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Disposes the distance button wrappers and empties the list once the activity is
            // destroyed.
            _distanceButtons.ForEach(b => b.Dispose());
            _distanceButtons.Clear();
        }

        public override void Finish()
        {
            // The exit animation is overridden right after finishing, which is when Android
            // applies a pending transition; 0 gives the screen below no entry animation.
            base.Finish();

            if (_isAnimateTransition)
            {
                OverridePendingTransition(0, Resource.Animation.activity_close_translate);
            }
        }

        /// <summary>
        /// Must run after base.OnCreate, since it reads _isAnimateTransition set there, and before
        /// any view lookup.
        /// </summary>
        protected void SetFiltersView(int layoutResourceId)
        {
            SetContentView(layoutResourceId);
            if (_isAnimateTransition)
            {
                // Width of dialog is 80% of the width.
                Android.Graphics.Point point = new Android.Graphics.Point();
                WindowManager.DefaultDisplay.GetSize(point);
                // The window takes 80% of the display width and the full height, pinned to the
                // right edge; a 1080 pixel wide display gives a width of 864.
                Window.SetLayout((int)(point.X * 0.8f), point.Y);
                Window.SetGravity(GravityFlags.Right);
            }
        }

        /// <summary>
        /// Shows a multi-choice list of main areas with the current choices ticked. Ticks edit only
        /// the local flags array. Done replaces SelectedAreaIds with the ticked ids in list order,
        /// and Cancel leaves it unchanged.
        /// </summary>
        protected void ShowAreasDialog()
        {
            if (_areas == null)
            {
                using (var db = SqlConnection.GetDatabase())
                {
                    // Areas are fetched for the app's language code.
                    _areas = db.GetMainAreas(GetString(Resource.String.App_Full_Language_Code)).ToList();
                }
            }
            
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(GetString(Resource.String.str_select_more_than_one));
            var areasTitles = _areas.Select(a => a.Title).ToArray();
            // One flag per area; stored ids that match no loaded area are dropped when Done
            // rebuilds the list.
            var selectedAreas = _areas.Select(a => SelectedAreaIds.Contains(a.AreaId)).ToArray();
            
            builder.SetMultiChoiceItems(areasTitles, selectedAreas, (sender, args) =>
            {
                selectedAreas[args.Which] = args.IsChecked;
            });
            builder.SetNegativeButton(GetString(Resource.String.str_cancel), (sender, args) => { });
            builder.SetPositiveButton(GetString(Resource.String.str_done), (sender, args) =>
            {
                SelectedAreaIds = new List<int>();
                for (int i = 0; i < _areas.Count; i++)
                {
                    if (selectedAreas[i])
                    {
                        SelectedAreaIds.Add(_areas[i].AreaId);
                    }
                }
                // Refreshes the count label after the new selection is stored.
                UpdateAreasUi();
            });
            var dialog = builder.Show();

            // Set a custom color for a dialog's title divider 
            int resourceId = Resources.GetIdentifier("titleDivider", "id", "android");
            View titleDivider = dialog.FindViewById(resourceId);

            if (titleDivider != null)
            {
                titleDivider.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
            }
        }

        /// <summary>
        /// Shows the count of chosen areas, or hides the label when none are chosen; a layout
        /// without the label is left untouched.
        /// </summary>
        protected void UpdateAreasUi()
        {
            using (var textView = FindViewById<TextView>(Resource.Id.filter_area_selected_text))
            {
                if (textView == null)
                {
                    return;
                }
            
                if (!SelectedAreaIds.Any())
                {
                    textView.Visibility = ViewStates.Gone;
                    return;
                }

                textView.Text = string.Format(GetString(Resource.String.str_n_items_selected), SelectedAreaIds.Count);
                textView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Star button ids from five stars down to one. An index here matches the same index in
        /// SelectedStars and in both star drawable arrays, so index 0 is the five-star button.
        /// </summary>
        protected readonly int[] StarIds = {
            Resource.Id.filter_stars_5, Resource.Id.filter_stars_4, Resource.Id.filter_stars_3,
            Resource.Id.filter_stars_2, Resource.Id.filter_stars_1
        };
        /// <summary>
        /// One on/off flag per star level, all off at start.
        /// </summary>
        protected bool[] SelectedStars = new bool[5];
        protected List<int> SelectedAreaIds = new List<int>();
        private readonly int[] _starsEnabledResources = {
            Resource.Drawable.stars_5, Resource.Drawable.stars_4, Resource.Drawable.stars_3,
            Resource.Drawable.stars_2, Resource.Drawable.stars_1
        };
        private readonly int[] _starsDisabledResources = {
            Resource.Drawable.stars_5_disabled, Resource.Drawable.stars_4_disabled, Resource.Drawable.stars_3_disabled,
            Resource.Drawable.stars_2_disabled, Resource.Drawable.stars_1_disabled
        };
        private bool _isAnimateTransition;
        protected int dialogTheme;

        /// <summary>
        /// Attaches a toggle to each star button: a click flips that button's flag and swaps it to
        /// the enabled or disabled drawable.
        /// </summary>
        protected void StarsUiBindigs()
        {
            for (int i = 0; i < StarIds.Length; i++)
            {
                // The loop counter is copied so that each click handler keeps its own index; a
                // captured for variable is shared across iterations in C#, and every handler would
                // see 5.
                int starIndex = i;
                int resource = StarIds[starIndex];
                var btnStars = FindViewById<ImageButton>(resource);
                {
                    btnStars.Click += (sender, args) =>
                    {
                        SelectedStars[starIndex] = !SelectedStars[starIndex];
                        ToggleStarSelect((ImageButton)sender, starIndex, SelectedStars[starIndex]);
                        
                    };
                }
            }
        }

        protected void ToggleStarSelect(ImageButton btn, int starIndex, bool selected)
        {
            // Picks the drawable for the level: a selected index 2 gives stars_3, and an
            // unselected one gives stars_3_disabled.
            int resource = selected ? _starsEnabledResources[starIndex] : _starsDisabledResources[starIndex];
            btn.SetBackgroundResource(resource);
        }

        protected void DistanceUiBindings()
        {
            // Buttons are added in the order of _distanceValues; a missing view is still added as
            // null so positions stay aligned, but it gets no click handler.
            _distanceButtons = new List<ImageButton>();
            _distanceButtons.Add(FindViewById<ImageButton>(Resource.Id.filter_distance_0));
            _distanceButtons.Add(FindViewById<ImageButton>(Resource.Id.filter_distance_500));
            _distanceButtons.Add(FindViewById<ImageButton>(Resource.Id.filter_distance_1000));
            _distanceButtons.Add(FindViewById<ImageButton>(Resource.Id.filter_distance_2000));
            _distanceButtons.Add(FindViewById<ImageButton>(Resource.Id.filter_distance_5000));

            foreach (var btn in _distanceButtons)
            {
                if (btn != null)
                {
                    btn.Click += (sender, args) => SelectDistance(btn);
                }
            }
        }

        /// <summary>
        /// Highlights the button for SelectedDistance; 1000 sits at index 2 in _distanceValues, so
        /// the third button is selected. SelectedDistance has to be one of the five values.
        /// </summary>
        protected void ApplyFilterDistance()
        {
            var index = Array.IndexOf(_distanceValues, SelectedDistance);
            var btn = _distanceButtons[index];
            SelectDistance(btn);
        }

        /// <summary>
        /// Sets SelectedDistance from the clicked button's position, then gives that button the
        /// selected background and every other button the plain one.
        /// </summary>
        private void SelectDistance(ImageButton clickedBtn)
        {
            int index = _distanceButtons.IndexOf(clickedBtn);
            SelectedDistance = _distanceValues[index];
            foreach (var btn in _distanceButtons)
            {
                if (btn == clickedBtn)
                {
                    btn.SetBackgroundResource(Resource.Drawable.filters_selected_background);
                }
                else
                {
                    btn.SetBackgroundResource(Resource.Drawable.filters_background);
                }
            }
        }
    }
}
