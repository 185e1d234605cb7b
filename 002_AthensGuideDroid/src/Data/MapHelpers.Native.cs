/*
 * Helpers for an OsmSharp MapView on Android: they set zoom and gesture limits, choose and load a
 * base layer, turn text or encoded polyline data into GeoCoordinates, and place icon markers.
 * LoadBaseLayer picks between online tile layers and an offline scene file in app storage, and
 * uses isOfflineMapAvailable to check the same file names it later opens. AddPointMarker sizes an
 * icon through setMarkerParameters and toDP, then passes the marker to AddMarkerOnUiThread, which
 * queues it on the main looper. Coordinates from LatLonToCoordinate or DecodePolylinePoints can be
 * checked with CoordInMap and passed to CenterMap.
 */
namespace AthensGuide.Droid.Data
{
    using System;
    using OsmSharp.UI.Map;
    using OsmSharp.UI.Map.Styles;
    using OsmSharp.UI.Renderer.Scene;
    using System.IO;
    using AthensGuide.Droid.Views;
    using Android.App;
    using AthensGuide.Helpers;
    using OsmSharp.Android.UI;
    using OsmSharp.Math.Geo;
    using Android.Graphics;
    using static AthensGuide.Helpers.Constants;

    public class MapHelpers
    {
        /// <summary>
        /// Initializes the given map view.
        /// </summary>
        /// <param name="mapView">Map view.</param>
        public static void InitializeMapView(MapView mapView)
        {
            // The starting zoom of 15 lies inside the 11 to 17 range set here. With tilt, zoom and
            // pan turned off below, the user cannot move the view, so only code such as CenterMap
            // changes what is shown.
            mapView.MapMaxZoomLevel = 17;
            mapView.MapMinZoomLevel = 11;
            mapView.MapTilt = 0;
            mapView.MapZoom = 15;
            mapView.MapAllowTilt = false;
            mapView.MapAllowZoom = false;
            mapView.MapAllowPan = false;
        }

        /// <summary>
        /// Dispose MapView
        /// </summary>
        /// <param name="mapView"></param>
        public static void DisposeMapView(MapView mapView)
        {
            // A null view is ignored, so callers can call this more than once or before the view
            // was created. Close runs before Dispose.
            if (mapView != null)
            {
                mapView.Close();
                mapView.Dispose();
            }
        }

        /// <summary>
        /// Latitude/Longitude conversion into OSM geo coordinate
        /// </summary>
        /// <returns>The to coordinate.</returns>
        /// <param name="lat">Lat.</param>
        /// <param name="lon">Lon.</param>
        public static GeoCoordinate LatLonToCoordinate(string lat, string lon)
        {
            double longitude;
            double latitude;

            // The longitude is parsed first, and the || stops at the first failure.
            // InvariantCulture makes "37.97" parse with a dot as the decimal sign whatever the
            // device locale is.
            if (!double.TryParse(lon, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out longitude) ||
                !double.TryParse(lat, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out latitude))
            {
                // Either string failing to parse gives (0, 0) rather than an exception. CoordInMap
                // rejects that point because it lies outside its rectangle, which lets callers
                // filter it out.
                return new GeoCoordinate(0, 0);
            }
            else
            {
                return new GeoCoordinate(latitude, longitude);
            }
        }

        /// <summary>
        /// Adding pin (Marker) to the map with icon depending on its type
        /// </summary>
        /// <param name="context"></param> 
        /// <param name="mapView"></param>  
        /// <param name="markerType">Marker type</param>
        /// <param name="location">Location of the marker</param>
        /// <returns></returns>
        public static OsmSharp.Android.UI.MapMarker AddPointMarker(Android.Content.Context context, MapView mapView, PointType markerType, GeoCoordinate location)
        {
            // Density is read from the application context, not from the context passed in. It is
            // the factor toDP uses to turn dp sizes into pixels.
            float scale = Application.Context.Resources.DisplayMetrics.Density;
            var marker = new MapMarker(context, location);
            // Several types share one icon: WaterPoint uses the attraction icon, SquareMeeting the
            // museum icon, and Theater and both archaeological types the historical icon. A type
            // with no case here keeps the marker's default view and is still added to the map.
            switch (markerType)
            {
                case PointType.Memorial:
                    setMarkerParameters(context, marker, Resource.Drawable.MemorialIcon, false, scale);
                    break;
                case PointType.Historical:
                    setMarkerParameters(context, marker, Resource.Drawable.HistoricalIcon, false, scale);
                    break;
                case PointType.Attraction:
                    setMarkerParameters(context, marker, Resource.Drawable.AttractionIcon, false, scale);
                    break;
                case PointType.Castle:
                    setMarkerParameters(context, marker, Resource.Drawable.CastlesIcon, false, scale);
                    break;
                case PointType.WaterPoint:
                    setMarkerParameters(context, marker, Resource.Drawable.AttractionIcon, false, scale);
                    break;
                case PointType.MonumentStatue:
                    setMarkerParameters(context, marker, Resource.Drawable.MonumentsIcon, false, scale);
                    break;
                case PointType.SquareMeeting:
                    setMarkerParameters(context, marker, Resource.Drawable.MuseumIcon, false, scale);
                    break;
                case PointType.MuseumGallery:
                    setMarkerParameters(context, marker, Resource.Drawable.MuseumIcon, false, scale);
                    break;
                case PointType.Theater:
                    setMarkerParameters(context, marker, Resource.Drawable.HistoricalIcon, false, scale);
                    break;
                case PointType.ArchaeologicalSite:
                    setMarkerParameters(context, marker, Resource.Drawable.HistoricalIcon, false, scale);
                    break;
                case PointType.AncientMonument:
                    setMarkerParameters(context, marker, Resource.Drawable.HistoricalIcon, false, scale);
                    break;
            }
            // The marker is returned straight away, but it only appears on the map once the main
            // looper runs the posted action.
            AddMarkerOnUiThread(mapView, marker);
            return marker;
        }

        /// <summary>
        /// Add map marker on UI thread (because markers cannot be added on a background thread)
        /// </summary>
        /// <param name="mapView"></param>
        /// <param name="marker"></param>
        public static void AddMarkerOnUiThread(MapView mapView, MapMarker marker)
        {
            // Posting to a Handler bound to the main looper lets callers on any thread add
            // markers. Post only queues the lambda and returns, so the marker is not on the map
            // yet when this method returns.
            using (var uiHandler = new Android.OS.Handler(Android.OS.Looper.MainLooper))
            {
                uiHandler.Post(() =>
                {
                    mapView.AddMarker(marker);
                });
            }
        }

        /// <summary>
        /// Checks if the given coordinate is in the map bounds
        /// </summary>
        /// <returns><c>true</c>, if in map was coorded, <c>false</c> otherwise.</returns>
        /// <param name="coord">Coord.</param>
        public static bool CoordInMap(GeoCoordinate coord)
        {
            // The point must lie inside a fixed latitude/longitude rectangle, and the edges count
            // as inside. For example (37.97, 23.72) passes, while (0, 0) fails.
            return (coord.Latitude <= 38.4235 && coord.Latitude >= 37.5751 && coord.Longitude <= 24.4940 && coord.Longitude >= 22.8516) ? true : false;
        }

        /// <summary>
        /// Center map on geo coordinate
        /// </summary>
        /// <param name="mapView"></param>
        /// <param name="center"></param>
        public static void CenterMap(MapView mapView, GeoCoordinate center)
        {
            mapView.MapCenter = center;
        }

        /// <summary>
        /// Decode polyline string from google direction/roads service into set of map coordinates
        /// </summary>
        /// <returns>Decoded points</returns>
        /// <param name="encodedPoints">Encoded (via Polyline algorithm) points</param>
        public static System.Collections.Generic.List<GeoCoordinate> DecodePolylinePoints(string encodedPoints)
        {
            // A null or empty string gives null, not an empty list, so callers must check for
            // null.
            if (encodedPoints == null || encodedPoints == "")
                return null;
            var poly = new System.Collections.Generic.List<GeoCoordinate>();
            char[] polylinechars = encodedPoints.ToCharArray();

            int index = 0;
            // Each pair in the stream is a delta from the previous point, so these running totals
            // hold the current position as integers in units of 1e-5 degrees.
            int currentLat = 0;
            int currentLng = 0;
            try
            {
                while (index < polylinechars.Length)
                {
                    // calculate next latitude
                    int sum = 0;
                    int shifter = 0;
                    int next5bits;
                    do
                    {
                        // Each character minus 63 gives six bits. The low five are data, added
                        // least significant chunk first, and bit 32 means another chunk follows.
                        // For example 'A' (65) gives 2, so the sum is 2 and the chunk ends.
                        next5bits = polylinechars[index++] - 63;
                        sum |= (next5bits & 31) << shifter;
                        shifter += 5;
                    } while (next5bits >= 32 && index < polylinechars.Length);

                    // If the latitude used up the last character, no longitude follows, and the
                    // loop stops without adding a point.
                    if (index >= polylinechars.Length)
                        break;
                    // Zigzag sign decoding: an even sum gives sum/2 and an odd sum gives the
                    // complement of sum/2. So a sum of 2 adds 1 and a sum of 1 adds -1.
                    currentLat += (sum & 1) == 1 ? ~(sum >> 1) : sum >> 1;

                    //calculate next longitude
                    sum = 0;
                    shifter = 0;
                    do
                    {
                        next5bits = polylinechars[index++] - 63;
                        sum |= (next5bits & 31) << shifter;
                        shifter += 5;
                    } while (next5bits >= 32 && index < polylinechars.Length);

                    // The longitude is dropped only if the string ended while a chunk still said
                    // more would follow. A longitude that ends exactly on the last character is
                    // kept.
                    if (index >= polylinechars.Length && next5bits >= 32)
                        break;
                    currentLng += (sum & 1) == 1 ? ~(sum >> 1) : sum >> 1;
                    // The totals are scaled by 1e-5. For example the input "AA" decodes to the
                    // single point (0.00001, 0.00001).
                    GeoCoordinate p = new GeoCoordinate(Convert.ToDouble(currentLat) / 100000d, Convert.ToDouble(currentLng) / 100000d);
                    poly.Add(p);
                }
            }
            catch (Exception)
            {
            }
            // Any exception inside the loop is swallowed, so the points decoded up to that point
            // are returned.
            return poly;
        }

        /// <summary>
        /// Sets the marker parameters (size/bitmap) with updated scaling
        /// </summary>
        /// <param name="context"></param>
        /// <param name="marker"></param>
        /// <param name="resID"></param>
        /// <param name="isSelectedPoint"></param>
        /// <param name="scale"></param>
        public static void setMarkerParameters(Android.Content.Context context, OsmSharp.Android.UI.MapMarker marker, int resID, bool isSelectedPoint, float scale)
        {
            // A selected marker gets 56x80 dp and any other gets 35x50 dp. At density 1.5 a normal
            // marker becomes 53x75 pixels.
            var width = isSelectedPoint ? toDP(56, scale) : toDP(35, scale);
            var height = isSelectedPoint ? toDP(80, scale) : toDP(50, scale);
            // The bitmap is loaded already scaled down to the target pixel size and is disposed
            // when the using block ends.
            using (var bitmap = Helpers.LoadScaledDownBitmapForDisplay(null, context.Resources, resID, width, height))
            {
                // Both branches do the same steps with the width and height picked above, so the
                // size depends only on isSelectedPoint.
                if (!isSelectedPoint)
                {
                    marker.View.SetImageBitmap(bitmap);
                    marker.View.LayoutParameters.Width = width;
                    marker.View.LayoutParameters.Height = height;
                }
                else
                {
                    marker.View.SetImageBitmap(bitmap);
                    marker.View.LayoutParameters.Width = width;
                    marker.View.LayoutParameters.Height = height;
                }
            }

        }

        /// <summary>
        /// Convert values to actual size
        /// </summary>
        /// <returns>The d.</returns>
        /// <param name="value">Value.</param>
        /// <param name="scale">Scale.</param>
        public static int toDP(float value, float scale)
        {
            // Adding 0.5 before the cast to int rounds to the nearest pixel for positive values.
            // For example 35 at scale 1.5 is 52.5, plus 0.5 is 53.0, which gives 53.
            return (int)(value * scale + 0.5f);
        }

        /// <summary>
        /// Checks if offline map is available.
        /// </summary>
        /// <returns><c>true</c>, if offline map available was ised, <c>false</c> otherwise.</returns>
        /// <param name="languagecode">Language code.</param>
        public static bool isOfflineMapAvailable(string languagecode, Android.Content.Context context)
        {
            // Only "el" maps to the Greek file, and any other code, including null, checks the
            // English file. LoadBaseLayer opens files by the same rule, so a true result here
            // means the file it opens exists.
            if (languagecode == "el")
            {
                using (var map = new Java.IO.File(context.FilesDir, "attiki_offline_gr.map"))
                {
                    if (map.Exists())
                    {
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                using (var map = new Java.IO.File(context.FilesDir, "attiki_offline_en.map"))
                {
                    if (map.Exists())
                    {
                        return true;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Loads the base map layer.
        /// </summary>
        /// <returns><c>true</c>, if base layer was loaded, <c>false</c> otherwise.</returns>
        /// <param name="context">Context.</param> 
        /// <param name="mapView">Map view.</param>
        public static bool LoadBaseLayer(Android.Content.Context context, MapView mapView)
        {
            // Both online layers come from the shared DataManager singleton, so the same layer
            // objects are reused each time this method runs.
            var greekTileLayer = DataManager.Instance.OnlineGreek;
            var englishTileLayer = DataManager.Instance.OnlineEnglish;
            bool flag;
            var areaLabels = context.GetString(Resource.String.areaLabels);
            // The English label overlay is read from a resource embedded in the assembly and used
            // only for the online English map.
            var assetStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("AthensGuide.Droid.Resources.raw.attiki_labels_en.map");
            var englishLabelsLayer = new OsmSharp.UI.Map.Layers.LayerScene(Scene2D.Deserialize(assetStream, true));
            var filePathEn = context.FilesDir + "/" + "attiki_offline_en.map";
            var filePathGr = context.FilesDir + "/" + "attiki_offline_gr.map";
            var map = new global::OsmSharp.UI.Map.Map();
            // The previous map is closed before being replaced, so repeated calls do not leave an
            // old map open.
            if (mapView.Map != null)
            {
                mapView.Map.Close();
            }
            mapView.Map = map;
            // Online use always succeeds with tile layers. For "el" the Greek tiles are used
            // alone, and for any other code the English tiles get the label scene on top.
            if (Helpers.IsOnline(Android.App.Application.Context))
            {
                if (areaLabels == "el")
                {
                    map.AddLayer(greekTileLayer);
                }
                else
                {
                    map.AddLayer(englishTileLayer);
                    map.AddLayer(englishLabelsLayer);
                }
                flag = true;
            }
            else
            {
                // When offline, the language-specific scene file from app storage is used only if
                // it exists.
                if (isOfflineMapAvailable(areaLabels, context))
                {
                    if (areaLabels == "el")
                    {
                        var fileStream = new FileInfo(filePathGr).OpenRead();
                        var greekMapLayer = new OsmSharp.UI.Map.Layers.LayerScene(Scene2D.Deserialize(fileStream, true));
                        map.AddLayer(greekMapLayer);
                    }
                    else
                    {
                        var fileStream = new FileInfo(filePathEn).OpenRead();
                        var englishMapLayer = new OsmSharp.UI.Map.Layers.LayerScene(Scene2D.Deserialize(fileStream, true));
                        map.AddLayer(englishMapLayer);
                    }
                    flag = true;
                }
                else
                {
                    // With no connection and no offline file, the method returns false, and the
                    // view is left with the new empty map set above.
                    flag = false;
                }
            }
            return flag;
        }
    }
}
