// Stand-in for OsmSharp's Android map UI (no rendering): OsmSharp.Units.Angle.Degree, the map's tilt.
using System.Globalization;

namespace OsmSharp.Units.Angle
{
    public class Degree
    {
        public Degree(double value)
        {
            Value = value;
        }

        public double Value { get; private set; }

        public static implicit operator Degree(double value)
        {
            return new Degree(value);
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture) + "°";
        }
    }
}
