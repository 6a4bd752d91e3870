/*
 * Edits the application's configuration in a modal dialog: refresh timing, map detail levels,
 * proxy settings, map fonts and colours, plus deleting or editing saved favorites, filters and
 * bookmarks. SettingsForm_Load copies the config into the controls. Pending edits are then held in
 * the controls themselves and in five Font fields until ApplySettings writes them back and
 * notifies the map manager and the proxy configurator. The Apply button's Enabled state serves as
 * the pending-changes flag: the setting-change handlers set it, ApplySettings clears it, and OK
 * applies only while it is set. Both OK and Apply run the proxy validation before writing
 * anything, but list deletions and filter edits skip this path and take effect at once through the
 * owning MainForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Ui.Map;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    /// <summary>
    /// Settings dialog.
    /// </summary>
    public class SettingsForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox grpMisc;
        private Label label1;
        private NumericUpDown spinRefreshInterval;
        private Label label2;
        private NumericUpDown spinMaxDataAge;
        private GroupBox grpMapDisplay;
        private Label label3;
        private TrackBar trkWaterDetailLevel;
        private Label lblWaterDetailLevel;
        private Label lblIslandDetailLevel;
        private Label label5;
        private TrackBar trkIslandDetailLevel;
        private GroupBox grpManageLists;
        private ComboBox cboMapBookmarks;
        private ComboBox cboFilters;
        private ComboBox cboFavorites;
        private Label label8;
        private Label label7;
        private Label label6;
        private Button btnDeleteBookmark;
        private Button btnDeleteFilter;
        private Button btnDeleteFavorite;
        private GroupBox grpMapColors;
        private Button btnCancel;
        private Button btnApply;
        private Button btnColorSea;
        private Button btnColorUIR;
        private Button btnColorStaffedFIR;
        private Button btnColorUnstaffedFIR;
        private Button btnColorCoastline;
        private Button btnColorLand;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label9;
        private Button btnColorDepDestLines;
        private Button btnColorFlightHighlight;
        private Button btnColorFlightCallsign;
        private Button btnColorFlightSymbol;
        private Button btnColorAirportLabel;
        private Button btnColorApproachCircle;
        private Label label14;
        private Label label20;
        private Label label19;
        private Label label18;
        private Label label17;
        private Label label16;
        private Label label15;
        private Button btnOK;
        private Button btnRestoreDefaults;
        private Label label4;
        private Label label22;
        private Label label21;
        private Button btnEditFilter;
        private GroupBox grpProxy;
        private Label label23;
        private CheckBox chkUseProxy;
        private TextBox txtProxyAddress;
        private Label label24;
        private GroupBox grpProxyAuth;
        private TextBox txtProxyPassword;
        private TextBox txtProxyUser;
        private Label label25;
        private Label label26;
        private GroupBox grpFonts;
        private Button btnMapFontStaffedATC;
        private Button btnMapFontUnstaffedATC;
        private Label label31;
        private Label label30;
        private Label label29;
        private Label label28;
        private Label label27;
        private Button btnMapFontPopupText;
        private Button btnMapFontAircraft;
        private Button btnMapFontAirports;
        private Panel pnlProxyAddress;
        private TextBox txtProxyPort;
        /// <summary>
        /// The five font fields are replaced whole on Load, on Restore Defaults and when a font
        /// dialog closes with OK. The buttons' own Font properties stay at the designer's small
        /// sans-serif, and only their captions change.
        /// </summary>
        private Font mMapFontUnstaffedATC;
        private Font mMapFontStaffedATC;
        private Font mMapFontAirports;
        private Font mMapFontAircraft;
        private Font mMapFontPopupText;
        private CheckBox chkUseDefaultProxy;
        /// <summary>
        /// Read on Load and written by ApplySettings. Custom colours and list deletions are also
        /// written to it outside ApplySettings.
        /// </summary>
        private readonly IVatSpyConfig mConfig;
        /// <summary>
        /// Told about colour and font changes only at the end of ApplySettings.
        /// </summary>
        private readonly IMapManager mMapManager;
        /// <summary>
        /// Asked to reconfigure only at the end of ApplySettings, after the proxy fields have been
        /// written.
        /// </summary>
        private readonly IProxyConfigurator mProxyConfigurator;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the disposing path releases the components container. When disposing is false,
            // managed objects are left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpMisc = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.spinMaxDataAge = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.spinRefreshInterval = new System.Windows.Forms.NumericUpDown();
            this.grpMapDisplay = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lblIslandDetailLevel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.trkIslandDetailLevel = new System.Windows.Forms.TrackBar();
            this.lblWaterDetailLevel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.trkWaterDetailLevel = new System.Windows.Forms.TrackBar();
            this.grpManageLists = new System.Windows.Forms.GroupBox();
            this.btnEditFilter = new System.Windows.Forms.Button();
            this.btnDeleteBookmark = new System.Windows.Forms.Button();
            this.btnDeleteFilter = new System.Windows.Forms.Button();
            this.btnDeleteFavorite = new System.Windows.Forms.Button();
            this.cboMapBookmarks = new System.Windows.Forms.ComboBox();
            this.cboFilters = new System.Windows.Forms.ComboBox();
            this.cboFavorites = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.grpMapColors = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnColorDepDestLines = new System.Windows.Forms.Button();
            this.btnColorFlightHighlight = new System.Windows.Forms.Button();
            this.btnColorFlightCallsign = new System.Windows.Forms.Button();
            this.btnColorFlightSymbol = new System.Windows.Forms.Button();
            this.btnColorAirportLabel = new System.Windows.Forms.Button();
            this.btnColorApproachCircle = new System.Windows.Forms.Button();
            this.btnColorUIR = new System.Windows.Forms.Button();
            this.btnColorStaffedFIR = new System.Windows.Forms.Button();
            this.btnColorUnstaffedFIR = new System.Windows.Forms.Button();
            this.btnColorCoastline = new System.Windows.Forms.Button();
            this.btnColorLand = new System.Windows.Forms.Button();
            this.btnColorSea = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnRestoreDefaults = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.grpProxy = new System.Windows.Forms.GroupBox();
            this.chkUseDefaultProxy = new System.Windows.Forms.CheckBox();
            this.pnlProxyAddress = new System.Windows.Forms.Panel();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.txtProxyPort = new System.Windows.Forms.TextBox();
            this.txtProxyAddress = new System.Windows.Forms.TextBox();
            this.grpProxyAuth = new System.Windows.Forms.GroupBox();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.txtProxyUser = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.chkUseProxy = new System.Windows.Forms.CheckBox();
            this.grpFonts = new System.Windows.Forms.GroupBox();
            this.btnMapFontPopupText = new System.Windows.Forms.Button();
            this.btnMapFontAircraft = new System.Windows.Forms.Button();
            this.btnMapFontAirports = new System.Windows.Forms.Button();
            this.btnMapFontStaffedATC = new System.Windows.Forms.Button();
            this.btnMapFontUnstaffedATC = new System.Windows.Forms.Button();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.grpMisc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinMaxDataAge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinRefreshInterval)).BeginInit();
            this.grpMapDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkIslandDetailLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkWaterDetailLevel)).BeginInit();
            this.grpManageLists.SuspendLayout();
            this.grpMapColors.SuspendLayout();
            this.grpProxy.SuspendLayout();
            this.pnlProxyAddress.SuspendLayout();
            this.grpProxyAuth.SuspendLayout();
            this.grpFonts.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpMisc
            // 
            this.grpMisc.Controls.Add(this.label2);
            this.grpMisc.Controls.Add(this.spinMaxDataAge);
            this.grpMisc.Controls.Add(this.label1);
            this.grpMisc.Controls.Add(this.spinRefreshInterval);
            this.grpMisc.Location = new System.Drawing.Point(8, 4);
            this.grpMisc.Name = "grpMisc";
            this.grpMisc.Size = new System.Drawing.Size(310, 81);
            this.grpMisc.TabIndex = 0;
            this.grpMisc.TabStop = false;
            this.grpMisc.Text = "Miscellaneous";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(50, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(241, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Minutes before information is considered outdated";
            // 
            // spinMaxDataAge
            // 
            this.spinMaxDataAge.Location = new System.Drawing.Point(11, 48);
            this.spinMaxDataAge.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.spinMaxDataAge.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.spinMaxDataAge.Name = "spinMaxDataAge";
            this.spinMaxDataAge.Size = new System.Drawing.Size(36, 20);
            this.spinMaxDataAge.TabIndex = 3;
            this.spinMaxDataAge.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.spinMaxDataAge.ValueChanged += new System.EventHandler(this.spinMaxDataAge_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Refresh interval in minutes";
            // 
            // spinRefreshInterval
            // 
            this.spinRefreshInterval.Location = new System.Drawing.Point(11, 20);
            this.spinRefreshInterval.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.spinRefreshInterval.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.spinRefreshInterval.Name = "spinRefreshInterval";
            this.spinRefreshInterval.Size = new System.Drawing.Size(36, 20);
            this.spinRefreshInterval.TabIndex = 0;
            this.spinRefreshInterval.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.spinRefreshInterval.ValueChanged += new System.EventHandler(this.spinRefreshInterval_ValueChanged);
            // 
            // grpMapDisplay
            // 
            this.grpMapDisplay.Controls.Add(this.label22);
            this.grpMapDisplay.Controls.Add(this.label21);
            this.grpMapDisplay.Controls.Add(this.lblIslandDetailLevel);
            this.grpMapDisplay.Controls.Add(this.label5);
            this.grpMapDisplay.Controls.Add(this.trkIslandDetailLevel);
            this.grpMapDisplay.Controls.Add(this.lblWaterDetailLevel);
            this.grpMapDisplay.Controls.Add(this.label3);
            this.grpMapDisplay.Controls.Add(this.trkWaterDetailLevel);
            this.grpMapDisplay.Location = new System.Drawing.Point(327, 4);
            this.grpMapDisplay.Name = "grpMapDisplay";
            this.grpMapDisplay.Size = new System.Drawing.Size(310, 135);
            this.grpMapDisplay.TabIndex = 3;
            this.grpMapDisplay.TabStop = false;
            this.grpMapDisplay.Text = "Map Display";
            // 
            // label22
            // 
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label22.Location = new System.Drawing.Point(94, 72);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(13, 10);
            this.label22.TabIndex = 7;
            this.label22.Text = "*";
            // 
            // label21
            // 
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label21.Location = new System.Drawing.Point(144, 19);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(13, 10);
            this.label21.TabIndex = 1;
            this.label21.Text = "*";
            // 
            // lblIslandDetailLevel
            // 
            this.lblIslandDetailLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIslandDetailLevel.AutoSize = true;
            this.lblIslandDetailLevel.Location = new System.Drawing.Point(253, 99);
            this.lblIslandDetailLevel.Name = "lblIslandDetailLevel";
            this.lblIslandDetailLevel.Size = new System.Drawing.Size(53, 13);
            this.lblIslandDetailLevel.TabIndex = 6;
            this.lblIslandDetailLevel.Text = "Very High";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Island detail level:";
            // 
            // trkIslandDetailLevel
            // 
            this.trkIslandDetailLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.trkIslandDetailLevel.LargeChange = 1;
            this.trkIslandDetailLevel.Location = new System.Drawing.Point(1, 87);
            this.trkIslandDetailLevel.Maximum = 5;
            this.trkIslandDetailLevel.Minimum = 1;
            this.trkIslandDetailLevel.Name = "trkIslandDetailLevel";
            this.trkIslandDetailLevel.Size = new System.Drawing.Size(252, 45);
            this.trkIslandDetailLevel.TabIndex = 5;
            this.trkIslandDetailLevel.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkIslandDetailLevel.Value = 2;
            this.trkIslandDetailLevel.ValueChanged += new System.EventHandler(this.trkIslandDetailLevel_ValueChanged);
            // 
            // lblWaterDetailLevel
            // 
            this.lblWaterDetailLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWaterDetailLevel.AutoSize = true;
            this.lblWaterDetailLevel.Location = new System.Drawing.Point(253, 46);
            this.lblWaterDetailLevel.Name = "lblWaterDetailLevel";
            this.lblWaterDetailLevel.Size = new System.Drawing.Size(53, 13);
            this.lblWaterDetailLevel.TabIndex = 3;
            this.lblWaterDetailLevel.Text = "Very High";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(141, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Lakes and rivers detail level:";
            // 
            // trkWaterDetailLevel
            // 
            this.trkWaterDetailLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.trkWaterDetailLevel.LargeChange = 1;
            this.trkWaterDetailLevel.Location = new System.Drawing.Point(1, 34);
            this.trkWaterDetailLevel.Maximum = 5;
            this.trkWaterDetailLevel.Minimum = 1;
            this.trkWaterDetailLevel.Name = "trkWaterDetailLevel";
            this.trkWaterDetailLevel.Size = new System.Drawing.Size(252, 45);
            this.trkWaterDetailLevel.TabIndex = 2;
            this.trkWaterDetailLevel.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkWaterDetailLevel.Value = 2;
            this.trkWaterDetailLevel.ValueChanged += new System.EventHandler(this.trkWaterDetailLevel_ValueChanged);
            // 
            // grpManageLists
            // 
            this.grpManageLists.Controls.Add(this.btnEditFilter);
            this.grpManageLists.Controls.Add(this.btnDeleteBookmark);
            this.grpManageLists.Controls.Add(this.btnDeleteFilter);
            this.grpManageLists.Controls.Add(this.btnDeleteFavorite);
            this.grpManageLists.Controls.Add(this.cboMapBookmarks);
            this.grpManageLists.Controls.Add(this.cboFilters);
            this.grpManageLists.Controls.Add(this.cboFavorites);
            this.grpManageLists.Controls.Add(this.label8);
            this.grpManageLists.Controls.Add(this.label7);
            this.grpManageLists.Controls.Add(this.label6);
            this.grpManageLists.Location = new System.Drawing.Point(8, 89);
            this.grpManageLists.Name = "grpManageLists";
            this.grpManageLists.Size = new System.Drawing.Size(310, 119);
            this.grpManageLists.TabIndex = 1;
            this.grpManageLists.TabStop = false;
            this.grpManageLists.Text = "Manage Favorites/Filters/Bookmarks";
            // 
            // btnEditFilter
            // 
            this.btnEditFilter.Location = new System.Drawing.Point(224, 52);
            this.btnEditFilter.Name = "btnEditFilter";
            this.btnEditFilter.Size = new System.Drawing.Size(36, 23);
            this.btnEditFilter.TabIndex = 5;
            this.btnEditFilter.Text = "Edit";
            this.btnEditFilter.UseVisualStyleBackColor = true;
            this.btnEditFilter.Click += new System.EventHandler(this.btnEditFilter_Click);
            // 
            // btnDeleteBookmark
            // 
            this.btnDeleteBookmark.Location = new System.Drawing.Point(224, 82);
            this.btnDeleteBookmark.Name = "btnDeleteBookmark";
            this.btnDeleteBookmark.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteBookmark.TabIndex = 9;
            this.btnDeleteBookmark.Text = "Delete";
            this.btnDeleteBookmark.UseVisualStyleBackColor = true;
            this.btnDeleteBookmark.Click += new System.EventHandler(this.ListDeleteButton_Click);
            // 
            // btnDeleteFilter
            // 
            this.btnDeleteFilter.Location = new System.Drawing.Point(263, 52);
            this.btnDeleteFilter.Name = "btnDeleteFilter";
            this.btnDeleteFilter.Size = new System.Drawing.Size(36, 23);
            this.btnDeleteFilter.TabIndex = 6;
            this.btnDeleteFilter.Text = "Del";
            this.btnDeleteFilter.UseVisualStyleBackColor = true;
            this.btnDeleteFilter.Click += new System.EventHandler(this.ListDeleteButton_Click);
            // 
            // btnDeleteFavorite
            // 
            this.btnDeleteFavorite.Location = new System.Drawing.Point(224, 22);
            this.btnDeleteFavorite.Name = "btnDeleteFavorite";
            this.btnDeleteFavorite.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteFavorite.TabIndex = 2;
            this.btnDeleteFavorite.Text = "Delete";
            this.btnDeleteFavorite.UseVisualStyleBackColor = true;
            this.btnDeleteFavorite.Click += new System.EventHandler(this.ListDeleteButton_Click);
            // 
            // cboMapBookmarks
            // 
            this.cboMapBookmarks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMapBookmarks.FormattingEnabled = true;
            this.cboMapBookmarks.Location = new System.Drawing.Point(97, 83);
            this.cboMapBookmarks.Name = "cboMapBookmarks";
            this.cboMapBookmarks.Size = new System.Drawing.Size(121, 21);
            this.cboMapBookmarks.Sorted = true;
            this.cboMapBookmarks.TabIndex = 8;
            // 
            // cboFilters
            // 
            this.cboFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFilters.FormattingEnabled = true;
            this.cboFilters.Location = new System.Drawing.Point(97, 53);
            this.cboFilters.Name = "cboFilters";
            this.cboFilters.Size = new System.Drawing.Size(121, 21);
            this.cboFilters.Sorted = true;
            this.cboFilters.TabIndex = 4;
            // 
            // cboFavorites
            // 
            this.cboFavorites.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFavorites.DropDownWidth = 200;
            this.cboFavorites.FormattingEnabled = true;
            this.cboFavorites.Location = new System.Drawing.Point(97, 23);
            this.cboFavorites.Name = "cboFavorites";
            this.cboFavorites.Size = new System.Drawing.Size(121, 21);
            this.cboFavorites.Sorted = true;
            this.cboFavorites.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(57, 57);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "Filters:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 87);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(87, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Map Bookmarks:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(41, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Favorites:";
            // 
            // grpMapColors
            // 
            this.grpMapColors.Controls.Add(this.label20);
            this.grpMapColors.Controls.Add(this.label19);
            this.grpMapColors.Controls.Add(this.label18);
            this.grpMapColors.Controls.Add(this.label17);
            this.grpMapColors.Controls.Add(this.label16);
            this.grpMapColors.Controls.Add(this.label15);
            this.grpMapColors.Controls.Add(this.label14);
            this.grpMapColors.Controls.Add(this.label13);
            this.grpMapColors.Controls.Add(this.label12);
            this.grpMapColors.Controls.Add(this.label11);
            this.grpMapColors.Controls.Add(this.label10);
            this.grpMapColors.Controls.Add(this.label9);
            this.grpMapColors.Controls.Add(this.btnColorDepDestLines);
            this.grpMapColors.Controls.Add(this.btnColorFlightHighlight);
            this.grpMapColors.Controls.Add(this.btnColorFlightCallsign);
            this.grpMapColors.Controls.Add(this.btnColorFlightSymbol);
            this.grpMapColors.Controls.Add(this.btnColorAirportLabel);
            this.grpMapColors.Controls.Add(this.btnColorApproachCircle);
            this.grpMapColors.Controls.Add(this.btnColorUIR);
            this.grpMapColors.Controls.Add(this.btnColorStaffedFIR);
            this.grpMapColors.Controls.Add(this.btnColorUnstaffedFIR);
            this.grpMapColors.Controls.Add(this.btnColorCoastline);
            this.grpMapColors.Controls.Add(this.btnColorLand);
            this.grpMapColors.Controls.Add(this.btnColorSea);
            this.grpMapColors.Location = new System.Drawing.Point(327, 284);
            this.grpMapColors.Name = "grpMapColors";
            this.grpMapColors.Size = new System.Drawing.Size(310, 146);
            this.grpMapColors.TabIndex = 5;
            this.grpMapColors.TabStop = false;
            this.grpMapColors.Text = "Map Colors";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(198, 121);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(78, 13);
            this.label20.TabIndex = 23;
            this.label20.Text = "Dep/Dest lines";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(198, 101);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(74, 13);
            this.label19.TabIndex = 21;
            this.label19.Text = "Flight highlight";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(198, 81);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(70, 13);
            this.label18.TabIndex = 19;
            this.label18.Text = "Flight callsign";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(198, 61);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(67, 13);
            this.label17.TabIndex = 17;
            this.label17.Text = "Flight symbol";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(198, 41);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(62, 13);
            this.label16.TabIndex = 15;
            this.label16.Text = "Airport label";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(198, 21);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(81, 13);
            this.label15.TabIndex = 13;
            this.label15.Text = "Approach circle";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(33, 121);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(73, 13);
            this.label14.TabIndex = 11;
            this.label14.Text = "UIR boundary";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(33, 101);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(108, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "Staffed FIR boundary";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(33, 81);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(120, 13);
            this.label12.TabIndex = 7;
            this.label12.Text = "Unstaffed FIR boundary";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(33, 61);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(55, 13);
            this.label11.TabIndex = 5;
            this.label11.Text = "Coastlines";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(33, 41);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(31, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "Land";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(33, 21);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(26, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Sea";
            // 
            // btnColorDepDestLines
            // 
            this.btnColorDepDestLines.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorDepDestLines.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorDepDestLines.Location = new System.Drawing.Point(175, 120);
            this.btnColorDepDestLines.Name = "btnColorDepDestLines";
            this.btnColorDepDestLines.Size = new System.Drawing.Size(20, 15);
            this.btnColorDepDestLines.TabIndex = 22;
            this.btnColorDepDestLines.UseVisualStyleBackColor = false;
            this.btnColorDepDestLines.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorFlightHighlight
            // 
            this.btnColorFlightHighlight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorFlightHighlight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorFlightHighlight.Location = new System.Drawing.Point(175, 100);
            this.btnColorFlightHighlight.Name = "btnColorFlightHighlight";
            this.btnColorFlightHighlight.Size = new System.Drawing.Size(20, 15);
            this.btnColorFlightHighlight.TabIndex = 20;
            this.btnColorFlightHighlight.UseVisualStyleBackColor = false;
            this.btnColorFlightHighlight.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorFlightCallsign
            // 
            this.btnColorFlightCallsign.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorFlightCallsign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorFlightCallsign.Location = new System.Drawing.Point(175, 80);
            this.btnColorFlightCallsign.Name = "btnColorFlightCallsign";
            this.btnColorFlightCallsign.Size = new System.Drawing.Size(20, 15);
            this.btnColorFlightCallsign.TabIndex = 18;
            this.btnColorFlightCallsign.UseVisualStyleBackColor = false;
            this.btnColorFlightCallsign.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorFlightSymbol
            // 
            this.btnColorFlightSymbol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorFlightSymbol.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorFlightSymbol.Location = new System.Drawing.Point(175, 60);
            this.btnColorFlightSymbol.Name = "btnColorFlightSymbol";
            this.btnColorFlightSymbol.Size = new System.Drawing.Size(20, 15);
            this.btnColorFlightSymbol.TabIndex = 16;
            this.btnColorFlightSymbol.UseVisualStyleBackColor = false;
            this.btnColorFlightSymbol.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorAirportLabel
            // 
            this.btnColorAirportLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorAirportLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorAirportLabel.Location = new System.Drawing.Point(175, 40);
            this.btnColorAirportLabel.Name = "btnColorAirportLabel";
            this.btnColorAirportLabel.Size = new System.Drawing.Size(20, 15);
            this.btnColorAirportLabel.TabIndex = 14;
            this.btnColorAirportLabel.UseVisualStyleBackColor = false;
            this.btnColorAirportLabel.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorApproachCircle
            // 
            this.btnColorApproachCircle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorApproachCircle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorApproachCircle.Location = new System.Drawing.Point(175, 20);
            this.btnColorApproachCircle.Name = "btnColorApproachCircle";
            this.btnColorApproachCircle.Size = new System.Drawing.Size(20, 15);
            this.btnColorApproachCircle.TabIndex = 12;
            this.btnColorApproachCircle.UseVisualStyleBackColor = false;
            this.btnColorApproachCircle.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorUIR
            // 
            this.btnColorUIR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorUIR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorUIR.Location = new System.Drawing.Point(10, 120);
            this.btnColorUIR.Name = "btnColorUIR";
            this.btnColorUIR.Size = new System.Drawing.Size(20, 15);
            this.btnColorUIR.TabIndex = 10;
            this.btnColorUIR.UseVisualStyleBackColor = false;
            this.btnColorUIR.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorStaffedFIR
            // 
            this.btnColorStaffedFIR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorStaffedFIR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorStaffedFIR.Location = new System.Drawing.Point(10, 100);
            this.btnColorStaffedFIR.Name = "btnColorStaffedFIR";
            this.btnColorStaffedFIR.Size = new System.Drawing.Size(20, 15);
            this.btnColorStaffedFIR.TabIndex = 8;
            this.btnColorStaffedFIR.UseVisualStyleBackColor = false;
            this.btnColorStaffedFIR.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorUnstaffedFIR
            // 
            this.btnColorUnstaffedFIR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorUnstaffedFIR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorUnstaffedFIR.Location = new System.Drawing.Point(10, 80);
            this.btnColorUnstaffedFIR.Name = "btnColorUnstaffedFIR";
            this.btnColorUnstaffedFIR.Size = new System.Drawing.Size(20, 15);
            this.btnColorUnstaffedFIR.TabIndex = 6;
            this.btnColorUnstaffedFIR.UseVisualStyleBackColor = false;
            this.btnColorUnstaffedFIR.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorCoastline
            // 
            this.btnColorCoastline.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorCoastline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorCoastline.Location = new System.Drawing.Point(10, 60);
            this.btnColorCoastline.Name = "btnColorCoastline";
            this.btnColorCoastline.Size = new System.Drawing.Size(20, 15);
            this.btnColorCoastline.TabIndex = 4;
            this.btnColorCoastline.UseVisualStyleBackColor = false;
            this.btnColorCoastline.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorLand
            // 
            this.btnColorLand.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorLand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorLand.Location = new System.Drawing.Point(10, 40);
            this.btnColorLand.Name = "btnColorLand";
            this.btnColorLand.Size = new System.Drawing.Size(20, 15);
            this.btnColorLand.TabIndex = 2;
            this.btnColorLand.UseVisualStyleBackColor = false;
            this.btnColorLand.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnColorSea
            // 
            this.btnColorSea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnColorSea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColorSea.Location = new System.Drawing.Point(10, 20);
            this.btnColorSea.Name = "btnColorSea";
            this.btnColorSea.Size = new System.Drawing.Size(20, 15);
            this.btnColorSea.TabIndex = 0;
            this.btnColorSea.UseVisualStyleBackColor = false;
            this.btnColorSea.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(568, 439);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(488, 439);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 8;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(408, 439);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnRestoreDefaults
            // 
            this.btnRestoreDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestoreDefaults.Location = new System.Drawing.Point(277, 439);
            this.btnRestoreDefaults.Name = "btnRestoreDefaults";
            this.btnRestoreDefaults.Size = new System.Drawing.Size(108, 23);
            this.btnRestoreDefaults.TabIndex = 6;
            this.btnRestoreDefaults.Text = "Restore Defaults";
            this.btnRestoreDefaults.UseVisualStyleBackColor = true;
            this.btnRestoreDefaults.Click += new System.EventHandler(this.btnRestoreDefaults_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.Location = new System.Drawing.Point(8, 445);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(234, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "* Changes to these items take effect after restart";
            // 
            // grpProxy
            // 
            this.grpProxy.Controls.Add(this.chkUseDefaultProxy);
            this.grpProxy.Controls.Add(this.pnlProxyAddress);
            this.grpProxy.Controls.Add(this.grpProxyAuth);
            this.grpProxy.Controls.Add(this.chkUseProxy);
            this.grpProxy.Location = new System.Drawing.Point(8, 212);
            this.grpProxy.Name = "grpProxy";
            this.grpProxy.Size = new System.Drawing.Size(310, 218);
            this.grpProxy.TabIndex = 2;
            this.grpProxy.TabStop = false;
            this.grpProxy.Text = "Proxy Settings";
            // 
            // chkUseDefaultProxy
            // 
            this.chkUseDefaultProxy.AutoSize = true;
            this.chkUseDefaultProxy.Location = new System.Drawing.Point(13, 39);
            this.chkUseDefaultProxy.Name = "chkUseDefaultProxy";
            this.chkUseDefaultProxy.Size = new System.Drawing.Size(155, 17);
            this.chkUseDefaultProxy.TabIndex = 3;
            this.chkUseDefaultProxy.Text = "Use system default address";
            this.chkUseDefaultProxy.UseVisualStyleBackColor = true;
            this.chkUseDefaultProxy.CheckedChanged += new System.EventHandler(this.chkUseDefaultProxy_CheckedChanged);
            // 
            // pnlProxyAddress
            // 
            this.pnlProxyAddress.Controls.Add(this.label23);
            this.pnlProxyAddress.Controls.Add(this.label24);
            this.pnlProxyAddress.Controls.Add(this.txtProxyPort);
            this.pnlProxyAddress.Controls.Add(this.txtProxyAddress);
            this.pnlProxyAddress.Location = new System.Drawing.Point(5, 62);
            this.pnlProxyAddress.Name = "pnlProxyAddress";
            this.pnlProxyAddress.Size = new System.Drawing.Size(295, 53);
            this.pnlProxyAddress.TabIndex = 1;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(4, 6);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(50, 16);
            this.label23.TabIndex = 0;
            this.label23.Text = "Address:";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(4, 30);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(50, 16);
            this.label24.TabIndex = 2;
            this.label24.Text = "Port:";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.Location = new System.Drawing.Point(59, 28);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new System.Drawing.Size(50, 20);
            this.txtProxyPort.TabIndex = 3;
            this.txtProxyPort.Text = "80";
            this.txtProxyPort.TextChanged += new System.EventHandler(this.txtProxyPort_TextChanged);
            this.txtProxyPort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtProxyPort_KeyDown);
            // 
            // txtProxyAddress
            // 
            this.txtProxyAddress.Location = new System.Drawing.Point(59, 4);
            this.txtProxyAddress.Name = "txtProxyAddress";
            this.txtProxyAddress.Size = new System.Drawing.Size(233, 20);
            this.txtProxyAddress.TabIndex = 1;
            this.txtProxyAddress.Text = "host.domain.com";
            this.txtProxyAddress.TextChanged += new System.EventHandler(this.txtProxyAddress_TextChanged);
            // 
            // grpProxyAuth
            // 
            this.grpProxyAuth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.grpProxyAuth.Controls.Add(this.txtProxyPassword);
            this.grpProxyAuth.Controls.Add(this.txtProxyUser);
            this.grpProxyAuth.Controls.Add(this.label25);
            this.grpProxyAuth.Controls.Add(this.label26);
            this.grpProxyAuth.Location = new System.Drawing.Point(15, 125);
            this.grpProxyAuth.Name = "grpProxyAuth";
            this.grpProxyAuth.Size = new System.Drawing.Size(202, 76);
            this.grpProxyAuth.TabIndex = 2;
            this.grpProxyAuth.TabStop = false;
            this.grpProxyAuth.Text = "Proxy Authentication (Optional)";
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.Location = new System.Drawing.Point(72, 45);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.PasswordChar = '*';
            this.txtProxyPassword.Size = new System.Drawing.Size(118, 20);
            this.txtProxyPassword.TabIndex = 3;
            this.txtProxyPassword.TextChanged += new System.EventHandler(this.txtProxyPassword_TextChanged);
            // 
            // txtProxyUser
            // 
            this.txtProxyUser.Location = new System.Drawing.Point(72, 21);
            this.txtProxyUser.Name = "txtProxyUser";
            this.txtProxyUser.Size = new System.Drawing.Size(118, 20);
            this.txtProxyUser.TabIndex = 1;
            this.txtProxyUser.TextChanged += new System.EventHandler(this.txtProxyUser_TextChanged);
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(4, 47);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(63, 16);
            this.label25.TabIndex = 2;
            this.label25.Text = "Password:";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(4, 23);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(63, 16);
            this.label26.TabIndex = 0;
            this.label26.Text = "User:";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkUseProxy
            // 
            this.chkUseProxy.AutoSize = true;
            this.chkUseProxy.Location = new System.Drawing.Point(13, 20);
            this.chkUseProxy.Name = "chkUseProxy";
            this.chkUseProxy.Size = new System.Drawing.Size(105, 17);
            this.chkUseProxy.TabIndex = 0;
            this.chkUseProxy.Text = "Use proxy server";
            this.chkUseProxy.UseVisualStyleBackColor = true;
            this.chkUseProxy.CheckedChanged += new System.EventHandler(this.chkUseProxy_CheckedChanged);
            // 
            // grpFonts
            // 
            this.grpFonts.Controls.Add(this.btnMapFontPopupText);
            this.grpFonts.Controls.Add(this.btnMapFontAircraft);
            this.grpFonts.Controls.Add(this.btnMapFontAirports);
            this.grpFonts.Controls.Add(this.btnMapFontStaffedATC);
            this.grpFonts.Controls.Add(this.btnMapFontUnstaffedATC);
            this.grpFonts.Controls.Add(this.label31);
            this.grpFonts.Controls.Add(this.label30);
            this.grpFonts.Controls.Add(this.label29);
            this.grpFonts.Controls.Add(this.label28);
            this.grpFonts.Controls.Add(this.label27);
            this.grpFonts.Location = new System.Drawing.Point(327, 143);
            this.grpFonts.Name = "grpFonts";
            this.grpFonts.Size = new System.Drawing.Size(310, 137);
            this.grpFonts.TabIndex = 4;
            this.grpFonts.TabStop = false;
            this.grpFonts.Text = "Map Fonts";
            // 
            // btnMapFontPopupText
            // 
            this.btnMapFontPopupText.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMapFontPopupText.Location = new System.Drawing.Point(88, 105);
            this.btnMapFontPopupText.Name = "btnMapFontPopupText";
            this.btnMapFontPopupText.Size = new System.Drawing.Size(217, 23);
            this.btnMapFontPopupText.TabIndex = 9;
            this.btnMapFontPopupText.Text = "Verdana, 8.25pt, Regular";
            this.btnMapFontPopupText.UseVisualStyleBackColor = true;
            this.btnMapFontPopupText.Click += new System.EventHandler(this.btnMapFont_Click);
            // 
            // btnMapFontAircraft
            // 
            this.btnMapFontAircraft.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMapFontAircraft.Location = new System.Drawing.Point(88, 82);
            this.btnMapFontAircraft.Name = "btnMapFontAircraft";
            this.btnMapFontAircraft.Size = new System.Drawing.Size(217, 23);
            this.btnMapFontAircraft.TabIndex = 8;
            this.btnMapFontAircraft.Text = "Verdana, 8.25pt, Regular";
            this.btnMapFontAircraft.UseVisualStyleBackColor = true;
            this.btnMapFontAircraft.Click += new System.EventHandler(this.btnMapFont_Click);
            // 
            // btnMapFontAirports
            // 
            this.btnMapFontAirports.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMapFontAirports.Location = new System.Drawing.Point(88, 59);
            this.btnMapFontAirports.Name = "btnMapFontAirports";
            this.btnMapFontAirports.Size = new System.Drawing.Size(217, 23);
            this.btnMapFontAirports.TabIndex = 7;
            this.btnMapFontAirports.Text = "Verdana, 8.25pt, Regular";
            this.btnMapFontAirports.UseVisualStyleBackColor = true;
            this.btnMapFontAirports.Click += new System.EventHandler(this.btnMapFont_Click);
            // 
            // btnMapFontStaffedATC
            // 
            this.btnMapFontStaffedATC.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMapFontStaffedATC.Location = new System.Drawing.Point(88, 36);
            this.btnMapFontStaffedATC.Name = "btnMapFontStaffedATC";
            this.btnMapFontStaffedATC.Size = new System.Drawing.Size(217, 23);
            this.btnMapFontStaffedATC.TabIndex = 6;
            this.btnMapFontStaffedATC.Text = "Verdana, 8.25pt, Regular";
            this.btnMapFontStaffedATC.UseVisualStyleBackColor = true;
            this.btnMapFontStaffedATC.Click += new System.EventHandler(this.btnMapFont_Click);
            // 
            // btnMapFontUnstaffedATC
            // 
            this.btnMapFontUnstaffedATC.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMapFontUnstaffedATC.Location = new System.Drawing.Point(88, 13);
            this.btnMapFontUnstaffedATC.Name = "btnMapFontUnstaffedATC";
            this.btnMapFontUnstaffedATC.Size = new System.Drawing.Size(217, 23);
            this.btnMapFontUnstaffedATC.TabIndex = 5;
            this.btnMapFontUnstaffedATC.Text = "Verdana, 8.25pt, Regular";
            this.btnMapFontUnstaffedATC.UseVisualStyleBackColor = true;
            this.btnMapFontUnstaffedATC.Click += new System.EventHandler(this.btnMapFont_Click);
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(6, 108);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(81, 17);
            this.label31.TabIndex = 4;
            this.label31.Text = "Popup text:";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(6, 85);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(81, 17);
            this.label30.TabIndex = 3;
            this.label30.Text = "Aircraft:";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(6, 62);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(81, 17);
            this.label29.TabIndex = 2;
            this.label29.Text = "Airports:";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(6, 39);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(81, 17);
            this.label28.TabIndex = 1;
            this.label28.Text = "Staffed ATC:";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(6, 16);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(81, 17);
            this.label27.TabIndex = 0;
            this.label27.Text = "Unstaffed ATC:";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(651, 469);
            this.Controls.Add(this.grpFonts);
            this.Controls.Add(this.grpProxy);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnRestoreDefaults);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpMapColors);
            this.Controls.Add(this.grpManageLists);
            this.Controls.Add(this.grpMapDisplay);
            this.Controls.Add(this.grpMisc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.grpMisc.ResumeLayout(false);
            this.grpMisc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinMaxDataAge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinRefreshInterval)).EndInit();
            this.grpMapDisplay.ResumeLayout(false);
            this.grpMapDisplay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkIslandDetailLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkWaterDetailLevel)).EndInit();
            this.grpManageLists.ResumeLayout(false);
            this.grpManageLists.PerformLayout();
            this.grpMapColors.ResumeLayout(false);
            this.grpMapColors.PerformLayout();
            this.grpProxy.ResumeLayout(false);
            this.grpProxy.PerformLayout();
            this.pnlProxyAddress.ResumeLayout(false);
            this.pnlProxyAddress.PerformLayout();
            this.grpProxyAuth.ResumeLayout(false);
            this.grpProxyAuth.PerformLayout();
            this.grpFonts.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		public SettingsForm(IVatSpyConfig config, IMapManager mapManager, IProxyConfigurator proxyConfigurator)
		{
			// The three dependencies are stored first. InitializeComponent builds the controls at
			// their designer values, and the config is copied into them later, in
			// SettingsForm_Load.
			mConfig = config;
			mMapManager = mapManager;
			mProxyConfigurator = proxyConfigurator;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Runs before the dialog is first shown. The list combos, proxy enable states, detail
        /// labels, font captions and colour swatches are all derived from the config here.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // Populate display fields
            this.Text = string.Format("{0} Settings - Version {1}{2}",
                Application.ProductName, Assembly.GetExecutingAssembly().GetName().Version, "");

            // NumericUpDown throws ArgumentOutOfRangeException when Value is outside
            // Minimum..Maximum. The config must therefore hold 2–30 for the refresh interval and
            // 4–60 for the data age, as set in the designer.
            spinRefreshInterval.Value = mConfig.RefreshInterval;
            spinMaxDataAge.Value = mConfig.MaxDataAge;

            // Each combo is rebuilt from the current config lists, so items deleted in an earlier
            // session of the dialog do not reappear.
            RepopulateFavoritesDropdown();
            RepopulateFiltersDropdown();
            RepopulateBookmarksDropdown();
            
            // Setting these checkboxes raises CheckedChanged only when the value actually changes.
            // The explicit SetProxyControlStates call below therefore still matters: it makes the
            // enable states match the final pair of values even when neither box changed, for
            // example when both stay unchecked.
            chkUseProxy.Checked = mConfig.UseProxy;
            chkUseDefaultProxy.Checked = mConfig.UseDefaultProxy;
            txtProxyAddress.Text = mConfig.ProxyAddress;
            txtProxyPort.Text = mConfig.ProxyPort.ToString();
            txtProxyUser.Text = mConfig.ProxyUser;
            txtProxyPassword.Text = mConfig.ProxyPassword;
            SetProxyControlStates();

            // The track bars run from 1 to 5 while DetailLevel is read as 0-based, hence the +1.
            // For example, a stored level of 1 shows as position 2. A stored value outside 0–4
            // makes the TrackBar throw.
            trkWaterDetailLevel.Value = (int) mConfig.WaterDetailLevel + 1;
            // Inserting a space after "Very" turns the enum member name into the label text.
            lblWaterDetailLevel.Text = Enum.GetName(typeof(DetailLevel), mConfig.WaterDetailLevel).Replace("Very", "Very ");
            trkIslandDetailLevel.Value = (int) mConfig.IslandDetailLevel + 1;
            lblIslandDetailLevel.Text = Enum.GetName(typeof(DetailLevel), mConfig.IslandDetailLevel).Replace("Very", "Very ");

            // Font buttons hold no font state of their own. The chosen fonts live in these fields
            // until ApplySettings serializes them, and the button text shows only the serialized
            // description.
            mMapFontUnstaffedATC = mConfig.MapFontUnstaffedAtc.ToFont();
            btnMapFontUnstaffedATC.Text = mConfig.MapFontUnstaffedAtc.ToString();
            mMapFontStaffedATC = mConfig.MapFontStaffedAtc.ToFont();
            btnMapFontStaffedATC.Text = mConfig.MapFontStaffedAtc.ToString();
            mMapFontAirports = mConfig.MapFontAirports.ToFont();
            btnMapFontAirports.Text = mConfig.MapFontAirports.ToString();
            mMapFontAircraft = mConfig.MapFontAircraft.ToFont();
            btnMapFontAircraft.Text = mConfig.MapFontAircraft.ToString();
            mMapFontPopupText = mConfig.MapFontPopupText.ToFont();
            btnMapFontPopupText.Text = mConfig.MapFontPopupText.ToString();

            // Each colour is converted from the config's stored type to a System.Drawing.Color for
            // display. GlColor.FromColor converts it back in ApplySettings.
            btnColorSea.BackColor = mConfig.ColorSea.ToColor();
            btnColorLand.BackColor = mConfig.ColorLand.ToColor();
            btnColorCoastline.BackColor = mConfig.ColorCoastline.ToColor();
            btnColorUnstaffedFIR.BackColor = mConfig.ColorUnstaffedFir.ToColor();
            btnColorStaffedFIR.BackColor = mConfig.ColorStaffedFir.ToColor();
            btnColorUIR.BackColor = mConfig.ColorUir.ToColor();
            btnColorApproachCircle.BackColor = mConfig.ColorApproachCircle.ToColor();
            btnColorAirportLabel.BackColor = mConfig.ColorAirportLabel.ToColor();
            btnColorFlightSymbol.BackColor = mConfig.ColorFlightSymbol.ToColor();
            btnColorFlightCallsign.BackColor = mConfig.ColorFlightCallsign.ToColor();
            btnColorFlightHighlight.BackColor = mConfig.ColorFlightHighlight.ToColor();
            btnColorDepDestLines.BackColor = mConfig.ColorDepDestLines.ToColor();

            // Assigning config values to the controls above raises their ValueChanged, TextChanged
            // and CheckedChanged handlers, and each of those enables Apply. This line must stay
            // last so the dialog opens with nothing marked as changed.
            btnApply.Enabled = false;
        }
        
        /// <summary>
        /// The combos are Sorted, so their order follows the items' ToString text, not the config
        /// list order. For that reason deletion removes by item, never by index.
        /// </summary>
        private void RepopulateFavoritesDropdown()
        {
            // Clearing first stops repeated calls from duplicating entries. It also leaves the
            // combo with no selection.
            cboFavorites.Items.Clear();

            foreach (Favorite fav in mConfig.Favorites)
            {
                // The items are the config objects themselves, so SelectedItem can later be passed
                // straight to the config list's Remove.
                cboFavorites.Items.Add(fav);
            }
        }

        /// <summary>
        /// Same pattern as the favorites combo. It is also called after a filter edit, and the
        /// rebuild leaves nothing selected.
        /// </summary>
        private void RepopulateFiltersDropdown()
        {
            cboFilters.Items.Clear();

            foreach (Filter flt in mConfig.Filters)
            {
                cboFilters.Items.Add(flt);
            }
        }

        private void RepopulateBookmarksDropdown()
        {
            cboMapBookmarks.Items.Clear();

            foreach (MapBookmark bmk in mConfig.MapBookmarks)
            {
                cboMapBookmarks.Items.Add(bmk);
            }
        }

        private void trkWaterDetailLevel_ValueChanged(object sender, EventArgs e)
        {
            // Raised both by user moves and by the Value assignments in Load and Restore Defaults,
            // but only when the position actually changes.
            btnApply.Enabled = true;
            // This is the inverse of the +1 used in Load. Position 1 maps to DetailLevel 0.
            int val = this.trkWaterDetailLevel.Value - 1;
            // For example, position 3 gives val 2, and the label shows the name of DetailLevel
            // member 2 with a space inserted after "Very".
            lblWaterDetailLevel.Text = Enum.GetName(typeof(DetailLevel), (DetailLevel) val).Replace("Very", "Very ");
        }

        private void trkIslandDetailLevel_ValueChanged(object sender, EventArgs e)
        {
            // Mirror of the water handler, for the island track bar.
            btnApply.Enabled = true;
            int val = this.trkIslandDetailLevel.Value - 1;
            lblIslandDetailLevel.Text = Enum.GetName(typeof(DetailLevel), (DetailLevel) val).Replace("Very", "Very ");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Validate the settings first
            if (!ValidateSettings())
            {
                // Returning leaves DialogResult unset, so the dialog stays open on the field that
                // ValidateSettings focused.
                return;
            }

            // Apply any unsaved settings
            if (btnApply.Enabled)
            {
                // Applying only while Apply is enabled means that clicking Apply and then OK
                // writes the config and signals the listeners once, not twice.
                ApplySettings();
            }

            // Set only once the settings are valid: under Mono, giving a modal form a DialogResult
            // starts closing it at once, and a later None does not stop that.
            this.DialogResult = DialogResult.OK;
        }

        private void btnRestoreDefaults_Click(object sender, EventArgs e)
        {
            // Nothing is changed unless the user answers Yes.
            DialogResult dlg = MessageBox.Show(this, "Restore default values for all settings?", "Confirm Restore Defaults", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlg != DialogResult.Yes)
            {
                return;
            }

            // These defaults repeat the designer's initial values. Track bar position 2
            // corresponds to DetailLevel 1. If the designer values change, these must change too.
            spinRefreshInterval.Value = 3;
            spinMaxDataAge.Value = 5;
            
            chkUseProxy.Checked = false;
            // chkUseProxy is cleared before chkUseDefaultProxy is set, so whichever CheckedChanged
            // fires last computes the enable states from the final pair of values.
            chkUseDefaultProxy.Checked = true;
            txtProxyAddress.Text = "host.domain.com";
            // Restored as text only. With the proxy off, ValidateSettings does not examine it.
            txtProxyPort.Text = "80";
            txtProxyUser.Text = "";
            txtProxyPassword.Text = "";

            // When the position changes, ValueChanged refreshes the level label. If the bar is
            // already at 2, its label already matches, so no explicit label update is needed.
            trkWaterDetailLevel.Value = 2;
            trkIslandDetailLevel.Value = 2;

            // These new Font objects reach the config only when Apply or OK runs ApplySettings.
            mMapFontUnstaffedATC = new Font("Verdana", 8,  FontStyle.Bold);
            mMapFontStaffedATC = new Font("Verdana", 8, FontStyle.Bold);
            mMapFontAirports = new Font("Verdana", 8, FontStyle.Regular);
            mMapFontAircraft = new Font("Verdana", 8, FontStyle.Regular);
            mMapFontPopupText = new Font("Verdana", 8, FontStyle.Regular);
            // The font fields were replaced without going through the font dialog, so the button
            // captions must be refreshed by hand.
            SetFontButtonText();

            // Colour defaults come from VatSpyConfig's static lookup by MapColor member, whereas
            // the font defaults are fixed here in the form.
            btnColorSea.BackColor = VatSpyConfig.GetDefaultColor(MapColor.Sea).ToColor();
            btnColorLand.BackColor = VatSpyConfig.GetDefaultColor(MapColor.Land).ToColor();
            btnColorCoastline.BackColor = VatSpyConfig.GetDefaultColor(MapColor.Coastline).ToColor();
            btnColorUnstaffedFIR.BackColor = VatSpyConfig.GetDefaultColor(MapColor.UnstaffedFir).ToColor();
            btnColorStaffedFIR.BackColor = VatSpyConfig.GetDefaultColor(MapColor.StaffedFir).ToColor();
            btnColorUIR.BackColor = VatSpyConfig.GetDefaultColor(MapColor.Uir).ToColor();
            btnColorApproachCircle.BackColor = VatSpyConfig.GetDefaultColor(MapColor.ApproachCircle).ToColor();
            btnColorAirportLabel.BackColor = VatSpyConfig.GetDefaultColor(MapColor.AirportLabel).ToColor();
            btnColorFlightSymbol.BackColor = VatSpyConfig.GetDefaultColor(MapColor.FlightSymbol).ToColor();
            btnColorFlightCallsign.BackColor = VatSpyConfig.GetDefaultColor(MapColor.FlightCallsign).ToColor();
            btnColorFlightHighlight.BackColor = VatSpyConfig.GetDefaultColor(MapColor.FlightHighlight).ToColor();
            btnColorDepDestLines.BackColor = VatSpyConfig.GetDefaultColor(MapColor.DepDestLines).ToColor();

            // Font and colour changes raise no events that enable Apply, so it is enabled
            // explicitly here.
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Fires from user edits and from the assignments in Load and Restore Defaults whenever the
        /// value differs.
        /// </summary>
        private void spinRefreshInterval_ValueChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void spinMaxDataAge_ValueChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void ColorButton_Click(object sender, EventArgs e)
        {
            // All twelve colour buttons share this handler, and the clicked button identifies
            // which colour is being edited.
            Button btn = (Button) sender;

            // A new dialog is created for each click, and its palette is seeded from the config's
            // custom colours every time.
            ColorDialog dlg = new ColorDialog();
            dlg.Color = btn.BackColor;
            // The custom colour palette is written back to the config as soon as the colour dialog
            // closes with OK. This happens before Apply, and Cancel does not revert it.
            int[] colors = mConfig.CustomColors.ToArray();
            dlg.CustomColors = colors;
            dlg.AllowFullOpen = true;
            dlg.AnyColor = true;
            dlg.SolidColorOnly = false;
            dlg.ShowHelp = false;

            // On cancel, the swatch, the config palette and the Apply state are all left as they
            // were.
            DialogResult res = dlg.ShowDialog();
            if (res == DialogResult.OK)
            {
                // The button's BackColor is the only place the chosen colour is held.
                // ApplySettings reads it back from there.
                btn.BackColor = dlg.Color;
                colors = dlg.CustomColors;
                // The config's list is cleared and refilled in place, so the same list object
                // keeps the dialog's palette in the order the dialog returned.
                mConfig.CustomColors.Clear();

                foreach (int c in colors)
                {
                    mConfig.CustomColors.Add(c);
                }

                this.btnApply.Enabled = true;
            }

            // The dialog is disposed on both the OK and the cancel paths.
            dlg.Dispose();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Validate the settings first
            if (!ValidateSettings())
            {
                // On failure nothing is written and Apply stays enabled, so the changes remain
                // marked as pending.
                return;
            }

            // Apply the settings
            ApplySettings();
        }

        private void ListDeleteButton_Click(object sender, EventArgs e)
        {
            // Routing depends on the button's Name string. Renaming one of these buttons in the
            // designer sends it to the default branch, which returns silently.
            string which = ((Button) sender).Name;

            // These stay null only on the default branch, which returns before they are used.
            ComboBox cbo = null;
            string typeString = null;

            switch (which)
            {
                case "btnDeleteFavorite":
                    cbo = cboFavorites;
                    typeString = "favorite";
                    break;

                case "btnDeleteFilter":
                    cbo = cboFilters;
                    typeString = "filter";
                    break;

                case "btnDeleteBookmark":
                    cbo = cboMapBookmarks;
                    typeString = "map bookmark";
                    break;

                default:
                    return;
            }

            // -1 means nothing is selected. The combos are DropDownList, so any selection is one
            // of the config objects added by the repopulate methods.
            if (cbo.SelectedIndex == -1)
            {
                // typeString fills the message, for example "Please select the map bookmark you
                // wish to delete."
                MessageBox.Show(this, string.Format("Please select the {0} you wish to delete.", typeString), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Deletions go straight to the config and to MainForm, not through ApplySettings.
            // Cancel does not bring them back.
            DialogResult res = MessageBox.Show(this, string.Format("Are you sure you want to delete the selected {0}? This operation takes effect immediately and cannot be undone.", typeString), "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (res == DialogResult.Yes)
            {
                // The dialog must be shown with a MainForm as Owner. main is dereferenced below
                // without a null check.
                MainForm main = this.Owner as MainForm;

                switch (which)
                {
                    case "btnDeleteFavorite":
                        // The combo holds the same object references as the config list, so Remove
                        // finds the selected entry there.
                        mConfig.Favorites.Remove(cbo.SelectedItem as Favorite);
                        // MainForm is notified after the config list has changed, so it sees the
                        // list without the deleted item.
                        main.FavoriteDeleted();
                        break;

                    case "btnDeleteFilter":
                        mConfig.Filters.Remove(cbo.SelectedItem as Filter);
                        main.FilterDeleted();
                        break;

                    case "btnDeleteBookmark":
                        mConfig.MapBookmarks.Remove(cbo.SelectedItem as MapBookmark);
                        main.MapBookmarkDeleted();
                        break;

                    default:
                        return;
                }

                // SelectedIndex still points at the item just removed from the config list, so it
                // is removed from the combo only after SelectedItem has been read above.
                cbo.Items.RemoveAt(cbo.SelectedIndex);
            }
        }

        private void btnEditFilter_Click(object sender, EventArgs e)
        {
            // Editing needs a selection, checked the same way as for deletion.
            if (cboFilters.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Please select the filter you wish to edit.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Filter filter = cboFilters.SelectedItem as Filter;
           
            // The selected Filter instance, the same object held in the config list, is passed to
            // the editor with false as its second argument.
            EditFilterForm frmEditFilter = new EditFilterForm(filter, false);
            DialogResult res = frmEditFilter.ShowDialog();
            if (res == DialogResult.OK)
            {
                // Editing can change a filter's display text and therefore its sorted position.
                // The combo is rebuilt from the config, and its selection is cleared.
                this.RepopulateFiltersDropdown();

                MainForm main = this.Owner as MainForm;
                // MainForm receives that same instance, and only after the editor returned OK and
                // the combo was rebuilt.
                main.FilterEdited(filter);
            }
            // The editor is disposed whether it returned OK or not.
            frmEditFilter.Dispose();
        }

        private void ApplySettings()
        {
            // The spin boxes use the default of zero decimal places, so the cast to int loses
            // nothing. For example, 7 stays 7.
            mConfig.RefreshInterval = (int)spinRefreshInterval.Value;
            mConfig.MaxDataAge = (int)spinMaxDataAge.Value;
            // The -1 undoes the +1 applied when the track bars were loaded. Both places must
            // change together.
            mConfig.WaterDetailLevel = (DetailLevel) (this.trkWaterDetailLevel.Value - 1);
            mConfig.IslandDetailLevel = (DetailLevel) (this.trkIslandDetailLevel.Value - 1);
            
            mConfig.UseProxy = chkUseProxy.Checked;
            mConfig.UseDefaultProxy = chkUseDefaultProxy.Checked;
            // The address is written even when no custom proxy is in use, so it survives turning
            // the proxy off and on again.
            mConfig.ProxyAddress = txtProxyAddress.Text;
            // The port is stored only when the text parses. Validation checks the port only for a
            // custom address, so with the proxy off or on the default address, unparsable text
            // leaves the previously saved port unchanged.
            int proxyPort;
            if (int.TryParse(txtProxyPort.Text, out proxyPort))
            {
                mConfig.ProxyPort = proxyPort;
            }
            // Credentials are stored exactly as typed, including empty strings.
            mConfig.ProxyUser = txtProxyUser.Text;
            mConfig.ProxyPassword = txtProxyPassword.Text;

            // Each working Font is converted to its serializable form here, and the Font fields
            // stay in use by the dialog afterwards.
            mConfig.MapFontUnstaffedAtc = SerializableFont.FromFont(mMapFontUnstaffedATC);
            mConfig.MapFontStaffedAtc = SerializableFont.FromFont(mMapFontStaffedATC);
            mConfig.MapFontAirports = SerializableFont.FromFont(mMapFontAirports);
            mConfig.MapFontAircraft = SerializableFont.FromFont(mMapFontAircraft);
            mConfig.MapFontPopupText = SerializableFont.FromFont(mMapFontPopupText);

            mConfig.ColorSea = GlColor.FromColor(btnColorSea.BackColor);
            mConfig.ColorLand = GlColor.FromColor(btnColorLand.BackColor);
            mConfig.ColorCoastline = GlColor.FromColor(btnColorCoastline.BackColor);
            mConfig.ColorUnstaffedFir = GlColor.FromColor(btnColorUnstaffedFIR.BackColor);
            mConfig.ColorStaffedFir = GlColor.FromColor(btnColorStaffedFIR.BackColor);
            mConfig.ColorUir = GlColor.FromColor(btnColorUIR.BackColor);
            mConfig.ColorApproachCircle = GlColor.FromColor(btnColorApproachCircle.BackColor);
            mConfig.ColorAirportLabel = GlColor.FromColor(btnColorAirportLabel.BackColor);
            mConfig.ColorFlightSymbol = GlColor.FromColor(btnColorFlightSymbol.BackColor);
            mConfig.ColorFlightCallsign = GlColor.FromColor(btnColorFlightCallsign.BackColor);
            mConfig.ColorFlightHighlight = GlColor.FromColor(btnColorFlightHighlight.BackColor);
            mConfig.ColorDepDestLines = GlColor.FromColor(btnColorDepDestLines.BackColor);

            // These are signalled after every config field has been written, so the map and the
            // proxy setup see the complete new set rather than a mix of old and new values.
            mMapManager.SignalColorsChanged();
            mMapManager.SignalFontsChanged();
            mProxyConfigurator.Configure();

            // Clearing Apply marks the dialog as having no pending changes. btnOK_Click relies on
            // this flag.
            btnApply.Enabled = false;
        }

        private void btnMapFont_Click(object sender, EventArgs e)
        {
            // A new FontDialog is created per click. FontMustExist makes it reject font names that
            // are not installed.
            FontDialog dlg = new FontDialog();
            dlg.ShowColor = false;
            dlg.AllowScriptChange = true;
            dlg.ShowEffects = false;
            dlg.ShowHelp = false;
            dlg.FontMustExist = true;

            // The initial font is picked by button Name. A name not listed here leaves the dialog
            // with its own default font.
            switch (((Button) sender).Name)
            {
                case "btnMapFontUnstaffedATC":
                    dlg.Font = mMapFontUnstaffedATC;
                    break;

                case "btnMapFontStaffedATC":
                    dlg.Font = mMapFontStaffedATC;
                    break;

                case "btnMapFontAirports":
                    dlg.Font = mMapFontAirports;
                    break;

                case "btnMapFontAircraft":
                    dlg.Font = mMapFontAircraft;
                    break;

                case "btnMapFontPopupText":
                    dlg.Font = mMapFontPopupText;
                    break;
            }

            // On cancel, the font field keeps its old value and the Apply state is untouched.
            DialogResult res = dlg.ShowDialog();
            if (res == DialogResult.OK)
            {
                switch (((Button) sender).Name)
                {
                    case "btnMapFontUnstaffedATC":
                        // The dialog's Font object is stored as it is, routed by the same Name
                        // switch back to the field it was seeded from.
                        mMapFontUnstaffedATC = dlg.Font;
                        break;

                    case "btnMapFontStaffedATC":
                        mMapFontStaffedATC = dlg.Font;
                        break;

                    case "btnMapFontAirports":
                        mMapFontAirports = dlg.Font;
                        break;

                    case "btnMapFontAircraft":
                        mMapFontAircraft = dlg.Font;
                        break;

                    case "btnMapFontPopupText":
                        mMapFontPopupText = dlg.Font;
                        break;
                }

                // All five captions are refreshed, not only the one for the clicked button.
                SetFontButtonText();

                this.btnApply.Enabled = true;
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Captions go through SerializableFont so they use the same text format as Load, where
        /// each caption is the stored SerializableFont's ToString.
        /// </summary>
        private void SetFontButtonText()
        {
            this.btnMapFontUnstaffedATC.Text = SerializableFont.FromFont(mMapFontUnstaffedATC).ToString();
            this.btnMapFontStaffedATC.Text = SerializableFont.FromFont(mMapFontStaffedATC).ToString();
            this.btnMapFontAirports.Text = SerializableFont.FromFont(mMapFontAirports).ToString();
            this.btnMapFontAircraft.Text = SerializableFont.FromFont(mMapFontAircraft).ToString();
            this.btnMapFontPopupText.Text = SerializableFont.FromFont(mMapFontPopupText).ToString();
        }

        private void chkUseProxy_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling this box changes which proxy fields are enabled and counts as a pending
            // change.
            SetProxyControlStates();
            btnApply.Enabled = true;
        }

        private void chkUseDefaultProxy_CheckedChanged(object sender, EventArgs e)
        {
            // Same as the use-proxy box. This handler also fires from Load and Restore Defaults
            // when the value changes.
            SetProxyControlStates();
            btnApply.Enabled = true;
        }

        private void SetProxyControlStates()
        {
            // The address and port are needed only for a non-default proxy. Credentials, however,
            // stay editable whenever a proxy is used, including with the system default address.
            pnlProxyAddress.Enabled = chkUseProxy.Checked && !chkUseDefaultProxy.Checked;
            // Disabling the group box also disables the user and password boxes it contains.
            grpProxyAuth.Enabled = chkUseProxy.Checked;
            // The default-address box is greyed out while no proxy is used, but its checked state
            // is kept and still saved by ApplySettings.
            chkUseDefaultProxy.Enabled = chkUseProxy.Checked;
        }

        private bool ValidateSettings()
        {
            // Each check applies only when a custom proxy address is in use. They run in order:
            // empty address, empty port, unparsable port, port out of range. The first failure
            // focuses the offending box and stops the rest.
            if (chkUseProxy.Checked && !chkUseDefaultProxy.Checked && txtProxyAddress.Text.Equals(""))
            {
                MessageBox.Show(this, "Please enter the proxy address if you wish to use a proxy.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtProxyAddress.Focus();
                return false;
            }

            // Empty text is caught separately so the message asks for a port instead of calling it
            // invalid.
            if (chkUseProxy.Checked && !chkUseDefaultProxy.Checked && txtProxyPort.Text.Equals(""))
            {
                MessageBox.Show(this, "Please enter the proxy port if you wish to use a proxy.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtProxyPort.Focus();
                return false;
            }

            if (chkUseProxy.Checked && !chkUseDefaultProxy.Checked)
            {
                int port;
                // Text such as "80a", or a digit string too large for int such as "99999999999",
                // fails TryParse here.
                if (!int.TryParse(txtProxyPort.Text, out port))
                {
                    MessageBox.Show(this, "Invalid proxy port entered. It must be an integer between 1 and 65535.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtProxyPort.Focus();
                    return false;
                }

                // A value can parse and still be rejected here. For example, "0" or "70000" fails,
                // while "8080" passes.
                if (port < 1 || port > 65535)
                {
                    MessageBox.Show(this, "Invalid proxy port entered. It must be an integer between 1 and 65535.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtProxyPort.Focus();
                    return false;
                }
            }

            // With the proxy off or the system default address selected, validation passes
            // whatever the text boxes hold.
            return true;
        }

        /// <summary>
        /// This filters port keystrokes, but the text can still contain non-digits, so
        /// ValidateSettings and ApplySettings parse it again rather than trust this filter.
        /// </summary>
        private void txtProxyPort_KeyDown(object sender, KeyEventArgs e)
        {
            // Always allow backspace and delete to work as expected
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                // Deletion keys enable Apply straight away. TextChanged also enables it once the
                // text actually changes.
                btnApply.Enabled = true;
                return;
            }

            // Don't interfere with spacial keys
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right
                || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down
                || e.KeyCode == Keys.Home || e.KeyCode == Keys.End)
            {
                // Navigation keys pass through without enabling Apply because they do not change
                // the text.
                return;
            }

            // Only allow numbers
            if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
            {
                // Top-row digit keys are accepted and mark a pending change.
                btnApply.Enabled = true;
                return;
            }

            // The numeric keypad digits
            if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
            {
                // Keypad digits are accepted the same way as the top-row digits.
                btnApply.Enabled = true;
                return;
            }
            
            // SuppressKeyPress stops the character from reaching the text box for every key not
            // accepted above.
            e.SuppressKeyPress = true;
        }

        private void txtProxyAddress_TextChanged(object sender, EventArgs e)
        {
            // These text handlers only mark a pending change. They also fire from the assignments
            // in Load and Restore Defaults.
            btnApply.Enabled = true;
        }

        private void txtProxyPort_TextChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void txtProxyUser_TextChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void txtProxyPassword_TextChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void chkSaveProxyPassword_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }
    }
}
