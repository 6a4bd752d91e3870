/*
 * Stores the viewer's user settings as one XML document whose root element is VATSpyConfig, with a
 * default for every public property. Load reads the file into a fresh instance and copies its
 * properties onto this one, so code already holding this object sees the loaded values. Load also
 * records the path that Save later writes back to, so Load has to run before Save. GetDefaultColor
 * supplies the map colour defaults and is public and static so that other code can call it.
 */
#region using

using BelnoBex.Quamerio.VatSpy.Core;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Ui;
using BelnoBex.Quamerio.VatSpy.Ui.Map;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

#endregion

namespace BelnoBex.Quamerio.VatSpy.Config
{
    public interface IProxyConfigurator
    {
        void Configure();
    }

    /// <summary>
    /// The root name is fixed here, and the XmlElement attributes below keep upper-case
    /// abbreviations such as FIR, ATC and METAR in element names. Renaming a property without its
    /// attribute changes the file format, and settings in existing files would then fall back to
    /// defaults.
    /// </summary>
    [XmlRoot("VATSpyConfig")]
    public class VatSpyConfig : IVatSpyConfig
    {
        /// <summary>
        /// Save writes to this path, which stays empty until Load is called. It is private, so
        /// XmlSerializer does not write it to the file.
        /// </summary>
        private string mPath = "";

        public bool AutoRefresh { get; set; } = true;

        public bool AutoUpdateDataFiles { get; set; } = true;

        public bool MapShowFirSectors { get; set; }

        public bool MapShowInactiveAirports { get; set; }

        public bool CheckForUpdates { get; set; } = true;

        public List<MapBookmark> MapBookmarks { get; set; } = new List<MapBookmark>();

        public List<KeyBookmark> KeyBookmarks { get; set; } = new List<KeyBookmark>();

        public List<Favorite> Favorites { get; set; } = new List<Favorite>();

        public List<Filter> Filters { get; set; } = new List<Filter>();

        public DetailLevel WaterDetailLevel { get; set; } = DetailLevel.Low;

        public DetailLevel IslandDetailLevel { get; set; } = DetailLevel.Low;

        public int MaxDataAge { get; set; } = 5;

        /// <summary>
        /// Minutes between automatic refreshes.
        /// </summary>
        public int RefreshInterval { get; set; } = 3;

        [XmlElement("LastMETARCodes")]
        public string LastMetarCodes { get; set; } = "";

        /// <summary>
        /// Instance property initializers can only call static members, so GetDefaultColor has to
        /// stay static.
        /// </summary>
        public GlColor ColorSea { get; set; } = GetDefaultColor(MapColor.Sea);

        public GlColor ColorLand { get; set; } = GetDefaultColor(MapColor.Land);

        public GlColor ColorCoastline { get; set; } = GetDefaultColor(MapColor.Coastline);

        [XmlElement("ColorUnstaffedFIR")]
        public GlColor ColorUnstaffedFir { get; set; } = GetDefaultColor(MapColor.UnstaffedFir);

        [XmlElement("ColorStaffedFIR")]
        public GlColor ColorStaffedFir { get; set; } = GetDefaultColor(MapColor.StaffedFir);

        [XmlElement("ColorUIR")]
        public GlColor ColorUir { get; set; } = GetDefaultColor(MapColor.Uir);

        public GlColor ColorApproachCircle { get; set; } = GetDefaultColor(MapColor.ApproachCircle);

        public GlColor ColorAirportLabel { get; set; } = GetDefaultColor(MapColor.AirportLabel);

        public GlColor ColorFlightSymbol { get; set; } = GetDefaultColor(MapColor.FlightSymbol);

        public GlColor ColorFlightCallsign { get; set; } = GetDefaultColor(MapColor.FlightCallsign);

        public GlColor ColorFlightHighlight { get; set; } = GetDefaultColor(MapColor.FlightHighlight);

        public GlColor ColorDepDestLines { get; set; } = GetDefaultColor(MapColor.DepDestLines);

        public GlColor ColorMapPopupBackground { get; set; } = GetDefaultColor(MapColor.MapPopupBackground);

        public GlColor ColorMapPopupText { get; set; } = GetDefaultColor(MapColor.MapPopupText);

        public List<int> CustomColors { get; set; } = new List<int>();

        public bool MapShowFlights { get; set; } = true;

        public bool MapShowFlightCallsigns { get; set; } = true;

        public bool MapHighlightFiltered { get; set; } = true;

        [XmlElement("MapShowATC")]
        public bool MapShowAtc { get; set; } = true;

        [XmlElement("MapShowFIRs")]
        public bool MapShowFirs { get; set; } = true;

        [XmlElement("MapShowFIRLabels")]
        public bool MapShowFirLabels { get; set; } = true;
        public bool MapShowStaffedAirports { get; set; } = true;

        public bool MapShowUnstaffedAirports { get; set; } = true;

        public bool MapShowOpsCounts { get; set; } = true;

        public string LastSelectedJumpCode { get; set; } = "";

        public string LastSelectedFilter { get; set; } = "";

        public string LastViewedCountry { get; set; } = "USA";

        [XmlElement("LastViewedFIR")]
        public string LastViewedFir { get; set; } = "KZBW";

        public string LastViewedAirport { get; set; } = "KBOS";

        public WorldPoint LastMapCenter { get; set; } = WorldPoint.Zero;

        public double LastMapZoom { get; set; } = 21.68;

        public Point LastWindowLocation { get; set; } = new Point(10, 10);

        public Size LastWindowSize { get; set; } = new Size(1024, 768);

        public int LastVisibleTab { get; set; }

        public bool WindowMaximized { get; set; }

        [XmlElement("MapFontUnstaffedATC")]
        public SerializableFont MapFontUnstaffedAtc { get; set; } = new SerializableFont("Verdana", 8f, FontStyle.Bold);

        [XmlElement("MapFontStaffedATC")]
        public SerializableFont MapFontStaffedAtc { get; set; } = new SerializableFont("Verdana", 8f, FontStyle.Bold);

        public SerializableFont MapFontAirports { get; set; } = new SerializableFont("Verdana", 8f, FontStyle.Regular);

        public SerializableFont MapFontAircraft { get; set; } = new SerializableFont("Verdana", 8f, FontStyle.Regular);

        public SerializableFont MapFontPopupText { get; set; } = new SerializableFont("Verdana", 8f, FontStyle.Regular);

        /// <summary>
        /// These proxy settings matter only when UseProxy is true. ProxyConfigurator then either
        /// keeps the system proxy or builds one from ProxyAddress and ProxyPort. It attaches
        /// credentials when ProxyUser or ProxyPassword is non-empty, and it reads their Length, so
        /// neither may be null.
        /// </summary>
        public bool UseDefaultProxy { get; set; } = true;

        public bool UseProxy { get; set; }

        public string ProxyAddress { get; set; } = "";

        public int ProxyPort { get; set; } = 80;

        public string ProxyUser { get; set; } = "";

        public string ProxyPassword { get; set; } = "";

        public bool SwapMouseButtons { get; set; }

        /// <summary>
        /// DataPath has no initializer, so it stays null unless the file sets it, and XmlSerializer
        /// writes no element for a null string.
        /// </summary>
        public string DataPath { get; set; }

        public void Load(string path)
        {
            try
            {
                // The path is set before the file is opened, so a missing file still leaves a path
                // for Save to create.
                mPath = path;

                var serializer = new XmlSerializer(typeof(VatSpyConfig));
                // A missing file raises FileNotFoundException, which is caught below and leaves
                // the defaults in place. Other errors, such as a missing directory or malformed
                // XML, reach the caller.
                using (var stream = new FileStream(path, FileMode.Open))
                {
                    var loaded = (VatSpyConfig)serializer.Deserialize(stream);

                    // Elements absent from the file keep the loaded instance's initializer
                    // defaults, and those defaults are copied across too.
                    foreach (var pi in GetType().GetProperties())
                    {
                        // Read-only properties and those marked XmlIgnore are skipped. Every
                        // property here has a setter and none is marked, so all of them are
                        // copied.
                        if (pi.CanWrite && pi.GetCustomAttributes(typeof(XmlIgnoreAttribute), false).GetLength(0) == 0)
                        {
                            pi.SetValue(this, pi.GetValue(loaded, null), null);
                        }
                    }
                }
            }
            catch (FileNotFoundException)
            {
                /* not an error */
            }
        }

        /// <summary>
        /// The object is serialized into memory first, so an exception during serialization leaves
        /// the existing file untouched.
        /// </summary>
        public void Save()
        {
            var xml = "";
            var stream = new MemoryStream();

            // UTF8Encoding(false) leaves out the byte order mark, and Indented puts nested
            // elements on their own lines.
            using (var writer = new XmlTextWriter(stream, new UTF8Encoding(false)))
            {
                writer.Formatting = Formatting.Indented;

                var serializer = new XmlSerializer(typeof(VatSpyConfig));
                serializer.Serialize(writer, this);

                xml = Encoding.UTF8.GetString(stream.ToArray());
            }

            // This overwrites the path given to the last Load. With the initial empty path,
            // File.WriteAllText throws ArgumentException.
            File.WriteAllText(mPath, xml);
        }

        /// <summary>
        /// Each call returns a new GlColor, so a caller can change the result without affecting
        /// later defaults.
        /// </summary>
        public static GlColor GetDefaultColor(MapColor color)
        {
            switch (color)
            {
                case MapColor.Sea:
                    return new GlColor(0.718f, 0.718f, 0.718f);
                case MapColor.Land:
                    return new GlColor(0.819f, 0.819f, 0.819f);
                case MapColor.Coastline:
                    return new GlColor(0.45f, 0.45f, 0.45f);
                case MapColor.UnstaffedFir:
                    return new GlColor(0.628f, 0.628f, 0.722f);
                case MapColor.StaffedFir:
                    return new GlColor(0f, 0f, 1f);
                case MapColor.Uir:
                    return new GlColor(0.5f, 0.5f, 0.75f);
                case MapColor.FlightSymbol:
                    return new GlColor(0f, 0f, 0f);
                case MapColor.FlightCallsign:
                    return new GlColor(0f, 0f, 0f);
                case MapColor.ApproachCircle:
                    return new GlColor(0f, 0.5f, 0.5f);
                case MapColor.FlightHighlight:
                    return new GlColor(1f, 0.5f, 0f);
                case MapColor.AirportLabel:
                    return new GlColor(0.5f, 0.5f, 0.5f);
                case MapColor.DepDestLines:
                    return new GlColor(1f, 0f, 0f);
                case MapColor.MapPopupBackground:
                    return new GlColor(1, 1, 0.88235295F);
                case MapColor.MapPopupText:
                    return new GlColor(0, 0, 0);
                // Any MapColor value without a case above gets 0, 0, 0.
                default:
                    return new GlColor(0f, 0f, 0f);
            }
        }
    }
}
