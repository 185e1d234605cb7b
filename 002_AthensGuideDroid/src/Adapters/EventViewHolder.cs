/*
 * Caches the subviews of one event row and fills them from an Event. InflateConvertView creates
 * the row from the layout. The constructor looks up the subviews and stores the holder in the
 * row's Tag, so callers can cast the view's Tag back to it. FillHolder loads the event's photo
 * from the database on each call, then sets the title, date, area, distance and favourite mark.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Adapters
{
    public class EventViewHolder : Java.Lang.Object
    {
        public readonly ImageView Image;
        public readonly TextView Title;
        public readonly TextView Date;
        public readonly View AreaContainer;
        public readonly TextView Area;
        public readonly View FavImg;
        public readonly TextView Distance;
        public readonly ImageView RecommenedIndicator;

        public int ItemPosition { get; set; }

        private static int ListItemLayoutResource = Resource.Layout.list_item_event;

        public static View InflateConvertView(LayoutInflater inflater)
        {
            return inflater.Inflate(ListItemLayoutResource, null);
        }

        public EventViewHolder(View convertView)
        {
            Date = convertView.FindViewById<TextView>(Resource.Id.event_date);
            Title = convertView.FindViewById<TextView>(Resource.Id.event_title);
            Image = convertView.FindViewById<ImageView>(Resource.Id.event_image);
            AreaContainer = convertView.FindViewById(Resource.Id.ent_event_area_box);
            Area = convertView.FindViewById<TextView>(Resource.Id.event_area);
            FavImg = convertView.FindViewById(Resource.Id.event_fav);
            Distance = convertView.FindViewById<TextView>(Resource.Id.event_distance);
            RecommenedIndicator = convertView.FindViewById<ImageView>(Resource.Id.objects_list_recommended);

            // Storing the holder in the Tag lets AdapterEntertainmentEvent recover it from a
            // reused row.
            convertView.Tag = this;
        }

        /// <summary>
        /// Every optional field is switched both to visible and to gone, because a reused row still
        /// shows whatever the previous event set.
        /// </summary>
        public void FillHolder(Context context, Event ev, List<SubCategory> categories, List<Area> areas, string longitude, string latitude, string distanceFormat, string languageCode, bool isFavVisible)
        {
            // The old bitmap is cleared before the new photo is loaded into the recycled image.
            Helpers.ClearImageviewBitmap(Image);

            Photo photo = null;
            // A database connection is opened for each row and disposed as soon as the photo is
            // fetched.
            using (Database db = SqlConnection.GetDatabase())
            {
                photo = db.GetPhoto(ev.MainPhotoId);
            }
            using (Bitmap bmEvent = Helpers.GetBitmapFromPhoto(context.Resources, photo, 80, 80, false, Resource.Drawable.notext))
            {
                Image.SetImageBitmap(bmEvent);
            }

            Title.Text = ev.Title;
                      
            // A date that cannot be parsed hides the field. Otherwise it renders as an abbreviated
            // day and month in the app language.
            DateTime? dtEvDate = HelperFunctions.DateTimeFromString(ev.DateFrom);
            if (dtEvDate != null)
            {
                Date.Visibility = ViewStates.Visible;
                var cultureInfo = new CultureInfo(languageCode);
                Date.Text = dtEvDate.Value.ToString("ddd, MMM dd", cultureInfo);
            }
            else
            {
                Date.Visibility = ViewStates.Gone;
            }

            var area = UiMethods.GetAreaText(areas, ev.AreaId, ev.MainAreaId);
            if (string.IsNullOrEmpty(area))
            {
                AreaContainer.Visibility = ViewStates.Gone;
            }
            else
            {
                AreaContainer.Visibility = ViewStates.Visible;
                Area.Text = area;
            }

            // A result of Double.MaxValue hides the field. Other values are shown with one
            // decimal, so 2.36 becomes "2.4" inside the distance format.
            var distance = HelperFunctions.DistanceTo(latitude, longitude, ev.Latitude, ev.Longitude);
            if (distance < Double.MaxValue)
            {
                Distance.Visibility = ViewStates.Visible;
                Distance.Text = String.Format(distanceFormat, distance.ToString("0.0"));
            }
            else
            {
                Distance.Visibility = ViewStates.Gone;
            }

            // The mark is set in both directions, so a reused row cannot keep the previous event's
            // favourite mark.
            FavImg.Visibility = isFavVisible ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
