/*
 * Shows one of the logged-in user's coupons, found by barcode, and lets the user mark it as used.
 * OnCreate sets the layout, title and screen density, hides the bottom buttons and sends the
 * starting intent through OnNewIntent. OnNewIntent reads a list of barcodes, an index into it and
 * an optional company title, then calls GetCoupon. GetCoupon loads the coupon, its QR photo and,
 * if needed, the company title on a background task, then calls ShowCoupon on the UI context.
 * ShowCoupon fills the views and wires the use button to UseCoupon. ShowCoupon and UseCoupon share
 * _isRedeemed, which UseCoupon checks to refuse a second use.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Data;
using System.Threading.Tasks;
using AthensGuide.Helpers;
using Constants = AthensGuide.Droid.Data.Constants;
using Android.Util;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;

namespace AthensGuide.Droid.Activities
{
	[Activity (ScreenOrientation = ScreenOrientation.Portrait)]			
	public class CouponDetailsActivity : ActionBarActivityBase
	{
        int _itemIndex;
        /// <summary>
        /// Company title; it comes from the intent, or from the database when the intent gives
        /// none.
        /// </summary>
        string _compTitle;
        Button _useCouponButton;
        /// <summary>
        /// The current click handler is kept so ShowCoupon can unsubscribe it before adding the
        /// next one.
        /// </summary>
        EventHandler _useCouponClick;
        TextView couponstate;
        /// <summary>
        /// Set when the shown coupon has a redemption date or after a successful UseCoupon;
        /// UseCoupon refuses to run while it is true.
        /// </summary>
        bool _isRedeemed;
		float _scale;

        const string LogTag = "CouponDetailsActivity";
        /// <summary>
        /// Barcodes, not numeric ids; _itemIndex selects the one to show.
        /// </summary>
        string[] _itemIds;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestWindowFeature (WindowFeatures.NoTitle);
	
			SetMainContentView(Resource.Layout.ActivityCouponDetails);
			SetActionbarTitles(GetString(Resource.String.menu_map_discounts), string.Empty);
			// Display density, passed to MapHelpers.toDP with 250 to size the QR bitmap.
			_scale = Android.App.Application.Context.Resources.DisplayMetrics.Density;
			HideBottomMenuButtons();
			OnNewIntent (Intent);
		}
		
		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
		
			_itemIndex = intent.GetIntExtra (Constants.Extra.ITEMINDEX, 0);
            _itemIds = intent.GetStringArrayExtra(Constants.Extra.ItemsList);
            // Here the ItemsListKind extra carries the company title as a string.
            _compTitle = intent.GetStringExtra(Constants.Extra.ItemsListKind);
			
			// Finish does not return, so return here before GetCoupon indexes _itemIds.
			if (_itemIds == null || _itemIds.Length <= _itemIndex) {
				Log.Error ("error", "wrong intent parameters passed");
				Finish ();
				return;
			}

            GetCoupon();
		}

        void HideBottomMenuButtons()
        {
            FindViewById(Resource.Id.buttons_wrapper).Visibility = ViewStates.Gone;
        }

        void GetCoupon()
        {
            Coupon coupon = null;
            Photo qrImage = null;
            // The barcode is read on the calling thread before the background task starts.
            var barcode = _itemIds[_itemIndex];
            AthensGuide.Droid.Helpers.BlockUi(this, null);
            Task.Factory.StartNew(() =>
            {
                using (var db = SqlConnection.GetDatabase())
                {
                    // Find returns null when none of the user's coupons has this barcode.
                    coupon = db.GetUserCoupons(DataManager.Instance.LoggedInUser.Id).ToList().Find(p => p.Barcode == barcode);
                    qrImage = db.GetPhoto(coupon.PhotoId);
                    // The database lookup happens only when the intent gave no title; a missing
                    // company leaves an empty title.
                    if (string.IsNullOrEmpty(_compTitle))
                    {
                        var comp = db.GetCompany(coupon.RelatedCompanyId, GetString(Resource.String.language));
                        _compTitle = comp != null ? comp.Title : string.Empty;
                    }
                }
            }).ContinueWith( task =>
            {
                // The continuation runs on the UI context captured when GetCoupon was called, so
                // it can touch views. It runs even if the task faulted; if the coupon was never
                // assigned, it stays null and ShowCoupon finishes the activity.
                ShowCoupon(coupon, qrImage, _compTitle);
                AthensGuide.Droid.Helpers.UnBlockUi();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        void ShowCoupon(Coupon coupon, Photo qr, string title)
        {
			if (coupon == null) {
				Log.Error ("Error", "could not find event with the specified id");
				Finish ();
				return;
			}

            // The using blocks dispose only the wrapper references; the text set on each view
            // stays.
            using (var couponName = FindViewById<TextView>(Resource.Id.coupon_title))
            {
                couponName.Text = coupon.Title;
            }

            using (var couponDescription = FindViewById<TextView>(Resource.Id.couponDescrText))
            {
                couponDescription.Text = coupon.Description;
            }

            using (var couponCompany = FindViewById<TextView>(Resource.Id.couponcomptitle))
            {
                couponCompany.Text = title;
            }

            using (var couponBarcode = FindViewById<TextView>(Resource.Id.barcode))
            {
                couponBarcode.Text = coupon.Barcode;
            }

            _useCouponButton = FindViewById<Button>(Resource.Id.button);
            // A parsed redemption date marks the coupon as already used.
            var redemptionDate = HelperFunctions.DateTimeFromString(coupon.RedemptionDate);

            couponstate = FindViewById<TextView>(Resource.Id.couponstate);
            // The label text never changes; only its visibility reflects whether the coupon is
            // used.
            couponstate.Text = GetString(Resource.String.couponUsed);

            // Only the shown coupon's handler stays subscribed across new intents.
            if (_useCouponClick != null)
                _useCouponButton.Click -= _useCouponClick;
            // The lambda captures this coupon, so a click always redeems the barcode currently
            // shown.
            _useCouponClick = (sender, args) =>
            {
                // The time of use is stored as the redemption date.
                UseCoupon(HelperFunctions.DateTimeToString(DateTime.UtcNow), coupon.Barcode);
            };
            _useCouponButton.Click += _useCouponClick;
            if (redemptionDate != null)
            {
                _isRedeemed = true;
                _useCouponButton.SetBackgroundColor(Android.Graphics.Color.ParseColor("#b3b1b1"));
                couponstate.Visibility = ViewStates.Visible;
            }
            else
            {
                couponstate.Visibility = ViewStates.Gone;
            }

            var qrcode = FindViewById<ImageView>(Resource.Id.qrcode);
            // The previous image is cleared first, so a coupon without a QR photo never shows the
            // last coupon's code.
            qrcode.SetImageBitmap(null);

            if (qr != null)
            {
				// The QR bitmap is scaled to a 250 by 250 size in dp units, and
				// Resource.Drawable.QrCode is passed to GetBitmapFromPhoto.
				using (var bitmap = Bitmap.CreateScaledBitmap(AthensGuide.Droid.Helpers.GetBitmapFromPhoto(Resources, qr, 0, 0, false, Resource.Drawable.QrCode),
					AthensGuide.Droid.Data.MapHelpers.toDP(250, _scale), AthensGuide.Droid.Data.MapHelpers.toDP(250, _scale), false))
					{
					qrcode.SetImageBitmap(bitmap);
				}
            }
            else
            {
                qrcode.SetImageResource(Resource.Drawable.QrCode);
            }
        }

        void UseCoupon(string redemptionDate, string barcode)
        {
            // An already used coupon gets a toast instead of a second database write.
            if (_isRedeemed)
            {
                Toast.MakeText(this, GetString(Resource.String.couponUsed ), ToastLength.Short).Show();
                return;
            }

            AthensGuide.Droid.Helpers.BlockUi(this, null);
            Task.Factory.StartNew(() =>
            {
                using (var db = SqlConnection.GetDatabase())
                {

                    // The redemption is stored by barcode with the UTC time captured at the click.
                    db.UpsertRedeemedCoupon(redemptionDate, barcode);
                }
            }).ContinueWith(task =>
            {
                // This applies the same used state as ShowCoupon's redeemed branch, and sets
                // _isRedeemed so further clicks only show the toast.
                _useCouponButton.SetBackgroundColor(Android.Graphics.Color.ParseColor("#b3b1b1"));
              couponstate.Visibility = ViewStates.Visible;
              _isRedeemed = true;
                AthensGuide.Droid.Helpers.UnBlockUi();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
