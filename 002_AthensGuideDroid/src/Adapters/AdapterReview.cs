/*
 * Shows a list of reviews, inflating one row per review with a cached holder of its text views.
 * The language code is read once from resources and sets the culture used to spell the travel
 * month and year. Each bind copies the user name, rating, title, pros, cons and text into the row,
 * writing empty strings for missing text. Any exception while binding is logged, and the row is
 * returned as far as it was filled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;

using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using Activity = Android.App.Activity;


namespace AthensGuide.Droid.Adapters
{
    public class AdapterReview : BaseAdapter<Review>
    {
        private Activity _context;
        private List<Review> _reviews;
        /// <summary>
        /// Culture name from string resources, used to format the travel month.
        /// </summary>
        private string _languageCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="AthensGuide.Droid.Adapters.AdapterReview"/> class.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="reviews">Reviews.</param>
        public AdapterReview(Activity context, List<Review> reviews)
        {
            _context = context;
            _reviews = reviews;
            _languageCode = _context.GetString(Resource.String.LanguageCode);
        }

        /// <summary>
        /// Gets the item ID at a specific position.
        /// </summary>
        /// <returns>The item ID.</returns>
        /// <param name="position">Position.</param>
        public override long GetItemId(int position)
        {
            // The position doubles as the id, so ids follow list order and do not stay with a
            // review if the list changes.
            return position;
        }

        /// <summary>
        /// The number of reviews in the adapter
        /// </summary>
        public override int Count
        {
            // The list passed in is used as it is, so later changes to it appear only after the
            // list view is refreshed.
            get { return _reviews.Count; }
        }

        public override Review this[int position]
        {
            get { return _reviews[position]; }
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <returns>The view.</returns>
        /// <param name="position">Position.</param>
        /// <param name="convertView">Convert view.</param>
        /// <param name="parent">Parent.</param>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Review review = _reviews[position];
            ViewHolder holder;

            if (convertView == null)
            {
                holder = new ViewHolder();
                convertView = _context.LayoutInflater.Inflate(Resource.Layout.ListItem_Review, null);
                holder.Username = convertView.FindViewById<TextView>(Resource.Id.Review_UserName);
                holder.Date = convertView.FindViewById<TextView>(Resource.Id.Review_TravelDate);
                holder.Rating = convertView.FindViewById<TextView>(Resource.Id.Review_Rating);
                holder.Title = convertView.FindViewById<TextView>(Resource.Id.Review_Title);
                holder.Cons = convertView.FindViewById<TextView>(Resource.Id.Review_Cons);
                holder.Pros = convertView.FindViewById<TextView>(Resource.Id.Review_Pros);
                holder.ReviewText = convertView.FindViewById<TextView>(Resource.Id.Review_Text);

                convertView.Tag = holder;
            }
            else
            {
                // A recycled row brings its holder in Tag, so the views are not looked up again.
                holder = (ViewHolder)convertView.Tag;
            }

            try
            {
                holder.Username.Text = review.UserName;

                //if stay date exists
                var culture = new CultureInfo(_languageCode);

                // Only a month above zero together with a year after 2000 counts as a known travel
                // date. Otherwise the label is made invisible but keeps its space in the layout. A
                // month above 12 makes the DateTime constructor throw; the catch below logs it,
                // and the later fields of this row stay unset.
                if((review.TravelMonth > 0) && (review.TravelYear > 2000))
                {
                    holder.Date.Visibility = ViewStates.Visible;
                    holder.Date.Text = new DateTime(review.TravelYear, review.TravelMonth, 1).ToString("MMMM yyyy",culture);
                }
                else
                {
                    holder.Date.Visibility = ViewStates.Invisible;
                }

                // The rating shows with one decimal place; for example, 4 becomes "4.0".
                holder.Rating.Text = review.Rating.ToString("0.0");
                holder.Title.Text = review.Title == null ? string.Empty : review.Title;
                holder.Cons.Text = review.Cons == null ? string.Empty : review.Cons;
                holder.Pros.Text = review.Pros == null ? string.Empty : review.Pros;
                holder.ReviewText.Text = review.ReviewText == null ? string.Empty : review.ReviewText;

            }
            catch (Exception exception)
            {
                // Only the message is logged. The row is still returned, possibly with text left
                // over from the item it showed before.
                Log.Error("AdapterReview", exception.Message);
            }
            return convertView;
        }

        //Holder
        private class ViewHolder : Java.Lang.Object
        {
            public TextView Username { get; set; }
            public TextView Date { get; set; }
            public TextView Rating { get; set; }
            public TextView Title { get; set; }
            public TextView Cons { get; set; }
            public TextView Pros { get; set; }
            public TextView ReviewText { get; set; }
        }
    }
}
