using System;
using System.Collections.Generic;
using BelnoBex.Quamerio.VatSpy.Data;

namespace BelnoBex.Quamerio.VatSpy.Snapshots
{
    /// <summary>
    /// Who was connected to the network at LastUpdated (UTC). Built whole, then published, and
    /// never changed after that, so the grids can read it while the next one downloads.
    /// </summary>
    public class Snapshot
    {
        public DateTime LastUpdated;
        public Dictionary<string, Atc> Atc = new Dictionary<string, Atc>();
        public Dictionary<string, Flight> Flights = new Dictionary<string, Flight>();
        public Dictionary<string, NetworkServer> NetworkServers = new Dictionary<string, NetworkServer>();
        public Dictionary<int, PilotRating> PilotRatings = new Dictionary<int, PilotRating>();

        public string GetPilotRatingLongName(int pilotRating)
        {
            return PilotRatings.TryGetValue(pilotRating, out var rating) ? rating.LongName : "";
        }
    }
}
