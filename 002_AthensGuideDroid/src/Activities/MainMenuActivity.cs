/*
 * Builds the app's main menu screen: a weather widget, a grid of navigation buttons and login or
 * logout controls. OnCreate loads stored weather days on a background task, then fills or hides
 * the widget on the UI thread. A button can refresh the weather and repeat that load with a
 * fade-in. OnResume shows at most one pending dialog and, until a location is known, listens for
 * one fix. The listener is detached after the first fix or on stop. Login changes from the base
 * class swap which account controls are visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.AsyncTasks;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Dialogs;
using Android.Locations;
using System.Threading.Tasks;
using System.Globalization;

namespace AthensGuide.Droid.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainMenuActivity : NavDrawerActivityBase
	{
		/// <summary>
		/// Weather days read from the database. UpdateWeatherWidget treats index 0 as today and
		/// indexes 1 to 3 as the following days. The whole list is replaced on each load.
		/// </summary>
		private List<WeatherDay> _weatherdays;
		/// <summary>
		/// Parsed from the culture_short resource string and used to format the abbreviated day
		/// names in the widget.
		/// </summary>
		private CultureInfo _culture;
		/// <summary>
		/// The same culture_short resource string, passed to UpdateWeatherTask when the user asks
		/// for fresh weather.
		/// </summary>
		private string _languageCode;
		/// <summary>
		/// Screen density, used to convert icon sizes from dp to pixels.
		/// </summary>
		private float _scale;

		/// <summary>
		/// Assigned at the end of ButtonBindings. The widget-update continuation started in
		/// OnCreate relies on these three fields already being set when it runs.
		/// </summary>
		private LinearLayout _widget;
		private TextView _currentDate;
		private RelativeLayout _updateWeatherContainer;

		protected override void OnCreate(Bundle bundle)
		{
		    base.OnCreate(bundle);

		    // Loads the shared click animation into the DataManager singleton so other screens can
		    // reuse it.
		    DataManager.Instance.ClickAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.click_animation);

		    RequestWindowFeature(WindowFeatures.NoTitle);

            SetMainContentView(Resource.Layout.LayoutActivityMainMenu);

		    // Two CultureInfo instances and a language code all come from the same resource
		    // string. The date text and the weekday names therefore follow the app's language
		    // rather than the device locale.
		    _culture = new CultureInfo(GetString(Resource.String.culture_short));
            _scale = Application.Context.Resources.DisplayMetrics.Density;

            _languageCode = GetString(Resource.String.culture_short);

            using (var currentDate = FindViewById<TextView>(Resource.Id.text_view_current_date))
            {
                // set current date
                var ci = new CultureInfo(GetString(Resource.String.culture_short));
                // Formats a full date such as "05 March 2024" in the app culture. The view starts
                // hidden and is shown again only when UpdateWeatherWidget finds the weather data
                // incomplete.
                currentDate.Text = DateTime.Now.ToLocalTime().ToString("dd MMMM yyyy", ci);
            }
            FindViewById<TextView>(Resource.Id.text_view_current_date).Visibility = ViewStates.Gone;
            FindViewById<LinearLayout>(Resource.Id.linear_layout_weather_widget).Visibility = ViewStates.Visible;

            // get weather info from database in background
            Task.Factory.StartNew(() =>
            {
                // The database read runs off the UI thread. The continuation is scheduled on the
                // UI synchronization context because UpdateWeatherWidget touches views.
                GetWeatherInfo();
            }).ContinueWith((task) =>
            {
                // The continuation is posted to the UI thread, so it runs after OnCreate returns.
                // By then ButtonBindings has assigned _widget, _currentDate and
                // _updateWeatherContainer.
                UpdateWeatherWidget();
            }, TaskScheduler.FromCurrentSynchronizationContext());

		    BottomMenuBindings();
		    ButtonBindings();
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Runs on every resume, so a dialog whose flag is still unset can appear after
			// returning from another screen.
			ShowNeededDialogs();

            // Location updates are requested only while no location is known yet. Once the
            // singleton holds one, resuming does not start GPS again.
            if (LocationListenerSingleton.Instance.CurrentLocation == null)
            {
                // Removing the handler before adding it keeps at most one LocationFound
                // subscription, even if OnResume runs several times before a fix or a stop.
                LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
                LocationListenerSingleton.Instance.LocationChanged += LocationFound;
                LocationListenerSingleton.Instance.RequestUpdates(this);
            }
		}

		protected override void OnStop()
		{
			base.OnStop();
			// Detaches and stops updates whenever the screen is no longer visible. OnResume
			// re-arms them if a location is still missing.
			LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
			LocationListenerSingleton.Instance.RemoveUpdates();
		}

		/// <summary>
		/// Called by the base activity when the login state changes; updates only this screen's
		/// account-related views.
		/// </summary>
		protected override void LoginStatusChanged(bool logedIn)
		{
			base.LoginStatusChanged(logedIn);
			if (logedIn)
			{
				UiLogin();
			}
			else
			{
				UiLogout();
			}
		}

        private void GetWeatherInfo()
        {
            using (var database = SqlConnection.GetDatabase())
            {
                // ToList materialises the query before the database connection is disposed at the
                // end of the using block.
                _weatherdays = database.GetWeatherDays().ToList();
            }
        }

		/// <summary>
		/// Shows the forecast only when the list holds exactly Constants.NumberOfWeatherDays
		/// entries. Otherwise it shows the date and the update-weather button instead. When
		/// transition is true, only the widget's alpha is animated from its current value, and the
		/// other two views are already Gone.
		/// </summary>
		private void UpdateWeatherWidget(bool transition = false)
		{
			if (_weatherdays.Count == Constants.NumberOfWeatherDays)
			{
			    _widget.Visibility = ViewStates.Visible;
                _currentDate.Visibility = ViewStates.Gone;
                _updateWeatherContainer.Visibility = ViewStates.Gone;

			    if (transition)
			    {
			        _widget.Animate().Alpha(1f).SetDuration(300);
			    }
			    else
			    {
			        _widget.Alpha = 1f;
			        _currentDate.Alpha = 0f;
                    _updateWeatherContainer.Alpha = 0f;
			    }

				// Icon width and height are both 50 dp. The first call converts with the
				// application's density read directly and the second with the cached _scale, which
				// is the same value.
				FindViewById<ImageView>(Resource.Id.image_view_weather_icon).SetImageBitmap(Helpers.LoadScaledDownBitmapForDisplay(null, this.Resources, GetWeatherIcon(_weatherdays[0].WeatherId), MapHelpers.toDP(50, Application.Context.Resources.DisplayMetrics.Density), MapHelpers.toDP(50, _scale)));
				FindViewById<TextView>(Resource.Id.text_view_humidity).Text = string.Format(GetString(Resource.String.humidity), _weatherdays[0].Humidity);
				// Temperatures are cast to int, which truncates toward zero: 23.8 becomes 23 and
				// -1.6 becomes -1.
				FindViewById<TextView>(Resource.Id.text_view_temperature).Text = string.Format(GetString(Resource.String.temperature), (int) _weatherdays[0].TemperatureMin, (int) _weatherdays[0].TemperatureMax);
				FindViewById<TextView>(Resource.Id.text_view_wind).Text = string.Format(GetString(Resource.String.wind), GetWindDirection(_weatherdays[0].WindDegree), _weatherdays[0].WindSpeed);

                // weather widget days
			    SetWeatherDay(FindViewById<TextView>(Resource.Id.text_view_widget_temp_1), FindViewById<ImageView>(Resource.Id.image_view_widget_image_1), FindViewById<TextView>(Resource.Id.text_view_widget_current_date_1), 1);
                SetWeatherDay(FindViewById<TextView>(Resource.Id.text_view_widget_temp_2), FindViewById<ImageView>(Resource.Id.image_view_widget_image_2), FindViewById<TextView>(Resource.Id.text_view_widget_current_date_2), 2);
                SetWeatherDay(FindViewById<TextView>(Resource.Id.text_view_widget_temp_3), FindViewById<ImageView>(Resource.Id.image_view_widget_image_3), FindViewById<TextView>(Resource.Id.text_view_widget_current_date_3), 3);
			}
			else
			{
			    // Marks the stored weather as stale in the shared DataManager.
			    DataManager.Instance.IsWeatherUpToDate = false;
			    _widget.Visibility = ViewStates.Gone;
                _currentDate.Visibility = ViewStates.Visible;
                _updateWeatherContainer.Visibility = ViewStates.Visible;

			    _widget.Alpha = 0f;
                _currentDate.Alpha = 1f;
                _updateWeatherContainer.Alpha = 1f;
			}
		}

		/// <summary>
		/// Fills one forecast cell for the day dayNo after today. The day label is today's date
		/// plus dayNo, formatted as an abbreviated weekday in _culture. For example, dayNo 2 on a
		/// Monday gives the name for Wednesday. This assumes the list entry at dayNo belongs to
		/// that date.
		/// </summary>
		private void SetWeatherDay(TextView temp, ImageView icon, TextView day, int dayNo)
		{
            temp.Text = string.Format(GetString(Resource.String.temperature), (int) _weatherdays[dayNo].TemperatureMin, (int) _weatherdays[dayNo].TemperatureMax);
		    icon.SetImageBitmap(Helpers.LoadScaledDownBitmapForDisplay(null, this.Resources, GetWeatherIcon(_weatherdays[dayNo].WeatherId), MapHelpers.toDP(25, Application.Context.Resources.DisplayMetrics.Density), MapHelpers.toDP(25, _scale)));
            day.Text = DateTime.Today.AddDays(dayNo).ToString("ddd", _culture);
		}

        /// <summary>
        /// Maps a bearing to one of eight compass names, each covering 45 degrees centred on its
        /// point. For example, 100 gives 100/45 + 0.5 = 2.72, which floors to 2 and returns east.
        /// 350 gives 8.28, which floors to 8, and 8 % 8 = 0 returns north.
        /// </summary>
        private string GetWindDirection(float degree)
        {
            var index = (int)Math.Floor((degree / 45) + 0.5);
            var directions = new[]
            {
                GetString(Resource.String.wind_north),
                GetString(Resource.String.wind_northeast),
                GetString(Resource.String.wind_east),
                GetString(Resource.String.wind_southeast),
                GetString(Resource.String.wind_south),
                GetString(Resource.String.wind_southwest),
                GetString(Resource.String.wind_west),
                GetString(Resource.String.wind_northwest)
            };
            // The modulo folds index 8, reached for bearings from 337.5 to just under 360, back to
            // north.
            return directions[index % 8];
        }

		// http://openweathermap.org/weather-conditions
        private int GetWeatherIcon(int weatherid)
        {
            // thunderstorm
            if (weatherid >= 200 && weatherid < 300)
            {
                return Resource.Drawable.weather_thunder;
            }
            // light rain
            else if ((weatherid >= 300 && weatherid < 400) || weatherid == 906)
            {
                return Resource.Drawable.weather_rain;
            }
            // heavy rain
            else if (weatherid >= 500 && weatherid <= 504)
            {
                return Resource.Drawable.weather_rain_heavy;
            }
            // freezing rain
            else if (weatherid == 511)
            {
                return Resource.Drawable.weather_rain_snow;
            }
            // shower
            else if (weatherid >= 520 && weatherid <= 531)
            {
                return Resource.Drawable.weather_rain_shower;
            }
            // snow
            else if (weatherid >= 600 && weatherid < 700)
            {
                return Resource.Drawable.weather_rain_snow;
            }
            // fog, mist
            else if (weatherid >= 700 && weatherid < 800)
            {
                return Resource.Drawable.weather_fog;
            }
            // clear
            else if (weatherid == 800)
            {
                return Resource.Drawable.weather_sun;
            }
            // clouds
            else if (weatherid == 801)
            {
                return Resource.Drawable.weather_cloud_small;
            }
            // clouds
            else if (weatherid >= 802 && weatherid <= 804)
            {
                return Resource.Drawable.weather_cloud_big;
            }
            // storm
            else if (weatherid == 900 || weatherid == 902 || weatherid == 962)
            {
                return Resource.Drawable.weather_storm;
            }
            // tropical storm
            else if (weatherid == 901 || weatherid == 960 || weatherid == 961)
            {
                return Resource.Drawable.weather_thunder;
            }
            // hurrican, very windy
            else if (weatherid == 905 || (weatherid >= 951 && weatherid <= 959))
            {
                return Resource.Drawable.weather_windy;
            }
            // hot, cold
            else
            {
                return Resource.Drawable.weather_fog;
            }
        }

        /// <summary>
        /// Wires each menu tile to bring its activity to the front, and wires the weather-refresh,
        /// login and logout buttons. It also caches the three views that UpdateWeatherWidget
        /// switches between.
        /// </summary>
        private void ButtonBindings()
        {
            using (var buttonHotels = FindViewById(Resource.Id.button_container_hotels))
            {
                buttonHotels.Click += (sender, args) =>
                {
                    Helpers.ReorderActivityToFront(this, typeof(HotelsActivity));
                };
            }
            using (var buttonSeeDo = FindViewById(Resource.Id.button_see_do))
            {
                buttonSeeDo.Click += (sender, args) =>
                {
                    Helpers.ReorderActivityToFront(this, typeof(SeeDoActivity));
                };
            }
            using (var buttonEntertainment = FindViewById(Resource.Id.button_entertainment))
            {
                buttonEntertainment.Click += (sender, args) =>
                {
                    Helpers.ReorderActivityToFront(this, typeof(EntertainmentActivity));
                };
            }
            using (var buttonFoodFun = FindViewById(Resource.Id.button_food))
            {
                buttonFoodFun.Click += (sender, args) =>
                {
                    Helpers.ReorderActivityToFront(this, typeof(FoodFunActivity));
                };
            }
            using (var buttonShopping = FindViewById(Resource.Id.button_shopping))
            {
                buttonShopping.Click += (sender, args) =>
                {
                    Helpers.ReorderActivityToFront(this, typeof(ShoppingActivity));
                };
            }
            using (var buttonUsefulInfo = FindViewById(Resource.Id.button_useful_info))
            {
                buttonUsefulInfo.Click += (sender, args) =>
                {
                    Helpers.ReorderActivityToFront(this, typeof(UsefulInfoActivity));
                };
            }
            using (var buttonTrips = FindViewById(Resource.Id.button_trips))
            {
                buttonTrips.Click += (sender, args) =>
                {
                    Helpers.ReorderActivityToFront(this, typeof(TripsActivity));
                };
            }
            using (var buttonRoutes = FindViewById(Resource.Id.button_container_routes))
            {
                buttonRoutes.Click += (sender, args) =>
                {
                    Helpers.ReorderActivityToFront(this, typeof(RoutesActivity));
                };
            }
            using (var buttonCoupons = FindViewById(Resource.Id.button_container_coupons))
            {
                buttonCoupons.Click += (sender, args) =>
                {
                    Helpers.ReorderActivityToFront(this, typeof(CouponsActivity));
                };
            }
            using (var buttonUpdateWeather = FindViewById(Resource.Id.button_update_weather))
            {
                buttonUpdateWeather.Click += (sender, args) =>
                {
                    // UpdateWeatherTask receives the language code and a completion callback. The
                    // callback reloads the days from the database on a background task, then hops
                    // to the UI thread to redraw the widget with a fade-in.
                    var updateWeatherTask = new UpdateWeatherTask(_languageCode, this, () =>
                    {
                        Task.Factory.StartNew(() =>
                        {
                            GetWeatherInfo();

                            RunOnUiThread(() => UpdateWeatherWidget(true));
                        });
                    });
                    // Runs on the thread-pool executor rather than the default serial executor, so
                    // it does not wait behind other AsyncTasks.
                    updateWeatherTask.ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);
                };
            }
			using (var buttonLoginReg = FindViewById(Resource.Id.button_login_reg))
			{
				buttonLoginReg.Click += (sender, args) =>
				{
					Helpers.ReorderActivityToFront(this, typeof(LoginActivity));
				};
			}
			using (var buttonLogout = FindViewById(Resource.Id.button_logout))
			{
				buttonLogout.Click += (sender, args) =>
				{
					// LogUserOut is inherited. The resulting state change is expected to come back
					// through LoginStatusChanged.
					LogUserOut();
				};
			}

            _widget = FindViewById<LinearLayout>(Resource.Id.linear_layout_weather_widget);
            _currentDate = FindViewById<TextView>(Resource.Id.text_view_current_date);
            _updateWeatherContainer = FindViewById<RelativeLayout>(Resource.Id.relative_layout_container_update_weather);
        }

		private void UiLogout()
		{
			using (var buttonLoginReg = FindViewById(Resource.Id.button_login_reg))
			{
				buttonLoginReg.Visibility = ViewStates.Visible;
			}
			using (var buttonLogout = FindViewById(Resource.Id.button_logout))
			{
				buttonLogout.Visibility = ViewStates.Gone;
			}
			using (var buttonTrips = FindViewById(Resource.Id.relative_layout_container_trips))
			{
				// The trips container is made Invisible rather than Gone, so it keeps its space in
				// the layout while hidden.
				buttonTrips.Visibility = ViewStates.Invisible;
			}
		}

		private void UiLogin()
		{
			using (var buttonLoginReg = FindViewById(Resource.Id.button_login_reg))
			{
				buttonLoginReg.Visibility = ViewStates.Gone;
			}
			using (var buttonLogout = FindViewById(Resource.Id.button_logout))
			{
				buttonLogout.Visibility = ViewStates.Visible;
			}
			using (var buttonTrips = FindViewById(Resource.Id.relative_layout_container_trips))
			{
				buttonTrips.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Shows at most one dialog per call, in priority order: GPS disabled, then updated app
		/// content, then updated user content. Each dialog's DataManager flag is set before it
		/// starts, so each is shown once while the flag stays set. The app-content dialog is
		/// offered only to users who are not logged in.
		/// </summary>
		private void ShowNeededDialogs()
		{
			if (!DataManager.Instance.IsGpsDialogShown && !LocationListenerSingleton.Instance.IsLocationEnabled)
			{
				DataManager.Instance.IsGpsDialogShown = true;
				StartActivity(typeof(DialogGps));
			}
			else if (!DataManager.Instance.IsAppContentDialogShown && !DataManager.Instance.IsUserLoggedIn && DataManager.Instance.IsAppContentChecked && DataManager.Instance.IsNeedAppContentUpdate)
			{
				DataManager.Instance.IsAppContentDialogShown = true;
				StartActivity(typeof(DialogUpdatedContent));
			}
			else if (!DataManager.Instance.IsUserContentDialogShown && DataManager.Instance.IsAppContentChecked && DataManager.Instance.IsNeedUserContentUpdate)
			{
				DataManager.Instance.IsUserContentDialogShown = true;
				// Reuses the updated-content dialog screen, adding an extra that marks it as the
				// user-content variant.
				var myIntent = new Intent(this, typeof(DialogUpdatedContent));
				myIntent.PutExtra(Constants.ExtrasKeyUserContentDialog, true);
				StartActivity(myIntent);
			}
		}

        /// <summary>
        /// Unsubscribes after the first fix, so a single location is captured and GPS updates stop.
        /// </summary>
        private void LocationFound(Location loc)
        {
            LocationListenerSingleton.Instance.LocationChanged -= LocationFound;
            LocationListenerSingleton.Instance.RemoveUpdates();
        }
	}
}
