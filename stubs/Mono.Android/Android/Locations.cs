// Stand-in for Mono.Android's Android.Locations: the location manager over one device-wide state (the
// current fix and which providers are on), which the device's `location LAT LON` command sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.OS;

namespace Android.Locations
{
    public partial class Criteria
    {
        public Accuracy Accuracy { get; set; }
    }

    public partial interface ILocationListener
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider);

        void OnProviderEnabled(string provider);

        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public partial class Location
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        // Radius in metres.
        public float Accuracy { get; set; }

        // UTC time of the fix in milliseconds since 1970.
        public long Time { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Location[{0} {1},{2} acc={3}]", Provider, Latitude, Longitude, Accuracy);
        }
    }

    public partial class LocationManager
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        private const float DefaultAccuracy = 10f;

        // Device state shared by every LocationManager the app gets from GetSystemService.
        private static readonly object _lock = new object();
        private static readonly Dictionary<string, bool> _enabled = new Dictionary<string, bool>
        {
            { GpsProvider, true },
            { NetworkProvider, true },
        };
        private static readonly List<KeyValuePair<string, ILocationListener>> _requests = new List<KeyValuePair<string, ILocationListener>>();
        private static Location _deviceLocation;

        public IList<string> AllProviders
        {
            get { return new List<string> { GpsProvider, NetworkProvider }; }
        }

        // Gps for a fine criteria, else network; with enabledOnly, the first of them that is on, or null.
        public string GetBestProvider(Criteria criteria, bool enabledOnly)
        {
            var order = criteria != null && criteria.Accuracy == Accuracy.Fine
                ? new[] { GpsProvider, NetworkProvider }
                : new[] { NetworkProvider, GpsProvider };
            if (!enabledOnly)
                return order[0];
            return order.FirstOrDefault(IsProviderEnabled);
        }

        public bool IsProviderEnabled(string provider)
        {
            lock (_lock)
            {
                bool enabled;
                return provider != null && _enabled.TryGetValue(provider, out enabled) && enabled;
            }
        }

        // The device's last fix as this provider reports it; null before any fix or while the provider is off.
        public Location GetLastKnownLocation(string provider)
        {
            lock (_lock)
            {
                if (_deviceLocation == null || !IsProviderEnabled(provider))
                    return null;
                return CopyFor(_deviceLocation, provider);
            }
        }

        // minTime and minDistance are kept by Android to throttle updates; here every device fix is delivered.
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            if (listener == null)
                throw new ArgumentNullException("listener");
            lock (_lock)
            {
                if (!_requests.Any(r => r.Key == provider && r.Value == listener))
                    _requests.Add(new KeyValuePair<string, ILocationListener>(provider, listener));
            }
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (_lock)
            {
                _requests.RemoveAll(r => r.Value == listener);
            }
        }

        public static void SetDeviceLocation(double latitude, double longitude)
        {
            SetDeviceLocation(latitude, longitude, DefaultAccuracy, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        }

        // Sets the device's fix and calls OnLocationChanged once on each registered listener, through
        // the first enabled provider it registered for. Runs the listeners on the caller's thread, so the
        // device calls it from the main looper.
        public static void SetDeviceLocation(double latitude, double longitude, float accuracy, long time)
        {
            var deliveries = new List<KeyValuePair<ILocationListener, Location>>();
            lock (_lock)
            {
                _deviceLocation = new Location(GpsProvider)
                {
                    Latitude = latitude,
                    Longitude = longitude,
                    Accuracy = accuracy,
                    Time = time,
                };
                foreach (var listener in _requests.Select(r => r.Value).Distinct().ToList())
                {
                    var provider = _requests
                        .Where(r => r.Value == listener && _enabled[r.Key])
                        .Select(r => r.Key)
                        .OrderBy(p => p == GpsProvider ? 0 : 1)
                        .FirstOrDefault();
                    if (provider != null)
                        deliveries.Add(new KeyValuePair<ILocationListener, Location>(listener, CopyFor(_deviceLocation, provider)));
                }
            }
            foreach (var delivery in deliveries)
                delivery.Key.OnLocationChanged(delivery.Value);
        }

        // Turns a provider on or off and tells the listeners registered for it.
        public static void SetProviderEnabled(string provider, bool enabled)
        {
            List<ILocationListener> listeners;
            lock (_lock)
            {
                bool was;
                if (!_enabled.TryGetValue(provider, out was))
                    throw new ArgumentException("Unknown provider " + provider, "provider");
                if (was == enabled)
                    return;
                _enabled[provider] = enabled;
                listeners = _requests.Where(r => r.Key == provider).Select(r => r.Value).Distinct().ToList();
            }
            foreach (var listener in listeners)
            {
                if (enabled)
                    listener.OnProviderEnabled(provider);
                else
                    listener.OnProviderDisabled(provider);
            }
        }

        private static Location CopyFor(Location location, string provider)
        {
            return new Location(provider)
            {
                Latitude = location.Latitude,
                Longitude = location.Longitude,
                Accuracy = location.Accuracy,
                Time = location.Time,
            };
        }
    }
}
