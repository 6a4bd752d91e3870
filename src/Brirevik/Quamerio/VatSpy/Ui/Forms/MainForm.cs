/*
 * Hosts the main window: a map drawn through an OpenGL control plus tabs of data grids, with their
 * state restored from and saved back to the shared configuration object. The constructor builds
 * the controls, grid columns and detail forms. Load then restores the bindings, window bounds,
 * selections and toggle states while mFormLoading keeps the move, resize and tab-change handlers
 * from writing half-restored values back. Shown subscribes to the map and snapshot managers and
 * starts the first download. Snapshot events then drive the status bar, progress bar, connection
 * counts, grids and map redraw. Mouse events on the map drive zoom boxes, right-drag panning,
 * recentering and back/forward view history, and minimizing pauses snapshot refreshes until the
 * window is restored.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brirevik.Quamerio.VatSpy.Config;
using Brirevik.Quamerio.VatSpy.Data;
using Brirevik.Quamerio.VatSpy.Ui.Map;
using Timer = System.Windows.Forms.Timer;

#endregion

namespace Brirevik.Quamerio.VatSpy.Ui.Forms {
    public partial class MainForm : Form {
        private const double SHOW_FLIGHT_ON_MAP_ZOOM = 0.2;
        /// <summary>
        /// Win32 system-command message and the minimize and restore command values, compared in
        /// WndProc.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_RESTORE = 0xF120;

        private const string MAIN_HELP_URL = "http://www.docs-site.example/VATSpy/index.php#docs";
        // A ping slot not answered yet; -1 is a failed attempt.
        private const int PING_PENDING = -2;
        /// <summary>
        /// Each details form is created once by the factory in the constructor and kept for the
        /// lifetime of this form.
        /// </summary>
        private readonly AtcDetailsForm mAtcDetailsForm;

        private readonly FlightDetailsForm mFlightDetailsForm;

        private readonly MetarForm mMetarForm;
        /// <summary>
        /// Backing list of the favorites combo: the configured favorites plus one header entry per
        /// favorite type present, rebuilt by PopulateFavoritesList. It is bound through a
        /// BindingSource, so every change must be followed by ResetBindings for the combo to show
        /// it.
        /// </summary>
        private readonly List<Favorite> mFavorites = new List<Favorite>();
        /// <summary>
        /// Runs at 300 ms and is stopped and restarted on every wheel step, so its Tick fires only
        /// after the wheel has been still for a full interval, not once per step.
        /// </summary>
        private readonly Timer mFlightLabelRepositionTimer = new Timer();

        private readonly Dictionary<string, List<int>> mNetworkServerPingResults =
            new Dictionary<string, List<int>>();

        /// <summary>
        /// Set as soon as the mouse moves during a right-button pan and cleared on each right
        /// press. The right release shows the context menu only while it is still false, so a
        /// drag-pan never ends in a popup.
        /// </summary>
        private bool mCancelContextMenu;

        private readonly IVatSpyConfig mConfig;
        private readonly IFormFactory mFormFactory;

        /// <summary>
        /// True until the end of MainForm_Load. Setting Location there raises Move, and
        /// SaveWindowState would then store the new location with the not-yet-restored size, losing
        /// the saved size. The flag blocks that and also stops the tab restore from being written
        /// back.
        /// </summary>
        private bool mFormLoading = true;

        /// <summary>
        /// Last cursor position seen by TaoMain_MouseMove; pan deltas are measured from it.
        /// </summary>
        private Point mLastMouseLoc;
        private readonly IMapManager mMapManager;
        private readonly IDataManager mDataManager;
        private readonly Brirevik.Quamerio.VatSpy.Snapshots.ISnapshotManager mSnapshotManager;
        private bool mJustZoomed;
        /// <summary>
        /// True from a right-button press until its release, or until a refresh error resets it.
        /// </summary>
        private bool mPanningMap;
        /// <summary>
        /// Last window state that was not Minimized; lets a minimized window remember whether it
        /// should come back maximized.
        /// </summary>
        private FormWindowState mPrevWindowState;
        private string mSelectedAirport = "KBOS";
        private string mSelectedCountry = "USA";
        private string mSelectedFir = "KZBW";
        /// <summary>
        /// True while the left button holds a zoom box open; it suppresses the hover hand cursor
        /// and blocks back/forward navigation from the extra mouse buttons.
        /// </summary>
        private bool mZoomingMap;

        private IContainer components;
        private StatusStrip StatMain;
        private ToolStripStatusLabel LblMouseCoords;
        private ToolStripStatusLabel LblStatus;
        private ToolStripStatusLabel LblConnections;
        private TabControl TabControlMain;
        private TabPage TabPageMap;
        public Tao.Platform.Windows.SimpleOpenGlControl TaoMain;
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

        public MainForm(IVatSpyConfig config, IFormFactory formFactory, IMapManager mapManager, IDataManager dataManager,
            Brirevik.Quamerio.VatSpy.Snapshots.ISnapshotManager snapshotManager) {
            mConfig = config;
            mFormFactory = formFactory;
            mMapManager = mapManager;
            mDataManager = dataManager;
            mSnapshotManager = snapshotManager;

            // Must run before any designer control is touched below, since it creates them all.
            InitializeComponent();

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
            mAtcDetailsForm = mFormFactory.CreateAtcDetailsForm();
            mFlightDetailsForm = mFormFactory.CreateFlightDetailsForm();
            mMetarForm = mFormFactory.CreateMetarForm();

            mFlightLabelRepositionTimer.Interval = 300;
            mFlightLabelRepositionTimer.Tick += FlightLabelRepositionTimer_Tick;

            // Creates the OpenGL context on the control here; the map manager's own OpenGL setup
            // waits until MainForm_Load calls InitOpenGl.
            TaoMain.InitializeContexts();

            ((ComboBox) CboFavorites.Control).DrawMode = DrawMode.OwnerDrawFixed;
            ((ComboBox) CboFavorites.Control).DrawItem += CboFavorites_DrawItem;

            // Places the jump-match list directly under the jump text box and keeps it hidden
            // until it has matches to show.
            LstJumpMatches.Left = TxtJump.Control.Left;
            LstJumpMatches.Top = TxtJump.Control.Bottom - 1; // Subtract one to avoid a double line
            LstJumpMatches.Hide();
        }

        private void MainForm_Load(object sender, EventArgs e) {
            Text = Application.ProductName;

            var favoritesBindingSource = new BindingSource {
                DataSource = mFavorites
            };
            // The data source must be assigned before PopulateFavoritesList, which casts the
            // combo's DataSource to a BindingSource to reset it.
            CboFavorites.ComboBox.DataSource = favoritesBindingSource;
            PopulateFavoritesList();

            var filtersBindingSource = new BindingSource {
                DataSource = mConfig.Filters
            };
            CboFilters.ComboBox.DataSource = filtersBindingSource;
            // A bound combo selects its first item on its own; resetting and then setting
            // SelectedIndex to -1 starts the filters and bookmarks combos with nothing selected
            // until a saved choice is restored.
            filtersBindingSource.ResetBindings(false);
            CboFilters.SelectedIndex = -1;

            var bookmarksBindingSource = new BindingSource {
                DataSource = mConfig.MapBookmarks
            };
            CboMapBookmarks.ComboBox.DataSource = bookmarksBindingSource;
            bookmarksBindingSource.ResetBindings(false);
            CboMapBookmarks.SelectedIndex = -1;

            // Location is restored before Size while mFormLoading is still true, so the Move event
            // raised here cannot overwrite the saved size.
            Location = mConfig.LastWindowLocation;
            Size = mConfig.LastWindowSize;

            ShowCountry(mConfig.LastViewedCountry, false);
            ShowFIR(mConfig.LastViewedFir, false);
            ShowAirport(mConfig.LastViewedAirport, false);

            // An empty name means no filter was selected. Otherwise every filter with a matching
            // name is selected in turn, so with duplicate names the last one wins and with no
            // match nothing is selected.
            if (mConfig.LastSelectedFilter != "") {
                foreach (var filter in mConfig.Filters) {
                    if (filter.Name == mConfig.LastSelectedFilter) {
                        CboFilters.SelectedItem = filter;
                    }
                }
            }

            TabControlMain.SelectTab(mConfig.LastVisibleTab);
            TxtJump.Text = mConfig.LastSelectedJumpCode;
            BtnToggleAutoRefresh.Checked = mConfig.AutoRefresh;
            BtnShowFlights.Checked = mConfig.MapShowFlights;
            BtnShowFlightCallsigns.Checked = mConfig.MapShowFlightCallsigns;
            BtnHighlightFiltered.Checked = mConfig.MapHighlightFiltered;
            BtnShowAtc.Checked = mConfig.MapShowAtc;
            BtnShowFirs.Checked = mConfig.MapShowFirs;
            BtnShowFirLabels.Checked = mConfig.MapShowFirLabels;
            BtnShowStaffedAirports.Checked = mConfig.MapShowStaffedAirports;
            BtnShowUnstaffedAirports.Checked = mConfig.MapShowUnstaffedAirports;
            BtnShowInactiveAirports.Checked = mConfig.MapShowInactiveAirports;
            BtnShowOpsCounts.Checked = mConfig.MapShowOpsCounts;

            // Cleared only after all restoring is done; from here on, moves, resizes and tab
            // changes are saved to the config.
            mFormLoading = false;

            mMapManager.InitOpenGl();
        }

        /// <summary>
        /// Adds a header entry, created with its last argument true, the first time each favorite
        /// type is met, then sorts with Favorite's own comparison. Each header keeps the type of
        /// the group it introduces. Example: Airport A, Airport B and FIR F give five entries
        /// before the sort: Airports header, A, B, FIRs header, F. An empty config gives an empty
        /// list with no headers.
        /// </summary>
        private void PopulateFavoritesList() {
            mFavorites.Clear();
            var haveAirportFavorites = false;
            var haveFirFavorites = false;
            var haveCountryFavorites = false;

            foreach (var favorite in mConfig.Favorites) {
                if (favorite.Type == FavoriteType.Airport && !haveAirportFavorites) {
                    mFavorites.Add(new Favorite(FavoriteType.Airport, "Airports:", "", true));
                    haveAirportFavorites = true;
                } else if (favorite.Type == FavoriteType.FIR && !haveFirFavorites) {
                    mFavorites.Add(new Favorite(FavoriteType.FIR, "FIRs/ARTCCs:", "", true));
                    haveFirFavorites = true;
                } else if (favorite.Type == FavoriteType.Country && !haveCountryFavorites) {
                    mFavorites.Add(new Favorite(FavoriteType.Country, "Countries:", "", true));
                    haveCountryFavorites = true;
                }
                mFavorites.Add(favorite);
            }

            mFavorites.Sort();
            ((BindingSource) CboFavorites.ComboBox.DataSource).ResetBindings(false);
        }

        /// <summary>
        /// Switches on the selected tab's Name, so a tab whose name is not listed leaves every
        /// button as it was. Only the map tab enables the map toggles; the country, FIR and airport
        /// tabs enable only the add-favorite button.
        /// </summary>
        public void SetToolbarEnabledStates() {
            switch (TabControlMain.SelectedTab.Name) {
                case "TabPageMap":
                    BtnAddFavorite.Enabled = false;
                    BtnAddMapBookmark.Enabled = true;
                    BtnShowFlights.Enabled = true;
                    // Dependent toggles are enabled only when the option they refine is on, for
                    // example callsign labels and filtered highlighting only while flights are
                    // shown.
                    BtnShowFlightCallsigns.Enabled = mConfig.MapShowFlights;
                    BtnShowAtc.Enabled = true;
                    BtnShowFirs.Enabled = true;
                    // FIR labels follow the same rule as the flight toggles: they are enabled only
                    // while FIR boundaries are shown.
                    BtnShowFirLabels.Enabled = mConfig.MapShowFirs;
                    BtnShowStaffedAirports.Enabled = true;
                    BtnShowInactiveAirports.Enabled = true;
                    BtnHighlightFiltered.Enabled = mConfig.MapShowFlights;
                    BtnClearMapMarkings.Enabled = true;
                    break;
                case "TabPageControllers":
                case "TabPageFlights":
                case "TabPageFiltered":
                case "TabPageServers":
                    BtnAddFavorite.Enabled = false;
                    BtnAddMapBookmark.Enabled = false;
                    BtnShowFlights.Enabled = false;
                    BtnShowFlightCallsigns.Enabled = false;
                    BtnShowAtc.Enabled = false;
                    BtnShowFirs.Enabled = false;
                    BtnShowFirLabels.Enabled = false;
                    BtnShowStaffedAirports.Enabled = false;
                    BtnShowInactiveAirports.Enabled = false;
                    BtnHighlightFiltered.Enabled = false;
                    BtnClearMapMarkings.Enabled = false;
                    break;
                case "TabPageCountry":
                case "TabPageFir":
                case "TabPageAirport":
                    BtnAddFavorite.Enabled = true;
                    BtnAddMapBookmark.Enabled = false;
                    BtnShowFlights.Enabled = false;
                    BtnShowFlightCallsigns.Enabled = false;
                    BtnShowAtc.Enabled = false;
                    BtnShowFirs.Enabled = false;
                    BtnShowFirLabels.Enabled = false;
                    BtnShowStaffedAirports.Enabled = false;
                    BtnShowInactiveAirports.Enabled = false;
                    BtnHighlightFiltered.Enabled = false;
                    BtnClearMapMarkings.Enabled = false;
                    break;
            }

            SetPrevNextViewButtonStates();
        }

        /// <summary>
        /// Both buttons start disabled and are enabled only on the map tab. Middle enables both,
        /// End enables only Previous, and Start enables only Next. Any other queue position leaves
        /// both disabled.
        /// </summary>
        public void SetPrevNextViewButtonStates() {
            BtnPreviousView.Enabled = false;
            BtnNextView.Enabled = false;

            if (TabControlMain.SelectedTab == TabPageMap) {
                if (mMapManager.CurrentViewQueuePosition == ViewQueuePosition.Middle ||
                    mMapManager.CurrentViewQueuePosition == ViewQueuePosition.End) {
                    BtnPreviousView.Enabled = true;
                }
                if (mMapManager.CurrentViewQueuePosition == ViewQueuePosition.Middle ||
                    mMapManager.CurrentViewQueuePosition == ViewQueuePosition.Start) {
                    BtnNextView.Enabled = true;
                }
            }
        }

        /// <summary>
        /// SaveWindowState runs before mPrevWindowState is updated. On minimizing, the stored state
        /// is therefore still the one from before the minimize.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e) {
            SaveWindowState();

            if (WindowState != FormWindowState.Minimized) {
                mPrevWindowState = WindowState;
            }
        }

        protected override void WndProc(ref Message m) {
            if (m.Msg == WM_SYSCOMMAND) {
                // The low four bits of a system-command wParam are used internally by Windows, so
                // they are masked off before the comparison.
                var wParam = m.WParam.ToInt32() & 0xFFF0;

                switch (wParam) {
                    case SC_MINIMIZE:
                        // Snapshot refreshes are paused while the window is minimized.
                        mSnapshotManager.Suspended = true;
                        break;
                    case SC_RESTORE:
                        // Restore is also sent when leaving the maximized state. The check resumes
                        // and refreshes only when coming back from minimized; the refresh task is
                        // started here but not awaited.
                        if (WindowState == FormWindowState.Minimized) {
                            mSnapshotManager.Suspended = false;
                            mSnapshotManager.RefreshData();
                        }
                        break;
                }
            }

            // The message is always passed on, so the window still minimizes and restores
            // normally.
            base.WndProc(ref m);
        }

        private void MainForm_Move(object sender, EventArgs e) {
            SaveWindowState();
        }

        /// <summary>
        /// Normal saves location, size and a cleared maximized flag. Maximized saves only the flag,
        /// so the normal bounds stay available for a restore. Minimized takes the flag from the
        /// state before minimizing: a maximized window that is minimized still reopens maximized.
        /// </summary>
        private void SaveWindowState() {
            if (mFormLoading) {
                return;
            }
            switch (WindowState) {
                case FormWindowState.Normal:
                    mConfig.LastWindowLocation = Location;
                    mConfig.LastWindowSize = Size;
                    mConfig.WindowMaximized = false;
                    break;
                case FormWindowState.Maximized:
                    mConfig.WindowMaximized = true;
                    break;
                case FormWindowState.Minimized:
                    mConfig.WindowMaximized = mPrevWindowState == FormWindowState.Maximized;
                    break;
            }
        }

        #region Tao Events

        private void TaoMain_Paint(object sender, PaintEventArgs e) {
            mMapManager.DrawScene();
        }

        private void TaoMain_MouseMove(object sender, MouseEventArgs e) {
            // While panning, the map moves by the raw pixel delta since the last event. Example:
            // last point (100,50), now (110,45), so Pan(10,-5).
            if (mPanningMap) {
                mCancelContextMenu = true;
                var rawX = e.Location.X - mLastMouseLoc.X;
                var rawY = e.Location.Y - mLastMouseLoc.Y;
                mMapManager.Pan(rawX, rawY);
            } else {
                var point = mMapManager.GetCoordinatesForPoint(e.Location);
                // Longitude is shifted by a single 360 to bring it back into range, so 190 becomes
                // -170 and -200 becomes 160. Latitude is clamped at the poles instead.
                if (point.Lon > 180.0) {
                    point.Lon -= 360.0;
                } else if (point.Lon < -180.0) {
                    point.Lon += 360.0;
                }

                if (point.Lat > 90.0) {
                    point.Lat = 90.0;
                } else if (point.Lat < -90.0) {
                    point.Lat = -90.0;
                }

                // Zero counts as N and E. Latitude uses two integer digits and longitude three, so
                // -33.5, 151.25 shows as "S33.50000  E151.25000".
                LblMouseCoords.Text = $"{(point.Lat < 0.0 ? "S" : "N")}{Math.Abs(point.Lat):00.00000}  " +
                                      $"{(point.Lon < 0.0 ? "W" : "E")}{Math.Abs(point.Lon):000.00000}";

                var hovering = mMapManager.HandleMouseMove(e.Location);
                if (hovering && !mZoomingMap) {
                    Cursor.Current = Cursors.Hand;
                }
            }
            // Updated in both branches, so the next pan delta is always measured from this event.
            mLastMouseLoc = e.Location;
        }

        private void TaoMain_MouseDown(object sender, MouseEventArgs e) {
            switch (e.Button) {
                case MouseButtons.Left:
                    // The Ctrl key turns the zoom box into a zoom-out; without it the box zooms
                    // in.
                    if (!mPanningMap) {
                        mZoomingMap = true;
                        Cursor.Current = Cursors.SizeAll;
                        mMapManager.StartZoomBox(e.Location,
                            (ModifierKeys & Keys.Control) == 0 ? ZoomDirection.In : ZoomDirection.Out);
                    }
                    break;
                case MouseButtons.Right:
                    mMapManager.CancelZoomBox();
                    // Called before mPanningMap is set, so it takes the non-panning branch. That
                    // records the press point as mLastMouseLoc and makes the first pan delta start
                    // here, not at a stale position.
                    TaoMain_MouseMove(sender, e);
                    mCancelContextMenu = false;
                    mPanningMap = true;
                    Cursor.Current = Cursors.NoMove2D;
                    break;
                case MouseButtons.Middle:
                    mMapManager.CancelZoomBox();
                    // A middle click recenters on the clicked point and records the result in the
                    // view history.
                    mMapManager.Recenter(e.Location);
                    mMapManager.SaveView();
                    break;
                case MouseButtons.XButton1:
                    // History navigation is ignored during a pan or zoom-box drag. Afterwards the
                    // toolbar buttons are synced to the new queue position.
                    if (!mPanningMap && !mZoomingMap) {
                        mMapManager.ShowPreviousView();
                        SetPrevNextViewButtonStates();
                    }
                    break;
                case MouseButtons.XButton2:
                    if (!mPanningMap && !mZoomingMap) {
                        mMapManager.ShowNextView();
                        SetPrevNextViewButtonStates();
                    }
                    break;
            }
        }

        private void TaoMain_MouseUp(object sender, MouseEventArgs e) {
            switch (e.Button) {
                case MouseButtons.Left:
                    mZoomingMap = false;
                    // Every left release ends the zoom box and saves the resulting view to the
                    // history.
                    mMapManager.EndZoomBox();
                    mMapManager.SaveView();
                    Cursor.Current = Cursors.Default;
                    break;
                case MouseButtons.Right:
                    if (mPanningMap) {
                        mPanningMap = false;
                        mMapManager.SaveView();
                        Cursor.Current = Cursors.Default;
                    }
                    // The context menu appears only for a right click without any drag, and only
                    // when the map manager has popup info for what is under the cursor.
                    if (!mCancelContextMenu && mMapManager.CurrentMapPopupInfo != null) {
                        ShowMapContextMenu(e.Location);
                    }
                    break;
            }
        }

        private void TaoMain_MouseWheel(object sender, MouseEventArgs e) {
            // The label timer is restarted on each wheel step. A positive delta zooms in; zero or
            // negative zooms out.
            mJustZoomed = true;
            mFlightLabelRepositionTimer.Stop();
            mFlightLabelRepositionTimer.Start();
            mMapManager.Zoom(e.Delta > 0 ? ZoomDirection.In : ZoomDirection.Out, ModifierKeys == Keys.Control, e.Location);
            // Refreshes the coordinate readout and hover state, since the point under the cursor
            // changes after zooming.
            TaoMain_MouseMove(sender, e);
        }

        private void TaoMain_MouseLeave(object sender, EventArgs e) {
            mMapManager.HandleMouseLeave();
        }

        #endregion

        #region Events

        private async void MainForm_Shown(object sender,
            EventArgs e) {
            // The events are hooked here, after Load has finished restoring the controls, so the
            // handlers never see a half-restored form.
            mMapManager.MapPanned += MapManager_MapPanned;
            mMapManager.ViewQueueChanged += MapManager_ViewQueueChanged;

            mSnapshotManager.DataRefreshInitiated += SnapshotManager_DataRefreshInitiated;
            mSnapshotManager.DataRefreshProgress += SnapshotManager_DataRefreshProgress;
            mSnapshotManager.DataRefreshCompleted += SnapshotManager_DataRefreshCompleted;
            mSnapshotManager.DataRefreshError += SnapshotManager_DataRefreshError;

            if (mConfig.WindowMaximized) {
                WindowState = FormWindowState.Maximized;
            }

            // Starts the first download. Status, progress and results arrive through the snapshot
            // events hooked above.
            await mSnapshotManager.RefreshData();
        }

        private void MapManager_MapPanned(object sender, EventArgs e) {
            // The handler is detached while the selection is cleared, so panning deselects the
            // bookmark without re-applying it.
            CboMapBookmarks.SelectedIndexChanged -= CboMapBookmarks_SelectedIndexChanged;
            CboMapBookmarks.SelectedIndex = -1;
            CboMapBookmarks.SelectedIndex = -1;
            CboMapBookmarks.SelectedIndexChanged += CboMapBookmarks_SelectedIndexChanged;
        }

        private void MapManager_ViewQueueChanged(object sender, EventArgs e) {
            // The view queue can change off the UI thread, so the button update is marshalled back
            // onto it.
            if (this.InvokeRequired) {
                this.Invoke((MethodInvoker) delegate {
                    SetPrevNextViewButtonStates();
                });

                return;
            }

            SetPrevNextViewButtonStates();
        }

        private void SnapshotManager_DataRefreshInitiated(object sender, string server) {
            // Refresh stays disabled until DataRefreshCompleted or DataRefreshError enables it
            // again.
            BtnRefresh.Enabled = false;
            UpdateStatusLabel("Downloading data from " + server, false);
            UpdateDownloadProgressBar(0, true);
        }

        private void SnapshotManager_DataRefreshProgress(object sender, int percent) {
            UpdateDownloadProgressBar(percent, true);
        }

        private void SnapshotManager_DataRefreshCompleted(object sender, bool cancelled) {
            // On a cancelled download the grids are still repopulated and the map redrawn below.
            UpdateDownloadProgressBar(0, false);
            if (cancelled) {
                UpdateStatusLabel("Download cancelled", true);
            } else {
                UpdateStatusLabel(
                    $"Data last updated {mSnapshotManager.CurrentSnapshot.LastUpdated.ToShortDateString()} " +
                    $"{mSnapshotManager.CurrentSnapshot.LastUpdated.ToString("HH:mm")} GMT",
                    false);

                // Prefiled flight plans are not counted as connected pilots, and ATC excludes NONE,
                // ATIS and OBS entries, which have their own counts.
                var pilotCount = mSnapshotManager.CurrentSnapshot.Flights.Values.Count(x => !x.Prefile);
                // Example: 3 connected flights plus 1 prefile, and ATC entries of 2 controllers, 1
                // ATIS, 1 OBS and 1 NONE. This gives 3 pilots, 2 controllers, 1 ATIS and 1
                // observer, for 7 in total, since NONE is counted nowhere.
                var atcCount =
                    mSnapshotManager.CurrentSnapshot.Atc.Values.Count(
                        x => x.Facility != Facility.NONE && x.Facility != Facility.ATIS && x.Facility != Facility.OBS);
                var atisCount = mSnapshotManager.CurrentSnapshot.Atc.Values.Count(x => x.Facility == Facility.ATIS);
                var observerCount = mSnapshotManager.CurrentSnapshot.Atc.Values.Count(x => x.Facility == Facility.OBS);
                var totalCount = pilotCount + atcCount + atisCount + observerCount;
                // Singular forms are used only for a count of exactly 1, for example "1 ATIS" but
                // "2 ATISes".
                UpdateConnectionsLabel($"{totalCount} total connection{(totalCount == 1 ? "" : "s")} " +
                                       $"({pilotCount} pilot{(pilotCount == 1 ? "" : "s")}, {atcCount} controller{(atcCount == 1 ? "" : "s")}, " +
                                       $"{atisCount} ATIS{(atisCount == 1 ? "" : "es")}, {observerCount} observer{(observerCount == 1 ? "" : "s")})");
            }

            RepopulateAllGrids();
            mMapManager.UpdateDisplay(false, true);
            BtnRefresh.Enabled = true;
        }

        private void SnapshotManager_DataRefreshError(object sender, Brirevik.Quamerio.VatSpy.Snapshots.SnapshotRefreshErrorArgs args) {
            // Re-enables refresh and hides the progress bar, since no Completed event clears them
            // after an error.
            BtnRefresh.Enabled = true;
            UpdateDownloadProgressBar(0, false);
            ShowRefreshError(args);
        }

        #endregion

        #region Data Refresh

        /// <summary>
        /// Re-invokes itself on the UI thread when raised from elsewhere.
        /// </summary>
        private void ShowRefreshError(Brirevik.Quamerio.VatSpy.Snapshots.SnapshotRefreshErrorArgs args) {
            if (this.InvokeRequired) {
                this.Invoke((MethodInvoker) delegate { ShowRefreshError(args); });
                return;
            }

            // A modal dialog may follow, so the right-button release can land outside the map.
            // Ending any pan here keeps mPanningMap from staying set.
            if (mPanningMap) {
                mPanningMap = false;
                Cursor.Current = Cursors.Default;
            }
            switch (args.Type) {
                // No servers only updates the status line. Network and stale-data errors also show
                // a modal dialog from the factory and dispose it after it closes. Any other error
                // type leaves the UI unchanged.
                case Brirevik.Quamerio.VatSpy.Snapshots.SnapshotRefreshErrorType.NoServers:
                    UpdateStatusLabel("No data servers found!", true);
                    break;
                case Brirevik.Quamerio.VatSpy.Snapshots.SnapshotRefreshErrorType.Network:
                    UpdateStatusLabel("Error downloading data!", true);
                    var networkForm = mFormFactory.CreateRefreshErrorForm(args);
                    networkForm.ShowDialog(this);
                    networkForm.Dispose();
                    break;
                case Brirevik.Quamerio.VatSpy.Snapshots.SnapshotRefreshErrorType.StaleData:
                    UpdateStatusLabel("Data file is out of date!", true);
                    var staleForm = mFormFactory.CreateRefreshErrorForm(args);
                    staleForm.ShowDialog(this);
                    staleForm.Dispose();
                    break;
            }
        }

        #endregion

        #region UI Update

        /// <summary>
        /// Shows errors in red and other messages in the normal control text colour, marshalling to
        /// the UI thread first if needed.
        /// </summary>
        private void UpdateStatusLabel(string message, bool error) {
            if (InvokeRequired) {
                Invoke((MethodInvoker) (() => UpdateStatusLabel(message, error)));
                return;
            }

            LblStatus.ForeColor = error ? Color.Red : Color.FromKnownColor(KnownColor.ControlText);
            LblStatus.Text = message;
        }

        private void UpdateConnectionsLabel(string message) {
            if (InvokeRequired) {
                Invoke((MethodInvoker) (() => UpdateConnectionsLabel(message)));
                return;
            }

            LblConnections.Text = message;
        }

        /// <summary>
        /// Any exception is swallowed, such as a percent outside the bar's range, so a progress
        /// update never fails the caller.
        /// </summary>
        private void UpdateDownloadProgressBar(int percent, bool visible) {
            try {
                if (InvokeRequired) {
                    Invoke((MethodInvoker) (() => UpdateDownloadProgressBar(percent, visible)));
                    return;
                }
                ProgMain.Value = percent;
                ProgMain.Visible = visible;
            } catch {
                // Ignore if it doesn't work
            }
        }

        #endregion

        private void TabControlMain_SelectedIndexChanged(object sender, EventArgs e) {
            if (!mFormLoading) {
                // The tab index is only persisted after loading, so restoring the saved tab in
                // MainForm_Load cannot write it back.
                mConfig.LastVisibleTab = TabControlMain.SelectedIndex;
            }
            // The coordinates label is shown only on the tab whose Text is "Map". This check uses
            // the tab's Text, while SetToolbarEnabledStates matches on its Name.
            LblMouseCoords.Visible = TabControlMain.SelectedTab.Text == "Map";
            SetToolbarEnabledStates();
        }
    }
}
