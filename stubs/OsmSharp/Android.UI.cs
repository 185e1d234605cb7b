// Stand-in for OsmSharp's Android map UI (no rendering): the map view keeps its map, markers, centre and zoom
// so the app's code runs and a host can list markers, tap them and move the map.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using OsmSharp.Android.UI.Controls;
using OsmSharp.Math.Geo;
using OsmSharp.Math.Geo.Projections;
using OsmSharp.UI.Renderer;
using OsmSharp.Units.Angle;

namespace OsmSharp.Android.UI
{
    public delegate void MapViewEvents(GeoCoordinate coordinate);

    public delegate void MapTouchedDelegate(IMapView mapView, float newZoom, Degree newTilt, GeoCoordinate newCenter);

    public interface IMapView
    {
        GeoCoordinate MapCenter { get; set; }

        float MapZoom { get; set; }

        Degree MapTilt { get; set; }
    }

    public static class Native
    {
        // The real library registers its native parts here; there are none.
        public static void Initialize()
        {
        }
    }

    public class CanvasRenderer2D : Renderer2D<Canvas>
    {
    }

    // A frame holding the markers' views (and any shown popup) as children, as on a device.
    public class MapView : FrameLayout, IMapView
    {
        private const int FallbackWidth = 480;
        private const int FallbackHeight = 800;
        private static readonly IProjection DefaultProjection = new WebMercator();

        private readonly List<MapMarker> _markers = new List<MapMarker>();
        private GeoCoordinate _mapCenter = new GeoCoordinate(0, 0);
        private float _mapZoom = 15;

        public MapView(Context context)
            : base(context)
        {
            Initialize();
        }

        public MapView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public event MapViewEvents MapTapEvent;

        public event MapTouchedDelegate MapTouchedDown;

        public event MapTouchedDelegate MapTouchedUp;

        public OsmSharp.UI.Map.Map Map { get; set; }

        public IList<MapMarker> Markers { get; private set; }

        public GeoCoordinate MapCenter
        {
            get { return _mapCenter; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                _mapCenter = value;
            }
        }

        // Held between MapMinZoomLevel and MapMaxZoomLevel.
        public float MapZoom
        {
            get { return _mapZoom; }
            set { _mapZoom = System.Math.Min(System.Math.Max(value, MapMinZoomLevel), MapMaxZoomLevel); }
        }

        public float MapMinZoomLevel { get; set; }

        public float MapMaxZoomLevel { get; set; }

        public Degree MapTilt { get; set; }

        // These only govern the user's gestures (RaiseMapTouch); code can always move the map.
        public bool MapAllowPan { get; set; }

        public bool MapAllowZoom { get; set; }

        public bool MapAllowTilt { get; set; }

        public bool IsPaused { get; private set; }

        public bool IsClosed { get; private set; }

        // There is no layout pass here: a view never measured reports the screen's size, as the
        // full-screen map would have.
        public new int Width
        {
            get
            {
                if (base.Width > 0)
                {
                    return base.Width;
                }
                var metrics = Context?.Resources?.DisplayMetrics;
                return metrics != null && metrics.WidthPixels > 0 ? metrics.WidthPixels : FallbackWidth;
            }
        }

        public new int Height
        {
            get
            {
                if (base.Height > 0)
                {
                    return base.Height;
                }
                var metrics = Context?.Resources?.DisplayMetrics;
                return metrics != null && metrics.HeightPixels > 0 ? metrics.HeightPixels : FallbackHeight;
            }
        }

        // The part of the map scene the view shows at its current centre and zoom, north up.
        public View2D CurrentView
        {
            get
            {
                var projection = Projection;
                var center = projection.ToPixel(MapCenter);
                return View2D.CreateFrom(center[0], center[1], Width, Height, projection.ToZoomFactor(MapZoom), false, true);
            }
        }

        private IProjection Projection
        {
            get { return Map != null ? Map.Projection : DefaultProjection; }
        }

        public void AddMarker(MapMarker marker)
        {
            if (marker == null)
            {
                throw new ArgumentNullException(nameof(marker));
            }
            if (!_markers.Contains(marker))
            {
                _markers.Add(marker);
            }
            if (!ReferenceEquals(marker.View.Parent, this))
            {
                AddView(marker.View);
            }
            marker.AttachTo(this);
        }

        public bool RemoveMarker(MapMarker marker)
        {
            if (marker == null || !_markers.Remove(marker))
            {
                return false;
            }
            marker.Detach();
            return true;
        }

        public void ClearMarkers()
        {
            foreach (var marker in _markers.ToArray())
            {
                RemoveMarker(marker);
            }
        }

        // Centres the map on the markers' box and zooms so the box just fills the view.
        public void ZoomToMarkers(List<MapMarker> markers)
        {
            if (markers == null)
            {
                throw new ArgumentNullException(nameof(markers));
            }
            var projection = Projection;
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            var count = 0;
            foreach (var marker in markers)
            {
                if (marker == null || marker.Location == null)
                {
                    continue;
                }
                var point = projection.ToPixel(marker.Location);
                minX = System.Math.Min(minX, point[0]);
                maxX = System.Math.Max(maxX, point[0]);
                minY = System.Math.Min(minY, point[1]);
                maxY = System.Math.Max(maxY, point[1]);
                count++;
            }
            if (count == 0)
            {
                return;
            }
            MapCenter = projection.ToGeoCoordinates((minX + maxX) / 2, (minY + maxY) / 2);
            var factorX = maxX > minX ? Width / (maxX - minX) : double.PositiveInfinity;
            var factorY = maxY > minY ? Height / (maxY - minY) : double.PositiveInfinity;
            var factor = System.Math.Min(factorX, factorY);
            MapZoom = double.IsPositiveInfinity(factor) ? MapMaxZoomLevel : (float)projection.ToZoomLevel(factor);
        }

        public void Pause()
        {
            IsPaused = true;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        // Removes the markers and closes the map, releasing its layers.
        public void Close()
        {
            IsPaused = true;
            IsClosed = true;
            ClearMarkers();
            if (Map != null)
            {
                Map.Close();
            }
        }

        // For a host: a user's pan/zoom gesture ending at the given centre and zoom. Touched-down
        // reports the view before it, touched-up after; pan and zoom apply only where allowed.
        public void RaiseMapTouch(GeoCoordinate newCenter, float newZoom)
        {
            MapTouchedDown?.Invoke(this, MapZoom, MapTilt, MapCenter);
            if (MapAllowPan && newCenter != null)
            {
                MapCenter = newCenter;
            }
            if (MapAllowZoom)
            {
                MapZoom = newZoom;
            }
            MapTouchedUp?.Invoke(this, MapZoom, MapTilt, MapCenter);
        }

        private void Initialize()
        {
            Markers = new ReadOnlyCollection<MapMarker>(_markers);
            MapMinZoomLevel = 0;
            MapMaxZoomLevel = 20;
            MapTilt = 0;
            MapAllowPan = true;
            MapAllowZoom = true;
            MapAllowTilt = true;
            // A tap on the view itself, without a position, is a tap at the map's centre.
            Click += (sender, args) => OnMapTap(MapCenter);
        }

        private void OnMapTap(GeoCoordinate coordinate)
        {
            MapTapEvent?.Invoke(coordinate);
        }
    }

    public class MapMarker
    {
        private View _popupView;
        private MapView _mapView;

        public MapMarker(Context context, GeoCoordinate location)
            : this(context, location, MapControlAlignmentType.CenterBottom)
        {
        }

        public MapMarker(Context context, GeoCoordinate location, MapControlAlignmentType alignment)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }
            if (location == null)
            {
                throw new ArgumentNullException(nameof(location));
            }
            Location = location;
            Alignment = alignment;
            TogglePopupOnClick = true;
            View = new ImageButton(context);
            View.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            View.Click += (sender, args) => TogglePopup();
        }

        public GeoCoordinate Location { get; set; }

        public MapControlAlignmentType Alignment { get; private set; }

        // The marker's view, a child of the map view while the marker is on it.
        public ImageButton View { get; private set; }

        // When set, a click on the marker shows or hides its popup.
        public bool TogglePopupOnClick { get; set; }

        public View Popup
        {
            get { return _popupView; }
        }

        public bool IsPopupShown { get; private set; }

        // The map view the marker is on, or null.
        public MapView MapView
        {
            get { return _mapView; }
        }

        // The offsets only place the popup on screen, which is not drawn here.
        public void AddPopup(View popupView, int offsetTop, int offsetLeft, int marginRight, int marginBottom)
        {
            if (popupView == null)
            {
                throw new ArgumentNullException(nameof(popupView));
            }
            RemovePopup();
            _popupView = popupView;
        }

        // The popup's view joins the map view's children while shown.
        public void ShowPopup()
        {
            if (_popupView == null)
            {
                return;
            }
            IsPopupShown = true;
            AttachPopup();
        }

        public void RemovePopup()
        {
            if (_popupView == null)
            {
                return;
            }
            DetachPopup();
            _popupView = null;
            IsPopupShown = false;
        }

        internal void AttachTo(MapView mapView)
        {
            _mapView = mapView;
            if (IsPopupShown)
            {
                AttachPopup();
            }
        }

        internal void Detach()
        {
            RemovePopup();
            if (_mapView != null && ReferenceEquals(View.Parent, _mapView))
            {
                _mapView.RemoveView(View);
            }
            _mapView = null;
        }

        private void TogglePopup()
        {
            if (!TogglePopupOnClick || _popupView == null)
            {
                return;
            }
            if (IsPopupShown)
            {
                DetachPopup();
                IsPopupShown = false;
            }
            else
            {
                ShowPopup();
            }
        }

        private void AttachPopup()
        {
            if (_mapView != null && !ReferenceEquals(_popupView.Parent, _mapView))
            {
                _mapView.AddView(_popupView);
            }
        }

        private void DetachPopup()
        {
            if (_mapView != null && ReferenceEquals(_popupView.Parent, _mapView))
            {
                _mapView.RemoveView(_popupView);
            }
        }
    }
}

namespace OsmSharp.Android.UI.Controls
{
    public enum MapControlAlignmentType
    {
        Center,
        CenterBottom
    }
}

// Declared as a namespace, not a class: the app's designer sets Resource.String.library_name by its full
// name, while a `using OsmSharp.Android.UI;` (which imports types, never namespaces) leaves the app's own
// `Resource` class in charge of `Resource.Drawable`/`Resource.String` in the files that have it.
namespace OsmSharp.Android.UI.Resource
{
    public static class String
    {
        public static int library_name;
    }
}
