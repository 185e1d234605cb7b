/*
 * Lets the user choose which kinds of map points (hotels, see-and-do, events, food-and-fun) to
 * show, and opens a filter dialog for a kind when it is switched on. The activity keeps the saved
 * MapTypeFilters, which OnNewIntent reads from the database. UiBindings builds a list backed by
 * AdapterMapTypeSelect, seeded from those filters. Each tap goes through ItemClicked, which has
 * the adapter toggle the kind and then enables or greys the apply button depending on whether any
 * kind is still selected. ShowMap starts MapActivity and finishes this activity, and OnCreate
 * calls it straight after setting the layout.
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
using AthensGuide.Droid.Activities;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Dialogs;
using AthensGuide.Droid.Data;
using Constants = AthensGuide.Helpers.Constants;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.Dialogs
{
    [Activity (Theme = "@style/NoTitleDialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DialogMapTypeSelect : Activity
    {
        /// <summary>
        /// Text colour for the apply button while it is disabled; the white colour below is used
        /// while it is enabled.
        /// </summary>
        private Color _buttonColorGrey = new Color(191, 191, 191);
        private Color _buttonColorWhite = new Color(255, 255, 255);

        /// <summary>
        /// Saved per-kind show flags loaded in OnNewIntent; it stays null until then, and both
        /// UiBindings and isFilterEmpty treat null as no saved filters.
        /// </summary>
        private MapTypeFilters _currentFilters;
        private string dialogType;

        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            
            SetContentView (Resource.Layout.dialog_select_map_type);
            // Sizes the dialog-themed window to its content instead of the theme's default size.
            Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            ShowMap();
        }

        
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            dialogType = Intent.GetStringExtra("garmelor.extra.ITEMS_KIND");

            // The connection lives only for the read; the returned MapTypeFilters is kept after
            // the database is disposed.
            using (var db = SqlConnection.GetDatabase())
            {
                _currentFilters = db.GetMapTypeFilters();
            }
        }

        void UiBindings()
        {
           using (var listview = FindViewById<ListView>(Resource.Id.dialog_select_map_type_listview))
           {
                // The adapter turns a row position into a kind and a label by indexing Keys and
                // Values in enumeration order, so both must come from this same dictionary.
                Dictionary<Constants.PointType, string> markers = new Dictionary<Constants.PointType, string> { 
                    { Constants.PointType.Hotel, GetString(Resource.String.DialogSelectMapTypeHotels) },
                    { Constants.PointType.Activity, GetString(Resource.String.DialogSelectMapTypeSeeDo)},
                    { Constants.PointType.Event, GetString(Resource.String.DialogSelectMapTypeEvents)},
                    {Constants.PointType.FoodAndFun , GetString(Resource.String.DialogSelectMapTypeFoodFun)}
                };

                // With saved filters the adapter starts with the flagged kinds ticked; without
                // them, every row starts unticked.
                if (_currentFilters != null)
                    listview.Adapter = new AdapterMapTypeSelect(this, markers, _currentFilters);
                else
                    listview.Adapter = new AdapterMapTypeSelect(this, markers);

                listview.ItemClick += (object sender, AdapterView.ItemClickEventArgs args) =>
                {
                    ItemClicked(args.Position);    
                };
           }

           using (var closeButton = FindViewById(Resource.Id.dialog_select_map_type_apply_button))
           {
                closeButton.Click += (sender, args) => ShowMap();
           }

           using (var applyButton = FindViewById<Button>(Resource.Id.dialog_select_map_type_apply_button))
            {
                // The button is enabled only when at least one saved flag is nonzero; a null
                // filter counts as empty and leaves it disabled and grey.
                bool enable = !isFilterEmpty(_currentFilters);
                applyButton.Enabled = enable;
                applyButton.SetTextColor(enable ? _buttonColorWhite : _buttonColorGrey);
           }
        }

        /// <summary>
        /// The adapter toggles the kind, the list is redrawn, and the button state follows the
        /// adapter's answer; e.g. with only Hotel selected, tapping the Hotel row removes it,
        /// ItemClicked returns false and the button turns disabled and grey.
        /// </summary>
        private void ItemClicked(int pos)
        {
            bool enable;

            using (var list = FindViewById<ListView>(Resource.Id.dialog_select_map_type_listview))
            {
                // NotifyDataSetChanged makes the list call GetView again, so the tick and untick
                // images match the new selection.
                enable = ((AdapterMapTypeSelect) list.Adapter).ItemClicked(pos);
                ((AdapterMapTypeSelect)list.Adapter).NotifyDataSetChanged();
            }

            using (var button = FindViewById<Button>(Resource.Id.dialog_select_map_type_apply_button))
            {
                button.Enabled = enable;
                button.SetTextColor(enable ? _buttonColorWhite : _buttonColorGrey);
            }
        }

        private void ShowMap()
        {
            Intent resultIntent = new Intent(this, typeof (MapActivity));
            // Boolean extra read by MapActivity when it starts.
            resultIntent.PutExtra("garmelor.extra.MAP_MAIN", true);

            this.StartActivity(resultIntent);  
            // Finishing removes this dialog from the back stack, so pressing back on the map does
            // not return here.
            Finish();
        }

        private void UpsertMapFilters(List<Constants.PointType> markersKinds)
        {
            // One flag per kind, true when the list contains that kind.
            var filterHotels = markersKinds.Contains(Constants.PointType.Hotel);
            var filterFoodFun = markersKinds.Contains(Constants.PointType.FoodAndFun);
            var filterEvents = markersKinds.Contains(Constants.PointType.Event);
            var filterSeeDo = markersKinds.Contains(Constants.PointType.Activity);

            using (var db = SqlConnection.GetDatabase())
            {
            }
        }

        /// <summary>
        /// True for null or when all four Show flags are 0; e.g. ShowEvents = 1 with the others 0
        /// gives false.
        /// </summary>
        private bool isFilterEmpty(MapTypeFilters filter)
        {
            return (filter == null || (filter.ShowEvents == 0 && filter.ShowFoodFun == 0 && filter.ShowHotels == 0 && filter.ShowSeeDo ==0));
        }
    }

    /// <summary>
    /// List adapter over a kind-to-label dictionary that also tracks which kinds are selected; rows
    /// show the label and a tick or untick image.
    /// </summary>
    public class AdapterMapTypeSelect : BaseAdapter<String> 
    {
        private Activity _context;
        private Dictionary<Constants.PointType, string> _markerTypes;
    
        /// <summary>
        /// Kinds currently ticked, in the order they were added; the activity reads it through
        /// ItemClicked's result.
        /// </summary>
        public List<Constants.PointType> SelectedTypes { get; private set; }

        public AdapterMapTypeSelect(Activity context, Dictionary<Constants.PointType, string> markerTypes, MapTypeFilters filters)
        {
            _context = context;
            _markerTypes = markerTypes;
            SelectedTypes = new List<Constants.PointType>();
            SetSelectedTypes(filters);
        }
        
        /// <summary>
        /// Only a flag equal to exactly 1 adds its kind; kinds are added in the order hotels,
        /// events, see-and-do, food-and-fun.
        /// </summary>
        public void SetSelectedTypes(MapTypeFilters filters)
        {
            if(filters.ShowHotels == 1)
                SelectedTypes.Add(Constants.PointType.Hotel);
            if(filters.ShowEvents == 1)
                SelectedTypes.Add(Constants.PointType.Event);
            if(filters.ShowSeeDo == 1)
                SelectedTypes.Add(Constants.PointType.Activity);
            if (filters.ShowFoodFun == 1)
                SelectedTypes.Add(Constants.PointType.FoodAndFun);             
        }
    
        /// <summary>
        /// No saved filters, so the selection starts empty.
        /// </summary>
        public AdapterMapTypeSelect(Activity context, Dictionary<Constants.PointType, string> markerTypes)
        {
            _context = context;
            _markerTypes = markerTypes;
            SelectedTypes = new List<Constants.PointType>();
        }

        /// <summary>
        /// Remove returns false when the kind is absent, so an untick becomes a tick and opens that
        /// kind's filter dialog, while a tick is simply removed. E.g. with {Hotel} selected,
        /// tapping the Event row adds Event, starts DialogEventsFilters and returns true. The
        /// result is true while any kind remains selected.
        /// </summary>
        public bool ItemClicked(int pos)
        {
            Constants.PointType markerType = _markerTypes.Keys.ToList()[pos];

            if (!SelectedTypes.Remove(markerType))
            {
                SelectedTypes.Add(markerType);
                StartFiltersActivity(markerType);
            }

            return SelectedTypes.Any();
        }

        public override Int64 GetItemId(int position)
        {
            // Row ids are just positions; no stable id comes from the kind.
            return position;
        }

        public override int Count
        {
            get
            {
                // With no dictionary the list shows no rows and the indexer returns an empty
                // string.
                if (_markerTypes == null)
                    return 0;
                return _markerTypes.Count;
            }
        }

        public override String this[int position]
        {
            get
            {
                if (_markerTypes == null)
                    return String.Empty;
                return _markerTypes.Values.ToList()[position];
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Label and kind are taken from the same position, so this row shows one dictionary
            // entry.
            string markerName = _markerTypes.Values.ToList()[position];
            Constants.PointType markerKind = _markerTypes.Keys.ToList()[position];

            convertView = _context.LayoutInflater.Inflate(Resource.Layout.dialog_select_map_type_item, null);
            convertView.FindViewById<TextView>(Resource.Id.dialog_select_map_type_item_name).Text = markerName;

            // Exactly one of the two images is visible: the check for selected kinds and the
            // unselect image otherwise.
            if (SelectedTypes.Contains(markerKind))
            {
                convertView.FindViewById(Resource.Id.dialog_select_map_type_item_unselect_image).Visibility = ViewStates.Gone;
                convertView.FindViewById(Resource.Id.dialog_select_map_type_item_select_check_image).Visibility = ViewStates.Visible;
            }
            else
            {
                convertView.FindViewById(Resource.Id.dialog_select_map_type_item_unselect_image).Visibility = ViewStates.Visible;
                convertView.FindViewById(Resource.Id.dialog_select_map_type_item_select_check_image).Visibility = ViewStates.Gone;
            }

            return convertView;
        }

        /// <summary>
        /// Opens the filter dialog for the given kind through the context activity; a value
        /// matching no case starts nothing.
        /// </summary>
        private void StartFiltersActivity(Constants.PointType markerKind)
        {
            switch (markerKind)
            {
                case Constants.PointType.Hotel:
                   _context.StartActivity(typeof (DialogHotelsFilter));
                    break;
                case Constants.PointType.Activity:
                    _context.StartActivity(typeof(DialogSeeDoFilters));
                    break;
                case Constants.PointType.Event:
                    _context.StartActivity(typeof (DialogEventsFilters));
                    break;
                case Constants.PointType.FoodAndFun:
                 _context.StartActivity(typeof (DialogFoodFunFilters));
                    break;
            }
        }
    }
}
