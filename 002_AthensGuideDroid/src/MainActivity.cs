/*
 * Runs the launch splash screen. It sets up the native map layer, the bundled database and the
 * location manager, then does startup data work on a background task. When that work ends, a
 * continuation on the UI context shows and animates the logo. The end of that animation fades in
 * the text and background and schedules navigation to the language dialog, the walkthrough or the
 * main menu. Weather is refreshed at most once per calendar day and saved with its sync time.
 */
namespace AthensGuide.Droid
{
	using Activities;
	using Android.App;
	using Android.Content;
	using Android.Content.PM;
	using Android.Graphics.Drawables;
	using Android.OS;
	using Android.Views.Animations;
	using Android.Widget;
	using AsyncTasks;
    using Business.Models;
    using Data;
    using Dialogs;
    using AthensGuide.Helpers;
    using OsmSharp.Android.UI;
	using Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Activity = Android.App.Activity;

    [Activity(Icon = "@drawable/ic_launcher", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainActivity : Activity
	{
		private TransitionDrawable transition;
		private Animation logoMoveAnimation;
		private ImageView logo;
		private ImageView logo_text;
		private RelativeLayout backgroundView;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Main);

			Native.Initialize();

			// The database file must exist before any GetDatabase call, including those on the
			// background task below.
			SqlConnection.InitializeDatabaseFile(Resources.OpenRawResource(Resource.Raw.AthensGuide_DB), this);
			LocationListenerSingleton.Instance.SetLocationManager(GetSystemService(Context.LocationService) as Android.Locations.LocationManager);

			// Bindings are made before the task starts so its continuation can use logo and
			// logoMoveAnimation.
			this.UiBindings();

			Task.Factory.StartNew(() =>
			{
				DataManager.Instance.SetLayers();

				using (var db = SqlConnection.GetDatabase())
				{
					// A stored user key restores the earlier login. Without it the user stays
					// logged out, which later routes StartNextActivity to the walkthrough.
					var userKeySetting = db.GetApplicationSetting("AppUserLoggedInUserKey");
					if (userKeySetting != null)
					{
						DataManager.Instance.LogIn(userKeySetting.Description);
					}
				}

				if (Helpers.IsOnline(this))
				{
					new UpdateRatingsTask().ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);
					new UpdateHotelCouponsTask().ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);
				}

				this.UpdateWeather();

			}).ContinueWith(task =>
			{
				// This continuation runs even if the background work threw, on the context
				// captured in OnCreate. The logo stays hidden for 500 ms, then animates.
				using (Handler handler = new Handler(Looper.MainLooper))
				{
					handler.PostDelayed(() =>
					{
						logo.Visibility = Android.Views.ViewStates.Visible;
						logo.StartAnimation(logoMoveAnimation);
					}, 500);
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		private void UiBindings()
		{
			backgroundView = FindViewById<RelativeLayout>(Resource.Id.MainView);
			transition = (TransitionDrawable)backgroundView.Background;
			
			logoMoveAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.MainLogoAnimation);
			
			logo = FindViewById<ImageView>(Resource.Id.logo);
			logo_text = FindViewById<ImageView>(Resource.Id.logo_text);

			// The animation end drives the rest of the splash. The background transition and the
			// text fade each take 700 ms, and navigation waits 1500 ms.
			logoMoveAnimation.AnimationEnd += (sender, e) =>
			{
				transition.StartTransition(700);

				logo_text.Animate().Alpha(1).SetDuration(700);

				this.StartNextActivity(1500);
			};
		}

		private void StartNextActivity(int delay)
		{
			using (Handler handler = new Handler(Looper.MainLooper))
			{
				handler.PostDelayed(() =>
				{
					bool isLanguageSelected;

					using (var db = SqlConnection.GetDatabase())
					{
						isLanguageSelected = db.GetLanguageSelected() != null;
					}

					// With no language chosen, the dialog opens and this activity is not finished,
					// so it stays on the back stack.
					if (!isLanguageSelected)
					{
						StartActivity(typeof(DialogSelectLanguage));
						return;
					}
					else
					{
						AthensGuide.Droid.Helpers.SetLocale(this);

						if (Helpers.IsOnline(this))
						{
							DataManager.Instance.CheckForUpdatedContent();
						}

						if (DataManager.Instance.LoggedInUser == null)
						{
							StartActivity(typeof(WalkthroughActivity));
						}
						else
						{
							StartActivity(typeof(MainMenuActivity));
						}
					}

					this.Finish();
					this.OverridePendingTransition(0, Resource.Animation.PushLeftOut);
				}, delay);
			}
		}

        private bool UpdateWeather()
        {
            string lastSyncDate = string.Empty;
            List<WeatherDay> weatherDays = new List<WeatherDay>();

			using (var db = SqlConnection.GetDatabase())
			{
				lastSyncDate = db.GetLastWeatherSyncDate();
			}

			DateTime? dateTime = HelperFunctions.DateTimeFromString(lastSyncDate);
			// An empty or unparsable date gives null. Its default, DateTime.MinValue, never equals
			// today, so the refresh goes ahead.
			if (dateTime.GetValueOrDefault().Date == DateTime.Today)
			{
				return false;
			}

			using (var db = SqlConnection.GetDatabase())
			{
				// Rows are cleared before the online check, so when offline the table stays empty
				// and IsWeatherUpToDate stays false.
				db.DeleteAllWeatherDays();
			}

			DataManager.Instance.IsWeatherUpToDate = false;
			if (!Helpers.IsOnline(this))
			{
				return false;
			}

			WeatherResponse response = RestWebServices.GetWeatherReport(this.GetString(Resource.String.WebServiceOpenWeatherMapApiKey));
            if (!response.cod.Equals("200"))
            {
                DataManager.Instance.IsWeatherUpToDate = false;
                return false;
            }

            // Ids follow response order from 1; a three-day list gives 1, 2 and 3. Only the first
            // weather entry of each day is kept.
            int id = 1;
            foreach (WeatherDayReport weatherDayReport in response.list)
            {
                WeatherDay weatherDay = new WeatherDay();

                weatherDay.WeatherDayId = id;
                weatherDay.Humidity = weatherDayReport.humidity;
                weatherDay.WindSpeed = weatherDayReport.speed;
                weatherDay.WindDegree = weatherDayReport.deg;
                weatherDay.Cloudiness = weatherDayReport.clouds;
                weatherDay.TemperatureMax = weatherDayReport.temp.max;
                weatherDay.TemperatureMin = weatherDayReport.temp.min;
                weatherDay.WeatherId = weatherDayReport.weather.First().id;
                weatherDay.Description = weatherDayReport.weather.First().description;

                weatherDays.Add(weatherDay);
                id++;
            }

			lastSyncDate = HelperFunctions.DateTimeToString(DateTime.UtcNow);

			using (var db = SqlConnection.GetDatabase())
			{
				db.UpsertWeatherDays(weatherDays);
				db.UpsertLastWeatherSyncDate(lastSyncDate);
			}

			DataManager.Instance.IsWeatherUpToDate = true;
			return true;
        }
    }
}
