/*
 * Downloads the daily weather report at most once a day and stores it, coordinating with other
 * downloads through DataManager.Instance.IsDownloadingContent. OnPreExecute runs on the UI thread,
 * decides whether to run and claims that flag. DoInBackground fetches the report, converts it into
 * days and saves them. OnPostExecute reports success, runs the callback and releases the flag.
 * _shouldStartDownload carries the decision across the three steps, so a task that never claimed
 * the flag never clears it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Widget;
using AthensGuide.Helpers;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Services;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.AsyncTasks
{
	public class UpdateWeatherTask : AsyncTask
	{
		private readonly string _languageCode;
		private readonly Action _callback;
		private readonly Activity _context;

		private bool _shouldStartDownload;
		private AthensGuide.Helpers.Constants.ResponseState _responseState;

		public UpdateWeatherTask (string languageCode, Activity context, Action callback)
		{
			_languageCode = languageCode;
			_context = context;
			_callback = callback;
			_responseState = AthensGuide.Helpers.Constants.ResponseState.None;
		}

		protected override void OnPreExecute ()
		{
			_shouldStartDownload = false;

			// Another download holds the shared flag, so this task only informs the user and stays
			// idle.
			if (DataManager.Instance.IsDownloadingContent)
			{
				Toast.MakeText (_context, _context.GetString (Resource.String.wait_for_content_download), ToastLength.Short).Show ();
				return;
			}

			if (!Helpers.IsOnline (_context, _context.GetString (Resource.String.internet_message)))
				return;

			Toast.MakeText (_context, _context.GetString (Resource.String.downloading_weather), ToastLength.Short).Show ();
			DataManager.Instance.IsDownloadingContent = true;
			_shouldStartDownload = true;
		}

		protected override Java.Lang.Object DoInBackground (params Java.Lang.Object[] @params)
		{
			if (!_shouldStartDownload)
				return false;

			string syncDate = string.Empty;
			List<WeatherDay> list = new List<WeatherDay> ();

			using (AthensGuide.Data.Database db = SqlConnection.GetDatabase ())
				syncDate = db.GetLastWeatherSyncDate ();

			// An unparseable date becomes DateTime's default, which never equals today, so the
			// download goes ahead. When today's weather is already stored, the state stays None:
			// no success toast appears, but the callback still runs.
			if (HelperFunctions.DateTimeFromString (syncDate).GetValueOrDefault ().Date == DateTime.Today)
				return null;

			WeatherResponse weatherResponse = RestWebServices.GetWeatherReport (_languageCode);

			// The toast is posted to the UI thread because this method runs on a background
			// thread.
			if (!weatherResponse.cod.Equals ("200"))
			{
				_context.RunOnUiThread (() => Toast.MakeText (_context, _context.GetString (Resource.String.weather_downloaded_error), ToastLength.Short).Show ());
				DataManager.Instance.IsWeatherUpToDate = false;
				_responseState = AthensGuide.Helpers.Constants.ResponseState.Error;
				return false;
			}

			// Days get IDs 1, 2, 3 and so on in report order, so every run reuses the same IDs for
			// the same positions.
			int id = 1;

			foreach (WeatherDayReport wRep in weatherResponse.list)
			{
				WeatherDay newWeatherDay = new WeatherDay ()
                {
					WeatherDayId = id,
					Humidity = wRep.humidity,
					WindSpeed = wRep.speed,
					WindDegree = wRep.deg,
					Cloudiness = (float)wRep.clouds,
					TemperatureMax = wRep.temp.max,
					TemperatureMin = wRep.temp.min,
					WeatherId = wRep.weather.First().id,
					Description = wRep.weather.First().description,
				};

				list.Add (newWeatherDay);
				id++;
			}

			syncDate = HelperFunctions.DateTimeToString (DateTime.UtcNow);

			using (AthensGuide.Data.Database db = SqlConnection.GetDatabase ())
			{
				db.UpsertWeatherDays (list);
				db.UpsertLastWeatherSyncDate (syncDate);
			}

			// Reached only after both the days and the sync date have been stored.
			DataManager.Instance.IsWeatherUpToDate = true;
			_responseState = AthensGuide.Helpers.Constants.ResponseState.Succeed;

			return null;
		}

		protected override void OnPostExecute (Java.Lang.Object result)
		{
			if (!_shouldStartDownload)
				return;

			if (_responseState == AthensGuide.Helpers.Constants.ResponseState.Succeed)
				Toast.MakeText (_context, _context.GetString (Resource.String.weather_downloaded_successfully), ToastLength.Short).Show ();

			// The callback is skipped once the activity is finishing, but the shared flag below is
			// still released.
			if (_callback != null && !_context.IsFinishing)
				_callback ();

			DataManager.Instance.IsDownloadingContent = false;
		}
	}
}
