/*
 * Loads the two pipe-separated data files into lookup tables, then answers lookups from them. The
 * main data file must be read first: polygons of the boundary file are matched to FIRs only
 * through the boundary ids that the [FIRs] rows record. ReadRecords yields the trimmed fields of
 * each record and keeps the file name and line number current, and LoadData uses them to name the
 * place of any failure in DataLoadError. The point lookup tries every FIR polygon with Contains,
 * shifting longitude by ±360 for polygons that run past ±180.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;

namespace BelnoBex.Quamerio.VatSpy.Data
{
    /// <summary>
    /// Reads VATSpy.dat and FIRBoundaries.dat from the data folder. Both are pipe-separated text;
    /// blank lines and lines starting with ";" are skipped wherever they stand.
    /// </summary>
    public class DataManager : IDataManager
    {
        /// <summary>
        /// Supplies DataPath, the folder that ReadRecords opens both files in.
        /// </summary>
        private readonly IVatSpyConfig mConfig;
        /// <summary>
        /// Airport prefix to country name, filled from the [Countries] rows; Add throws on a
        /// repeated prefix, and LoadData reports that with its line.
        /// </summary>
        private readonly Dictionary<string, string> mCountryNames = new Dictionary<string, string>();
        /// <summary>
        /// Holds every [FIRs] row under its Id, including rows whose ICAO code is already in Firs;
        /// a repeated Id throws.
        /// </summary>
        private readonly Dictionary<string, Fir> mFirsByCallsignPrefix = new Dictionary<string, Fir>();
        /// <summary>
        /// Fourth field of a [FIRs] row to that row's FIR ICAO. It is set with the indexer, so a
        /// later row with the same boundary id replaces the earlier one.
        /// </summary>
        private readonly Dictionary<string, string> mFirIcaosByBoundaryId = new Dictionary<string, string>();
        /// <summary>
        /// Name and line number of the record being read, kept for the error message.
        /// </summary>
        private string mFileName = "";
        private int mLineNumber;

        public event EventHandler<string> DataLoadStatus;
        public event EventHandler DataLoadCompleted;
        public event EventHandler<string> DataLoadError;

        public IDictionary<string, Country> Countries { get; } = new Dictionary<string, Country>();
        public IDictionary<string, Airport> Airports { get; } = new Dictionary<string, Airport>();
        public IDictionary<string, Fir> Firs { get; } = new Dictionary<string, Fir>();
        public IDictionary<string, FirBoundary> FirBoundaries { get; } = new Dictionary<string, FirBoundary>();
        public IList<FirBoundary> SectorBoundaries { get; } = new List<FirBoundary>();
        public IDictionary<string, Uir> Uirs { get; } = new Dictionary<string, Uir>();

        public DataManager(IVatSpyConfig config)
        {
            mConfig = config;
        }

        /// <summary>
        /// Reports through the events instead of throwing. DataLoadCompleted is raised only when
        /// both files load; after a failure the tables keep whatever was read before it.
        /// </summary>
        public void LoadData()
        {
            try
            {
                LoadMainData();
                LoadFirBoundaries();
            }
            catch (Exception ex)
            {
                string place = mLineNumber > 0 ? mFileName + ", line " + mLineNumber : mFileName;
                DataLoadError?.Invoke(this, place + ": " + ex.Message);
                return;
            }
            DataLoadCompleted?.Invoke(this, EventArgs.Empty);
        }

        private void LoadMainData()
        {
            string section = "";
            foreach (var fields in ReadRecords(Constants.MAIN_DATA_FILENAME))
            {
                // Text.Split always yields at least one field, so fields[0] exists; a header such
                // as "[FIRs]" becomes the section name "FIRs".
                if (fields[0].StartsWith("["))
                {
                    section = fields[0].Trim('[', ']');
                    DataLoadStatus?.Invoke(this, section);
                    continue;
                }
                switch (section)
                {
                    case "Countries":
                        // one line per prefix: the lines of a country add to its prefixes
                        CheckFieldCount(fields, 3);
                        // Repeated lines of one country reuse the object from its first line, so
                        // its third field comes from that first line only.
                        if (!Countries.TryGetValue(fields[0], out var country))
                        {
                            country = new Country(fields[0], fields[2]);
                            Countries.Add(country.Name, country);
                        }
                        country.AirportPrefixes.Add(fields[1]);
                        mCountryNames.Add(fields[1], country.Name);
                        break;
                    case "Airports":
                        CheckFieldCount(fields, 6);
                        // Fields 2 and 3 are latitude and longitude; field 5 is the airport's FIR
                        // ICAO.
                        var airport = new Airport(fields[0], fields[1], new WorldPoint(ToDouble(fields[2]), ToDouble(fields[3])), fields[5]);
                        Airports.Add(airport.Icao, airport);
                        // An alternate code that matches another airport's code or alternate code
                        // makes Add throw.
                        if (fields[4] != "")
                            Airports.Add(fields[4], airport);
                        break;
                    case "FIRs":
                        // Several rows may share an ICAO code, each with its own callsign prefix;
                        // the first one is the FIR.
                        CheckFieldCount(fields, 4);
                        // Only the first row of an ICAO code enters Firs; every row enters the
                        // callsign-prefix table and the boundary-id table.
                        var fir = new Fir(fields[2], fields[1], fields[0]);
                        if (!Firs.ContainsKey(fir.Icao))
                            Firs.Add(fir.Icao, fir);
                        mFirsByCallsignPrefix.Add(fir.Id, fir);
                        mFirIcaosByBoundaryId[fields[3]] = fir.Icao;
                        break;
                    case "UIRs":
                        CheckFieldCount(fields, 3);
                        var uir = new Uir(fields[0], fields[1]);
                        uir.MemberFirs.AddRange(fields[2].Split(','));
                        Uirs.Add(uir.Id, uir);
                        break;
                    default:
                        // Reached by a record above the first header or under a header of any
                        // other name.
                        throw new FormatException("Record outside the [Countries], [Airports], [FIRs] and [UIRs] sections.");
                }
            }
        }

        /// <summary>
        /// A header line, then as many Lat|Lon lines as the header counts. Sector polygons are kept
        /// apart; every other polygon must be the boundary of a FIR.
        /// </summary>
        private void LoadFirBoundaries()
        {
            // Header fields: id, oceanic flag, sector flag, point count, min lat, min lon, max
            // lat, max lon, center lat, center lon.
            DataLoadStatus?.Invoke(this, "FIR boundaries");
            FirBoundary boundary = null;
            int pointsLeft = 0;
            foreach (var fields in ReadRecords(Constants.FIR_BOUNDARIES_FILENAME))
            {
                // While points are owed, each record is a point. A header whose count is 0 leaves
                // an empty polygon, and the next record is read as a header.
                if (pointsLeft > 0)
                {
                    CheckFieldCount(fields, 2);
                    boundary.Points.Add(new WorldPoint(ToDouble(fields[0]), ToDouble(fields[1])));
                    pointsLeft--;
                    continue;
                }
                CheckFieldCount(fields, 10);
                boundary = new FirBoundary(fields[0], fields[1] == "1", fields[2] == "1");
                pointsLeft = int.Parse(fields[3], CultureInfo.InvariantCulture);
                // WorldRect takes longitudes first, so fields 5 and 7 (min and max lon) come
                // before fields 4 and 6 (min and max lat).
                boundary.Bounds = new WorldRect(ToDouble(fields[5]), ToDouble(fields[7]), ToDouble(fields[4]), ToDouble(fields[6]));
                boundary.Center = new WorldPoint(ToDouble(fields[8]), ToDouble(fields[9]));
                // The polygon is stored before its points are read; the point records that follow
                // fill this same object.
                if (boundary.IsSector)
                    SectorBoundaries.Add(boundary);
                else if (mFirIcaosByBoundaryId.TryGetValue(boundary.Id, out var firIcao))
                    FirBoundaries.Add(firIcao, boundary);
                else
                    throw new FormatException("Boundary " + boundary.Id + " belongs to no FIR of " + Constants.MAIN_DATA_FILENAME + ".");
            }
            // The file ended while a polygon still owed points.
            if (pointsLeft > 0)
                throw new FormatException("Boundary " + boundary.Id + " lacks " + pointsLeft + " points.");
        }

        /// <summary>
        /// The trimmed fields of each record. mFileName and mLineNumber follow the reading, so an
        /// error can name its line.
        /// </summary>
        private IEnumerable<string[]> ReadRecords(string fileName)
        {
            // This is an iterator, so these two are set when enumeration starts, not at the call.
            mFileName = fileName;
            mLineNumber = 0;
            foreach (var line in File.ReadLines(Path.Combine(mConfig.DataPath, fileName)))
            {
                // Skipped lines are counted too, so the number in an error matches the line in the
                // file.
                mLineNumber++;
                var text = line.Trim();
                if (text != "" && !text.StartsWith(";"))
                    yield return Array.ConvertAll(text.Split('|'), field => field.Trim());
            }
        }

        /// <summary>
        /// The count must match exactly: extra fields fail as well as missing ones.
        /// </summary>
        private static void CheckFieldCount(string[] fields, int count)
        {
            if (fields.Length != count)
                throw new FormatException(count + " fields expected, " + fields.Length + " found.");
        }

        /// <summary>
        /// The invariant culture parses "51.5" with a decimal point whatever the user's locale.
        /// </summary>
        private static double ToDouble(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        public Uir GetUir(string uirCode)
        {
            return Uirs.TryGetValue(uirCode, out var uir) ? uir : null;
        }

        public Airport GetAirport(string code)
        {
            return Airports.TryGetValue(code, out var airport) ? airport : null;
        }

        public string GetAirportName(string code)
        {
            return GetAirport(code)?.Name ?? "";
        }

        public string GetFirName(string firIcao)
        {
            return Firs.TryGetValue(firIcao, out var fir) ? fir.Name : "";
        }

        public string GetCountryName(string airportPrefix)
        {
            return mCountryNames.TryGetValue(airportPrefix, out var name) ? name : "";
        }

        public string GetCountryNameForIcao(string icao)
        {
            // For "EGLL", "EG" is tried first, then "E". A one-letter code tries only itself, and
            // "" gives "".
            string name = icao.Length >= 2 ? GetCountryName(icao.Substring(0, 2)) : "";
            return name == "" && icao.Length >= 1 ? GetCountryName(icao.Substring(0, 1)) : name;
        }

        public Fir GetFirByCallsignPrefix(string prefix)
        {
            // The callsign prefix is tried first, so a FIR without a prefix row of its own is
            // still found by its ICAO code.
            if (mFirsByCallsignPrefix.TryGetValue(prefix, out var fir) || Firs.TryGetValue(prefix, out fir))
                return fir;
            return null;
        }

        /// <summary>
        /// Where polygons overlap, the one with the smallest bounds wins.
        /// </summary>
        public FirBoundary GetFirBoundaryContaining(WorldPoint loc)
        {
            // The cheap area test comes before the containment test. Because the comparison is
            // strict, the earlier polygon wins when two areas are equal.
            FirBoundary found = null;
            foreach (var boundary in FirBoundaries.Values)
            {
                // For a polygon that runs on to longitude 190, the point at -170 is found through
                // the +360 shift.
                if ((found == null || BoundsArea(boundary) < BoundsArea(found)) &&
                    (Contains(boundary, loc.Lat, loc.Lon) || Contains(boundary, loc.Lat, loc.Lon + 360) || Contains(boundary, loc.Lat, loc.Lon - 360)))
                {
                    found = boundary;
                }
            }
            return found;
        }

        private static double BoundsArea(FirBoundary boundary)
        {
            // The area of the bounding box in square degrees, not of the polygon.
            return (boundary.Bounds.MaxLon - boundary.Bounds.MinLon) * (boundary.Bounds.MaxLat - boundary.Bounds.MinLat);
        }

        /// <summary>
        /// Counts the polygon edges crossed by a line running east from the point: odd is inside.
        /// The bounds are tried first. The map tries its staffed FIRs with it too.
        /// </summary>
        internal static bool Contains(FirBoundary boundary, double lat, double lon)
        {
            var bounds = boundary.Bounds;
            // A point outside the box cannot be inside the polygon. The ±360 shifts only help
            // because the bounds of such polygons run past ±180 as well.
            if (lat < bounds.MinLat || lat > bounds.MaxLat || lon < bounds.MinLon || lon > bounds.MaxLon)
                return false;
            var points = boundary.Points;
            bool inside = false;
            // j trails i, so the first edge joins the last point to the first, closing the polygon
            // without a repeated point. With no points the loop does not run and the result is
            // false.
            for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
            {
                // The edge must straddle the point's latitude, which also keeps the division from
                // being by zero. For the square 0..10 and the point (5, 5), only the edge at
                // longitude 10 lies east of the point: one crossing, so the point is inside.
                if ((points[i].Lat > lat) != (points[j].Lat > lat) &&
                    lon < points[j].Lon + (lat - points[j].Lat) * (points[i].Lon - points[j].Lon) / (points[i].Lat - points[j].Lat))
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
