using System;

namespace BelnoBex.Quamerio.VatSpy.Data
{
    /// <summary>
    /// A connected pilot, or a prefiled flight plan (Prefile, no position). Strings are "" when
    /// unknown. Eta is a UTC time or one of the sentinels below.
    /// </summary>
    public class Flight
    {
        public static readonly DateTime ETA_NONE = DateTime.MaxValue;
        public static readonly DateTime ETA_ARRIVED = DateTime.MaxValue.AddHours(-1);
        public static readonly DateTime ETA_DEPARTING = DateTime.MaxValue.AddHours(-2);

        public string Callsign = "";
        public string Cid = "";
        public string RealName = "";
        public int PilotRating;
        public bool Prefile;
        public string NetworkServer = "";
        public TimeSpan TimeOnline;
        public WorldPoint Loc;
        public int Altitude;
        public int Groundspeed;
        public int Heading;
        public bool HasFlightPlan;
        public string Equipment = "";
        public string Route = "";
        public string PlannedDep = "";
        public string PlannedDest = "";
        public string DepAirportName = "";
        public string DestAirportName = "";
        public string DepCountryName = "";
        public string DestCountryName = "";
        public string DepFirIcao = "";
        public string DestFirIcao = "";
        public string WithinFirIcao = "";
        public string WithinCountry = "";
        public FlightStatus Status;
        public DateTime Eta = ETA_NONE;
    }
}
