/*
 * Edits and saves the hotel search filters: distance, areas, star categories, a 1–10 rating, a
 * price range and four amenities. OnCreate binds the controls first, then loads the saved Filter
 * and pushes its values into the fields and views. Clicks change the fields directly. Apply writes
 * every field to the database in one SaveHotelFilters call and closes the dialog, while Clear
 * saves default values and reloads. If no hotel filter has been saved yet, the dialog can't be
 * dismissed by back or outside touch, so the user must apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using Java.Lang;
using RangeSlider;
using Enum = System.Enum;
using Object = Java.Lang.Object;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = ScreenOrientation.Portrait)]
	public class DialogHotelsFilter : DialogFiltersBase
	{
        /// <summary>
        /// Upper price bound, used as the default maximum, the slider range end and the value Clear
        /// resets to.
        /// </summary>
        private const int MaxPrice = 1000;

	    private int _rating;
        private float _minPrice;
        private float _maxPrice; // data will be loaded from DB
	    private TextView _minPriceTextView, _maxPriceTextView;
        private ImageButton[] _ratingButtons;
        /// <summary>
        /// Keyed by amenity button view id; the four keys are fixed here, and clicks only flip
        /// their values.
        /// </summary>
        private readonly Dictionary<int, bool> _amenitiesSelected;
	    /// <summary>
	    /// Turned off when no hotel filter is saved yet; OnBackPressed checks it.
	    /// </summary>
	    private bool _isCancelable;

	    public DialogHotelsFilter()
	    {
	        _maxPrice = MaxPrice;
	        _amenitiesSelected = new Dictionary<int, bool>
	        {
	            {Resource.Id.dialog_button_adventure, false},
	            {Resource.Id.dialog_button_pet_friendly, false},
	            {Resource.Id.dialog_button_conference_room, false},
	            {Resource.Id.dialog_button_wifi, false}
	        };
	        _isCancelable = true;
	    }

		protected override void OnCreate (Bundle bundle)
		{
            base.OnCreate(bundle);

            SetFiltersView(Resource.Layout.dialog_app_hotel_filters);
			UiBindings ();
		    // Binding runs before loading, so the slider range is fixed from the constructor
		    // defaults (0 to 1000) before any saved prices are assigned.
		    RetrieveFiltersAndUpdateUi();
		}

        public override void OnBackPressed()
        {
            // When not cancelable, back presses are swallowed and the only way out is applying the
            // filters.
            if (_isCancelable)
            {
                base.OnBackPressed();
            }
        }

        private void ApplyFilters()
		{
		    // form
		    string keyword = null; // device keyboard handles search function

            // section 1
            var selectedStarIds = new List<int>();
            // The star buttons run from five stars to one, so index 0 saves as 5.
            for (var i = 0; i < SelectedStars.Length; i++)
            {
                if (SelectedStars[i])
                {
                    // For example, with five star ids, index 3 saves as 2.
                    selectedStarIds.Add(StarIds.Length - i);
                }
            }

            // section 2 - values prefilled
		    // section 3
		    var adventure = _amenitiesSelected[Resource.Id.dialog_button_adventure];
            var petFriendly = _amenitiesSelected[Resource.Id.dialog_button_pet_friendly];
            var conferenceRoom = _amenitiesSelected[Resource.Id.dialog_button_conference_room];
            var wifi = _amenitiesSelected[Resource.Id.dialog_button_wifi];

            // save filter
            using (var db = SqlConnection.GetDatabase())
            {
                // Distance and area ids come from the base class; the rest come from this dialog's
                // fields.
                db.SaveHotelFilters(keyword, SelectedDistance, SelectedAreaIds, selectedStarIds, _rating, _minPrice, _maxPrice, adventure, petFriendly, conferenceRoom, wifi);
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

             // An unset hotel filter locks the dialog open; a null filter also leaves every field
             // at its constructor default.
             if (filter == null || filter.IsHotelSet == 0)
             {
                 _isCancelable = false;
                 SetFinishOnTouchOutside(false);
                 
                 if (filter == null) { return; } // default Filter values pe set on first app run
             }

             SelectedDistance = filter.HotelDistance;
             ApplyFilterDistance();

             SelectedAreaIds = HelperFunctions.CommaSepStringToList(filter.HotelAreas);
             UpdateAreasUi();

             var starIds = HelperFunctions.CommaSepStringToList(filter.HotelCategories);
             for (var i = 0; i < StarIds.Length; i++)
             {
                 // Reverse of the mapping in ApplyFilters: with five star ids, a stored 5 selects
                 // index 0.
                 var selected = starIds.Contains(StarIds.Length - i);
                 SelectedStars[i] = selected;
                 ToggleStarSelect(FindViewById<ImageButton>(StarIds[i]), i, selected);
             }

	        _rating = filter.HotelRating;
	        SelectRating(_rating);

	        _minPrice = filter.HotelMinPrice;
            // A stored maximum of 0 or less keeps the current _maxPrice, which is MaxPrice on
            // first load.
            _maxPrice = filter.HotelMaxPrice > 0 ? filter.HotelMaxPrice : _maxPrice;
            var priceSlider = FindViewById<RangeSliderView>(Resource.Id.dialog_range_price);
	        priceSlider.LeftValue = _minPrice;
	        priceSlider.RightValue = _maxPrice;

	        // amenities
	        var isSelected = filter.HotelAmea > 0;
	        _amenitiesSelected[Resource.Id.dialog_button_adventure] = isSelected;
            ToggleAmenitySelect(FindViewById<ImageButton>(Resource.Id.dialog_button_adventure), isSelected);

            isSelected = filter.HotelPetFriendly > 0;
	        _amenitiesSelected[Resource.Id.dialog_button_pet_friendly] = isSelected;
            ToggleAmenitySelect(FindViewById<ImageButton>(Resource.Id.dialog_button_pet_friendly), isSelected);

            isSelected = filter.HotelConferenceRoom > 0;
	        _amenitiesSelected[Resource.Id.dialog_button_conference_room] = isSelected;
            ToggleAmenitySelect(FindViewById<ImageButton>(Resource.Id.dialog_button_conference_room), isSelected);
            
            isSelected = filter.HotelWifi > 0;
	        _amenitiesSelected[Resource.Id.dialog_button_wifi] = isSelected;
            ToggleAmenitySelect(FindViewById<ImageButton>(Resource.Id.dialog_button_wifi), isSelected);
	    }

        private void UiBindings()
		{
            using (var rentBtn = FindViewById(Resource.Id.dialog_filter_rent_btn))
            {
                // Reset button: saves default hotel filters and reloads them into the UI.
                rentBtn.Click += ClearFilters;
            }
		    
		    FindViewById(Resource.Id.dialog_filter_hotels_btn).Click += (sender, args) => { ApplyFilters(); };

            // section 2
		    DistanceUiBindings();
            
		    FindViewById(Resource.Id.dialog_filter_all_areas_btn).Click += (sender, args) => ShowAreasDialog();
		    FindViewById(Resource.Id.dialog_area_search_view).Click += (sender, args) => ShowAreasDialog();

            // section 3
		    StarsUiBindigs();

            // section 4
		    RatingsUiBindings();

            // section 5
		    _minPriceTextView = FindViewById<TextView>(Resource.Id.dialog_min_price_tv);
            _maxPriceTextView = FindViewById<TextView>(Resource.Id.dialog_max_price_tv);

            var priceSlider = FindViewById<RangeSliderView>(Resource.Id.dialog_range_price);
		    // The range is set once at bind time from the fields, which still hold 0 and MaxPrice
		    // here.
		    priceSlider.MinValue = _minPrice;
		    priceSlider.MaxValue = _maxPrice;
		    priceSlider.Step = 10;

            priceSlider.LeftValueChanged += (value) =>
            {
                // Keeps the left thumb at least 10 below the max. For example, with max 1000,
                // dragging to 995 snaps back to 990. The value is then rounded to a whole number.
                if (value > _maxPrice-10)
                {
                    value = _maxPrice-10;
                    priceSlider.LeftValue = value;
                }

                _minPrice = Convert.ToInt32(value);
                _minPriceTextView.Text = _minPrice.ToString();
            };

            priceSlider.RightValueChanged += (value) =>
            {
                // Mirror rule: with min 200, dragging the right thumb to 205 snaps it to 210.
                if (value < _minPrice+10)
                {
                    value = _minPrice+10;
                    priceSlider.RightValue = value;
                }
                _maxPrice = Convert.ToInt32(value);
                _maxPriceTextView.Text = _maxPrice.ToString();
            };

            // section 6
		    AmenitiesUiBindings();
		}

        private void ClearFilters(object sender, EventArgs eventArgs)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                // Defaults: empty keyword, distance 0, no areas or stars, rating 0, prices 0 to
                // MaxPrice, and all amenities off.
                db.SaveHotelFilters(string.Empty, 0, new List<int>() { }, new List<int>() { }, 0, 0, MaxPrice, false, false, false, false);
            }

             RetrieveFiltersAndUpdateUi();
        }

	    private void RatingsUiBindings()
	    {
	        // Ten buttons in layout order, so array position plus one is the rating value.
	        _ratingButtons = new[]
            {
                FindViewById<ImageButton>(Resource.Id.dialog_button_star_01),
                FindViewById<ImageButton>(Resource.Id.dialog_button_star_02),
                FindViewById<ImageButton>(Resource.Id.dialog_button_star_03),
                FindViewById<ImageButton>(Resource.Id.dialog_button_star_04),
                FindViewById<ImageButton>(Resource.Id.dialog_button_star_05),
                FindViewById<ImageButton>(Resource.Id.dialog_button_star_06),
                FindViewById<ImageButton>(Resource.Id.dialog_button_star_07),
                FindViewById<ImageButton>(Resource.Id.dialog_button_star_08),
                FindViewById<ImageButton>(Resource.Id.dialog_button_star_09),
                FindViewById<ImageButton>(Resource.Id.dialog_button_star_10)
            };

	        for (var i = 0; i < _ratingButtons.Length; i++)
	        {
	            var btn =  _ratingButtons[i];
	            btn.Click += (sender, args) =>
	            {
	                // Finds the clicked button's position in the array, which gives a rating from
	                // 1 to 10.
	                _rating = System.Array.IndexOf(_ratingButtons, btn) + 1;
                    SelectRating(_rating);
	            };
	        }
	    }

	    private void SelectRating(int rating)
	    {
	        // A rating of 0 or less greys every button. Otherwise, buttons at index rating-1 and
	        // above are black. For example, rating 3 makes indices 2–9 black and 0–1 grey.
	        for (var i = _ratingButtons.Length - 1; i >= 0; i--)
	        {
                int imageSrc;

                if (rating <= 0)
                {
                    imageSrc = Resource.Drawable.app_ic_rating_gray;
                }
                else if (i >= rating - 1)
                {
                    imageSrc = Resource.Drawable.app_ic_rating_black;
                }
                else
                {
                    imageSrc = Resource.Drawable.app_ic_rating_gray;
                }

	            _ratingButtons[i].SetImageResource(imageSrc);
	        }
	    }

	    private void AmenitiesUiBindings()
	    {
	        // ToList is what provides ForEach. Each handler captures its own id and flips that
	        // id's entry on every click.
	        _amenitiesSelected.Keys.ToList().ForEach(id => FindViewById(id).Click += (sender, args) =>
	        {
	            _amenitiesSelected[id] = !_amenitiesSelected[id];
	            // The sender is the clicked amenity button, so its image is updated to match the
	            // new value.
	            ToggleAmenitySelect((ImageButton) sender, _amenitiesSelected[id]);
	        });
	    }

	    private void ToggleAmenitySelect(ImageButton selectButton, bool selected)
	    {
            var imageSrc = selected
               ? Resource.Drawable.app_ic_selected
               : Resource.Drawable.app_ic_unselected;
            selectButton.SetImageResource(imageSrc);
	    }
	}
}
