/*
 * Declares the settings contract for the whole program: feature switches, saved bookmarks,
 * favourites and filters, map colours, layers and fonts, proxy details, and the last view and
 * window state. Each value is a plain get/set property, so reading and changing one goes through
 * any implementation in the same way. Load reads settings from a path, and Save persists them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Ui;
using BelnoBex.Quamerio.VatSpy.Ui.Map;

namespace BelnoBex.Quamerio.VatSpy.Config {
    public interface IVatSpyConfig {
        bool AutoRefresh { get; set; }
        bool AutoUpdateDataFiles { get; set; }
        bool CheckForUpdates { get; set; }

        /// <summary>
        /// The collections are settable as a whole, so a caller can swap in a new list as well as
        /// edit the one it gets back.
        /// </summary>
        List<MapBookmark> MapBookmarks { get; set; }
        List<KeyBookmark> KeyBookmarks { get; set; }
        List<Favorite> Favorites { get; set; }
        List<Filter> Filters { get; set; }

        /// <summary>
        /// Uses the DetailLevel enum from MapConstants, ordered VeryLow through VeryHigh, for the
        /// water and island layers.
        /// </summary>
        DetailLevel WaterDetailLevel { get; set; }
        DetailLevel IslandDetailLevel { get; set; }

        /// <summary>
        /// Plain integers with no unit in the contract; any range checks belong to the
        /// implementation.
        /// </summary>
        int MaxDataAge { get; set; }
        int RefreshInterval { get; set; }
        string LastMetarCodes { get; set; }

        /// <summary>
        /// One GlColor per map element, roughly matching the members of the MapColor enum, so
        /// colour settings and that enum should be kept in step.
        /// </summary>
        GlColor ColorSea { get; set; }
        GlColor ColorLand { get; set; }
        GlColor ColorCoastline { get; set; }
        GlColor ColorUnstaffedFir { get; set; }
        GlColor ColorStaffedFir { get; set; }
        GlColor ColorUir { get; set; }
        GlColor ColorApproachCircle { get; set; }
        GlColor ColorAirportLabel { get; set; }
        GlColor ColorFlightSymbol { get; set; }
        GlColor ColorFlightCallsign { get; set; }
        GlColor ColorFlightHighlight { get; set; }
        GlColor ColorDepDestLines { get; set; }
        GlColor ColorMapPopupBackground { get; set; }
        GlColor ColorMapPopupText { get; set; }

        /// <summary>
        /// Stored as ints rather than colours, so anything that reads these must convert them back.
        /// </summary>
        List<int> CustomColors { get; set; }

        bool MapShowFlights { get; set; }
        bool MapShowFlightCallsigns { get; set; }
        bool MapHighlightFiltered { get; set; }
        bool MapShowAtc { get; set; }
        bool MapShowFirs { get; set; }
        bool MapShowFirSectors { get; set; }
        bool MapShowFirLabels { get; set; }
        bool MapShowStaffedAirports { get; set; }
        bool MapShowUnstaffedAirports { get; set; }
        bool MapShowInactiveAirports { get; set; }
        bool MapShowOpsCounts { get; set; }

        string LastSelectedJumpCode { get; set; }
        string LastSelectedFilter { get; set; }

        string LastViewedCountry { get; set; }
        string LastViewedFir { get; set; }
        string LastViewedAirport { get; set; }

        /// <summary>
        /// Remembers the map view and window placement between sessions, using System.Drawing Point
        /// and Size for the window.
        /// </summary>
        WorldPoint LastMapCenter { get; set; }
        double LastMapZoom { get; set; }
        int LastVisibleTab { get; set; }
        Point LastWindowLocation { get; set; }
        Size LastWindowSize { get; set; }
        bool WindowMaximized { get; set; }

        /// <summary>
        /// SerializableFont is used here rather than a font type, one for each kind of map label
        /// and for popup text.
        /// </summary>
        SerializableFont MapFontUnstaffedAtc { get; set; }
        SerializableFont MapFontStaffedAtc { get; set; }
        SerializableFont MapFontAirports { get; set; }
        SerializableFont MapFontAircraft { get; set; }
        SerializableFont MapFontPopupText { get; set; }

        /// <summary>
        /// Proxy settings are separate values; UseProxy and UseDefaultProxy are independent flags,
        /// and how they combine is up to the implementation.
        /// </summary>
        bool UseProxy { get; set; }
        bool UseDefaultProxy { get; set; }
        string ProxyAddress { get; set; }
        int ProxyPort { get; set; }
        string ProxyUser { get; set; }
        string ProxyPassword { get; set; }
        bool SwapMouseButtons { get; set; }
        string DataPath { get; set; }

        /// <summary>
        /// Save takes no path, so where it writes is left to the implementation, for example the
        /// path that Load was given.
        /// </summary>
        void Load( string path );
        void Save();
    }
}
