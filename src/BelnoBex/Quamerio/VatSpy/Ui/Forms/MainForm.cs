/*
 * Hosts the main application window, which ties an OpenGL map, a set of data grids and a toolbar
 * to injected configuration, map, data and snapshot managers. Construction builds grid columns and
 * helper forms, then Load restores the saved state from the configuration, and Shown attaches
 * manager events and starts the first snapshot refresh. Mouse input on the map drives a small
 * state machine: a press only sets a pending flag, and the first drag turns it into a zoom box,
 * ruler or pan, which the release then ends. Snapshot events update the status strip, the
 * connection counts, every grid and the map, while window moves and resizes write position and
 * maximized state back to the configuration.
 */
namespace BelnoBex.Quamerio.VatSpy.Ui.Forms {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using BelnoBex.Quamerio.VatSpy.Config;
    using BelnoBex.Quamerio.VatSpy.Data;
    using BelnoBex.Quamerio.VatSpy.Snapshots;
    using BelnoBex.Quamerio.VatSpy.Ui.Map;
    using Tao.Platform.Windows;

    public partial class MainForm : Form {
        #region Constants
        private const double SHOW_FLIGHT_ON_MAP_ZOOM = 0.2;
        private const string MAIN_HELP_URL = "https://vatspy.example/index.php#docs";
        // A ping slot not answered yet; -1 is a failed ping.
        private const int PING_PENDING = -2;
        #endregion

        #region Non-public member variables
        /// <summary>
        /// The three pending flags mark a button pressed but not yet dragged, and the three active
        /// flags mark a drag in progress; MouseDown ignores presses while any of the six is set, so
        /// only one operation runs at a time.
        /// </summary>
        private bool mDrawingZoomBox;
        private bool mDrawingRuler;
        private bool mPanningMap;
        /// <summary>
        /// Set once a pan actually starts, so that releasing the right button after a pan does not
        /// also open the map context menu.
        /// </summary>
        private bool mCancelContextMenu;
        /// <summary>
        /// Last mouse position seen while panning; each move pans by the difference from it and
        /// then replaces it.
        /// </summary>
        private Point mPreviousMouseLocDuringPan;
        private bool mJustZoomed;
        private bool mZoomBoxPending;
        private bool mRulerPending;
        private bool mPanPending;
        private readonly AtcDetailsForm mAtcDetailsForm;
        private readonly FlightDetailsForm mFlightDetailsForm;
        private readonly MetarForm mMetarForm;
        /// <summary>
        /// Stays true until Load has applied the saved location and size, so the Move and Resize
        /// events raised by those assignments do not write the values straight back to the
        /// configuration.
        /// </summary>
        private bool mFormLoading = true;
        /// <summary>
        /// Last window state other than Minimized, used to record whether the window was maximized
        /// before it was minimized.
        /// </summary>
        private FormWindowState mPrevWindowState;
        private string mSelectedCountry = "USA";
        private string mSelectedFir = "KZBW";
        private string mSelectedAirport = "KBOS";
        /// <summary>
        /// Ping results per network server, kept as a list of slots that may hold PING_PENDING or
        /// -1 as well as a result.
        /// </summary>
        private readonly Dictionary<string, List<int>> mNetworkServerPingResults = new Dictionary<string, List<int>>();
        private readonly List<Favorite> mFavorites = new List<Favorite>();
        /// <summary>
        /// Restarted on every wheel step, so it ticks only once the wheel has been idle for its
        /// interval.
        /// </summary>
        private readonly Timer mFlightLabelRepositionTimer = new Timer();

        // Injected dependencies
        private readonly IVatSpyConfig mConfig;
        private readonly IFormFactory mFormFactory;
        private readonly IMapManager mMapManager;
        private readonly IDataManager mDataManager;
        private readonly ISnapshotManager mSnapshotManager;
        #endregion

        #region Controls
        private IContainer components;
        private StatusStrip StatMain;
        private ToolStripStatusLabel LblMouseCoords;
        private ToolStripStatusLabel LblStatus;
        private ToolStripStatusLabel LblConnections;
        private TabControl TabControlMain;
        private TabPage TabPageMap;
        public SimpleOpenGlControl TaoMain;
        private TabPage TabPageControllers;
        private TabPage TabPageFlights;
        private TabPage TabPageCountry;
        private TabPage TabPageFir;
        private TabPage TabPageAirport;
        private TabPage TabPageFiltered;
        private TabPage TabPageServers;
        private DataGridView GridNetworkServers;
        private ToolStrip ToolStripMain;
        private ToolStripButton BtnRefresh;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton BtnHelp;
        private ToolStripProgressBar ProgMain;
        private SplitContainer SplitControllers;
        private GroupBox GrpControllers;
        private DataGridView GridControllers;
        private GroupBox GrpObservers;
        private DataGridView GridObservers;
        private ToolStripButton BtnStop;
        private ToolStripButton BtnToggleAutoRefresh;
        private ToolStripComboBox CboFavorites;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripComboBox CboFilters;
        private ToolStripComboBox CboMapBookmarks;
        private ToolStripButton BtnSettings;
        private ToolStripButton BtnAddFavorite;
        private ToolStripButton BtnAddFilter;
        private ToolStripButton BtnAddMapBookmark;
        private ToolStripTextBox TxtJump;
        private ToolStripButton BtnGoJump;
        private ToolStripButton BtnClearMapMarkings;
        private ToolStripButton BtnHighlightFiltered;
        private ToolStripButton BtnShowFlights;
        private ToolStripButton BtnShowAtc;
        private ToolStripButton BtnShowFirs;
        private ToolStripButton BtnShowInactiveAirports;
        private SplitContainer SplitCountry;
        private GroupBox GrpCountryControllers;
        private DataGridView GridCountryControllers;
        private GroupBox GrpCountryFlights;
        private DataGridView GridCountryFlights;
        private SplitContainer SplitFir;
        private GroupBox GrpFirControllers;
        private DataGridView GridFirControllers;
        private GroupBox GrpFirFlights;
        private DataGridView GridFirFlights;
        private SplitContainer SplitAirport;
        private GroupBox GrpAirportControllers;
        private DataGridView GridAirportControllers;
        private SplitContainer SplitAirportFlights;
        private SplitContainer SplitFiltered;
        private GroupBox GrpFilteredControllers;
        private DataGridView GridFilteredControllers;
        private GroupBox GrpFilteredFlights;
        private DataGridView GridFilteredFlights;
        private ToolStripButton BtnShowFlightCallsigns;
        private GroupBox GrpFlights;
        private DataGridView GridFlights;
        private GroupBox GrpAirportDepartures;
        private DataGridView GridAirportDepartures;
        private GroupBox GrpAirportArrivals;
        private DataGridView GridAirportArrivals;
        private ToolStripButton BtnShowStaffedAirports;
        private ListBox LstJumpMatches;
        private ToolStripButton BtnPreviousView;
        private ToolStripButton BtnNextView;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton BtnShowUnstaffedAirports;
        private ToolStripButton BtnShowOpsCounts;
        private ToolStripButton BtnShowFirLabels;
        private ToolStripButton BtnMetarPanel;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton BtnWorldView;
        private ToolStripButton BtnShowFirSectors;
        #endregion

        #region Constructors
        public MainForm(IVatSpyConfig config, IFormFactory formFactory, IMapManager mapManager,
            IDataManager dataManager, ISnapshotManager snapshotManager) {
            // Copy injected dependencies to local member variables
            mConfig = config;
            mFormFactory = formFactory;
            mMapManager = mapManager;
            mDataManager = dataManager;
            mSnapshotManager = snapshotManager;

            // Must run before the column builders and the control tweaks below, because it creates
            // every control they touch.
            InitializeComponent();

            // Build column definitions for each of the data grids
            BuildControllersGridColumns();
            BuildObserversGridColumns();
            BuildFlightsGridColumns();
            BuildCountryControllersGridColumns();
            BuildCountryFlightsGridColumns();
            BuildFIRControllersGridColumns();
            BuildFIRFlightsGridColumns();
            BuildAirportControllersGridColumns();
            BuildAirportDeparturesGridColumns();
            BuildAirportArrivalsGridColumns();
            BuildFilteredControllersGridColumns();
            BuildFilteredFlightsGridColumns();
            BuildNetworkServerGridColumns();

            // Create instances of other forms
            mAtcDetailsForm = mFormFactory.CreateAtcDetailsForm();
            mFlightDetailsForm = mFormFactory.CreateFlightDetailsForm();
            mMetarForm = mFormFactory.CreateMetarForm();

            // Set up a timer for repositioning flight labels while zooming
            mFlightLabelRepositionTimer.Interval = 300;
            mFlightLabelRepositionTimer.Tick += FlightLabelRepositionTimer_Tick;

            // Dirty workaround because Tao's InitializeContexts method doesn't get called automatically
            TaoMain.InitializeContexts();

            // Set an owner-draw event handler on the favorites combobox to give some items a highlight
            CboFavorites.ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            // Owner drawing is needed so that header entries in the favorites list can be drawn
            // differently from real favorites.
            CboFavorites.ComboBox.DrawItem += CboFavorites_DrawItem;

            // Mono sizes a ToolStripTextBox by its text box's preferred width, which is 0 there, so
            // the designer's 45 pixels are kept as the least width.
            this.TxtJump.Control.MinimumSize = new Size(45, 0);

            // Position the textbox jump match listbox under the textbox but keep it hidden
            this.LstJumpMatches.Left = this.TxtJump.Control.Left;
            // The list box sits one pixel up so its top edge overlaps the bottom border of the
            // jump text box.
            this.LstJumpMatches.Top = this.TxtJump.Control.Bottom - 1;
            this.LstJumpMatches.Hide();
        }
        #endregion

        #region Event handlers
        private void MainForm_Load(object sender, EventArgs e) {
            this.Text = Application.ProductName;

            // Bind data to the comboboxes on the toolbar
            var favoritesBindingSource = new BindingSource {DataSource = this.mFavorites};
            this.CboFavorites.ComboBox.DataSource = favoritesBindingSource;
            this.PopulateFavoritesList();

            var filtersBindingSource = new BindingSource {DataSource = this.mConfig.Filters};
            this.CboFilters.ComboBox.DataSource = filtersBindingSource;
            filtersBindingSource.ResetBindings(false);
            // Clearing the selection after binding leaves the combobox empty instead of showing
            // the first filter.
            this.CboFilters.SelectedIndex = -1;

            var mapBookmarksBindingSource = new BindingSource {DataSource = this.mConfig.MapBookmarks};
            this.CboMapBookmarks.ComboBox.DataSource = mapBookmarksBindingSource;
            mapBookmarksBindingSource.ResetBindings(false);
            this.CboMapBookmarks.SelectedIndex = -1;

            // Load last viewed window location and saved data
            this.Location = this.mConfig.LastWindowLocation;
            this.Size = this.mConfig.LastWindowSize;

            // Each saved country, FIR or airport is reopened only if the current data still
            // contains its key, so a stale code in the configuration is skipped instead of
            // failing.
            if (this.mDataManager.Countries.ContainsKey(this.mConfig.LastViewedCountry)) {
                this.ShowCountry(this.mConfig.LastViewedCountry, false);
            }

            if (this.mDataManager.Firs.ContainsKey(this.mConfig.LastViewedFir)) {
                this.ShowFIR(this.mConfig.LastViewedFir, false);
            }

            if (this.mDataManager.Airports.ContainsKey(this.mConfig.LastViewedAirport)) {
                this.ShowAirport(this.mConfig.LastViewedAirport, false);
            }

            if (this.mConfig.LastSelectedFilter != "") {
                // The whole list is scanned without stopping, so if two filters share the saved
                // name, the later one ends up selected.
                foreach (var filter in this.mConfig.Filters) {
                    if (filter.Name == this.mConfig.LastSelectedFilter) {
                        this.CboFilters.SelectedItem = filter;
                    }
                }
            }

            this.TabControlMain.SelectTab(this.mConfig.LastVisibleTab);
            this.TxtJump.Text = this.mConfig.LastSelectedJumpCode;

            // Restore the toggle button states
            this.BtnToggleAutoRefresh.Checked = this.mConfig.AutoRefresh;
            this.BtnShowFlights.Checked = this.mConfig.MapShowFlights;
            this.BtnShowFlightCallsigns.Checked = this.mConfig.MapShowFlightCallsigns;
            this.BtnHighlightFiltered.Checked = this.mConfig.MapHighlightFiltered;
            this.BtnShowAtc.Checked = this.mConfig.MapShowAtc;
            this.BtnShowFirs.Checked = this.mConfig.MapShowFirs;
            this.BtnShowFirSectors.Checked = this.mConfig.MapShowFirSectors;
            this.BtnShowFirLabels.Checked = this.mConfig.MapShowFirLabels;
            this.BtnShowStaffedAirports.Checked = this.mConfig.MapShowStaffedAirports;
            this.BtnShowUnstaffedAirports.Checked = this.mConfig.MapShowUnstaffedAirports;
            this.BtnShowInactiveAirports.Checked = this.mConfig.MapShowInactiveAirports;
            this.BtnShowOpsCounts.Checked = this.mConfig.MapShowOpsCounts;

            // Cleared only after every saved value has been applied; from here on, window moves
            // and resizes are written to the configuration.
            this.mFormLoading = false;

            // Tell the map manager class to initialize the drawing environment and trigger an initial map drawing
            this.mMapManager.InitOpenGl();
        }

        /// <summary>
        /// Reloads the favorites combobox with fresh data from the configuration class.
        /// </summary>
        private void PopulateFavoritesList() {
            // The bound list is rebuilt in place rather than replaced, because the BindingSource
            // set in Load holds this same list instance.
            this.mFavorites.Clear();

            var addedAirportsHeader = false;
            var addedFirsHeader = false;
            var addedCountriesHeader = false;

            // Add the favorites to the list, along with the appropriate headers
            foreach (var favorite in this.mConfig.Favorites) {
                // Adds a header entry, flagged by its last constructor argument, before the first
                // favorite of each type; the else-if chain is safe because a single favorite has
                // only one type.
                if (favorite.Type == FavoriteType.Airport && !addedAirportsHeader) {
                    this.mFavorites.Add(new Favorite(FavoriteType.Airport, "Airports:", "", true));
                    addedAirportsHeader = true;
                } else if (favorite.Type == FavoriteType.FIR && !addedFirsHeader) {
                    this.mFavorites.Add(new Favorite(FavoriteType.FIR, "FIRs/ARTCCs:", "", true));
                    addedFirsHeader = true;
                } else if (favorite.Type == FavoriteType.Country && !addedCountriesHeader) {
                    this.mFavorites.Add(new Favorite(FavoriteType.Country, "Countries:", "", true));
                    addedCountriesHeader = true;
                }

                this.mFavorites.Add(favorite);
            }

            // The combined list is ordered by Favorite's own comparison, so the final order of
            // headers and entries comes from that comparison and not from the configuration's
            // order.
            this.mFavorites.Sort();
            (this.CboFavorites.ComboBox.DataSource as BindingSource).ResetBindings(false);
        }

        /// <summary>
        /// Disables buttons/menu items that don't apply to the currently active tab.
        /// </summary>
        public void SetToolbarEnabledStates() {
            // Matches on the designer names of the tabs; a tab whose name is not listed leaves
            // every button as it was.
            switch (this.TabControlMain.SelectedTab.Name) {
                case "TabPageMap":
                    this.BtnAddFavorite.Enabled = false;
                    this.BtnAddMapBookmark.Enabled = true;

                    this.BtnShowFlights.Enabled = true;
                    // Dependent toggles follow their parent setting. Callsigns and filtered
                    // highlighting require flights to be shown, and FIR labels require FIRs.
                    this.BtnShowFlightCallsigns.Enabled = this.mConfig.MapShowFlights;
                    this.BtnShowAtc.Enabled = true;
                    this.BtnShowFirs.Enabled = true;
                    this.BtnShowFirSectors.Enabled = true;
                    this.BtnShowFirLabels.Enabled = this.mConfig.MapShowFirs;
                    this.BtnShowStaffedAirports.Enabled = true;
                    this.BtnShowUnstaffedAirports.Enabled = true;
                    this.BtnShowInactiveAirports.Enabled = true;
                    this.BtnShowOpsCounts.Enabled = true;
                    this.BtnHighlightFiltered.Enabled = this.mConfig.MapShowFlights;

                    this.BtnClearMapMarkings.Enabled = true;
                    break;
                case "TabPageControllers":
                case "TabPageFlights":
                case "TabPageServers":
                case "TabPageFiltered":
                    this.BtnAddFavorite.Enabled = false;
                    this.BtnAddMapBookmark.Enabled = false;

                    this.BtnShowFlights.Enabled = false;
                    this.BtnShowFlightCallsigns.Enabled = false;
                    this.BtnShowAtc.Enabled = false;
                    this.BtnShowFirs.Enabled = false;
                    this.BtnShowFirSectors.Enabled = false;
                    this.BtnShowFirLabels.Enabled = false;
                    this.BtnShowStaffedAirports.Enabled = false;
                    this.BtnShowUnstaffedAirports.Enabled = false;
                    this.BtnShowInactiveAirports.Enabled = false;
                    this.BtnShowOpsCounts.Enabled = false;
                    this.BtnHighlightFiltered.Enabled = false;

                    this.BtnClearMapMarkings.Enabled = false;
                    break;
                case "TabPageCountry":
                case "TabPageFir":
                case "TabPageAirport":
                    this.BtnAddFavorite.Enabled = true;
                    this.BtnAddMapBookmark.Enabled = false;

                    this.BtnShowFlights.Enabled = false;
                    this.BtnShowFlightCallsigns.Enabled = false;
                    this.BtnShowAtc.Enabled = false;
                    this.BtnShowFirs.Enabled = false;
                    this.BtnShowFirSectors.Enabled = false;
                    this.BtnShowFirLabels.Enabled = false;
                    this.BtnShowStaffedAirports.Enabled = false;
                    this.BtnShowUnstaffedAirports.Enabled = false;
                    this.BtnShowInactiveAirports.Enabled = false;
                    this.BtnShowOpsCounts.Enabled = false;
                    this.BtnHighlightFiltered.Enabled = false;

                    this.BtnClearMapMarkings.Enabled = false;
                    break;
            }

            // The previous and next buttons depend on the tab as well as on the view history, so
            // they are refreshed on every tab change.
            this.SetPrevNextViewButtonStates();
        }

        public void SetPrevNextViewButtonStates() {
            // Both start disabled, so any tab other than the map, or any queue position not tested
            // below, leaves them off.
            this.BtnPreviousView.Enabled = false;
            this.BtnNextView.Enabled = false;

            if (this.TabControlMain.SelectedTab == this.TabPageMap) {
                // Middle enables both buttons, End enables only Previous and Start enables only
                // Next.
                if (this.mMapManager.CurrentViewQueuePosition == ViewQueuePosition.Middle ||
                    this.mMapManager.CurrentViewQueuePosition == ViewQueuePosition.End) {
                    this.BtnPreviousView.Enabled = true;
                }

                if (this.mMapManager.CurrentViewQueuePosition == ViewQueuePosition.Middle ||
                    this.mMapManager.CurrentViewQueuePosition == ViewQueuePosition.Start) {
                    this.BtnNextView.Enabled = true;
                }
            }
        }

        private void MainForm_Resize(object sender, EventArgs e) {
            // Saving runs before mPrevWindowState is updated, so a Minimized state still sees the
            // state the window had before it was minimized.
            this.SaveWindowState();

            if (this.WindowState != FormWindowState.Minimized) {
                // Minimized is never stored here, which keeps the pre-minimize state available to
                // SaveWindowState.
                this.mPrevWindowState = this.WindowState;
            }
        }

        /// <summary>
        /// Win32 values for the system-command message and its minimize and restore commands.
        /// </summary>
        const int WM_SYSCOMMAND = 0x112;
        const int SC_MINIMIZE = 0xF020;
        const int SC_RESTORE = 0xF120;

        protected override void WndProc(ref Message m) {
            if (m.Msg == WM_SYSCOMMAND) {
                // The low four bits of the command word are masked off, as WM_SYSCOMMAND requires,
                // before it is compared with the SC_ values.
                switch (m.WParam.ToInt32() & 0xFFF0) {
                    case SC_MINIMIZE:
                        // Snapshot updates are suspended while the window is minimized.
                        this.mSnapshotManager.Suspended = true;
                        break;
                    case SC_RESTORE:
                        // Restore also arrives from the maximized state; only a restore out of
                        // Minimized resumes snapshots, and it starts an immediate refresh whose
                        // task is not awaited.
                        if (this.WindowState == FormWindowState.Minimized) {
                            this.mSnapshotManager.Suspended = false;
                            _ = this.mSnapshotManager.RefreshData();
                        }
                        break;
                }
            }

            // The message is always passed on, so the minimize or restore itself still happens.
            base.WndProc(ref m);
        }

        private void MainForm_Move(object sender, EventArgs e) => this.SaveWindowState();

        private void SaveWindowState() {
            if (this.mFormLoading) {
                return;
            }

            // Only the Normal state records bounds, so a maximized or minimized window does not
            // overwrite the last normal location and size. For example, Normal, then Maximized,
            // then Minimized stores WindowMaximized as true twice, and the saved bounds remain
            // those of the normal window.
            switch (this.WindowState) {
                case FormWindowState.Normal:
                    this.mConfig.LastWindowLocation = this.Location;
                    this.mConfig.LastWindowSize = this.Size;
                    this.mConfig.WindowMaximized = false;
                    break;
                case FormWindowState.Maximized:
                    this.mConfig.WindowMaximized = true;
                    break;
                case FormWindowState.Minimized:
                    this.mConfig.WindowMaximized = this.mPrevWindowState == FormWindowState.Maximized;
                    break;
            }
        }

        private void TaoMain_Paint(object sender, PaintEventArgs e) =>
            // Let the map manager class do the heavy lifting
            this.mMapManager.DrawScene();

        /// <summary>
        /// The ruler uses the left button whatever SwapMouseButtons says, while the zoom box and
        /// pan buttons trade places when it is set.
        /// </summary>
        private bool IsRulerButton(MouseButtons button) => button == MouseButtons.Left;
        private bool IsZoomBoxButton(MouseButtons button) => this.mConfig.SwapMouseButtons ? (button == MouseButtons.Right) : (button == MouseButtons.Left);
        private bool IsPanButton(MouseButtons button) => this.mConfig.SwapMouseButtons ? (button == MouseButtons.Left) : (button == MouseButtons.Right);

        private void TaoMain_MouseDown(object sender, MouseEventArgs e) {
            // A second press during a pending or active operation is ignored, so an operation can
            // only be ended by its own button's release.
            if (this.mZoomBoxPending || this.mRulerPending || this.mPanPending
            || this.mDrawingZoomBox || this.mDrawingRuler || this.mPanningMap) {
                return;
            }

            switch (e.Button) {
                case MouseButtons.Left:
                case MouseButtons.Right:
                    this.mCancelContextMenu = false;
                    this.mZoomBoxPending = false;
                    this.mRulerPending = false;
                    this.mPanPending = false;

                    // The ruler test comes first, so a left double-click starts a ruler even when
                    // the left button is also the zoom box button; a single left click falls
                    // through to zoom box or pan.
                    if (this.IsRulerButton(e.Button) && e.Clicks >= 2) {
                        this.mRulerPending = true;
                    } else if (this.IsZoomBoxButton(e.Button)) {
                        this.mZoomBoxPending = true;
                    } else if (this.IsPanButton(e.Button)) {
                        this.mPanPending = true;
                    }
                    break;
                case MouseButtons.Middle:
                    // Middle click recenters on the cursor and stores the result as a new view in
                    // the history.
                    this.mMapManager.Recenter(e.Location);
                    this.mMapManager.SaveView();
                    break;
                case MouseButtons.XButton1:
                    this.mMapManager.ShowPreviousView();
                    // The history buttons are refreshed directly after moving through the history.
                    this.SetPrevNextViewButtonStates();
                    break;
                case MouseButtons.XButton2:
                    this.mMapManager.ShowNextView();
                    this.SetPrevNextViewButtonStates();
                    break;
            }
        }

        private void TaoMain_MouseMove(object sender, MouseEventArgs e) {
            this.UpdateMouseCoordinatesLabel(e.Location);

            // MapManager's HandleMouseMove() method returns true if the coordinates are over a flight or ATC
            var overData = this.mMapManager.HandleMouseMove(e.Location);

            // If the user is panning, the background moves along with the movement of the mouse
            if (this.mPanningMap) {
                // For example, a previous position of (100, 50) and a current one of (110, 45) pan
                // by (10, -5).
                var xDelta = e.X - this.mPreviousMouseLocDuringPan.X;
                var yDelta = e.Y - this.mPreviousMouseLocDuringPan.Y;

                this.mMapManager.Pan(xDelta, yDelta);
                this.mPreviousMouseLocDuringPan = e.Location;
            } else if (!this.mDrawingZoomBox && !this.mDrawingRuler) {
                if (this.mZoomBoxPending) {
                    // Mouse down has happened but user has not yet dragged the mouse, and it's time to start drawing a zoom-box
                    this.mZoomBoxPending = false;
                    this.mDrawingZoomBox = true;
                    // The Ctrl key is read when the drag begins, not at mouse down, and pressing
                    // it makes the box zoom out.
                    this.mMapManager.StartZoomBox(e.Location, (Control.ModifierKeys & Keys.Control) != 0 ? ZoomDirection.Out : ZoomDirection.In);
                } else if (this.mRulerPending) {
                    this.mRulerPending = false;
                    this.mDrawingRuler = true;
                    this.mMapManager.StartRuler(e.Location);
                } else if (this.mPanPending) {
                    // User has started dragging the mouse with the pan button down and it's time to start panning the map
                    this.mCancelContextMenu = true; // Prevent context menu from appearing when the button is released
                    this.mPanPending = false;
                    this.mPanningMap = true;
                    // Cursor.Current changes the cursor only until the next update of the cursor,
                    // and it is reset to Default when the pan ends.
                    System.Windows.Forms.Cursor.Current = Cursors.SizeAll;
                    this.mPreviousMouseLocDuringPan = e.Location;
                } else if (overData && !this.mDrawingZoomBox && !this.mDrawingRuler) {
                    // The cursor is over a flight or ATC station
                    System.Windows.Forms.Cursor.Current = Cursors.Hand;
                }
            }
        }

        private void TaoMain_MouseUp(object sender, MouseEventArgs e) {
            // A press with no drag never left the pending state, so the release only clears it and
            // starts nothing.
            if (this.mZoomBoxPending || this.mRulerPending || this.mPanPending) {
                // No zoom-in or pan to execute since the user never dragged the mouse after mouse down
                this.mZoomBoxPending = false;
                this.mRulerPending = false;
                this.mPanPending = false;
            }

            // An operation ends only when the released button is the one that drives it; zoom
            // boxes and pans are saved to the view history, rulers are not.
            if (this.IsZoomBoxButton(e.Button) && this.mDrawingZoomBox) {
                this.mDrawingZoomBox = false;
                this.mMapManager.EndZoomBox();
                this.mMapManager.SaveView();
            } else if (this.IsRulerButton(e.Button) && this.mDrawingRuler) {
                this.mDrawingRuler = false;
                this.mMapManager.EndRuler();
            } else if (this.IsPanButton(e.Button) && this.mPanningMap) {
                this.mPanningMap = false;
                this.mMapManager.SaveView();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            } else if (e.Button == MouseButtons.Right && !this.mCancelContextMenu && this.mMapManager.CurrentMapPopupInfo != null) {
                this.ShowMapContextMenu(e.Location);
            }
        }

        private void TaoMain_MouseWheel(object sender, MouseEventArgs e) {
            // Wheel zooming is ignored during any pending or active drag, the same guard MouseDown
            // uses.
            if (this.mZoomBoxPending || this.mRulerPending || this.mPanPending
            || this.mDrawingZoomBox || this.mDrawingRuler || this.mPanningMap) {
                return;
            }

            this.mJustZoomed = true;

            // Set a timer to redraw all flight labels once zooming has stopped for a bit
            this.mFlightLabelRepositionTimer.Stop();
            this.mFlightLabelRepositionTimer.Start();

            // A positive delta zooms in. The second argument is true only when Ctrl is the sole
            // modifier held, so Ctrl+Shift counts as false.
            this.mMapManager.Zoom(e.Delta > 0 ? ZoomDirection.In : ZoomDirection.Out,
                Control.ModifierKeys == Keys.Control, e.Location);
        }

        private void TaoMain_MouseLeave(object sender, EventArgs e) => this.mMapManager.HandleMouseLeave();

        /// <summary>
        /// Updates the bottom-left corner of the app with the lat/lon coordinates of the mouse cursor.
        /// </summary>
        /// <param name="loc">The mouse cursor location on the map.</param>
        private void UpdateMouseCoordinatesLabel(Point loc) {
            // The map coordinates may fall outside the globe's range, so longitude is wrapped by a
            // single 360-degree shift and latitude is clamped.
            var coords = this.mMapManager.GetCoordinatesForPoint(loc);

            // For example, a longitude of 190 becomes -170 and a latitude of 95 becomes 90.
            if (coords.Lon > 180) {
                coords.Lon -= 360;
            } else if (coords.Lon < -180) {
                coords.Lon += 360;
            }

            if (coords.Lat > 90) {
                coords.Lat = 90;
            } else if (coords.Lat < -90) {
                coords.Lat = -90;
            }

            // Hemisphere letters replace the sign. For example, a latitude of -33.5 and a
            // longitude of 151.2 display as S33.50000  E151.20000, with the longitude padded to
            // three integer digits.
            this.LblMouseCoords.Text = string.Format("{0}{1:00.00000}  {2}{3:000.00000}",
                coords.Lat < 0 ? "S" : "N", Math.Abs(coords.Lat),
                coords.Lon < 0 ? "W" : "E", Math.Abs(coords.Lon)
            );
        }

        /// <summary>
        /// Event handlers are attached only here, after Load, so no map or snapshot event reaches
        /// the form before its controls and saved state are ready.
        /// </summary>
        private async void MainForm_Shown(object sender, EventArgs e) {
            // Attach to events
            this.mMapManager.MapPanned += MapManager_MapPanned;
            this.mMapManager.ViewQueueChanged += MapManager_ViewQueueChanged;

            // Attach to snapshot manager events
            this.mSnapshotManager.DataRefreshInitiated += SnapshotManager_DataRefreshInitiated;
            this.mSnapshotManager.DataRefreshProgress += SnapshotManager_DataRefreshProgress;
            this.mSnapshotManager.DataRefreshCompleted += SnapshotManager_DataRefreshCompleted;
            this.mSnapshotManager.DataRefreshError += SnapshotManager_DataRefreshError;

            // Restore window state
            if (this.mConfig.WindowMaximized) {
                // Maximizing is applied here, after Load has set the normal bounds, so those
                // bounds stay correct for a later restore.
                this.WindowState = FormWindowState.Maximized;
            }

            // Draw the map one time before the snapshot manager triggers a refresh
            this.mMapManager.SaveView();

            // Because this is an async void handler, any exception thrown by the refresh surfaces
            // on the UI thread instead of in a caller.
            await this.mSnapshotManager.RefreshData();
        }

        private void MapManager_MapPanned(object sender, EventArgs e) {
            // The handler is detached while the selection is cleared, so clearing it does not
            // count as choosing a bookmark; it is attached again afterwards.
            this.CboMapBookmarks.SelectedIndexChanged -= CboMapBookmarks_SelectedIndexChanged;
            this.CboMapBookmarks.ComboBox.SelectedIndex = -1;
            this.CboMapBookmarks.ComboBox.SelectedIndex = -1;
            this.CboMapBookmarks.SelectedIndexChanged += CboMapBookmarks_SelectedIndexChanged;
        }

        private void MapManager_ViewQueueChanged(object sender, EventArgs e) {
            // The view-history event may be raised off the UI thread, so the update is marshalled
            // back before any button is touched.
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(() => this.SetPrevNextViewButtonStates()));
                return;
            }

            this.SetPrevNextViewButtonStates();
        }

        /// <summary>
        /// Updates the status bar to an in-download message when a snapshot refresh has been initiated.
        /// </summary>
        private void SnapshotManager_DataRefreshInitiated(object sender, string server) {
            // The refresh button stays disabled until either the Completed or the Error handler
            // enables it again.
            this.BtnRefresh.Enabled = false;
            this.UpdateStatusLabel("Downloading data from " + server, false);
            this.UpdateDownloadProgressBar(0, true);
        }

        /// <summary>
        /// Updates the progress bar in the status strip when a snapshot refresh is in progress.
        /// </summary>
        /// <param name="percent">A completion percentage (0 - 100).</param>
        private void SnapshotManager_DataRefreshProgress(object sender, int percent) => this.UpdateDownloadProgressBar(percent, true);

        /// <summary>
        /// Updates the status bar with the date and time of a successful data refresh and redraws the map.
        /// </summary>
        private void SnapshotManager_DataRefreshCompleted(object sender, bool cancelled) {
            // The progress bar is hidden whether or not the refresh was cancelled.
            this.UpdateDownloadProgressBar(0, false);

            if (cancelled) {
                this.UpdateStatusLabel("Download cancelled", true);
            } else {
                this.UpdateStatusLabel($"Data last updated {this.mSnapshotManager.CurrentSnapshot.LastUpdated.ToShortDateString()} {this.mSnapshotManager.CurrentSnapshot.LastUpdated.ToString("HH:mm")} GMT",
                    false
               );

                // Update the connection counts
                var pilotCount = this.mSnapshotManager.CurrentSnapshot.Flights.Values.Count(x => !x.Prefile);
                // Controllers exclude NONE, ATIS and OBS, so observers are counted only in observerCount.
                var controllerCount = this.mSnapshotManager.CurrentSnapshot.Atc.Values.Count(x => x.Facility != Facility.NONE && x.Facility != Facility.ATIS && x.Facility != Facility.OBS);
                var atisCount = this.mSnapshotManager.CurrentSnapshot.Atc.Values.Count(x => x.Facility == Facility.ATIS);
                var observerCount = this.mSnapshotManager.CurrentSnapshot.Atc.Values.Count(x => x.Facility == Facility.OBS);
                // ATC entries with facility NONE fall in none of the four counts, so the total can
                // be smaller than the number of ATC entries. For example, 1 pilot and 2
                // controllers show as 3 total connections (1 pilot, 2 controllers, 0 ATISes, 0
                // observers).
                var connectionCount = pilotCount + controllerCount + atisCount + observerCount;

                this.UpdateConnectionsLabel($"{connectionCount} total connection{(connectionCount == 1 ? "" : "s")} ({pilotCount} pilot{(pilotCount == 1 ? "" : "s")}, {controllerCount} controller{(controllerCount == 1 ? "" : "s")}, {atisCount} ATIS{(atisCount == 1 ? "" : "es")}, {observerCount} observer{(observerCount == 1 ? "" : "s")})");
            }

            // Update the flights grids and redraw the map
            this.RepopulateAllGrids();

            this.mMapManager.UpdateDisplay(false, true);

            this.BtnRefresh.Enabled = true;
        }

        /// <summary>
        /// Updates the status bar to an error message if a snapshot refresh fails for some reason.
        /// </summary>
        /// <param name="args">Error arguments.</param>
        private void SnapshotManager_DataRefreshError(object sender, SnapshotRefreshErrorArgs args) {
            // Mirrors the cleanup done in the Completed handler, but neither the grids nor the map
            // are rebuilt.
            this.BtnRefresh.Enabled = true;
            this.UpdateDownloadProgressBar(0, false);
            this.ShowRefreshError(args);
        }
        #endregion
    }
}
