namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
	partial class MainForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle44 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle45 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle46 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle47 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle48 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle49 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle50 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle51 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle52 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle53 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.StatMain = new System.Windows.Forms.StatusStrip();
			this.LblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.LblConnections = new System.Windows.Forms.ToolStripStatusLabel();
			this.LblMouseCoords = new System.Windows.Forms.ToolStripStatusLabel();
			this.TabControlMain = new System.Windows.Forms.TabControl();
			this.TabPageMap = new System.Windows.Forms.TabPage();
			this.TaoMain = new Tao.Platform.Windows.SimpleOpenGlControl();
			this.TabPageControllers = new System.Windows.Forms.TabPage();
			this.SplitControllers = new System.Windows.Forms.SplitContainer();
			this.GrpControllers = new System.Windows.Forms.GroupBox();
			this.GridControllers = new System.Windows.Forms.DataGridView();
			this.GrpObservers = new System.Windows.Forms.GroupBox();
			this.GridObservers = new System.Windows.Forms.DataGridView();
			this.TabPageFlights = new System.Windows.Forms.TabPage();
			this.GrpFlights = new System.Windows.Forms.GroupBox();
			this.GridFlights = new System.Windows.Forms.DataGridView();
			this.TabPageCountry = new System.Windows.Forms.TabPage();
			this.SplitCountry = new System.Windows.Forms.SplitContainer();
			this.GrpCountryControllers = new System.Windows.Forms.GroupBox();
			this.GridCountryControllers = new System.Windows.Forms.DataGridView();
			this.GrpCountryFlights = new System.Windows.Forms.GroupBox();
			this.GridCountryFlights = new System.Windows.Forms.DataGridView();
			this.TabPageFir = new System.Windows.Forms.TabPage();
			this.SplitFir = new System.Windows.Forms.SplitContainer();
			this.GrpFirControllers = new System.Windows.Forms.GroupBox();
			this.GridFirControllers = new System.Windows.Forms.DataGridView();
			this.GrpFirFlights = new System.Windows.Forms.GroupBox();
			this.GridFirFlights = new System.Windows.Forms.DataGridView();
			this.TabPageAirport = new System.Windows.Forms.TabPage();
			this.SplitAirport = new System.Windows.Forms.SplitContainer();
			this.GrpAirportControllers = new System.Windows.Forms.GroupBox();
			this.GridAirportControllers = new System.Windows.Forms.DataGridView();
			this.SplitAirportFlights = new System.Windows.Forms.SplitContainer();
			this.GrpAirportDepartures = new System.Windows.Forms.GroupBox();
			this.GridAirportDepartures = new System.Windows.Forms.DataGridView();
			this.GrpAirportArrivals = new System.Windows.Forms.GroupBox();
			this.GridAirportArrivals = new System.Windows.Forms.DataGridView();
			this.TabPageFiltered = new System.Windows.Forms.TabPage();
			this.SplitFiltered = new System.Windows.Forms.SplitContainer();
			this.GrpFilteredControllers = new System.Windows.Forms.GroupBox();
			this.GridFilteredControllers = new System.Windows.Forms.DataGridView();
			this.GrpFilteredFlights = new System.Windows.Forms.GroupBox();
			this.GridFilteredFlights = new System.Windows.Forms.DataGridView();
			this.TabPageServers = new System.Windows.Forms.TabPage();
			this.GridNetworkServers = new System.Windows.Forms.DataGridView();
			this.ToolStripMain = new System.Windows.Forms.ToolStrip();
			this.BtnRefresh = new System.Windows.Forms.ToolStripButton();
			this.BtnStop = new System.Windows.Forms.ToolStripButton();
			this.BtnToggleAutoRefresh = new System.Windows.Forms.ToolStripButton();
			this.BtnSettings = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.TxtJump = new System.Windows.Forms.ToolStripTextBox();
			this.BtnGoJump = new System.Windows.Forms.ToolStripButton();
			this.CboFavorites = new System.Windows.Forms.ToolStripComboBox();
			this.BtnAddFavorite = new System.Windows.Forms.ToolStripButton();
			this.CboFilters = new System.Windows.Forms.ToolStripComboBox();
			this.BtnAddFilter = new System.Windows.Forms.ToolStripButton();
			this.CboMapBookmarks = new System.Windows.Forms.ToolStripComboBox();
			this.BtnAddMapBookmark = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnMetarPanel = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnWorldView = new System.Windows.Forms.ToolStripButton();
			this.BtnPreviousView = new System.Windows.Forms.ToolStripButton();
			this.BtnNextView = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnShowFlights = new System.Windows.Forms.ToolStripButton();
			this.BtnShowFlightCallsigns = new System.Windows.Forms.ToolStripButton();
			this.BtnHighlightFiltered = new System.Windows.Forms.ToolStripButton();
			this.BtnShowAtc = new System.Windows.Forms.ToolStripButton();
			this.BtnShowFirs = new System.Windows.Forms.ToolStripButton();
			this.BtnShowFirLabels = new System.Windows.Forms.ToolStripButton();
			this.BtnShowStaffedAirports = new System.Windows.Forms.ToolStripButton();
			this.BtnShowUnstaffedAirports = new System.Windows.Forms.ToolStripButton();
			this.BtnShowInactiveAirports = new System.Windows.Forms.ToolStripButton();
			this.BtnShowOpsCounts = new System.Windows.Forms.ToolStripButton();
			this.BtnClearMapMarkings = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.BtnHelp = new System.Windows.Forms.ToolStripButton();
			this.ProgMain = new System.Windows.Forms.ToolStripProgressBar();
			this.LstJumpMatches = new System.Windows.Forms.ListBox();
			this.BtnShowFirSectors = new System.Windows.Forms.ToolStripButton();
			this.StatMain.SuspendLayout();
			this.TabControlMain.SuspendLayout();
			this.TabPageMap.SuspendLayout();
			this.TabPageControllers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SplitControllers)).BeginInit();
			this.SplitControllers.Panel1.SuspendLayout();
			this.SplitControllers.Panel2.SuspendLayout();
			this.SplitControllers.SuspendLayout();
			this.GrpControllers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridControllers)).BeginInit();
			this.GrpObservers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridObservers)).BeginInit();
			this.TabPageFlights.SuspendLayout();
			this.GrpFlights.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridFlights)).BeginInit();
			this.TabPageCountry.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SplitCountry)).BeginInit();
			this.SplitCountry.Panel1.SuspendLayout();
			this.SplitCountry.Panel2.SuspendLayout();
			this.SplitCountry.SuspendLayout();
			this.GrpCountryControllers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridCountryControllers)).BeginInit();
			this.GrpCountryFlights.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridCountryFlights)).BeginInit();
			this.TabPageFir.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SplitFir)).BeginInit();
			this.SplitFir.Panel1.SuspendLayout();
			this.SplitFir.Panel2.SuspendLayout();
			this.SplitFir.SuspendLayout();
			this.GrpFirControllers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridFirControllers)).BeginInit();
			this.GrpFirFlights.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridFirFlights)).BeginInit();
			this.TabPageAirport.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SplitAirport)).BeginInit();
			this.SplitAirport.Panel1.SuspendLayout();
			this.SplitAirport.Panel2.SuspendLayout();
			this.SplitAirport.SuspendLayout();
			this.GrpAirportControllers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridAirportControllers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SplitAirportFlights)).BeginInit();
			this.SplitAirportFlights.Panel1.SuspendLayout();
			this.SplitAirportFlights.Panel2.SuspendLayout();
			this.SplitAirportFlights.SuspendLayout();
			this.GrpAirportDepartures.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridAirportDepartures)).BeginInit();
			this.GrpAirportArrivals.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridAirportArrivals)).BeginInit();
			this.TabPageFiltered.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SplitFiltered)).BeginInit();
			this.SplitFiltered.Panel1.SuspendLayout();
			this.SplitFiltered.Panel2.SuspendLayout();
			this.SplitFiltered.SuspendLayout();
			this.GrpFilteredControllers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridFilteredControllers)).BeginInit();
			this.GrpFilteredFlights.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridFilteredFlights)).BeginInit();
			this.TabPageServers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridNetworkServers)).BeginInit();
			this.ToolStripMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// StatMain
			// 
			this.StatMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.LblStatus,
			this.LblConnections,
			this.LblMouseCoords});
			this.StatMain.Location = new System.Drawing.Point(0, 542);
			this.StatMain.Name = "StatMain";
			this.StatMain.Size = new System.Drawing.Size(1223, 24);
			this.StatMain.TabIndex = 2;
			this.StatMain.Text = "statusStrip1";
			// 
			// LblStatus
			// 
			this.LblStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.LblStatus.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.LblStatus.Name = "LblStatus";
			this.LblStatus.Size = new System.Drawing.Size(516, 19);
			this.LblStatus.Spring = true;
			this.LblStatus.Text = "Initialized";
			this.LblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LblConnections
			// 
			this.LblConnections.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.LblConnections.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.LblConnections.Name = "LblConnections";
			this.LblConnections.Size = new System.Drawing.Size(516, 19);
			this.LblConnections.Spring = true;
			this.LblConnections.Text = "0 total connections (0 pilots, 0 controllers, 0 ATISes, 0 observers)";
			this.LblConnections.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LblMouseCoords
			// 
			this.LblMouseCoords.AutoSize = false;
			this.LblMouseCoords.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.LblMouseCoords.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.LblMouseCoords.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LblMouseCoords.Name = "LblMouseCoords";
			this.LblMouseCoords.Size = new System.Drawing.Size(175, 19);
			this.LblMouseCoords.Text = "0.0  0.0";
			// 
			// TabControlMain
			// 
			this.TabControlMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right));
			this.TabControlMain.Controls.Add(this.TabPageMap);
			this.TabControlMain.Controls.Add(this.TabPageControllers);
			this.TabControlMain.Controls.Add(this.TabPageFlights);
			this.TabControlMain.Controls.Add(this.TabPageCountry);
			this.TabControlMain.Controls.Add(this.TabPageFir);
			this.TabControlMain.Controls.Add(this.TabPageAirport);
			this.TabControlMain.Controls.Add(this.TabPageFiltered);
			this.TabControlMain.Controls.Add(this.TabPageServers);
			this.TabControlMain.Location = new System.Drawing.Point(2, 27);
			this.TabControlMain.Name = "TabControlMain";
			this.TabControlMain.SelectedIndex = 0;
			this.TabControlMain.Size = new System.Drawing.Size(1219, 519);
			this.TabControlMain.TabIndex = 1;
			this.TabControlMain.SelectedIndexChanged += new System.EventHandler(this.TabControlMain_SelectedIndexChanged);
			// 
			// TabPageMap
			// 
			this.TabPageMap.Controls.Add(this.TaoMain);
			this.TabPageMap.Location = new System.Drawing.Point(4, 22);
			this.TabPageMap.Name = "TabPageMap";
			this.TabPageMap.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageMap.Size = new System.Drawing.Size(1211, 493);
			this.TabPageMap.TabIndex = 1;
			this.TabPageMap.Text = "Map";
			this.TabPageMap.UseVisualStyleBackColor = true;
			// 
			// TaoMain
			// 
			this.TaoMain.AccumBits = ((byte)(0));
			this.TaoMain.AutoCheckErrors = false;
			this.TaoMain.AutoFinish = false;
			this.TaoMain.AutoMakeCurrent = true;
			this.TaoMain.AutoSwapBuffers = true;
			this.TaoMain.BackColor = System.Drawing.SystemColors.Control;
			this.TaoMain.ColorBits = ((byte)(32));
			this.TaoMain.DepthBits = ((byte)(16));
			this.TaoMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TaoMain.Location = new System.Drawing.Point(3, 3);
			this.TaoMain.Name = "TaoMain";
			this.TaoMain.Size = new System.Drawing.Size(1205, 487);
			this.TaoMain.StencilBits = ((byte)(0));
			this.TaoMain.TabIndex = 3;
			this.TaoMain.Paint += new System.Windows.Forms.PaintEventHandler(this.TaoMain_Paint);
			this.TaoMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TaoMain_MouseDown);
			this.TaoMain.MouseLeave += new System.EventHandler(this.TaoMain_MouseLeave);
			this.TaoMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TaoMain_MouseMove);
			this.TaoMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TaoMain_MouseUp);
			this.TaoMain.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.TaoMain_MouseWheel);
			this.TaoMain.Resize += new System.EventHandler(this.TaoMain_Resize);
			// 
			// TabPageControllers
			// 
			this.TabPageControllers.Controls.Add(this.SplitControllers);
			this.TabPageControllers.Location = new System.Drawing.Point(4, 22);
			this.TabPageControllers.Name = "TabPageControllers";
			this.TabPageControllers.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageControllers.Size = new System.Drawing.Size(1211, 493);
			this.TabPageControllers.TabIndex = 2;
			this.TabPageControllers.Text = "Controllers";
			this.TabPageControllers.UseVisualStyleBackColor = true;
			// 
			// SplitControllers
			// 
			this.SplitControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitControllers.Location = new System.Drawing.Point(3, 3);
			this.SplitControllers.Name = "SplitControllers";
			this.SplitControllers.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// SplitControllers.Panel1
			// 
			this.SplitControllers.Panel1.Controls.Add(this.GrpControllers);
			// 
			// SplitControllers.Panel2
			// 
			this.SplitControllers.Panel2.Controls.Add(this.GrpObservers);
			this.SplitControllers.Size = new System.Drawing.Size(1205, 487);
			this.SplitControllers.SplitterDistance = 243;
			this.SplitControllers.TabIndex = 2;
			// 
			// GrpControllers
			// 
			this.GrpControllers.Controls.Add(this.GridControllers);
			this.GrpControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpControllers.Location = new System.Drawing.Point(0, 0);
			this.GrpControllers.Name = "GrpControllers";
			this.GrpControllers.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpControllers.Size = new System.Drawing.Size(1205, 243);
			this.GrpControllers.TabIndex = 3;
			this.GrpControllers.TabStop = false;
			this.GrpControllers.Text = "Active Controllers";
			// 
			// GridControllers
			// 
			this.GridControllers.AllowUserToAddRows = false;
			this.GridControllers.AllowUserToDeleteRows = false;
			this.GridControllers.AllowUserToResizeColumns = false;
			this.GridControllers.AllowUserToResizeRows = false;
			this.GridControllers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridControllers.BackgroundColor = System.Drawing.Color.Lavender;
			this.GridControllers.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridControllers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridControllers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.GridControllers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.Lavender;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridControllers.DefaultCellStyle = dataGridViewCellStyle4;
			this.GridControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridControllers.GridColor = System.Drawing.SystemColors.Control;
			this.GridControllers.Location = new System.Drawing.Point(5, 16);
			this.GridControllers.MultiSelect = false;
			this.GridControllers.Name = "GridControllers";
			this.GridControllers.ReadOnly = true;
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridControllers.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
			this.GridControllers.RowHeadersVisible = false;
			this.GridControllers.RowTemplate.Height = 17;
			this.GridControllers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridControllers.ShowCellToolTips = false;
			this.GridControllers.Size = new System.Drawing.Size(1195, 222);
			this.GridControllers.TabIndex = 3;
			this.GridControllers.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ControllerGrid_CellDoubleClick);
			this.GridControllers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ControllerGrid_MouseUp);
			// 
			// GrpObservers
			// 
			this.GrpObservers.Controls.Add(this.GridObservers);
			this.GrpObservers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpObservers.Location = new System.Drawing.Point(0, 0);
			this.GrpObservers.Name = "GrpObservers";
			this.GrpObservers.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpObservers.Size = new System.Drawing.Size(1205, 240);
			this.GrpObservers.TabIndex = 4;
			this.GrpObservers.TabStop = false;
			this.GrpObservers.Text = "Observers";
			// 
			// GridObservers
			// 
			this.GridObservers.AllowUserToAddRows = false;
			this.GridObservers.AllowUserToDeleteRows = false;
			this.GridObservers.AllowUserToResizeColumns = false;
			this.GridObservers.AllowUserToResizeRows = false;
			this.GridObservers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridObservers.BackgroundColor = System.Drawing.Color.Lavender;
			this.GridObservers.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridObservers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridObservers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
			this.GridObservers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle12.BackColor = System.Drawing.Color.Lavender;
			dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridObservers.DefaultCellStyle = dataGridViewCellStyle12;
			this.GridObservers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridObservers.GridColor = System.Drawing.SystemColors.Control;
			this.GridObservers.Location = new System.Drawing.Point(5, 16);
			this.GridObservers.MultiSelect = false;
			this.GridObservers.Name = "GridObservers";
			this.GridObservers.ReadOnly = true;
			dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle17.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridObservers.RowHeadersDefaultCellStyle = dataGridViewCellStyle17;
			this.GridObservers.RowHeadersVisible = false;
			this.GridObservers.RowTemplate.Height = 17;
			this.GridObservers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridObservers.ShowCellToolTips = false;
			this.GridObservers.Size = new System.Drawing.Size(1195, 219);
			this.GridObservers.TabIndex = 4;
			this.GridObservers.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ControllerGrid_CellDoubleClick);
			this.GridObservers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ControllerGrid_MouseUp);
			// 
			// TabPageFlights
			// 
			this.TabPageFlights.Controls.Add(this.GrpFlights);
			this.TabPageFlights.Location = new System.Drawing.Point(4, 22);
			this.TabPageFlights.Name = "TabPageFlights";
			this.TabPageFlights.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageFlights.Size = new System.Drawing.Size(1211, 493);
			this.TabPageFlights.TabIndex = 4;
			this.TabPageFlights.Text = "Flights";
			this.TabPageFlights.UseVisualStyleBackColor = true;
			// 
			// GrpFlights
			// 
			this.GrpFlights.Controls.Add(this.GridFlights);
			this.GrpFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpFlights.Location = new System.Drawing.Point(3, 3);
			this.GrpFlights.Name = "GrpFlights";
			this.GrpFlights.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpFlights.Size = new System.Drawing.Size(1205, 487);
			this.GrpFlights.TabIndex = 4;
			this.GrpFlights.TabStop = false;
			this.GrpFlights.Text = "All Flights";
			// 
			// GridFlights
			// 
			this.GridFlights.AllowUserToAddRows = false;
			this.GridFlights.AllowUserToDeleteRows = false;
			this.GridFlights.AllowUserToResizeColumns = false;
			this.GridFlights.AllowUserToResizeRows = false;
			this.GridFlights.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridFlights.BackgroundColor = System.Drawing.Color.Cornsilk;
			this.GridFlights.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridFlights.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridFlights.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle18;
			this.GridFlights.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle21.BackColor = System.Drawing.Color.Cornsilk;
			dataGridViewCellStyle21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle21.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle21.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle21.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridFlights.DefaultCellStyle = dataGridViewCellStyle21;
			this.GridFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridFlights.GridColor = System.Drawing.SystemColors.Control;
			this.GridFlights.Location = new System.Drawing.Point(5, 16);
			this.GridFlights.MultiSelect = false;
			this.GridFlights.Name = "GridFlights";
			this.GridFlights.ReadOnly = true;
			dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle22.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle22.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle22.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle22.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle22.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridFlights.RowHeadersDefaultCellStyle = dataGridViewCellStyle22;
			this.GridFlights.RowHeadersVisible = false;
			this.GridFlights.RowTemplate.Height = 17;
			this.GridFlights.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridFlights.ShowCellToolTips = false;
			this.GridFlights.Size = new System.Drawing.Size(1195, 466);
			this.GridFlights.TabIndex = 4;
			this.GridFlights.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.FlightGrid_CellDoubleClick);
			this.GridFlights.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FlightGrid_MouseUp);
			// 
			// TabPageCountry
			// 
			this.TabPageCountry.Controls.Add(this.SplitCountry);
			this.TabPageCountry.Location = new System.Drawing.Point(4, 22);
			this.TabPageCountry.Name = "TabPageCountry";
			this.TabPageCountry.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageCountry.Size = new System.Drawing.Size(1211, 493);
			this.TabPageCountry.TabIndex = 5;
			this.TabPageCountry.Text = "Country Details";
			this.TabPageCountry.UseVisualStyleBackColor = true;
			// 
			// SplitCountry
			// 
			this.SplitCountry.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitCountry.Location = new System.Drawing.Point(3, 3);
			this.SplitCountry.Name = "SplitCountry";
			this.SplitCountry.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// SplitCountry.Panel1
			// 
			this.SplitCountry.Panel1.Controls.Add(this.GrpCountryControllers);
			// 
			// SplitCountry.Panel2
			// 
			this.SplitCountry.Panel2.Controls.Add(this.GrpCountryFlights);
			this.SplitCountry.Size = new System.Drawing.Size(1205, 487);
			this.SplitCountry.SplitterDistance = 228;
			this.SplitCountry.TabIndex = 0;
			// 
			// GrpCountryControllers
			// 
			this.GrpCountryControllers.Controls.Add(this.GridCountryControllers);
			this.GrpCountryControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpCountryControllers.Location = new System.Drawing.Point(0, 0);
			this.GrpCountryControllers.Name = "GrpCountryControllers";
			this.GrpCountryControllers.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpCountryControllers.Size = new System.Drawing.Size(1205, 228);
			this.GrpCountryControllers.TabIndex = 4;
			this.GrpCountryControllers.TabStop = false;
			this.GrpCountryControllers.Text = "Active Controllers";
			// 
			// GridCountryControllers
			// 
			this.GridCountryControllers.AllowUserToAddRows = false;
			this.GridCountryControllers.AllowUserToDeleteRows = false;
			this.GridCountryControllers.AllowUserToResizeColumns = false;
			this.GridCountryControllers.AllowUserToResizeRows = false;
			this.GridCountryControllers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridCountryControllers.BackgroundColor = System.Drawing.Color.Lavender;
			this.GridCountryControllers.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridCountryControllers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridCountryControllers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle23;
			this.GridCountryControllers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle25.BackColor = System.Drawing.Color.Lavender;
			dataGridViewCellStyle25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle25.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle25.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle25.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle25.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridCountryControllers.DefaultCellStyle = dataGridViewCellStyle25;
			this.GridCountryControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridCountryControllers.GridColor = System.Drawing.SystemColors.Control;
			this.GridCountryControllers.Location = new System.Drawing.Point(5, 16);
			this.GridCountryControllers.MultiSelect = false;
			this.GridCountryControllers.Name = "GridCountryControllers";
			this.GridCountryControllers.ReadOnly = true;
			dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle26.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle26.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle26.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle26.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle26.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridCountryControllers.RowHeadersDefaultCellStyle = dataGridViewCellStyle26;
			this.GridCountryControllers.RowHeadersVisible = false;
			this.GridCountryControllers.RowTemplate.Height = 17;
			this.GridCountryControllers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridCountryControllers.ShowCellToolTips = false;
			this.GridCountryControllers.Size = new System.Drawing.Size(1195, 207);
			this.GridCountryControllers.TabIndex = 3;
			this.GridCountryControllers.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ControllerGrid_CellDoubleClick);
			this.GridCountryControllers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ControllerGrid_MouseUp);
			// 
			// GrpCountryFlights
			// 
			this.GrpCountryFlights.Controls.Add(this.GridCountryFlights);
			this.GrpCountryFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpCountryFlights.Location = new System.Drawing.Point(0, 0);
			this.GrpCountryFlights.Name = "GrpCountryFlights";
			this.GrpCountryFlights.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpCountryFlights.Size = new System.Drawing.Size(1205, 255);
			this.GrpCountryFlights.TabIndex = 0;
			this.GrpCountryFlights.TabStop = false;
			this.GrpCountryFlights.Text = "Flights";
			// 
			// GridCountryFlights
			// 
			this.GridCountryFlights.AllowUserToAddRows = false;
			this.GridCountryFlights.AllowUserToDeleteRows = false;
			this.GridCountryFlights.AllowUserToResizeColumns = false;
			this.GridCountryFlights.AllowUserToResizeRows = false;
			this.GridCountryFlights.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridCountryFlights.BackgroundColor = System.Drawing.Color.Cornsilk;
			this.GridCountryFlights.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridCountryFlights.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle27.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle27.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle27.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle27.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle27.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridCountryFlights.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle27;
			this.GridCountryFlights.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle28.BackColor = System.Drawing.Color.Cornsilk;
			dataGridViewCellStyle28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle28.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle28.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle28.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle28.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridCountryFlights.DefaultCellStyle = dataGridViewCellStyle28;
			this.GridCountryFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridCountryFlights.GridColor = System.Drawing.SystemColors.Control;
			this.GridCountryFlights.Location = new System.Drawing.Point(5, 16);
			this.GridCountryFlights.MultiSelect = false;
			this.GridCountryFlights.Name = "GridCountryFlights";
			this.GridCountryFlights.ReadOnly = true;
			dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle29.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle29.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle29.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle29.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle29.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridCountryFlights.RowHeadersDefaultCellStyle = dataGridViewCellStyle29;
			this.GridCountryFlights.RowHeadersVisible = false;
			this.GridCountryFlights.RowTemplate.Height = 17;
			this.GridCountryFlights.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridCountryFlights.ShowCellToolTips = false;
			this.GridCountryFlights.Size = new System.Drawing.Size(1195, 234);
			this.GridCountryFlights.TabIndex = 4;
			this.GridCountryFlights.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.FlightGrid_CellDoubleClick);
			this.GridCountryFlights.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FlightGrid_MouseUp);
			// 
			// TabPageFir
			// 
			this.TabPageFir.Controls.Add(this.SplitFir);
			this.TabPageFir.Location = new System.Drawing.Point(4, 22);
			this.TabPageFir.Name = "TabPageFir";
			this.TabPageFir.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageFir.Size = new System.Drawing.Size(1211, 493);
			this.TabPageFir.TabIndex = 6;
			this.TabPageFir.Text = "FIR/ARTCC Details";
			this.TabPageFir.UseVisualStyleBackColor = true;
			// 
			// SplitFir
			// 
			this.SplitFir.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitFir.Location = new System.Drawing.Point(3, 3);
			this.SplitFir.Name = "SplitFir";
			this.SplitFir.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// SplitFir.Panel1
			// 
			this.SplitFir.Panel1.Controls.Add(this.GrpFirControllers);
			// 
			// SplitFir.Panel2
			// 
			this.SplitFir.Panel2.Controls.Add(this.GrpFirFlights);
			this.SplitFir.Size = new System.Drawing.Size(1205, 487);
			this.SplitFir.SplitterDistance = 137;
			this.SplitFir.TabIndex = 1;
			// 
			// GrpFirControllers
			// 
			this.GrpFirControllers.Controls.Add(this.GridFirControllers);
			this.GrpFirControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpFirControllers.Location = new System.Drawing.Point(0, 0);
			this.GrpFirControllers.Name = "GrpFirControllers";
			this.GrpFirControllers.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpFirControllers.Size = new System.Drawing.Size(1205, 137);
			this.GrpFirControllers.TabIndex = 4;
			this.GrpFirControllers.TabStop = false;
			this.GrpFirControllers.Text = "Active Controllers";
			// 
			// GridFirControllers
			// 
			this.GridFirControllers.AllowUserToAddRows = false;
			this.GridFirControllers.AllowUserToDeleteRows = false;
			this.GridFirControllers.AllowUserToResizeColumns = false;
			this.GridFirControllers.AllowUserToResizeRows = false;
			this.GridFirControllers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridFirControllers.BackgroundColor = System.Drawing.Color.Lavender;
			this.GridFirControllers.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridFirControllers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle30.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle30.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle30.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle30.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle30.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridFirControllers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle30;
			this.GridFirControllers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle31.BackColor = System.Drawing.Color.Lavender;
			dataGridViewCellStyle31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle31.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle31.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle31.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle31.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridFirControllers.DefaultCellStyle = dataGridViewCellStyle31;
			this.GridFirControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridFirControllers.GridColor = System.Drawing.SystemColors.Control;
			this.GridFirControllers.Location = new System.Drawing.Point(5, 16);
			this.GridFirControllers.MultiSelect = false;
			this.GridFirControllers.Name = "GridFirControllers";
			this.GridFirControllers.ReadOnly = true;
			dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle32.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle32.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle32.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle32.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle32.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridFirControllers.RowHeadersDefaultCellStyle = dataGridViewCellStyle32;
			this.GridFirControllers.RowHeadersVisible = false;
			this.GridFirControllers.RowTemplate.Height = 17;
			this.GridFirControllers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridFirControllers.ShowCellToolTips = false;
			this.GridFirControllers.Size = new System.Drawing.Size(1195, 116);
			this.GridFirControllers.TabIndex = 3;
			this.GridFirControllers.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ControllerGrid_CellDoubleClick);
			this.GridFirControllers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ControllerGrid_MouseUp);
			// 
			// GrpFirFlights
			// 
			this.GrpFirFlights.Controls.Add(this.GridFirFlights);
			this.GrpFirFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpFirFlights.Location = new System.Drawing.Point(0, 0);
			this.GrpFirFlights.Name = "GrpFirFlights";
			this.GrpFirFlights.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpFirFlights.Size = new System.Drawing.Size(1205, 346);
			this.GrpFirFlights.TabIndex = 0;
			this.GrpFirFlights.TabStop = false;
			this.GrpFirFlights.Text = "Flights";
			// 
			// GridFirFlights
			// 
			this.GridFirFlights.AllowUserToAddRows = false;
			this.GridFirFlights.AllowUserToDeleteRows = false;
			this.GridFirFlights.AllowUserToResizeColumns = false;
			this.GridFirFlights.AllowUserToResizeRows = false;
			this.GridFirFlights.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridFirFlights.BackgroundColor = System.Drawing.Color.Cornsilk;
			this.GridFirFlights.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridFirFlights.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle33.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle33.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle33.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle33.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle33.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle33.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridFirFlights.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle33;
			this.GridFirFlights.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle34.BackColor = System.Drawing.Color.Cornsilk;
			dataGridViewCellStyle34.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle34.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle34.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle34.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle34.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridFirFlights.DefaultCellStyle = dataGridViewCellStyle34;
			this.GridFirFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridFirFlights.GridColor = System.Drawing.SystemColors.Control;
			this.GridFirFlights.Location = new System.Drawing.Point(5, 16);
			this.GridFirFlights.MultiSelect = false;
			this.GridFirFlights.Name = "GridFirFlights";
			this.GridFirFlights.ReadOnly = true;
			dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle35.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle35.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle35.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle35.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle35.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle35.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridFirFlights.RowHeadersDefaultCellStyle = dataGridViewCellStyle35;
			this.GridFirFlights.RowHeadersVisible = false;
			this.GridFirFlights.RowTemplate.Height = 17;
			this.GridFirFlights.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridFirFlights.ShowCellToolTips = false;
			this.GridFirFlights.Size = new System.Drawing.Size(1195, 325);
			this.GridFirFlights.TabIndex = 4;
			this.GridFirFlights.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.FlightGrid_CellDoubleClick);
			this.GridFirFlights.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FlightGrid_MouseUp);
			// 
			// TabPageAirport
			// 
			this.TabPageAirport.Controls.Add(this.SplitAirport);
			this.TabPageAirport.Location = new System.Drawing.Point(4, 22);
			this.TabPageAirport.Name = "TabPageAirport";
			this.TabPageAirport.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageAirport.Size = new System.Drawing.Size(1211, 493);
			this.TabPageAirport.TabIndex = 7;
			this.TabPageAirport.Text = "Airport Details";
			this.TabPageAirport.UseVisualStyleBackColor = true;
			// 
			// SplitAirport
			// 
			this.SplitAirport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitAirport.Location = new System.Drawing.Point(3, 3);
			this.SplitAirport.Name = "SplitAirport";
			this.SplitAirport.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// SplitAirport.Panel1
			// 
			this.SplitAirport.Panel1.Controls.Add(this.GrpAirportControllers);
			// 
			// SplitAirport.Panel2
			// 
			this.SplitAirport.Panel2.Controls.Add(this.SplitAirportFlights);
			this.SplitAirport.Size = new System.Drawing.Size(1205, 487);
			this.SplitAirport.SplitterDistance = 137;
			this.SplitAirport.TabIndex = 0;
			// 
			// GrpAirportControllers
			// 
			this.GrpAirportControllers.Controls.Add(this.GridAirportControllers);
			this.GrpAirportControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpAirportControllers.Location = new System.Drawing.Point(0, 0);
			this.GrpAirportControllers.Name = "GrpAirportControllers";
			this.GrpAirportControllers.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpAirportControllers.Size = new System.Drawing.Size(1205, 137);
			this.GrpAirportControllers.TabIndex = 4;
			this.GrpAirportControllers.TabStop = false;
			this.GrpAirportControllers.Text = "Active Controllers";
			// 
			// GridAirportControllers
			// 
			this.GridAirportControllers.AllowUserToAddRows = false;
			this.GridAirportControllers.AllowUserToDeleteRows = false;
			this.GridAirportControllers.AllowUserToResizeColumns = false;
			this.GridAirportControllers.AllowUserToResizeRows = false;
			this.GridAirportControllers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridAirportControllers.BackgroundColor = System.Drawing.Color.Lavender;
			this.GridAirportControllers.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridAirportControllers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle36.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle36.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle36.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle36.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle36.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridAirportControllers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle36;
			this.GridAirportControllers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle37.BackColor = System.Drawing.Color.Lavender;
			dataGridViewCellStyle37.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle37.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle37.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle37.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle37.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridAirportControllers.DefaultCellStyle = dataGridViewCellStyle37;
			this.GridAirportControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridAirportControllers.GridColor = System.Drawing.SystemColors.Control;
			this.GridAirportControllers.Location = new System.Drawing.Point(5, 16);
			this.GridAirportControllers.MultiSelect = false;
			this.GridAirportControllers.Name = "GridAirportControllers";
			this.GridAirportControllers.ReadOnly = true;
			dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle38.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle38.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle38.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle38.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle38.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridAirportControllers.RowHeadersDefaultCellStyle = dataGridViewCellStyle38;
			this.GridAirportControllers.RowHeadersVisible = false;
			this.GridAirportControllers.RowTemplate.Height = 17;
			this.GridAirportControllers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridAirportControllers.ShowCellToolTips = false;
			this.GridAirportControllers.Size = new System.Drawing.Size(1195, 116);
			this.GridAirportControllers.TabIndex = 3;
			this.GridAirportControllers.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ControllerGrid_CellDoubleClick);
			this.GridAirportControllers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ControllerGrid_MouseUp);
			// 
			// SplitAirportFlights
			// 
			this.SplitAirportFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitAirportFlights.Location = new System.Drawing.Point(0, 0);
			this.SplitAirportFlights.Name = "SplitAirportFlights";
			// 
			// SplitAirportFlights.Panel1
			// 
			this.SplitAirportFlights.Panel1.Controls.Add(this.GrpAirportDepartures);
			// 
			// SplitAirportFlights.Panel2
			// 
			this.SplitAirportFlights.Panel2.Controls.Add(this.GrpAirportArrivals);
			this.SplitAirportFlights.Size = new System.Drawing.Size(1205, 346);
			this.SplitAirportFlights.SplitterDistance = 585;
			this.SplitAirportFlights.TabIndex = 0;
			// 
			// GrpAirportDepartures
			// 
			this.GrpAirportDepartures.Controls.Add(this.GridAirportDepartures);
			this.GrpAirportDepartures.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpAirportDepartures.Location = new System.Drawing.Point(0, 0);
			this.GrpAirportDepartures.Name = "GrpAirportDepartures";
			this.GrpAirportDepartures.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpAirportDepartures.Size = new System.Drawing.Size(585, 346);
			this.GrpAirportDepartures.TabIndex = 3;
			this.GrpAirportDepartures.TabStop = false;
			this.GrpAirportDepartures.Text = "Departures";
			// 
			// GridAirportDepartures
			// 
			this.GridAirportDepartures.AllowUserToAddRows = false;
			this.GridAirportDepartures.AllowUserToDeleteRows = false;
			this.GridAirportDepartures.AllowUserToResizeColumns = false;
			this.GridAirportDepartures.AllowUserToResizeRows = false;
			this.GridAirportDepartures.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridAirportDepartures.BackgroundColor = System.Drawing.Color.Cornsilk;
			this.GridAirportDepartures.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridAirportDepartures.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle39.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle39.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle39.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle39.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle39.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle39.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridAirportDepartures.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle39;
			this.GridAirportDepartures.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle40.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle40.BackColor = System.Drawing.Color.Cornsilk;
			dataGridViewCellStyle40.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle40.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle40.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle40.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle40.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridAirportDepartures.DefaultCellStyle = dataGridViewCellStyle40;
			this.GridAirportDepartures.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridAirportDepartures.GridColor = System.Drawing.SystemColors.Control;
			this.GridAirportDepartures.Location = new System.Drawing.Point(5, 16);
			this.GridAirportDepartures.MultiSelect = false;
			this.GridAirportDepartures.Name = "GridAirportDepartures";
			this.GridAirportDepartures.ReadOnly = true;
			dataGridViewCellStyle41.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle41.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle41.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle41.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle41.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle41.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle41.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridAirportDepartures.RowHeadersDefaultCellStyle = dataGridViewCellStyle41;
			this.GridAirportDepartures.RowHeadersVisible = false;
			this.GridAirportDepartures.RowTemplate.Height = 17;
			this.GridAirportDepartures.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridAirportDepartures.ShowCellToolTips = false;
			this.GridAirportDepartures.Size = new System.Drawing.Size(575, 325);
			this.GridAirportDepartures.TabIndex = 4;
			this.GridAirportDepartures.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.FlightGrid_CellDoubleClick);
			this.GridAirportDepartures.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FlightGrid_MouseUp);
			// 
			// GrpAirportArrivals
			// 
			this.GrpAirportArrivals.Controls.Add(this.GridAirportArrivals);
			this.GrpAirportArrivals.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpAirportArrivals.Location = new System.Drawing.Point(0, 0);
			this.GrpAirportArrivals.Name = "GrpAirportArrivals";
			this.GrpAirportArrivals.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpAirportArrivals.Size = new System.Drawing.Size(616, 346);
			this.GrpAirportArrivals.TabIndex = 3;
			this.GrpAirportArrivals.TabStop = false;
			this.GrpAirportArrivals.Text = "Arrivals";
			// 
			// GridAirportArrivals
			// 
			this.GridAirportArrivals.AllowUserToAddRows = false;
			this.GridAirportArrivals.AllowUserToDeleteRows = false;
			this.GridAirportArrivals.AllowUserToResizeColumns = false;
			this.GridAirportArrivals.AllowUserToResizeRows = false;
			this.GridAirportArrivals.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridAirportArrivals.BackgroundColor = System.Drawing.Color.Cornsilk;
			this.GridAirportArrivals.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridAirportArrivals.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle42.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle42.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle42.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle42.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle42.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle42.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle42.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridAirportArrivals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle42;
			this.GridAirportArrivals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle43.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle43.BackColor = System.Drawing.Color.Cornsilk;
			dataGridViewCellStyle43.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle43.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle43.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle43.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle43.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridAirportArrivals.DefaultCellStyle = dataGridViewCellStyle43;
			this.GridAirportArrivals.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridAirportArrivals.GridColor = System.Drawing.SystemColors.Control;
			this.GridAirportArrivals.Location = new System.Drawing.Point(5, 16);
			this.GridAirportArrivals.MultiSelect = false;
			this.GridAirportArrivals.Name = "GridAirportArrivals";
			this.GridAirportArrivals.ReadOnly = true;
			dataGridViewCellStyle44.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle44.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle44.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle44.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle44.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle44.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle44.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridAirportArrivals.RowHeadersDefaultCellStyle = dataGridViewCellStyle44;
			this.GridAirportArrivals.RowHeadersVisible = false;
			this.GridAirportArrivals.RowTemplate.Height = 17;
			this.GridAirportArrivals.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridAirportArrivals.ShowCellToolTips = false;
			this.GridAirportArrivals.Size = new System.Drawing.Size(606, 325);
			this.GridAirportArrivals.TabIndex = 4;
			this.GridAirportArrivals.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.FlightGrid_CellDoubleClick);
			this.GridAirportArrivals.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FlightGrid_MouseUp);
			// 
			// TabPageFiltered
			// 
			this.TabPageFiltered.Controls.Add(this.SplitFiltered);
			this.TabPageFiltered.Location = new System.Drawing.Point(4, 22);
			this.TabPageFiltered.Name = "TabPageFiltered";
			this.TabPageFiltered.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageFiltered.Size = new System.Drawing.Size(1211, 493);
			this.TabPageFiltered.TabIndex = 8;
			this.TabPageFiltered.Text = "Filtered Details";
			this.TabPageFiltered.UseVisualStyleBackColor = true;
			// 
			// SplitFiltered
			// 
			this.SplitFiltered.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SplitFiltered.Location = new System.Drawing.Point(3, 3);
			this.SplitFiltered.Name = "SplitFiltered";
			this.SplitFiltered.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// SplitFiltered.Panel1
			// 
			this.SplitFiltered.Panel1.Controls.Add(this.GrpFilteredControllers);
			// 
			// SplitFiltered.Panel2
			// 
			this.SplitFiltered.Panel2.Controls.Add(this.GrpFilteredFlights);
			this.SplitFiltered.Size = new System.Drawing.Size(1205, 487);
			this.SplitFiltered.SplitterDistance = 228;
			this.SplitFiltered.TabIndex = 2;
			// 
			// GrpFilteredControllers
			// 
			this.GrpFilteredControllers.Controls.Add(this.GridFilteredControllers);
			this.GrpFilteredControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpFilteredControllers.Location = new System.Drawing.Point(0, 0);
			this.GrpFilteredControllers.Name = "GrpFilteredControllers";
			this.GrpFilteredControllers.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpFilteredControllers.Size = new System.Drawing.Size(1205, 228);
			this.GrpFilteredControllers.TabIndex = 4;
			this.GrpFilteredControllers.TabStop = false;
			this.GrpFilteredControllers.Text = "Active Controllers";
			// 
			// GridFilteredControllers
			// 
			this.GridFilteredControllers.AllowUserToAddRows = false;
			this.GridFilteredControllers.AllowUserToDeleteRows = false;
			this.GridFilteredControllers.AllowUserToResizeColumns = false;
			this.GridFilteredControllers.AllowUserToResizeRows = false;
			this.GridFilteredControllers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridFilteredControllers.BackgroundColor = System.Drawing.Color.Lavender;
			this.GridFilteredControllers.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridFilteredControllers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle45.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle45.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle45.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle45.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle45.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle45.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridFilteredControllers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle45;
			this.GridFilteredControllers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle46.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle46.BackColor = System.Drawing.Color.Lavender;
			dataGridViewCellStyle46.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle46.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle46.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle46.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle46.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridFilteredControllers.DefaultCellStyle = dataGridViewCellStyle46;
			this.GridFilteredControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridFilteredControllers.GridColor = System.Drawing.SystemColors.Control;
			this.GridFilteredControllers.Location = new System.Drawing.Point(5, 16);
			this.GridFilteredControllers.MultiSelect = false;
			this.GridFilteredControllers.Name = "GridFilteredControllers";
			this.GridFilteredControllers.ReadOnly = true;
			dataGridViewCellStyle47.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle47.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle47.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle47.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle47.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle47.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle47.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridFilteredControllers.RowHeadersDefaultCellStyle = dataGridViewCellStyle47;
			this.GridFilteredControllers.RowHeadersVisible = false;
			this.GridFilteredControllers.RowTemplate.Height = 17;
			this.GridFilteredControllers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridFilteredControllers.ShowCellToolTips = false;
			this.GridFilteredControllers.Size = new System.Drawing.Size(1195, 207);
			this.GridFilteredControllers.TabIndex = 3;
			this.GridFilteredControllers.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ControllerGrid_CellDoubleClick);
			this.GridFilteredControllers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ControllerGrid_MouseUp);
			// 
			// GrpFilteredFlights
			// 
			this.GrpFilteredFlights.Controls.Add(this.GridFilteredFlights);
			this.GrpFilteredFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GrpFilteredFlights.Location = new System.Drawing.Point(0, 0);
			this.GrpFilteredFlights.Name = "GrpFilteredFlights";
			this.GrpFilteredFlights.Padding = new System.Windows.Forms.Padding(5, 3, 5, 5);
			this.GrpFilteredFlights.Size = new System.Drawing.Size(1205, 255);
			this.GrpFilteredFlights.TabIndex = 0;
			this.GrpFilteredFlights.TabStop = false;
			this.GrpFilteredFlights.Text = "Flights";
			// 
			// GridFilteredFlights
			// 
			this.GridFilteredFlights.AllowUserToAddRows = false;
			this.GridFilteredFlights.AllowUserToDeleteRows = false;
			this.GridFilteredFlights.AllowUserToResizeColumns = false;
			this.GridFilteredFlights.AllowUserToResizeRows = false;
			this.GridFilteredFlights.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridFilteredFlights.BackgroundColor = System.Drawing.Color.Cornsilk;
			this.GridFilteredFlights.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridFilteredFlights.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle48.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle48.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle48.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle48.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle48.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle48.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle48.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridFilteredFlights.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle48;
			this.GridFilteredFlights.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle49.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle49.BackColor = System.Drawing.Color.Cornsilk;
			dataGridViewCellStyle49.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle49.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle49.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle49.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle49.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridFilteredFlights.DefaultCellStyle = dataGridViewCellStyle49;
			this.GridFilteredFlights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridFilteredFlights.GridColor = System.Drawing.SystemColors.Control;
			this.GridFilteredFlights.Location = new System.Drawing.Point(5, 16);
			this.GridFilteredFlights.MultiSelect = false;
			this.GridFilteredFlights.Name = "GridFilteredFlights";
			this.GridFilteredFlights.ReadOnly = true;
			dataGridViewCellStyle50.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle50.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle50.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle50.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle50.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle50.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle50.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridFilteredFlights.RowHeadersDefaultCellStyle = dataGridViewCellStyle50;
			this.GridFilteredFlights.RowHeadersVisible = false;
			this.GridFilteredFlights.RowTemplate.Height = 17;
			this.GridFilteredFlights.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridFilteredFlights.ShowCellToolTips = false;
			this.GridFilteredFlights.Size = new System.Drawing.Size(1195, 234);
			this.GridFilteredFlights.TabIndex = 4;
			this.GridFilteredFlights.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.FlightGrid_CellDoubleClick);
			this.GridFilteredFlights.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FlightGrid_MouseUp);
			// 
			// TabPageServers
			// 
			this.TabPageServers.Controls.Add(this.GridNetworkServers);
			this.TabPageServers.Location = new System.Drawing.Point(4, 22);
			this.TabPageServers.Name = "TabPageServers";
			this.TabPageServers.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageServers.Size = new System.Drawing.Size(1211, 493);
			this.TabPageServers.TabIndex = 9;
			this.TabPageServers.Text = "Network Servers";
			this.TabPageServers.UseVisualStyleBackColor = true;
			// 
			// GridNetworkServers
			// 
			this.GridNetworkServers.AllowUserToAddRows = false;
			this.GridNetworkServers.AllowUserToDeleteRows = false;
			this.GridNetworkServers.AllowUserToResizeColumns = false;
			this.GridNetworkServers.AllowUserToResizeRows = false;
			this.GridNetworkServers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.GridNetworkServers.BackgroundColor = System.Drawing.Color.Lavender;
			this.GridNetworkServers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			dataGridViewCellStyle51.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle51.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle51.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle51.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle51.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle51.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle51.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridNetworkServers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle51;
			this.GridNetworkServers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle52.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle52.BackColor = System.Drawing.Color.Lavender;
			dataGridViewCellStyle52.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle52.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle52.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle52.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle52.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.GridNetworkServers.DefaultCellStyle = dataGridViewCellStyle52;
			this.GridNetworkServers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridNetworkServers.GridColor = System.Drawing.SystemColors.Highlight;
			this.GridNetworkServers.Location = new System.Drawing.Point(3, 3);
			this.GridNetworkServers.MultiSelect = false;
			this.GridNetworkServers.Name = "GridNetworkServers";
			this.GridNetworkServers.ReadOnly = true;
			dataGridViewCellStyle53.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle53.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle53.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle53.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle53.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle53.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle53.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.GridNetworkServers.RowHeadersDefaultCellStyle = dataGridViewCellStyle53;
			this.GridNetworkServers.RowHeadersVisible = false;
			this.GridNetworkServers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridNetworkServers.Size = new System.Drawing.Size(1205, 487);
			this.GridNetworkServers.TabIndex = 0;
			this.GridNetworkServers.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgNetworkServers_CellContentClick);
			this.GridNetworkServers.SelectionChanged += new System.EventHandler(this.DgNetworkServers_SelectionChanged);
			// 
			// ToolStripMain
			// 
			this.ToolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.BtnRefresh,
			this.BtnStop,
			this.BtnToggleAutoRefresh,
			this.BtnSettings,
			this.toolStripSeparator1,
			this.TxtJump,
			this.BtnGoJump,
			this.CboFavorites,
			this.BtnAddFavorite,
			this.CboFilters,
			this.BtnAddFilter,
			this.CboMapBookmarks,
			this.BtnAddMapBookmark,
			this.toolStripSeparator5,
			this.BtnMetarPanel,
			this.toolStripSeparator4,
			this.BtnWorldView,
			this.BtnPreviousView,
			this.BtnNextView,
			this.toolStripSeparator3,
			this.BtnShowFlights,
			this.BtnShowFlightCallsigns,
			this.BtnHighlightFiltered,
			this.BtnShowAtc,
			this.BtnShowFirs,
			this.BtnShowFirSectors,
			this.BtnShowFirLabels,
			this.BtnShowStaffedAirports,
			this.BtnShowUnstaffedAirports,
			this.BtnShowInactiveAirports,
			this.BtnShowOpsCounts,
			this.BtnClearMapMarkings,
			this.toolStripSeparator2,
			this.BtnHelp,
			this.ProgMain});
			this.ToolStripMain.Location = new System.Drawing.Point(0, 0);
			this.ToolStripMain.Name = "ToolStripMain";
			this.ToolStripMain.Size = new System.Drawing.Size(1223, 25);
			this.ToolStripMain.TabIndex = 0;
			this.ToolStripMain.Text = "toolStrip1";
			// 
			// BtnRefresh
			// 
			this.BtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("BtnRefresh.Image")));
			this.BtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnRefresh.Name = "BtnRefresh";
			this.BtnRefresh.Size = new System.Drawing.Size(23, 22);
			this.BtnRefresh.Text = "&New";
			this.BtnRefresh.ToolTipText = "Refresh";
			this.BtnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
			// 
			// BtnStop
			// 
			this.BtnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnStop.Image = ((System.Drawing.Image)(resources.GetObject("BtnStop.Image")));
			this.BtnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnStop.Name = "BtnStop";
			this.BtnStop.Size = new System.Drawing.Size(23, 22);
			this.BtnStop.Text = "toolStripButton1";
			this.BtnStop.ToolTipText = "Stop";
			this.BtnStop.Click += new System.EventHandler(this.BtnStop_Click);
			// 
			// BtnToggleAutoRefresh
			// 
			this.BtnToggleAutoRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnToggleAutoRefresh.Image = ((System.Drawing.Image)(resources.GetObject("BtnToggleAutoRefresh.Image")));
			this.BtnToggleAutoRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnToggleAutoRefresh.Name = "BtnToggleAutoRefresh";
			this.BtnToggleAutoRefresh.Size = new System.Drawing.Size(23, 22);
			this.BtnToggleAutoRefresh.Text = "Toggle Auto-Refresh";
			this.BtnToggleAutoRefresh.Click += new System.EventHandler(this.BtnToggleAutoRefresh_Click);
			// 
			// BtnSettings
			// 
			this.BtnSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnSettings.Image = ((System.Drawing.Image)(resources.GetObject("BtnSettings.Image")));
			this.BtnSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnSettings.Name = "BtnSettings";
			this.BtnSettings.Size = new System.Drawing.Size(23, 22);
			this.BtnSettings.Text = "Settings";
			this.BtnSettings.ToolTipText = "General Settings";
			this.BtnSettings.Click += new System.EventHandler(this.BtnSettings_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// TxtJump
			// 
			this.TxtJump.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TxtJump.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TxtJump.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TxtJump.MaxLength = 4;
			this.TxtJump.Name = "TxtJump";
			this.TxtJump.Size = new System.Drawing.Size(45, 25);
			this.TxtJump.Enter += new System.EventHandler(this.TxtJump_Enter);
			this.TxtJump.Leave += new System.EventHandler(this.TxtJump_Leave);
			this.TxtJump.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtJump_KeyDown);
			this.TxtJump.TextChanged += new System.EventHandler(this.TxtJump_TextChanged);
			// 
			// BtnGoJump
			// 
			this.BtnGoJump.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnGoJump.Image = ((System.Drawing.Image)(resources.GetObject("BtnGoJump.Image")));
			this.BtnGoJump.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnGoJump.Name = "BtnGoJump";
			this.BtnGoJump.Size = new System.Drawing.Size(23, 22);
			this.BtnGoJump.Text = "Go";
			this.BtnGoJump.Click += new System.EventHandler(this.BtnGoJump_Click);
			// 
			// CboFavorites
			// 
			this.CboFavorites.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CboFavorites.DropDownWidth = 250;
			this.CboFavorites.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.CboFavorites.MaxDropDownItems = 100;
			this.CboFavorites.Name = "CboFavorites";
			this.CboFavorites.Size = new System.Drawing.Size(130, 25);
			this.CboFavorites.ToolTipText = "Select Favorite";
			this.CboFavorites.SelectedIndexChanged += new System.EventHandler(this.CboFavorites_SelectedIndexChanged);
			// 
			// BtnAddFavorite
			// 
			this.BtnAddFavorite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnAddFavorite.Image = ((System.Drawing.Image)(resources.GetObject("BtnAddFavorite.Image")));
			this.BtnAddFavorite.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnAddFavorite.Name = "BtnAddFavorite";
			this.BtnAddFavorite.Size = new System.Drawing.Size(23, 22);
			this.BtnAddFavorite.Text = "Add Favorite";
			this.BtnAddFavorite.ToolTipText = "Add Favorite";
			this.BtnAddFavorite.Click += new System.EventHandler(this.BtnAddFavorite_Click);
			// 
			// CboFilters
			// 
			this.CboFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CboFilters.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.CboFilters.Name = "CboFilters";
			this.CboFilters.Size = new System.Drawing.Size(130, 25);
			this.CboFilters.Sorted = true;
			this.CboFilters.ToolTipText = "Select Filter";
			this.CboFilters.SelectedIndexChanged += new System.EventHandler(this.CboFilters_SelectedIndexChanged);
			// 
			// BtnAddFilter
			// 
			this.BtnAddFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnAddFilter.Image = ((System.Drawing.Image)(resources.GetObject("BtnAddFilter.Image")));
			this.BtnAddFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnAddFilter.Name = "BtnAddFilter";
			this.BtnAddFilter.Size = new System.Drawing.Size(23, 22);
			this.BtnAddFilter.Text = "Create Filter";
			this.BtnAddFilter.ToolTipText = "Add Filter";
			this.BtnAddFilter.Click += new System.EventHandler(this.BtnAddFilter_Click);
			// 
			// CboMapBookmarks
			// 
			this.CboMapBookmarks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CboMapBookmarks.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.CboMapBookmarks.Name = "CboMapBookmarks";
			this.CboMapBookmarks.Size = new System.Drawing.Size(130, 25);
			this.CboMapBookmarks.Sorted = true;
			this.CboMapBookmarks.ToolTipText = "Select Map Bookmark";
			this.CboMapBookmarks.SelectedIndexChanged += new System.EventHandler(this.CboMapBookmarks_SelectedIndexChanged);
			// 
			// BtnAddMapBookmark
			// 
			this.BtnAddMapBookmark.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnAddMapBookmark.Image = ((System.Drawing.Image)(resources.GetObject("BtnAddMapBookmark.Image")));
			this.BtnAddMapBookmark.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnAddMapBookmark.Name = "BtnAddMapBookmark";
			this.BtnAddMapBookmark.Size = new System.Drawing.Size(23, 22);
			this.BtnAddMapBookmark.Text = "Add Map Bookmark";
			this.BtnAddMapBookmark.ToolTipText = "Add Map Bookmark";
			this.BtnAddMapBookmark.Click += new System.EventHandler(this.BtnAddMapBookmark_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnMetarPanel
			// 
			this.BtnMetarPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnMetarPanel.Image = ((System.Drawing.Image)(resources.GetObject("BtnMetarPanel.Image")));
			this.BtnMetarPanel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnMetarPanel.Name = "BtnMetarPanel";
			this.BtnMetarPanel.Size = new System.Drawing.Size(23, 22);
			this.BtnMetarPanel.Text = "Retrieve METARs";
			this.BtnMetarPanel.Click += new System.EventHandler(this.BtnMetarPanel_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnWorldView
			// 
			this.BtnWorldView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnWorldView.Image = ((System.Drawing.Image)(resources.GetObject("BtnWorldView.Image")));
			this.BtnWorldView.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnWorldView.Name = "BtnWorldView";
			this.BtnWorldView.Size = new System.Drawing.Size(23, 22);
			this.BtnWorldView.Text = "World View";
			this.BtnWorldView.Click += new System.EventHandler(this.BtnWorldView_Click);
			// 
			// BtnPreviousView
			// 
			this.BtnPreviousView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnPreviousView.Image = ((System.Drawing.Image)(resources.GetObject("BtnPreviousView.Image")));
			this.BtnPreviousView.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnPreviousView.Name = "BtnPreviousView";
			this.BtnPreviousView.Size = new System.Drawing.Size(23, 22);
			this.BtnPreviousView.Text = "Previous View";
			this.BtnPreviousView.Click += new System.EventHandler(this.BtnPreviousView_Click);
			// 
			// BtnNextView
			// 
			this.BtnNextView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnNextView.Image = ((System.Drawing.Image)(resources.GetObject("BtnNextView.Image")));
			this.BtnNextView.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnNextView.Name = "BtnNextView";
			this.BtnNextView.Size = new System.Drawing.Size(23, 22);
			this.BtnNextView.Text = "Next View";
			this.BtnNextView.Click += new System.EventHandler(this.BtnNextView_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnShowFlights
			// 
			this.BtnShowFlights.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnShowFlights.Image = ((System.Drawing.Image)(resources.GetObject("BtnShowFlights.Image")));
			this.BtnShowFlights.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShowFlights.Name = "BtnShowFlights";
			this.BtnShowFlights.Size = new System.Drawing.Size(23, 22);
			this.BtnShowFlights.Text = "Show Flights";
			this.BtnShowFlights.ToolTipText = "Show Flights";
			this.BtnShowFlights.Click += new System.EventHandler(this.BtnShowFlights_Click);
			// 
			// BtnShowFlightCallsigns
			// 
			this.BtnShowFlightCallsigns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnShowFlightCallsigns.Image = ((System.Drawing.Image)(resources.GetObject("BtnShowFlightCallsigns.Image")));
			this.BtnShowFlightCallsigns.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShowFlightCallsigns.Name = "BtnShowFlightCallsigns";
			this.BtnShowFlightCallsigns.Size = new System.Drawing.Size(23, 22);
			this.BtnShowFlightCallsigns.Text = "Show Flight Callsigns";
			this.BtnShowFlightCallsigns.ToolTipText = "Show Flight Callsigns";
			this.BtnShowFlightCallsigns.Click += new System.EventHandler(this.BtnShowFlightCallsigns_Click);
			// 
			// BtnHighlightFiltered
			// 
			this.BtnHighlightFiltered.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnHighlightFiltered.Image = ((System.Drawing.Image)(resources.GetObject("BtnHighlightFiltered.Image")));
			this.BtnHighlightFiltered.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnHighlightFiltered.Name = "BtnHighlightFiltered";
			this.BtnHighlightFiltered.Size = new System.Drawing.Size(23, 22);
			this.BtnHighlightFiltered.Text = "Highlight Filtered";
			this.BtnHighlightFiltered.ToolTipText = "Highlight Filtered Flights";
			this.BtnHighlightFiltered.Click += new System.EventHandler(this.BtnHighlightFiltered_Click);
			// 
			// BtnShowAtc
			// 
			this.BtnShowAtc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnShowAtc.Image = ((System.Drawing.Image)(resources.GetObject("BtnShowAtc.Image")));
			this.BtnShowAtc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShowAtc.Name = "BtnShowAtc";
			this.BtnShowAtc.Size = new System.Drawing.Size(23, 22);
			this.BtnShowAtc.Text = "Show ATC";
			this.BtnShowAtc.ToolTipText = "Show ATC";
			this.BtnShowAtc.Click += new System.EventHandler(this.BtnShowATC_Click);
			// 
			// BtnShowFirs
			// 
			this.BtnShowFirs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnShowFirs.Image = ((System.Drawing.Image)(resources.GetObject("BtnShowFirs.Image")));
			this.BtnShowFirs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShowFirs.Name = "BtnShowFirs";
			this.BtnShowFirs.Size = new System.Drawing.Size(23, 22);
			this.BtnShowFirs.Text = "Show FIR/ARTCC Boundaries";
			this.BtnShowFirs.ToolTipText = "Show FIR/ARTCC Boundaries";
			this.BtnShowFirs.Click += new System.EventHandler(this.BtnShowFIRs_Click);
			// 
			// BtnShowFirLabels
			// 
			this.BtnShowFirLabels.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnShowFirLabels.Image = ((System.Drawing.Image)(resources.GetObject("BtnShowFirLabels.Image")));
			this.BtnShowFirLabels.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShowFirLabels.Name = "BtnShowFirLabels";
			this.BtnShowFirLabels.Size = new System.Drawing.Size(23, 22);
			this.BtnShowFirLabels.Text = "Show FIR/ARTCC Labels";
			this.BtnShowFirLabels.Click += new System.EventHandler(this.BtnShowFIRLabels_Click);
			// 
			// BtnShowStaffedAirports
			// 
			this.BtnShowStaffedAirports.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnShowStaffedAirports.Image = ((System.Drawing.Image)(resources.GetObject("BtnShowStaffedAirports.Image")));
			this.BtnShowStaffedAirports.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShowStaffedAirports.Name = "BtnShowStaffedAirports";
			this.BtnShowStaffedAirports.Size = new System.Drawing.Size(23, 22);
			this.BtnShowStaffedAirports.Text = "Show Staffed Airports";
			this.BtnShowStaffedAirports.Click += new System.EventHandler(this.BtnShowStaffedAirports_Click);
			// 
			// BtnShowUnstaffedAirports
			// 
			this.BtnShowUnstaffedAirports.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnShowUnstaffedAirports.Image = ((System.Drawing.Image)(resources.GetObject("BtnShowUnstaffedAirports.Image")));
			this.BtnShowUnstaffedAirports.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShowUnstaffedAirports.Name = "BtnShowUnstaffedAirports";
			this.BtnShowUnstaffedAirports.Size = new System.Drawing.Size(23, 22);
			this.BtnShowUnstaffedAirports.Text = "Show Unstaffed Airports with Traffic";
			this.BtnShowUnstaffedAirports.Click += new System.EventHandler(this.BtnShowUnstaffedAirports_Click);
			// 
			// BtnShowInactiveAirports
			// 
			this.BtnShowInactiveAirports.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnShowInactiveAirports.Image = ((System.Drawing.Image)(resources.GetObject("BtnShowInactiveAirports.Image")));
			this.BtnShowInactiveAirports.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShowInactiveAirports.Name = "BtnShowInactiveAirports";
			this.BtnShowInactiveAirports.Size = new System.Drawing.Size(23, 22);
			this.BtnShowInactiveAirports.Text = "Show Inactive Airports";
			this.BtnShowInactiveAirports.ToolTipText = "Show Inactive Airports";
			this.BtnShowInactiveAirports.Click += new System.EventHandler(this.BtnShowInactiveAirports_Click);
			// 
			// BtnShowOpsCounts
			// 
			this.BtnShowOpsCounts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnShowOpsCounts.Image = ((System.Drawing.Image)(resources.GetObject("BtnShowOpsCounts.Image")));
			this.BtnShowOpsCounts.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShowOpsCounts.Name = "BtnShowOpsCounts";
			this.BtnShowOpsCounts.Size = new System.Drawing.Size(23, 22);
			this.BtnShowOpsCounts.Text = "Show Arrived/Departing Counts";
			this.BtnShowOpsCounts.Click += new System.EventHandler(this.BtnShowOpsCounts_Click);
			// 
			// BtnClearMapMarkings
			// 
			this.BtnClearMapMarkings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnClearMapMarkings.Image = ((System.Drawing.Image)(resources.GetObject("BtnClearMapMarkings.Image")));
			this.BtnClearMapMarkings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnClearMapMarkings.Name = "BtnClearMapMarkings";
			this.BtnClearMapMarkings.Size = new System.Drawing.Size(23, 22);
			this.BtnClearMapMarkings.Text = "Clear Map Markings";
			this.BtnClearMapMarkings.ToolTipText = "Clear Map Markings";
			this.BtnClearMapMarkings.Click += new System.EventHandler(this.BtnClearMapMarkings_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// BtnHelp
			// 
			this.BtnHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnHelp.Image = ((System.Drawing.Image)(resources.GetObject("BtnHelp.Image")));
			this.BtnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnHelp.Name = "BtnHelp";
			this.BtnHelp.Size = new System.Drawing.Size(23, 22);
			this.BtnHelp.Text = "He&lp";
			this.BtnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
			// 
			// ProgMain
			// 
			this.ProgMain.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.ProgMain.AutoSize = false;
			this.ProgMain.Margin = new System.Windows.Forms.Padding(1, 2, 6, 1);
			this.ProgMain.Name = "ProgMain";
			this.ProgMain.Size = new System.Drawing.Size(100, 16);
			// 
			// LstJumpMatches
			// 
			this.LstJumpMatches.FormattingEnabled = true;
			this.LstJumpMatches.Location = new System.Drawing.Point(647, 27);
			this.LstJumpMatches.Name = "LstJumpMatches";
			this.LstJumpMatches.Size = new System.Drawing.Size(217, 30);
			this.LstJumpMatches.TabIndex = 3;
			this.LstJumpMatches.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LstJumpMatches_KeyDown);
			this.LstJumpMatches.Leave += new System.EventHandler(this.LstJumpMatches_Leave);
			this.LstJumpMatches.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LstJumpMatches_MouseDoubleClick);
			// 
			// BtnShowFirSectors
			// 
			this.BtnShowFirSectors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BtnShowFirSectors.Image = ((System.Drawing.Image)(resources.GetObject("BtnShowFirSectors.Image")));
			this.BtnShowFirSectors.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BtnShowFirSectors.Name = "BtnShowFirSectors";
			this.BtnShowFirSectors.Size = new System.Drawing.Size(23, 22);
			this.BtnShowFirSectors.Text = "Show FIR/ARTCC Sector Boundaries";
			this.BtnShowFirSectors.Click += new System.EventHandler(this.BtnShowFirSectors_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1223, 566);
			this.Controls.Add(this.LstJumpMatches);
			this.Controls.Add(this.ToolStripMain);
			this.Controls.Add(this.TabControlMain);
			this.Controls.Add(this.StatMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(710, 344);
			this.Name = "MainForm";
			this.Text = "VAT-Spy";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.Move += new System.EventHandler(this.MainForm_Move);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.StatMain.ResumeLayout(false);
			this.StatMain.PerformLayout();
			this.TabControlMain.ResumeLayout(false);
			this.TabPageMap.ResumeLayout(false);
			this.TabPageControllers.ResumeLayout(false);
			this.SplitControllers.Panel1.ResumeLayout(false);
			this.SplitControllers.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitControllers)).EndInit();
			this.SplitControllers.ResumeLayout(false);
			this.GrpControllers.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridControllers)).EndInit();
			this.GrpObservers.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridObservers)).EndInit();
			this.TabPageFlights.ResumeLayout(false);
			this.GrpFlights.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridFlights)).EndInit();
			this.TabPageCountry.ResumeLayout(false);
			this.SplitCountry.Panel1.ResumeLayout(false);
			this.SplitCountry.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitCountry)).EndInit();
			this.SplitCountry.ResumeLayout(false);
			this.GrpCountryControllers.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridCountryControllers)).EndInit();
			this.GrpCountryFlights.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridCountryFlights)).EndInit();
			this.TabPageFir.ResumeLayout(false);
			this.SplitFir.Panel1.ResumeLayout(false);
			this.SplitFir.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitFir)).EndInit();
			this.SplitFir.ResumeLayout(false);
			this.GrpFirControllers.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridFirControllers)).EndInit();
			this.GrpFirFlights.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridFirFlights)).EndInit();
			this.TabPageAirport.ResumeLayout(false);
			this.SplitAirport.Panel1.ResumeLayout(false);
			this.SplitAirport.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitAirport)).EndInit();
			this.SplitAirport.ResumeLayout(false);
			this.GrpAirportControllers.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridAirportControllers)).EndInit();
			this.SplitAirportFlights.Panel1.ResumeLayout(false);
			this.SplitAirportFlights.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitAirportFlights)).EndInit();
			this.SplitAirportFlights.ResumeLayout(false);
			this.GrpAirportDepartures.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridAirportDepartures)).EndInit();
			this.GrpAirportArrivals.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridAirportArrivals)).EndInit();
			this.TabPageFiltered.ResumeLayout(false);
			this.SplitFiltered.Panel1.ResumeLayout(false);
			this.SplitFiltered.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SplitFiltered)).EndInit();
			this.SplitFiltered.ResumeLayout(false);
			this.GrpFilteredControllers.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridFilteredControllers)).EndInit();
			this.GrpFilteredFlights.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridFilteredFlights)).EndInit();
			this.TabPageServers.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridNetworkServers)).EndInit();
			this.ToolStripMain.ResumeLayout(false);
			this.ToolStripMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
