/*
 * Runs the startup splash screen. It chains the loading steps through manager events: fetching the
 * server list, then loading the data files, then initializing the map, showing the main form and
 * finally closing itself. Once the form is shown, it subscribes to the SnapshotManager,
 * DataManager and MapManager singletons and starts the chain with FetchDataServers. Each
 * completion handler starts the next step. The handlers may run off the UI thread, so label
 * updates, closing and showing the main form go through Invoke wrappers. A data or coastline load
 * error sets VATSpy.Exit before closing, which tells the application context to shut down.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace VATSpy
{
    public partial class StartupForm : Form
    {
        /// <summary>
        /// Main form created by the application context. It is shown once coastline data has
        /// loaded, and its taoMain control is handed to MapManager.
        /// </summary>
        private MainForm mMainForm;

        public StartupForm(MainForm mainForm)
        {
            InitializeComponent();
            mMainForm = mainForm;
        }

        private void StartupForm_Load(object sender, EventArgs e)
        {
            // Resizes the client area to the background image, overriding the designer's 379x133.
            // For example, a 400x150 image gives a 400x150 borderless window.
            this.ClientSize = new System.Drawing.Size(this.BackgroundImage.Width, this.BackgroundImage.Height);
            // Builds the text from the running assembly's version plus the suffix constant, so
            // version 1.0.3009.3782 appears as "Ver 1.0.3009.3782" followed by the suffix.
            this.lblVersion.Text = string.Format("Ver {0}{1}", Assembly.GetExecutingAssembly().GetName().Version, VATSpy.BETA_VERSION_SUFFIX);
        }

        private void StartupForm_Shown(object sender, EventArgs e)
        {
            // Subscribing happens in Shown, after the form and its handle exist, because the
            // Invoke calls in the handlers need a window handle. It also happens before
            // FetchDataServers so the initiated event is not missed.
            SnapshotManager.Instance.ServerListFetchInitiated += new ServerListFetchInitiatedEventHandler(SnapshotManager_ServerListFetchInitiated);
            SnapshotManager.Instance.ServerListFetchCompleted += new ServerListFetchCompletedEventHandler(SnapshotManager_ServerListFetchCompleted);
            SnapshotManager.Instance.ServerListFetchError += new ServerListFetchErrorEventHandler(SnapshotManager_ServerListFetchError);
            DataManager.Instance.DataLoadStatus += new DataLoadStatusEventHandler(DataManager_DataLoadStatus);
            DataManager.Instance.DataLoadCompleted += new DataLoadCompletedEventHandler(DataManager_DataLoadCompleted);
            DataManager.Instance.DataLoadError += new DataLoadErrorEventHandler(DataManager_DataLoadError);
            MapManager.Instance.CoastlineDataLoadInitiated += new CoastlineDataLoadInitiatedEventHandler(MapManager_CoastlineDataLoadInitiated);
            MapManager.Instance.CoastlineDataLoadCompleted += new CoastlineDataLoadCompletedEventHandler(MapManager_CoastlineDataLoadCompleted);
            MapManager.Instance.CoastlineDataLoadError += new CoastlineDataLoadErrorEventHandler(MapManager_CoastlineDataLoadError);
            MapManager.Instance.StaticDLGenInitiated += new StaticDLGenInitiatedEventHandler(MapManager_StaticDLGenInitiated);
            MapManager.Instance.StaticDLGenCompleted += new StaticDLGenCompletedEventHandler(MapManager_StaticDLGenCompleted);
            MapManager.Instance.TessellationInitiated += new TessellationInitiatedEventHandler(MapManager_TessellationInitiated);
            MapManager.Instance.TessellationCompleted += new TessellationCompletedEventHandler(MapManager_TessellationCompleted);
            SnapshotManager.Instance.FetchDataServers();
        }

        private void SnapshotManager_ServerListFetchInitiated()
        {
            UpdateStatusLabel("Downloading server list...");
        }
        private void SnapshotManager_ServerListFetchCompleted(int serverCount)
        {
            UpdateStatusLabel(string.Format("{0} server(s) found", serverCount));
            // On success, loading moves on to the local data files.
            DataManager.Instance.LoadData(VATSpy.DataPath);
        }
        private void SnapshotManager_ServerListFetchError(string error)
        {
            string errorMessage = string.Format("The following error occurred while downloading the server list:\r\n\r\n{0}\r\n\r\n{1} will not be able to download any data until this problem is corrected. If your network requires the use of a proxy server, enter the proxy server information in the {2} settings window and restart.", error, Application.ProductName, Application.ProductName);
            MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // A failed server list download is reported, but startup still goes on to load the
            // local data files.
            DataManager.Instance.LoadData(VATSpy.DataPath);
        }
        private void DataManager_DataLoadStatus(string dataType)
        {
            UpdateStatusLabel("Parsing data: " + dataType);
        }
        private void DataManager_DataLoadCompleted()
        {
            // Map initialization starts only after the data files have loaded, and it works on the
            // main form's taoMain control.
            MapManager.Instance.Init(VATSpy.DataPath, mMainForm.taoMain);
        }
        private void DataManager_DataLoadError(string error)
        {
            string errorMessage = "The following error occurred while attempting to load the data files:\n\n" + error;
            MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            VATSpy.Exit = true;
            CloseForm();
        }
        private void MapManager_CoastlineDataLoadInitiated()
        {
            UpdateStatusLabel("Loading coastline data...");
        }
        private void MapManager_CoastlineDataLoadCompleted()
        {
            UpdateStatusLabel("Initializing OpenGL...");
            // The main form appears once coastline data is in, while the splash stays open until
            // tessellation completes.
            ShowMainForm();
        }
        private void MapManager_CoastlineDataLoadError(string error)
        {
            string errorMessage = "The following error occurred while attempting to load the world map data file:\n\n" + error;
            MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            VATSpy.Exit = true;
            CloseForm();
        }
        private void MapManager_StaticDLGenInitiated()
        {
            UpdateStatusLabel("Generating OpenGL display lists...");
        }
        private void MapManager_StaticDLGenCompleted()
        {
            UpdateStatusLabel("Done.");
        }
        private void MapManager_TessellationInitiated()
        {
            UpdateStatusLabel("Tessellating polygons...");
        }
        private void MapManager_TessellationCompleted()
        {
            // Tessellation completing is the normal end of startup; closing here leaves the
            // already shown main form running.
            CloseForm();
        }


        private delegate void UpdateStatusLabelDG(string message);
        /// <summary>
        /// When called from another thread, this re-enters itself through a synchronous Invoke, so
        /// the caller waits until the label is set. On the UI thread, DoEvents lets the splash
        /// repaint between loading steps.
        /// </summary>
        private void UpdateStatusLabel(string message)
        {
            if (this.lblStatus.InvokeRequired)
            {
                UpdateStatusLabelDG cb = new UpdateStatusLabelDG(this.UpdateStatusLabel);
                this.Invoke(cb, new object[] { message });
            }
            else
            {
                this.lblStatus.Text = message;
                Application.DoEvents();
            }
        }
        private delegate void CloseFormDG();
        /// <summary>
        /// Closing raises the application context's FormClosed handler, which checks VATSpy.Exit.
        /// </summary>
        private void CloseForm()
        {
            if (this.InvokeRequired)
            {
                CloseFormDG cb = new CloseFormDG(this.CloseForm);
                this.Invoke(cb);
            }
            else
            {
                Close();
            }
        }
        private delegate void ShowMainFormDG();
        /// <summary>
        /// Uses the same Invoke pattern so the main form is always shown from the splash form's UI
        /// thread.
        /// </summary>
        private void ShowMainForm()
        {
            if (this.InvokeRequired)
            {
                ShowMainFormDG cb = new ShowMainFormDG(ShowMainForm);
                this.Invoke(cb);
            }
            else
            {
                mMainForm.Show();
            }
        }

    }
}
