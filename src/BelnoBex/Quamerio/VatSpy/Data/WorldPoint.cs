using System;

namespace BelnoBex.Quamerio.VatSpy.Data
{
    /// <summary>
    /// A position in degrees, latitude north and longitude east positive. A struct, so callers
    /// that change a copy leave the original alone.
    /// </summary>
    public struct WorldPoint
    {
        public static readonly WorldPoint Zero = new WorldPoint(0.0, 0.0);

        public double Lat { get; set; }
        public double Lon { get; set; }

        public WorldPoint(double lat, double lon)
        {
            Lat = lat;
            Lon = lon;
        }

        /// <summary>
        /// The great-circle distance to another point in degrees of arc; one degree is 60 nm.
        /// </summary>
        public double DistanceTo(WorldPoint other)
        {
            const double rad = Math.PI / 180;
            var h = Math.Pow(Math.Sin((other.Lat - Lat) * rad / 2), 2) +
                Math.Cos(Lat * rad) * Math.Cos(other.Lat * rad) * Math.Pow(Math.Sin((other.Lon - Lon) * rad / 2), 2);
            return 2 * Math.Asin(Math.Min(1, Math.Sqrt(h))) / rad;
        }
    }
}
