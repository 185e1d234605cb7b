/*
 * Shows a full-screen dialog with the flight details for one saved trip. The trip id comes from
 * the activity's Intent extras, and an id of 0 closes the dialog. If the id is valid, the trip is
 * read from the database on a background task while the UI is blocked. A continuation on the UI
 * thread then looks up the trip's flight info and fills the text views.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using Android.Util;
using Android.Widget;
using AthensGuide.Helpers;
using Java.Lang;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using Activity = Android.App.Activity;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Dialogs
{
	[Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = ScreenOrientation.Portrait)]
	public class DialogGetToAthens : Activity
	{
		/// <summary>
		/// Holds 0 until an intent is read; 0 is the "no trip" value that closes the dialog.
		/// </summary>
		private int _tripId= 0;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (AthensGuide.Droid.Resource.Layout.dialog_get_to_athens);
			Window.SetLayout (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			UiBindings ();
			// Sends the launching intent through OnNewIntent, so the first launch and later
			// intents are handled the same way.
			OnNewIntent (Intent);
		}

		protected override void OnNewIntent (Android.Content.Intent intent)
		{
			base.OnNewIntent (intent);
			// A missing extra falls back to 0, which the check below rejects.
			_tripId = Intent.GetIntExtra (Constants.ExtraItemIndex, 0);
		   if(_tripId==0){
				Log.Error ("error", "wrong intent parameters passed");
				Finish ();
				return;
			}
			GetTrip();
		}

		private void UiBindings(){
			FindViewById(Resource.Id.directions_button_close).Click += (sender, args) => Finish ();
		}

		private void GetTrip(){
			// The UI stays blocked until the continuation calls UnBlockUi after the views are
			// filled.
			Helpers.BlockUi (this);
			Trip trip = null;
			// The closure captures trip: the background task assigns it and the continuation reads
			// it.
			Task.Factory.StartNew(()=>{
				using(var db = SqlConnection.GetDatabase()){
					trip = db.GetUserTrip(_tripId);

				}
			}).ContinueWith((task) => {
				// Runs on the synchronization context captured when GetTrip was called, so
				// touching views here is allowed.
				ShowDirections(trip);
				Helpers.UnBlockUi();
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}
		private void ShowDirections(Trip trip){
			using(var db = SqlConnection.GetDatabase())
			{
				// Opens a second connection and reads the flight info by the trip's FlightInfo
				// key.
				var fi = db.GetFlightInfo(trip.FlightInfo);
				FindViewById<RelativeLayout> (Resource.Id.direction_container_fi).Visibility = ViewStates.Visible;
				FindViewById<TextView> (Resource.Id.direction_city).Text= trip.Origin;
				FindViewById<TextView> (Resource.Id.direction_airline).Text= fi.Airline;
				FindViewById<TextView> (Resource.Id.direction_flight_number).Text= fi.FlightNb;
				var or = fi.OriginAirport;
				// For example, "Athens (ATH)" becomes "Athens \nATH", which puts the bracketed
				// part on its own line.
				or = or.Replace ('(', '\n');
				or = or.Replace (")", string.Empty);
				FindViewById<TextView> (Resource.Id.direction_flight_origin_airport).Text= or;
				var d = HelperFunctions.DateTimeFromString (fi.FlightDeparture);
				var a = HelperFunctions.DateTimeFromString (fi.FlightArrival);
				// A time that doesn't parse becomes an empty string inside the formatted label.
				var deptTimes =  d.HasValue ? d.Value.ToString ("dd/MM/yy HH:mm") : string.Empty;
				var arrTimes = a.HasValue ? a.Value.ToString ("dd/MM/yy HH:mm") : string.Empty;
				FindViewById<TextView> (Resource.Id.direction_flight_dept_time).Text = string.Format (GetString (Resource.String.dialog_get_right_at_airport_dept_airport), deptTimes); 
				FindViewById<TextView> (Resource.Id.direction_flight_stops).Text = string.Format (GetString (Resource.String.dialog_get_right_at_airport_stops), fi.FlightStops) ; 
				var dest = fi.DestinationAirport;
				dest = dest.Replace ('(', '\n');
				dest = dest.Replace (")", string.Empty);
				FindViewById<TextView> (Resource.Id.direction_flight_dest_airport).Text= dest;
				FindViewById<TextView> (Resource.Id.direction_flight_arrival_time).Text= string.Format (GetString (Resource.String.dialog_get_right_at_airport_arrival), arrTimes);
			}
		}
	}
}
