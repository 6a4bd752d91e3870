using System.Collections.Generic;

namespace BelnoBex.Quamerio.VatSpy.Data
{
    /// <summary>
    /// One polygon of FIRBoundaries.dat. Longitudes of a polygon that crosses the antimeridian run
    /// on past ±180, so the polygon stays simple.
    /// </summary>
    public class FirBoundary
    {
        public string Id;
        public bool IsOceanic;
        public bool IsSector;
        public List<WorldPoint> Points = new List<WorldPoint>();
        public WorldRect Bounds;
        public WorldPoint Center;

        public FirBoundary(string id, bool isOceanic, bool isSector)
        {
            Id = id;
            IsOceanic = isOceanic;
            IsSector = isSector;
        }
    }
}
