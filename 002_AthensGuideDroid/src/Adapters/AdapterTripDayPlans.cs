/*
 * Lists the stops of one trip day. Each row resolves its stop's title, description and photo from
 * the stop's object type and id. Hotels, attractions, events, routes and activities come from the
 * local database in the app's language, companies come from an in-memory list, and photos from a
 * shared photo list. Below each row the adapter shows either the travel leg to the next stop (mode
 * icon, duration, distance), when both stops have the same type, or a route label when the type
 * changes. The setters only swap data, so callers must refresh the list after using them.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

using AthensGuide.Business.Models;
using AthensGuide.Helpers;

using ImageViews.Rounded;

using Data = AthensGuide.Droid.Data;
using Res = AthensGuide.Helpers.HelperFunctions;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterTripDayPlans : BaseAdapter<TripDayPlan>
    {
        List<TripDayPlan> _tripDayPlans;
        List<Photo> _photos;
        List<Company> _companies;
        Activity _context;
        string _languageCode;
        string _tripDayDurationHoursFormat;
        string _tripDayDurationMinsFormat;

        /// <summary>
        /// The language code and duration formats are read once from resources. The language code
        /// selects the translated text in database lookups.
        /// </summary>
        public AdapterTripDayPlans(Activity context, List<TripDayPlan> tripDayPlans, List<Photo> photos, List<Company> companies)
        {
            _tripDayPlans = tripDayPlans;
            _context = context;
            _photos = photos;
            _companies = companies;
            _languageCode = _context.GetString(Resource.String.LanguageCode);
            _tripDayDurationHoursFormat = _context.GetString(Resource.String.DurationHourFormat);
            _tripDayDurationMinsFormat = _context.GetString(Resource.String.DurationMinutesFormat);
        }

        public void SetTripDays(List<TripDayPlan> tripDayPlans)
        {
            _tripDayPlans = tripDayPlans;
        }
        public void SetPhotos(List<Photo> photos)
        {
            _photos = photos;
        }
        public void SetCompanies(List<Company> companies)
        {
            _companies = companies;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return _tripDayPlans.Count; }
        }
        public override TripDayPlan this[int position]
        {
            get { return _tripDayPlans[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _tripDayPlans[position];

            ViewHolder holder;
            if (convertView == null)
            {
                holder = new ViewHolder();
                convertView = _context.LayoutInflater.Inflate(Resource.Layout.trip_daily_plan_item, null);
                holder.Title = convertView.FindViewById<TextView>(Resource.Id.triplist_plans_title);
                holder.Duration = convertView.FindViewById<TextView>(Resource.Id.trip_plan_duration);
                // The plan duration text is hidden once at inflation and stays hidden, although it
                // is still filled on each bind.
                convertView.FindViewById<TextView>(Resource.Id.trip_plan_duration).Visibility = ViewStates.Gone;
                holder.Description = convertView.FindViewById<TextView>(Resource.Id.triplist_plans_description);
                holder.Image = convertView.FindViewById<RoundedImageView>(Resource.Id.planImage);
                holder.ModeImage = convertView.FindViewById<ImageView>(Resource.Id.travel_mode_image);
                holder.ModeDuration = convertView.FindViewById<TextView>(Resource.Id.routes_duration);
                holder.ModeDistance = convertView.FindViewById<TextView>(Resource.Id.routes_distance);
                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder)convertView.Tag;
            }
            try
            {
                // Recycled rows may keep visibility settings from a previous position. The
                // separator and route block are therefore reset to visible, and the route label to
                // gone, before the rules below apply.
                convertView.FindViewById(Resource.Id.mode_separator).Visibility = ViewStates.Visible;
                convertView.FindViewById(Resource.Id.routeinformation).Visibility = ViewStates.Visible;
                convertView.FindViewById<TextView>(Resource.Id.triplist_internal_route).Visibility = ViewStates.Gone;
                // A Duraction of 60 minutes or more is formatted as whole hours by integer
                // division, so 90 gives 1.
                string duration = item.Duraction >= 60 ? string.Format(_tripDayDurationHoursFormat, item.Duraction / 60) : string.Format(_tripDayDurationMinsFormat, item.Duraction);
                holder.Duration.Text = duration;
                // Clears the previous image so a recycled row does not keep another stop's photo.
                holder.Image.SetImageBitmap(null);

                Photo photo = null;
                string description = string.Empty;
                string title = string.Empty;
                photo = _photos.FirstOrDefault(p => p.ObjectType == item.ObjectType && p.ObjectId == item.TourismObjectId);
                // A database connection is opened for each bound row and disposed when the lookup
                // ends. Company lookups do not use it.
                using (var db = Droid.Data.SqlConnection.GetDatabase())
                {
                    switch (item.ObjectType)
                    {
                        case (int)Constants.PointType.Hotel:
                            var hotel = db.GetHotel(item.TourismObjectId, _languageCode);
                            if (hotel != null)
                            {
                                title = hotel.Title;
                                // The short description is preferred. The full description is used
                                // only when the short one is null or empty.
                                description = string.IsNullOrEmpty(hotel.ShortDescription) ? hotel.Description : hotel.ShortDescription;
                            }
                            break;
                        case (int)Constants.PointType.Attraction:
                            var attraction = db.GetAttraction(item.TourismObjectId, _languageCode);
                            if (attraction != null)
                            {
                                title = attraction.Title;
                                description = string.IsNullOrEmpty(attraction.ShortDescription) ? attraction.Description : attraction.ShortDescription;
                            }
                            break;
                        case (int)Constants.PointType.Event:
                            var tourismEvent = db.GetEvent(item.TourismObjectId, _languageCode);
                            if (tourismEvent != null)
                            {
                                title = tourismEvent.Title;
                                description = string.IsNullOrEmpty(tourismEvent.ShortDescription) ? tourismEvent.Description : tourismEvent.ShortDescription;
                            }
                            break;
                        case (int)Constants.PointType.Company:
                            // Companies are matched by CompanyId in the list passed to the
                            // adapter, not read from the database.
                            var company = _companies.Find(c => c.CompanyId == item.TourismObjectId);
                            if (company != null)
                            {
                                title = company.Title;
                                description = string.IsNullOrEmpty(company.ShortDescription) ? company.Description : company.ShortDescription;
                            }
                            break;
                        case (int)Constants.PointType.Route:
                            // Routes are looked up without a language code and always use their
                            // full description.
                            var route = db.GetRoute(item.TourismObjectId);
                            if (route != null)
                            {
                                title = route.Title;
                                description = route.Description;
                            }
                            break;

                        case (int)Constants.PointType.Activity:
                            var activity = db.GetActivity(item.TourismObjectId, _languageCode);
                            if (activity != null)
                            {
                                title = activity.Title;
                                description = string.IsNullOrEmpty(activity.ShortDescription) ? activity.Description : activity.ShortDescription;
                            }
                            break;
                    }
                }
                // A title set on the plan itself overrides the one from the looked-up object.
                if (string.IsNullOrEmpty(item.Title))
                {
                    holder.Title.Text = title;
                }
                else
                {
                    holder.Title.Text = item.Title;
                }
                holder.Description.Text = description;
                if (photo != null)
                {
                    using (var bitmap = Helpers.GetBitmapFromPhoto(_context.Resources, photo, 80, 80, false, Resource.Drawable.error))
                    {
                        holder.Image.SetImageBitmap(bitmap);
                    }
                }
                else
                {
                    holder.Image.SetImageResource(Resource.Drawable.error);
                }
                // The travel leg is shown only when there is a next stop, the plan has a non-zero
                // duration and distance, and the next stop has the same object type. The position
                // check comes first, so on the last row CheckPointTypeChange is never called and
                // cannot index past the end of the list.
                if ((position + 1) != _tripDayPlans.Count && (item.Duraction != 0) && (item.Distance != 0) && !CheckPointTypeChange(item,position))
                {
                    convertView.FindViewById(Resource.Id.mode_separator).Visibility = ViewStates.Visible;
                    convertView.FindViewById(Resource.Id.routeinformation).Visibility = ViewStates.Visible;
                    switch (item.TravelMode)
                    {
                        // Any mode other than DRIVING, including an unknown one, shows the walking
                        // icon.
                        case "WALKING":
                            convertView.FindViewById<ImageView>(Resource.Id.travel_mode_image).SetImageResource(Resource.Drawable.walking);
                            break;
                        case "DRIVING":
                            convertView.FindViewById<ImageView>(Resource.Id.travel_mode_image).SetImageResource(Resource.Drawable.car);
                            break;
                        default:
                            convertView.FindViewById<ImageView>(Resource.Id.travel_mode_image).SetImageResource(Resource.Drawable.walking);
                            break;
                    }
                    holder.ModeDuration.Text = Helpers.DurationToString(item.Duraction, _context);
                    holder.ModeDistance.Text = Helpers.DistanceToString(item.Distance, _context);
                }
                else
                {
                    convertView.FindViewById(Resource.Id.mode_separator).Visibility = ViewStates.Gone;
                }
                // When the next stop has a different type, the route block is hidden and replaced
                // by a label. For types [Hotel, Hotel, Activity], the row at position 1 shows the
                // general-route text; a next stop of any other type gets the internal-route text.
                if ((position + 1) != _tripDayPlans.Count && CheckPointTypeChange(item,position))
                {
                    convertView.FindViewById(Resource.Id.mode_separator).Visibility = ViewStates.Visible;
                    convertView.FindViewById(Resource.Id.routeinformation).Visibility = ViewStates.Gone;
                    using (var internalRoute = convertView.FindViewById<TextView>(Resource.Id.triplist_internal_route))
                    {
                        internalRoute.Visibility = ViewStates.Visible;
                        internalRoute.Text = _tripDayPlans[position + 1].ObjectType == (int)Constants.PointType.Activity ? _context.GetString(Resource.String.planList_General_Route) : _context.GetString(Resource.String.planList_Internal_Route);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged, and the partly filled row is still returned.
                Android.Util.Log.Error("AdapterTripDayPlan", ex.Message);
            }
            return convertView;
        }

        /// <summary>
        /// Precondition: position + 1 must be less than the plan count. Both callers check this
        /// first.
        /// </summary>
        private bool CheckPointTypeChange(TripDayPlan plan, int position)
        {
            var nextPlan = _tripDayPlans[position + 1];
            return plan.ObjectType != nextPlan.ObjectType;
        }

        /// <summary>
        /// Caches the row's views in its Tag so recycled rows skip FindViewById.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView Title;
            public TextView Description;
            public TextView Duration;
            public RoundedImageView Image;
            public ImageView ModeImage;
            public TextView ModeDuration;
            public TextView ModeDistance;
        }
    }
}
