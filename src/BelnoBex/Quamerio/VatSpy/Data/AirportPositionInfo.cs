using System.Collections.Generic;

namespace BelnoBex.Quamerio.VatSpy.Data
{
    /// <summary>
    /// What the map knows of one airport in the current snapshot: its controllers, its traffic,
    /// and the label of its approach circle.
    /// </summary>
    public class AirportPositionInfo
    {
        public string AppCircleLabel = "";
        public List<Atc> Members = new List<Atc>();
        public AirportOps Operations = new AirportOps();
    }
}
