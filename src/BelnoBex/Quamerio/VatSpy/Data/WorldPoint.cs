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
    }
}
