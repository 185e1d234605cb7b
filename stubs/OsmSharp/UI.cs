// Stand-in for OsmSharp's Android map UI (no rendering): OsmSharp.UI colours and the map view animator,
// which moves the view to its target at once.
using System;
using OsmSharp.Android.UI;
using OsmSharp.Math.Geo;

namespace OsmSharp.UI
{
    public enum KnownColor
    {
        Blue
    }

    public class SimpleColor
    {
        public int Value { get; set; }

        public int A
        {
            get { return (Value >> 24) & 0xFF; }
        }

        public int R
        {
            get { return (Value >> 16) & 0xFF; }
        }

        public int G
        {
            get { return (Value >> 8) & 0xFF; }
        }

        public int B
        {
            get { return Value & 0xFF; }
        }

        public static SimpleColor FromArgb(int a, int r, int g, int b)
        {
            return new SimpleColor { Value = ((a & 0xFF) << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF) };
        }

        public static SimpleColor FromKnownColor(KnownColor color)
        {
            switch (color)
            {
                case KnownColor.Blue:
                    return FromArgb(255, 0, 0, 255);
                default:
                    throw new ArgumentOutOfRangeException(nameof(color));
            }
        }
    }
}

namespace OsmSharp.UI.Animations
{
    public class MapViewAnimator
    {
        private readonly IMapView _mapView;

        public MapViewAnimator(IMapView mapView)
        {
            if (mapView == null)
            {
                throw new ArgumentNullException(nameof(mapView));
            }
            _mapView = mapView;
        }

        // Nothing is drawn, so there are no frames: the view takes the target centre and zoom at once.
        public void Start(GeoCoordinate center, float zoomLevel, TimeSpan time)
        {
            _mapView.MapCenter = center;
            _mapView.MapZoom = zoomLevel;
        }
    }
}
