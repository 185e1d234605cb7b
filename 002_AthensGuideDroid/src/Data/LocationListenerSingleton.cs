/*
 * Keeps one process-wide listener that gathers Android location fixes, holds on to the best recent
 * one and passes it on to subscribers. SetLocationManager must be called first. It stores the
 * manager, cuts the GPS/network list down to the providers the device has, and records the best
 * providers. RequestUpdates then either registers for updates on each remaining provider or asks
 * the activity for location permission. Every incoming fix goes through KeepBestLocation, and
 * LocationChanged fires only when that fix replaced the stored one. RemoveUpdates unregisters only
 * after no handler is left on LocationChanged.
 */
using Android.App;
using Android.Locations;
using Android.OS;
using Android.Support.V4.App;
using Android.Content;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AthensGuide.Droid.Data
{
	public class LocationListenerSingleton : Java.Lang.Object, ILocationListener
	{
		/// <summary>
		/// Minimum time between updates in milliseconds (30 s), passed to RequestLocationUpdates
		/// together with MinDistance in metres.
		/// </summary>
		private const int MinDuration = 30000;
		private const float MinDistance = 10;

		public delegate void LocationChangedEventHandler(Location location);
		public delegate void LocationStatusChangedEventHandler();

		private bool _isRegistered;
		private bool _hasAskedPermission;

		public LocationManager LocManager { get; private set; }
		public Location CurrentLocation { get; private set; }
		private List<string> _providersSupported;

		private readonly Criteria Criteria = new Criteria { Accuracy = Accuracy.Fine };

		private static volatile LocationListenerSingleton _instance;
		private static readonly object _locker = new object();

		private LocationListenerSingleton()
		{
		}

		/// <summary>
		/// Double-checked locking. The outer check skips the lock once the instance exists. The
		/// inner check stops two threads that both saw null from each creating one. Volatile makes
		/// the new reference visible to other threads.
		/// </summary>
		public static LocationListenerSingleton Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (_locker)
					{
						if (_instance == null)
							_instance = new LocationListenerSingleton();
					}
				}
				return _instance;
			}
		}

		public void SetLocationManager(LocationManager locManager)
		{
			// Only the first non-null manager is accepted and later calls are ignored, so the
			// provider list and provider names are worked out once.
			if (locManager == null || LocManager != null)
				return;

			LocManager = locManager;

			_providersSupported = new List<string> { LocationManager.GpsProvider, LocationManager.NetworkProvider };
			if (LocManager.AllProviders.Contains(LocationManager.GpsProvider) == false)
				_providersSupported.Remove(LocationManager.GpsProvider);
			if (LocManager.AllProviders.Contains(LocationManager.NetworkProvider) == false)
				_providersSupported.Remove(LocationManager.NetworkProvider);

			// With false, GetBestProvider chooses among all providers matching the fine-accuracy
			// criteria. With true, it considers only providers that are enabled right now.
			BestProvider = locManager.GetBestProvider(Criteria, false);
			CurrentProvider = locManager.GetBestProvider(Criteria, true);
		}

		public event LocationChangedEventHandler LocationChanged;
		public event LocationStatusChangedEventHandler LocationStatusChanged;

		public void RequestUpdates(Activity context)
		{
			if (_isRegistered || LocManager == null)
				return;

			// Before API 23 permissions are granted at install, so the runtime grant is checked
			// only on newer versions.
			if ((int)Build.VERSION.SdkInt < 23 || context.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
			{
				_isRegistered = true;
				_providersSupported.ForEach(p => LocManager.RequestLocationUpdates(p, MinDuration, MinDistance, this));
			}
			else
			{
				// The permission prompt is shown at most once per process. A later RequestUpdates
				// call registers if the user granted it.
				if (!_hasAskedPermission)
				{
					string[] PermissionsLocation = { Android.Manifest.Permission.AccessFineLocation, Android.Manifest.Permission.AccessCoarseLocation };
					ActivityCompat.RequestPermissions(context, PermissionsLocation, Constants.RequestLocationId);
					_hasAskedPermission = true;
				}
			}
		}

		public void RemoveUpdates()
		{
			// Updates stay on while any handler is subscribed to LocationChanged, so subscribers
			// must detach before calling this.
			if (!_isRegistered || LocationChanged != null || LocManager == null)
				return;
			_isRegistered = false;
			LocManager.RemoveUpdates(this);
		}

		public void OnLocationChanged(Location location)
		{
			if (location == null)
				return;
			KeepBestLocation(location);
			// This is a reference comparison: the event fires only when KeepBestLocation actually
			// stored this fix.
			if (CurrentLocation == location && LocationChanged != null)
				LocationChanged(location);
		}

		public void OnProviderDisabled(string provider)
		{
			if (LocationStatusChanged != null)
				LocationStatusChanged();
		}

		public void OnProviderEnabled(string provider)
		{
			if (LocationStatusChanged != null)
				LocationStatusChanged();
		}

		public void OnStatusChanged(string provider, Availability status, Bundle extras)
		{
		}

		private void ProviderChanged()
		{
			var provider = LocManager.GetBestProvider(Criteria, true);
			if (CurrentProvider != provider)
			{
				CurrentProvider = provider;
				LocManager.RequestLocationUpdates(CurrentProvider, MinDuration, MinDistance, this);
			}
		}

		private void GetLastKnownLocation()
		{
			foreach (var provider in _providersSupported)
			{
				var location = LocManager.GetLastKnownLocation(provider);
				if (location != null)
					KeepBestLocation(location);
			}
		}

		public bool IsLocationEnabled
		{
			get
			{
				if (!_providersSupported.Any())
					return false;

				return _providersSupported.Any(p => LocManager.IsProviderEnabled(p));
			}
		}

		public string BestProvider { get; set; }
		public string CurrentProvider { get; set; }

		/// <summary>
		/// Replaces the stored fix when none is stored, when the new one is more than 60 s (60000
		/// ms) newer, or when its accuracy radius is more than 100 m smaller. For example, stored
		/// 150 and new 40 gives 110 &gt; 100, so the new fix is kept.
		/// </summary>
		private void KeepBestLocation(Location newLoc)
		{
			if (newLoc == null)
				return;
			if (CurrentLocation == null)
			{
				CurrentLocation = newLoc;
				return;
			}
			if (newLoc.Time - CurrentLocation.Time > 60 * 1000)
			{
				CurrentLocation = newLoc;
				return;
			}
			if (CurrentLocation.Accuracy - newLoc.Accuracy > 100)
				CurrentLocation = newLoc;
		}
	}
}
