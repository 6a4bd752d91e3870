using System;
using System.Collections.Generic;

namespace BelnoBex.Quamerio.VatSpy.Data
{
    /// <summary>
    /// A connected controller, ATIS or observer. Strings are "" when unknown; Atis holds the
    /// information lines joined with "^§".
    /// </summary>
    public class Atc
    {
        public string Callsign = "";
        public string Cid = "";
        public string RealName = "";
        public Rating Rating;
        public Facility Facility;
        public string Frequency = "";
        public string PositionName = "";
        public TimeSpan TimeOnline;
        public string NetworkServer = "";
        public string Atis = "";
        public string AirportCode = "";
        public string AirportName = "";
        public string FirIcao = "";
        public string FirName = "";
        public string CountryName = "";
        public bool IsUir;
        public string UirCode = "";
        public List<string> UirFirIcaos = new List<string>();
        public List<string> UirCountryNames = new List<string>();
    }
}
