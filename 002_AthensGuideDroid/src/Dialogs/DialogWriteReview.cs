/*
 * Collects a star rating and review text for one point and sends them to the web service for the
 * logged-in user. The point id and type come from Intent extras, and the activity closes at once
 * if either is missing. Submitting checks connectivity, the required fields and the rating, then
 * blocks the UI and makes the web call on a background task. It returns to the UI thread to show
 * the outcome and, on success, finishes with Ok and a true result extra.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class DialogWriteReview : Activity
	{
		private const string WriteReviewTag = "DialogWriteReview";
	    private int _rating;
	    private int _pointId;
	    private AthensGuide.Helpers.Constants.PointType _pointType;

	    protected override void OnCreate(Bundle savedInstanceState)
	    {
	        base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dialog_user_write_review);

	        _pointId = Intent.GetIntExtra(Constants.ExtrasKeyItemId, 0);
	        var pType = Intent.GetIntExtra(Constants.ExtrasKeyItemsType, -1);
            // GetIntExtra falls back to 0 and -1, so an absent id or type fails this check. An id
            // of 0 or less is rejected as well.
            if (_pointId <= 0 || pType == -1)
	        {
	            Log.Error(WriteReviewTag, "wrong intent parameters");
                Finish();
                return;
	        }
	        _pointType = (AthensGuide.Helpers.Constants.PointType)pType;

            UiBindings();
	    }

        private void UiBindings()
        {
            using (var v = FindViewById(Resource.Id.btn_user_write_review_cancel))
                v.Click += (sender, args) =>
                {
                    var intent = new Intent();
                    // Cancel still returns an Intent, with result false, so the caller reads the
                    // same extra on both outcomes.
                    intent.PutExtra("result", false);
                    SetResult(Result.Canceled, intent);
                    Finish();
                };
            using (var v = FindViewById(Resource.Id.btn_user_write_review_submit))
                v.Click += (sender, args) => SubmitReview();

            using (var layout = (LinearLayout)FindViewById(Resource.Id.user_write_review_star_container))
            {
                for (int i = 0; i < layout.ChildCount; i++)
                {
                    // A copy per iteration is needed, because the lambda would otherwise capture
                    // the shared loop variable and every star would see its final value.
                    int index = i;
                    layout.GetChildAt(i).Click += (sender, args) => SetRating(index);
                }
            }

        }

	    private void SetRating(int index)
	    {
	        // Children are taken as stars in order. Tapping index 2 gives a rating of 3, fills
	        // children 0 to 2 and empties the rest.
	        _rating = index + 1;

            using (var layout = (LinearLayout)FindViewById(Resource.Id.user_write_review_star_container))
	        {
	            for (int i = 0; i < layout.ChildCount; i++)
	            {
	                var id = i <= index ? Resource.Drawable.cat_condition_icon_star_fill : Resource.Drawable.cat_condition_icon_star_empty;
	                ((ImageView)layout.GetChildAt(i)).SetBackgroundResource(id);
	            }
	        }
	    }

	    private void SubmitReview()
	    {
	        if (!Helpers.IsOnline(this, GetString(Resource.String.dialog_write_review_no_connection)))
	            return;

	        var errorMsg = GetString(Resource.String.dialog_write_review_empty_title);
	        var title = GetEditTextValue(Resource.Id.user_write_review_title, errorMsg);
	        var pros = GetEditTextValue(Resource.Id.user_write_review_pros, null);
	        var cons = GetEditTextValue(Resource.Id.user_write_review_cons, null);
	        var review = GetEditTextValue(Resource.Id.user_write_review_review, errorMsg);

            // Both required fields are read before this return, so each empty one shows its own
            // error at the same time.
            if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(review))
	            return;
	        if (_rating == 0)
	        {
                using (var v = FindViewById<TextView>(Resource.Id.text_user_write_review_rating_title))
                    v.SetTextColor(Color.ParseColor("#FF0000"));
	            return;
	        }

	        Helpers.BlockUi(this, null);

	        Task.Factory.StartNew(() =>
	        {
	            // Requires a logged-in user, whose credentials and social ids are sent with the
	            // review.
	            var user = DataManager.Instance.LoggedInUser;
	            var response = RestWebServices.WriteReview(user.Username, user.Password, user.FacebookId, user.TwitterId, user.GoogleId, _pointId, _pointType, _rating, title, review, pros, cons);
	            RunOnUiThread(() =>
	            {
	                Helpers.UnBlockUi();
	                // A Warning response state counts as success here. On any other state a
	                // failure toast is shown and the dialog stays open for another try.
	                bool isWarn = (response.ResponseState == (int) Services.ResponseBase.ResponseType.Warning);
	                Toast.MakeText(this, isWarn ? Resource.String.dialog_write_review_success : Resource.String.dialog_write_review_failed, ToastLength.Short).Show();
	                if (isWarn)
	                {
	                    var intent = new Intent();
	                    intent.PutExtra("result", true);
                        SetResult(Result.Ok, intent);
                        Finish();
	                }
	            });
	        });
	    }

	    private string GetEditTextValue(int etId, string errorMsg)
	    {
	        using (var et = FindViewById(etId))
	        {
	            // The check compares exact types, so any other view class, subclasses of EditText
	            // included, yields null.
	            if (et.GetType() != typeof (EditText))
	                return null;

	            if (!string.IsNullOrEmpty(errorMsg) && string.IsNullOrEmpty(((EditText)et).Text))
	                ((EditText) et).Error = errorMsg;

	            return ((EditText) et).Text;
	        }
	    }
	}
}
