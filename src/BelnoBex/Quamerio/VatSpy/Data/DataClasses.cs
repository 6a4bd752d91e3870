/*
 * Plain data holders with public fields and no logic, for countries, FIRs, UIRs, network servers,
 * controllers grouped per FIR and per UIR with label positions, per-airport flight lists, and map
 * popups. Collections start empty, so callers can add to them without null checks. The exception
 * is UirPositionInfo.FirLabelScreenLocs, which starts null.
 */
using System.Drawing;

namespace BelnoBex.Quamerio.VatSpy.Data
{
    public class Country
    {
        public string Name;
        public string CenterName;
        public System.Collections.Generic.List<string> AirportPrefixes = new System.Collections.Generic.List<string>();

        public Country(string name, string centerName)
        {
            Name = name;
            CenterName = centerName;
        }
    }

    public class Fir
    {
        public string Id;
        public string Name;
        public string Icao;

        public Fir(string id, string name, string icao)
        {
            Id = id;
            Name = name;
            Icao = icao;
        }
    }

    public class Uir
    {
        public string Id;
        public string Name;
        public System.Collections.Generic.List<string> MemberFirs = new System.Collections.Generic.List<string>();

        public Uir(string id, string name)
        {
            Id = id;
            Name = name;
        }
    }

    public class NetworkServer
    {
        public string Id;
        public string Address;
        public string Location;
        public string Name;
        public int Connections;
    }

    public class FirPositionInfo
    {
        public WorldPoint FirCenterLoc;
        public System.Collections.Generic.List<Atc> Members = new System.Collections.Generic.List<Atc>();
        /// <summary>
        /// The array starts as three points at the origin and its length is fixed here, so indexes
        /// must stay within 0 to 2.
        /// </summary>
        public Point[] FirLabelScreenLoc = new Point[3];
    }

    public class UirPositionInfo
    {
        public string Uir;
        public Point[] FirLabelScreenLocs;
        public System.Collections.Generic.List<Atc> Members = new System.Collections.Generic.List<Atc>();
        public System.Collections.Generic.List<string> FirIcaos = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<WorldPoint> FirCenterLocs = new System.Collections.Generic.List<WorldPoint>();
    }

    public class AirportOps
    {
        public System.Collections.Generic.List<Flight> Arrivals = new System.Collections.Generic.List<Flight>();
        public System.Collections.Generic.List<Flight> Departures = new System.Collections.Generic.List<Flight>();
        public System.Collections.Generic.List<Flight> Inbounds = new System.Collections.Generic.List<Flight>();
        public System.Collections.Generic.List<Flight> Outbounds = new System.Collections.Generic.List<Flight>();
    }

    public class MapPopupInfo
    {
        public MapPopupType Type;
        public string AirportName;
        public string Icao;
        public Rectangle Bounds = new Rectangle(0, 0, 0, 0);
        public object InfoObject;
        /// <summary>
        /// The constructor does not set this field, so it stays null until assigned afterwards.
        /// </summary>
        public string UnstaffedFIRName;

        /// <summary>
        /// The constructor takes icao before airportName, the reverse of the field order above. The
        /// four ints become Bounds and replace the empty rectangle.
        /// </summary>
        public MapPopupInfo(MapPopupType type, string icao, string airportName, int x, int y, int width, int height, object info)
        {
            Type = type;
            Icao = icao;
            AirportName = airportName;
            Bounds = new Rectangle(x, y, width, height);
            InfoObject = info;
        }
    }

}
