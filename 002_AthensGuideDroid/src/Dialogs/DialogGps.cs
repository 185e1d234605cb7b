/*
 * Shows a dialog that points the user to the system location settings. Both the "on" and "off"
 * buttons open those settings, and only one of them is visible at a time. OnResume chooses which
 * one from the location singleton's current state, so the dialog updates when the user comes back
 * from the settings screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AthensGuide.Droid.Data;

namespace AthensGuide.Droid.Dialogs
{
	[Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = ScreenOrientation.Portrait)]
	public class DialogGps : Activity
	{
		private View _onBtn, _offBtn;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (AthensGuide.Droid.Resource.Layout.dialog_gps);
			Window.SetLayout (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			UiBindings ();
		}

		/// <summary>
		/// Runs again when the user comes back from the settings screen, so the button switch
		/// reflects any change they made there.
		/// </summary>
		protected override void OnResume ()
		{
			base.OnResume ();
			if (LocationListenerSingleton.Instance.IsLocationEnabled) {
				_offBtn. Visibility = ViewStates.Gone;
				_onBtn.Visibility = ViewStates.Visible;
				return;
			} 
			_offBtn.Visibility = ViewStates.Visible;
			_onBtn.Visibility = ViewStates.Gone;
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			// Both button fields are set in UiBindings during OnCreate, so they exist here.
			_onBtn.Dispose ();
			_offBtn.Dispose ();
		}

		private void UiBindings ()
		{
			_onBtn = FindViewById (Resource.Id.dialog_gps_on_btn);
			_onBtn.Click += (sender, e) => GoToLocationSettings ();
			_offBtn = FindViewById (Resource.Id.dialog_gps_off_btn);
			_offBtn.Click += (sender, e) => GoToLocationSettings ();

			FindViewById (Resource.Id.dialog_gps_cancel_btn).Click += (sender, args) => Finish ();

		}

		private void GoToLocationSettings ()
		{
			// Opens the platform screen for location sources; this dialog stays open behind it.
			var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
			StartActivity(intent);
		}
	}
}
