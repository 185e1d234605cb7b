/*
 * Shows one hotel from a list of hotel ids passed in the launching intent. OnCreate sets up the
 * layout and the amenities strip, then sends the launch intent through OnNewIntent, which reads
 * the id list and index and calls ShowCurrentItem. ShowCurrentItem blocks the UI and loads the
 * hotel, its photo, area and address on a background task, then switches to the UI thread for
 * ShowHotel. ShowHotel fills the inherited Item properties and views, then hands the amenity ids
 * to the nested AmenitiesFiller. AmenitiesFiller lays the amenity icons out in wrapping rows and
 * opens a popup that describes one amenity or all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Graphics;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using static AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;
    using Constants = AthensGuide.Droid.Data.Constants;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class HotelDetailsActivity : DetailsActivityBase
    {
        /// <summary>
        /// Tag for the error logs written just before the activity finishes, on bad intent extras
        /// or a missing hotel.
        /// </summary>
        private const string LogTag = "HotelDetailsActivity";

        /// <summary>
        /// Created once in OnCreate, refilled after each hotel load and disposed in OnDestroy.
        /// </summary>
        private AmenitiesFiller _amenitiesFiller;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Android requires window features to be requested before the content view is set, so
            // this must stay ahead of SetMainContentView.
            RequestWindowFeature(WindowFeatures.ActionBar);

            SetMainContentView(Resource.Layout.activity_hotel_details);

            SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.hotels_color));

            // Set before OnNewIntent runs, because the favorites filter there compares each
            // favorite's ObjectType with this kind.
            ItemKind = Constants.PointType.Hotel;
            _amenitiesFiller = new AmenitiesFiller(FindViewById<LinearLayout>(Resource.Id.amenities_container));

            using (var ameninitesContainer = FindViewById(Resource.Id.amenities_layout))
            {
                // Tapping the whole amenities area takes the "show all amenities" path of the
                // popup.
                ameninitesContainer.Click += (sender, args) => _amenitiesFiller.ShowAmenitiesPopup();
            }

            // The first intent goes through the same path as later ones, so there is a single
            // place that reads the extras and loads the item.
            OnNewIntent(Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // Keeps only the favorites whose ObjectType matches the hotel kind.
            ItemKindFavorites = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int)ItemKind).ToList();
            // Falls back to the first entry when the index extra is missing.
            ItemIndex = intent.GetIntExtra(ExtraNameItemIndex, 0);
            ItemIds = intent.GetIntArrayExtra(ExtraNameItemList);

            // Finishes when the id list is missing or the index points past its end; for example,
            // with 3 ids an index of 3 or more closes the screen.
            if (ItemIds == null || ItemIds.Length <= ItemIndex)
            {
                Android.Util.Log.Error(LogTag, "wrong intent parameters passed");
                Finish();
                return;
            }

            ShowCurrentItem();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _amenitiesFiller.Dispose();
        }

        protected override void ShowCurrentItem()
        {
            // The UI stays blocked until the UI-thread callback below calls UnBlockUi after
            // ShowHotel.
            Helpers.BlockUi(this);

            // Cleared first so that a hotel with no main photo does not keep the previous hotel's
            // photo.
            ItemPhoto = null;
            Task.Factory.StartNew(() =>
            {
                Hotel hotel;
                // Non-null defaults; the area can still become null when no area matches, and the
                // address takes whatever GetAddress returns.
                var hotelAddress = new Address();
                var hotelArea = new Area();

                // Read on the background thread, after OnNewIntent has checked that the index is
                // in range.
                var hotelId = ItemIds[ItemIndex];

                using (var db = SqlConnection.GetDatabase())
                {
                    hotel = db.GetHotel(hotelId, LanguageCode);

                    if (hotel != null)
                    {
                        ItemId = hotel.HotelId;
                        // Ids of zero or less mean "none", so no lookup is made for them.
                        if (hotel.MainPhotoId > 0)
                            ItemPhoto = db.GetPhoto(hotel.MainPhotoId);

                        if (hotel.AreaId > 0)
                            hotelArea = DataManager.Instance.GetAreas(LanguageCode).FirstOrDefault(a => a.AreaId == hotel.AreaId);

                        if (hotel.AddressId > 0)
                            hotelAddress = db.GetAddress(hotel.AddressId);
                    }
                }

                // Runs after ItemId has been assigned from the loaded hotel.
                RetrieveExtraPhotos();

                // View changes must run on the UI thread, so the loaded values are passed back
                // there.
                RunOnUiThread(() =>
                {
                    ShowHotel(hotel, hotelAddress, hotelArea, ItemPhoto);
                    Helpers.UnBlockUi();
                }); 
            });
        }

        private void ShowHotel(Hotel hotel, Address hotelAddress, Area hotelArea, Photo hotelPhoto)
        {
            // Also reached when the database has no hotel for the id, because the background task
            // passes null through unchanged.
            if (hotel == null)
            {
                Android.Util.Log.Error(LogTag, "could not find hotel with the specified id");
                Finish();
                return;
            }

            ItemId = hotel.HotelId;
            ItemPhoto = hotelPhoto;

            ItemUrl = hotel.Url;
            ItemBookingUrl = hotel.BookingUrl;

            // The booking section is shown only when the hotel has a booking URL.
            GetViewById(Resource.Id.bookcontainer).Visibility = String.IsNullOrEmpty(hotel.BookingUrl) ?
                ViewStates.Gone : ViewStates.Visible;
            ((TextView) GetViewById(Resource.Id.mapTitle)).Visibility = ViewStates.Invisible;

            ItemTitle = hotel.Title;

            ItemReviews = hotel.TotalReviews;

            //rating (stars)
            var starsLayout = (LinearLayout)GetViewById(Resource.Id.starContainer);
            // Child i is visible only while i + 1 <= Stars; with 5 star views and Stars = 3, the
            // first three are shown and the last two are gone.
            for (var i = 0; i < starsLayout.ChildCount; i++)
                starsLayout.GetChildAt(i).Visibility = (i + 1) <= hotel.Stars ? ViewStates.Visible : ViewStates.Gone;

            //reputation
            string reviewString;
            // A zero or negative reputation, or no reviews, shows the reviews text with "0".
            // Otherwise, reputation 4.16 with 12 reviews gives "4.2 / " followed by the plural
            // string formatted with 12. Exactly one review uses the singular string.
            if (hotel.Reputation <= 0 || hotel.TotalReviews == 0)
                reviewString = string.Format(GetString(Resource.String.txt_rating_reviews), "0");
            else
                reviewString = String.Format(
                    "{0} / {1}",
                    hotel.Reputation.ToString("0.0"),
                    string.Format(GetString(hotel.TotalReviews > 1 ? Resource.String.txt_rating_reviews : Resource.String.txt_rating_review), hotel.TotalReviews));
            ((TextView)GetViewById(Resource.Id.reputationReviewsCountTextView)).Text = reviewString;

            //area
            var finalArea = UiMethods.GetAreaText(DataManager.Instance.GetAreas(LanguageCode), hotel.AreaId, hotel.MainAreaId);

            //area distance
            var formatString = LocationListenerSingleton.Instance.CurrentLocation == null ? GetString(Resource.String.txt_total_distance) : GetString(Resource.String.txt_total_distance_from);

            // Distance is measured from the city-center constants when there is no location fix,
            // and from the current location otherwise.
            double dist;
            if (LocationListenerSingleton.Instance.CurrentLocation == null)
                dist = HelperFunctions.DistanceTo(Constants.CityCenterLatitude, Constants.CityCenterLongitude, hotel.Latitude, hotel.Longitude);
            else
                dist = HelperFunctions.DistanceTo(
                    LocationListenerSingleton.Instance.CurrentLocation.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    LocationListenerSingleton.Instance.CurrentLocation.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    hotel.Latitude,
                    hotel.Longitude);

            // A distance of double.MaxValue is treated as "no distance" and adds no text.
            var distance = dist < double.MaxValue ? string.Format(formatString, dist.ToString("0.0")) : string.Empty;

            // The area line is hidden only when both the area text and the distance text are
            // empty. Otherwise the two are joined with ", ", for example area "Plaka" and distance
            // text D give "Plaka, D".
            if (finalArea.Length + distance.Length == 0)
                ((TextView)GetViewById(Resource.Id.areaTextView)).Visibility = ViewStates.Gone;
            else
            {
                finalArea += finalArea.Length > 0 ? ", " + distance : distance;
                ((TextView)GetViewById(Resource.Id.areaTextView)).Visibility = ViewStates.Visible;
                ((TextView)GetViewById(Resource.Id.areaTextView)).Text = finalArea;
            }

            ItemFullDescr = hotel.Description;

            // Built from the parts that are present: Street "Ermou", Number "10", Postal "10563"
            // and area "Plaka" give "Ermou 10, 10563, Plaka".
            ItemAddress = "";
            if (hotelAddress != null)
            {
                if (!string.IsNullOrEmpty(hotelAddress.Street))
                    ItemAddress += string.Format("{0} {1}", hotelAddress.Street, hotelAddress.Number);
                if (!string.IsNullOrEmpty(hotelAddress.Postal))
                    ItemAddress += ", " + hotelAddress.Postal;
            }

            if (hotelArea != null && !string.IsNullOrEmpty(hotelArea.Title))
                ItemAddress += ItemAddress.Length > 0 ? ", " + hotelArea.Title : hotelArea.Title;

            ItemPhone = hotel.Phone;
            ItemEmail = hotel.Email;
            ItemLongitude = hotel.Longitude;
            ItemLatitude = hotel.Latitude;

            // Uses the coordinates assigned just above.
            SetupMiniMap(ItemLatitude, ItemLongitude, Constants.PointType.Hotel);

            // Runs after every Item property in this method has been set for the current hotel.
            UpdateUi();

            // Filled last; the icon rows are sized from the container's current width.
            _amenitiesFiller.SetAmenities(hotel.Amenities, this);
        }

        /// <summary>
        /// Opens the map focused on this hotel. ClearTop brings an existing MapActivity in the task
        /// to the front and closes the activities above it, instead of stacking a new one.
        /// </summary>
        protected override void ShowMap()
        {
            var intent = new Intent(this, typeof(MapActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            // The hotel id, not its list position, is sent under the index key.
            intent.PutExtra(ExtraNameItemIndex, ItemIds[ItemIndex]);
            // A one-element kind list, so the map works with hotel points only.
            intent.PutExtra(ExtraNameItemKindList, new[] { (int)Constants.PointType.Hotel });
            StartActivity(intent);
        }

        /// <summary>
        /// Owns the amenities icon container. SetAmenities builds one icon per amenity id in
        /// wrapping rows. Tapping an icon, or the whole area, opens a dialog with icon and text
        /// pairs taken from resources named after the amenity id.
        /// </summary>
        private class AmenitiesFiller : IDisposable 
        {
            private const int LayoutId = Resource.Layout.amenity_popup_row;
            /// <summary>
            /// Used for both the drawable and the string resource names; amenity id 7 gives
            /// "amenity_7".
            /// </summary>
            private const string AmenityResourceFormat = "amenity_{0}";

            private readonly LinearLayout _container;

            /// <summary>
            /// Set by SetAmenities and read by both popup paths.
            /// </summary>
            private List<int> _amenities;
            /// <summary>
            /// Cached width of one icon slot: the 25dp icon plus its 10dp right margin.
            /// </summary>
            private int _imgWidth;
            /// <summary>
            /// Read lazily from the popup row layout's child count on the first popup.
            /// </summary>
            private int _numberOfColumns; // 2 or 3
            private bool _isTwoColumn;

            public AmenitiesFiller(LinearLayout container)
            {
                _container = container;
            }

            public void SetAmenities(List<int> hotelAmenities, Context context)
            {
                _amenities = hotelAmenities;

                // The views come back in the same order as the amenity ids, so index i of one
                // matches index i of the other.
                var imageviews = GetDetailsImageViewsToFill(context);

                for (var i = 0; i < _amenities.Count; i++)
                {
                    var amenityImageResourceId = Helpers.GetDrawableResourceIdentifier(string.Format(AmenityResourceFormat, hotelAmenities[i]));
                    
                    // A resource id of zero means no drawable is named after this amenity, so the
                    // generic unknown icon is used.
                    if (amenityImageResourceId > 0)
                    {
                        imageviews[i].SetBackgroundResource(amenityImageResourceId);
                    }
                    else
                    {
                        imageviews[i].SetBackgroundResource(Resource.Drawable.ic_amenity_unknown);
                    }
                }
            }

            public void ShowAmenitiesPopup()
            {
                // Without amenities no dialog is opened.
                if (!_amenities.Any())
                    return;

                // -1 selects every amenity.
                ShowAmenitiesPopup(-1);
            }

            // get list of image views 
            private List<ImageView> GetDetailsImageViewsToFill(Context context)
            {
                var result = new List<ImageView>();
                // Removes the rows from the previous hotel so a reload does not add the icons
                // twice.
                _container.RemoveAllViews();

                var lineContainer = GetLineContainer(context);
                // Width in pixels as currently laid out; each row starts with the full width.
                var remainingWidth = _container.Width;
                for (int i = 0, imgCount = _amenities.Count; i < imgCount; i++)
                {
                    var img = new ImageView(context);
                    var layoutParams = new LinearLayout.LayoutParams(Helpers.ToDp(25), Helpers.ToDp(25));
                    layoutParams.SetMargins(0, 0, Helpers.ToDp(10), 0);
                    img.LayoutParameters = layoutParams;

                    // The loop variable is shared across iterations, so each click handler
                    // captures its own copy of the index.
                    var index = i;
                    img.Click += (sender, args) => ShowAmenitiesPopup(index);

                    if (_imgWidth == 0)
                        _imgWidth = Helpers.ToDp(25) + Helpers.ToDp(10);

                    // Starts a new row when the next slot no longer fits. With a 100px container
                    // and 35px slots, two icons fit (30px left) and the third opens a second row.
                    if (remainingWidth < _imgWidth)
                    {
                        lineContainer = GetLineContainer(context);
                        remainingWidth = _container.Width;
                    }

                    lineContainer.AddView(img);
                    remainingWidth -= _imgWidth;

                    result.Add(img);
                }
                return result;
            }

            /// <summary>
            /// Appends a full-width horizontal row with 10dp left, top and right margins and
            /// returns it for the icons.
            /// </summary>
            private LinearLayout GetLineContainer(Context context)
            {
                var lineContainer = new LinearLayout(context) { Orientation = Orientation.Horizontal };
                var lineLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                lineLayoutParams.SetMargins(Helpers.ToDp(10), Helpers.ToDp(10), Helpers.ToDp(10), 0);
                lineContainer.LayoutParameters = lineLayoutParams;

                _container.AddView(lineContainer);

                return lineContainer;
            }

            /***
             *  Creates and shows amenities popup
             *  
             *  @param  amenityIndex    index of amenity to be shown; if less than zero - show all amenities
             * 
             * */
            private void ShowAmenitiesPopup(int amenityIndex)
            {
                var context = _container.Context;

                List<int> amenitiesToShow;
                if (amenityIndex < 0)
                    amenitiesToShow = _amenities;
                else
                    amenitiesToShow = new List<int> {_amenities[amenityIndex]};
                
                // container where amenity icon/text pairs will be added
                var popupContainer = CreatePopupContainer(context);
                // In the two-column layout, slots come in pairs, so there can be one more slot
                // than amenities. For example, 3 amenities give 4 slots, and the fourth is filled
                // with id 0.
                var views = AddPopupViews(context, amenitiesToShow.Count, popupContainer);
                for (int i = 0, count = views.Count; i < count; i++)
                {
                    var amenityId = i < amenitiesToShow.Count ? amenitiesToShow[i] : 0;
                    FillAmenityView(amenityId, views[i], context);
                }

                // wrap container into ScrollView
                var scrollView = new ScrollView(context);
                scrollView.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                scrollView.AddView(popupContainer);
                scrollView.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                scrollView.SetPadding(Helpers.ToDp(10), Helpers.ToDp(10), Helpers.ToDp(10), Helpers.ToDp(10));

                // show popup
                var popup = new AlertDialog.Builder(context).SetView(scrollView).Create();
                popup.Show();

                // allow content to scroll
                var layoutParams = new WindowManagerLayoutParams();
                layoutParams.CopyFrom(popup.Window.Attributes);
                layoutParams.Width = WindowManagerLayoutParams.WrapContent;
                layoutParams.Height = WindowManagerLayoutParams.WrapContent;
                popup.Window.Attributes = layoutParams;
            }

            private LinearLayout CreatePopupContainer(Context context)
            {
                var popupContainer = new LinearLayout(context) { Orientation = Orientation.Vertical };
                var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                layoutParams.SetMargins(Helpers.ToDp(10), Helpers.ToDp(10), Helpers.ToDp(10), Helpers.ToDp(10));
                popupContainer.LayoutParameters = layoutParams;

                return popupContainer;
            }

            /// <summary>
            /// If the row layout has fewer than 3 children, it is treated as two columns, with each
            /// child a slot. Otherwise the whole row is one slot. Rows are added until there are at
            /// least amenitiesCount slots: 5 amenities give 3 rows and 6 slots in two columns, or 5
            /// rows otherwise.
            /// </summary>
            private List<LinearLayout> AddPopupViews(Context context, int amenitiesCount, LinearLayout popupContainer)
            {
                // a row from resource layout either contains 2 icon/text pairs or 3
                // row with 2 containers is expected
                if (_numberOfColumns == 0)
                {
                    // Inflated only to count its children; it is never added to a view.
                    var row = (LinearLayout) LayoutInflater.From(context).Inflate(Resource.Layout.amenity_popup_row, null);
                    _numberOfColumns = row.ChildCount;
                    _isTwoColumn = _numberOfColumns < 3;
                }
                    
                var result = new List<LinearLayout>();

                // since number of displayed views should match number of amenities
                while (result.Count < amenitiesCount)
                {
                    // Inflated against the popup container so its layout params apply, then added
                    // explicitly because attachToRoot is false.
                    var row = (LinearLayout) LayoutInflater.From(context).Inflate(Resource.Layout.amenity_popup_row, popupContainer, false);
                    popupContainer.AddView(row);

                    if (!_isTwoColumn)
                        result.Add(row);
                    else
                    {
                        result.Add((LinearLayout) row.GetChildAt(0));
                        result.Add((LinearLayout) row.GetChildAt(1));
                    }
                }

                return result;
            }

            /// <summary>
            /// Looks up the string and the drawable by the same "amenity_{id}" name. A text without
            /// an icon gets the unknown icon. When neither exists, the icon is left cleared and the
            /// text is set empty.
            /// </summary>
            private void FillAmenityView(int amenityId, LinearLayout view, Context context)
            {
                // string resource with description
                var stringResourceId = Helpers.GetStringResourceIdentifier(string.Format(AmenityResourceFormat, amenityId));

                // drawable resource with icon (if available)
                var drawableResourceId = Helpers.GetDrawableResourceIdentifier(string.Format(AmenityResourceFormat, amenityId));

                if (stringResourceId > 0 && drawableResourceId == 0)
                    drawableResourceId = Resource.Drawable.ic_amenity_unknown;

                using (var icon = view.FindViewById<ImageView>(Resource.Id.amenity_icon))
                {
                    // Clears any earlier bitmap before an image is set, or left empty.
                    Helpers.ClearImageviewBitmap(icon);

                    if (drawableResourceId > 0)
                    {
                        // The icon is loaded from the drawable resource with a requested size of
                        // 25 by 25.
                        using (var image = Helpers.LoadScaledDownBitmapForDisplay(null, context.Resources, drawableResourceId, 25, 25))
                        {
                            icon.SetImageBitmap(image);
                        }
                    }
                }

                using (var text = view.FindViewById<TextView>(Resource.Id.amenity_text))
                {
                    text.Text = stringResourceId > 0 ? context.GetString(stringResourceId) : string.Empty;
                }
            }

            // alternative implementation which creates popup based on single view which contains 2 or 3 columns
            // the same as one in the list implementation
            private void InflateAllAmenityViewsOld(List<int> hotelAmenities, Context context)
            {
                // Rebuilds the container from rows of the popup row layout.
                if (_container.ChildCount > 0)
                    _container.RemoveAllViews();

                var newView = (LinearLayout)LayoutInflater.From(context).Inflate(Resource.Layout.amenity_popup_row, null);
                var multipleFirstColums = newView.ChildCount < 3;

                var i = 0;
                foreach (var amenityId in hotelAmenities)
                {
                    // Amenities without a string resource are skipped and do not advance i.
                    var resourceId = Helpers.GetStringResourceIdentifier(string.Format(AmenityResourceFormat, amenityId));
                    if (resourceId != 0)
                    {
                        var drawableResourceId = Helpers.GetDrawableResourceIdentifier(string.Format(AmenityResourceFormat, amenityId));

                        ImageView icon;
                        TextView title;
                        // A layout of three or more children is filled through its first icon and
                        // text views. In the two-column case, i % 2 picks the left or right child.
                        if (!multipleFirstColums)
                        {
                            icon = newView.FindViewById<ImageView>(Resource.Id.amenity_icon);
                            title = newView.FindViewById<TextView>(Resource.Id.amenity_text);
                        }
                        else
                        {
                            var childIndex = i % 2;
                            icon = newView.GetChildAt(childIndex).FindViewById<ImageView>(Resource.Id.amenity_icon);
                            title = newView.GetChildAt(childIndex).FindViewById<TextView>(Resource.Id.amenity_text);
                        }

                        if (drawableResourceId > 0)
                        {
                            using (var amenityImage = Helpers.LoadScaledDownBitmapForDisplay(null, context.Resources, drawableResourceId, 25, 25))
                            {
                                icon.SetImageBitmap(amenityImage);
                            }
                        }

                        title.Text = context.GetString(resourceId);

                        icon.Dispose();
                        title.Dispose();

                        // A row is added to the container and a fresh one is inflated after each
                        // amenity in the multi-column case, or after every second amenity (odd i)
                        // in the two-column case.
                        if (!multipleFirstColums || i % 2 == 1)
                        {
                            _container.AddView(newView);
                            newView = (LinearLayout)LayoutInflater.From(context).Inflate(Resource.Layout.amenity_popup_row, null);
                        }

                        ++i;
                    }
                }
            }

            /// <summary>
            /// Called from the activity's OnDestroy; disposes the container view passed in at
            /// construction.
            /// </summary>
            public void Dispose()
            {
                _container.Dispose();
            }
        }
    }
}
