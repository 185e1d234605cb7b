/*
 * Shows the reviews of one point. It reads the point kind and item id from intent extras, blocks
 * the UI and fetches reviews on a background task. It stores the review count in the local
 * database, then fills the header and list on the UI thread and unblocks. Missing or invalid
 * extras log an error and close the dialog before anything is fetched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using Constants = AthensGuide.Helpers.Constants;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DialogReviews : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.dialog_reviews);
            
            // -1 is the default when an extra is missing, so the check below can reject it.
            int pointKind = Intent.GetIntExtra("garmelor.extra.ITEMS_KIND",-1);
            int itemId = Intent.GetIntExtra("garmelor.extra.ITEM_INDEX",-1);

            // The kind must be 0 or more and the id must be positive; an id of 0 is rejected as
            // well.
            if (pointKind < 0 || itemId <= 0)
            {
                Log.Error("DialogReview", "wrong intent data");
                Finish();
                return;
            }

            Constants.PointType pointType = (Constants.PointType)pointKind;

            // Blocked here and unblocked at the end of UpdateUi.
            Helpers.BlockUi(this);

            Task.Factory.StartNew(() =>
            {
                var response = RestWebServices.GetReviews(itemId, pointType);

                // A null response is treated as no reviews, so a count of 0 is stored and the
                // no-reviews text is shown.
                if (response == null)
                    response = new List<Review>();

                // Runs on the background thread, before the UI update is posted.
                UpdateItemTotalReviews(pointType, itemId, response.Count);

                // Views are touched only on the UI thread, so the result is handed over with
                // RunOnUiThread.
                RunOnUiThread(() => UpdateUi(response));
            });
        }

        private void UpdateUi(List<Review> reviews)
        {
            using (var length = FindViewById<TextView>(Resource.Id.dialog_reviews_info_length))
            {
                using (var avgRating = FindViewById<TextView>(Resource.Id.dialog_reviews_average_rating))
                {
                    int len = reviews.Count;

                    // With no reviews the average rating is hidden, because Average would throw on
                    // an empty list.
                    if (len == 0)
                    {
                        avgRating.Visibility = Android.Views.ViewStates.Gone;
                        length.SetText(Resource.String.DialogReviewsNoReviews);
                    }
                    else
                    {
                        // The ".0" format keeps one decimal and drops a leading zero; e.g. ratings
                        // 5, 5 and 4 average 4.666… and show "4.7", and an average of 0.5 shows
                        // ".5".
                        avgRating.Text = reviews.Average(r => r.Rating).ToString(".0");

                        // A singular string is used for exactly one review and a plural one
                        // otherwise; both are formatted with the count.
                        if(len == 1)
                            length.Text = string.Format(GetString(Resource.String.DialogReviewsOneReview), len);
                        else
                        length.Text = string.Format(GetString(Resource.String.DialogReviewsReviews), len);
                    }
                }
            }

            using (var listView = FindViewById<ListView>(Resource.Id.dialog_reviews_listview))
            {
                listView.Adapter = new AdapterReview(this, reviews);
            }
            Helpers.UnBlockUi();
        }

        private void UpdateItemTotalReviews(Constants.PointType pointType, int pointId, int totalReviews)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                db.UpsertReviewsNumber(pointType, pointId, totalReviews);
            }
        }
    }
}
