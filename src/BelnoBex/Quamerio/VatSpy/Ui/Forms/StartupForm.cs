/*
 * Runs the startup splash, which reports progress in a status label while it chains the loading
 * steps. The Shown handler awaits, in order, an optional application update check, an optional
 * data file update and a server URL fetch. From there, events drive the rest. The URL fetch
 * outcome triggers the data load, and a finished data load initializes the map manager. A loaded
 * coastline shows the main form, and a finished tessellation closes the splash. The UI helpers
 * check InvokeRequired and re-enter themselves through Invoke, so the managers may raise their
 * events from any thread.
 */
namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    using System;
    using System.Drawing;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using BelnoBex.Quamerio.VatSpy.Config;
    using BelnoBex.Quamerio.VatSpy.Core;
    using BelnoBex.Quamerio.VatSpy.Data;
    using BelnoBex.Quamerio.VatSpy.Ui.Map;
    using BelnoBex.Quamerio.VatSpy.Snapshots;

    /// <summary>
    /// Borderless splash window whose only controls are the status label and the version label.
    /// </summary>
    public class StartupForm : Form
    {
        /// <summary>
        /// Shown once the coastline data has loaded, and supplies the control handed to the map
        /// manager's initialization.
        /// </summary>
        private readonly MainForm mMainForm;
        private readonly IVatSpyConfig mConfig;
        private readonly IApplicationUpdateManager mApplicationUpdateManager;
        private readonly IDataUpdateManager mDataUpdateManager;
        private readonly IDataManager mDataManager;
        private readonly IMapManager mMapManager;
        private readonly ISnapshotManager mSnapshotManager;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LblStatus;
        private System.Windows.Forms.Label LblVersion;

        /// <summary>
        /// InitializeComponent runs before the subscriptions, so LblStatus already exists by the
        /// time any handler can reach UpdateStatusLabel.
        /// </summary>
        public StartupForm(MainForm mainForm, IVatSpyConfig config, IApplicationUpdateManager applicationUpdateManager, IDataUpdateManager dataUpdateManager, IDataManager dataManager, IMapManager mapManager, ISnapshotManager snapshotManager)
        {
            mMainForm = mainForm;
            mConfig = config;
            mApplicationUpdateManager = applicationUpdateManager;
            mDataUpdateManager = dataUpdateManager;
            mDataManager = dataManager;
            mMapManager = mapManager;
            mSnapshotManager = snapshotManager;

            InitializeComponent();

            // These data update events only change the status text.
            mDataUpdateManager.MainDataDownloadStarted += DataUpdateManager_MainDataDownloadStarted;
            mDataUpdateManager.FirBoundaryDataDownloadStarted += DataUpdateManager_FirBoundaryDataDownloadStarted;

            // Completion and error both go on to LoadData, so a failed server list download does
            // not halt startup.
            mSnapshotManager.UrlFetchInitiated += SnapshotManager_UrlFetchInitiated;
            mSnapshotManager.UrlFetchCompleted += SnapshotManager_UrlFetchCompleted;
            mSnapshotManager.UrlFetchError += SnapshotManager_UrlFetchError;

            mDataManager.DataLoadStatus += DataManager_DataLoadStatus;
            mDataManager.DataLoadCompleted += DataManager_DataLoadCompleted;
            mDataManager.DataLoadError += DataManager_DataLoadError;

            // Coastline completion shows the main form, and tessellation completion closes this
            // splash.
            mMapManager.CoastlineDataLoadInitiated += MapManager_CoastlineDataLoadInitiated;
            mMapManager.CoastlineDataLoadCompleted += MapManager_CoastlineDataLoadCompleted;
            mMapManager.CoastlineDataLoadError += MapManager_CoastlineDataLoadError;
            mMapManager.StaticDisplayListGenInitiated += MapManager_StaticDisplayListGenInitiated;
            mMapManager.StaticDisplayListGenCompleted += MapManager_StaticDisplayListGenCompleted;
            mMapManager.TessellationInitiated += MapManager_TessellationInitiated;
            mMapManager.TessellationCompleted += MapManager_TessellationCompleted;
        }

        private void StartupForm_Load(object sender, EventArgs e)
        {
            // Fits the client area to the background image, which replaces the designer's fixed
            // 379x133 size.
            ClientSize = new Size(BackgroundImage.Width, BackgroundImage.Height);
            // Replaces the designer's placeholder text with the assembly's product version.
            LblVersion.Text = "Version " + Application.ProductVersion;
        }

        /// <summary>
        /// This is async void because it is an event handler. Each step is awaited, so a later step
        /// starts only after the earlier one finishes.
        /// </summary>
        private async void StartupForm_Shown(object sender, EventArgs e)
        {
            if (mConfig.CheckForUpdates)
            {
                UpdateStatusLabel("Checking for new version...");
                await UpdateApplication();
                // Application.ExitThread disposes this form once the installer has started.
                if (IsDisposed) return;
            }

            if (mConfig.AutoUpdateDataFiles)
            {
                UpdateStatusLabel("Checking for data updates...");
                await UpdateDataFiles();
            }

            // The remaining startup work continues through the snapshot, data and map events
            // raised after this call.
            await mSnapshotManager.FetchUrls();
        }

        /// <summary>
        /// Failures are reported and swallowed, so startup carries on to the data update unless the
        /// installer was launched.
        /// </summary>
        private async Task UpdateApplication()
        {
            try
            {
                var versionInfo = await mApplicationUpdateManager.CheckForNewVersion();

                // A null result means no newer version was found, and nothing is asked.
                if (versionInfo != null)
                {
                    var message = "Version " + versionInfo.LatestVersion + " of " + Application.ProductName + " is available for download.\r\n\r\nWould you like to download and install it now?";
                    // Yes is the default button.
                    var result = MessageBox.Show(this, message, "Newer version available", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    if (result == DialogResult.Yes)
                    {
                        UpdateStatusLabel("Downloading new version...");

                        // Awaits the download and receives the local path of the file to run.
                        var msiFilePath = await mApplicationUpdateManager.DownloadNewVersion(versionInfo.DownloadUrl);

                        System.Diagnostics.Process.Start(msiFilePath);
                        // Ends this thread's message loop once the installer has been started,
                        // which stops the startup sequence.
                        Application.ExitThread();
                    }
                }
            }
            catch (Exception ex)
            {
                // An error from the check or the download lands here. After the message, startup
                // continues as if no update existed.
                ShowError("The following error occurred while checking for a new version of " + Application.ProductName + ":\n\n" + ex.Message);
            }
        }

        private async Task UpdateDataFiles()
        {
            try
            {
                // The download-started events raised during this call update the status label.
                await mDataUpdateManager.CheckForNewDataFiles();
            }
            catch (Exception ex)
            {
                // The message states that the older files stay in use, and startup proceeds.
                ShowError("The following error occurred while updating the " + Application.ProductName + " data files:\n\n" + ex.Message + "\n\n" + Application.ProductName + " will use the older versions of the data files.");
            }
        }

        private void DataUpdateManager_MainDataDownloadStarted(object sender, EventArgs e)
        {
            UpdateStatusLabel("Downloading new version of VATSpy.dat...");
        }

        private void DataUpdateManager_FirBoundaryDataDownloadStarted(object sender, EventArgs e)
        {
            UpdateStatusLabel("Downloading new version of FIRBoundaries.dat...");
        }

        private void SnapshotManager_UrlFetchInitiated(object sender, EventArgs e)
        {
            UpdateStatusLabel("Downloading server list...");
        }

        /// <summary>
        /// A count of 3 shows "3 server(s) found". Data parsing then begins.
        /// </summary>
        private void SnapshotManager_UrlFetchCompleted(object sender, int serverCount)
        {
            UpdateStatusLabel(string.Format("{0} server(s) found", serverCount));
            mDataManager.LoadData();
        }

        private void SnapshotManager_UrlFetchError(object sender, string error)
        {
            // After the message, LoadData still runs, so startup continues even without a server
            // list.
            ShowError("The following error occurred while downloading the server list:\n\n" + error + "\n\n" + Application.ProductName + " will not be able to download any data until this problem is corrected. If your network requires the use of a proxy server, enter the proxy server information in the " + Application.ProductName + " settings window and restart.");
            mDataManager.LoadData();
        }

        private void DataManager_DataLoadStatus(object sender, string dataType)
        {
            UpdateStatusLabel("Parsing data: " + dataType);
        }

        private void DataManager_DataLoadCompleted(object sender, EventArgs e)
        {
            // Starts map setup. The map manager then raises the coastline, display list and
            // tessellation events handled below.
            mMapManager.Init(mMainForm.TaoMain);
        }

        private void DataManager_DataLoadError(object sender, string error)
        {
            ShowError("The following error occurred while attempting to load the data files:\n\n" + error);
            // A data load failure ends the splash after the message is dismissed.
            CloseForm();
        }

        private void MapManager_CoastlineDataLoadInitiated(object sender, EventArgs e)
        {
            UpdateStatusLabel("Loading coastline data...");
        }

        private void MapManager_CoastlineDataLoadCompleted(object sender, EventArgs e)
        {
            UpdateStatusLabel("Initializing OpenGL...");
            // The main form appears while the splash stays up, showing display list and
            // tessellation progress until tessellation finishes.
            ShowMainForm();
        }

        private void MapManager_CoastlineDataLoadError(object sender, string error)
        {
            ShowError("The following error occurred while attempting to load the world map data file:\n\n" + error);
            CloseForm();
        }

        private void MapManager_StaticDisplayListGenInitiated(object sender, EventArgs e)
        {
            UpdateStatusLabel("Generating OpenGL display lists...");
        }

        private void MapManager_StaticDisplayListGenCompleted(object sender, EventArgs e)
        {
            // This is not the end of startup; the splash closes only when tessellation completes.
            UpdateStatusLabel("Done.");
        }

        private void MapManager_TessellationInitiated(object sender, EventArgs e)
        {
            UpdateStatusLabel("Tessellating polygons...");
        }

        private void MapManager_TessellationCompleted(object sender, EventArgs e)
        {
            // Closing the splash is the final step of the startup chain.
            CloseForm();
        }

        /// <summary>
        /// Invoke runs synchronously, so a background caller blocks until the user dismisses the
        /// box. The box is owned by this form.
        /// </summary>
        private void ShowError(string message)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { ShowError(message); }));
                return;
            }

            MessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void UpdateStatusLabel(string message)
        {
            // The label and the form share a thread, so invoking on the form is enough.
            if(LblStatus.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdateStatusLabel(message); }));
                return;
            }

            LblStatus.Text = message;
            // Pumps pending messages so the new text paints even while the UI thread is busy in a
            // long handler.
            Application.DoEvents();
        }

        /// <summary>
        /// Marshals onto the UI thread before closing, because data and map errors and tessellation
        /// completion may arrive from another thread.
        /// </summary>
        private void CloseForm()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { CloseForm(); }));
                return;
            }

            Close();
        }

        /// <summary>
        /// The main form is created on the UI thread, so Show is marshalled there.
        /// </summary>
        private void ShowMainForm()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { ShowMainForm(); }));
                return;
            }

            mMainForm.Show();
        }

        /// <summary>
        /// Disposes the designer component container when it exists, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Places transparent white labels over the background image on a borderless, centered form
        /// without a control box, and hooks Load and Shown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupForm));
            this.LblStatus = new System.Windows.Forms.Label();
            this.LblVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // LblStatus
            this.LblStatus.BackColor = System.Drawing.Color.Transparent;
            this.LblStatus.ForeColor = System.Drawing.Color.White;
            this.LblStatus.Location = new System.Drawing.Point(3, 112);
            this.LblStatus.Name = "LblStatus";
            this.LblStatus.Size = new System.Drawing.Size(373, 16);
            this.LblStatus.TabIndex = 1;
            this.LblStatus.Text = "Starting...";
            this.LblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // LblVersion
            this.LblVersion.BackColor = System.Drawing.Color.Transparent;
            this.LblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblVersion.ForeColor = System.Drawing.Color.White;
            this.LblVersion.Location = new System.Drawing.Point(243, 90);
            this.LblVersion.Name = "LblVersion";
            this.LblVersion.Size = new System.Drawing.Size(126, 12);
            this.LblVersion.TabIndex = 2;
            this.LblVersion.Text = "Ver 1.0.3009.3782";
            this.LblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // StartupForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(379, 133);
            this.ControlBox = false;
            this.Controls.Add(this.LblVersion);
            this.Controls.Add(this.LblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartupForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StartupForm";
            this.Shown += new System.EventHandler(this.StartupForm_Shown);
            this.Load += new System.EventHandler(this.StartupForm_Load);
            this.ResumeLayout(false);
        }
    }
}
