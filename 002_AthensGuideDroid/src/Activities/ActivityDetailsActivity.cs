/*
 * Shows the details of one activity picked from a list of ids passed in the intent. OnCreate sets
 * the layout and colours the action bar by the point type in the intent. It then sends the
 * starting intent through OnNewIntent, so a first launch and a relaunch read their extras the same
 * way. OnNewIntent checks those extras and calls ShowCurrentItem. ShowCurrentItem loads the
 * activity, photo, area and address on a background task, then hands them to ShowActivity on the
 * UI thread, which fills the base class's Item properties and refreshes the screen.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using AthensGuide.Data;
using System.Threading.Tasks;
using Constants = AthensGuide.Droid.Data.Constants;
using Android.Util;
using Android.Content.PM;

namespace AthensGuide.Droid.Activities
{
	[Activity (ScreenOrientation = ScreenOrientation.Portrait)]			
	public class ActivityDetailsActivity : DetailsActivityBase
	{
		/// <summary>
		/// Point type read from the intent; it picks the action bar colour and is passed to the
		/// mini map and MapActivity. It is separate from ItemKind, which is always Activity here.
		/// </summary>
		Constants.PointType _listPointType;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestWindowFeature (WindowFeatures.NoTitle);

			SetMainContentView(Resource.Layout.CompanyDetailsLayout);

			// The extra defaults to 0; only Hotel and Restaurant recolour the action bar, and any
			// other value keeps the base colour.
			_listPointType = (Constants.PointType)Intent.GetIntExtra (Constants.Extra.IsShoppingCompany, 0);
			switch (_listPointType) {
			case Constants.PointType.Hotel:
				SetActionbarColor(AthensGuide.Droid.Helpers.GetColorFromResource(this, Resource.Color.blue));
				break;
			case Constants.PointType.Restaurant:
				SetActionbarColor(AthensGuide.Droid.Helpers.GetColorFromResource(this, Resource.Color.pink));
				break;
			}

			// ItemKind must be set before OnNewIntent, because the favorites filter there compares
			// against it.
			ItemKind = Constants.PointType.Activity;		
			OnNewIntent (Intent);
			ToggleExtraPhotos (false);
		}

		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);

			// The favorites are re-read for every intent, so the list matches the data at the time
			// of the latest launch.
			ItemKindFavorites = 
				DataManager.Instance.GetFavorites().Where (f => f.ObjectType == (int)ItemKind).ToList ();
			
			ItemIndex = intent.GetIntExtra (Constants.Extra.ITEMINDEX, 0);
			ItemIds = intent.GetIntArrayExtra(Constants.Extra.ItemsList);

			// Finish does not return, so return here before ShowCurrentItem indexes
			// ItemIds.
			if (ItemIds == null || ItemIds.Length <= ItemIndex) {
				Log.Error ("ActivityDetailsActivity", "wrong intent parameters passed");
				Finish ();
				return;
			}

			ShowCurrentItem ();
		}

		protected override void ShowCurrentItem ()
		{
			AthensGuide.Droid.Helpers.BlockUi(this, null);
			Task.Factory.StartNew (() => {
				AthensGuide.Business.Models.Activity activity = null;
				ItemPhoto = null;
				// These empty defaults stay in place when no activity is found or AddressId is not
				// positive, so ShowActivity gets an empty Address instead of null.
				var activityAddress = new Address();
				var activityArea = new Area();

				var activityId = ItemIds[ItemIndex];
				using (var db = SqlConnection.GetDatabase ())
				{
					activity = db.GetActivity(activityId, LanguageCode);
					if (activity != null) {
						ItemPhoto = db.GetPhoto (activity.MainPhotoId);
						activityArea = DataManager.Instance.GetAreas (LanguageCode).
							FirstOrDefault (a => a.AreaId.Equals(activity.AreaId));
						if (activity.AddressId > 0)
						{
							activityAddress = db.GetAddress(activity.AddressId);
						}
						ItemId = activity.ActivityId;
					}
				}
				
				RetrieveExtraPhotos ();

				// ShowActivity touches views, so it must run on the UI thread; the UI is unblocked
				// only after it has run.
				RunOnUiThread (() => {
					ShowActivity(activity, activityAddress, activityArea, ItemPhoto);
					AthensGuide.Droid.Helpers.UnBlockUi ();
				});
			});
		}

		void ShowActivity (AthensGuide.Business.Models.Activity activity, Address activityAddress,
			Area activityArea, Photo activityPhoto)
		{
			if (activity == null) {
				Log.Error ("ActivityDetailsActivity", "could not find activity with the specified id");
				Finish ();
				return;
			}

			ItemId = activity.ActivityId;
			ItemPhoto = activityPhoto;
			ItemUrl = activity.Url;
			ItemTitle = activity.Title;
			ItemReviews = activity.TotalReviews;
			ItemFullDescr = activity.Description;
			// For example, street "Ermou", number 5, postal "10563" and area "Plaka" give "Ermou
			// 5, 10563, Plaka"; with only an area set, the address is just "Plaka".
			ItemAddress = "";
			
			if (activityAddress != null) {
				if (!string.IsNullOrEmpty (activityAddress.Street)) {
					ItemAddress += string.Format ("{0} {1}", activityAddress.Street, activityAddress.Number);
				}
				if (!string.IsNullOrEmpty (activityAddress.Postal)) {
					ItemAddress += ", " + activityAddress.Postal;
				}
			}
			if (activityArea != null) {
				if (!string.IsNullOrEmpty(activityArea.Title))
				{
					ItemAddress += ItemAddress.Length > 0 ? ", " + activityArea.Title : activityArea.Title;
				}
			}
			
			ItemPhone = activity.Phone;
			ItemEmail = activity.Email;
			ItemLongitude = activity.Longitude;
			ItemLatitude = activity.Latitude;

			SetupMiniMap(ItemLatitude, ItemLongitude, _listPointType);

			UpdateUi ();
		}

		protected override void ShowMap ()
		{
			var i = new Intent(this, typeof(MapActivity));
			i.SetFlags(ActivityFlags.ReorderToFront);
			// This extra carries the current item's id, not its index in the list.
			i.PutExtra(Constants.Extra.ITEMINDEX, ItemIds[ItemIndex]);
			i.PutExtra(Constants.Extra.ItemsListKind, new []{ (int) _listPointType});
			StartActivity (i);
		}
	}
}
