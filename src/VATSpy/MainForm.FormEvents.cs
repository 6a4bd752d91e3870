/*
 * Runs the main window's life cycle and input. The constructor sets up the grid columns, the
 * OpenGL map context and the jump list. MainForm_Load then restores saved settings from
 * VATSpyConfig while mFormLoading stops the resulting moves, resizes and tab changes from being
 * saved back. MainForm_Shown subscribes to MapManager and SnapshotManager events and starts the
 * first download. Mouse events on the map become pan, zoom-box, recenter and view-history calls on
 * MapManager. Refresh events update the status bar, grids and map, and helpers called from other
 * threads re-enter themselves on the UI thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tao.Platform.Windows;

namespace VATSpy
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Stays true until MainForm_Load has finished restoring; SaveWindowState and
        /// tabControlMain_SelectedIndexChanged check it so that setting Location, Size and the
        /// selected tab during the restore does not write those values straight back into the
        /// config.
        /// </summary>
        private bool mFormLoading           = true;

        private string mSelectedCountry     = "USA";
        private string mSelectedFIR         = "KZBW";
        private string mSelectedAirport     = "KBOS";

        private Dictionary<string, List<int>> mNetworkServerPingResults = new Dictionary<string, List<int>>();
        // A ping slot not answered yet; -1 is a failed attempt.
        private const int PING_PENDING = -2;

        /// <summary>
        /// Display list for the favorites dropdown: the configured favorites plus header entries
        /// added by PopulateFavoritesList. The dropdown is bound to this exact instance through a
        /// BindingSource, so it is refilled in place and never replaced.
        /// </summary>
        private List<Favorite> mFavorites = new List<Favorite>();

        /// <summary>
        /// Debounce timer for label placement after wheel zooms: every wheel event stops and
        /// restarts it, so its Tick fires only once the wheel has been idle for the full interval.
        /// </summary>
        private Timer mFlightLabelRepositionTimer = new Timer();

        /// <summary>
        /// The detail and weather windows are created once, together with the main form, rather
        /// than each time they are needed.
        /// </summary>
        private ATCDetailsForm mATCDetailsForm = new ATCDetailsForm();
        private FlightDetailsForm mFlightDetailsForm = new FlightDetailsForm();
        private METARForm mMETARForm = new METARForm();

   
        /// <summary>
        /// Sets up everything that does not depend on saved settings: the label timer, the OpenGL
        /// contexts, the grid column layouts, owner drawing for favorites and the jump match list.
        /// Saved state is applied later, in MainForm_Load.
        /// </summary>
        public MainForm() {
            InitializeComponent();

            // Worked example: three wheel notches 100 ms apart restart the timer each time, so
            // labels move once, 300 ms after the last notch, instead of three times.
            mFlightLabelRepositionTimer.Interval = 300; // This much time must elapse after zoom before labels are repositioned
            mFlightLabelRepositionTimer.Tick += new EventHandler(FlightLabelRepositionTimer_Tick);

            // Initialize the OpenGL control contexts
            taoMain.InitializeContexts();

            // Build the wanted grid columns
            // ----------------------------------------------------------------------------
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

            // Set the favorites dropdown to owner draw
            (cboFavorites.Control as ComboBox).DrawMode = DrawMode.OwnerDrawFixed;
            (cboFavorites.Control as ComboBox).DrawItem += new DrawItemEventHandler(cboFavorites_DrawItem);

            // Position the jump-man results box
            lstJumpMatches.Left = txtJump.Control.Left;
            // Placing the list one pixel above the text box's bottom edge makes it overlap the
            // border so it looks attached; it starts hidden.
            lstJumpMatches.Top = txtJump.Control.Bottom - 1;
            lstJumpMatches.Hide();
        }

        /// <summary>
        /// Runs after the constructor and before Shown. It binds the dropdowns to config-backed
        /// lists, then restores window bounds, the last views, filter, tab, jump text and toolbar
        /// toggles. Only after that is mFormLoading cleared, so the restore is not saved back;
        /// OpenGL map setup comes last.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e) {
            // Title
            this.Text = Application.ProductName;

            // Load tray menu items
            trayIcon.Text = Application.ProductName;
            mnuRestore.Text = "Restore " + Application.ProductName;
            mnuExit.Text = "Exit " + Application.ProductName;

            #region Restore user's UI settings            
            // Populate and bind favorites dropdown
            // ----------------------------------------------------------------------------
            BindingSource favoritesSource = new BindingSource();
            // The BindingSource wraps the same list object that PopulateFavoritesList clears and
            // refills, and its ResetBindings call refreshes the dropdown.
            favoritesSource.DataSource = mFavorites;
            cboFavorites.ComboBox.DataSource = favoritesSource;
            PopulateFavoritesList();

            // Bind the filters dropdown
            // ----------------------------------------------------------------------------
            BindingSource filtersSource = new BindingSource();
            filtersSource.DataSource = VATSpyConfig.Instance.Filters;
            cboFilters.ComboBox.DataSource = filtersSource;
            // ResetBindings makes the combo pick up the current filter list, and SelectedIndex -1
            // clears the automatic selection of the first item, so no filter is selected unless
            // the saved one is found below.
            filtersSource.ResetBindings(false);
            cboFilters.SelectedIndex = -1;

            // Bind the map bookmarks dropdown
            BindingSource mapBookmarksSource = new BindingSource();
            mapBookmarksSource.DataSource = VATSpyConfig.Instance.MapBookmarks;
            cboMapBookmarks.ComboBox.DataSource = mapBookmarksSource;
            mapBookmarksSource.ResetBindings(false);
            // No bookmark starts selected; MapManager_MapPanned also clears this selection
            // whenever the map is panned.
            cboMapBookmarks.SelectedIndex = -1;

            // Restore location and size
            Location = VATSpyConfig.Instance.LastWindowLocation;
            // These are the last Normal-state bounds; maximizing happens later in MainForm_Shown,
            // so these bounds remain for when the user un-maximizes.
            this.Size = VATSpyConfig.Instance.LastWindowSize;

            // Restore last viewed locations
            ShowCountry(VATSpyConfig.Instance.LastViewedCountry, false);
            ShowFIR(VATSpyConfig.Instance.LastViewedFIR, false);
            ShowAirport(VATSpyConfig.Instance.LastViewedAirport, false);
            // An empty saved name leaves the filter dropdown unselected. Otherwise each filter is
            // compared by name and a match becomes the selected item; the loop does not stop
            // early, so with repeated names the last match wins, and with no match nothing is
            // selected.
            if (VATSpyConfig.Instance.LastSelectedFilter != "") {
                foreach (Filter f in VATSpyConfig.Instance.Filters) {
                    if (f.Name == VATSpyConfig.Instance.LastSelectedFilter) {
                        cboFilters.SelectedItem = f;
                    }
                }
            }

            // Restore last viewed tab
            tabControlMain.SelectTab(VATSpyConfig.Instance.LastVisibleTab);

            // Restore jump text
            txtJump.Text = VATSpyConfig.Instance.LastSelectedJumpCode;

            // Make toolbar match app state
            btnToggleAutoRefresh.Checked = VATSpyConfig.Instance.AutoRefresh;
            btnShowFlights.Checked = VATSpyConfig.Instance.MapShowFlights;
            btnShowFlightCallsigns.Checked = VATSpyConfig.Instance.MapShowFlightCallsigns;
            btnHighlightFiltered.Checked = VATSpyConfig.Instance.MapHighlightFiltered;
            btnShowATC.Checked = VATSpyConfig.Instance.MapShowATC;
            btnShowFIRs.Checked = VATSpyConfig.Instance.MapShowFIRs;
            btnShowFIRLabels.Checked = VATSpyConfig.Instance.MapShowFIRLabels;
            btnShowStaffedAirports.Checked = VATSpyConfig.Instance.MapShowStaffedAirports;
            btnShowUnstaffedAirports.Checked = VATSpyConfig.Instance.MapShowUnstaffedAirports;
            btnShowInactiveAirports.Checked = VATSpyConfig.Instance.MapShowInactiveAirports;
            btnShowOpsCounts.Checked = VATSpyConfig.Instance.MapShowOpsCounts;

            // Loading done
            mFormLoading = false;

            #endregion

            // Everything should be ready
            MapManager.Instance.InitOpenGL();
        }

        /// <summary>
        /// Rebuilds the dropdown list from the configured favorites, adding one header entry (built
        /// with an empty second value and true) for each favorite type present. For example, one
        /// airport and one FIR favorite give four entries: two headers and two items. The final
        /// order comes from Favorite's own comparison in Sort, not from insertion order.
        /// </summary>
        private void PopulateFavoritesList() {
            // Clearing in place keeps the BindingSource attached to this list.
            mFavorites.Clear();

            bool aptHeaderAdded = false;
            bool firHeaderAdded = false;
            bool ctryHeaderAdded = false;
            // Each flag ensures a type's header is added once, just before the first favorite of
            // that type; a type with no favorites gets no header, and an empty favorites config
            // gives an empty list.
            foreach (Favorite fav in VATSpyConfig.Instance.Favorites) {
                // Add the appropriate header first if necessary
                if (fav.Type == FavoriteType.Airport && !aptHeaderAdded) {
                    mFavorites.Add(new Favorite(FavoriteType.Airport, "Airports:", "", true));
                    aptHeaderAdded = true;
                }
                else if (fav.Type == FavoriteType.FIR && !firHeaderAdded) {
                    mFavorites.Add(new Favorite(FavoriteType.FIR, "FIRs/ARTCCs:", "", true));
                    firHeaderAdded = true;
                }
                else if (fav.Type == FavoriteType.Country && !ctryHeaderAdded) {
                    mFavorites.Add(new Favorite(FavoriteType.Country, "Countries:", "", true));
                    ctryHeaderAdded = true;
                }

                // Then add the item
                mFavorites.Add(fav);
            }

            // Sort the favorites and re-bind the list
            mFavorites.Sort();
            (cboFavorites.ComboBox.DataSource as BindingSource).ResetBindings(false);
        }

        #region Toolbar Buttons
        /// <summary>
        /// Enables toolbar buttons by the selected tab's Name: map layer toggles and bookmarking
        /// only on the map tab, adding favorites only on the country, FIR and airport tabs,
        /// everything map-related off on the list tabs. A tab name not listed leaves the buttons as
        /// they were.
        /// </summary>
        public void SetToolbarEnabledStates() {
            switch (tabControlMain.SelectedTab.Name) {
                case "tabPageMap":
                    btnAddFavorite.Enabled = false;
                    btnAddMapBookmark.Enabled = true;
                    btnShowFlights.Enabled = true;
                    // Sub-options are enabled only while the layer they refine is shown, for
                    // example FIR labels only with FIRs, and filtered highlighting only with
                    // flights.
                    btnShowFlightCallsigns.Enabled = VATSpyConfig.Instance.MapShowFlights;
                    btnShowATC.Enabled = true;
                    btnShowFIRs.Enabled = true;
                    btnShowFIRLabels.Enabled = VATSpyConfig.Instance.MapShowFIRs;
                    btnShowStaffedAirports.Enabled = true;
                    btnShowInactiveAirports.Enabled = true;
                    btnHighlightFiltered.Enabled = VATSpyConfig.Instance.MapShowFlights;
                    btnClearMapMarkings.Enabled = true;
                    break;
                case "tabPageControllers":
                case "tabPageFlights":
                case "tabPageFiltered":
                case "tabPageServers":
                    btnAddFavorite.Enabled = false;
                    btnAddMapBookmark.Enabled = false;
                    btnShowFlights.Enabled = false;
                    btnShowFlightCallsigns.Enabled = false;
                    btnShowATC.Enabled = false;
                    btnShowFIRs.Enabled = false;
                    btnShowFIRLabels.Enabled = false;
                    btnShowStaffedAirports.Enabled = false;
                    btnShowInactiveAirports.Enabled = false;
                    btnHighlightFiltered.Enabled = false;
                    btnClearMapMarkings.Enabled = false;
                    break;
                case "tabPageCountry":
                case "tabPageFIR":
                case "tabPageAirport":
                    btnAddFavorite.Enabled = true;
                    btnAddMapBookmark.Enabled = false;
                    btnShowFlights.Enabled = false;
                    btnShowFlightCallsigns.Enabled = false;
                    btnShowATC.Enabled = false;
                    btnShowFIRs.Enabled = false;
                    btnShowFIRLabels.Enabled = false;
                    btnShowStaffedAirports.Enabled = false;
                    btnShowInactiveAirports.Enabled = false;
                    btnHighlightFiltered.Enabled = false;
                    btnClearMapMarkings.Enabled = false;
                    break;
            }

            // Called last so the view-history buttons are recomputed on every tab switch,
            // whichever case ran.
            SetPrevNextViewButtonStates();
        }

        /// <summary>
        /// Starts with both history buttons off and enables them only on the map tab, from the
        /// map's view queue position: Previous at Middle or End, Next at Middle or Start. Any other
        /// position leaves both off.
        /// </summary>
        public void SetPrevNextViewButtonStates() {
            btnPreviousView.Enabled = false;
            btnNextView.Enabled = false;

            if (tabControlMain.SelectedTab == tabPageMap) {
                if (MapManager.Instance.CurrentViewQueuePosition == ViewQueuePosition.Middle || MapManager.Instance.CurrentViewQueuePosition == ViewQueuePosition.End) {
                    btnPreviousView.Enabled = true;
                }
                if (MapManager.Instance.CurrentViewQueuePosition == ViewQueuePosition.Middle || MapManager.Instance.CurrentViewQueuePosition == ViewQueuePosition.Start) {
                    btnNextView.Enabled = true;
                }
            }
        }
        #endregion

        #region Form Events
        // ----------------------------------------------------------------------------
        #region Resize
        private void MainForm_Resize(object sender, EventArgs e) {
            // Saving comes before the tray handling, so while minimizing, SaveWindowState still
            // sees mPrevWindowState from before the minimize and can tell whether the window was
            // maximized.
            SaveWindowState();

            // Minimizing hides the form behind the tray icon; any other state shows the form
            // without the icon and records that state for the next minimize.
            if (WindowState == FormWindowState.Minimized) {
                trayIcon.Visible = true;
                this.Hide();
            }
            else {
                trayIcon.Visible = false;
                mPrevWindowState = this.WindowState;
            }
        }
        #endregion

        #region Move
        private void MainForm_Move(object sender, EventArgs e) {
            SaveWindowState();
        }
        #endregion

        #region SaveWindowState
        /// <summary>
        /// Copies window geometry into the config and suspends the snapshot manager while
        /// minimized. Location and size are saved only in the Normal state, so maximized or
        /// minimized bounds never overwrite the normal ones. When minimized, WindowMaximized keeps
        /// the state from before the minimize.
        /// </summary>
        private void SaveWindowState() {
            // Skipped during MainForm_Load, because setting Location and Size there raises Move
            // and Resize before the restore is complete.
            if (mFormLoading) { return; }

            // Set on every call, so leaving the minimized state clears the suspension again.
            SnapshotManager.Instance.Suspended = this.WindowState == FormWindowState.Minimized;

            switch (this.WindowState) {
                case FormWindowState.Normal:
                    VATSpyConfig.Instance.LastWindowLocation = this.Location;
                    VATSpyConfig.Instance.LastWindowSize = this.Size;
                    VATSpyConfig.Instance.WindowMaximized = false;
                    break;
                case FormWindowState.Maximized:
                    VATSpyConfig.Instance.WindowMaximized = true;
                    break;
                case FormWindowState.Minimized:
                    VATSpyConfig.Instance.WindowMaximized = (mPrevWindowState == FormWindowState.Maximized);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Tao Events
        // ----------------------------------------------------------------------------
        #region taoMain_MouseEnter
        private void taoMain_MouseEnter(object sender, EventArgs e) {
            // Focus on the Tao control to enable mouse events for it
            taoMain.Focus();
        }
        #endregion

        #region taoMain_Paint
        /// <summary>
        /// Each repaint of the OpenGL control redraws the whole map scene.
        /// </summary>
        private void taoMain_Paint(object sender, PaintEventArgs e) {
            MapManager.Instance.DrawScene();
        }
        #endregion

        #region taoMain_MouseMove
        /// <summary>
        /// While panning, the mouse delta since the previous event moves the map and marks the
        /// right-button context menu as cancelled. Otherwise the pointer is converted to world
        /// coordinates, normalized and shown, and hover handling may switch the cursor to a hand.
        /// The position is stored in both cases because the next pan delta is measured from it.
        /// </summary>
        private void taoMain_MouseMove(object sender, MouseEventArgs e) {
            // Are we panning?
            if (mPanningMap) {
                mCancelContextMenu = true;
                MapManager.Instance.Pan(e.Location.X - mLastMouseLoc.X, e.Location.Y - mLastMouseLoc.Y);
            }
            else {
                // Update map coordinates message
                WorldPoint point = MapManager.Instance.GetMouseCoordinates(e.Location);
                // Longitude is wrapped by one full turn, for example 190.5 becomes -169.5 and
                // reads W169.5; latitude is clamped to the poles instead of wrapped.
                if (point.Lon > 180.0) {
                    point.Lon = point.Lon - 360.0;
                }
                else if (point.Lon < -180.0) {
                    point.Lon = point.Lon + 360.0;
                }
                if (point.Lat > 90.0) { point.Lat = 90.0; }
                else if (point.Lat < -90.0) { point.Lat = -90.0; }
                // Hemisphere letter and then the absolute value, latitude padded to two integer
                // digits and longitude to three, both with five decimals; -33.5, 151.25 shows as
                // S33.50000  E151.25000, and zero counts as N or E.
                lblMouseCoords.Text = string.Format("{0}{1:00.00000}  {2}{3:000.00000}",
                    (point.Lat < 0.0 ? "S" : "N"),
                    Math.Abs(point.Lat),
                    (point.Lon < 0.0 ? "W" : "E"),
                    Math.Abs(point.Lon));

                // Handle per-point hover events
                bool setCursor = MapManager.Instance.HandleMouseMove(e.Location);
                // No hand cursor during a zoom-box drag, so the SizeAll cursor set on the left
                // press stays.
                if (setCursor && !mZoomingMap) {
                    Cursor.Current = Cursors.Hand;
                }
            }

            // Save this point for the next mouse move event
            mLastMouseLoc = e.Location;
        }
        #endregion

        #region taoMain_MouseDown
        /// <summary>
        /// Maps each button to a map action: left starts a zoom box unless a pan is underway; right
        /// cancels any zoom box and starts panning; middle recenters on the click and records the
        /// view. The two extra buttons step back and forward through view history only when neither
        /// a pan nor a zoom is in progress.
        /// </summary>
        private void taoMain_MouseDown(object sender, MouseEventArgs e) {
            switch (e.Button) {
                case MouseButtons.Left:
                    if (!mPanningMap) {
                        mZoomingMap = true;
                        Cursor.Current = Cursors.SizeAll;
                        // Only the Ctrl bit is tested, so Ctrl alone or Ctrl with Shift zooms out,
                        // and no Ctrl zooms in.
                        MapManager.Instance.StartZoomBox(e.Location, (Control.ModifierKeys & Keys.Control) == 0 ? ZoomDirection.In : ZoomDirection.Out);
                    }
                    break;
                case MouseButtons.Right:
                    MapManager.Instance.CancelZoomBox();

                    // Update mouse position
                    taoMain_MouseMove(sender, e);

                    // Start panning
                    mCancelContextMenu = false;
                    mPanningMap = true;
                    Cursor.Current = Cursors.NoMove2D;
                    break;
                case MouseButtons.Middle:
                    MapManager.Instance.CancelZoomBox();
                    // Recenter and then SaveView, so the new center is added to the view history.
                    MapManager.Instance.Recenter(e.Location);
                    MapManager.Instance.SaveView();
                    break;
                case MouseButtons.XButton1:
                    if (!mPanningMap && !mZoomingMap) {
                        // The history buttons are refreshed after each step so they match the new
                        // queue position.
                        MapManager.Instance.ShowPreviousView();
                        SetPrevNextViewButtonStates();
                    }
                    break;
                case MouseButtons.XButton2:
                    if (!mPanningMap && !mZoomingMap) {
                        MapManager.Instance.ShowNextView();
                        SetPrevNextViewButtonStates();
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region taoMain_MouseUp
        /// <summary>
        /// A left release ends the zoom box and records the view that results. A right release
        /// finishes any pan and records that view, then opens the context menu only if the press
        /// had no drag and MapManager currently has popup info.
        /// </summary>
        private void taoMain_MouseUp(object sender, MouseEventArgs e) {
            switch (e.Button) {
                case MouseButtons.Left:
                    mZoomingMap = false;
                    // The zoom is applied before SaveView, so the history stores the zoomed view.
                    MapManager.Instance.EndZoomBox();
                    MapManager.Instance.SaveView();
                    Cursor.Current = Cursors.Default;
                    break;
                case MouseButtons.Right:
                    if (mPanningMap) {
                        mPanningMap = false;
                        MapManager.Instance.SaveView();
                        Cursor.Current = Cursors.Default;
                    }

                    // A drag-pan sets mCancelContextMenu, so after panning no menu appears even if
                    // popup info is present.
                    if (!mCancelContextMenu && MapManager.Instance.CurrentMapPopupInfo != null) {
                        ShowMapContextMenu(e.Location);
                    }
                    break;
            }
        }
        #endregion

        #region taoMain_MouseWheel
        /// <summary>
        /// Each wheel event sets mJustZoomed, restarts the reposition timer, and zooms in for a
        /// positive delta or out otherwise. It passes whether Ctrl alone is held; unlike the
        /// left-button test, Ctrl with Shift gives false here. It then reruns the move handler so
        /// the readout and hover state match the new scale.
        /// </summary>
        private void taoMain_MouseWheel(object sender, MouseEventArgs e) {
            // Reposition flight labels waaay later
            mJustZoomed = true;
            // Stop followed by Start resets the countdown, which is what holds the Tick back until
            // the wheel goes quiet.
            mFlightLabelRepositionTimer.Stop();
            mFlightLabelRepositionTimer.Start();

            // Zoom!
            MapManager.Instance.Zoom(e.Delta > 0 ? ZoomDirection.In : ZoomDirection.Out, Control.ModifierKeys == Keys.Control);

            // Mouse moved...
            taoMain_MouseMove(sender, e);
        }
        #endregion

        #region taoMain_MouseLeave
        private void taoMain_MouseLeave(object sender, EventArgs e) {
            MapManager.Instance.HandleMouseLeave();
        }
        #endregion
        #endregion
        
        #region MainForm_Shown
        /// <summary>
        /// Runs when the window is first displayed. Handlers are attached before RefreshData so the
        /// first download's initiated, progress, completion and error events reach the status bar.
        /// Auto-refresh settings are applied afterwards. Maximizing only here, after Load set
        /// Location and Size, keeps the saved normal bounds.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e) {
            // Hook events
            MapManager.Instance.MapPanned += new MapPannedEventHandler(MapManager_MapPanned);
            MapManager.Instance.ViewQueueChanged += new ViewQueueChangedEventHandler(MapManager_ViewQueueChanged);
            SnapshotManager.Instance.DataRefreshInitiated += new DataRefreshInitiatedEventHandler(SnapshotManager_DataRefreshInitiated);
            SnapshotManager.Instance.DataRefreshProgress += new DataRefreshProgressEventHandler(SnapshotManager_DataRefreshProgress);
            SnapshotManager.Instance.DataRefreshCompleted += new DataRefreshCompletedEventHandler(SnapshotManager_DataRefreshCompleted);
            SnapshotManager.Instance.DataRefreshError += new DataRefreshErrorEventHandler(SnapshotManager_DataRefreshError);

            // Trigger initial refresh
            SnapshotManager.Instance.RefreshData();
            SnapshotManager.Instance.AutoRefresh = VATSpyConfig.Instance.AutoRefresh;
            SnapshotManager.Instance.RefreshInterval = VATSpyConfig.Instance.RefreshInterval;

            // Maximize maybe?
            if (VATSpyConfig.Instance.WindowMaximized) { WindowState = FormWindowState.Maximized; }
        }
        #endregion

        #region Map Manager
        // ----------------------------------------------------------------------------
        #region MapManager_MapPanned
        private void MapManager_MapPanned() {
            // A pan means the view no longer matches a bookmark, so the selection is cleared; the
            // handler is detached while clearing so cboMapBookmarks_SelectedIndexChanged does not
            // run, then reattached.
            cboMapBookmarks.SelectedIndexChanged -= cboMapBookmarks_SelectedIndexChanged;
            cboMapBookmarks.SelectedIndex = -1;
            cboMapBookmarks.SelectedIndex = -1;
            cboMapBookmarks.SelectedIndexChanged += cboMapBookmarks_SelectedIndexChanged;
        }
        #endregion

        #region MapManager_ViewQueueChanged
        /// <summary>
        /// When raised off the UI thread, the update is marshalled with Invoke, which blocks the
        /// raising thread until the buttons have been set.
        /// </summary>
        private void MapManager_ViewQueueChanged() {
            if (this.InvokeRequired) {
                this.Invoke((MethodInvoker)delegate { SetPrevNextViewButtonStates(); });
            }
            else {
                SetPrevNextViewButtonStates();
            }
        }
        #endregion
        #endregion

        #region Snapshot Manager
        // ----------------------------------------------------------------------------
        #region SnapshotManager_DataRefreshInitiated
        private void SnapshotManager_DataRefreshInitiated(string server) {
            // At the start of each download the server name is shown and the progress bar is reset
            // to zero and made visible.
            UpdateStatusLabel("Downloading data from " + server, false);
            UpdateDownloadProgressBar(0, true);
        }
        #endregion

        #region SnapshotManager_DataRefreshProgress
        private void SnapshotManager_DataRefreshProgress(int percent) {
            UpdateDownloadProgressBar(percent, true);
        }
        #endregion

        #region SnapshotManager_DataRefreshCompleted
        /// <summary>
        /// Hides the progress bar, then reports either a cancelled download in red or the snapshot
        /// time and connection counts. Grids and the map are refreshed in both cases, so a
        /// cancelled download still redraws from whatever CurrentSnapshot holds.
        /// </summary>
        private void SnapshotManager_DataRefreshCompleted(bool cancelled) {
            UpdateDownloadProgressBar(0, false);
            if (cancelled) {
                UpdateStatusLabel("Download cancelled", true);
            }
            else {
                // The date uses the current culture's short format and the time is 24-hour; GMT is
                // literal text, so LastUpdated is shown as stored, without conversion.
                UpdateStatusLabel(string.Format("Data last updated {0} {1} GMT", 
                    SnapshotManager.Instance.CurrentSnapshot.LastUpdated.ToShortDateString(), 
                    SnapshotManager.Instance.CurrentSnapshot.LastUpdated.ToString("HH:mm")), false);

                int pilots = SnapshotManager.Instance.CurrentSnapshot.FlightCount;
                int atc = SnapshotManager.Instance.CurrentSnapshot.ATCCount;
                int atis = SnapshotManager.Instance.CurrentSnapshot.ATISCount;
                int observers = SnapshotManager.Instance.CurrentSnapshot.ObserverCount;
                // Total is the sum of the four counts, and each suffix is empty only for a count
                // of exactly one: 1 pilot, 2 controllers, 0 ATIS and 3 observers gives "6 total
                // connections (1 pilot, 2 controllers, 0 ATISes, 3 observers)".
                int total = pilots + atc + atis + observers;
                UpdateConnectionsLabel(string.Format("{0} total connection{1} ({2} pilot{3}, {4} controller{5}, {6} ATIS{7}, {8} observer{9})",
                                                     total,
                                                     total == 1 ? "" : "s",
                                                     pilots,
                                                     (pilots == 1 ? "" : "s"),
                                                     atc,
                                                     (atc == 1 ? "" : "s"),
                                                     atis,
                                                     (atis == 1 ? "" : "es"),
                                                     observers,
                                                     (observers == 1 ? "" : "s")));
            }

            // Repopulate grid
            RepopulateAllGrids();
            
            // Show new data
            MapManager.Instance.UpdateDisplay(false, true);
        }
        #endregion

        #region SnapshotManager_DataRefreshError
        /// <summary>
        /// Hides the progress bar first, then reports the failure through ShowRefreshError, which
        /// moves to the UI thread if needed.
        /// </summary>
        private void SnapshotManager_DataRefreshError(DataRefreshErrorArgs args) {
            UpdateDownloadProgressBar(0, false);
            ShowRefreshError(args);
        }

        /// <summary>
        /// Delegate types like this one let each status helper re-invoke itself on the UI thread
        /// with the same arguments.
        /// </summary>
        private delegate void ShowRefreshErrorDG(DataRefreshErrorArgs args);

        /// <summary>
        /// Re-enters itself through Invoke when called from another thread, so the raising thread
        /// waits until any dialog is closed. On the UI thread it first ends any pan, then acts by
        /// error type: status text only for no servers, a modal details dialog for network and
        /// stale-data errors, a yes/no prompt for no enabled servers. Unlisted types do nothing.
        /// </summary>
        private void ShowRefreshError(DataRefreshErrorArgs args) {
            if (this.InvokeRequired) {
                ShowRefreshErrorDG sre = new ShowRefreshErrorDG(ShowRefreshError);
                this.Invoke(sre, new object[] { args });
            }
            else {
                if (mPanningMap) {
                    mPanningMap = false;
                    Cursor.Current = Cursors.Default;
                }

                switch (args.Type) {
                    case DataRefreshErrorType.NoServers:
                        UpdateStatusLabel("No data servers found!", true);
                        break;

                    case DataRefreshErrorType.Network:
                        UpdateStatusLabel("Error downloading data!", true);
                        RefreshErrorForm ref1 = new RefreshErrorForm(args);
                        ref1.ShowDialog(this);
                        // A form shown with ShowDialog is not disposed when closed, so it is
                        // disposed here right after the dialog returns.
                        ref1.Dispose();
                        break;

                    case DataRefreshErrorType.NoEnabledServers:
                        UpdateStatusLabel("Error downloading data!", true);
                        string msg = "There are no enabled data servers! Would you like to re-enable all servers?";
                        DialogResult dr = MessageBox.Show(this, msg, "Data Download Error", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        // Resume runs whatever the answer; only on Yes are all servers re-enabled
                        // and a new download started at once.
                        SnapshotManager.Instance.Resume();
                        if (dr == DialogResult.Yes) {
                            SnapshotManager.Instance.ReenableAllServers();
                            SnapshotManager.Instance.RefreshData();
                        }
                        break;

                    case DataRefreshErrorType.StaleData:
                        UpdateStatusLabel("Data file is out of date!", true);
                        RefreshErrorForm ref2 = new RefreshErrorForm(args);
                        ref2.ShowDialog(this);
                        ref2.Dispose();
                        break;
                }
            }
        }

        private delegate void UpdateStatusLabelDG(string message, bool error);

        /// <summary>
        /// Errors turn the label red; other messages restore the system text color, so a later
        /// success clears the red.
        /// </summary>
        private void UpdateStatusLabel(string message, bool error) {
            if (this.InvokeRequired) {
                UpdateStatusLabelDG usl = new UpdateStatusLabelDG(UpdateStatusLabel);
                this.Invoke(usl, new object[] { message, error });
            }
            else {
                lblStatus.ForeColor = (error ? Color.Red : Color.FromKnownColor(KnownColor.ControlText));
                lblStatus.Text = message;
            }
        }

        private delegate void UpdateConnectionsLabelDG(string message);

        private void UpdateConnectionsLabel(string message) {
            if (this.InvokeRequired) {
                UpdateConnectionsLabelDG ucl = new UpdateConnectionsLabelDG(UpdateConnectionsLabel);
                this.Invoke(ucl, new object[] { message });
            }
            else {
                lblConnections.Text = message;
            }
        }

        private delegate void UpdateDownloadProgressBarDG(int percent, bool visible);

        /// <summary>
        /// Unlike the other helpers, the whole update sits in a catch-all, so an exception from
        /// Invoke or from setting Value (for example a percent outside the bar's range) is dropped
        /// and the bar keeps its previous state.
        /// </summary>
        private void UpdateDownloadProgressBar(int percent, bool visible) {
            try {
                if (this.InvokeRequired) {
                    UpdateDownloadProgressBarDG udp = new UpdateDownloadProgressBarDG(UpdateDownloadProgressBar);
                    this.Invoke(udp, new object[] { percent, visible });
                }
                else {
                    progMain.Value = percent;
                    progMain.Visible = visible;
                }
            }
            catch { }
        }
        #endregion
        #endregion

        #region tabControlMain_SelectedIndexChanged
        /// <summary>
        /// The tab index is saved only after loading, so selecting the saved tab in MainForm_Load
        /// is not written back. The coordinate readout depends on the tab's Text being exactly
        /// "Map", while the toolbar goes by the tab's Name.
        /// </summary>
        private void tabControlMain_SelectedIndexChanged(object sender, EventArgs e) {
            if (!mFormLoading) {
                VATSpyConfig.Instance.LastVisibleTab = tabControlMain.SelectedIndex;
            }
            lblMouseCoords.Visible = (tabControlMain.SelectedTab.Text == "Map");
            SetToolbarEnabledStates();
        }
        #endregion
        #endregion

        #region Build Grid Columns
        // ----------------------------------------------------------------------------
        private void BuildControllersGridColumns() {
            // Columns are built from three parallel arrays, so index i of names, fillWeights and
            // minWidths describes the same column, and all three must have the same length. When
            // the grid fills its width, the weights are relative shares: they total 66, so Name
            // and Position (25 each) each get about 38%, and no column shrinks below its minimum
            // width.
            DataGridViewColumn column;
            string[] names = new string[] { "Callsign", "Frequency", "Name", "Rating", "Facility", "Position", "Time Online" };
            float[] fillWeights = new float[] { 5, 3, 25, 2, 2, 25, 4 };
            int[] minWidths = new int[] { 85, 60, 150, 50, 50, 150, 90 };
            for (int i = 0; i < names.Length; i++) {
                column = new DataGridViewTextBoxColumn();
                column.Name = names[i];
                column.HeaderText = names[i];
                column.FillWeight = fillWeights[i];
                column.MinimumWidth = minWidths[i];
                dgControllers.Columns.Add(column);
            }
            // Columns are looked up by the same strings as the names array; a name that does not
            // match returns null and the style assignment throws.
            dgControllers.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgControllers.Columns["Frequency"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgControllers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgControllers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Ratings use a fixed-pitch font so their characters line up from row to row.
            dgControllers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8f);
            dgControllers.Columns["Facility"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgControllers.Columns["Facility"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgControllers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgControllers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // All grids share Grid_CellFormatting. The initial sort on Callsign sets the starting
            // order before rows are added.
            dgControllers.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            dgControllers.Sort(dgControllers.Columns["Callsign"], ListSortDirection.Ascending);
        }
        /// <summary>
        /// Same parallel-array layout with four columns; the weights total 36, so Name takes 25/36
        /// of the filled width.
        /// </summary>
        private void BuildObserversGridColumns() {
            DataGridViewColumn column;
            string[] names = new string[] { "Callsign", "Name", "Rating", "Time Online" };
            float[] fillWeights = new float[] { 5, 25, 2, 4 };
            int[] minWidths = new int[] { 80, 150, 50, 90 };
            for (int i = 0; i < names.Length; i++) {
                column = new DataGridViewTextBoxColumn();
                column.Name = names[i];
                column.HeaderText = names[i];
                column.FillWeight = fillWeights[i];
                column.MinimumWidth = minWidths[i];
                dgObservers.Columns.Add(column);
            }
            dgObservers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgObservers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgObservers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8f);
            dgObservers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgObservers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgObservers.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            dgObservers.Sort(dgObservers.Columns["Callsign"], ListSortDirection.Ascending);
        }
        /// <summary>
        /// Six columns whose weights total 84; the two airport columns take 30 each, about 36%
        /// apiece, and ETA and time online are centered.
        /// </summary>
        private void BuildFlightsGridColumns() {
            DataGridViewColumn column;
            string[] names = new string[] { "Callsign", "Name", "Departure Airport", "Destination Airport", "ETA", "Time Online" };
            float[] fillWeights = new float[] { 2, 15, 30, 30, 3, 4 };
            int[] minWidths = new int[] { 65, 120, 150, 150, 70, 90 };
            for (int i = 0; i < names.Length; i++) {
                column = new DataGridViewTextBoxColumn();
                column.Name = names[i];
                column.HeaderText = names[i];
                column.FillWeight = fillWeights[i];
                column.MinimumWidth = minWidths[i];
                dgFlights.Columns.Add(column);
            }
            dgFlights.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFlights.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFlights.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFlights.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFlights.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            dgFlights.Sort(dgFlights.Columns["Callsign"], ListSortDirection.Ascending);
        }
        #endregion
    }
}
