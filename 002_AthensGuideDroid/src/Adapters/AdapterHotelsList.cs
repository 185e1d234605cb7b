/*
 * Shows hotels in a searchable list built on AdapterSearchLocationBase, which supplies the shown
 * items, favorite ids, reference coordinates and distance format. This class fills in the
 * hotel-specific hooks: matching search text against the title, selecting ids, ordering by
 * distance and testing for recommended hotels. HotelViewHolder caches a row's views in the row's
 * Tag, and its FillHolder binds one hotel into them, starting an image load and setting the stars,
 * rating, area, distance and indicator icons. AdapterFavorites uses the same holder for its hotel
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Droid.AsyncTasks;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using Java.Util;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterHotelsList : AdapterSearchLocationBase<Hotel>
    {
        private readonly List<Area> _areas;
        private readonly List<int> _userTripHotelIds;
        private readonly string _hotelPriceStringFormat;

        public AdapterHotelsList(Context context, List<Hotel> hotels,
            List<Area> areas, List<int> favids, List<int> userTripHotelIds,
                    View noResultsView, bool userCityCenter, Constants.ListSortOrder orderingIndex):
                        base(context, hotels, favids, noResultsView, userCityCenter, orderingIndex)
        {
            _areas = areas;
            _userTripHotelIds = userTripHotelIds;
            _hotelPriceStringFormat = context.GetString(Resource.String.attraction_price);
        }

        /// <summary>
        /// A case-insensitive substring match on the title, so "grand" matches "Grand Hotel";
        /// ToLower follows the current culture.
        /// </summary>
        protected override bool ItemInSearchText(Hotel item, string searchText)
        {
            return item.Title.ToLower().Contains(searchText.ToLower());
        }

        protected override IEnumerable<int> SelectItemIds(IEnumerable<Hotel> source)
        {
            return source.Select(h => h.HotelId);
        }

        /// <summary>
        /// Sorts nearest first from the base class's reference point; the coordinates stay strings,
        /// as DistanceTo takes them.
        /// </summary>
        protected override List<Hotel> OrderByDistance(IEnumerable<Hotel> items)
        {
            return items
                .OrderBy(a => HelperFunctions.DistanceTo(a.Latitude, a.Longitude, Latitude, Longitude))
                .ToList();
        }

        /// <summary>
        /// IsRecommended is numeric, and any positive value counts as recommended.
        /// </summary>
        protected override bool IsItemRecommended(Hotel item)
        {
            return item.IsRecommended > 0;
        }

        /// <summary>
        /// Any failure while filling is logged and the row is still returned, possibly still
        /// showing content from its previous use.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var hotel = ShownItems[position];

            HotelViewHolder holder;
            if (convertView == null)
            {
                var inflater = LayoutInflater.From(parent.Context);
                convertView = HotelViewHolder.InflateConvertView(inflater);

                holder = new HotelViewHolder(convertView);
                convertView.Tag = holder;
            }
            else
            {
                holder = (HotelViewHolder)convertView.Tag;
            }

            try
            {
                holder.FillHolder(parent.Context, hotel, _areas, Longitude, Latitude, 
                    DistanceFormat, _hotelPriceStringFormat, FavIds, _userTripHotelIds);
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error("AdapterHotel", ex.Message);
            }

            return convertView;
        }
    }
    public class HotelViewHolder : Java.Lang.Object
    {
        public readonly ImageView Image;
        public readonly TextView Title;
        public readonly LinearLayout StarsContainer;
        public readonly LinearLayout RatingsContainer;
        public readonly TextView RatingsDescription;
        public readonly TextView Rating;
        public readonly View AreaContainer;
        public readonly TextView Area;
        public readonly TextView Distance;
        public TextView Price;
        public readonly ImageView FavouriteImage;
        public readonly ImageView BookingImage;
        public readonly ImageView CouponImage;
        public readonly ImageView TripImage;
        public readonly ImageView RecommendedIndicator;

        public AsyncTask Task;

        private static int ListItemLayoutResource = Resource.Layout.ListItemListofAll;

        public static View InflateConvertView(LayoutInflater inflater)
        {
            return inflater.Inflate(ListItemLayoutResource, null);
        }

        /// <summary>
        /// Looks up each child view once and stores the holder in the row's Tag, so a reused row
        /// gets it back with a cast instead of new FindViewById calls.
        /// </summary>
        public HotelViewHolder(View convertView)
        {
            Image = convertView.FindViewById<ImageView>(Resource.Id.mainphoto);
            Title = convertView.FindViewById<TextView>(Resource.Id.textViewA);
            StarsContainer = convertView.FindViewById<LinearLayout>(Resource.Id.starsContainer);
            RatingsContainer = convertView.FindViewById<LinearLayout>(Resource.Id.ratingsContainer);
            RatingsDescription = convertView.FindViewById<TextView>(Resource.Id.ratingsDescription);
            Rating = convertView.FindViewById<TextView>(Resource.Id.ratingsScore);
            AreaContainer = convertView.FindViewById<LinearLayout>(Resource.Id.area_text_layout);
            Area = convertView.FindViewById<TextView>(Resource.Id.Area);
            Distance = convertView.FindViewById<TextView>(Resource.Id.distance);
            Price = convertView.FindViewById<TextView>(Resource.Id.price);

            FavouriteImage = convertView.FindViewById<ImageView>(Resource.Id.FavoriteImage);
            BookingImage = convertView.FindViewById<ImageView>(Resource.Id.bookingImage);
            CouponImage = convertView.FindViewById<ImageView>(Resource.Id.couponIndicator);
            TripImage = convertView.FindViewById<ImageView>(Resource.Id.tripIndicator);
            RecommendedIndicator = convertView.FindViewById<ImageView>(Resource.Id.star_recommended);

            convertView.Tag = this;
        }

        public void FillHolder(Context context, Hotel hotel, List<Area> areas, string longitude, string latitude,
                    string distanceFormat, string priceFormat, HashSet<int> favIds, List<int> tripHotels)
        {          
            // The row may be recycled, so the old bitmap is cleared and the earlier load is
            // cancelled before this hotel's photo is requested.
            Helpers.ClearImageviewBitmap(Image);
            Task?.Cancel(true);
            Task = new LoadImageTask(Image, hotel.MainPhotoId);
            // The thread pool executor lets several rows load at once instead of queueing on
            // AsyncTask's default serial executor.
            Task.ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);

            Title.SetText(hotel.Title, TextView.BufferType.Spannable);
            // Set the number of stars
            for (var i = 0; i < StarsContainer.ChildCount; i++)
            {
                // For example, Stars = 3 with five star views shows the first three and hides the
                // other two; a value above the child count shows them all.
                var shown = i + 1 <= hotel.Stars;
                StarsContainer.GetChildAt(i).Visibility = shown ? ViewStates.Visible : ViewStates.Gone;
            }

            // Set Ratings if any
            if (hotel.Reputation < 1f)
            {
                RatingsContainer.Visibility = ViewStates.Gone;
            }
            else
            {
                RatingsContainer.Visibility = ViewStates.Visible;
                RatingsDescription.Text = context.GetString(Helpers.GetRatingDescriptionResource(hotel.Reputation));
                Rating.Text = hotel.Reputation.ToString("0.0");
            }

            // Set area
            var areaText = UiMethods.GetAreaText(areas, hotel.AreaId, hotel.MainAreaId);
            if (string.IsNullOrEmpty(areaText))
            {
                AreaContainer.Visibility = ViewStates.Gone;
            }
            else
            {
                AreaContainer.Visibility = ViewStates.Visible;
                Area.Text = areaText;
            }

            // Set Distance from current location
            var dist = HelperFunctions.DistanceTo(latitude, longitude, hotel.Latitude, hotel.Longitude);
            // Only a distance below double.MaxValue is shown; for example, 1.234 is written as
            // "1.2" into the placeholder of distanceFormat.
            if (dist < double.MaxValue)
            {
                Distance.Visibility = ViewStates.Visible;
                Distance.Text = string.Format(distanceFormat, dist.ToString("0.0"));
            }
            else
            {
                Distance.Visibility = ViewStates.Gone;
            }

            // The price text is hidden for every hotel row.
            Price.Visibility = ViewStates.Gone;
            // Invisible keeps the icon's space so the row layout does not shift; a null favIds
            // set, as AdapterFavorites passes, hides the icon.
            FavouriteImage.Visibility = favIds != null && favIds.Contains(hotel.HotelId) ? ViewStates.Visible : ViewStates.Invisible;

            BookingImage.Visibility = string.IsNullOrEmpty(hotel.BookingUrl) ? ViewStates.Gone : ViewStates.Visible;

            // A null trip list hides the trip icon.
            TripImage.Visibility = tripHotels != null && tripHotels.Contains(hotel.HotelId) ? ViewStates.Visible : ViewStates.Gone;

            // HasCoupons is numeric, and any positive value shows the coupon icon.
            CouponImage.Visibility = hotel.HasCoupons > 0 ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
