namespace BelnoBex.Quamerio.VatSpy.Data
{
    /// <summary>
    /// A longitude/latitude box in degrees. The constructor takes longitudes first.
    /// </summary>
    public struct WorldRect
    {
        public double MinLon { get; set; }
        public double MaxLon { get; set; }
        public double MinLat { get; set; }
        public double MaxLat { get; set; }

        public WorldRect(double minLon, double maxLon, double minLat, double maxLat)
        {
            MinLon = minLon;
            MaxLon = maxLon;
            MinLat = minLat;
            MaxLat = maxLat;
        }
    }
}
