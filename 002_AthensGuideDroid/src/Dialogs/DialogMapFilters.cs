/*
 * Runs a dialog-styled Android screen where the user picks which kinds of map points to show:
 * hotels, sights, activities, food and fun, entertainment, shopping and useful info. The user can
 * also set detailed filters for each kind. OnCreate reads the saved on/off flags through the
 * database helper, binds seven collapsible panels that each have a round toggle, and then loads
 * the saved detailed filters into those panels. Selections stay in instance fields until the
 * results button runs ApplyFilters, which writes every kind's filters and the flags, packs the
 * chosen point kinds and JSON-encoded categories into an Intent, and finishes with Result.Ok. The
 * clear button instead resets each kind in storage, reloads its panel and switches every toggle
 * off at once.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Activities;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;

using Java.Lang;
using RangeSlider;
using System.Linq;
using OsmSharp.IO.Json;
using Android.Widget;
using static AthensGuide.Helpers.Constants;
using Android.Views;
using Filter = AthensGuide.Business.Models.Filter;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Dialogs
{
    /// <summary>
    /// Shown as an activity with a dialog theme and locked to portrait, so turning the device does
    /// not recreate it and lose selections that so far live only in fields.
    /// </summary>
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DialogMapFilters : DialogFiltersBase
    {
        /// <summary>
        /// The stored on/off row for the seven kinds, read once in GetFilters; when nothing has
        /// been saved it stays null and every _showing flag keeps its false default.
        /// </summary>
        MapTypeFilters _currentFilters;
        /// <summary>
        /// Language code taken from string resources; every category query in this class receives
        /// it.
        /// </summary>
        string _languageCode;

        /// <summary>
        /// One flag per point kind, each mirrored by a round toggle image; SendResult and
        /// UpsertMapFilters read them, and picking any detailed filter for a kind also sets its
        /// flag to true.
        /// </summary>
        bool _showingHotels = false;
        bool _showingAttraction = false;
        bool _showingActivity = false;
        bool _showingFoodFun = false;
        bool _showingEvents = false;
        bool _showingShopping = false;
        bool _showingUseful = false;

        #region Hotels Instance Variables

        /// <summary>
        /// Top of the hotel price slider, and the maximum written back when hotel filters are
        /// cleared.
        /// </summary>
        const int hMaxPrice = 1000;

        /// <summary>
        /// Chosen rating button as 1 to 10, with 0 meaning no rating; SelectRating draws the
        /// buttons from it and ApplyHotelFilters saves it.
        /// </summary>
        int _rating = 0;
        /// <summary>
        /// Hotel price range in slider units; the slider handlers keep the maximum at least 10
        /// above the minimum.
        /// </summary>
        float _minPrice = 0f;
        float _maxPrice = hMaxPrice;
        /// <summary>
        /// The panel body and header row that OpenFilter last expanded, kept so opening another
        /// panel can collapse the previous one; both start null.
        /// </summary>
        View visibleFilters;
        View visibleGroup;

        TextView _minPriceTextView;
        TextView _maxPriceTextView;

        /// <summary>
        /// The ten rating buttons in order rbtn1 to rbtn10, filled by RatingsUiBindings; a button's
        /// index plus one is the rating it selects.
        /// </summary>
        ImageButton[] _ratingButtons;

        /// <summary>
        /// Amenity toggle state keyed by the button's view id, so AmenitiesUiBindings binds each
        /// button by walking the keys and ApplyHotelFilters reads each entry by id; all four start
        /// off.
        /// </summary>
        readonly Dictionary<int, bool> _amenitiesSelected = new Dictionary<int, bool>()
        {
            {Resource.Id.hotel_filter_amen, false},
            {Resource.Id.hotel_filter_petfr, false},
            {Resource.Id.hotel_filter_conf, false},
            {Resource.Id.hotel_filter_wifi, false},
        };

        #endregion

        #region Sights Instance Variable

        /// <summary>
        /// Sight subcategories, loaded the first time the sights dialog opens and reused
        /// afterwards; the selected list holds their SubCategoryId values.
        /// </summary>
        List<SubCategory> _seeDoCategories;
        protected List<int> _seeDoSelectedCategoryIds = new List<int>();
        TextView _seeDoCategoriesSelectedText;

        #endregion

        #region Activity Instance Variable

        /// <summary>
        /// Activity subcategories, cached on first dialog open like the sights list; the selected
        /// list holds SubCategoryId values.
        /// </summary>
        List<SubCategory> _activityCategories;
        protected List<int> _activitySelectedCategoryIds = new List<int>();
        TextView _activityCategoriesSelectedText;

        #endregion

        #region FoodFun Instance Variable

        /// <summary>
        /// Top of the food and fun price slider and the maximum written back when those filters are
        /// cleared.
        /// </summary>
        const int ffMaxPrice = 200;

        float _ffMinPrice = 0;
        float _ffMaxPrice = ffMaxPrice;
        /// <summary>
        /// Chosen food and fun subcategory ids; _selectedFFBaseCategories holds the main categories
        /// that own them and is what SendResult encodes, while _selectedFFCategories holds the main
        /// ids the dialog adapter reports. These three start null until a retrieve or the dialog
        /// fills them.
        /// </summary>
        List<int> _selectedFFSubCategories;
        List<CategoryFoodFun> _selectedFFBaseCategories;
        List<int> _selectedFFCategories;

        #endregion

        #region Entertainment Instance Variable

        /// <summary>
        /// Entertainment selections are kept as three id lists, one per subcategory source (event,
        /// business, activity), plus the chosen main categories by name and as objects; SendResult
        /// sends the objects as JSON.
        /// </summary>
        GeneralCategory _entertainmentGenCategory;
        List<SubCategory> _entertainmentEventCategories;
        List<CategoryFoodFun> _entertainmentBussinessCategories;
        protected List<int> _entertainmentEventSelectedCategoryIds = new List<int>();
        protected List<int> _entertainmentBusinessSelectedCategoryIds = new List<int>();
        protected List<int> _entertainmentActivitySelectedCategoryIds = new List<int>();
        protected List<string> _selectedEntertainmentGeneralCategories = new List<string>();
        protected List<GeneralCategory> _selectedEntertainmentCategories = new List<GeneralCategory>();
        protected TextView _entertainmentSelectedCategoriesText;

        #endregion

        #region Shopping Variable

        /// <summary>
        /// Chosen shopping ids, which are CategoryId values from the shopping subcategory query.
        /// </summary>
        List<int> _selectedShoppingCategoryIds = new List<int>();

        #endregion

        #region Useful Info Variable

        /// <summary>
        /// Useful info keeps two id lists: attraction ids are SubCategoryId values under standard
        /// main categories, and business ids are CategoryId values under the other main categories.
        /// </summary>
        GeneralCategory _genCategory;
        List<SubCategory> _usefulAttractionCategories;
        List<CategoryFoodFun> _usefulBussinessCategories;
        protected List<int> _usefulAttractionSelectedCategoryIds = new List<int>();
        protected List<int> _usefulBusinessSelectedCategoryIds = new List<int>();
        protected List<string> _selectedGeneralCategories = new List<string>();
        protected List<GeneralCategory> _selectedUsefulCategories = new List<GeneralCategory>();
        protected TextView _usefulSelectedCategoriesText;

        #endregion

        /// <summary>
        /// Gates OnBackPressed; while it is false, the back key is ignored.
        /// </summary>
        bool _isCancelable = true;
        /// <summary>
        /// Header rows of the seven panels, each holding the title text, the round toggle
        /// (dm_change) and the arrow (dm_toggle); CheckBox and ClearCategories work on these views.
        /// </summary>
        View _hotelExpandable;
        View _seedoExpandable;
        View _activityExpandable;
        View _foodfunExpandable;
        View _entertainmentExpandable;
        View _shoppingExpandable;
        View _usefulExpandable;
        TextView _shoppingCategoriesSelectedText;

        #region Inherited Methods

        /// <summary>
        /// The order matters: the layout must be set before any FindViewById, the language code
        /// before category queries, and GetFilters before ExpandableListBindings, because that
        /// method draws each toggle from the flags GetFilters sets.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetFiltersView(Resource.Layout.DialogTypeFilters);
            _languageCode = GetString(Resource.String.language_code);
            GetFilters();

            //Initialize Common UI and interactive logic for the common UI components
            CommonUiBindings();
            // Binds the seven panels and, at its end, loads the saved detailed filters into them.
            ExpandableListBindings();
        }

        /// <summary>
        /// Turns each stored int into a flag, with any positive value counting as on; a null row
        /// leaves every flag false. The connection is disposed as soon as the row is read.
        /// </summary>
        private void GetFilters()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                _currentFilters = sql.GetMapTypeFilters();
            }
            if (_currentFilters != null)
            {
                _showingHotels = _currentFilters.ShowHotels > 0;
                _showingAttraction = _currentFilters.ShowSeeDo > 0;
                _showingActivity = _currentFilters.ShowActivites > 0;
                _showingFoodFun = _currentFilters.ShowFoodFun >0;
                _showingEvents = _currentFilters.ShowEvents > 0;
                _showingShopping = _currentFilters.ShowShopping > 0;
                _showingUseful = _currentFilters.ShowUseFul > 0;
            }
        }

        /// <summary>
        /// Writes the seven flags back as 1 or 0. The arguments are positional in the order hotel,
        /// sights, events, food and fun, shopping, activity, useful, which differs from the field
        /// order, so any change has to follow SaveMapTypeFilters' parameter list.
        /// </summary>
        void UpsertMapFilters()
        {
            int hotel = (_showingHotels) ? 1 : 0;
            int sights = (_showingAttraction) ? 1 : 0;
            int acts = (_showingActivity) ? 1 : 0;
            int events = (_showingEvents) ? 1 : 0;
            int ff = (_showingFoodFun) ? 1 : 0;
            int shopping = (_showingShopping) ? 1 : 0;
            int useful = (_showingUseful) ? 1 : 0;

            using (var sql = SqlConnection.GetDatabase())
            {
               sql.SaveMapTypeFilters(hotel, sights, events, ff, shopping, acts, useful);
            }
        }

        /// <summary>
        /// Counts a missing row as empty, and also a row where events, food and fun, hotels and
        /// sights are all zero; only those four flags take part in the test.
        /// </summary>
        private bool isFilterEmpty(MapTypeFilters filter)
        {
            return (filter == null || (filter.ShowEvents == 0 && filter.ShowFoodFun == 0 && filter.ShowHotels == 0 && filter.ShowSeeDo == 0));
        }

        /// <summary>
        /// Passes the back key to the base class only when _isCancelable is true; otherwise the
        /// press does nothing and the screen stays open.
        /// </summary>
        public override void OnBackPressed()
        {
            if (_isCancelable)
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Builds the result Intent for the map. Each enabled kind adds one or more point types.
        /// For entertainment, food and fun, and useful info, an empty selection means everything:
        /// every matching point type is added and all main categories are loaded from storage to
        /// send. With a selection, entertainment and useful add only the types whose id list is
        /// non-empty. For example, entertainment on with only event ids chosen yields
        /// EventEntertainment alone.
        /// </summary>
        void SendResult()
        {
            var intent = new Intent(this, typeof(MapActivity));
            var listTypes = new List<Constants.PointType>();
            if (_showingHotels)
                listTypes.Add(Constants.PointType.Hotel);
            if (_showingAttraction)
                listTypes.Add(Constants.PointType.SeeDo);
            if (_showingEvents)
            {
                // No entertainment subcategory is chosen, so all three entertainment types are
                // sent and the selected main categories are replaced by the full list from
                // storage.
                if (!_entertainmentEventSelectedCategoryIds.Any() &&
                    !_entertainmentBusinessSelectedCategoryIds.Any() &&
                    !_entertainmentActivitySelectedCategoryIds.Any())
                {
                    listTypes.AddRange(new List<PointType>
                    {
                        PointType.BusinessEntertainment, PointType.EventEntertainment, PointType.ActivityEntertainment
                    });
                    using (var sql = SqlConnection.GetDatabase())
                    {
                        var ents = sql.GetEntertainmentCategories(_languageCode);
                        _selectedEntertainmentCategories = ents.ToList();
                    }

                }
                // These three checks can only succeed when something was chosen, so they never add
                // a type already added by the branch above.
                if (_entertainmentEventSelectedCategoryIds.Any())
                {
                    listTypes.Add(PointType.EventEntertainment);
                }
                if (_entertainmentBusinessSelectedCategoryIds.Any())
                {
                    listTypes.Add(PointType.BusinessEntertainment);
                }
                if (_entertainmentActivitySelectedCategoryIds.Any())
                {
                    listTypes.Add(PointType.ActivityEntertainment);
                }
                // Each entertainment main category goes out as one JSON string in the array under
                // this key.
                intent.PutExtra("ent_category", CategoryListToStringArray(_selectedEntertainmentCategories));
            }
            if (_showingFoodFun)
            {
                listTypes.Add(PointType.FoodFun);
                // With no food and fun subcategory chosen, every base category is sent. Otherwise
                // the list built by RetrieveFoodFunFilters or by the dialog's Done handler is
                // used.
                if (_selectedFFSubCategories == null || !_selectedFFSubCategories.Any())
                {
                    using (var sql = SqlConnection.GetDatabase())
                    {
                        var cat = sql.GetFoodFunBaseCategories(_languageCode);
                        _selectedFFBaseCategories = cat.ToList();
                    }

                }
                intent.PutExtra("ff_category", CategoryListToStringArray(_selectedFFBaseCategories));
            }
            if (_showingShopping)
                listTypes.Add(Constants.PointType.Shopping);
            if (_showingActivity)
                listTypes.Add(Constants.PointType.Activity);
            if (_showingUseful)
            {
                // Same rule as entertainment: with no useful-info id chosen, both useful types are
                // sent and every useful main category is loaded to go with them.
                if (!_usefulAttractionSelectedCategoryIds.Any() && !_usefulBusinessSelectedCategoryIds.Any())
                {
                    listTypes.AddRange(new List<PointType>() { PointType.AttractionUseful, PointType.CompanyUseful });
                    using (var sql = SqlConnection.GetDatabase())
                    {
                        var cats = sql.GetUsefulInfoCategories(_languageCode);
                        _selectedUsefulCategories = cats.ToList();
                    }
                }
                if (_usefulAttractionSelectedCategoryIds.Any())
                {
                    listTypes.Add(PointType.AttractionUseful);
                }
                if (_usefulBusinessSelectedCategoryIds.Any())
                {
                    listTypes.Add(PointType.CompanyUseful);
                }
                intent.PutExtra("category", CategoryListToStringArray(_selectedUsefulCategories));
            }
            // Point kinds are sent as their integer values, in the order they were added: hotel,
            // sights, entertainment, food and fun, shopping, activity, useful.
            var list = listTypes.Select(mk => (int)mk).ToArray();

            intent.PutExtra("garmelor.extra.ITEMS_KIND", list);
            // This sets the result the calling screen receives once ApplyFilters calls Finish.
            SetResult(Result.Ok, intent);
        }

        /// <summary>
        /// Serializes each category to its own JSON string with JsonConvert; an empty list gives an
        /// empty array.
        /// </summary>
        string[] CategoryListToStringArray(List<GeneralCategory> selectedUsefulCategories)
        {
            return selectedUsefulCategories.Select(cat => JsonConvert.SerializeObject(cat)).ToList().ToArray();
        }
        /// <summary>
        /// The same conversion for food and fun categories, used for the ff_category extra.
        /// </summary>
        string[] CategoryListToStringArray(List<CategoryFoodFun> listToSave)
        {
            return listToSave.Select(cat => JsonConvert.SerializeObject(cat)).ToList().ToArray();
        }

        #endregion

        /// <summary>
        /// Redraws a toggle image: checked when the kind is on, plus when it is off. Callers flip
        /// the flag first and pass the new value.
        /// </summary>
        void MapFiltersButton_Click(ImageView view, bool isShowing)
        {
            if (isShowing)
            {
                view.SetImageResource(Resource.Drawable.checked_cycle);
            }
            else
            {
                view.SetImageResource(Resource.Drawable.plus_cycle);
            }
        }

        /// <summary>
        /// Shows a header's toggle as checked without touching any flag; each caller sets the
        /// matching _showing flag right after, so the image and the flag agree.
        /// </summary>
        private void CheckBox(View view)
        {
            view.FindViewById<ImageView>(Resource.Id.dm_change).SetImageResource(Resource.Drawable.checked_cycle);
        }

        /// <summary>
        /// Wires the seven panels in the same pattern. Each gets its title text, a toggle image
        /// drawn from the saved flag, and a toggle click that flips the flag. Inside each panel the
        /// shared distance and area parts are hidden, the clear link is shown and the search button
        /// is hidden, and a header click expands the panel through OpenFilter. Each kind's own
        /// bindings then run. RetrieveFilters runs only after all seven are bound, because it
        /// writes into views those bindings looked up.
        /// </summary>
        void ExpandableListBindings()
        {
            //Hotels
            _hotelExpandable = FindViewById(Resource.Id.ExpandableItem1);
            _hotelExpandable.FindViewById<TextView>(Resource.Id.list_item_text).Text = GetString(Resource.String.map_filters_hotels);
            if (_showingHotels)
            {
                _hotelExpandable.FindViewById<ImageView>(Resource.Id.dm_change).SetImageResource(Resource.Drawable.checked_cycle);
            }
            // This listener sits on the toggle image alone; the header row's own Click listener,
            // added below, expands the panel.
            _hotelExpandable.FindViewById<ImageView>(Resource.Id.dm_change).Click += (object sender, EventArgs args) =>
            {
                _showingHotels = !_showingHotels;
                MapFiltersButton_Click((ImageView)sender, _showingHotels);
            };
            var hotelFilters = FindViewById(Resource.Id.hotel_filters);
            // Each panel reuses a layout with distance and area controls. They are hidden here
            // because ApplyCommonFilters saves distance and areas once, and every kind's Save call
            // then receives the same values.
            HideCommonFilters(hotelFilters);
            hotelFilters.FindViewById(Resource.Id.clear_filters_click).Visibility = ViewStates.Visible;
            hotelFilters.FindViewById(Resource.Id.searchButton).Visibility = ViewStates.Gone;
            _hotelExpandable.Click += (object sender, EventArgs args) =>
            {
                OpenFilter(hotelFilters, (View)sender);
            };

            // HotelUiBindings sets the slider bounds from _minPrice and _maxPrice, which at this
            // point still hold 0 and hMaxPrice, because saved values are loaded only later by
            // RetrieveFilters.
            HotelUiBindings(hotelFilters);


            //Sights
            _seedoExpandable = FindViewById(Resource.Id.ExpandableItem2);
            _seedoExpandable.FindViewById<TextView>(Resource.Id.list_item_text).Text = GetString(Resource.String.map_filters_sights);

            if (_showingAttraction)
            {
                _seedoExpandable.FindViewById<ImageView>(Resource.Id.dm_change).SetImageResource(Resource.Drawable.checked_cycle);
            }
            _seedoExpandable.FindViewById<ImageView>(Resource.Id.dm_change).Click += (object sender, EventArgs args) =>
            {
                _showingAttraction = !_showingAttraction;
                MapFiltersButton_Click((ImageView)sender, _showingAttraction);
            }; var seedoFilters = FindViewById(Resource.Id.seedo_filters);
            HideCommonFilters(seedoFilters);
            seedoFilters.FindViewById(Resource.Id.clear_filters_click).Visibility = ViewStates.Visible;
            seedoFilters.FindViewById(Resource.Id.searchButton).Visibility = ViewStates.Gone;
            _seedoExpandable.Click += (object sender, EventArgs args) =>
            {
                OpenFilter(seedoFilters, (View)sender);
            };

            // Binds the sights category dialog and clear link; the selected-count label found
            // there is what UpdateSeeDoCategoriesUi writes to.
            SeeDoUiBindngs(seedoFilters);

            //Activty
            _activityExpandable = FindViewById(Resource.Id.ExpandableItem3);
            _activityExpandable.FindViewById<TextView>(Resource.Id.list_item_text).Text = GetString(Resource.String.map_filters_activity);

            if (_showingActivity)
            {
                _activityExpandable.FindViewById<ImageView>(Resource.Id.dm_change).SetImageResource(Resource.Drawable.checked_cycle);
            }
            _activityExpandable.FindViewById<ImageView>(Resource.Id.dm_change).Click += (object sender, EventArgs args) =>
            {
                _showingActivity = !_showingActivity;
                MapFiltersButton_Click((ImageView)sender, _showingActivity);
            }; var activityFilters = FindViewById(Resource.Id.activity_filters);
            HideCommonFilters(activityFilters);
            activityFilters.FindViewById(Resource.Id.clear_filters_click).Visibility = ViewStates.Visible;
            activityFilters.FindViewById(Resource.Id.searchButton).Visibility = ViewStates.Gone;
            _activityExpandable.Click += (object sender, EventArgs args) =>
            {
                OpenFilter(activityFilters, (View)sender);
            };

            // Binds the activity category dialog and clear link in the same way as sights.
            ActivityUiBindngs(activityFilters);

            //FoodFun
            _foodfunExpandable = FindViewById(Resource.Id.ExpandableItem4);
            _foodfunExpandable.FindViewById<TextView>(Resource.Id.list_item_text).Text = GetString(Resource.String.map_filters_foodfun);

            if (_showingFoodFun)
            {
                _foodfunExpandable.FindViewById<ImageView>(Resource.Id.dm_change).SetImageResource(Resource.Drawable.checked_cycle);
            }
            _foodfunExpandable.FindViewById<ImageView>(Resource.Id.dm_change).Click += (object sender, EventArgs args) =>
            {
                _showingFoodFun = !_showingFoodFun;
                MapFiltersButton_Click((ImageView)sender, _showingFoodFun);
            }; var foodfunFilters = FindViewById(Resource.Id.foodfun_filters);
            HideCommonFilters(foodfunFilters);
            foodfunFilters.FindViewById(Resource.Id.clear_filters_click).Visibility = ViewStates.Visible;
            foodfunFilters.FindViewById(Resource.Id.searchButton).Visibility = ViewStates.Gone;
            _foodfunExpandable.Click += (object sender, EventArgs args) =>
            {
                OpenFilter(foodfunFilters, (View)sender);
            };

            // The food and fun slider bounds are set from _ffMinPrice and _ffMaxPrice, which still
            // hold 0 and ffMaxPrice here for the same reason as the hotel slider.
            FoodFunUiBinding(foodfunFilters);

            //Event
            _entertainmentExpandable = FindViewById(Resource.Id.ExpandableItem5);
            _entertainmentExpandable.FindViewById<TextView>(Resource.Id.list_item_text).Text = GetString(Resource.String.map_filters_entertainment);

            if (_showingEvents)
            {
                _entertainmentExpandable.FindViewById<ImageView>(Resource.Id.dm_change).SetImageResource(Resource.Drawable.checked_cycle);
            }
            _entertainmentExpandable.FindViewById<ImageView>(Resource.Id.dm_change).Click += (object sender, EventArgs args) =>
            {
                _showingEvents = !_showingEvents;
                MapFiltersButton_Click((ImageView)sender, _showingEvents);
            };
            var eventFilters = FindViewById(Resource.Id.entertainment_filters);
            HideCommonFilters(eventFilters);
            eventFilters.FindViewById(Resource.Id.clear_filters_click).Visibility = ViewStates.Visible;
            eventFilters.FindViewById(Resource.Id.searchButton).Visibility = ViewStates.Gone;
            _entertainmentExpandable.Click += (object sender, EventArgs args) =>
            {
                OpenFilter(eventFilters, (View)sender);
            };

            // Binds entertainment's expandable category dialog and clear link, and stores its
            // selected-count label.
            EntertainmentUiBindings(eventFilters);

            //Shopping
            _shoppingExpandable = FindViewById(Resource.Id.ExpandableItem6);
            _shoppingExpandable.FindViewById<TextView>(Resource.Id.list_item_text).Text = GetString(Resource.String.map_filters_shopping);

            if (_showingShopping)
            {
                _shoppingExpandable.FindViewById<ImageView>(Resource.Id.dm_change).SetImageResource(Resource.Drawable.checked_cycle);
            }
            _shoppingExpandable.FindViewById<ImageView>(Resource.Id.dm_change).Click += (object sender, EventArgs args) =>
            {
                _showingShopping = !_showingShopping;
                MapFiltersButton_Click((ImageView)sender, _showingShopping);
            }; var shoppingFilters = FindViewById(Resource.Id.shopping_filters);
            HideCommonFilters(shoppingFilters);
            shoppingFilters.FindViewById(Resource.Id.clear_filters_click).Visibility = ViewStates.Visible;
            shoppingFilters.FindViewById(Resource.Id.searchButton).Visibility = ViewStates.Gone;
            _shoppingExpandable.Click += (object sender, EventArgs args) =>
            {
                OpenFilter(shoppingFilters, (View)sender);
            };

            // Binds the shopping category dialog and clear link, and stores the label that
            // UpdateCategoriesUi writes to.
            ShoppingUiBindings(shoppingFilters);

            //Useful
            _usefulExpandable = FindViewById(Resource.Id.ExpandableItem7);
            _usefulExpandable.FindViewById<TextView>(Resource.Id.list_item_text).Text = GetString(Resource.String.map_filters_useful);

            if (_showingUseful)
            {
                _usefulExpandable.FindViewById<ImageView>(Resource.Id.dm_change).SetImageResource(Resource.Drawable.checked_cycle);
            }
            _usefulExpandable.FindViewById<ImageView>(Resource.Id.dm_change).Click += (object sender, EventArgs args) =>
            {
                _showingUseful = !_showingUseful;
                MapFiltersButton_Click((ImageView)sender, _showingUseful);
            }; var usefulFilters = FindViewById(Resource.Id.useful_filters);
            HideCommonFilters(usefulFilters);
            usefulFilters.FindViewById(Resource.Id.clear_filters_click).Visibility = ViewStates.Visible;
            usefulFilters.FindViewById(Resource.Id.searchButton).Visibility = ViewStates.Gone;
            _usefulExpandable.Click += (object sender, EventArgs args) =>
            {
                OpenFilter(usefulFilters, (View)sender);
            };

            // Binds useful info's expandable category dialog and clear link, and stores its
            // selected-count label.
            UsefulUiBindings(usefulFilters);


            // Runs only after every panel is bound, since the retrieve helpers write into the
            // labels, buttons and sliders those bindings found.
            RetrieveFilters(hotelFilters, seedoFilters, activityFilters, eventFilters, foodfunFilters, shoppingFilters, usefulFilters);


            // The global clear resets each kind in storage and reloads its panel. It then switches
            // all seven toggles off and saves the flags immediately, without waiting for the
            // results button.
            FindViewById(Resource.Id.searchLayout).FindViewById<Button>(Resource.Id.clearButton).Click += (object sender, EventArgs args) =>
            {
                ClearFilters(hotelFilters, seedoFilters, activityFilters, eventFilters, foodfunFilters, shoppingFilters, usefulFilters);
                ClearCategories();
            };
        }

        /// <summary>
        /// Hides the distance, area and filter headers inside one panel, leaving only that kind's
        /// own controls visible.
        /// </summary>
        private void HideCommonFilters(View layout)
        {
            layout.FindViewById(Resource.Id.distanceLayout).Visibility = ViewStates.Gone;
            layout.FindViewById(Resource.Id.distanceHeader).Visibility = ViewStates.Gone;
            layout.FindViewById(Resource.Id.areaLayout).Visibility = ViewStates.Gone;
            layout.FindViewById(Resource.Id.areaHeader).Visibility = ViewStates.Gone;
            layout.FindViewById(Resource.Id.filterHeader).Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Accordion behaviour: any other open panel is hidden and its arrow reset before the
        /// clicked panel is toggled. For example, with sights open, tapping hotels hides sights and
        /// opens hotels with an up arrow, and hotels becomes the remembered pair. Tapping hotels
        /// again only closes it, and visibleFilters keeps pointing at it.
        /// </summary>
        private void OpenFilter(View filters, View groupView)
        {
            if (visibleFilters != null)
            {
                if (filters != visibleFilters)
                {
                    visibleFilters.Visibility = ViewStates.Gone;
                }
            }
            if (visibleGroup != null)
            {
                if (visibleGroup != groupView)
                {
                    visibleGroup.FindViewById<ImageView>(Resource.Id.dm_toggle).SetImageResource(Resource.Drawable.min_arrow);
                }
            }
            // A hidden panel opens and is remembered; a visible one closes, and the remembered
            // pair is left as it was.
            if (filters.Visibility.Equals(ViewStates.Gone))
            {
                groupView.FindViewById<ImageView>(Resource.Id.dm_toggle).SetImageResource(Resource.Drawable.up_arrow);
                filters.Visibility = ViewStates.Visible;
                visibleFilters = filters;
                visibleGroup = groupView;
            }
            else
            {
                groupView.FindViewById<ImageView>(Resource.Id.dm_toggle).SetImageResource(Resource.Drawable.min_arrow);
                filters.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Short form used after the shared filters are cleared: reloads only distance and areas
        /// from the saved row. A null row leaves the UI unchanged.
        /// </summary>
        void RetrieveFilters()
        {
            Filter filters;
            using (var sql = SqlConnection.GetDatabase())
            {
                filters = sql.GetFilters();
            }
            if (filters == null) return;
            SelectedDistance = filters.Distance;
            ApplyFilterDistance();
            SelectedAreaIds = HelperFunctions.CommaSepStringToList(filters.Areas);
            UpdateAreasUi();
        }

        /// <summary>
        /// Reads the whole saved filter row once and hands it to each kind's loader. Each loader
        /// runs only when that kind's Is...Set value is non-zero, except activities, whose loader
        /// runs for any row. A null row returns early, so the panels keep the defaults they were
        /// bound with.
        /// </summary>
        void RetrieveFilters(View hotelFilterLayout, View sooDoFilterLayout, View activityFilterLayout, View eventFilterLayout, View foodFunFilterLayout, View shoppingFilterLayout, View usefulFiltersLyaout)
        {
            Filter filters;
            using (var sql = SqlConnection.GetDatabase())
            {
                filters = sql.GetFilters();
            }
            if (filters == null) return;
            SelectedDistance = filters.Distance;
            ApplyFilterDistance();
            SelectedAreaIds = HelperFunctions.CommaSepStringToList(filters.Areas);
            UpdateAreasUi();

            if (filters.IsHotelSet != 0)
                RetrieveHotelFilters(hotelFilterLayout, filters);

            if (filters.IsSeeDoSet != 0)
                RetrieveSeeDoFilters(sooDoFilterLayout, filters);

            // Runs for every non-null row; no set flag is checked for activities.
            RetrieveActivityFilters(activityFilterLayout, filters);
                

            if (filters.IsFoodFunSet != 0)
                RetrieveFoodFunFilters(foodFunFilterLayout, filters);

            if (filters.IsShoppingSet != 0)
                RetrieveShoppingFilters(shoppingFilterLayout, filters);

            if (filters.IsUsefulInfoSet != 0)
                RetrieveUsefulFilters(usefulFiltersLyaout, filters);

            if (filters.IsEntertainmentSet != 0)
                RetrieveEntertainmentFilters(eventFilterLayout, filters);
        }

        /// <summary>
        /// Copies the saved hotel values into fields and controls: star classes, rating, price
        /// range and the four amenities.
        /// </summary>
        void RetrieveHotelFilters(View layout, Filter filters)
        {
            var hotelCategoryIds = HelperFunctions.CommaSepStringToList(filters.HotelCategories);
            for (int i = 0; i < StarIds.Length; i++)
            {
                // The star buttons run from five stars to one, so index i stands for class 5 - i.
                // For example, a stored "5,3" selects indices 0 and 2.
                var isSelected = hotelCategoryIds.Contains(StarIds.Length - i);
                SelectedStars[i] = isSelected;
                ToggleStarSelect(FindViewById<ImageButton>(StarIds[i]), i, isSelected);
            }
            // A rating of 0 makes SelectRating draw every rating button as unselected.
            _rating = filters.HotelRating;
            SelectRating(_rating);
            _minPrice = filters.HotelMinPrice;
            // A stored maximum of 0 or less keeps the current value; on a fresh screen that is
            // hMaxPrice, so a stored 0 leaves the slider at 1000. The minimum is taken as stored.
            _maxPrice = filters.HotelMaxPrice > 0 ? filters.HotelMaxPrice : _maxPrice;

            var priceSlider = layout.FindViewById<RangeSliderView>(Resource.Id.priceSlider);
            priceSlider.LeftValue = _minPrice;
            priceSlider.RightValue = _maxPrice;

            // Each amenity is stored as an int, with any positive value meaning on. The dictionary
            // entry and the button image are set together so that the next tap toggles from the
            // right state.
            var isSet = filters.HotelAmea > 0;
            _amenitiesSelected[Resource.Id.hotel_filter_amen] = isSet;
            ToggleAmenitySelect(layout.FindViewById<ImageButton>(Resource.Id.hotel_filter_amen), isSet);
            isSet = filters.HotelPetFriendly > 0;
            _amenitiesSelected[Resource.Id.hotel_filter_petfr] = isSet;
            ToggleAmenitySelect(layout.FindViewById<ImageButton>(Resource.Id.hotel_filter_petfr), isSet);
            isSet = filters.HotelConferenceRoom > 0;
            _amenitiesSelected[Resource.Id.hotel_filter_conf] = isSet;
            ToggleAmenitySelect(layout.FindViewById<ImageButton>(Resource.Id.hotel_filter_conf), isSet);
            isSet = filters.HotelWifi > 0;
            _amenitiesSelected[Resource.Id.hotel_filter_wifi] = isSet;
            ToggleAmenitySelect(layout.FindViewById<ImageButton>(Resource.Id.hotel_filter_wifi), isSet);
        }

        /// <summary>
        /// Replaces the selected sight ids with the stored comma-separated list and refreshes the
        /// count label.
        /// </summary>
        void RetrieveSeeDoFilters(View layout, Filter filters)
        {
            _seeDoSelectedCategoryIds = HelperFunctions.CommaSepStringToList(filters.SeeDoCategories);
            UpdateSeeDoCategoriesUi();
        }

        /// <summary>
        /// Replaces the selected activity ids with the stored list and refreshes the count label.
        /// </summary>
        void RetrieveActivityFilters(View layout, Filter filters)
        {
            _activitySelectedCategoryIds = HelperFunctions.CommaSepStringToList(filters.SeeDoActivityCategories);
            UpdateActivityCategoriesUi();

        }

        /// <summary>
        /// Restores food and fun subcategory ids, then derives the main categories that own them.
        /// For example, with stored ids "12,40", a main whose subcategories include 12 is selected
        /// even if none of its others are. ffSubs[c.CategoryId] always finds a key, because
        /// GetFoodFunSubCategories adds an entry for every main category it is given.
        /// </summary>
        void RetrieveFoodFunFilters(View layout, Filter filters)
        {
            _selectedFFSubCategories = HelperFunctions.CommaSepStringToList(filters.FoodFunSubCategories);
            var ffMains = GetFoodFunMainCategories();
            var ffSubs = GetFoodFunSubCategories(ffMains);
            _selectedFFBaseCategories = ffMains.Where(c => ffSubs[c.CategoryId].Any(s => _selectedFFSubCategories.Contains(s.CategoryId))).ToList();
            UpdateFoodFunCategoriesUi();
            _ffMinPrice = filters.FoodFunMinPrice;
            // Same fallback as the hotel price: a stored maximum of 0 or less keeps the current
            // maximum, which is ffMaxPrice on a fresh screen.
            _ffMaxPrice = filters.FoodFunMaxPrice > 0 ? filters.FoodFunMaxPrice : _ffMaxPrice;

            var priceSlider = layout.FindViewById<RangeSliderView>(Resource.Id.priceSlider);
            priceSlider.LeftValue = _ffMinPrice;
            priceSlider.RightValue = _ffMaxPrice;
        }

        /// <summary>
        /// Shopping has no derived main categories, so only the id list and its count label are
        /// restored.
        /// </summary>
        void RetrieveShoppingFilters(View layout, Filter filters)
        {
            _selectedShoppingCategoryIds = HelperFunctions.CommaSepStringToList(filters.ShoppingSubCategories);
            UpdateCategoriesUi();
        }

        /// <summary>
        /// Restores both useful id lists and rebuilds the selected main categories from them, so
        /// SendResult can send the right categories without the dialog being opened.
        /// </summary>
        void RetrieveUsefulFilters(View layout, Filter filters)
        {
            _usefulAttractionSelectedCategoryIds = HelperFunctions.CommaSepStringToList(filters.UsefulInfoAttractionCategories);
            _usefulBusinessSelectedCategoryIds = HelperFunctions.CommaSepStringToList(filters.UsefulInfoCompanyCategories);
            var mains = GetUsefulMainCategories();
            var attractionSubCats = GetUsefulAttractionSubCategories(mains);
            var businessSubCats = GetUsefulBusinessSubCategories(mains);
            // A main category is selected when it owns any selected subcategory. Each main sits in
            // only one of the two dictionaries, depending on IsStandardCategory, hence the
            // ContainsKey tests. Attraction entries match on SubCategoryId and business entries on
            // CategoryId.
            _selectedUsefulCategories = mains.Where(c =>
                (attractionSubCats.ContainsKey(c.Name) && attractionSubCats[c.Name].Any(s => _usefulAttractionSelectedCategoryIds.Contains(s.SubCategoryId))) ||
                (businessSubCats.ContainsKey(c.Name) && businessSubCats[c.Name].Any(s => _usefulBusinessSelectedCategoryIds.Contains(s.CategoryId)))).ToList();
            UpdateUsefulCategoriesUi();
        }

        /// <summary>
        /// Restores the three entertainment id lists and rebuilds the selected main categories from
        /// them.
        /// </summary>
        void RetrieveEntertainmentFilters(View layout, Filter filters)
        {
            _entertainmentEventSelectedCategoryIds =
                HelperFunctions.CommaSepStringToList(filters.EntertainmentEventCats);
            _entertainmentBusinessSelectedCategoryIds =
                HelperFunctions.CommaSepStringToList(filters.EntertainmentCompanyCats);
            _entertainmentActivitySelectedCategoryIds =
                HelperFunctions.CommaSepStringToList(filters.EntertainmentActivityCats);
            var mains = GetEntertainmentMainCategories();
            var eventSubCats = GetEntertainmentEventSubCategories(mains);
            var businessSubCats = GetEntertainmentBusinessSubCategories(mains);
            var activitySubCats = GetEntertainmentActivitySubCategories(mains);
            // A main category counts as selected when any of its event, business or activity
            // subcategories is chosen. For example, a Tour-type main with one chosen activity id
            // is included even if no event or business id is set. Event and activity entries match
            // on SubCategoryId and business entries on CategoryId.
            _selectedEntertainmentCategories = mains.Where(c =>
                (eventSubCats.ContainsKey(c.Name) && eventSubCats[c.Name].Any(s => _entertainmentEventSelectedCategoryIds.Contains(s.SubCategoryId))) ||
                (businessSubCats.ContainsKey(c.Name) && businessSubCats[c.Name].Any(s => _entertainmentBusinessSelectedCategoryIds.Contains(s.CategoryId))) ||
                (activitySubCats.ContainsKey(c.Name) && activitySubCats[c.Name].Any(s => _entertainmentActivitySelectedCategoryIds.Contains(s.SubCategoryId)))).ToList();
            UpdateEntertainmentCategoriesUi();
        }

        /// <summary>
        /// Hides the label when neither list has ids. Otherwise it shows their combined size
        /// through the cats_selected format, for example 2 attraction and 3 business ids give 5.
        /// </summary>
        void UpdateUsefulCategoriesUi()
        {
            if (!_usefulAttractionSelectedCategoryIds.Any() && !_usefulBusinessSelectedCategoryIds.Any())
            {
                _usefulSelectedCategoriesText.Visibility = ViewStates.Gone;
                return;
            }
            _usefulSelectedCategoriesText.Text = string.Format(GetString(Resource.String.cats_selected),
                _usefulAttractionSelectedCategoryIds.Count + _usefulBusinessSelectedCategoryIds.Count);
            _usefulSelectedCategoriesText.Visibility = ViewStates.Visible;
        }

        #region UI Bindings

        /// <summary>
        /// Binds the controls shared by all kinds: distance, the area picker opened from either the
        /// area row or its header, and the results button.
        /// </summary>
        void CommonUiBindings()
        {
            DistanceUiBindings();

            var searchLayout = FindViewById(Resource.Id.searchLayout);
            FindViewById(Resource.Id.areaLayout).Click += (object sender, EventArgs args) =>
            {
                ShowAreasDialog();
            };
            FindViewById(Resource.Id.areaHeader).Click += (object sender, EventArgs args) =>
            {
                ShowAreasDialog();
            };
            // The results button is the only path that saves selections other than a clear and
            // closes the screen.
            searchLayout.FindViewById(Resource.Id.showResButton).Click += (object sender, EventArgs args) =>
            {
                ApplyFilters();
            };

            searchLayout.FindViewById<Button>(Resource.Id.clearButton).Text = GetString(Resource.String.clear_filters);
        }

        /// <summary>
        /// The body and the header both open the same category dialog; the clear link resets only
        /// entertainment and reloads its panel.
        /// </summary>
        void EntertainmentUiBindings(View layout)
        {
            _entertainmentSelectedCategoriesText = layout.FindViewById<TextView>(Resource.Id.selected_categories_text);

            using (var bodyClick = layout.FindViewById(Resource.Id.body_click))
            {
                bodyClick.Click += (object sender, EventArgs args) =>
                {
                    ShowEntertainmentCategoryFilterDialog();
                };
            }
            using (var headerClick = layout.FindViewById(Resource.Id.header_click))
            {
                headerClick.Click += (object sender, EventArgs args) =>
                {
                    ShowEntertainmentCategoryFilterDialog();
                };
            }

            using (var clearClick = layout.FindViewById(Resource.Id.clear_filters_click))
            {
                clearClick.Click += (object sender, EventArgs args) =>
                {
                    ClearEntertainmentFilters(layout);
                };
            }
        }
        /// <summary>
        /// Loads the main categories and their three subcategory maps fresh on each open. It shows
        /// them in an expandable list whose adapter starts from the current id lists, and on Done
        /// copies the adapter's selections back. Cancel assigns nothing.
        /// </summary>
        void ShowEntertainmentCategoryFilterDialog()
        {
            var mainCategories = GetEntertainmentMainCategories();
            var eventSubCats = GetEntertainmentEventSubCategories(mainCategories);
            var businessSubCats = GetEntertainmentBusinessSubCategories(mainCategories);
            var activitySubCats = GetEntertainmentActivitySubCategories(mainCategories);

            var categoryBuilder = new AlertDialog.Builder(this);
            categoryBuilder.SetTitle(Resource.String.my_categories);
            var categoryListView = new ExpandableListView(this);
            categoryListView.SetGroupIndicator(null);
            var myAdapter = new AdapterEntertainmentCategoryExList(this, mainCategories, eventSubCats,
                businessSubCats, activitySubCats, _entertainmentEventSelectedCategoryIds,
                _entertainmentBusinessSelectedCategoryIds, _entertainmentActivitySelectedCategoryIds);
            categoryListView.SetAdapter(myAdapter);
            categoryBuilder.SetView(categoryListView);
            categoryBuilder.SetNegativeButton(GetString(Resource.String.cancel),
                delegate { });
            categoryBuilder.SetPositiveButton(GetString(Resource.String.done),
                (sender, args) =>
                {
                    _entertainmentEventSelectedCategoryIds = myAdapter.GetSelectedEventSubcategories();
                    _entertainmentBusinessSelectedCategoryIds = myAdapter.GetSelectedBussinessSubcategories();
                    _entertainmentActivitySelectedCategoryIds = myAdapter.GetSelectedActivitySubcategories();
                    // The adapter reports main categories by name, so they are mapped back to
                    // GeneralCategory objects by matching Name against a fresh query.
                    _selectedEntertainmentGeneralCategories = myAdapter.GetSelectedMainCategories();

                    using (var sql = SqlConnection.GetDatabase())
                    {
                        var ents = sql.GetEntertainmentCategories(_languageCode);
                        _selectedEntertainmentCategories = ents.Where(h => _selectedEntertainmentGeneralCategories.Contains(h.Name)).ToList();
                    }

                    UpdateEntertainmentCategoriesUi();
                    // The adapter and list view are disposed only on the Done path. Confirming
                    // also marks entertainment as on, even when the confirmed selection is empty.
                    myAdapter.Dispose();
                    categoryListView.Dispose();
                    CheckBox(_entertainmentExpandable);
                    _showingEvents = true;
                });
            var dialog = (Dialog)categoryBuilder.Create();
            dialog.Show();

            // Looks up the platform title divider by name. GetIdentifier returns 0 when no such id
            // exists and FindViewById then gives null, hence the check before recolouring it
            // white.
            var headerID = Resources.GetIdentifier("titleDivider", "id", "android");
            var header = dialog.FindViewById(headerID);
            if (header != null)
            {
                header.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
            }
        }

        /// <summary>
        /// Hides the label when all three lists are empty, otherwise shows their summed sizes; for
        /// example 1 event, 0 business and 2 activity ids give 3.
        /// </summary>
        void UpdateEntertainmentCategoriesUi()
        {
            if (!_entertainmentEventSelectedCategoryIds.Any() &&
                !_entertainmentBusinessSelectedCategoryIds.Any() &&
                !_entertainmentActivitySelectedCategoryIds.Any())
            {
                _entertainmentSelectedCategoriesText.Visibility = ViewStates.Gone;
                return;
            }
            _entertainmentSelectedCategoriesText.Text = string.Format(
                GetString(Resource.String.cats_selected),
                _entertainmentEventSelectedCategoryIds.Count +
                _entertainmentBusinessSelectedCategoryIds.Count +
                _entertainmentActivitySelectedCategoryIds.Count);
            _entertainmentSelectedCategoriesText.Visibility = ViewStates.Visible;
        }
        /// <summary>
        /// All entertainment main categories in the current language, materialised before the
        /// connection is disposed.
        /// </summary>
        List<GeneralCategory> GetEntertainmentMainCategories()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                var categories = sql.GetEntertainmentCategories(_languageCode);
                return categories.ToList();
            }
        }

        /// <summary>
        /// Maps each event-type main category's Name to its subcategories. Dictionary.Add throws on
        /// a repeated key, so main category names must be unique within the query result.
        /// </summary>
        Dictionary<string, List<SubCategory>> GetEntertainmentEventSubCategories(List<GeneralCategory> mainCategories)
        {
            var subCategories = new Dictionary<string, List<SubCategory>>();
            using (var sql = SqlConnection.GetDatabase())
            {
                for (int i = 0; i < mainCategories.Count; i++)
                {
                    var cat = mainCategories[i];
                    if (cat.PointType == PointType.Event)
                    {
                        var subCat = sql.GetSubCategories(_languageCode, cat).ToList();
                        subCategories.Add(cat.Name, subCat);
                    }
                }
            }
            return subCategories;
        }

        /// <summary>
        /// Same mapping for FoodFun-type mains, whose subcategories come as CategoryFoodFun and are
        /// matched on CategoryId elsewhere.
        /// </summary>
        Dictionary<string, List<CategoryFoodFun>> GetEntertainmentBusinessSubCategories(List<GeneralCategory> mainCategories)
        {
            var subCategories = new Dictionary<string, List<CategoryFoodFun>>();
            using (var sql = SqlConnection.GetDatabase())
            {
                for (int i = 0; i < mainCategories.Count; i++)
                {
                    var cat = mainCategories[i];
                    if (cat.PointType == PointType.FoodFun)
                    {
                        var subCat = sql.GetFoodFunCategories(_languageCode, cat).ToList();
                        subCategories.Add(cat.Name, subCat);
                    }
                }
            }
            return subCategories;
        }

        /// <summary>
        /// Same mapping for Tour-type mains; these are the entertainment activity subcategories.
        /// Mains of any other point type appear in none of the three maps.
        /// </summary>
        Dictionary<string, List<SubCategory>> GetEntertainmentActivitySubCategories(List<GeneralCategory> mainCategories)
        {
            var subCategories = new Dictionary<string, List<SubCategory>>();
            using (var sql = SqlConnection.GetDatabase())
            {
                for (int i = 0; i < mainCategories.Count; i++)
                {
                    var cat = mainCategories[i];
                    if (cat.PointType == PointType.Tour)
                    {
                        var subCat = sql.GetSubCategories(_languageCode, cat).ToList();
                        subCategories.Add(cat.Name, subCat);
                    }
                }
            }
            return subCategories;
        }

        /// <summary>
        /// Binds the food and fun category dialog, its clear link and the price slider. The slider
        /// bounds come from the field values at bind time, which are 0 and ffMaxPrice.
        /// </summary>
        void FoodFunUiBinding(View layout)
        {
            using (var bodyClick = layout.FindViewById(Resource.Id.body_click))
            {
                bodyClick.Click += (object sender, EventArgs args) =>
                {
                    ShowCategoryFilterDialog();
                };
            }
            using (var fieldClick = layout.FindViewById(Resource.Id.field_click))
            {
                fieldClick.Click += (object sender, EventArgs args) =>
                {
                    ShowCategoryFilterDialog();
                };
            }

            using (var clearClick = layout.FindViewById(Resource.Id.clear_filters_click))
            {
                clearClick.Click += (object sender, EventArgs args) =>
                {
                    ClearFoodFunFilters(layout);
                };
            }

            var minPriceTextView = layout.FindViewById<TextView>(Resource.Id.minPriceTextView);
            var maxPriceTextView = layout.FindViewById<TextView>(Resource.Id.maxPriceTextView);
            var priceSlider = layout.FindViewById<RangeSliderView>(Resource.Id.priceSlider);
            priceSlider.MinValue = _ffMinPrice;
            priceSlider.MaxValue = _ffMaxPrice;

            // Thumbs move in steps of 10 and are kept at least 10 apart. For example, with the
            // maximum at 200, dragging the left thumb to 195 pushes it back to 190.
            priceSlider.Step = 10;
            priceSlider.LeftValueChanged += (value) =>
            {
                if (value > _ffMaxPrice - 10)
                {
                    value = _ffMaxPrice - 10;
                    priceSlider.LeftValue = value;
                }
                // Convert.ToInt32 rounds to the nearest whole number, with halves going to the
                // even neighbour, before the value is stored back in the float field.
                _ffMinPrice = Convert.ToInt32(value);
                minPriceTextView.Text = _ffMinPrice.ToString();

                // Moving either food and fun thumb counts as choosing a filter and switches the
                // kind on; the hotel slider handlers do not set _showingHotels.
                CheckBox(_foodfunExpandable);
                _showingFoodFun = true;

            };
            priceSlider.RightValueChanged += (value) =>
            {
                if (value < _ffMinPrice + 10)
                {
                    value = _ffMinPrice + 10;
                    priceSlider.RightValue = value;
                }
                _ffMaxPrice = Convert.ToInt32(value);
                maxPriceTextView.Text = _ffMaxPrice.ToString();

                CheckBox(_foodfunExpandable);
                _showingFoodFun = true;
            };
        }

        /// <summary>
        /// Builds the food and fun category dialog from fresh main and subcategory lists. The
        /// adapter starts from the current subcategory ids, which are null until a retrieve or an
        /// earlier Done fills them.
        /// </summary>
        void ShowCategoryFilterDialog()
        {
            var categories = GetFoodFunMainCategories();
            var subCategories = GetFoodFunSubCategories(categories);

            var categoryBuilder = new AlertDialog.Builder(this);
            categoryBuilder.SetTitle(Resource.String.my_categories);
            var categoryListView = new ExpandableListView(this);
            categoryListView.SetGroupIndicator(null);
            var myAdapter = new AdapterFoodFunCategoryExList(this, categories, subCategories, _selectedFFSubCategories);
            categoryListView.SetAdapter(myAdapter);
            categoryBuilder.SetView(categoryListView);
            categoryBuilder.SetNegativeButton(GetString(Resource.String.cancel),
                delegate { });
            categoryBuilder.SetPositiveButton(GetString(Resource.String.done),
                (sender, args) =>
                {
                    _selectedFFSubCategories = myAdapter.GetSelectedSubcategories();
                    _selectedFFCategories = myAdapter.GetSelectedMainCategories();
                    using (var sql = SqlConnection.GetDatabase())
                    {
                        var cat = sql.GetFoodFunBaseCategories(_languageCode);
                        // Main categories are matched back here by the CategoryId values the
                        // adapter reports, while RetrieveFoodFunFilters derives them from the
                        // chosen subcategories.
                        _selectedFFBaseCategories = cat.Where(h => _selectedFFCategories.Contains(h.CategoryId)).ToList();
                    }
                    UpdateFoodFunCategoriesUi();
                    myAdapter.Dispose();
                    categoryListView.Dispose();
                    CheckBox(_foodfunExpandable);
                    _showingFoodFun = true;
                });
            var dialog = (Dialog)categoryBuilder.Create();
            dialog.Show();

            var headerID = Resources.GetIdentifier("titleDivider", "id", "android");
            var header = dialog.FindViewById(headerID);
            if (header != null)
            {
                header.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
            }
        }

        /// <summary>
        /// All food and fun base categories in the current language, read into a list before the
        /// connection closes.
        /// </summary>
        List<CategoryFoodFun> GetFoodFunMainCategories()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                var categories = sql.GetFoodFunBaseCategories(_languageCode);
                return categories.ToList();
            }
        }

        /// <summary>
        /// Maps each main category's CategoryId to its subcategories, using one connection for
        /// every query. Add throws if two mains share an id.
        /// </summary>
        Dictionary<int, List<CategoryFoodFun>> GetFoodFunSubCategories(List<CategoryFoodFun> mainCategories)
        {
            var subCategories = new Dictionary<int, List<CategoryFoodFun>>();
            using (var sql = SqlConnection.GetDatabase())
            {
                for (int i = 0; i < mainCategories.Count; i++)
                {
                    var id = mainCategories[i].CategoryId;
                    var subCat = sql.GetFoodFunSubcategories(_languageCode, id).ToList();
                    subCategories.Add(id, subCat);
                }
            }
            return subCategories;
        }
        /// <summary>
        /// Looks the label up on the whole screen by id on each call rather than keeping a field,
        /// and returns quietly when it is not found. An empty selection hides it; otherwise it
        /// shows the count.
        /// </summary>
        void UpdateFoodFunCategoriesUi()
        {
            using (var selectedCategoriesText = FindViewById<TextView>(Resource.Id.fieldtext))
            {
                if (selectedCategoriesText == null) return;
                if (!_selectedFFSubCategories.Any())
                {
                    selectedCategoriesText.Visibility = ViewStates.Gone;
                    return;
                }
                selectedCategoriesText.Text = string.Format(GetString(Resource.String.cats_selected),
                    _selectedFFSubCategories.Count);
                selectedCategoriesText.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Both the body and the header open the sights dialog; the clear link resets sights in
        /// storage and reloads that panel.
        /// </summary>
        void SeeDoUiBindngs(View layout)
        {
            _seeDoCategoriesSelectedText = layout.FindViewById<TextView>(Resource.Id.selected_categories_text);

            using (var bodyClick = layout.FindViewById(Resource.Id.body_click))
            {
                bodyClick.Click += (object sender, EventArgs args) =>
                {
                    ShowCategoriesDialog();
                };
            }
            using (var headerClick = layout.FindViewById(Resource.Id.header_click))
            {
                headerClick.Click += (object sender, EventArgs args) =>
                {
                    ShowCategoriesDialog();
                };
            }
            using (var clearClick = layout.FindViewById(Resource.Id.clear_filters_click))
            {
                clearClick.Click += (object sender, EventArgs args) =>
                {
                    ClearSeedoFilters(layout);
                };
            }
        }

        /// <summary>
        /// Multi-choice dialog over the cached sight subcategories.
        /// </summary>
        void ShowCategoriesDialog()
        {
            if (_seeDoCategories == null)
            {
                using (var sql = SqlConnection.GetDatabase())
                {
                    _seeDoCategories = sql.GetSubCategories(GetString(Resource.String.language_code), CategoryIds.Poi).ToList();
                }
            }
            var categoryBuilder = new AlertDialog.Builder(this);
            categoryBuilder.SetTitle(GetString(Resource.String.my_categories));
            var categories = _seeDoCategories.Select(a => a.Name).ToArray();
            // Checked states line up with the names by index. The listener keeps this local array
            // current, and only Done rebuilds the id list from it, so Cancel leaves the stored
            // selection as it was.
            var selectedcategories = _seeDoCategories.Select(a => _seeDoSelectedCategoryIds.Contains(a.SubCategoryId))
                .ToArray();
            categoryBuilder.SetMultiChoiceItems(categories, selectedcategories,
                (sender, args) =>
                {
                    selectedcategories[args.Which] = args.IsChecked;
                }
            );
            categoryBuilder.SetNegativeButton(GetString(Resource.String.cancel), delegate { });
            categoryBuilder.SetPositiveButton(GetString(Resource.String.done), (sender, args) =>
            {
                // The list is rebuilt in category order. For example, categories with ids 3, 8 and
                // 11, checked true, false, true, give [3, 11]. Done also switches sights on.
                _seeDoSelectedCategoryIds = new List<int>();
                for (var i = 0; i < _seeDoCategories.Count; i++)
                {
                    if (selectedcategories[i])
                    {
                        _seeDoSelectedCategoryIds.Add(_seeDoCategories[i].SubCategoryId);
                    }
                }
                UpdateSeeDoCategoriesUi();
                CheckBox(_seedoExpandable);
                _showingAttraction = true;
            });
            // Show both creates and displays the dialog and returns it, so the divider can be
            // looked up afterwards.
            var dialog = categoryBuilder.Show();
            var headerID = Resources.GetIdentifier("titleDivider", "id", "android");
            var header = dialog.FindViewById(headerID);
            if (header != null)
            {
                header.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
            }
        }

        void UpdateSeeDoCategoriesUi()
        {
            if (!_seeDoSelectedCategoryIds.Any())
            {
                _seeDoCategoriesSelectedText.Visibility = ViewStates.Gone;
                return;
            }
            _seeDoCategoriesSelectedText.Text = string.Format(GetString(Resource.String.cats_selected), _seeDoSelectedCategoryIds.Count);
            _seeDoCategoriesSelectedText.Visibility = ViewStates.Visible;
        }

        void ActivityUiBindngs(View layout)
        {
            _activityCategoriesSelectedText = layout.FindViewById<TextView>(Resource.Id.selected_categories_text);

            using (var bodyClick = layout.FindViewById(Resource.Id.body_click))
            {
                bodyClick.Click += (object sender, EventArgs args) =>
                {
                    ShowActivityCategoriesDialog();
                };
            }
            using (var headerClick = layout.FindViewById(Resource.Id.header_click))
            {
                headerClick.Click += (object sender, EventArgs args) =>
                {
                    ShowActivityCategoriesDialog();
                };
            }

            using (var clearClick = layout.FindViewById(Resource.Id.clear_filters_click))
            {
                clearClick.Click += (object sender, EventArgs args) =>
                {
                    ClearActivityFilters(layout);
                };
            }
        }

        /// <summary>
        /// Same dialog as sights, over the cached activity subcategories, writing
        /// _activitySelectedCategoryIds on Done and switching activities on.
        /// </summary>
        void ShowActivityCategoriesDialog()
        {
            if (_activityCategories == null)
            {
                using (var sql = SqlConnection.GetDatabase())
                {
                    _activityCategories = sql.GetSubCategories(GetString(Resource.String.language_code), CategoryIds.Activity).ToList();
                }
            }
            var categoryBuilder = new AlertDialog.Builder(this);
            categoryBuilder.SetTitle(GetString(Resource.String.my_categories));
            var categories = _activityCategories.Select(a => a.Name).ToArray();
            var selectedcategories = _activityCategories.Select(a => _activitySelectedCategoryIds.Contains(a.SubCategoryId))
                .ToArray();
            categoryBuilder.SetMultiChoiceItems(categories, selectedcategories,
                (sender, args) =>
                {
                    selectedcategories[args.Which] = args.IsChecked;
                }
            );
            categoryBuilder.SetNegativeButton(GetString(Resource.String.cancel), delegate { });
            categoryBuilder.SetPositiveButton(GetString(Resource.String.done), (sender, args) =>
            {
                _activitySelectedCategoryIds = new List<int>();
                for (var i = 0; i < _activityCategories.Count; i++)
                {
                    if (selectedcategories[i])
                    {
                        _activitySelectedCategoryIds.Add(_activityCategories[i].SubCategoryId);
                    }
                }
                UpdateActivityCategoriesUi();
                CheckBox(_activityExpandable);
                _showingActivity = true;
            });
            var dialog = categoryBuilder.Show();
            var headerID = Resources.GetIdentifier("titleDivider", "id", "android");
            var header = dialog.FindViewById(headerID);
            if (header != null)
            {
                header.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
            }
        }

        /// <summary>
        /// Hides the label when no activity is chosen, otherwise shows how many are.
        /// </summary>
        void UpdateActivityCategoriesUi()
        {
            if (!_activitySelectedCategoryIds.Any())
            {
                _activityCategoriesSelectedText.Visibility = ViewStates.Gone;
                return;
            }
            _activityCategoriesSelectedText.Text = string.Format(GetString(Resource.String.cats_selected), _activitySelectedCategoryIds.Count);
            _activityCategoriesSelectedText.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Binds the hotel clear link, star class buttons, rating buttons, price slider and amenity
        /// buttons. _minPriceTextView and _maxPriceTextView are kept as fields because the slider
        /// handlers update them.
        /// </summary>
        void HotelUiBindings(View layout)
        {
            using (var clearClick = layout.FindViewById(Resource.Id.clear_filters_click))
            {
                clearClick.Click += (object sender, EventArgs args) =>
                {
                    ClearHotelFilters(layout);
                };
            }
            StarsUiBindings();
            RatingsUiBindings();

            _minPriceTextView = layout.FindViewById<TextView>(Resource.Id.minPriceTextView);
            _maxPriceTextView = layout.FindViewById<TextView>(Resource.Id.maxPriceTextView);
            var priceSlider = layout.FindViewById<RangeSliderView>(Resource.Id.priceSlider);
            priceSlider.MinValue = _minPrice;
            priceSlider.MaxValue = _maxPrice;

            priceSlider.Step = 10;
            // Same clamp as food and fun. For example, with the maximum at 1000, the left thumb
            // dragged to 995 lands on 990. These handlers do not switch hotels on.
            priceSlider.LeftValueChanged += (value) =>
            {
                if (value > _maxPrice - 10)
                {
                    value = _maxPrice - 10;
                    priceSlider.LeftValue = value;
                }
                _minPrice = Convert.ToInt32(value);
                _minPriceTextView.Text = _minPrice.ToString();
            };
            priceSlider.RightValueChanged += (value) =>
            {
                if (value < _minPrice + 10)
                {
                    value = _minPrice + 10;
                    priceSlider.RightValue = value;
                }
                _maxPrice = Convert.ToInt32(value);
                _maxPriceTextView.Text = _maxPrice.ToString();
            };

            AmenitiesUiBindings();
        }
        /// <summary>
        /// Each star button flips its own entry in SelectedStars and redraws; a tap also switches
        /// hotels on.
        /// </summary>
        protected void StarsUiBindings()
        {
            for (int i = 0; i < StarIds.Length; i++)
            {
                // Copies i into a per-iteration variable, because a for-loop variable is shared by
                // all closures and every handler would otherwise see the final value
                // StarIds.Length.
                var starIndex = i;
                var resId = StarIds[starIndex];
                using (var button = FindViewById<ImageButton>(resId))
                {
                    button.Click += (object sender, EventArgs args) =>
                    {
                        SelectedStars[starIndex] = !SelectedStars[starIndex];
                        ToggleStarSelect((ImageButton)sender, starIndex,
                            SelectedStars[starIndex]);
                        CheckBox(_hotelExpandable);
                        _showingHotels = true;
                    };
                }
            }
        }
        /// <summary>
        /// Caches the ten rating buttons and binds them. A tap stores the button's index plus one
        /// as the rating, so rbtn4 gives 4, redraws all buttons and switches hotels on.
        /// </summary>
        void RatingsUiBindings()
        {
            _ratingButtons = new ImageButton[] {
                FindViewById<ImageButton>(Resource.Id.rbtn1),
                FindViewById<ImageButton>(Resource.Id.rbtn2),
                FindViewById<ImageButton>(Resource.Id.rbtn3),
                FindViewById<ImageButton>(Resource.Id.rbtn4),
                FindViewById<ImageButton>(Resource.Id.rbtn5),
                FindViewById<ImageButton>(Resource.Id.rbtn6),
                FindViewById<ImageButton>(Resource.Id.rbtn7),
                FindViewById<ImageButton>(Resource.Id.rbtn8),
                FindViewById<ImageButton>(Resource.Id.rbtn9),
                FindViewById<ImageButton>(Resource.Id.rbtn10),
            };

            for (int i = 0; i < _ratingButtons.Length; i++)
            {
                var btn = _ratingButtons[i];
                btn.Click += (object sender, EventArgs args) =>
                {
                    _rating = Array.IndexOf(_ratingButtons, btn) + 1;
                    SelectRating(_rating);
                    CheckBox(_hotelExpandable);
                    _showingHotels = true;
                };
            }
        }
        /// <summary>
        /// Draws star_yes on buttons from index rating-1 up to the last and star_no below it. For
        /// example, rating 3 fills indices 2 to 9 and leaves 0 and 1 empty; rating 1 fills all ten,
        /// and 0 or less fills none.
        /// </summary>
        void SelectRating(int rating)
        {
            for (int i = _ratingButtons.Length - 1; i >= 0; i--)
            {
                var imgRes = rating <= 0 ? Resource.Drawable.star_no : i >= (rating - 1) ? Resource.Drawable.star_yes : Resource.Drawable.star_no;
                _ratingButtons[i].SetImageResource(imgRes);
            }
        }
        /// <summary>
        /// Binds every amenity button by its dictionary key. Each handler captures its own id,
        /// flips that entry, redraws the button and switches hotels on.
        /// </summary>
        void AmenitiesUiBindings()
        {
            _amenitiesSelected.Keys.ToList().ForEach(id =>
            {
                FindViewById(id).Click += (object sender, EventArgs args) =>
                {
                    _amenitiesSelected[id] = !_amenitiesSelected[id];
                    ToggleAmenitySelect((ImageButton)sender, _amenitiesSelected[id]);
                    CheckBox(_hotelExpandable);
                    _showingHotels = true;
                };
            });
        }
        /// <summary>
        /// Checked image for a selected amenity, plus image otherwise; the same pictures the kind
        /// toggles use.
        /// </summary>
        void ToggleAmenitySelect(ImageButton selectButton, bool selected)
        {
            var imgResource = selected ? Resource.Drawable.checked_cycle : Resource.Drawable.plus_cycle;
            selectButton.SetImageResource(imgResource);
        }

        /// <summary>
        /// Both the body and the header open the shopping dialog; the clear link resets shopping in
        /// storage and reloads that panel.
        /// </summary>
        void ShoppingUiBindings(View layout)
        {
            _shoppingCategoriesSelectedText = layout.FindViewById<TextView>(Resource.Id.selected_categories_text);

            using (var bodyClick = layout.FindViewById(Resource.Id.body_click))
            {
                bodyClick.Click += (object sender, EventArgs args) =>
                {
                    ShowShoppingCategoriesDialog();
                };
            }
            using (var headerClick = layout.FindViewById(Resource.Id.header_click))
            {
                headerClick.Click += (object sender, EventArgs args) =>
                {
                    ShowShoppingCategoriesDialog();
                };
            }

            using (var clearClick = layout.FindViewById(Resource.Id.clear_filters_click))
            {
                clearClick.Click += (object sender, EventArgs args) =>
                {
                    ClearShoppingFilters(layout);
                };
            }

        }

        /// <summary>
        /// Queries shopping subcategories on every open, with no cache, and matches selections by
        /// CategoryId. Checked states live in a local array, so only Done replaces the saved ids
        /// and switches shopping on.
        /// </summary>
        void ShowShoppingCategoriesDialog()
        {
            List<CategoryFoodFun> categories;
            using (var sql = SqlConnection.GetDatabase())
            {
                categories = sql.GetShoppingSubcategories(GetString(Resource.String.language_code)).ToList();
            }
            var categoryBuilder = new AlertDialog.Builder(this);
            categoryBuilder.SetTitle(GetString(Resource.String.my_categories));
            var categoryNames = categories.Select(a => a.Name).ToArray();
            var selectedcategories = categories.Select(a => _selectedShoppingCategoryIds.Contains(a.CategoryId))
                .ToArray();
            categoryBuilder.SetMultiChoiceItems(categoryNames, selectedcategories,
                (sender, args) =>
                {
                    selectedcategories[args.Which] = args.IsChecked;
                }
            );
            categoryBuilder.SetNegativeButton(GetString(Resource.String.cancel), delegate { });
            categoryBuilder.SetPositiveButton(GetString(Resource.String.done), (sender, args) =>
            {
                _selectedShoppingCategoryIds = new List<int>();
                for (var i = 0; i < categories.Count; i++)
                {
                    if (selectedcategories[i])
                    {
                        _selectedShoppingCategoryIds.Add(categories[i].CategoryId);
                    }
                }
                UpdateCategoriesUi();
                CheckBox(_shoppingExpandable);
                _showingShopping = true;
            });
            var dialog = categoryBuilder.Show();
            var headerID = Resources.GetIdentifier("titleDivider", "id", "android");
            var header = dialog.FindViewById(headerID);
            if (header != null)
            {
                header.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
            }
        }

        /// <summary>
        /// Shopping's count label: hidden when no id is chosen, otherwise showing how many.
        /// </summary>
        void UpdateCategoriesUi()
        {
            if (!_selectedShoppingCategoryIds.Any())
            {
                _shoppingCategoriesSelectedText.Visibility = ViewStates.Gone;
                return;
            }
            _shoppingCategoriesSelectedText.Text = string.Format(GetString(Resource.String.cats_selected), _selectedShoppingCategoryIds.Count);
            _shoppingCategoriesSelectedText.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Both the body and the header open the useful info dialog; the clear link resets useful
        /// info in storage and reloads its panel.
        /// </summary>
        void UsefulUiBindings(View layout)
        {
            _usefulSelectedCategoriesText = layout.FindViewById<TextView>(Resource.Id.selected_categories_text);

            using (var bodyClick = layout.FindViewById(Resource.Id.body_click))
            {
                bodyClick.Click += (object sender, EventArgs args) =>
                {
                    ShowUsefulCategoryFilterDialog();
                };
            }
            using (var headerClick = layout.FindViewById(Resource.Id.header_click))
            {
                headerClick.Click += (object sender, EventArgs args) =>
                {
                    ShowUsefulCategoryFilterDialog();
                };
            }

            using (var clearClick = layout.FindViewById(Resource.Id.clear_filters_click))
            {
                clearClick.Click += (object sender, EventArgs args) =>
                {
                    ClearUsefulFilters(layout);
                };
            }
        }

        /// <summary>
        /// Loads the useful main categories and both subcategory maps fresh on each open and seeds
        /// the adapter with the current attraction and business ids. Done copies both lists back
        /// and rebuilds the selected main categories by name.
        /// </summary>
        void ShowUsefulCategoryFilterDialog()
        {
            var mainCategories = GetUsefulMainCategories();
            var attractionSubCats = GetUsefulAttractionSubCategories(mainCategories);
            var businessSubCats = GetUsefulBusinessSubCategories(mainCategories);

            var categoryBuilder = new AlertDialog.Builder(this);
            categoryBuilder.SetTitle(Resource.String.my_categories);
            var categoryListView = new ExpandableListView(this);
            categoryListView.SetGroupIndicator(null);
            var myAdapter = new AdapterUsefulCategoriesExList(this, mainCategories, attractionSubCats,
                businessSubCats, _usefulAttractionSelectedCategoryIds, _usefulBusinessSelectedCategoryIds);
            categoryListView.SetAdapter(myAdapter);
            categoryBuilder.SetView(categoryListView);
            categoryBuilder.SetNegativeButton(GetString(Resource.String.cancel),
                delegate { });
            categoryBuilder.SetPositiveButton(GetString(Resource.String.done),
                (sender, args) =>
                {
                    _usefulAttractionSelectedCategoryIds = myAdapter.GetSelectedAttractionSubcategories();
                    _usefulBusinessSelectedCategoryIds = myAdapter.GetSelectedBussinessSubcategories();
                    _selectedGeneralCategories = myAdapter.GetSelectedMainCategories();

                    using (var sql = SqlConnection.GetDatabase())
                    {
                        var cats = sql.GetUsefulInfoCategories(_languageCode);
                        _selectedUsefulCategories = cats.Where(h => _selectedGeneralCategories.Contains(h.Name)).ToList();
                    }

                    UpdateUsefulCategoriesUi();
                    myAdapter.Dispose();
                    categoryListView.Dispose();
                    CheckBox(_usefulExpandable);
                    _showingUseful = true;
                });
            var dialog = (Dialog)categoryBuilder.Create();
            dialog.Show();

            var headerID = Resources.GetIdentifier("titleDivider", "id", "android");
            var header = dialog.FindViewById(headerID);
            if (header != null)
            {
                header.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
            }
        }

        /// <summary>
        /// All useful info main categories in the current language, read into a list before the
        /// connection closes.
        /// </summary>
        List<GeneralCategory> GetUsefulMainCategories()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                var categories = sql.GetUsefulInfoCategories(_languageCode);
                return categories.ToList();
            }
        }

        /// <summary>
        /// Maps each standard main category's Name to its SubCategory list. Add throws on a
        /// repeated name.
        /// </summary>
        Dictionary<string, List<SubCategory>> GetUsefulAttractionSubCategories(List<GeneralCategory> mainCategories)
        {
            var subCategories = new Dictionary<string, List<SubCategory>>();
            using (var sql = SqlConnection.GetDatabase())
            {
                for (int i = 0; i < mainCategories.Count; i++)
                {
                    var cat = mainCategories[i];
                    if (cat.IsStandardCategory)
                    {
                        var subCat = sql.GetSubCategories(_languageCode, cat).ToList();
                        subCategories.Add(cat.Name, subCat);
                    }
                }
            }
            return subCategories;
        }

        /// <summary>
        /// Maps each non-standard main category's Name to its CategoryFoodFun list, so every main
        /// lands in exactly one of the two useful maps.
        /// </summary>
        Dictionary<string, List<CategoryFoodFun>> GetUsefulBusinessSubCategories(List<GeneralCategory> mainCategories)
        {
            var subCategories = new Dictionary<string, List<CategoryFoodFun>>();
            using (var sql = SqlConnection.GetDatabase())
            {
                for (int i = 0; i < mainCategories.Count; i++)
                {
                    var cat = mainCategories[i];
                    if (!cat.IsStandardCategory)
                    {
                        var subCat = sql.GetFoodFunCategories(_languageCode, cat).ToList();
                        subCategories.Add(cat.Name, subCat);
                    }
                }
            }
            return subCategories;
        }

        #endregion

        /// <summary>
        /// Saves shared distance and areas first, then each kind's filters with those same values,
        /// then the on/off flags. It then builds the result and closes the screen. SendResult must
        /// run before Finish so the result is set when the screen closes; it can also replace the
        /// selected entertainment, food and fun, and useful categories with full lists.
        /// </summary>
        void ApplyFilters()
        {
            ApplyCommonFilters();
            ApplyHotelFilters();
            ApplySeedoFilters();
            ApplyActivityFilters();
            ApplyFoodFunFilters();
            ApplyShoppingFilters();
            ApplyUsefulFilters();
            ApplyEntertainmentFilters();
            UpsertMapFilters();
            SendResult();
            Finish();
        }
        void ApplyCommonFilters()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveCommonFilters(SelectedDistance, SelectedAreaIds);
            }
        }
        /// <summary>
        /// Collects the selected star classes and writes all hotel values together. The name goes
        /// as null here, while ClearHotelFilters writes string.Empty.
        /// </summary>
        void ApplyHotelFilters()
        {
            string name = null;
            var stars = new List<int>();
            for (int i = 0; i < SelectedStars.Length; i++)
            {
                if (SelectedStars[i])
                {
                    // This is the reverse of the retrieve mapping: index i is saved as star value
                    // 5 - i.
                    stars.Add(StarIds.Length - i);
                }
            }
            // Each lookup finds its key, since all four ids are added by the dictionary
            // initialiser and never removed.
            var amen = _amenitiesSelected[Resource.Id.hotel_filter_amen];
            var petf = _amenitiesSelected[Resource.Id.hotel_filter_petfr];
            var conf = _amenitiesSelected[Resource.Id.hotel_filter_conf];
            var wifi = _amenitiesSelected[Resource.Id.hotel_filter_wifi];
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveHotelFilters(name, SelectedDistance, SelectedAreaIds, stars, _rating, _minPrice, _maxPrice,
                    amen, petf, conf, wifi);
            }
        }
        void ApplySeedoFilters()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveSeeDoFilters(SelectedDistance, SelectedAreaIds, _seeDoSelectedCategoryIds);
            }
        }
        /// <summary>
        /// Activities save only their category ids, with no distance or areas.
        /// </summary>
        void ApplyActivityFilters()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveSeeDoActivityCategories(_activitySelectedCategoryIds);
            }
        }
        /// <summary>
        /// Saves food and fun ids and price range with the shared distance and areas; the
        /// subcategory list may still be null if neither a retrieve nor the dialog has filled it.
        /// </summary>
        void ApplyFoodFunFilters()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveFoodFunFilters(SelectedDistance, SelectedAreaIds, _selectedFFSubCategories,
                    _ffMinPrice, _ffMaxPrice);
            }
        }
        void ApplyShoppingFilters()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveShoppingFilters(SelectedDistance, SelectedAreaIds, _selectedShoppingCategoryIds);
            }
        }
        void ApplyUsefulFilters()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                // Business ids come before attraction ids in this call; ClearUsefulFilters passes
                // its empty lists in the same slots.
                sql.SaveUserfulInfoFilters(SelectedDistance, SelectedAreaIds,
                    _usefulBusinessSelectedCategoryIds, _usefulAttractionSelectedCategoryIds);
            }
        }
        void ApplyEntertainmentFilters()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                // Passes the id lists in the order business, event, activity, which differs from
                // the field order.
                sql.SaveEntertainmentFilters(SelectedDistance, SelectedAreaIds,
                    _entertainmentBusinessSelectedCategoryIds, _entertainmentEventSelectedCategoryIds, _entertainmentActivitySelectedCategoryIds);
            }
        }

        /// <summary>
        /// Resets the shared filters and then each kind in turn; each Clear helper saves defaults
        /// and reloads its panel from storage.
        /// </summary>
        void ClearFilters(View hotelFilterLayout, View sooDoFilterLayout, View activityFilterLayout, View eventFilterLayout, View foodFunFilterLayout, View shoppingFilterLayout, View usefulFilterLayout)
        {
            ClearCommonFilters();
            ClearHotelFilters(hotelFilterLayout);
            ClearSeedoFilters(sooDoFilterLayout);
            ClearActivityFilters(activityFilterLayout);
            ClearFoodFunFilters(foodFunFilterLayout);
            ClearShoppingFilters(shoppingFilterLayout);
            ClearUsefulFilters(usefulFilterLayout);
            ClearEntertainmentFilters(eventFilterLayout);
        }

        /// <summary>
        /// Switches all seven toggle images to the plus picture, sets every flag false and saves
        /// the flags immediately.
        /// </summary>
        void ClearCategories()
        {
            var list = new List<View>() { _hotelExpandable, _seedoExpandable, _activityExpandable, _foodfunExpandable, _entertainmentExpandable, _shoppingExpandable, _usefulExpandable };
            foreach (var view in list)
            {
                view.FindViewById<ImageView>(Resource.Id.dm_change).SetImageResource(Resource.Drawable.plus_cycle);
            }
            _showingHotels = false;
            _showingAttraction = false;
            _showingEvents = false;
            _showingFoodFun = false;
            _showingShopping = false;
            _showingActivity = false;
            _showingUseful = false;
            UpsertMapFilters();

        }

        /// <summary>
        /// Saves distance 0 and no areas, then reloads distance and areas through the short
        /// RetrieveFilters. The GetFilters call in between does not keep its result.
        /// </summary>
        void ClearCommonFilters()
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveCommonFilters(0, new List<int>());
            }
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.GetFilters();
            }
            RetrieveFilters();
        }
        /// <summary>
        /// Writes the hotel defaults: distance 0, no areas, no stars, rating 0, price 0 to
        /// hMaxPrice and all amenities off. It then reloads them through RetrieveHotelFilters, so
        /// the panel shows exactly what was stored.
        /// </summary>
        void ClearHotelFilters(View layout)
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveHotelFilters(string.Empty, 0, new List<int>(), new List<int>(), 0, 0, hMaxPrice, false, false, false, false);
            }
            Filter filters;
            using (var sql = SqlConnection.GetDatabase())
            {
                filters = sql.GetFilters();
            }
            RetrieveHotelFilters(layout, filters);
        }
        /// <summary>
        /// Writes distance 0, no areas and no sight ids, then reloads the sights panel from the
        /// stored row.
        /// </summary>
        void ClearSeedoFilters(View layout)
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveSeeDoFilters(0, new List<int>(), new List<int>());
            }
            Filter filters;
            using (var sql = SqlConnection.GetDatabase())
            {
                filters = sql.GetFilters();
            }
            RetrieveSeeDoFilters(layout, filters);
        }
        /// <summary>
        /// Saves an empty activity list and reloads the activity panel from storage.
        /// </summary>
        void ClearActivityFilters(View layout)
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveSeeDoActivityCategories(new List<int>());
            }
            Filter filters;
            using (var sql = SqlConnection.GetDatabase())
            {
                filters = sql.GetFilters();
            }
            RetrieveActivityFilters(layout, filters);
        }
        /// <summary>
        /// Resets food and fun to distance 0, no areas, no subcategories and a price of 0 to
        /// ffMaxPrice. The main categories are then recomputed by RetrieveFoodFunFilters from what
        /// was stored.
        /// </summary>
        void ClearFoodFunFilters(View layout)
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveFoodFunFilters(0, new List<int>(), new List<int>(), 0, ffMaxPrice);
            }
            Filter filters;
            using (var sql = SqlConnection.GetDatabase())
            {
                filters = sql.GetFilters();
            }
            RetrieveFoodFunFilters(layout, filters);
        }
        /// <summary>
        /// Saves distance 0, no areas and three empty entertainment lists, then rebuilds the
        /// entertainment ids and main categories from storage.
        /// </summary>
        void ClearEntertainmentFilters(View layout)
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveEntertainmentFilters(0, new List<int>(), new List<int>(), new List<int>(), new List<int>());
            }
            Filter filters;
            using (var sql = SqlConnection.GetDatabase())
            {
                filters = sql.GetFilters();
            }
            RetrieveEntertainmentFilters(layout, filters);
        }
        /// <summary>
        /// Saves distance 0, no areas and no shopping ids, then reloads the shopping panel.
        /// </summary>
        void ClearShoppingFilters(View layout)
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveShoppingFilters(0, new List<int>(), new List<int>());
            }
            Filter filters;
            using (var sql = SqlConnection.GetDatabase())
            {
                filters = sql.GetFilters();
            }
            RetrieveShoppingFilters(layout, filters);
        }
        /// <summary>
        /// Saves distance 0, no areas and empty business and attraction lists, then rebuilds the
        /// useful ids and main categories from storage.
        /// </summary>
        void ClearUsefulFilters(View layout)
        {
            using (var sql = SqlConnection.GetDatabase())
            {
                sql.SaveUserfulInfoFilters(0, new List<int>(), new List<int>(), new List<int>());
            }
            Filter filters;
            using (var sql = SqlConnection.GetDatabase())
            {
                filters = sql.GetFilters();
            }
            RetrieveUsefulFilters(layout, filters);
        }
    }
}
