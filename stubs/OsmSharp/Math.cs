// Stand-in for OsmSharp's Android map UI (no rendering): OsmSharp.Math.Geo coordinates and boxes, and the
// spherical Web-Mercator projection a map uses to place coordinates in its scene.
using System;
using System.Globalization;

namespace OsmSharp.Math.Geo
{
    public class GeoCoordinate
    {
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        // Equal latitude and longitude make equal coordinates, so coordinates can key a dictionary.
        public override bool Equals(object obj)
        {
            var other = obj as GeoCoordinate;
            return other != null && other.Latitude.Equals(Latitude) && other.Longitude.Equals(Longitude);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Latitude, Longitude);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1}", Latitude, Longitude);
        }
    }

    public class GeoCoordinateBox
    {
        // The two corners may be given in any order; the box spans both.
        public GeoCoordinateBox(GeoCoordinate coordinate1, GeoCoordinate coordinate2)
        {
            if (coordinate1 == null)
            {
                throw new ArgumentNullException(nameof(coordinate1));
            }
            if (coordinate2 == null)
            {
                throw new ArgumentNullException(nameof(coordinate2));
            }
            MinLat = System.Math.Min(coordinate1.Latitude, coordinate2.Latitude);
            MaxLat = System.Math.Max(coordinate1.Latitude, coordinate2.Latitude);
            MinLon = System.Math.Min(coordinate1.Longitude, coordinate2.Longitude);
            MaxLon = System.Math.Max(coordinate1.Longitude, coordinate2.Longitude);
        }

        public double MinLat { get; private set; }

        public double MaxLat { get; private set; }

        public double MinLon { get; private set; }

        public double MaxLon { get; private set; }

        public GeoCoordinate TopLeft
        {
            get { return new GeoCoordinate(MaxLat, MinLon); }
        }

        public GeoCoordinate TopRight
        {
            get { return new GeoCoordinate(MaxLat, MaxLon); }
        }

        public GeoCoordinate BottomLeft
        {
            get { return new GeoCoordinate(MinLat, MinLon); }
        }

        public GeoCoordinate BottomRight
        {
            get { return new GeoCoordinate(MinLat, MaxLon); }
        }

        public GeoCoordinate Center
        {
            get { return new GeoCoordinate((MinLat + MaxLat) / 2, (MinLon + MaxLon) / 2); }
        }

        // Edges count as inside.
        public bool Contains(GeoCoordinate coordinate)
        {
            if (coordinate == null)
            {
                return false;
            }
            return coordinate.Latitude >= MinLat && coordinate.Latitude <= MaxLat &&
                coordinate.Longitude >= MinLon && coordinate.Longitude <= MaxLon;
        }
    }
}

namespace OsmSharp.Math.Geo.Projections
{
    public interface IProjection
    {
        double[] ToPixel(GeoCoordinate coordinate);

        GeoCoordinate ToGeoCoordinates(double x, double y);

        double ToZoomFactor(double zoomLevel);

        double ToZoomLevel(double zoomFactor);
    }

    // Spherical Web-Mercator. Scene units are pixels of a 256-pixel world at zoom level 0, centred on
    // (0, 0), with x growing east and y growing north; zoom level z shows 2^z pixels per scene unit.
    public class WebMercator : IProjection
    {
        private const double WorldSize = 256;
        private const double MaxLatitude = 85.0511287798;

        public double[] ToPixel(GeoCoordinate coordinate)
        {
            if (coordinate == null)
            {
                throw new ArgumentNullException(nameof(coordinate));
            }
            var latitude = System.Math.Max(-MaxLatitude, System.Math.Min(MaxLatitude, coordinate.Latitude));
            var phi = latitude * System.Math.PI / 180;
            var x = coordinate.Longitude / 360 * WorldSize;
            var y = System.Math.Log(System.Math.Tan(System.Math.PI / 4 + phi / 2)) / System.Math.PI * (WorldSize / 2);
            return new[] { x, y };
        }

        public GeoCoordinate ToGeoCoordinates(double x, double y)
        {
            var longitude = x / WorldSize * 360;
            var phi = 2 * System.Math.Atan(System.Math.Exp(y / (WorldSize / 2) * System.Math.PI)) - System.Math.PI / 2;
            return new GeoCoordinate(phi * 180 / System.Math.PI, longitude);
        }

        public double ToZoomFactor(double zoomLevel)
        {
            return System.Math.Pow(2, zoomLevel);
        }

        public double ToZoomLevel(double zoomFactor)
        {
            return System.Math.Log(zoomFactor, 2);
        }
    }
}

namespace OsmSharp.Math.Primitives
{
    // The app imports this namespace without naming anything in it; this keeps the namespace present.
    internal static class PrimitivesNamespace
    {
    }
}
