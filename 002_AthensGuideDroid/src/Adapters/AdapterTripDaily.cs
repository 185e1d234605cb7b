/*
 * Lists the days of a trip. Each row shows the day number, its calendar date counted from the trip
 * start, and a horizontal strip of round thumbnails, one per plan of that day. Thumbnails are
 * looked up in the shared photo list by object type and id. The strip is a HorizontalScrollView
 * that takes touches, so each row gets a touch listener that turns a short tap into a click on the
 * owning ListView.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using AthensGuide.Business.Models;
using AthensGuide.Helpers;

using ImageViews.Rounded;

using Res = AthensGuide.Helpers.HelperFunctions;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterTripDaily : BaseAdapter<Tripday>
    {
        List<Tripday> _tripDays;
        Activity _context;
        string _languageCode;
        string _tripDayStringFormat;
        /// <summary>
        /// Screen density, used by toDP to turn dp sizes into pixels.
        /// </summary>
        float scale;
        string _tripDayDurationHoursFormat;
        string _tripDayDurationMinsFormat;
        ListView _myList;
        List<TripDayPlan> _tripDayPlans;
        List<Photo> _photos;
        /// <summary>
        /// Trip start. It is null when the start string does not parse, and then rows leave the
        /// date text as it was.
        /// </summary>
        DateTime? _startDate;

        public AdapterTripDaily(Activity context, List<Tripday> tripDays, List<TripDayPlan> dayPlans, List<Photo> photos, string startDate, ListView myList)
        {
            _tripDays = tripDays;
            _context = context;
            _languageCode = _context.GetString(Resource.String.LanguageCode);
            _tripDayDurationHoursFormat = _context.GetString(Resource.String.DurationHourFormat);
            _tripDayDurationMinsFormat = _context.GetString(Resource.String.DurationMinutesFormat);
            scale = _context.Resources.DisplayMetrics.Density;
            _tripDayStringFormat = _context.GetString(Resource.String.DayNumberFormat);
            _startDate = HelperFunctions.DateTimeFromString(startDate);
            _tripDayPlans = dayPlans;
            _photos = photos;
            _myList = myList;
        }

        /// <summary>
        /// Only replaces the data. The caller has to call NotifyDataSetChanged for the list to
        /// redraw.
        /// </summary>
        public void SetData(List<Tripday> tripDays, List<TripDayPlan> dayPlans, List<Photo> photos, string startDate)
        {
            _startDate = Res.DateTimeFromString(startDate);
            _tripDays = tripDays;
            _tripDayPlans = dayPlans;
            _photos = photos;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return _tripDays.Count; }
        }
        public override Tripday this[int position]
        {
            get { return _tripDays[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _tripDays[position];

            ViewHolder holder;
            // Views are looked up once per inflated row and cached in a ViewHolder stored in the
            // row's Tag, so recycled rows skip FindViewById.
            if (convertView == null)
            {
                holder = new ViewHolder();
                convertView = _context.LayoutInflater.Inflate(Resource.Layout.trip_daily_item, null);
                holder.Day = convertView.FindViewById<TextView>(Resource.Id.daily_trip_day);
                holder.Date = convertView.FindViewById<TextView>(Resource.Id.daily_trip_date);
                holder.Duration = convertView.FindViewById<TextView>(Resource.Id.trip_daily_item_duration);
                holder.Images = convertView.FindViewById<LinearLayout>(Resource.Id.trip_daily_item_images);
                holder.HSView = convertView.FindViewById<HorizontalScrollView>(Resource.Id.trip_daily_item_HSV);
                // The duration text is hidden once at inflation, and this adapter does not show it
                // again.
                convertView.FindViewById<TextView>(Resource.Id.trip_daily_item_duration).Visibility = ViewStates.Gone;
                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder)convertView.Tag;
            }
            try
            {
                holder.Day.Text = string.Format(_tripDayStringFormat, item.DayOrder);
                if (_startDate.HasValue)
                {
                    // DayOrder is 1-based: day 1 shows the start date itself, and day 3 shows the
                    // date two days later.
                    holder.Date.Text = _startDate.Value.AddDays(item.DayOrder - 1).ToString("dd/MM/yy");
                }
                List<TripDayPlan> dayPlans = _tripDayPlans.Where(dp => dp.TripDayId == item.Id).ToList();
                // A recycled row still holds the previous day's thumbnails, so the strip is
                // emptied before this day's are added.
                holder.Images.RemoveAllViews();
                int dayDuration = 0;
                foreach (var plan in dayPlans)
                {
                    var roundView = new RoundedImageView(_context);
                    SetRoundedImageParameters(roundView);
                    Photo photo = null;
                    // A plan with no matching photo still gets a thumbnail, using the error
                    // drawable.
                    photo = _photos.FirstOrDefault(p => p.ObjectType == plan.ObjectType && p.ObjectId == plan.TourismObjectId);
                    if (photo != null)
                    {
                        using (var bitmap = Droid.Helpers.GetBitmapFromPhoto(_context.Resources, photo, 80, 80, false, Resource.Drawable.error))
                        {
                            roundView.SetImageBitmap(bitmap);
                            holder.Images.AddView(roundView);
                        }
                    }
                    else
                    {
                        roundView.SetImageResource(Resource.Drawable.error);
                        holder.Images.AddView(roundView);
                    }
                }
                // Minutes of 60 or more are shown as whole hours by integer division, so 135
                // becomes 2.
                string duration = dayDuration >= 60 ? string.Format(_tripDayDurationHoursFormat, dayDuration / 60) : string.Format(_tripDayDurationMinsFormat, dayDuration);
                holder.Duration.Text = duration;

                // A new listener is attached on every bind so that it carries this row's current
                // position, not the position the recycled view had before.
                holder.HSView.SetOnTouchListener(new ScrollViewOnTouchListener(holder.HSView, position, _myList));
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the row is returned as far as it was filled.
                Android.Util.Log.Error("AdapterTripsDailyList", ex.Message);
            }
            return convertView;
        }
        int toDP(float value)
        {
            // Scales by density and adds 0.5 before truncating, so 60 dp at density 2.0 gives
            // 120.5, which becomes 120 pixels.
            return (int)(value * this.scale + 0.5f);
        }

        private class ViewHolder : Java.Lang.Object
        {
            public TextView Day;
            public TextView Date;
            public TextView Duration;
            public LinearLayout Images;
            public HorizontalScrollView HSView;
        }

        /// <summary>
        /// Tells a tap from a scroll on the thumbnail strip and forwards taps as item clicks on the
        /// list.
        /// </summary>
        private class ScrollViewOnTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            HorizontalScrollView _view;
            /// <summary>
            /// Uptime of the last forwarded click. It starts at 0, so the first tap passes the 200
            /// ms check.
            /// </summary>
            long eventTimer;
            int _position;
            ListView _myList;
            float historicX;
            public ScrollViewOnTouchListener(HorizontalScrollView view, int position, ListView myList)
            {
                _view = view;
                _position = position;
                _myList = myList;
            }
            public bool OnTouch(View v, MotionEvent e)
            {
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        // Records where the finger went down so that horizontal travel can be
                        // measured on release.
                        historicX = e.GetX();
                        break;
                    case MotionEventActions.Up:
                        float changeInX = Math.Abs(e.GetX() - historicX);
                        // Less than 20 px of horizontal travel counts as a tap. More is treated as
                        // a scroll and left to the scroll view.
                        if (changeInX < 20)
                        {
                            // Taps within 200 ms of the previous forwarded click are ignored,
                            // which filters out double clicks.
                            if ((Math.Abs(e.EventTime - eventTimer) > 200))
                            {
                                eventTimer = Android.OS.SystemClock.UptimeMillis();
                                _myList.PerformItemClick(_view, _position, _view.Id);
                                return true;
                            }
                        }
                        break;
                }
                // Returning false lets the HorizontalScrollView handle the event itself, so
                // scrolling still works.
                return false;
            }
        }
        void SetRoundedImageParameters(RoundedImageView imageView)
        {
            imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
            imageView.CornerRadius = 30f;
            imageView.MutatesBackground = true;
            imageView.IsOval = true;
            imageView.TileModeX = Shader.TileMode.Clamp;
            imageView.TileModeY = Shader.TileMode.Clamp;
            // Each thumbnail is a 60 dp square with 5 dp margins on the left and right, drawn as
            // an oval.
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(toDP(60), toDP(60));
            layoutParams.SetMargins(toDP(5), 0, toDP(5), 0);
            imageView.LayoutParameters = layoutParams;

        }

    }
}
