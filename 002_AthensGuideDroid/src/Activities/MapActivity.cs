/*
 * Shows an Android map screen of points of interest, a single route, or points near the user,
 * drawn over an online or downloaded offline base map. Startup reads the intent to decide which
 * point kinds, categories and selected item to show, then builds the map view and its base layer.
 * On resume the points are loaded from the database on a background task and turned into markers
 * on the UI thread. Markers are grouped into grid clusters whose cell size follows the zoom level,
 * and touches on clusters or markers expand clusters or toggle info popups. Much state is shared
 * across these steps in fields: the loaded item lists that marker positions index into, the
 * in-view and out-of-view marker lists, and timestamps that debounce touches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Json;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Dialogs;
using AthensGuide.Helpers;
using OsmSharp.Android.UI;
using OsmSharp.Android.UI.Controls;
using OsmSharp.IO.Json;
using OsmSharp.Math.Geo;
using OsmSharp.Math.Primitives;
using OsmSharp.UI;
using OsmSharp.UI.Animations;
using OsmSharp.UI.Map;
using OsmSharp.UI.Map.Layers;
using OsmSharp.UI.Renderer;
using OsmSharp.UI.Renderer.Scene;
using OsmSharp.Units.Angle;
using Activity = AthensGuide.Business.Models.Activity;
using File = System.IO.File;
using Math = System.Math;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MapActivity : ActionBarActivityBase
    {
        private const string LogTag = "MapActivity";
        private MapView _mapView;
        private OsmSharp.UI.Map.Map _map;
        /// <summary>
        /// _oldZoom is the zoom at touch-down and _newZoom the zoom at touch-up; comparing them
        /// gives the gesture's direction, which decides whether the map is reclustered.
        /// </summary>
        private float _oldZoom, _newZoom;
        /// <summary>
        /// _isTopSeedo makes the see-do query load the top attractions list instead of the filtered
        /// one; _isMainMap is set when the intent asks for several kinds at once.
        /// </summary>
        private bool _isTopSeedo, _isMainMap;
        /// <summary>
        /// Inflated once and reused as drawing templates for the cluster count bitmaps and the
        /// route stop number bitmaps.
        /// </summary>
        private View _clusterLayout, _routeStopLayout;
        /// <summary>
        /// Item id from the intent or the filter result. Above zero it selects one item to
        /// highlight and center on; it is -1 when the ITEM_INDEX extra is missing and stays 0 for
        /// the main map.
        /// </summary>
        private int _markerId;
        private string _title;
        private string _languageCode;
        private bool _isMapInitialized;
        private string _hotelCategoryStarsFormat;
        private bool _mapCentered;
        /// <summary>
        /// Each selected field holds the single item named by _markerId, loaded at most once. Every
        /// list pass skips that item, so it is drawn only once, as the highlighted marker that
        /// ShowSelectedPoint adds.
        /// </summary>
        private Hotel _selectedHotel;
        private Event _selectedEvent;
        private Attraction _selectedAttraction;
        private Activity _selectedActivity;
        private Company _selectedShopping;
        private Company _selectedUsefulCompany;
        private Attraction _selectedUsefulAttraction;
        private Activity _selectedEntertainmentActivity;
        private Company _selectedEntertainmentCompany;
        private Company _selectedCompany;
        private Route _route;
        /// <summary>
        /// Category filters from the intent or the filter dialog. An empty list means no filter, so
        /// every category is read.
        /// </summary>
        private List<CategoryFoodFun> _foodFunCurrentCategories = new List<CategoryFoodFun>();
        private List<GeneralCategory> _usefulInfoCurrentCategories = new List<GeneralCategory>();
        private List<GeneralCategory> _entertainmentCurrentCategories = new List<GeneralCategory>();
        /// <summary>
        /// Items loaded for each kind. Marker positions index into these lists, so CreatePopup and
        /// the details launchers must see them in the same order as when the markers were built.
        /// </summary>
        private List<Hotel> _hotels;
        private List<Event> _events;
        private List<Attraction> _seeDoAttractions;
        private List<Activity> _activities;
        private List<Company> _shopping;
        private List<Company> _usefulCompanies;
        private List<Attraction> _usefulAttractions;
        private List<Company> _entertainmentCompanies;
        private List<Activity> _entertainmentActivities;
        private List<Company> _companies;
        private List<RouteStop> _routeStops;
        private List<CategoryFoodFun> _categories;
        /// <summary>
        /// Marker whose popup is open, or null. markerTouch and the map tap handler keep at most
        /// one popup visible through it.
        /// </summary>
        private MapMarker _visiblePopup;
        private Bitmap _currentInfoboxPhoto;
        private TextView _attribution;
        private float _scale;
        /// <summary>
        /// Polyline layers for a route, one per stop whose polyline decodes, kept so ResetMap can
        /// remove them.
        /// </summary>
        private List<OsmSharp.UI.Map.Layers.Layer> _routeLayer;
        private List<MapMarker> _routeStopMarkers = new List<MapMarker>();
        private List<OsmSharp.Math.Geo.GeoCoordinate> _routePoints = new List<OsmSharp.Math.Geo.GeoCoordinate>();
        /// <summary>
        /// Bundled English label scene drawn over the online English tiles, plus the two
        /// deserialized offline scenes and the file paths they are read from.
        /// </summary>
        private LayerScene offlineTileLayer_en_labels;
        private LayerScene layer_offline_el;
        private LayerScene layer_offline_en;
        private string path_offlineTileLayer_en;
        private string path_offlineTileLayer_gr;
        private MapViewAnimator _animator;
        /// <summary>
        /// Base layers currently on the map. RemoveBaseLayers removes them together before another
        /// base layer is added.
        /// </summary>
        private List<OsmSharp.UI.Map.Layers.Layer> _currentLayers;
        private bool _isLayerOnline;
        private bool _isBaselayerLoaded;
        /// <summary>
        /// Markers split by whether their location was inside the last computed view box.
        /// ShowPointsInView moves markers between the two lists and on and off the map.
        /// </summary>
        private List<MapMarker> _InViewMarkers = new List<MapMarker>();
        private List<MapMarker> _OutOfViewMarkers = new List<MapMarker>();
        /// <summary>
        /// Point kinds to show, cast from the intent's int array. Its contents decide which queries
        /// run, which buttons are shown and which list screen ShowList opens.
        /// </summary>
        private List<Constants.PointType> _markerKinds = new List<Constants.PointType>();
        /// <summary>
        /// Markers built by the first mid-level clustering pass. DoFullMapClustering reuses them
        /// when it returns to the mid level instead of rebuilding them.
        /// </summary>
        private List<MapMarker> _midlevelMarkers = new List<MapMarker>();
        /// <summary>
        /// Zoom level at which clustering switches: below it the coarse high level is used, at or
        /// above it the mid level.
        /// </summary>
        private int ZoomThreshold = 13;
        /// <summary>
        /// Debounce timestamps in uptime milliseconds: the last accepted touch of each kind, and
        /// the end time of the last cluster opening, map refresh or zoom.
        /// </summary>
        private long _previousTouch_Cluster, _previousTouch_Map;
        private long _previousClusteringFinish, _previousMapTouchFinish;
        private long _previousTouch_Zoom, _previousZoomTouchFinish;
        private bool _isRoute;
        /// <summary>
        /// Current clustering level. Its integer value is the number of decimal digits used to
        /// build cluster cells.
        /// </summary>
        private ClusterLevel _currentClusterLevel;
        /// <summary>
        /// Member lists of the mid-level and low-level clusters that are currently expanded. They
        /// are compared by reference to tell a touch on a new cluster from a repeat touch on the
        /// open one.
        /// </summary>
        private List<MarkerInfo> _enabledMidLvlCluster, _enabledLowLvlCluster;
        private List<MapMarker> _visibleMidLvlMarkers = new List<MapMarker>();
        private List<MapMarker> _visibleLowLvlMarkers = new List<MapMarker>();
        /// <summary>
        /// Low-level cluster marker that was removed when its members were shown. It is kept so it
        /// can be put back when another low-level cluster opens.
        /// </summary>
        private MapMarker _currentClusterMarker;
        /// <summary>
        /// Cluster bitmaps cached by member count, so all clusters of the same size share one
        /// bitmap; they are disposed in OnDestroy.
        /// </summary>
        private Dictionary<int, Bitmap> _clusterBitmaps = new Dictionary<int, Bitmap>();
        private MapMarker _userLocationMarker;
        private OsmSharp.Math.Geo.GeoCoordinate _userLocation;
        private OsmSharp.Math.Geo.GeoCoordinate _previousCenter;
        /// <summary>
        /// Fixed box that offline viewing is kept inside. ShowPointsInView recenters the map when
        /// the view leaves it and no online layer is shown.
        /// </summary>
        private GeoCoordinateBox _mapBoundingBox = new GeoCoordinateBox(new OsmSharp.Math.Geo.GeoCoordinate(38.5202, 22.8955), new OsmSharp.Math.Geo.GeoCoordinate(37.4945, 24.2551));
        /// <summary>
        /// Renderer used only to build a view matrix for converting screen pixels into coordinates
        /// in PointToCoordinate.
        /// </summary>
        private OsmSharp.UI.Map.MapRenderer<Canvas> _cacheRenderer = new OsmSharp.UI.Map.MapRenderer<Canvas>(new CanvasRenderer2D());
        /// <summary>
        /// True while the nearby points of a selected hotel are on the map; ShowNearbyPoints
        /// toggles it.
        /// </summary>
        private bool _showingNearbyPoints;
        private List<MapMarker> _nearbyMarkers = new List<MapMarker>();
        private bool _offlineMapsAvailable;
        private List<Event> _nearbyEvents;
        private List<Attraction> _nearbyAttractions;
        /// <summary>
        /// _startAtUser is set when the main map load had a user location, which lets CenterMap
        /// move to it. _isMainMapIntent selects the nearby-data query instead of the kind-based
        /// one.
        /// </summary>
        private bool _startAtUser;
        private bool _isMainMapIntent;

        /// <summary>
        /// Order matters here. GetIntentData fills _markerKinds before HideBottomMenuButtons reads
        /// it, and _offlineMapsAvailable must be known before InitializeMap picks a base layer.
        /// Markers are not loaded here; OnResume calls FillMap once a base layer is loaded.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestWindowFeature(WindowFeatures.NoTitle);

            SetMainContentView(Resource.Layout.MapLayout);

            FinishOnLeave = true;

            _hotelCategoryStarsFormat = GetString(Resource.String.hotel_stars_format);
            _languageCode = GetString(Resource.String.language_code);

            // Screen density, used by MapHelpers.toDP to turn the dp sizes and popup offsets below
            // into pixels.
            _scale = Android.App.Application.Context.Resources.DisplayMetrics.Density;
            _clusterLayout = LayoutInflater.Inflate(Resource.Layout.ClusterLayout, null);
            _routeStopLayout = LayoutInflater.Inflate(Resource.Layout.RouteStopLayout, null);

            _currentLayers = new List<OsmSharp.UI.Map.Layers.Layer>();
            _routeLayer = new List<OsmSharp.UI.Map.Layers.Layer>();

            GetIntentData();
            HideBottomMenuButtons();
            UiBindings();
            _offlineMapsAvailable = Data.MapHelpers.isOfflineMapAvailable(_languageCode, this);
            InitializeMap();
        }

        /// <summary>
        /// Clears any earlier markers and subscribes to location updates. It records a starting
        /// user location if the current fix is inside the map area, then starts the background
        /// marker load.
        /// </summary>
        private void FillMap()
        {
            if (_isMapInitialized)
            {
                ResetMap();
            }
            // Removing the handler before adding it keeps it subscribed once, even when FillMap
            // runs again after a filter change.
            LocationListenerSingleton.Instance.LocationChanged -= LocationChanged;
            LocationListenerSingleton.Instance.LocationChanged += LocationChanged;
            LocationListenerSingleton.Instance.RequestUpdates(this);
            var loc = LocationListenerSingleton.Instance.CurrentLocation;
            if (loc != null)
            {
                // A fix outside the map area is ignored, so no user marker is created for it.
                if (MapHelpers.CoordInMap(new OsmSharp.Math.Geo.GeoCoordinate(loc.Latitude, loc.Longitude)))
                {
                    _userLocation = new OsmSharp.Math.Geo.GeoCoordinate(loc.Latitude, loc.Longitude);
                    _userLocationMarker = GetUsersLocationMarker();
                }
            }
            FillMapMarkers();
        }

        /// <summary>
        /// Does nothing more while no base layer is loaded, for example while the offline maps
        /// dialog is open. Markers are filled only on the first resume after loading; later resumes
        /// only resubscribe to the location updates that OnPause removed.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (!_isBaselayerLoaded)
                return;
            // The view is resumed only when it is actually paused.
            if (_mapView.IsPaused)
                _mapView.Resume();
            if (!_isMapInitialized)
                FillMap();
            LocationListenerSingleton.Instance.LocationChanged -= LocationChanged;
            LocationListenerSingleton.Instance.LocationChanged += LocationChanged;
            LocationListenerSingleton.Instance.RequestUpdates(this);
        }

        /// <summary>
        /// Stops rendering and location updates while the screen is hidden; OnResume reverses both.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            _mapView.Pause();
            LocationListenerSingleton.Instance.LocationChanged -= LocationChanged;
            LocationListenerSingleton.Instance.RemoveUpdates();
        }

        /// <summary>
        /// Frees the cached cluster bitmaps and closes and disposes the map view only if a base
        /// layer was loaded. It then forces a collection across all generations.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            DisposeBitmaps();

            if (_isBaselayerLoaded)
            {
                _mapView.Close();
                _mapView.Dispose();
                _mapView = null;
            }

            System.GC.Collect(System.GC.MaxGeneration);
        }

        /// <summary>
        /// Mirrors OnPause, so the map view is paused and location updates are released when the
        /// activity stops.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            _mapView.Pause();
            LocationListenerSingleton.Instance.LocationChanged -= LocationChanged;
            LocationListenerSingleton.Instance.RemoveUpdates();
        }

        /// <summary>
        /// Request code 0 is the filter dialog opened by ShowFilters, 1 is the offline maps dialog,
        /// and 3 is a dialog that answers about the top list. Every result clears _isMainMapIntent,
        /// so the next load uses the kind-based query rather than the nearby one.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            _isMainMapIntent = false;
            switch (requestCode)
            {
                case 0:
                    if (resultCode == Result.Ok)
                    {
                        _isTopSeedo = false;
                        // A filter result replaces the kinds and the selected id and turns off the
                        // top list, then reloads everything through FillMap.
                        _markerId = data.GetIntExtra(Constants.ITEM_INDEX, -1);
                        var markerKindInt = data.GetIntArrayExtra(Constants.ITEMS_KIND);
                        // Result data without a kinds array finishes the activity.
                        if (markerKindInt == null)
                        {
                            Android.Util.Log.Error(LogTag, "wrong intent data");
                            Finish();
                            return;
                        }

                        _markerKinds = markerKindInt.Select(i => (Constants.PointType)i).ToList();
                        // A single kind gets an empty subtitle and several kinds get null; the
                        // title is the app name either way.
                        if (_markerKinds.Count == 1)
                        {
                            _title = GetString(Resource.String.app_name);
                            SetActionbarTitles(_title, string.Empty);
                        }
                        else
                        {
                            _title = GetString(Resource.String.app_name);
                            SetActionbarTitles(_title, null);
                        }


                        // Each category group is read only when a kind that uses it is present,
                        // and it replaces that group's previous filter list.
                        if (_markerKinds.Contains(Constants.PointType.FF))
                        {
                            var foodFunCat = data.GetStringArrayExtra("ff_category");
                            _foodFunCurrentCategories = new List<CategoryFoodFun>();
                            // An empty or missing category array leaves the list empty, which
                            // means every category; later groups are still read and FillMap runs.
                            if (foodFunCat == null)
                                foodFunCat = new string[0];
                            foreach (var str in foodFunCat)
                            {
                                _foodFunCurrentCategories.Add(JsonConvert.DeserializeObject<CategoryFoodFun>(str));
                            }
                        }

                        if (_markerKinds.Contains(Constants.PointType.UsefulCompany) || _markerKinds.Contains(Constants.PointType.UsefulAttraction))
                        {
                            var usefulCat = data.GetStringArrayExtra("category");
                            _usefulInfoCurrentCategories = new List<GeneralCategory>();
                            if (usefulCat == null)
                                usefulCat = new string[0];
                            foreach (var str in usefulCat)
                            {
                                _usefulInfoCurrentCategories.Add(JsonConvert.DeserializeObject<GeneralCategory>(str));
                            }
                        }

                        if (_markerKinds.Contains(Constants.PointType.EntertainmentCompany) || _markerKinds.Contains(Constants.PointType.EntertainmentAct)
                        || _markerKinds.Contains(Constants.PointType.EntertainmentEvent))
                        {
                            var entertainmentCat = data.GetStringArrayExtra("ent_category");
                            _entertainmentCurrentCategories = new List<GeneralCategory>();
                            if (entertainmentCat == null)
                                entertainmentCat = new string[0];
                            foreach (var str in entertainmentCat)
                            {
                                _entertainmentCurrentCategories.Add(JsonConvert.DeserializeObject<GeneralCategory>(str));
                            }
                        }

                        FillMap();
                    }
                    break;
                case 1:
                    if (resultCode == Result.Ok)
                    {
                        // Either answer from the offline maps dialog finishes the map screen.
                        if (data.GetStringExtra(Constants.DIALOG_RESULT).Equals("skip"))
                        {
                            Finish();
                            return;
                        }
                        else
                        {
                            Finish();
                        }
                    }
                    break;
                case 2:
                    break;
                case 3:
                    if (resultCode == Result.Ok)
                    {
                        // A no_top answer makes the next see-do load use the filtered list instead
                        // of the top list.
                        if (data.GetStringExtra(Constants.DIALOG_RESULT).Equals("no_top"))
                        {
                            _isTopSeedo = false;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Only the first grant result is read. When location is granted, updates start with the
        /// handler subscribed once.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            switch (requestCode)
            {
                case Constants.RequestLocationId:
                    if (grantResults[0] == Permission.Granted)
                    {
                        LocationListenerSingleton.Instance.LocationChanged -= LocationChanged;
                        LocationListenerSingleton.Instance.LocationChanged += LocationChanged;
                        LocationListenerSingleton.Instance.RequestUpdates(this);
                    }
                    break;
            }
        }

        /// <summary>
        /// Takes every marker, the route layers, the open popup and the expanded mid-level cluster
        /// off the map. The loaded item lists and the mid-level marker cache are kept, so a
        /// reclustering can rebuild from them.
        /// </summary>
        private void ResetMap()
        {
            RemoveMarkers(_InViewMarkers);
            RemoveMarkers(_OutOfViewMarkers);

            _mapView.ClearMarkers();

            if (_routeLayer.Count > 0)
                RemoveRouteLayer();

            _visiblePopup = null;
            _currentClusterMarker = null;
            _visibleMidLvlMarkers = new List<MapMarker>();
            _enabledMidLvlCluster = new List<MarkerInfo>();
        }

        /// <summary>
        /// Disposes every cached cluster bitmap and empties the cache, so CreateClusterBitmap would
        /// draw new ones afterwards.
        /// </summary>
        private void DisposeBitmaps()
        {
            foreach (var b in _clusterBitmaps.Values)
            {
                b.Dispose();
            }
            _clusterBitmaps.Clear();
        }

        #region UI Bindings

        /// <summary>
        /// Wires the locate, zoom-in and zoom-out buttons. The zoom buttons step the current zoom
        /// by one and go through ZoomIn or ZoomOut, so the zoom debounce and reclustering apply to
        /// them.
        /// </summary>
        private void UiBindings()
        {
            _attribution = FindViewById<TextView>(Resource.Id.map_attribution_txt);
            FindViewById(Resource.Id.map_gps_button).Click += (sender, args) =>
            {
                AnimateClick((View)sender);
                FocusCurrentLocation();
            };

            FindViewById(Resource.Id.map_zoomin).Click += (sender, args) =>
            {
                AnimateClick((View)sender);
                ZoomIn(_mapView.MapCenter, _mapView.MapZoom + 1);
            };

            FindViewById(Resource.Id.map_zoomout).Click += (sender, args) =>
            {
                AnimateClick((View)sender);
                ZoomOut(_mapView.MapCenter, _mapView.MapZoom - 1);
            };

        }

        private void HideBottomMenuButtons()
        {
            // A route map hides list, filter and map buttons. A single kind keeps the list and
            // filter buttons. Several kinds show neither list nor filter.
            if (_markerKinds.Contains(Constants.PointType.Route))
            {
                FindViewById(Resource.Id.list_btn).Visibility = ViewStates.Gone;
                FindViewById(Resource.Id.filter_btn).Visibility = ViewStates.Gone;
                FindViewById(Resource.Id.map_btn).Visibility = ViewStates.Gone;
                return;
            }
            // For the main map _markerKinds is still empty when this runs, so the else branch
            // hides both buttons.
            if (_markerKinds.Count == 1)
            {
                FindViewById(Resource.Id.list_btn).Visibility = ViewStates.Visible;
                FindViewById(Resource.Id.filter_btn).Visibility = ViewStates.Visible;
            }
            else
            {
                FindViewById(Resource.Id.list_btn).Visibility = ViewStates.Gone;
                FindViewById(Resource.Id.filter_btn).Visibility = ViewStates.Gone;
            }
        }

        #endregion

        #region Data Intialization

        /// <summary>
        /// Reads what to show from the launching intent. The main map returns at once with no kinds
        /// set; any other launch needs an ITEMS_KIND array or the activity finishes. With one kind,
        /// the stored map type filters are reset to all off and only that kind's flag is turned on;
        /// for example, kinds [Shopping] saves ShowShopping as 1 and the other six flags as 0.
        /// </summary>
        private void GetIntentData()
        {
            _isMainMapIntent = Intent.GetBooleanExtra(Constants.MAP_MAIN, false);
            if (_isMainMapIntent)
            {
                _title = GetString(Resource.String.app_name);
                SetActionbarTitles(_title, null);
                return;
            }
            _markerId = Intent.GetIntExtra(Constants.ITEM_INDEX, -1);
            var markerKindInt = Intent.GetIntArrayExtra(Constants.ITEMS_KIND);
            // _isTopSeedo comes only from the intent here; RetrieveMarkerData then loads the top
            // attraction list instead of the filtered one.
            _isTopSeedo = Intent.GetBooleanExtra(Constants.IS_TOP, false);
            if (markerKindInt == null)
            {
                Android.Util.Log.Error(LogTag, "wrong intent data");
                Finish();
                return;
            }

            _markerKinds = markerKindInt.Select(i => (Constants.PointType)i).ToList();
            if (_markerKinds.Count == 1)
            {
                MapTypeFilters currentFilters;

                using (Database db = SqlConnection.GetDatabase())
                {
                    // Zeroing first means no flag from an earlier launch survives. The stored row
                    // is read back, or a default object is used when none exists.
                    db.SaveMapTypeFilters(0, 0, 0, 0, 0, 0, 0);
                    currentFilters = db.GetMapTypeFilters() ?? new MapTypeFilters();
                }

                _title = GetString(Resource.String.app_name);
                switch (_markerKinds.First())
                {
                    case Constants.PointType.Hotel:
                        currentFilters.ShowHotels = 1;
                        break;
                    case Constants.PointType.EntertainmentAct:
                    case Constants.PointType.EntertainmentCompany:
                    case Constants.PointType.EntertainmentEvent:
                        currentFilters.ShowEvents = 1;
                        break;
                    case Constants.PointType.SeeDo:
                        currentFilters.ShowSeeDo = 1;
                        break;
                    case Constants.PointType.Activity:
                        currentFilters.ShowActivites = 1;
                        break;
                    case Constants.PointType.FF:
                        currentFilters.ShowFoodFun = 1;
                        break;
                    case Constants.PointType.Shopping:
                        currentFilters.ShowShopping = 1;
                        break;
                    case Constants.PointType.UsefulAttraction:
                    case Constants.PointType.UsefulCompany:
                        currentFilters.ShowUseFul = 1;
                        break;
                    // A single RouteStop kind sets no filter flag and only changes the title.
                    case Constants.PointType.RouteStop:
                        _title = GetString(Resource.String.routes_header);
                        break;
                }



                SetActionbarTitles(_title, string.Empty);
                using (Database db = SqlConnection.GetDatabase())
                {
                    db.SaveMapTypeFilters(currentFilters.ShowHotels, currentFilters.ShowSeeDo, currentFilters.ShowEvents, currentFilters.ShowFoodFun, currentFilters.ShowShopping, currentFilters.ShowActivites, currentFilters.ShowUseFul);
                }
            }
            else
            {
                // Several kinds mark this as the combined map. When the base layer is online,
                // CenterMap later zooms to fit the mid-level markers.
                _isMainMap = true;
                _title = GetString(Resource.String.app_name);
                SetActionbarTitles(_title, null);
            }

            if (_markerKinds.Contains(Constants.PointType.FF))
            {
                // Each category entry is a JSON string, deserialized into a category object and
                // added to the current filter list.
                var foodFunCat = Intent.GetStringArrayExtra("ff_category");
                if (foodFunCat == null || (foodFunCat.Length == 0))
                    return;
                foreach (var str in foodFunCat)
                {
                    _foodFunCurrentCategories.Add(JsonConvert.DeserializeObject<CategoryFoodFun>(str));
                }
            }

            if (_markerKinds.Contains(Constants.PointType.UsefulCompany) || _markerKinds.Contains(Constants.PointType.UsefulAttraction))
            {
                var usefulCat = Intent.GetStringArrayExtra("category");
                if (usefulCat == null || (usefulCat.Length == 0))
                    return;
                foreach (var str in usefulCat)
                {
                    _usefulInfoCurrentCategories.Add(JsonConvert.DeserializeObject<GeneralCategory>(str));
                }
            }

            if (_markerKinds.Contains(Constants.PointType.EntertainmentAct) || _markerKinds.Contains(Constants.PointType.EntertainmentCompany)
            || _markerKinds.Contains(Constants.PointType.EntertainmentEvent))
            {
                var entertainmentCat = Intent.GetStringArrayExtra("ent_category");
                if (entertainmentCat == null || (entertainmentCat.Length == 0))
                    return;
                foreach (var str in entertainmentCat)
                {
                    _entertainmentCurrentCategories.Add(JsonConvert.DeserializeObject<GeneralCategory>(str));
                }
            }
        }
        #endregion
        #region Map Initialization

        /// <summary>
        /// Creates the map with the offline zoom range of 11 to 17, which SetOnlineMode widens for
        /// online layers, and adds the base layer. It starts at zoom 13 with tilt off and hooks the
        /// tap and touch handlers. The cluster level starts at mid because zoom 13 equals
        /// ZoomThreshold.
        /// </summary>
        private void InitializeMap()
        {
            InitializeLayers();
            _mapView = FindViewById<MapView>(Resource.Id.mapView);
            _mapView.Resume();
            _mapView.MapMaxZoomLevel = 17;
            _mapView.MapMinZoomLevel = 11;
            _map = new OsmSharp.UI.Map.Map();
            _mapView.Map = _map;

            // AddBaseLayer may open the offline maps dialog instead, which leaves
            // _isBaselayerLoaded false.
            AddBaseLayer();

            _mapView.MapTilt = 0;
            _mapView.MapZoom = 13;
            _mapView.MapTapEvent += _mapView_MapTapEvent;
            _mapView.MapTouchedUp += _mapView_MapTouchUpEvent;
            _mapView.MapTouchedDown += _mapView_MapTouchDownEvent;
            _mapView.MapAllowTilt = false;
            // The animator drives every camera move that MoveCamera starts.
            _animator = new MapViewAnimator(_mapView);

            _currentClusterLevel = ClusterLevel.mid;
            if (_userLocation != null)
            {
                _userLocationMarker = GetUsersLocationMarker();
                AddMarkerOnUiThread(_userLocationMarker);
            }
        }

        /// <summary>
        /// Loads the English label scene from an embedded resource and builds the paths of the
        /// downloaded offline scenes under the app's files directory. The offline files are only
        /// opened when an offline layer is chosen.
        /// </summary>
        private void InitializeLayers()
        {
            offlineTileLayer_en_labels = new LayerScene(Scene2D.Deserialize(Assembly.GetExecutingAssembly().GetManifestResourceStream("AthensGuide.Droid.Resources.raw.attiki_labels_en.map"), true));
            path_offlineTileLayer_en = this.FilesDir + "/attiki_offline_en.map";
            path_offlineTileLayer_gr = this.FilesDir + "/attiki_offline_gr.map";
        }

        /// <summary>
        /// Draws the polyline with width 3 in the given color at alpha 128, so the base map shows
        /// through, and returns the layer so it can be removed later.
        /// </summary>
        private OsmSharp.UI.Map.Layers.Layer AddPolylineLayer(OsmSharp.Math.Geo.GeoCoordinate[] polyline, SimpleColor color)
        {
            LayerPrimitives layerPrim = new LayerPrimitives(_map.Projection);
            layerPrim.AddPolyline(polyline, 3, SimpleColor.FromArgb(128, color.R, color.G, color.B).Value);
            _map.AddLayer(layerPrim);
            return layerPrim;
        }

        /// <summary>
        /// Picks the base layer by connectivity and language code. Online it uses the Greek tiles
        /// for el and, for any other code, the English tiles with the bundled English labels.
        /// Offline it uses the downloaded scene for the language if one exists. With no connection
        /// and no offline file it opens the offline maps dialog with request code 1 and loads no
        /// layer.
        /// </summary>
        private void AddBaseLayer()
        {
            if (_currentLayers.Count > 0)
                RemoveBaseLayers();
            if (Helpers.IsOnline(Android.App.Application.Context))
            {
                switch (_languageCode)
                {
                    case "el":
                        var layerOnlineGr = DataManager.Instance.OnlineGreek;
                        _map.AddLayer(layerOnlineGr);
                        _currentLayers.Add(layerOnlineGr);
                        break;
                    default:
                        var layerOnlineEn = DataManager.Instance.OnlineEnglish;
                        _map.AddLayer(layerOnlineEn);
                        _map.AddLayer(offlineTileLayer_en_labels);
                        _currentLayers.Add(layerOnlineEn);
                        _currentLayers.Add(offlineTileLayer_en_labels);
                        break;
                }
                _isBaselayerLoaded = true;
                SetOnlineMode(true);
            }
            else
            {
                if (_offlineMapsAvailable)
                {
                    switch (_languageCode)
                    {
                        case "el":
                            layer_offline_el = new LayerScene(Scene2D.Deserialize(new FileInfo(path_offlineTileLayer_gr).OpenRead(), true));
                            _map.AddLayer(layer_offline_el);
                            _currentLayers.Add(layer_offline_el);
                            break;
                        default:
                            layer_offline_en = new LayerScene(Scene2D.Deserialize(new FileInfo(path_offlineTileLayer_en).OpenRead(), true));
                            _map.AddLayer(layer_offline_en);
                            _currentLayers.Add(layer_offline_en);
                            break;
                    }

                    _isBaselayerLoaded = true;
                    SetOnlineMode(false);
                }
                else
                {
                    StartActivityForResult(typeof(DialogOfflineMaps), 1);
                }
            }
        }

        /// <summary>
        /// Removes the current base layers first, then tries to add the requested one. When the
        /// offline file or the connection is missing it returns the matching failure result, and
        /// the map is left without a base layer. On success SetOnlineMode updates the zoom limits
        /// and the attribution.
        /// </summary>
        private LayerChangeResult ChangeBaseLayer(BaseLayer layer)
        {
            RemoveBaseLayers();
            switch (layer)
            {
                case BaseLayer.offline_english:
                    if (MapHelpers.isOfflineMapAvailable("en", this))
                    {
                        layer_offline_en = new LayerScene(Scene2D.Deserialize(new FileInfo(path_offlineTileLayer_en).OpenRead(), true));
                        _map.AddLayer(layer_offline_en);
                        _currentLayers.Add(layer_offline_en);
                        SetOnlineMode(false);
                        return LayerChangeResult.ok;
                    }
                    return LayerChangeResult.no_offline_en;
                case BaseLayer.online_english:
                    if (Helpers.IsOnline(Android.App.Application.Context))
                    {
                        var layerOnlineEn = DataManager.Instance.OnlineEnglish;
                        _map.AddLayer(layerOnlineEn);
                        _map.AddLayer(offlineTileLayer_en_labels);
                        _currentLayers.Add(layerOnlineEn);
                        _currentLayers.Add(offlineTileLayer_en_labels);
                        SetOnlineMode(true);
                        return LayerChangeResult.ok;
                    }
                    return LayerChangeResult.no_connection;
                case BaseLayer.offline_greek:
                    if (MapHelpers.isOfflineMapAvailable("el", this))
                    {
                        layer_offline_el = new LayerScene(Scene2D.Deserialize(new FileInfo(path_offlineTileLayer_gr).OpenRead(), true));
                        _map.AddLayer(layer_offline_el);
                        _currentLayers.Add(layer_offline_el);
                        SetOnlineMode(false);
                        return LayerChangeResult.ok;
                    }
                    return LayerChangeResult.no_offline_gr;
                case BaseLayer.online_greek:
                    if (Helpers.IsOnline(Android.App.Application.Context))
                    {
                        var layerOnlineGr = DataManager.Instance.OnlineGreek;
                        _map.AddLayer(layerOnlineGr);
                        _currentLayers.Add(layerOnlineGr);
                        SetOnlineMode(true);
                        return LayerChangeResult.ok;
                    }
                    return LayerChangeResult.no_connection;
                default:
                    return LayerChangeResult.wrong_layer;
            }
        }

        /// <summary>
        /// Tile layers are disposed before they are removed; other layer types are only removed.
        /// </summary>
        private void RemoveBaseLayers()
        {
            foreach (var layer in _currentLayers)
            {
                if (layer is LayerTile)
                    ((LayerTile)layer).Dispose();
                _map.RemoveLayer(layer);
            }
            _currentLayers.Clear();
        }

        private void RemoveRouteLayer()
        {
            foreach (var layer in _routeLayer)
            {
                _map.RemoveLayer(layer);
            }
            _routeLayer.Clear();
        }

        #endregion

        #region User Location

        /// <summary>
        /// The latest fix is always stored, so later loads and the locate button can use it. The
        /// marker is created or moved only once the map is filled and the fix lies inside the map
        /// area.
        /// </summary>
        private void LocationChanged(Location loc)
        {
            _userLocation = new OsmSharp.Math.Geo.GeoCoordinate(loc.Latitude, loc.Longitude);
            if (!_isMapInitialized)
                return;
            if (!MapHelpers.CoordInMap(_userLocation))
                return;
            if (_userLocationMarker != null)
            {
                // Moving the existing marker avoids adding a second user marker.
                _userLocationMarker.Location = _userLocation;
            }
            else
            {
                _userLocationMarker = GetUsersLocationMarker();
                AddMarkerOnUiThread(_userLocationMarker);
            }
        }

        /// <summary>
        /// Builds a 30 dp centered marker with the my-location icon at _userLocation; callers add
        /// it to the map.
        /// </summary>
        private MapMarker GetUsersLocationMarker()
        {
            var usersLocationMarker = new MapMarker(this, _userLocation, OsmSharp.Android.UI.Controls.MapControlAlignmentType.Center);
            usersLocationMarker.View.SetImageResource(Resource.Drawable.ic_map_my_location);
            usersLocationMarker.View.LayoutParameters.Width = MapHelpers.toDP(30, _scale);
            usersLocationMarker.View.LayoutParameters.Height = MapHelpers.toDP(30, _scale);
            return usersLocationMarker;
        }
        #endregion
        #region Camera Functions

        /// <summary>
        /// Centers on the user only when a fix inside the map area exists, zooming to at least 14.
        /// From zoom 12 it goes to 14; from 16 it stays at 16.
        /// </summary>
        private void FocusCurrentLocation()
        {
            if (_userLocation != null)
            {
                if (MapHelpers.CoordInMap(_userLocation))
                    ZoomIn(_userLocation, _mapView.MapZoom < 14 ? 14 : _mapView.MapZoom);
            }
        }

        /// <summary>
        /// Ignored when it arrives within the zoom debounce window. Reaching zoom 13 or more while
        /// clustered at the high level reclusters to mid before the camera moves, except on route
        /// maps, which are not clustered. Both paths stamp _previousZoomTouchFinish, so the next
        /// zoom is held off for 500 ms.
        /// </summary>
        private void ZoomIn(OsmSharp.Math.Geo.GeoCoordinate center, float zoom)
        {
            if (CheckEventConflictZoom(SystemClock.UptimeMillis()))
                return;
            if (zoom >= ZoomThreshold && _currentClusterLevel == ClusterLevel.high)
            {
                if (!_isRoute)
                    DoFullMapClustering(ClusterLevel.mid);
                //move the camera
                MoveCamera(zoom, center);

                _previousZoomTouchFinish = SystemClock.UptimeMillis();
            }
            else
            {
                MoveCamera(zoom, center);
                _previousZoomTouchFinish = SystemClock.UptimeMillis();
            }
        }

        /// <summary>
        /// Mirror of ZoomIn: going below 13 at the mid level reclusters to high. For example, at
        /// zoom 13 the zoom-out button asks for 12 and triggers
        /// DoFullMapClustering(ClusterLevel.high).
        /// </summary>
        private void ZoomOut(OsmSharp.Math.Geo.GeoCoordinate center, float zoom)
        {
            if (CheckEventConflictZoom(SystemClock.UptimeMillis()))
                return;
            if (zoom < ZoomThreshold && _currentClusterLevel == ClusterLevel.mid)
            {
                if (!_isRoute)
                    DoFullMapClustering(ClusterLevel.high);
                //move the camera
                MoveCamera(zoom, center);

                _previousZoomTouchFinish = SystemClock.UptimeMillis();
            }
            else
            {
                MoveCamera(zoom, center);
                _previousZoomTouchFinish = SystemClock.UptimeMillis();
            }
        }

        /// <summary>
        /// Larger clusters get a closer zoom: more than 15 members zooms to 16, otherwise to 15. So
        /// 20 members go to 16 and 8 members to 15.
        /// </summary>
        private void ZoomToCluster(MapMarker clusterMarker, int marker_count)
        {
            if (marker_count > 15)
            {
                MoveCamera(16, clusterMarker.Location);
            }
            else
            {
                MoveCamera(15, clusterMarker.Location);
            }
        }

        /// <summary>
        /// Animates to the target over 500 ms and refreshes the visible markers after 700 ms, so
        /// the refresh sees the final view rather than a frame of the animation.
        /// </summary>
        private void MoveCamera(float zoom, OsmSharp.Math.Geo.GeoCoordinate coord)
        {
            _animator.Start(coord, zoom, new TimeSpan(0, 0, 0, 0, 500));

            using (var h = new Handler(Looper.MainLooper))
            {
                h.PostDelayed(() =>
                {
                    ShowPointsInView();
                }, 700);
            }
        }

        #endregion

        #region Fill Map

        /// <summary>
        /// Adds the highlighted marker for the first non-null selected item, checked in a fixed
        /// order from hotel to entertainment company, and returns its coordinate for centering.
        /// Coordinates are stored as text and parsed with the invariant culture. A route returns
        /// its first stop without adding a marker, since stops are drawn elsewhere. With nothing
        /// selected, the current center is returned unchanged.
        /// </summary>
        private OsmSharp.Math.Geo.GeoCoordinate ShowSelectedPoint()
        {
            if (_selectedHotel != null)
            {
                var hotelPoint = new MapMarker(this, new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedHotel.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedHotel.Longitude, CultureInfo.InvariantCulture)));
                // Position 0 is never read for a selected point, because CreatePopup takes the
                // selected field instead of a list item when isSelectedPoint is true.
                AddPoint(hotelPoint, Constants.PointType.Hotel, 0, false, true);
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedHotel.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedHotel.Longitude, CultureInfo.InvariantCulture));
            }
            if (_selectedEvent != null)
            {
                var eventPoint = new MapMarker(this, new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedEvent.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedEvent.Longitude, CultureInfo.InvariantCulture)));
                AddPoint(eventPoint, Constants.PointType.EntertainmentEvent, 0, false, true);
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedEvent.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedEvent.Longitude, CultureInfo.InvariantCulture));
            }
            if (_selectedAttraction != null)
            {
                var attractionPoint = new MapMarker(this, new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedAttraction.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedAttraction.Longitude, CultureInfo.InvariantCulture)));
                AddPoint(attractionPoint, Constants.PointType.SeeDo, 0, false, true);
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedAttraction.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedAttraction.Longitude, CultureInfo.InvariantCulture));
            }
            if (_selectedCompany != null)
            {
                var compPoint = new MapMarker(this, new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedCompany.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedCompany.Longitude, CultureInfo.InvariantCulture)));
                AddPoint(compPoint, Constants.PointType.FF, 0, false, true);
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedCompany.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedCompany.Longitude, CultureInfo.InvariantCulture));
            }
            if (_selectedActivity != null)
            {
                var actPoint = new MapMarker(this, new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedActivity.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedActivity.Longitude, CultureInfo.InvariantCulture)));
                AddPoint(actPoint, Constants.PointType.Activity, 0, false, true);
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedActivity.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedActivity.Longitude, CultureInfo.InvariantCulture));
            }
            if (_selectedShopping != null)
            {
                var shopPoint = new MapMarker(this, new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedShopping.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedShopping.Longitude, CultureInfo.InvariantCulture)));
                AddPoint(shopPoint, Constants.PointType.Shopping, 0, false, true);
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedShopping.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedShopping.Longitude, CultureInfo.InvariantCulture));
            }
            if (_selectedUsefulCompany != null)
            {
                var usefulPoint = new MapMarker(this, new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedUsefulCompany.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedUsefulCompany.Longitude, CultureInfo.InvariantCulture)));
                AddPoint(usefulPoint, Constants.PointType.UsefulCompany, 0, false, true);
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedUsefulCompany.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedUsefulCompany.Longitude, CultureInfo.InvariantCulture));
            }
            if (_selectedUsefulAttraction != null)
            {
                var usefulPoint = new MapMarker(this, new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedUsefulAttraction.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedUsefulAttraction.Longitude, CultureInfo.InvariantCulture)));
                AddPoint(usefulPoint, Constants.PointType.UsefulAttraction, 0, false, true);
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedUsefulAttraction.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedUsefulAttraction.Longitude, CultureInfo.InvariantCulture));
            }
            if (_selectedEntertainmentActivity != null)
            {
                var usefulPoint = new MapMarker(this, new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedEntertainmentActivity.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedEntertainmentActivity.Longitude, CultureInfo.InvariantCulture)));
                AddPoint(usefulPoint, Constants.PointType.EntertainmentAct, 0, false, true);
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedEntertainmentActivity.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedEntertainmentActivity.Longitude, CultureInfo.InvariantCulture));
            }
            if (_selectedEntertainmentCompany != null)
            {
                var usefulPoint = new MapMarker(this, new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedEntertainmentCompany.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedEntertainmentCompany.Longitude, CultureInfo.InvariantCulture)));
                AddPoint(usefulPoint, Constants.PointType.EntertainmentCompany, 0, false, true);
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_selectedEntertainmentCompany.Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_selectedEntertainmentCompany.Longitude, CultureInfo.InvariantCulture));
            }
            if (_routeStops != null && _routeStops.Count > 0)
            {
                return new OsmSharp.Math.Geo.GeoCoordinate(Convert.ToDouble(_routeStops.First().Latitude, CultureInfo.InvariantCulture), Convert.ToDouble(_routeStops.First().Longitude, CultureInfo.InvariantCulture));
            }
            return _mapView.MapCenter;
        }

        /// <summary>
        /// Runs only once per activity, guarded by _mapCentered. A route fits all its stop markers.
        /// A selected item zooms to 15 and centers on it, or on the fixed default center with a
        /// toast when it lies outside the map area. In all other cases the fixed default center is
        /// used.
        /// </summary>
        private void CenterMap()
        {
            if (!_mapCentered)
                _mapCentered = true;
            else
                return;
            if (_isRoute)
            {
                _mapView.MapCenter = new OsmSharp.Math.Geo.GeoCoordinate(37.987237, 23.731737);
                // Fits the view around every route stop marker. The next step rounds the resulting
                // zoom down, for example from 14.6 to 14.
                _mapView.ZoomToMarkers(_routeStopMarkers);
                //make sure map zoom is integer
                _mapView.MapZoom = (float)Math.Floor(_mapView.MapZoom);
            }
            else if (_markerId > 0)
            {
                _mapView.MapZoom = 15;
                var actualCoord = ShowSelectedPoint();
                AddNearbyPoints();
                if (MapHelpers.CoordInMap(actualCoord))
                    _mapView.MapCenter = actualCoord;
                else
                {
                    Toast.MakeText(this, GetString(Resource.String.out_of_athens_error), ToastLength.Short).Show();
                    _mapView.MapCenter = new OsmSharp.Math.Geo.GeoCoordinate(37.987237, 23.731737);
                }
            }
            else
            {
                _mapView.MapCenter = new OsmSharp.Math.Geo.GeoCoordinate(37.987237, 23.731737);
            }

            // A combined map shown online fits the cached mid-level markers.
            if (_markerKinds.Count > 1 && _isLayerOnline)
            {
                _mapView.ZoomToMarkers(_midlevelMarkers);
            }
            // The main map moves to the user only when its nearby load had a user location.
            if (!_startAtUser && _isMainMapIntent)
                return;
            // Moving to the user needs _markerId to be exactly 0, which is true for the main map.
            // A missing ITEM_INDEX gives -1 and keeps the default center.
            if (_userLocation != null && MapHelpers.CoordInMap(_userLocation) && _markerId == 0 && !_isRoute)
                MoveCamera(_mapView.MapZoom, _userLocation);
        }

        #endregion

        #region Map Events

        /// <summary>
        /// A tap on the empty map closes any open popup and disposes the photo bitmap last placed
        /// in an infobox.
        /// </summary>
        private async void _mapView_MapTapEvent(OsmSharp.Math.Geo.GeoCoordinate coordinate)
        {
            if (_visiblePopup != null)
            {
                _visiblePopup.RemovePopup();
                _visiblePopup = null;
            }
            if (_currentInfoboxPhoto != null)
            {
                _currentInfoboxPhoto.Dispose();
            }
        }

        /// <summary>
        /// Runs after a pan or pinch ends. It is skipped within the map debounce window and warns
        /// when an online layer is shown without a connection. It reclusters when the zoom crossed
        /// ZoomThreshold in the gesture's direction: pinching from 12.5 to 13.2 at the high level
        /// switches to mid, and from 13.5 to 12.8 at the mid level switches to high. It then
        /// refreshes which markers are in view.
        /// </summary>
        private async void _mapView_MapTouchUpEvent(IMapView mapView, float newZoom, Degree newTilt, OsmSharp.Math.Geo.GeoCoordinate newCenter)
        {
            if (CheckEventConflictMap(SystemClock.UptimeMillis()))
                return;
            if (!Helpers.IsOnline(Android.App.Application.Context) && _isLayerOnline)
            {
                ShowOfflineAlert();
            }
            _newZoom = newZoom;
            if (_newZoom > _oldZoom && newZoom >= ZoomThreshold && _currentClusterLevel == ClusterLevel.high)
            {
                if (!_isRoute)
                    DoFullMapClustering(ClusterLevel.mid);
            }
            else if (_newZoom < _oldZoom && _newZoom < ZoomThreshold && _currentClusterLevel == ClusterLevel.mid && !_isRoute)
            {
                DoFullMapClustering(ClusterLevel.high);
            }

            ShowPointsInView();
        }

        /// <summary>
        /// Records the zoom and center at the start of the gesture so the touch-up handler can
        /// compare against them.
        /// </summary>
        private async void _mapView_MapTouchDownEvent(IMapView mapView, float newZoom, Degree newTilt, OsmSharp.Math.Geo.GeoCoordinate newCenter)
        {
            _previousCenter = newCenter;
            _oldZoom = newZoom;
        }

        /// <summary>
        /// Handles a finger on a cluster marker. clusterLevel is the digit count the cluster was
        /// built with: 2 for mid-level cells, 3 for the finer cells inside an opened mid-level
        /// cluster. Zoom gestures are disabled while the finger is down and restored on release
        /// only for online layers, so a cluster tap is not read as a pinch.
        /// </summary>
        private void clusterTouch(object sender, View.TouchEventArgs touchEventArgs, List<MarkerInfo> currentCluster,
            MapMarker clusterMarker, int clusterLevel)
        {
            switch (touchEventArgs.Event.Action)
            {
                case MotionEventActions.Down:
                    // Uses the event's own time for the cluster debounce, which also blocks
                    // touches for 500 ms after a cluster was opened.
                    if (CheckEventConflictCluster(touchEventArgs.Event.EventTime))
                        return;
                    _mapView.MapAllowZoom = false;
                    if (_currentClusterLevel == ClusterLevel.high)
                    {
                        // At the high level a tap zooms to 13, which ZoomIn turns into a mid-level
                        // reclustering.
                        ZoomIn(clusterMarker.Location, 13);
                    }
                    //midlevel cluster
                    else if (_currentClusterLevel == ClusterLevel.mid && clusterLevel == 2)
                    {
                        // No mid-level cluster is open yet, so this one is opened.
                        if ((_enabledMidLvlCluster == null) || (_enabledMidLvlCluster.Count == 0))
                        {
                            _enabledMidLvlCluster = currentCluster;
                            OpenCluster(currentCluster, clusterMarker, false);
                        }
                        else
                        {
                            // Lists are compared by reference, so touching the cluster that is
                            // already open does nothing. A different cluster first rebuilds the
                            // previously open one as level-2 markers, closes any open low-level
                            // cluster and removes the old cluster's sub-markers, then opens the
                            // new one.
                            if (!_enabledMidLvlCluster.Equals(currentCluster))
                            {
                                _InViewMarkers.AddRange(CreateClusters(_enabledMidLvlCluster, 2));
                                _enabledMidLvlCluster = currentCluster;
                                if (_visibleLowLvlMarkers != null)
                                {
                                    RemoveMarkers(_visibleLowLvlMarkers);
                                    _visibleLowLvlMarkers.Clear();
                                    _mapView.RemoveMarker(_currentClusterMarker);
                                    _enabledLowLvlCluster = null;
                                    _currentClusterMarker = null;
                                }
                                RemoveMarkers(_visibleMidLvlMarkers);
                                _visibleMidLvlMarkers.Clear();
                                OpenCluster(currentCluster, clusterMarker, false);
                            }
                        }
                    }
                    else if (_currentClusterLevel == ClusterLevel.mid && clusterLevel == 3)
                    {
                        // At the finer level the cluster is expanded into single points. Opening a
                        // different one puts the earlier cluster marker back and removes that
                        // cluster's points.
                        if ((_enabledLowLvlCluster == null) || (_enabledLowLvlCluster.Count == 0))
                        {
                            OpenCluster(currentCluster, clusterMarker, true);
                        }
                        else
                        {
                            if (!_enabledLowLvlCluster.Equals(currentCluster))
                            {
                                if (_currentClusterMarker != null)
                                    AddMarkerOnUiThread(_currentClusterMarker);
                                RemoveMarkers(_visibleLowLvlMarkers);
                                _visibleLowLvlMarkers.Clear();
                                OpenCluster(currentCluster, clusterMarker, true);
                            }
                        }
                    }
                    break;
                case MotionEventActions.Up:
                    if (_isLayerOnline)
                        _mapView.MapAllowZoom = true;
                    break;
            }
        }

        /// <summary>
        /// Toggles the info popup of a point marker on touch-down. Offsets are in dp and converted
        /// to pixels: route stops use 300 by 110, the wider selected-hotel infobox 350 by 172, and
        /// every other point 350 by 126. Only one popup is open at a time. Touching another marker
        /// opens its popup and closes the old one; touching the same marker closes it.
        /// </summary>
        private void markerTouch(object sender, View.TouchEventArgs touchEventArgs, MapMarker marker, Constants.PointType markerType, int position, bool isSelectedPoint, bool isNearbyPoint)
        {
            View popup;
            var topOffset = 0;
            var leftOffset = 0;

            var isHotelSelected = false;
            if (markerType == Constants.PointType.Hotel && isSelectedPoint)
                isHotelSelected = true;

            if (markerType == Constants.PointType.RouteStop)
            {
                topOffset = 300;
                leftOffset = 110;
            }
            else
            {
                topOffset = 350;
                leftOffset = isHotelSelected ? 172 : 126;
            }

            switch (touchEventArgs.Event.Action)
            {
                case MotionEventActions.Down:
                    // Zoom gestures stay off until the finger lifts and then come back only for
                    // online layers, matching SetOnlineMode.
                    _mapView.MapAllowZoom = false;
                    //create popup
                    if (_visiblePopup == null)
                    {
                        popup = CreatePopup(markerType, position, isSelectedPoint, isNearbyPoint);
                        marker.AddPopup(popup, MapHelpers.toDP(topOffset, _scale), MapHelpers.toDP(leftOffset, _scale), 0, 0);
                        marker.ShowPopup();
                        _visiblePopup = marker;
                    }
                    //another popup is visible
                    else if (!_visiblePopup.Equals(marker))
                    {
                        if (_currentInfoboxPhoto != null)
                        {
                            _currentInfoboxPhoto.Dispose();
                        }
                        popup = CreatePopup(markerType, position, isSelectedPoint, isNearbyPoint);
                        marker.AddPopup(popup, MapHelpers.toDP(topOffset, _scale), MapHelpers.toDP(leftOffset, _scale), 0, 0);
                        marker.ShowPopup();
                        _visiblePopup.RemovePopup();
                        _visiblePopup = marker;
                    }
                    else if (_visiblePopup.Equals(marker))
                    {
                        if (_currentInfoboxPhoto != null)
                        {
                            _currentInfoboxPhoto.Dispose();
                        }
                        marker.RemovePopup();
                        _visiblePopup = null;
                    }
                    break;
                case MotionEventActions.Up:
                    if (_isLayerOnline)
                        _mapView.MapAllowZoom = true;
                    break;
            }
        }

        #endregion

        #region Fill Markers

        /// <summary>
        /// Empties every loaded list that exists, plus the route markers, route points and
        /// mid-level cache, before a new load. Null lists are skipped because a kind may never have
        /// been loaded.
        /// </summary>
        private void ClearLists()
        {
            if (_hotels != null)
                _hotels.Clear();
            if (_events != null)
                _events.Clear();
            if (_entertainmentActivities != null)
                _entertainmentActivities.Clear();
            if (_entertainmentCompanies != null)
                _entertainmentCompanies.Clear();
            if (_seeDoAttractions != null)
                _seeDoAttractions.Clear();
            if (_companies != null)
                _companies.Clear();
            if (_activities != null)
                _activities.Clear();
            if (_shopping != null)
                _shopping.Clear();
            if (_usefulAttractions != null)
                _usefulAttractions.Clear();
            if (_usefulCompanies != null)
                _usefulCompanies.Clear();
            if (_routeStopMarkers != null)
                _routeStopMarkers.Clear();
            if (_routePoints != null)
                _routePoints.Clear();
            if (_midlevelMarkers != null)
                _midlevelMarkers.Clear();
        }

        /// <summary>
        /// Blocks the UI and runs the database load on a background task. The continuation runs on
        /// the synchronization context captured when this method is called, so it must be called
        /// from the UI thread. The continuation builds markers for the current cluster level, marks
        /// the map initialized, schedules a visibility pass, adds the user marker and centers the
        /// map.
        /// </summary>
        private void FillMapMarkers()
        {
            _mapView.ClearMarkers();
            Helpers.BlockUi(this);

            Task.Factory.StartNew(() =>
            {
                if (_isMainMapIntent)
                {
                    RetrieveNearbyMarkerData();
                }
                else
                {
                    RetrieveMarkerData();
                }
            })
                .ContinueWith((task) =>
                {
                    // The cluster level's integer value is passed as the digit count, so the mid
                    // level gives 0.01-degree cells.
                    AddRetrievedMarkers((int)_currentClusterLevel);
                    Helpers.UnBlockUi();
                    _isMapInitialized = true;
                    // ShowPointsInView is posted so it runs after the marker additions already
                    // posted to the same looper.
                    using (var h = new Handler(Looper.MainLooper))
                    {
                        h.Post(() =>
                        {
                            ShowPointsInView();
                        });
                    }

                    if (_userLocation != null)
                    {
                        _userLocationMarker = GetUsersLocationMarker();
                        AddMarkerOnUiThread(_userLocationMarker);

                    }

                    // CenterMap does its work only on the first load.
                    CenterMap();
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Loads hotels and see-do items for a radius argument of 1000 around the user, or around
        /// the city center constants when there is no fix. It also loads the food and fun
        /// subcategories that infobox labels use. It adds Hotel, SeeDo and Activity to
        /// _markerKinds, so steps that check the kinds treat the main map as those kinds.
        /// </summary>
        private void RetrieveNearbyMarkerData()
        {
            var longitude = _userLocation != null ? _userLocation.Longitude.ToString(CultureInfo.InvariantCulture) : Constants.CityCenterLongitude;
            var latitude = _userLocation != null ? _userLocation.Latitude.ToString(CultureInfo.InvariantCulture) : Constants.CityCenterLatitude;
            ClearLists();

            // Only the main map load sets _startAtUser, which CenterMap checks before moving to
            // the user.
            _startAtUser = _userLocation != null;
            // This runs in the background task, so the view is changed on the UI thread.
            RunOnUiThread(() => _mapView.MapZoom = 15);

            using (var db = SqlConnection.GetDatabase())
            {
                _hotels = db.GetNearbyHotels(_languageCode, longitude, latitude, 1000).ToList();
                _markerKinds.Add(Constants.PointType.Hotel);

                _categories = db.GetFoodFunSubcategories(_languageCode).ToList();
                db.GetNearbySeeDo(_languageCode, longitude, latitude, 1000, out _seeDoAttractions, out _activities);
                _markerKinds.Add(Constants.PointType.SeeDo);
                _markerKinds.Add(Constants.PointType.Activity);
            }
        }

        /// <summary>
        /// Runs on the background task and fills only the lists for the kinds in _markerKinds. Each
        /// kind loads its selected item the first time when _markerId is above zero, then its
        /// filtered list; the location strings are empty when there is no fix. Category lists
        /// filter the per-category queries, and an empty filter reads every category.
        /// </summary>
        private void RetrieveMarkerData()
        {
            var longitude = _userLocation != null ? _userLocation.Longitude.ToString(CultureInfo.InvariantCulture) : string.Empty;
            var latitude = _userLocation != null ? _userLocation.Latitude.ToString(CultureInfo.InvariantCulture) : string.Empty;
            ClearLists();

            using (var db = SqlConnection.GetDatabase())
            {
                if (_markerKinds.Contains(Constants.PointType.Hotel))
                {
                    if (_markerId > 0 && _selectedHotel == null)
                    {
                        _selectedHotel = db.GetHotel(_markerId, _languageCode);
                    }

                    _hotels = db.GetHotelsFiltered(_languageCode, longitude, latitude).ToList();
                }
                if (_markerKinds.Contains(Constants.PointType.EntertainmentEvent))
                {
                    if (_markerId > 0 && _selectedEvent == null)
                    {
                        _selectedEvent = db.GetEvent(_markerId, _languageCode);
                    }
                    var cats = db.GetEntertainmentCategories(_languageCode);
                    _events = new List<Event>();
                    foreach (var cat in cats)
                    {
                        if (_entertainmentCurrentCategories.Select(us => us.Name).Contains(cat.Name) || _entertainmentCurrentCategories.Count == 0)
                        {
                            // The events query takes no category, so the full event list is read
                            // once, for the first matching category.
                            _events.AddRange(db.GetEntertainmentEventsFiltered(_languageCode, longitude, latitude).ToList());
                            break;
                        }
                    }
                }
                if (_markerKinds.Contains(Constants.PointType.SeeDo))
                {
                    if (_markerId > 0 && _selectedAttraction == null)
                    {
                        _selectedAttraction = db.GetAttraction(_markerId, _languageCode);
                    }
                    if (_isTopSeedo)
                        _seeDoAttractions = db.GetTopAttractions(_languageCode).ToList();
                    else
                        _seeDoAttractions = db.GetAttractionsFiltered(_languageCode, longitude, latitude).ToList();
                }
                if (_markerKinds.Contains(Constants.PointType.FF))
                {
                    if (_markerId > 0 && _selectedCompany == null)
                    {
                        _selectedCompany = db.GetCompany(_markerId, _languageCode);
                    }

                    // Food and fun filters match on category id against the base categories, while
                    // the other groups match on name.
                    _categories = db.GetFoodFunBaseCategories(_languageCode).ToList();
                    _companies = new List<Company>();
                    foreach (var item in _categories.Where(cat => _foodFunCurrentCategories.Select(us => us.CategoryId).Contains(cat.CategoryId) || _foodFunCurrentCategories.Count == 0))
                    {
                        _companies.AddRange(db.GetCompaniesFilteredByBaseCategory(item.CategoryId, _languageCode, longitude, latitude).ToList());
                    }
                }
                if (_markerKinds.Contains(Constants.PointType.Activity))
                {
                    if (_markerId > 0 && _selectedActivity == null)
                    {
                        _selectedActivity = db.GetActivity(_markerId, _languageCode);
                    }
                    _activities = db.GetActivitiesFiltered(_languageCode, longitude, latitude).ToList();
                }
                if (_markerKinds.Contains(Constants.PointType.Shopping))
                {
                    if (_markerId > 0 && _selectedCompany == null)
                    {
                        _selectedShopping = db.GetCompany(_markerId, _languageCode);
                    }
                    _shopping = db.GetShoppingCompanies(_languageCode, longitude, latitude).ToList();
                }
                if (_markerKinds.Contains(Constants.PointType.UsefulAttraction))
                {
                    if (_markerId > 0 && _selectedUsefulAttraction == null)
                    {
                        _selectedUsefulAttraction = db.GetAttraction(_markerId, _languageCode);
                    }
                    var cats = db.GetUsefulInfoCategories(_languageCode);
                    _usefulAttractions = new List<Attraction>();
                    foreach (var cat in cats)
                    {
                        if (_usefulInfoCurrentCategories.Select(us => us.Name).Contains(cat.Name) || _usefulInfoCurrentCategories.Count == 0)
                        {
                            _usefulAttractions.AddRange(db.GetUsefulInfoAttractionsFilteredForCategory(_languageCode, cat, longitude, latitude).ToList());
                        }
                    }
                }
                if (_markerKinds.Contains(Constants.PointType.UsefulCompany))
                {
                    if (_markerId > 0 && _selectedUsefulCompany == null)
                    {
                        _selectedUsefulCompany = db.GetCompany(_markerId, _languageCode);
                    }

                    var cats = db.GetUsefulInfoCategories(_languageCode);
                    _usefulCompanies = new List<Company>();
                    db.GetFilters();
                    foreach (var cat in cats)
                    {
                        if (_usefulInfoCurrentCategories.Select(us => us.Name).Contains(cat.Name) || _usefulInfoCurrentCategories.Count == 0)
                        {
                            _usefulCompanies.AddRange(db.GetUsefulInfoCompaniesFilteredForCategory(_languageCode, cat, longitude, latitude).ToList());
                        }
                    }
                }
                if (_markerKinds.Contains(Constants.PointType.EntertainmentCompany))
                {
                    if (_markerId > 0 && _selectedUsefulCompany == null)
                    {
                        _selectedEntertainmentCompany = db.GetCompany(_markerId, _languageCode);
                    }

                    var cats = db.GetEntertainmentCategories(_languageCode);
                    _entertainmentCompanies = new List<Company>();
                    foreach (var cat in cats)
                    {
                        if (_entertainmentCurrentCategories.Select(us => us.Name).Contains(cat.Name) || _entertainmentCurrentCategories.Count == 0)
                        {
                            _entertainmentCompanies.AddRange(db.GetEntertainmentCompaniesFilteredForCategory(_languageCode, cat, longitude, latitude).ToList());
                        }
                    }
                }
                if (_markerKinds.Contains(Constants.PointType.EntertainmentAct))
                {
                    if (_markerId > 0 && _selectedUsefulCompany == null)
                    {
                        _selectedEntertainmentActivity = db.GetActivity(_markerId, _languageCode);
                    }

                    var cats = db.GetEntertainmentCategories(_languageCode);
                    _entertainmentActivities = new List<Activity>();
                    foreach (var cat in cats)
                    {
                        if (_entertainmentCurrentCategories.Select(us => us.Name).Contains(cat.Name) || _entertainmentCurrentCategories.Count == 0)
                        {
                            _entertainmentActivities.AddRange(db.GetEntertainmentActivitiesFilteredForCategory(_languageCode, cat, longitude, latitude).ToList());
                        }
                    }
                }
                // A route map is never clustered: _isRoute makes the zoom and touch paths skip
                // reclustering.
                if (_markerKinds.Contains(Constants.PointType.Route))
                {
                    var relatedBusinessIds = new List<int>();
                    if (_markerId > 0)
                    {
                        _route = db.GetRoute(_markerId);
                    }
                    _isRoute = true;
                    // Stops are loaded for any _markerId, but the route itself is loaded only when
                    // the id is above zero.
                    _routeStops = db.GetRouteStops(_markerId).ToList();

                    // In the first pass, stops without their own photo take their related
                    // attraction's photo, and stops tied to a business are collected so their
                    // companies can be fetched in one query.
                    foreach (var routeStop in _routeStops)
                    {
                        if (routeStop.MainPhotoId != 0)
                        {
                            //keep original value
                            routeStop.MainPhotoId = routeStop.MainPhotoId;
                        }
                        else if (routeStop.RelatedAttractionId != 0)
                        {
                            routeStop.MainPhotoId = db.GetAttraction(routeStop.RelatedAttractionId, _languageCode).MainPhotoId;
                        }
                        else if (routeStop.RelatedBusinessId != 0)
                        {
                            relatedBusinessIds.Add(routeStop.RelatedBusinessId);
                        }
                    }

                    // The second pass copies each related company's photo id onto its stop.
                    var companies = db.GetCompanies(_languageCode, relatedBusinessIds).ToList();

                    foreach (var routeStop in _routeStops)
                    {
                        if (routeStop.RelatedBusinessId != 0)
                        {
                            routeStop.MainPhotoId = companies.Find(c => c.CompanyId == routeStop.RelatedBusinessId).MainPhotoId;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the loaded lists into marker infos and then markers, clustered with size decimal
        /// digits. listPosition is the item's index in its source list, counted over every item
        /// including skipped ones, so popups and detail launches can index the list directly. Items
        /// whose coordinates fail to parse, and the selected item, get no marker. Route stops
        /// bypass clustering and end the method early.
        /// </summary>
        private void AddRetrievedMarkers(int size)
        {
            int allMarkersCount = 0;
            List<MarkerInfo> list = new List<MarkerInfo>();
            if (_hotels != null && _hotels.Count > 0)
            {
                // The total shown in the action bar counts every loaded item, including those with
                // unparsable coordinates and the selected one.
                allMarkersCount += _hotels.Count;
                int count = -1;
                foreach (var h in _hotels)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(h.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(h.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        if (_selectedHotel == null || h.Id != _selectedHotel.Id)
                        {
                            var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                            list.Add(new MarkerInfo(coord.Latitude, coord.Longitude, Constants.PointType.Hotel, count));
                        }
                    }
                }
            }
            if (_events != null && _events.Count > 0)
            {
                allMarkersCount += _events.Count;
                int count = -1;
                foreach (var h in _events)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(h.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(h.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        if (_selectedEvent == null || h.Id != _selectedEvent.Id)
                        {
                            var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                            list.Add(new MarkerInfo(coord.Latitude, coord.Longitude, Constants.PointType.EntertainmentEvent, count));
                        }
                    }
                }
            }
            if (_seeDoAttractions != null && _seeDoAttractions.Count > 0)
            {
                allMarkersCount += _seeDoAttractions.Count;
                int count = -1;
                foreach (var a in _seeDoAttractions)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(a.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(a.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        if (_selectedAttraction == null || a.Id != _selectedAttraction.Id)
                        {
                            var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                            list.Add(new MarkerInfo(coord.Latitude, coord.Longitude, Constants.PointType.SeeDo, count));
                        }
                    }
                }
            }
            if (_activities != null && _activities.Count > 0)
            {
                allMarkersCount += _activities.Count;
                int count = -1;
                foreach (var a in _activities)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(a.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(a.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        if (_selectedActivity == null || a.Id != _selectedActivity.Id)
                        {
                            var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                            list.Add(new MarkerInfo(coord.Latitude, coord.Longitude, Constants.PointType.Activity, count));
                        }
                    }
                }
            }
            if (_companies != null && _companies.Count > 0)
            {
                allMarkersCount += _companies.Count;
                int count = -1;
                foreach (var c in _companies)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(c.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(c.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        if (_selectedCompany == null || c.CompanyId != _selectedCompany.CompanyId)
                        {
                            var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                            list.Add(new MarkerInfo(coord.Latitude, coord.Longitude, Constants.PointType.FF, count));
                        }
                    }
                }
            }
            if (_shopping != null && _shopping.Count > 0)
            {
                allMarkersCount += _shopping.Count;
                int count = -1;
                foreach (var s in _shopping)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(s.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(s.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        if (_selectedShopping == null || s.CompanyId != _selectedShopping.CompanyId)
                        {
                            var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                            list.Add(new MarkerInfo(coord.Latitude, coord.Longitude, Constants.PointType.Shopping, count));
                        }
                    }
                }
            }
            if (_usefulAttractions != null && _usefulAttractions.Count > 0)
            {
                allMarkersCount += _usefulAttractions.Count;
                int count = -1;
                foreach (var c in _usefulAttractions)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(c.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(c.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        if (_selectedUsefulAttraction == null || c.Id != _selectedUsefulAttraction.Id)
                        {
                            var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                            list.Add(new MarkerInfo(coord.Latitude, coord.Longitude, Constants.PointType.UsefulAttraction, count));
                        }
                    }
                }
            }
            if (_usefulCompanies != null && _usefulCompanies.Count > 0)
            {
                allMarkersCount += _usefulCompanies.Count;
                int count = -1;
                foreach (var c in _usefulCompanies)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(c.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(c.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        if (_selectedUsefulCompany == null || c.CompanyId != _selectedUsefulCompany.CompanyId)
                        {
                            var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                            list.Add(new MarkerInfo(coord.Latitude, coord.Longitude, Constants.PointType.UsefulCompany, count));
                        }
                    }
                }
            }
            if (_entertainmentCompanies != null && _entertainmentCompanies.Count > 0)
            {
                allMarkersCount += _entertainmentCompanies.Count;
                int count = -1;
                foreach (var c in _entertainmentCompanies)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(c.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(c.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        if (_selectedEntertainmentCompany == null || c.CompanyId != _selectedEntertainmentCompany.CompanyId)
                        {
                            var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                            list.Add(new MarkerInfo(coord.Latitude, coord.Longitude, Constants.PointType.EntertainmentCompany, count));
                        }
                    }
                }
            }
            if (_entertainmentActivities != null && _entertainmentActivities.Count > 0)
            {
                allMarkersCount += _entertainmentActivities.Count;
                int count = -1;
                foreach (var c in _entertainmentActivities)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(c.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(c.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        if (_selectedEntertainmentActivity == null || c.ActivityId != _selectedEntertainmentActivity.ActivityId)
                        {
                            var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                            list.Add(new MarkerInfo(coord.Latitude, coord.Longitude, Constants.PointType.EntertainmentAct, count));
                        }
                    }
                }
            }
            if (_routeStops != null && _routeStops.Count > 0)
            {
                int count = -1;
                foreach (var r in _routeStops)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(r.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(r.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        // Each stop gets a numbered marker and carries its own encoded polyline
                        // segment, decoded into a separate line layer. A stop whose polyline
                        // decodes to null draws no segment.
                        _routeStopMarkers.Add(AddRouteStop(new OsmSharp.Math.Geo.GeoCoordinate(lat, lon), count, r.SortOrder));
                        _routePoints = MapHelpers.DecodePolylinePoints(r.Polyline);
                        if (_routePoints != null)
                            _routeLayer.Add(AddPolylineLayer(_routePoints.ToArray(), SimpleColor.FromKnownColor(KnownColor.Blue)));
                    }
                }
                SetActionbarTitles(GetString(Resource.String.routes_header), null);
                return;
            }
            else if (_routeStops != null && _routeStops.Count == 0)
            {
                // An empty route shows the route's own title; _route is loaded only when _markerId
                // is above zero.
                SetActionbarTitles(_route.Title, null);
                return;
            }


            // Only the lists are dropped here; ResetMap or ClearMarkers has already taken their
            // markers off the map before this runs.
            _InViewMarkers.Clear();
            _OutOfViewMarkers.Clear();

            // The first mid-level pass is stored in _midlevelMarkers so DoFullMapClustering can
            // reuse it; ClearLists empties that cache before each load.
            if (size == 2 && _midlevelMarkers.Count == 0)
            {
                _InViewMarkers = CreateClusters(list, size);
                _midlevelMarkers.AddRange(_InViewMarkers);
            }
            else
            {
                _InViewMarkers = CreateClusters(list, size);
            }
            // The subtitle shows the loaded total, not the number of drawn markers or clusters.
            // For example, 40 hotels with 3 unparsable coordinates still show 40.
            var markercount = allMarkersCount.ToString();
            SetActionbarTitles(_title, markercount);
        }

        /// <summary>
        /// Groups marker infos into grid cells by truncating latitude and longitude to size decimal
        /// digits. With size 2, latitude 37.98765 becomes truncate(3798.765) / 100 = 37.98, so each
        /// cell spans 0.01 degrees; size 1 gives 0.1-degree cells and size 3 gives 0.001-degree
        /// cells. The first member of each cell keeps a running mean of the members' positions, and
        /// AddClusters then turns the cells into markers.
        /// </summary>
        private List<MapMarker> CreateClusters(List<MarkerInfo> _markerList, int size)
        {
            var clusters = new Dictionary<OsmSharp.Math.Geo.GeoCoordinate, List<MarkerInfo>>();
            List<MarkerInfo> childMarkers = new List<MarkerInfo>();
            foreach (var marker in _markerList)
            {
                //every distinct point
                OsmSharp.Math.Geo.GeoCoordinate mKey = new OsmSharp.Math.Geo.GeoCoordinate(marker.Latitute, marker.Longitude);
                //every loop gets the key(rounded points)
                OsmSharp.Math.Geo.GeoCoordinate key = new OsmSharp.Math.Geo.GeoCoordinate((Math.Truncate(Math.Pow(10, size) * marker.Latitute) / (Math.Pow(10, size))), (Math.Truncate((Math.Pow(10, size)) * marker.Longitude) / (Math.Pow(10, size))));
                // A fresh copy is stored so the caller's marker infos, which may be the members of
                // an open cluster, keep their own parentClusterPosition.
                var tempMarker = new MarkerInfo(mKey.Latitude, mKey.Longitude, marker.markerKind, marker.listPosition);

                if (
                    clusters.TryGetValue(
                        key,
                        out childMarkers))
                {
                    childMarkers.Add(tempMarker);
                    // Incremental mean kept on the first member: with n members, mean = (old mean
                    // × (n − 1) + new point) / n. For example, 37.981 and then 37.985 give (37.981
                    // + 37.985) / 2 = 37.983.
                    childMarkers.First().parentClusterPosition = new OsmSharp.Math.Geo.GeoCoordinate(((childMarkers.First().parentClusterPosition.Latitude) * (childMarkers.Count - 1) + mKey.Latitude) / childMarkers.Count, ((childMarkers.First().parentClusterPosition.Longitude) * (childMarkers.Count - 1) + mKey.Longitude) / childMarkers.Count);
                }
                else
                {
                    childMarkers = new List<MarkerInfo>();
                    tempMarker.parentClusterPosition = new OsmSharp.Math.Geo.GeoCoordinate(tempMarker.Latitute, tempMarker.Longitude);
                    childMarkers.Add(tempMarker);
                    clusters.Add(key, childMarkers);
                }
            }
            return AddClusters(clusters, size);
        }

        /// <summary>
        /// A cell with more than two members becomes one cluster marker showing the count; a cell
        /// with one or two members has its points drawn individually. Every new marker is added to
        /// the map and returned.
        /// </summary>
        private List<MapMarker> AddClusters(Dictionary<OsmSharp.Math.Geo.GeoCoordinate, List<MarkerInfo>> clusters, int size)
        {
            List<MapMarker> newMarkers = new List<MapMarker>();
            foreach (var entry in clusters)
            {
                if (entry.Value.Count > 2)
                {
                    var clusterMarker = new MapMarker(this, entry.Value.First().parentClusterPosition);

                    clusterMarker.View.SetImageBitmap(CreateClusterBitmap(entry.Value.Count, _clusterLayout));

                    clusterMarker.View.LayoutParameters.Width = MapHelpers.toDP(50, _scale);
                    clusterMarker.View.LayoutParameters.Height = MapHelpers.toDP(50, _scale);

                    // The touch handler captures this cell's member list, the same instance that
                    // is compared later to tell which cluster is open.
                    clusterMarker.View.Touch += (sender, args) =>
                        {
                            clusterTouch(sender, args, entry.Value, clusterMarker, size);
                        };
                    // The cluster is placed two thirds of the way toward the members' mean and one
                    // third toward the cell center. With key 37.98 at size 2 the cell center is
                    // 37.985, so a mean of 37.983 gives (2 × 37.983 + 37.985) / 3 ≈ 37.9837.
                    var smallLatitude = entry.Key.Latitude + (0.5 * Math.Pow(10, -size));
                    var smallLongitude = entry.Key.Longitude + (0.5 * Math.Pow(10, -size));
                    clusterMarker.Location = new OsmSharp.Math.Geo.GeoCoordinate((2 * clusterMarker.Location.Latitude + smallLatitude) / 3, (2 * clusterMarker.Location.Longitude + smallLongitude) / 3);
                    newMarkers.Add(clusterMarker);

                    AddMarkerOnUiThread(clusterMarker);
                }
                else
                {
                    for (var i = 0; i < entry.Value.Count; i++)
                    {
                        var mapMarker = new MapMarker(this, entry.Value.ElementAt(i).Coord);
                        newMarkers.Add(AddPoint(mapMarker, entry.Value.ElementAt(i).markerKind, entry.Value.ElementAt(i).listPosition, false));
                    }
                }
            }
            return newMarkers;
        }

        /// <summary>
        /// Rebuilds every marker for a new cluster level. It clears the map, reuses the cached
        /// mid-level markers when going back to mid and otherwise reclusters the loaded lists, then
        /// restores the selected point, nearby points and user marker. The UI is unblocked 400 ms
        /// later, after the marker additions posted above.
        /// </summary>
        private void DoFullMapClustering(ClusterLevel level)
        {
            Helpers.BlockUi(this);
            ResetMap();
            _currentClusterLevel = level;
            if (_midlevelMarkers.Count > 0 && level == ClusterLevel.mid)
            {
                _InViewMarkers.Clear();
                _OutOfViewMarkers.Clear();
                _InViewMarkers = _midlevelMarkers;
                AddMarkersFromList(_midlevelMarkers);
            }
            else
            {
                AddRetrievedMarkers((int)level);
            }

            ShowSelectedPoint();
            AddNearbyPoints();

            if (_userLocation != null)
            {
                _userLocationMarker = GetUsersLocationMarker();
                AddMarkerOnUiThread(_userLocationMarker);
            }
            using (var h = new Handler(Looper.MainLooper))
            {
                h.PostDelayed(() =>
                {
                    Helpers.UnBlockUi();
                }, 400);
            }
        }

        /// <summary>
        /// Re-adds markers that were already built, through MapHelpers' UI-thread helper, without
        /// creating new ones.
        /// </summary>
        private void AddMarkersFromList(List<MapMarker> list)
        {
            for (var i = 0; i < list.Count; i++)
            {
                MapHelpers.AddMarkerOnUiThread(_mapView, list[i]);
            }
        }

        /// <summary>
        /// Opens a cluster, whether on midlevel or lowlevel
        /// </summary>
        /// <param name="currentCluster"></param>
        /// <param name="clusterMarker"></param>
        /// <param name="isLowestLevel"></param>
        private void OpenCluster(List<MarkerInfo> currentCluster, MapMarker clusterMarker, bool isLowestLevel = false)
        {
            // At the mid level, the cluster's members are reclustered into 0.001-degree cells and
            // shown, and the camera zooms in. The cluster marker is then removed and its view
            // hidden.
            if (!isLowestLevel)
            {
                _InViewMarkers.Remove(clusterMarker);
                _enabledMidLvlCluster = currentCluster;
                _visibleMidLvlMarkers = CreateClusters(currentCluster, 3);
                // Stamping the finish time makes CheckEventConflictCluster ignore cluster touches
                // for the next 500 ms.
                _previousClusteringFinish = SystemClock.UptimeMillis();

                ZoomToCluster(clusterMarker, currentCluster.Count);
                _mapView.RemoveMarker(clusterMarker);
                clusterMarker.View.Visibility = ViewStates.Gone;
            }
            else
            {
                // At the low level, every member is drawn as its own point and tracked in
                // _visibleLowLvlMarkers, so the next low-level opening can remove them.
                _currentClusterMarker = clusterMarker;

                _enabledLowLvlCluster = currentCluster;
                for (var i = 0; i < currentCluster.Count; i++)
                {
                    var mapMarker = new MapMarker(this, currentCluster.ElementAt(i).Coord);
                    AddPoint(mapMarker, currentCluster.ElementAt(i).markerKind, currentCluster.ElementAt(i).listPosition, false);
                    _visibleLowLvlMarkers.Add(mapMarker);
                }
                _previousClusteringFinish = SystemClock.UptimeMillis();
                _mapView.RemoveMarker(clusterMarker);
            }
        }

        /// <summary>
        /// Toggles the events and see-do points near the marker whose popup is open. The first
        /// press loads them on a background task and adds them on the UI thread; the second press
        /// removes them. The button text flips to match.
        /// </summary>
        private void ShowNearbyPoints(TextView text)
        {
            if (!_showingNearbyPoints)
            {
                Helpers.BlockUi(this);

                Task.Factory.StartNew(() =>
                {
                    RetrieveNearbyPoints();
                })
                    .ContinueWith((task) =>
                    {
                        AddNearbyPoints();
                        Helpers.UnBlockUi();
                        text.Text = GetString(Resource.String.nearby_points_show_close);
                        _showingNearbyPoints = true;
                    }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                text.Text = GetString(Resource.String.nearby_points_show);
                _showingNearbyPoints = false;
                HideNearbyPoints();
            }
        }

        /// <summary>
        /// Removes only the nearby markers; the nearby lists stay loaded.
        /// </summary>
        private void HideNearbyPoints()
        {
            for (var i = 0; i < _nearbyMarkers.Count; i++)
            {
                _mapView.RemoveMarker(_nearbyMarkers.ElementAt(i));
            }
            _nearbyMarkers.Clear();
        }

        /// <summary>
        /// Queries with a radius argument of 1000 around the marker whose popup is open. With no
        /// popup open, nothing is loaded.
        /// </summary>
        private void RetrieveNearbyPoints()
        {
            if (_nearbyEvents != null)
                _nearbyEvents.Clear();
            if (_nearbyAttractions != null)
                _nearbyAttractions.Clear();


            using (var db = SqlConnection.GetDatabase())
            {
                if (_visiblePopup != null)
                {
                    _nearbyEvents = db.GetNearbyEvents(_languageCode, _visiblePopup.Location.Longitude.ToString(CultureInfo.InvariantCulture), _visiblePopup.Location.Latitude.ToString(CultureInfo.InvariantCulture), 1000).ToList();
                    List<Activity> outAct = new List<Activity>();
                    db.GetNearbySeeDo(_languageCode, _visiblePopup.Location.Longitude.ToString(CultureInfo.InvariantCulture), _visiblePopup.Location.Latitude.ToString(CultureInfo.InvariantCulture), 1000, out _nearbyAttractions, out outAct);
                }
            }
        }

        /// <summary>
        /// Adds a marker for each nearby event and attraction with parsable coordinates. The
        /// position is the index in the nearby list, which CreatePopup reads when isNearbyPoint is
        /// true.
        /// </summary>
        private void AddNearbyPoints()
        {
            if (_nearbyEvents != null)
            {
                int count = -1;
                foreach (var e in _nearbyEvents)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(e.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(e.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                        var mMarker = new MapMarker(this, coord);
                        AddPoint(mMarker, Constants.PointType.EntertainmentEvent, count, true);
                        _nearbyMarkers.Add(mMarker);
                    }
                }
            }
            if (_nearbyAttractions != null)
            {
                int count = -1;
                foreach (var a in _nearbyAttractions)
                {
                    count++;
                    double lon, lat;
                    if (double.TryParse(a.Longitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lon) && double.TryParse(a.Latitude, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
                    {
                        var coord = new OsmSharp.Math.Geo.GeoCoordinate(lat, lon);
                        var mMarker = new MapMarker(this, coord);
                        AddPoint(mMarker, Constants.PointType.SeeDo, count, true);
                        _nearbyMarkers.Add(mMarker);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the numbered stop marker, posts it to the map and returns it for the route stop
        /// list that CenterMap fits.
        /// </summary>
        private MapMarker AddRouteStop(OsmSharp.Math.Geo.GeoCoordinate routeStopLocation, int position, int sortOrder)
        {
            var routeMarker = AddRouteStopMarker(routeStopLocation, sortOrder, position);
            AddMarkerOnUiThread(routeMarker);
            return routeMarker;
        }

        private MapMarker AddRouteStopInfoBox(MapMarker routeMarker, int position)
        {
            MapHelpers.setMarkerParameters(this, routeMarker, Resource.Drawable.ic_map_pin_route, false, _scale);
            routeMarker.View.Touch += (sender, args) =>
            {
                markerTouch(sender, args, routeMarker, Constants.PointType.RouteStop, position, false, false);
            };
            return routeMarker;
        }

        private void RemoveMarkers(List<MapMarker> markersToRemove)
        {
            foreach (var marker in markersToRemove)
            {
                _mapView.RemoveMarker(marker);
            }
        }

        /// <summary>
        /// Styles a marker with its kind's pin, highlighted when isSelectedPoint is true, and sends
        /// its touches to markerTouch with the item's list position. Activities share the see-do
        /// pin, the three entertainment kinds share the event pin, and route kinds get no pin
        /// style. The marker's own popup toggle is turned off, so markerTouch alone opens and
        /// closes popups.
        /// </summary>
        private MapMarker AddPoint(MapMarker marker, Constants.PointType markerType, int position, bool isNearbyPoint, bool isSelectedPoint = false)
        {
            switch (markerType)
            {
                case Constants.PointType.Hotel:
                    MapHelpers.setMarkerParameters(this, marker, Resource.Drawable.ic_map_pin_hotel, isSelectedPoint, _scale);
                    break;
                case Constants.PointType.EntertainmentEvent:
                    MapHelpers.setMarkerParameters(this, marker, Resource.Drawable.ic_map_pin_event, isSelectedPoint, _scale);
                    break;
                case Constants.PointType.SeeDo:
                    MapHelpers.setMarkerParameters(this, marker, Resource.Drawable.ic_map_pin_seedo, isSelectedPoint, _scale);
                    break;
                case Constants.PointType.FF:
                    MapHelpers.setMarkerParameters(this, marker, Resource.Drawable.ic_map_pin_food_fun, isSelectedPoint, _scale);
                    break;
                case Constants.PointType.Activity:
                    MapHelpers.setMarkerParameters(this, marker, Resource.Drawable.ic_map_pin_seedo, isSelectedPoint, _scale);
                    break;
                case Constants.PointType.Shopping:
                    MapHelpers.setMarkerParameters(this, marker, Resource.Drawable.ic_map_pin_shopping, isSelectedPoint, _scale);
                    break;
                case Constants.PointType.UsefulCompany:
                    MapHelpers.setMarkerParameters(this, marker, Resource.Drawable.ic_map_pin_useful, isSelectedPoint, _scale);
                    break;
                case Constants.PointType.UsefulAttraction:
                    MapHelpers.setMarkerParameters(this, marker, Resource.Drawable.ic_map_pin_useful, isSelectedPoint, _scale);
                    break;
                case Constants.PointType.EntertainmentAct:
                    MapHelpers.setMarkerParameters(this, marker, Resource.Drawable.ic_map_pin_event, isSelectedPoint, _scale);
                    break;
                case Constants.PointType.EntertainmentCompany:
                    MapHelpers.setMarkerParameters(this, marker, Resource.Drawable.ic_map_pin_event, isSelectedPoint, _scale);
                    break;
                case Constants.PointType.RouteAttraction:
                    break;
                case Constants.PointType.RouteCompany:
                    break;
            }
            marker.TogglePopupOnClick = false;
            marker.View.Touch += (sender, args) =>
            {
                markerTouch(sender, args, marker, markerType, position, isSelectedPoint, isNearbyPoint);
            };

            AddMarkerOnUiThread(marker);
            return marker;
        }

        /// <summary>
        /// Builds the infobox view for a touched marker. position indexes the kind's loaded list,
        /// or the nearby list for nearby points, and is ignored for the selected point. Tapping the
        /// infobox finishes the map when it belongs to the selected point; otherwise it opens that
        /// kind's details screen at position.
        /// </summary>
        private View CreatePopup(Constants.PointType markerType, int position, bool isSelectedPoint, bool isNearbyPoint)
        {
            var photoId = -1;
            var subCategoryId = -1;

            if (markerType == Constants.PointType.RouteStop)
            {
                var popup = LayoutInflater.Inflate(Resource.Layout.SmallInfoboxLayout, null);
                var durationText = popup.FindViewById<TextView>(Resource.Id.route_duration);
                var distanceText = popup.FindViewById<TextView>(Resource.Id.route_distance);
                var locationText = popup.FindViewById<TextView>(Resource.Id.route_location);
                var travelModeImageView = popup.FindViewById<ImageView>(Resource.Id.route_travelmode);
                var routeStop = _routeStops.ElementAt(position);
                popup.FindViewById<TextView>(Resource.Id.route_title).Text = routeStop.Name;
                // The last stop is the one whose SortOrder equals the stop count, for example the
                // stop with SortOrder 5 of 5. It hides the travel details because no leg follows
                // it.
                if (routeStop.SortOrder == _routeStops.Count)
                {
                    popup.FindViewById(Resource.Id.route_travel).Visibility = ViewStates.Invisible;
                    locationText.Text = GetString(Resource.String.routestop_final);
                }
                else
                {
                    locationText.Text = GetString(Resource.String.routestop_intermediate);
                    durationText.Text = Helpers.DurationToString(routeStop.Duration, this);
                    distanceText.Text = Helpers.DistanceToString(routeStop.Distance, this);
                    // Only WALKING and DRIVING set an icon; any other mode leaves the layout's
                    // default image.
                    switch (routeStop.TravelMode)
                    {
                        case "WALKING":
                            travelModeImageView.SetImageResource(Resource.Drawable.ic_route_walking);
                            break;
                        case "DRIVING":
                            travelModeImageView.SetImageResource(Resource.Drawable.ic_route_driving);
                            break;
                    }
                }

                photoId = routeStop.MainPhotoId;
                AddPointPhoto(popup, photoId, subCategoryId, markerType);

                return popup;
            }

            var isHotelSelected = false;

            View infobox;
            if (markerType == Constants.PointType.Hotel && isSelectedPoint)
            {
                infobox = LayoutInflater.Inflate(Resource.Layout.InfoboxSelectedHotelLayout, null);
                isHotelSelected = true;
            }
            else
            {
                infobox = LayoutInflater.Inflate(Resource.Layout.InfoboxLayout, null);
            }

            var infobox_linLayout = (RelativeLayout)infobox.FindViewById(Resource.Id.infobox_linearLayout);
            var infobox_title = (TextView)infobox.FindViewById(Resource.Id.infobox_title);
            var infobox_subCategory = (TextView)infobox.FindViewById(Resource.Id.infobox_subCategory);
            var infobox_description = (TextView)infobox.FindViewById(Resource.Id.infobox_description);

            switch (markerType)
            {
                case Constants.PointType.Hotel:

                    var hotel = isSelectedPoint ? _selectedHotel : _hotels.ElementAt(position);

                    infobox_title.Text = hotel.Title;
                    // The stars value is formatted with the localized hotel stars format string.
                    infobox_subCategory.Text = string.Format(_hotelCategoryStarsFormat, hotel.Stars);
                    if (!string.IsNullOrEmpty(hotel.ShortDescription))
                        infobox_description.Text = hotel.ShortDescription;
                    else
                        infobox_description.Text = hotel.Description;

                    infobox_linLayout.Click += (sender, args) =>
                    {
                        if (isSelectedPoint)
                        {
                            Finish();
                            return;
                        }
                        StartHotelDetailsActivity(position);
                    };

                    if (isHotelSelected)
                    {
                        // Only the selected hotel's infobox has the nearby points button, and its
                        // label follows _showingNearbyPoints.
                        var nearbyPointsText = (TextView)infobox.FindViewById(Resource.Id.infobox_nearby_points);
                        nearbyPointsText.Click += (sender, args) =>
                        {
                            ShowNearbyPoints(nearbyPointsText);
                        };
                        if (!_showingNearbyPoints)
                            nearbyPointsText.Text = GetString(Resource.String.nearby_points_show);
                        else
                            nearbyPointsText.Text = GetString(Resource.String.nearby_points_show_close);
                    }

                    photoId = hotel.MainPhotoId;
                    break;
                case Constants.PointType.EntertainmentEvent:

                    Event ev;
                    if (!isNearbyPoint)
                        ev = isSelectedPoint ? _selectedEvent : _events.ElementAt(position);
                    else
                        ev = _nearbyEvents.ElementAt(position);

                    infobox_title.Text = ev.Title;

                    photoId = ev.MainPhotoId;
                    subCategoryId = ev.SubCategoryId;

                    if (!string.IsNullOrEmpty(ev.ShortDescription))
                        infobox_description.Text = ev.ShortDescription;
                    else
                        infobox_description.Text = ev.Description;

                    infobox_linLayout.Click += (sender, args) =>
                    {
                        if (isSelectedPoint)
                        {
                            Finish();
                            return;
                        }
                        // A nearby event opens the details screen with the nearby list, so
                        // position indexes the same list the marker came from.
                        var eventList = !isNearbyPoint ? _events : _nearbyEvents;
                        StartEventDetailsActivity(position, eventList);
                    };
                    break;
                case Constants.PointType.SeeDo:
                    Attraction attr;
                    if (!isNearbyPoint)
                        attr = isSelectedPoint ? _selectedAttraction : _seeDoAttractions.ElementAt(position);
                    else
                        attr = _nearbyAttractions.ElementAt(position);

                    infobox_title.Text = attr.Title;

                    photoId = attr.MainPhotoId;
                    subCategoryId = attr.SubCategoryId;

                    if (!string.IsNullOrEmpty(attr.ShortDescription))
                        infobox_description.Text = attr.ShortDescription;
                    else
                        infobox_description.Text = attr.Description;

                    infobox_linLayout.Click += (sender, args) =>
                    {
                        if (isSelectedPoint)
                        {
                            Finish();
                            return;
                        }
                        var atList = !isNearbyPoint ? _seeDoAttractions : _nearbyAttractions;
                        StartSeeDoDetailsActivity(position, atList);
                    };

                    break;
                case Constants.PointType.FF:
                    Company comp;
                    if (!isNearbyPoint)
                        comp = isSelectedPoint ? _selectedCompany : _companies.ElementAt(position);
                    else
                        comp = _companies.ElementAt(position);

                    infobox_title.Text = comp.Title;

                    photoId = comp.MainPhotoId;
                    subCategoryId = comp.SubCategoryId;

                    if (!string.IsNullOrEmpty(comp.ShortDescription))
                        infobox_description.Text = comp.ShortDescription;
                    else
                        infobox_description.Text = comp.Description;

                    infobox_linLayout.Click += (sender, args) =>
                    {
                        if (isSelectedPoint)
                        {
                            Finish();
                            return;
                        }

                        StartFoodFunDetailsActivity(position, _companies);
                    };
                    break;
                case Constants.PointType.Activity:
                    Activity act;
                    if (!isNearbyPoint)
                        act = isSelectedPoint ? _selectedActivity : _activities.ElementAt(position);
                    else
                        act = _activities.ElementAt(position);

                    infobox_title.Text = act.Title;

                    photoId = act.MainPhotoId;
                    subCategoryId = act.SubCategoryId;


                    if (!string.IsNullOrEmpty(act.ShortDescription))
                        infobox_description.Text = act.ShortDescription;
                    else
                        infobox_description.Text = act.Description;

                    infobox_linLayout.Click += (sender, args) =>
                    {
                        if (isSelectedPoint)
                        {
                            Finish();
                            return;
                        }

                        StartActivityDetailsActivity(position);
                    };
                    break;
                case Constants.PointType.Shopping:
                    Company shop;
                    if (!isNearbyPoint)
                        shop = isSelectedPoint ? _selectedShopping : _shopping.ElementAt(position);
                    else
                        shop = _shopping.ElementAt(position);

                    infobox_title.Text = shop.Title;

                    photoId = shop.MainPhotoId;
                    subCategoryId = shop.SubCategoryId;

                    if (!string.IsNullOrEmpty(shop.ShortDescription))
                        infobox_description.Text = shop.ShortDescription;
                    else
                        infobox_description.Text = shop.Description;

                    infobox_linLayout.Click += (sender, args) =>
                    {
                        if (isSelectedPoint)
                        {
                            Finish();
                            return;
                        }

                        StartShoppingDetailsActivity(position);
                    };
                    break;
                case Constants.PointType.UsefulCompany:
                    Company uCom;
                    if (!isNearbyPoint)
                        uCom = isSelectedPoint ? _selectedUsefulCompany : _usefulCompanies.ElementAt(position);
                    else
                        uCom = _usefulCompanies.ElementAt(position);

                    infobox_title.Text = uCom.Title;

                    photoId = uCom.MainPhotoId;
                    subCategoryId = uCom.SubCategoryId;

                    if (!string.IsNullOrEmpty(uCom.ShortDescription))
                        infobox_description.Text = uCom.ShortDescription;
                    else
                        infobox_description.Text = uCom.Description;

                    infobox_linLayout.Click += (sender, args) =>
                    {
                        if (isSelectedPoint)
                        {
                            Finish();
                            return;
                        }

                        StartUsefulCompanyDetailsActivity(position);
                    };
                    break;
                case Constants.PointType.UsefulAttraction:
                    Attraction uAtt;
                    if (!isNearbyPoint)
                        uAtt = isSelectedPoint ? _selectedUsefulAttraction : _usefulAttractions.ElementAt(position);
                    else
                        uAtt = _usefulAttractions.ElementAt(position);

                    infobox_title.Text = uAtt.Title;

                    photoId = uAtt.MainPhotoId;
                    subCategoryId = uAtt.SubCategoryId;

                    if (!string.IsNullOrEmpty(uAtt.ShortDescription))
                        infobox_description.Text = uAtt.ShortDescription;
                    else
                        infobox_description.Text = uAtt.Description;

                    infobox_linLayout.Click += (sender, args) =>
                    {
                        if (isSelectedPoint)
                        {
                            Finish();
                            return;
                        }

                        StartUsefulAttractionDetailsActivity(position);
                    };
                    break;
                case Constants.PointType.EntertainmentAct:
                    Activity entertainAct;
                    if (!isNearbyPoint)
                        entertainAct = isSelectedPoint ? _selectedEntertainmentActivity : _entertainmentActivities.ElementAt(position);
                    else
                        entertainAct = _entertainmentActivities.ElementAt(position);

                    infobox_title.Text = entertainAct.Title;

                    photoId = entertainAct.MainPhotoId;
                    subCategoryId = entertainAct.SubCategoryId;

                    if (!string.IsNullOrEmpty(entertainAct.ShortDescription))
                        infobox_description.Text = entertainAct.ShortDescription;
                    else
                        infobox_description.Text = entertainAct.Description;

                    infobox_linLayout.Click += (sender, args) =>
                    {
                        if (isSelectedPoint)
                        {
                            Finish();
                            return;
                        }

                        StartEntertainmentActivityDetailsActivity(position);
                    };
                    break;
                case Constants.PointType.EntertainmentCompany:
                    Company entertainmentCompany;
                    if (!isNearbyPoint)
                        entertainmentCompany = isSelectedPoint ? _selectedEntertainmentCompany : _entertainmentCompanies.ElementAt(position);
                    else
                        entertainmentCompany = _entertainmentCompanies.ElementAt(position);

                    infobox_title.Text = entertainmentCompany.Title;

                    photoId = entertainmentCompany.MainPhotoId;
                    subCategoryId = entertainmentCompany.SubCategoryId;

                    if (!string.IsNullOrEmpty(entertainmentCompany.ShortDescription))
                        infobox_description.Text = entertainmentCompany.ShortDescription;
                    else
                        infobox_description.Text = entertainmentCompany.Description;

                    infobox_linLayout.Click += (sender, args) =>
                    {
                        if (isSelectedPoint)
                        {
                            Finish();
                            return;
                        }

                        StartEntertainmentCompanyDetailsActivity(position);
                    };
                    break;
                case Constants.PointType.RouteAttraction:
                    break;
                case Constants.PointType.RouteCompany:
                    break;
            }

            AddPointPhoto(infobox, photoId, subCategoryId, markerType);
            return infobox;
        }

        /// <summary>
        /// Fills the infobox's subcategory label and photo. For kinds other than food and fun, the
        /// subcategory name comes from the database; for food and fun it comes from the loaded
        /// _categories by id. A value of -1 means no subcategory and leaves the text as it was set.
        /// A photo is scaled to 85 by 85; without one, the not-available image is shown.
        /// </summary>
        private void AddPointPhoto(View infobox, int photoId, int subCategoryId, Constants.PointType markerType)
        {
            Photo photo = null;
            string subCategory;

            using (var db = SqlConnection.GetDatabase())
            {
                photo = db.GetPhoto(photoId);

                if (markerType != Constants.PointType.FF && subCategoryId >= 0)
                {
                    var subCat = db.GetSubCategory(subCategoryId, _languageCode);
                    subCategory = subCat != null ? subCat.Name : "";
                    infobox.FindViewById<TextView>(Resource.Id.infobox_subCategory).Text = subCategory;
                }
                else
                {
                    if (subCategoryId >= 0)
                    {
                        var subCat = _categories.FirstOrDefault(c => c.CategoryId == subCategoryId);
                        subCategory = subCat != null ? subCat.Name : "";
                        infobox.FindViewById<TextView>(Resource.Id.infobox_subCategory).Text = subCategory;
                    }
                }
            }

            if (photo != null)
            {
                using (var bitmap = Helpers.GetBitmapFromPhoto(Resources, photo, 85, 85, false, Resource.Drawable.image_not_available))
                {
                    infobox.FindViewById<ImageView>(Resource.Id.infobox_image).SetImageBitmap(bitmap);
                    _currentInfoboxPhoto = bitmap;
                }
            }
            else
            {
                infobox.FindViewById<ImageView>(Resource.Id.infobox_image).SetImageResource(Resource.Drawable.image_not_available);
            }
        }

        #endregion

        #region Items Details

        /// <summary>
        /// Each details launcher sends the tapped position and the ids of the whole list in marker
        /// order, so position is the item's index within that id array. It then brings an existing
        /// details screen to the front and finishes the map.
        /// </summary>
        private void StartHotelDetailsActivity(int position)
        {
            var intent = new Intent(this, typeof(HotelDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.ITEM_INDEX, position);
            var hotelIds = _hotels.Select(h => h.HotelId).ToArray();
            intent.PutExtra(Constants.ITEMS_LIST, hotelIds);
            StartActivity(intent);
            Finish();
        }

        private void StartShoppingDetailsActivity(int position)
        {
            var intent = new Intent(this, typeof(CompanyDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.ITEM_INDEX, position);
            // IS_SHOPPING_COMPANY carries the point kind as an int. The same company details
            // screen is started for shopping, useful, entertainment and food and fun companies,
            // each with a different value.
            intent.PutExtra(Constants.IS_SHOPPING_COMPANY, (int)Constants.PointType.Shopping);
            var itemsIds = _shopping.Select(h => h.CompanyId).ToArray();
            intent.PutExtra(Constants.ITEMS_LIST, itemsIds);
            StartActivity(intent);
            Finish();
        }

        private void StartUsefulCompanyDetailsActivity(int position)
        {
            var intent = new Intent(this, typeof(CompanyDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.ITEM_INDEX, position);
            intent.PutExtra(Constants.IS_SHOPPING_COMPANY, (int)Constants.PointType.UsefulCompany);
            var itemsIds = _usefulCompanies.Select(h => h.CompanyId).ToArray();
            intent.PutExtra(Constants.ITEMS_LIST, itemsIds);
            StartActivity(intent);
            Finish();
        }

        private void StartUsefulAttractionDetailsActivity(int position)
        {
            var intent = new Intent(this, typeof(AttractionDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.ITEM_INDEX, position);
            intent.PutExtra(Constants.IS_SHOPPING_COMPANY, (int)Constants.PointType.UsefulAttraction);
            var itemsIds = _usefulAttractions.Select(h => h.AttractionId).ToArray();
            intent.PutExtra(Constants.ITEMS_LIST, itemsIds);
            StartActivity(intent);
            Finish();
        }

        private void StartEntertainmentCompanyDetailsActivity(int position)
        {
            var intent = new Intent(this, typeof(CompanyDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.ITEM_INDEX, position);
            intent.PutExtra(Constants.IS_SHOPPING_COMPANY, (int)Constants.PointType.EntertainmentCompany);
            var itemsIds = _entertainmentCompanies.Select(h => h.CompanyId).ToArray();
            intent.PutExtra(Constants.ITEMS_LIST, itemsIds);
            StartActivity(intent);
            Finish();
        }

        private void StartEntertainmentActivityDetailsActivity(int position)
        {
            var intent = new Intent(this, typeof(ActivityDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.ITEM_INDEX, position);
            intent.PutExtra(Constants.IS_SHOPPING_COMPANY, (int)Constants.PointType.EntertainmentAct);
            var itemsIds = _entertainmentActivities.Select(h => h.ActivityId).ToArray();
            intent.PutExtra(Constants.ITEMS_LIST, itemsIds);
            StartActivity(intent);
            Finish();
        }

        private void StartActivityDetailsActivity(int position)
        {
            var intent = new Intent(this, typeof(ActivityDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.ITEM_INDEX, position);
            intent.PutExtra(Constants.IS_SHOPPING_COMPANY, (int)Constants.PointType.Activity);
            var itemsIds = _activities.Select(h => h.ActivityId).ToArray();
            intent.PutExtra(Constants.ITEMS_LIST, itemsIds);
            StartActivity(intent);
            Finish();
        }

        private void StartEventDetailsActivity(int position, List<Event> events)
        {
            var intent = new Intent(this, typeof(EventDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.ITEM_INDEX, position);
            var evIds = events.Select(h => h.EventId).ToArray();
            intent.PutExtra(Constants.ITEMS_LIST, evIds);
            StartActivity(intent);
            Finish();
        }

        private void StartSeeDoDetailsActivity(int position, List<Attraction> attractions)
        {
            var intent = new Intent(this, typeof(AttractionDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.IS_SHOPPING_COMPANY, (int)Constants.PointType.SeeDo);
            intent.PutExtra(Constants.ITEM_INDEX, position);
            var attractionIds = attractions.Select(h => h.AttractionId).ToArray();
            intent.PutExtra(Constants.ITEMS_LIST, attractionIds);
            StartActivity(intent);
            Finish();
        }

        private void StartFoodFunDetailsActivity(int position, List<Company> companies)
        {
            var intent = new Intent(this, typeof(CompanyDetailsActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            intent.PutExtra(Constants.IS_SHOPPING_COMPANY, (int)Constants.PointType.FF);
            intent.PutExtra(Constants.ITEM_INDEX, position);
            var companyIds = companies.Select(h => h.CompanyId).ToArray();
            intent.PutExtra(Constants.ITEMS_LIST, companyIds);
            StartActivity(intent);
            Finish();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Online layers allow pinch zoom from 9 to 18 and show the attribution text. Offline
        /// scenes turn pinch zoom off, limit zoom to 11 to 17 and hide the attribution.
        /// _isLayerOnline also decides whether touch handlers re-enable zoom and whether the view
        /// is kept inside the fixed box.
        /// </summary>
        private void SetOnlineMode(bool online)
        {
            if (online)
            {
                _mapView.MapAllowZoom = true;
                _isLayerOnline = true;
                _mapView.MapMaxZoomLevel = 18;
                _mapView.MapMinZoomLevel = 9;
                _attribution.Visibility = ViewStates.Visible;
            }
            else
            {
                _mapView.MapAllowZoom = false;
                _isLayerOnline = false;
                _mapView.MapMaxZoomLevel = 17;
                _mapView.MapMinZoomLevel = 11;
                _attribution.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Marker additions are posted to the main looper, so callers on any thread can use this
        /// method; the add runs after the current UI work finishes.
        /// </summary>
        private void AddMarkerOnUiThread(MapMarker marker)
        {
            using (var h = new Handler(Looper.MainLooper))
            {
                h.Post(() =>
                {
                    _mapView.AddMarker(marker);
                });
            }
        }

        /// <summary>
        /// Offers the downloaded map when an online layer is shown without a connection. Yes
        /// switches to the offline scene for the language and, when that file is missing, opens the
        /// offline maps dialog with request code 1. No finishes the map. The dialog is shown
        /// through RunOnUiThread.
        /// </summary>
        private void ShowOfflineAlert()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this, Resource.Style.AlertDialogCustom);

            alert.SetTitle(Resource.String.no_earth);
            alert.SetMessage(Resource.String.offline_map_available);

            alert.SetPositiveButton(Resource.String.yes, (senderAlert, args) =>
            {
                LayerChangeResult layerResult;
                if (_languageCode.Equals("el"))
                    layerResult = ChangeBaseLayer(BaseLayer.offline_greek);
                else
                    layerResult = ChangeBaseLayer(BaseLayer.offline_english);
                switch (layerResult)
                {
                    case LayerChangeResult.no_offline_en:
                        StartActivityForResult(typeof(DialogOfflineMaps), 1);
                        break;
                    case LayerChangeResult.no_offline_gr:
                        StartActivityForResult(typeof(DialogOfflineMaps), 1);
                        break;
                }
            });

            alert.SetNegativeButton(Resource.String.no, (senderAlert, args) =>
            {
                Finish();
            });
            RunOnUiThread(() =>
            {
                // Get the "divider" between the title and the message and change its color to white.
                AlertDialog fadeAlert = alert.Show();
                // The divider is looked up by name in the platform's resources and may not exist,
                // so its color is set only when it is found.
                int titleDividerId = this.Resources.GetIdentifier("titleDivider", "id", "android");
                View titleDivider = fadeAlert.FindViewById(titleDividerId);
                if (titleDivider != null)
                    titleDivider.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
            });
        }

        #region Clustering

        /// <summary>
        /// Converts a screen pixel to a coordinate. It builds a view of the current center and zoom
        /// with the cache renderer, applies that view's inverse viewport transform to get projected
        /// coordinates, and unprojects them.
        /// </summary>
        public OsmSharp.Math.Geo.GeoCoordinate PointToCoordinate(int PointX, int PointY)
        {
            //create the cacherenderer
            double x, y;
            _cacheRenderer.Create(_mapView.Width, _mapView.Height, _mapView.Map, (float)_map.Projection.ToZoomFactor(_mapView.MapZoom),
                                        _mapView.MapCenter, false, true)
                            .CreateFromViewPort(_mapView.Width, _mapView.Height).Apply(PointX, PointY, out x, out y);

            //return the geocoordinate
            return this._map.Projection.ToGeoCoordinates(x, y);
        }

        /// <summary>
        /// Computes the visible box from the display's full pixel size. It takes markers that left
        /// the box off the map and puts markers that entered it back on. For offline layers only,
        /// it recenters when any corner lies outside the fixed map box. The list moves happen in
        /// posted callbacks, so the loops never change the list they iterate.
        /// </summary>
        private void ShowPointsInView()
        {
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
            int width = displayMetrics.WidthPixels;
            int height = displayMetrics.HeightPixels;
            GeoCoordinateBox viewBoundingBox = new GeoCoordinateBox(PointToCoordinate(0, 0), PointToCoordinate(width, height));

            //remove out of view markers first
            RemoveOutOfViewMarkers(viewBoundingBox);

            //add markers
            foreach (var mMarker in _OutOfViewMarkers)
            {
                // A marker view may still be attached to an earlier parent, so it is detached
                // before being added again.
                if (viewBoundingBox.Contains(mMarker.Location))
                {
                    using (var h = new Handler(Looper.MainLooper))
                    {
                        h.Post(() =>
                        {
                            if (mMarker.View.Parent != null)
                            {
                                ((ViewGroup)mMarker.View.Parent).RemoveView(mMarker.View);
                            }
                            _mapView.AddMarker(mMarker);
                            _InViewMarkers.Add(mMarker);
                            _OutOfViewMarkers.Remove(mMarker);
                        });
                    }
                }
            }

            if (!_mapBoundingBox.Contains(viewBoundingBox.TopLeft) || !_mapBoundingBox.Contains(viewBoundingBox.TopRight)
            || !_mapBoundingBox.Contains(viewBoundingBox.BottomRight) || !_mapBoundingBox.Contains(viewBoundingBox.BottomLeft))
                if (!_isLayerOnline)
                {
                    _mapView.MapCenter = EnsureViewWithinBounds();
                }

            // Stamps the refresh time, so CheckEventConflictMap ignores touch-ups for the next 500
            // ms.
            _previousMapTouchFinish = SystemClock.UptimeMillis();
        }

        /// <summary>
        /// Returns a center that keeps the current view inside _mapBoundingBox. The view corners
        /// come from projecting the center to pixels, mapping it into the viewport, offsetting by
        /// half the view size and mapping back. Each edge that sticks out moves the whole view by
        /// the overhang: a top 0.01 degrees above the box lowers both top and bottom by 0.01. If
        /// the view is taller or wider than the box, the later bottom and left checks win and pin
        /// those edges.
        /// </summary>
        private OsmSharp.Math.Geo.GeoCoordinate EnsureViewWithinBounds()
        {
            //get view previous bounds
            double[] currentPoint = _map.Projection.ToPixel(_mapView.MapCenter);
            var currentView = _mapView.CurrentView;

            double[] transformedPoint = { 0, 0 };
            OsmSharp.UI.Renderer.Matrix2D matrix = currentView.CreateToViewPort(currentView.Width, currentView.Height);
            matrix.Apply(currentPoint[0], currentPoint[1], out transformedPoint[0],
                            out transformedPoint[1]);
            var matrixInverse = currentView.CreateFromViewPort(currentView.Width, currentView.Height);
            double topLatOut, topLonOut;
            matrixInverse.Apply(transformedPoint[0] - (currentView.Width / 2), transformedPoint[1] - (currentView.Height / 2), out topLatOut,
                                 out topLonOut);

            var topLeft = _map.Projection.ToGeoCoordinates(topLatOut, topLonOut);

            double bottomLatOut, bottomLonOut;
            matrixInverse.Apply(transformedPoint[0] + (currentView.Width / 2), transformedPoint[1] + (currentView.Height / 2), out bottomLatOut,
                                 out bottomLonOut);

            var bottomRight = _map.Projection.ToGeoCoordinates(bottomLatOut, bottomLonOut);

            //return current center if view is inside the box
            if (_mapBoundingBox.Contains(topLeft) && _mapBoundingBox.Contains(bottomRight))
            {
                return _mapView.MapCenter;
            }

            //take proper measures
            var emptyBoundingBoxLat = topLeft.Latitude;
            var emptyBoundingBoxLon = bottomRight.Longitude;
            var emptyBoundingBoxLatBottom = bottomRight.Latitude;
            var emptyBoundingBoxLonLeft = topLeft.Longitude;

            var maxBBLat = _mapBoundingBox.MaxLat;
            var maxBBLon = _mapBoundingBox.MaxLon;
            var minBBLat = _mapBoundingBox.MinLat;
            var minBBLon = _mapBoundingBox.MinLon;

            //move the emptyBB
            //latitude is above the bounding box
            if (emptyBoundingBoxLat > maxBBLat)
            {
                emptyBoundingBoxLatBottom -= emptyBoundingBoxLat - maxBBLat;
                emptyBoundingBoxLat = maxBBLat;
            }
            //longitude is right to bounding box
            if (emptyBoundingBoxLon > maxBBLon)
            {
                emptyBoundingBoxLonLeft -= emptyBoundingBoxLon - maxBBLon;
                emptyBoundingBoxLon = maxBBLon;
            }
            //latitude is below the bouding box
            if (emptyBoundingBoxLatBottom < minBBLat)
            {
                emptyBoundingBoxLat += minBBLat - emptyBoundingBoxLatBottom;
                emptyBoundingBoxLatBottom = minBBLat;
            }
            //longitude is left to the bounding box
            if (emptyBoundingBoxLonLeft < minBBLon)
            {
                emptyBoundingBoxLon += minBBLon - emptyBoundingBoxLonLeft;
                emptyBoundingBoxLonLeft = minBBLon;
            }
            // center map
            return new OsmSharp.Math.Geo.GeoCoordinate(emptyBoundingBoxLatBottom + (emptyBoundingBoxLat - emptyBoundingBoxLatBottom) / 2, emptyBoundingBoxLonLeft + (emptyBoundingBoxLon - emptyBoundingBoxLonLeft) / 2);
        }

        /// <summary>
        /// Only posts the removals, which run on the UI thread after this loop ends.
        /// </summary>
        private void RemoveOutOfViewMarkers(GeoCoordinateBox view_box)
        {
            //remove markers
            foreach (var mMarker in _InViewMarkers)
            {
                if (!view_box.Contains(mMarker.Location))
                {
                    using (var h = new Handler(Looper.MainLooper))
                    {
                        h.Post(() =>
                       {
                           _mapView.RemoveMarker(mMarker);
                           _OutOfViewMarkers.Add(mMarker);
                           _InViewMarkers.Remove(mMarker);
                       });
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Returns the cached bitmap for this count, or renders a new one. Rendering writes the
        /// count into the shared cluster layout, measures and lays it out at its natural size, and
        /// draws it onto a new ARGB bitmap. The layout view is reused, so each render overwrites
        /// its text; the drawn bitmap keeps the result.
        /// </summary>
        private Bitmap CreateClusterBitmap(int clusterSize, View cluster)
        {
            if (_clusterBitmaps.TryGetValue(clusterSize, out var result)) return result;
            var clusterView = cluster.FindViewById<TextView>(AthensGuide.Droid.Resource.Id.count);
            clusterView.Text = clusterSize.ToString();

            cluster.Measure(View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified),
                                    View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            cluster.Layout(0, 0, cluster.MeasuredWidth, cluster.MeasuredHeight);

            result = Bitmap.CreateBitmap(cluster.MeasuredWidth,
                                                cluster.MeasuredHeight, Bitmap.Config.Argb8888);
            using (var canvas = new Canvas(result))
            {
                cluster.Draw(canvas);
            }

            _clusterBitmaps.Add(clusterSize, result);
            return result;
        }

        /// <summary>
        /// Same rendering as CreateClusterBitmap, but for the stop number and without caching, so
        /// each route stop gets its own bitmap.
        /// </summary>
        private Bitmap CreateRouteStopBitmap(int routeNumber, View cluster)
        {
            var clusterView = cluster.FindViewById<TextView>(Resource.Id.routestop_count);
            clusterView.Text = routeNumber.ToString();

            cluster.Measure(View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified),
                                    View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            cluster.Layout(0, 0, cluster.MeasuredWidth, cluster.MeasuredHeight);

            var result = Bitmap.CreateBitmap(cluster.MeasuredWidth,
                                                cluster.MeasuredHeight, Bitmap.Config.Argb8888);
            using (var canvas = new Canvas(result))
            {
                cluster.Draw(canvas);
            }

            return result;
        }

        /// <summary>
        /// Bottom-centered alignment puts the base of the 30 by 50 dp pin on the stop's location.
        /// The bitmap shows sortOrder, while the touch handler passes position, the stop's index in
        /// _routeStops.
        /// </summary>
        private MapMarker AddRouteStopMarker(OsmSharp.Math.Geo.GeoCoordinate location, int sortOrder, int position)
        {
            var routeStopMarker = new MapMarker(this, location, OsmSharp.Android.UI.Controls.MapControlAlignmentType.CenterBottom);

            routeStopMarker.View.SetImageBitmap(CreateRouteStopBitmap(sortOrder, _routeStopLayout));

            routeStopMarker.View.LayoutParameters.Width = MapHelpers.toDP(30, _scale);
            routeStopMarker.View.LayoutParameters.Height = MapHelpers.toDP(50, _scale);
            routeStopMarker.View.Touch += (sender, args) =>
            {
                markerTouch(sender, args, routeStopMarker, Constants.PointType.RouteStop, position, false, false);
            };

            return routeStopMarker;
        }

        /// <summary>
        /// Returns true to ignore an event that comes within 500 ms of the last accepted one, or
        /// within 500 ms after the last cluster opened; only accepted events update the timestamp.
        /// For example, with the last accepted event at 1000, an event at 1300 is ignored, and one
        /// at 1600 is accepted unless a cluster finished at or after 1100.
        /// </summary>
        private bool CheckEventConflictCluster(long eventTime)
        {
            if (eventTime - _previousTouch_Cluster < 500)
            {
                return true;
            }
            if (eventTime < _previousClusteringFinish + 500)
            {
                return true;
            }
            _previousTouch_Cluster = eventTime;
            return false;
        }

        /// <summary>
        /// Same rule for map touch-ups, measured from the last accepted touch-up and from the last
        /// ShowPointsInView run.
        /// </summary>
        private bool CheckEventConflictMap(long eventTime)
        {
            if (eventTime - _previousTouch_Map < 500)
            {
                return true;
            }
            if (eventTime < _previousMapTouchFinish + 500)
            {
                return true;
            }
            _previousTouch_Map = eventTime;
            return false;
        }

        /// <summary>
        /// Same rule for zoom requests, measured from the last accepted zoom and from the last
        /// camera move started by ZoomIn or ZoomOut.
        /// </summary>
        private bool CheckEventConflictZoom(long eventTime)
        {
            if (eventTime - _previousTouch_Zoom < 500)
            {
                return true;
            }
            if (eventTime < _previousZoomTouchFinish + 500)
            {
                return true;
            }
            _previousTouch_Zoom = eventTime;
            return false;
        }

        /// <summary>
        /// Opens the list screen for the first point kind and finishes the map. Activities open the
        /// see-do list, and the three entertainment kinds share one screen. Route kinds and kinds
        /// without a case open nothing.
        /// </summary>
        protected override void ShowList()
        {
            Intent intent = null;
            switch (_markerKinds.First())
            {
                case Constants.PointType.Hotel:
                    intent = new Intent(this, typeof(HotelsActivity));
                    break;
                case Constants.PointType.EntertainmentEvent:
                    intent = new Intent(this, typeof(EntertainmentActivity));
                    break;
                case Constants.PointType.SeeDo:
                    intent = new Intent(this, typeof(SeeDoActivity));
                    break;
                case Constants.PointType.FF:
                    intent = new Intent(this, typeof(FoodFunActivity));
                    break;
                case Constants.PointType.Shopping:
                    intent = new Intent(this, typeof(ShoppingActivity));
                    break;
                case Constants.PointType.Activity:
                    intent = new Intent(this, typeof(SeeDoActivity));
                    break;
                case Constants.PointType.UsefulAttraction:
                    intent = new Intent(this, typeof(UsefulInfoActivity));
                    break;
                case Constants.PointType.UsefulCompany:
                    intent = new Intent(this, typeof(UsefulInfoActivity));
                    break;
                case Constants.PointType.EntertainmentAct:
                    intent = new Intent(this, typeof(EntertainmentActivity));
                    break;
                case Constants.PointType.EntertainmentCompany:
                    intent = new Intent(this, typeof(EntertainmentActivity));
                    break;
                case Constants.PointType.RouteAttraction:
                    break;
                case Constants.PointType.RouteCompany:
                    break;
            }

            if (intent == null)
                return;
            intent.SetFlags(ActivityFlags.ReorderToFront);
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Opens the filter dialog with request code 0; its result comes back to OnActivityResult,
        /// which reloads the markers.
        /// </summary>
        protected override void ShowFilters()
        {
            var intent = new Intent(this, typeof(DialogMapFilters));
            intent.PutExtra(Constants.ITEMS_KIND, "AS_FILTER");
            intent.PutExtra(Constants.FILTERS_STARTED_FROM_LIST, true);
            StartActivityForResult(intent, 0);
        }

        #endregion

        #region Types

        /// <summary>
        /// Position and kind of one item before it becomes a marker. listPosition indexes the
        /// kind's loaded list. parentClusterPosition starts at the item's own location; on the
        /// first member of a cell it holds the running mean that places the cluster marker.
        /// </summary>
        private class MarkerInfo
        {
            public double Latitute;
            public double Longitude;
            public OsmSharp.Math.Geo.GeoCoordinate Coord;
            public int listPosition;
            public Constants.PointType markerKind;
            public OsmSharp.Math.Geo.GeoCoordinate parentClusterPosition;

            public MarkerInfo(double lat, double lon, Constants.PointType kind, int pos)
            {
                Latitute = lat;
                Longitude = lon;
                markerKind = kind;
                listPosition = pos;
                Coord = new OsmSharp.Math.Geo.GeoCoordinate(Latitute, Longitude);
                parentClusterPosition = new OsmSharp.Math.Geo.GeoCoordinate(Latitute, Longitude);
            }
        }

        /// <summary>
        /// Base layer choices for ChangeBaseLayer, each combining a language with an online or
        /// offline source.
        /// </summary>
        private enum BaseLayer
        {
            offline_english = 0,
            online_english = 1,
            offline_greek = 2,
            online_greek = 3,
        }

        /// <summary>
        /// The values are the decimal digits used to truncate coordinates: high gives 0.1-degree
        /// cells, mid 0.01-degree cells and low 0.001-degree cells.
        /// </summary>
        private enum ClusterLevel
        {
            low = 3,
            mid = 2,
            high = 1,
        }

        /// <summary>
        /// Outcome of ChangeBaseLayer. ShowOfflineAlert acts only on the two results for a missing
        /// offline file.
        /// </summary>
        private enum LayerChangeResult
        {
            ok = 1,
            no_offline_en = 2,
            no_offline_gr = 3,
            no_connection = 4,
            wrong_layer = 5,
        }

        #endregion
    }
}
