using System;
using System.Collections.Generic;

namespace BelnoBex.Quamerio.VatSpy.Data
{
    /// <summary>
    /// The static data of VATSpy.dat and FIRBoundaries.dat. LoadData reports through the events
    /// and never throws; the data is read-only once DataLoadCompleted has been raised.
    /// </summary>
    public interface IDataManager
    {
        event EventHandler<string> DataLoadStatus;
        event EventHandler DataLoadCompleted;
        event EventHandler<string> DataLoadError;

        /// <summary>
        /// Keyed by country name.
        /// </summary>
        IDictionary<string, Country> Countries { get; }
        /// <summary>
        /// Keyed by ICAO code and by alternate code.
        /// </summary>
        IDictionary<string, Airport> Airports { get; }
        IDictionary<string, Fir> Firs { get; }
        /// <summary>
        /// The FIR polygons keyed by FIR ICAO; every key is also a Firs key. Sector polygons are
        /// kept apart in SectorBoundaries.
        /// </summary>
        IDictionary<string, FirBoundary> FirBoundaries { get; }
        IList<FirBoundary> SectorBoundaries { get; }
        IDictionary<string, Uir> Uirs { get; }

        void LoadData();

        Uir GetUir(string uirCode);
        Airport GetAirport(string code);
        string GetAirportName(string code);
        string GetFirName(string firIcao);
        /// <summary>
        /// The country holding an airport prefix of one or two letters, or "".
        /// </summary>
        string GetCountryName(string airportPrefix);
        /// <summary>
        /// The country of an ICAO code: its two-letter prefix first, then its first letter; "" if
        /// neither is known.
        /// </summary>
        string GetCountryNameForIcao(string icao);
        /// <summary>
        /// The FIR whose callsign prefix (or ICAO code) is the given one, or null.
        /// </summary>
        Fir GetFirByCallsignPrefix(string prefix);
        /// <summary>
        /// The FIR polygon, not a sector, that holds the point, or null.
        /// </summary>
        FirBoundary GetFirBoundaryContaining(WorldPoint loc);
    }
}
