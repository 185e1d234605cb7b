/*
 * Lists saved trips. Each row shows the trip's length in days, a title built from the origin plus
 * the month and year of arrival, and the first and last day of the trip. Arrival dates are parsed
 * from strings, and month names are formatted in the culture named by the app's language code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using AthensGuide.Business.Models;
using AthensGuide.Helpers;

using ImageViews.Rounded;

using Data = AthensGuide.Data;
using Res = AthensGuide.Helpers.HelperFunctions;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterTrips : BaseAdapter<Trip>
    {
        List<Trip> _trips;
        Activity _context;
        string _languageCode;
        string _tripDurationStringFormat;
        string _tripFromToStringFormat;
        CultureInfo _culture;

        public AdapterTrips(Activity context, List<Trip> trips)
        {
            _context = context;
            _languageCode = _context.GetString(Resource.String.LanguageCode);
            _trips = trips;
            // The culture comes from the language-code resource, so month names in titles follow
            // the app language rather than the device locale.
            _culture = new CultureInfo(context.GetString(Resource.String.LanguageCode));
            _tripDurationStringFormat = _context.GetString(Resource.String.DaysFormat);
            _tripFromToStringFormat = _context.GetString(Resource.String.FromToDatesFormat);
        }

        /// <summary>
        /// Only swaps the list. The caller refreshes the list view.
        /// </summary>
        public void SetTrips(List<Trip> trips)
        {
            _trips = trips;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return _trips.Count; }
        }
        public override Trip this[int position]
        {
            get { return _trips[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _trips[position];

            ViewHolder holder;
            if (convertView == null)
            {
                holder = new ViewHolder();
                convertView = _context.LayoutInflater.Inflate(Resource.Layout.trip_list_item, null);
                holder.Title = convertView.FindViewById<TextView>(Resource.Id.trip_item_title);
                holder.Duration = convertView.FindViewById<TextView>(Resource.Id.trip_item_duration);
                holder.FromTo = convertView.FindViewById<TextView>(Resource.Id.trip_item_from);
                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder)convertView.Tag;
            }
            try
            {
                holder.Duration.Text = string.Format(_tripDurationStringFormat, item.Duration);
                var arrivalDate = HelperFunctions.DateTimeFromString(item.ArrivalDate);
                // In the dd/MM/yy pattern, "/" is replaced by the current culture's date
                // separator. An unparsable arrival date leaves the start text empty.
                var arrivalDateString = arrivalDate.HasValue ? arrivalDate.Value.ToString("dd/MM/yy") : string.Empty;
                // The title is the origin alone when the arrival date does not parse. Otherwise it
                // is the origin followed by a comma and the localized month and year.
                holder.Title.Text = item.Origin + (arrivalDate.HasValue ? arrivalDate.Value.ToString(", MMMM yyyy", _culture) : string.Empty);
                // The last day is the arrival date plus Duration minus 1 days, so a 3-day trip
                // arriving on day d ends on day d + 2.
                var endDate = arrivalDate.GetValueOrDefault().AddDays(item.Duration - 1);
                holder.FromTo.Text = string.Format(_tripFromToStringFormat, arrivalDateString, endDate.ToString("dd/MM/yy"));
            }
            catch (System.Exception ex){ 
                // Errors are logged, and the row is returned with whatever was already set.
                Android.Util.Log.Error("AdapterTripsList", ex.Message); }
            return convertView;
        }

        /// <summary>
        /// Row views are cached in the row's Tag so recycled rows skip FindViewById.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView Title;
            public TextView Duration;
            public TextView FromTo;
        }
    }
}
