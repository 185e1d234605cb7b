/*
 * Shows a portrait, dialog-styled activity that collects a coupon code and a days-left count and
 * hands both back to its caller as an activity result. Pressing OK checks the two fields, turns
 * them into integers and finishes with Result.Ok and an intent that carries both numbers as
 * extras.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using AthensGuide.Droid.Activities;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/NoTitleDialog")]
    public class DialogCoupons : Activity
    {
        private EditText _code;
        private EditText _daysLeft;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.CouponsDialog);
            UiBindings();
        }

        private void UiBindings()
        {
            _code = FindViewById<EditText>(Resource.Id.couponsDialog_codeEditText);
            _daysLeft = FindViewById<EditText>(Resource.Id.couponsDialog_daysLeftEditText);
            FindViewById(Resource.Id.couponsDialog_okBtn).Click += (sender, args) =>
                {
                    // Both fields must hold non-blank text. Otherwise a toast is shown and the
                    // dialog stays open without setting a result.
                    if (string.IsNullOrWhiteSpace(_code.Text) || string.IsNullOrWhiteSpace(_daysLeft.Text))
                    {
                        Toast.MakeText(this, GetString(Resource.String.validateBothCouponsEntered), ToastLength.Short).Show();
                        return;
                    }

                    // The TryParse results are not checked, so text that is not an integer, such
                    // as "12a", is sent as 0.
                    var code = 0;
                    int.TryParse(_code.Text, out code);
                    var days = 0;
                    int.TryParse(_daysLeft.Text, out days);
                    var intent = new Intent(this, typeof(CouponsActivity));
                    intent.PutExtra("garmelor.extra.DIALOG_RESULT_CODE", code);
                    intent.PutExtra("garmelor.extra.DIALOG_RESULT_DAYS", days);
                    SetResult(Result.Ok, intent);
                    Finish();
                };
        }
    }
}
