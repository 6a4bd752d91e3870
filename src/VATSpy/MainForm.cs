/*
 * Declares MainForm's fixed zoom values and its control fields: a status strip, a toolbar, and a
 * tab control whose pages hold an OpenGL map control and data grids. It also holds the mouse and
 * window state the map keeps between events. Dispose ends the map control's rendering contexts
 * before the shared component container is released.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VATSpy
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Two fixed zoom values, 0.2 and 0.08; as const fields their values are copied into every
        /// place that reads them.
        /// </summary>
        private const double SHOW_FLIGHT_ON_MAP_ZOOM = 0.2;
        private const double SHOW_AIRPORT_ON_MAP_ZOOM = 0.08;

        // SimRoutes HTTP header auth keys, stored as long values
        private const long SIMROUTES_PRIVATE_KEY1 = 0L; // placeholder
        private const long SIMROUTES_PRIVATE_KEY2 = 0L; // placeholder

        // Components
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The status strip carries three labels: mouse coordinates, status text and connections,
        /// plus a progress bar on the toolbar.
        /// </summary>
        private StatusStrip statMain;
        private ToolStripStatusLabel lblMouseCoords;
        private ToolStripStatusLabel lblStatus;
        private ToolStripStatusLabel lblConnections;
        /// <summary>
        /// One tab control hosts eight pages: the map, controllers, flights, country, FIR, airport,
        /// filtered and servers.
        /// </summary>
        private TabControl tabControlMain;
        private TabPage tabPageMap;
        /// <summary>
        /// This is the only public control here, so code outside the form can reach the OpenGL map
        /// surface directly.
        /// </summary>
        public Tao.Platform.Windows.SimpleOpenGlControl taoMain;
        private TabPage tabPageControllers;
        private TabPage tabPageFlights;
        private TabPage tabPageCountry;
        private TabPage tabPageFIR;
        private TabPage tabPageAirport;
        private TabPage tabPageFiltered;
        private TabPage tabPageServers;
        private DataGridView dgNetworkServers;
        private ToolStrip toolStripMain;
        private ToolStripButton btnRefresh;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnHelp;
        private ToolStripProgressBar progMain;
        /// <summary>
        /// Each split container pairs two grouped grids, such as controllers over observers, so the
        /// two lists share one tab.
        /// </summary>
        private SplitContainer splitControllers;
        private GroupBox grpControllers;
        private DataGridView dgControllers;
        private GroupBox grpObservers;
        private DataGridView dgObservers;
        private ToolStripButton btnStop;
        private ToolStripButton btnToggleAutoRefresh;
        private ToolStripComboBox cboFavorites;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripComboBox cboFilters;
        private ToolStripComboBox cboMapBookmarks;
        private ToolStripButton btnSettings;
        private ToolStripButton btnAddFavorite;
        private ToolStripButton btnAddFilter;
        private ToolStripButton btnAddMapBookmark;
        private ToolStripTextBox txtJump;
        private ToolStripButton btnGoJump;
        private ToolStripButton btnClearMapMarkings;
        private ToolStripButton btnHighlightFiltered;
        private ToolStripButton btnShowFlights;
        private ToolStripButton btnShowATC;
        private ToolStripButton btnShowFIRs;
        private ToolStripButton btnShowInactiveAirports;
        private SplitContainer splitCountry;
        private GroupBox grpCountryControllers;
        private DataGridView dgCountryControllers;
        private GroupBox grpCountryFlights;
        private DataGridView dgCountryFlights;
        private SplitContainer splitFIR;
        private GroupBox grpFIRControllers;
        private DataGridView dgFIRControllers;
        private GroupBox grpFIRFlights;
        private DataGridView dgFIRFlights;
        private SplitContainer splitAirport;
        private GroupBox grpAirportControllers;
        private DataGridView dgAirportControllers;
        /// <summary>
        /// The airport page nests a second split inside the first, so the airport controllers,
        /// departures and arrivals grids each get a pane.
        /// </summary>
        private SplitContainer splitAirportFlights;
        private SplitContainer splitFiltered;
        private GroupBox grpFilteredControllers;
        private DataGridView dgFilteredControllers;
        private GroupBox grpFilteredFlights;
        private DataGridView dgFilteredFlights;
        private ToolStripButton btnShowFlightCallsigns;
        private GroupBox grpFlights;
        private DataGridView dgFlights;
        private GroupBox grpAirportDepartures;
        private DataGridView dgAirportDepartures;
        private GroupBox grpAirportArrivals;
        private DataGridView dgAirportArrivals;
        private ToolStripButton btnShowStaffedAirports;
        /// <summary>
        /// List box for matches to the text typed in the jump box.
        /// </summary>
        private ListBox lstJumpMatches;
        /// <summary>
        /// Tray icon with a context menu of Restore and Exit entries.
        /// </summary>
        private NotifyIcon trayIcon;
        private ContextMenuStrip mnuTrayIcon;
        private ToolStripMenuItem mnuRestore;
        private ToolStripMenuItem mnuExit;
        private ToolStripButton btnPreviousView;
        private ToolStripButton btnNextView;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnShowUnstaffedAirports;
        private ToolStripButton btnShowOpsCounts;
        private ToolStripButton btnShowFIRLabels;
        private ToolStripButton btnMETARPanel;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton btnWorldView;

        // Mouse state on the map
        private bool mPanningMap = false;
        private bool mZoomingMap = false;
        private bool mCancelContextMenu = false;
        private Point mLastMouseLoc = new Point(0, 0);
        /// <summary>
        /// Window state kept for later use, starting as Normal.
        /// </summary>
        private FormWindowState mPrevWindowState = FormWindowState.Normal;
        private bool mJustZoomed = false;
        /// <summary>
        /// Managed cleanup runs only when disposing is true and the container exists. In that case
        /// the OpenGL contexts are destroyed first, while the map control still exists, and then
        /// the container is disposed. The base Form cleanup runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                taoMain.DestroyContexts();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
