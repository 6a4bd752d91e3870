/*
 * Holds the application's user settings as one shared object and stores them in an XML file
 * through XmlSerializer. Load reads the file and replaces the static instance with the
 * deserialized object, so callers must read Instance again after loading rather than keep an
 * earlier reference. Save writes whichever object it is called on to the path recorded by Load.
 * Until a Load call records a path, Save fails. Field initializers supply the defaults, and any
 * element missing from the file keeps its default. Failures are returned as false, with the text
 * left in Error rather than thrown.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace VATSpy
{
    /// <summary>
    /// Every public read/write property is written to the file as an element of the same name.
    /// Error is excluded by its attribute, and mPath has no property, so neither is saved.
    /// </summary>
    public sealed class VATSpyConfig
    {
        /// <summary>
        /// Created when the type is first used, so Instance is never null. It is not readonly
        /// because Load assigns the deserialized object here.
        /// </summary>
        private static VATSpyConfig instance = new VATSpyConfig();

        #region Private Fields
        /// <summary>
        /// Set by Load, both on success and when the file is missing, and read by Save. It is not
        /// serialized, so a freshly deserialized object has "" until Load sets it.
        /// </summary>
        private string mPath = "";
        /// <summary>
        /// Holds the last failure text from Load or Save. Success never clears it, so it can
        /// describe an earlier call.
        /// </summary>
        private string mError = "";
        private bool mAutoRefresh = true;
        /// <summary>
        /// The setter stores any integer as given, and the default applies only when the file has
        /// no such element.
        /// </summary>
        private int mRefreshInterval = 3;
        private List<MapBookmark> mMapBookmarks = new List<MapBookmark>();
        private List<Favorite> mFavorites = new List<Favorite>();
        private List<Filter> mFilters = new List<Filter>();
        private DetailLevel mWaterDetailLevel = DetailLevel.Low;
        private DetailLevel mIslandDetailLevel = DetailLevel.Low;
        private bool mPromptForDataUpdate = true;
        private int mMaxDataAge = 5;
        /// <summary>
        /// Both action preferences start at their enum's zero value because they have no
        /// initializer.
        /// </summary>
        private RefreshErrorAction mRefreshErrorActionPreference;
        private RefreshStaleAction mRefreshStaleActionPreference;
        /// <summary>
        /// Starts as an empty string rather than null, so readers can use it without a null check.
        /// </summary>
        private string mLastMETARCodes = "";

        // default colors
        private GLColor mColorSea = VATSpyConfig.GetDefaultColor(AppColor.Sea);
        /// <summary>
        /// Like the sea color above, every color field takes its default from GetDefaultColor. The
        /// start-up colors and any reset to defaults therefore come from the same switch.
        /// </summary>
        private GLColor mColorLand = VATSpyConfig.GetDefaultColor(AppColor.Land);
        private GLColor mColorCoastline = VATSpyConfig.GetDefaultColor(AppColor.Coastline);
        private GLColor mColorUnstaffedFIR = VATSpyConfig.GetDefaultColor(AppColor.UnstaffedFIR);
        private GLColor mColorStaffedFIR = VATSpyConfig.GetDefaultColor(AppColor.StaffedFIR);
        private GLColor mColorUIR = VATSpyConfig.GetDefaultColor(AppColor.UIR);
        private GLColor mColorApproachCircle = VATSpyConfig.GetDefaultColor(AppColor.ApproachCircle);
        private GLColor mColorAirportLabel = VATSpyConfig.GetDefaultColor(AppColor.AirportLabel);
        private GLColor mColorFlightSymbol = VATSpyConfig.GetDefaultColor(AppColor.FlightSymbol);
        private GLColor mColorFlightCallsign = VATSpyConfig.GetDefaultColor(AppColor.FlightCallsign);
        private GLColor mColorFlightHighlight = VATSpyConfig.GetDefaultColor(AppColor.FlightHighlight);
        private GLColor mColorDepDestLines = VATSpyConfig.GetDefaultColor(AppColor.DepDestLines);

        // custom colors
        private List<int> mCustomColors = new List<int>();

        private bool mMapShowFlights = true;
        private bool mMapShowFlightCallsigns = true;
        private bool mMapHighlightFiltered = true;
        private bool mMapShowATC = true;
        private bool mMapShowFIRs = true;
        private bool mMapShowFIRLabels = true;
        private bool mMapShowStaffedAirports = true;
        private bool mMapShowUnstaffedAirports = true;
        /// <summary>
        /// Inactive airports are the one map layer hidden by default, because this bool has no
        /// initializer and the others are set to true.
        /// </summary>
        private bool mMapShowInactiveAirports;
        private bool mMapShowOpsCounts = true;
        private string mLastSelectedJumpCode = "";
        private string mLastSelectedFilter = "";
        private string mLastViewedCountry = "USA";
        private string mLastViewedFIR = "KZBW";
        private string mLastViewedAirport = "KBOS";
        /// <summary>
        /// The first-run view is centered on (0, 0) at zoom 21.68 until a saved value replaces it.
        /// </summary>
        private WorldPoint mLastMapCenter = new WorldPoint(0, 0);
        private double mLastMapZoom = 21.68;
        private int mLastVisibleTab;
        /// <summary>
        /// First-run window placement is 1024 by 768 at (10, 10), not maximized.
        /// </summary>
        private Point mLastWindowLocation = new Point(10, 10);
        private Size mLastWindowSize = new Size(1024, 768);
        private bool mWindowMaximized;

        // default map fonts
        private SerializableFont mMapFontUnstaffedATC = new SerializableFont("Verdana", 8f, FontStyle.Bold);
        /// <summary>
        /// All map fonts default to 8-point Verdana. The ATC fonts are bold and the others regular.
        /// </summary>
        private SerializableFont mMapFontStaffedATC = new SerializableFont("Verdana", 8f, FontStyle.Bold);
        private SerializableFont mMapFontAirports = new SerializableFont("Verdana", 8f, FontStyle.Regular);
        private SerializableFont mMapFontAircraft = new SerializableFont("Verdana", 8f, FontStyle.Regular);
        private SerializableFont mMapFontPopupText = new SerializableFont("Verdana", 8f, FontStyle.Regular);

        private bool mUseProxy;
        /// <summary>
        /// Proxy settings start with the proxy off and the default proxy preferred, with port 80
        /// and an empty address and credentials.
        /// </summary>
        private bool mUseDefaultProxy = true;
        private string mProxyAddress = "";
        private int mProxyPort = 80;
        private string mProxyUser = "";
        /// <summary>
        /// Like every other public property, the proxy password is written to the XML file exactly
        /// as set.
        /// </summary>
        private string mProxyPassword = "";
        #endregion

        #region Configuration Properties
        /// <summary>
        /// Returns whatever object the field holds now. Once Load succeeds, this is a different
        /// object from the one returned before.
        /// </summary>
        public static VATSpyConfig Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Read-only and marked to be ignored, so the message never reaches the file and loading
        /// cannot change it.
        /// </summary>
        [XmlIgnore]
        public string Error
        {
            get { return mError; }
        }

        public bool AutoRefresh
        {
            get { return mAutoRefresh; }
            set { mAutoRefresh = value; }
        }

        public int RefreshInterval
        {
            get { return mRefreshInterval; }
            set { mRefreshInterval = value; }
        }

        /// <summary>
        /// The getter returns the live list, so items a caller adds or removes are saved. The
        /// setter replaces the list without a null check.
        /// </summary>
        public List<MapBookmark> MapBookmarks
        {
            get { return mMapBookmarks; }
            set { mMapBookmarks = value; }
        }

        public List<Favorite> Favorites
        {
            get { return mFavorites; }
            set { mFavorites = value; }
        }

        public List<Filter> Filters
        {
            get { return mFilters; }
            set { mFilters = value; }
        }

        public DetailLevel WaterDetailLevel
        {
            get { return mWaterDetailLevel; }
            set { mWaterDetailLevel = value; }
        }

        public DetailLevel IslandDetailLevel
        {
            get { return mIslandDetailLevel; }
            set { mIslandDetailLevel = value; }
        }

        public bool PromptForDataUpdate
        {
            get { return mPromptForDataUpdate; }
            set { mPromptForDataUpdate = value; }
        }

        public int MaxDataAge
        {
            get { return mMaxDataAge; }
            set { mMaxDataAge = value; }
        }

        public RefreshErrorAction RefreshErrorActionPreference
        {
            get { return mRefreshErrorActionPreference; }
            set { mRefreshErrorActionPreference = value; }
        }

        public RefreshStaleAction RefreshStaleActionPreference
        {
            get { return mRefreshStaleActionPreference; }
            set { mRefreshStaleActionPreference = value; }
        }

        public string LastMETARCodes
        {
            get { return mLastMETARCodes; }
            set { mLastMETARCodes = value; }
        }

        /// <summary>
        /// Each color starts at the matching GetDefaultColor value, and the setter replaces the
        /// stored reference.
        /// </summary>
        public GLColor ColorSea
        {
            get { return mColorSea; }
            set { mColorSea = value; }
        }

        public GLColor ColorLand
        {
            get { return mColorLand; }
            set { mColorLand = value; }
        }

        public GLColor ColorCoastline
        {
            get { return mColorCoastline; }
            set { mColorCoastline = value; }
        }

        public GLColor ColorUnstaffedFIR
        {
            get { return mColorUnstaffedFIR; }
            set { mColorUnstaffedFIR = value; }
        }

        public GLColor ColorStaffedFIR
        {
            get { return mColorStaffedFIR; }
            set { mColorStaffedFIR = value; }
        }

        public GLColor ColorUIR
        {
            get { return mColorUIR; }
            set { mColorUIR = value; }
        }

        public GLColor ColorApproachCircle
        {
            get { return mColorApproachCircle; }
            set { mColorApproachCircle = value; }
        }

        public GLColor ColorAirportLabel
        {
            get { return mColorAirportLabel; }
            set { mColorAirportLabel = value; }
        }

        public GLColor ColorFlightSymbol
        {
            get { return mColorFlightSymbol; }
            set { mColorFlightSymbol = value; }
        }

        public GLColor ColorFlightCallsign
        {
            get { return mColorFlightCallsign; }
            set { mColorFlightCallsign = value; }
        }

        public GLColor ColorFlightHighlight
        {
            get { return mColorFlightHighlight; }
            set { mColorFlightHighlight = value; }
        }

        public GLColor ColorDepDestLines
        {
            get { return mColorDepDestLines; }
            set { mColorDepDestLines = value; }
        }

        /// <summary>
        /// An empty list by default. The values are kept as plain integers with no checking.
        /// </summary>
        public List<int> CustomColors
        {
            get { return mCustomColors; }
            set { mCustomColors = value; }
        }

        public bool MapShowFlights
        {
            get { return mMapShowFlights; }
            set { mMapShowFlights = value; }
        }

        public bool MapShowFlightCallsigns
        {
            get { return mMapShowFlightCallsigns; }
            set { mMapShowFlightCallsigns = value; }
        }

        public bool MapHighlightFiltered
        {
            get { return mMapHighlightFiltered; }
            set { mMapHighlightFiltered = value; }
        }

        public bool MapShowATC
        {
            get { return mMapShowATC; }
            set { mMapShowATC = value; }
        }

        public bool MapShowFIRs
        {
            get { return mMapShowFIRs; }
            set { mMapShowFIRs = value; }
        }

        public bool MapShowFIRLabels
        {
            get { return mMapShowFIRLabels; }
            set { mMapShowFIRLabels = value; }
        }

        public bool MapShowStaffedAirports
        {
            get { return mMapShowStaffedAirports; }
            set { mMapShowStaffedAirports = value; }
        }

        public bool MapShowUnstaffedAirports
        {
            get { return mMapShowUnstaffedAirports; }
            set { mMapShowUnstaffedAirports = value; }
        }

        public bool MapShowInactiveAirports
        {
            get { return mMapShowInactiveAirports; }
            set { mMapShowInactiveAirports = value; }
        }

        public bool MapShowOpsCounts
        {
            get { return mMapShowOpsCounts; }
            set { mMapShowOpsCounts = value; }
        }

        public string LastSelectedJumpCode
        {
            get { return mLastSelectedJumpCode; }
            set { mLastSelectedJumpCode = value; }
        }

        public string LastSelectedFilter
        {
            get { return mLastSelectedFilter; }
            set { mLastSelectedFilter = value; }
        }

        public string LastViewedCountry
        {
            get { return mLastViewedCountry; }
            set { mLastViewedCountry = value; }
        }

        public string LastViewedFIR
        {
            get { return mLastViewedFIR; }
            set { mLastViewedFIR = value; }
        }

        public string LastViewedAirport
        {
            get { return mLastViewedAirport; }
            set { mLastViewedAirport = value; }
        }

        /// <summary>
        /// The saved map view, read back so the map can reopen where it was left.
        /// </summary>
        public WorldPoint LastMapCenter
        {
            get { return mLastMapCenter; }
            set { mLastMapCenter = value; }
        }

        public double LastMapZoom
        {
            get { return mLastMapZoom; }
            set { mLastMapZoom = value; }
        }

        public int LastVisibleTab
        {
            get { return mLastVisibleTab; }
            set { mLastVisibleTab = value; }
        }

        public Point LastWindowLocation
        {
            get { return mLastWindowLocation; }
            set { mLastWindowLocation = value; }
        }

        public Size LastWindowSize
        {
            get { return mLastWindowSize; }
            set { mLastWindowSize = value; }
        }

        public bool WindowMaximized
        {
            get { return mWindowMaximized; }
            set { mWindowMaximized = value; }
        }

        public SerializableFont MapFontUnstaffedATC
        {
            get { return mMapFontUnstaffedATC; }
            set { mMapFontUnstaffedATC = value; }
        }

        public SerializableFont MapFontStaffedATC
        {
            get { return mMapFontStaffedATC; }
            set { mMapFontStaffedATC = value; }
        }

        public SerializableFont MapFontAirports
        {
            get { return mMapFontAirports; }
            set { mMapFontAirports = value; }
        }

        public SerializableFont MapFontAircraft
        {
            get { return mMapFontAircraft; }
            set { mMapFontAircraft = value; }
        }

        public SerializableFont MapFontPopupText
        {
            get { return mMapFontPopupText; }
            set { mMapFontPopupText = value; }
        }

        public bool UseProxy
        {
            get { return mUseProxy; }
            set { mUseProxy = value; }
        }

        public bool UseDefaultProxy
        {
            get { return mUseDefaultProxy; }
            set { mUseDefaultProxy = value; }
        }

        public string ProxyAddress
        {
            get { return mProxyAddress; }
            set { mProxyAddress = value; }
        }

        public int ProxyPort
        {
            get { return mProxyPort; }
            set { mProxyPort = value; }
        }

        public string ProxyUser
        {
            get { return mProxyUser; }
            set { mProxyUser = value; }
        }

        public string ProxyPassword
        {
            get { return mProxyPassword; }
            set { mProxyPassword = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Private, so other code cannot create a second configuration with new. The empty body
        /// leaves every default to the field initializers.
        /// </summary>
        VATSpyConfig()
        {
            // intentionally left empty
        }

        /// <summary>
        /// A null or empty path fails at once and leaves the current instance unchanged. A readable
        /// file replaces Instance with its contents. A missing file keeps the current settings (the
        /// defaults on first run), records the path so a later Save creates the file, and still
        /// returns true. Any other failure returns false.
        /// </summary>
        public bool Load(string path, bool showDefaultsMsg)
        {
            if (String.IsNullOrEmpty(path))
            {
                mError = "Path is empty";
                return false;
            }
            try
            {
                // Built on every call. Only the public properties of this type are mapped to XML
                // elements.
                XmlSerializer serializer = new XmlSerializer(typeof (VATSpyConfig));
                // FileMode.Open requires the file to exist, so a missing file raises
                // FileNotFoundException and goes to the first catch.
                using (FileStream stream = new FileStream(path, FileMode.Open))
                {
                    // The assignment happens only if Deserialize finishes. Malformed XML throws,
                    // usually as InvalidOperationException, so the previous instance stays in
                    // place and the general catch returns false.
                    instance = (VATSpyConfig) serializer.Deserialize(stream);
                    // The path is not part of the XML, so it is copied onto the new object here.
                    // Without this, Save on the loaded settings would fail with "Path is empty".
                    instance.mPath = path;
                }
            }
            catch (FileNotFoundException)
            {
                // The path goes on the current instance, not the object Load was called on. The
                // two are the same only until a load replaces the instance.
                instance.mPath = path;
                if (showDefaultsMsg)
                    MessageBox.Show("Configuration file not found. Using defaults.", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // A missing file counts as success so the application can start with defaults and
                // create the file on its first save.
                return true;
            }
            catch (Exception exc)
            {
                // The message goes on the object Load was called on, which may no longer be
                // Instance once the deserialized copy has replaced it. A missing folder raises
                // DirectoryNotFoundException, not FileNotFoundException, so it ends up here and
                // returns false.
                mError = exc.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serializes this object rather than Instance, so it should be called on Instance after a
        /// load. It returns false with the message in Error when no path is known or writing fails.
        /// </summary>
        public bool Save()
        {
            // Only Load sets mPath, so calling Save before any Load call ends here.
            if (String.IsNullOrEmpty(mPath))
            {
                mError = "Path is empty";
                return false;
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof (VATSpyConfig));
                // StreamWriter creates the file or overwrites an existing one, and the using block
                // closes it even if serialization throws.
                using (StreamWriter writer = new StreamWriter(mPath))
                    serializer.Serialize(writer, this);
            }
            catch (Exception exc)
            {
                // Exceptions from opening the file (a missing folder or denied access) and from
                // serialization all end here.
                mError = exc.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a new GLColor on each call, so callers can change the result without affecting
        /// other fields. Every shown value lies between 0 and 1.
        /// </summary>
        public static GLColor GetDefaultColor(AppColor color)
        {
            switch (color)
            {
                    // general painting
                case AppColor.Sea:
                    // Sea at 0.718 on all three components is a gray slightly darker than land at
                    // 0.819, with coastline darker still at 0.45.
                    return new GLColor(0.718f, 0.718f, 0.718f);
                case AppColor.Land:
                    return new GLColor(0.819f, 0.819f, 0.819f);
                case AppColor.Coastline:
                    return new GLColor(0.45f, 0.45f, 0.45f);
                case AppColor.UnstaffedFIR:
                    return new GLColor(0.628f, 0.628f, 0.722f);
                case AppColor.StaffedFIR:
                    // Staffed areas get the one fully saturated color among the map backgrounds,
                    // (0, 0, 1), against the gray-blue (0.628, 0.628, 0.722) of unstaffed ones.
                    return new GLColor(0f, 0f, 1f);
                case AppColor.UIR:
                    return new GLColor(0.5f, 0.5f, 0.75f);

                    // flight details
                case AppColor.FlightSymbol:
                    // Integer arguments such as 0 and 1 convert implicitly to the float
                    // components. Flight symbol and callsign share the same black.
                    return new GLColor(0, 0, 0);
                case AppColor.FlightCallsign:
                    return new GLColor(0, 0, 0);
                case AppColor.ApproachCircle:
                    return new GLColor(0, 0.5f, 0.5f);
                case AppColor.FlightHighlight:
                    // The highlight (1, 0.5, 0) is the only orange value here.
                    return new GLColor(1, 0.5f, 0);

                    // ATC details
                case AppColor.AirportLabel:
                    return new GLColor(0.5f, 0.5f, 0.5f);
                case AppColor.DepDestLines:
                    // Departure and destination lines use (1, 0, 0), the only pure red value.
                    return new GLColor(1, 0, 0);

                    // fall back to black
                default:
                    // Any AppColor value without its own case, including values added to the enum
                    // later, falls back to black rather than throwing.
                    return new GLColor(0, 0, 0);
            }
        }
        #endregion
    }
}
