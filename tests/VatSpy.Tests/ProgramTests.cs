using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Properties;
using BelnoBex.Quamerio.VatSpy.Snapshots;
using BelnoBex.Quamerio.VatSpy.Ui;
using BelnoBex.Quamerio.VatSpy.Ui.Forms;
using BelnoBex.Quamerio.VatSpy.Ui.Map;
using NetworkStandIn;
using Ninject;
using Ninject.Extensions.Factory;
using Xunit;

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    /// <summary>
    /// The program as Program.Main builds it: the kernel of Bindings, the config loaded from a
    /// file and DataPath set after, in a data folder holding the shipped data files, with the
    /// network at the stand-in server. The update checks have tests of their own and are off.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly StandInServer mServer;
        private readonly string mDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly StandardKernel mKernel = new StandardKernel(new Bindings());
        private readonly IVatSpyConfig mConfig;
        private readonly Dialogs mDialogs = new Dialogs();

        public ProgramTests()
        {
            var folder = Path.GetDirectoryName(typeof(Bindings).Assembly.Location);
            // The server's replies come from the state folder beside the test assembly.
            mServer = StandIn.Start(Path.Combine(folder, "state"));
            // Settings.Default is the program's own settings object, so the status URL set here is
            // the one the program reads; tests with their own server overwrite it.
            Settings.Default["NetworkStatusUrl"] = mServer.BaseUrl;

            Directory.CreateDirectory(mDataPath);
            foreach (var file in Directory.GetFiles(folder, "*.dat"))
                File.Copy(file, Path.Combine(mDataPath, Path.GetFileName(file)));

            // Ninject loads its factory extension from the program's folder; the test runner's
            // folder is another one.
            if (!mKernel.GetModules().OfType<FuncModule>().Any())
                mKernel.Load(new FuncModule());
            // The same config instance the kernel hands to the program, which is why tests can
            // read the program's changes from it.
            mConfig = mKernel.Get<IVatSpyConfig>();
            mConfig.Load(Path.Combine(mDataPath, "VATSpyConfig.xml"));
            // Set after Load so the loaded file cannot point the program at another folder.
            mConfig.DataPath = mDataPath;
            mConfig.CheckForUpdates = false;
            mConfig.AutoUpdateDataFiles = false;
            // With these off, startup neither checks for updates nor refreshes on its own timer.
            mConfig.AutoRefresh = false;
        }

        public void Dispose()
        {
            mKernel.Dispose();
            mServer.Dispose();
            Directory.Delete(mDataPath, true);
        }

        /// <summary>
        /// Runs the program's message loop on the app context until it ends, or for 30 seconds.
        /// </summary>
        private void Run(ApplicationContext context, Action tick)
        {
            var watch = Stopwatch.StartNew();
            using (var timer = new Timer { Interval = 100 })
            {
                // Each tick runs the test's check; after 30 seconds ExitThread ends the loop and
                // the assertion below fails.
                timer.Tick += (s, e) =>
                {
                    tick();
                    if (watch.Elapsed.TotalSeconds > 30)
                        context.ExitThread();
                };
                timer.Start();
                // Runs the loop through mDialogs so message boxes shown meanwhile are recorded and
                // answered.
                mDialogs.Run(() => Application.Run(context));
            }
            Assert.True(watch.Elapsed.TotalSeconds < 30, "the program did not end");
        }

        /// <summary>
        /// Shows the main window as the startup form does once the data and coastline are loaded.
        /// </summary>
        private MainForm ShowMainForm()
        {
            var main = mKernel.Get<MainForm>();
            // The same order as at startup: the data is loaded, then the map is set up on the main
            // form's GL control, then the form is shown.
            mKernel.Get<IDataManager>().LoadData();
            mKernel.Get<IMapManager>().Init(main.TaoMain);
            main.Show();
            return main;
        }

        private static ToolStripItem ToolbarItem(MainForm main, string name)
        {
            // Items returns null for a name the toolbar does not hold.
            return Dialogs.Find<ToolStrip>(main, "ToolStripMain").Items[name];
        }

        [Fact]
        public void StartupRunsItsStepsThenTheMainWindowShowsTheNetwork()
        {
            var context = mKernel.Get<VatSpyAppContext>();
            var main = mKernel.Get<MainForm>();
            // Getting the app context opens exactly one StartupForm while the main form stays
            // hidden.
            var startup = Application.OpenForms.OfType<StartupForm>().Single();
            Assert.False(main.Visible);
            // The form factory returns the very MainForm the kernel gave, so there is one main
            // window.
            Assert.Same(main, mKernel.Get<IFormFactory>().CreateMainForm());

            var flights = 0;
            var connections = "";
            Run(context, () =>
            {
                flights = Dialogs.Find<DataGridView>(main, "GridFlights").Rows.Count;
                connections = Dialogs.Find<StatusStrip>(main, "StatMain").Items["LblConnections"].Text;
                // Closes only once the startup form is gone and the flights grid has rows, which
                // ends the loop.
                if (startup.IsDisposed && flights > 0)
                    main.Close();
            });

            Assert.Equal(6, flights);
            // The parts add up: 5 pilots + 5 controllers + 1 ATIS + 1 observer = 12.
            Assert.Equal("12 total connections (5 pilots, 5 controllers, 1 ATIS, 1 observer)", connections);
            Assert.Empty(mDialogs.Boxes);
            // closing the main window saves the config
            Assert.True(File.Exists(Path.Combine(mDataPath, "VATSpyConfig.xml")));
        }

        [Fact]
        public void PingingAServerThatCannotBeFoundShowsFailedPings()
        {
            var state = Path.Combine(mDataPath, "state");
            Directory.CreateDirectory(state);
            var folder = Path.GetDirectoryName(typeof(Bindings).Assembly.Location);
            // Copies the sample network state with the server host replaced by a name under the
            // reserved .invalid domain, which never resolves.
            File.WriteAllText(Path.Combine(state, "network.json"), File.ReadAllText(Path.Combine(folder, "state", "network.json")).Replace("\"localhost\"", "\"nonexistent.invalid\""));
            var pings = "";

            using (var network = StandIn.Start(state))
            {
                Settings.Default["NetworkStatusUrl"] = network.BaseUrl;
                var context = mKernel.Get<VatSpyAppContext>();
                var main = mKernel.Get<MainForm>();
                var servers = Dialogs.Find<DataGridView>(main, "GridNetworkServers");
                var clicked = false;
                Run(context, () =>
                {
                    if (!clicked && servers.Rows.Count > 0)
                    {
                        // a click on the first cell pings the row's server
                        typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(servers, new object[] { new DataGridViewCellEventArgs(0, 0) });
                        clicked = true;
                    }
                    // Reads the five ping cells P1 to P5 of the first row; five "?" means every
                    // ping failed.
                    pings = clicked ? string.Join(" ", Enumerable.Range(1, 5).Select(i => servers.Rows[0].Cells["P" + i].Value)) : "";
                    if (pings == "? ? ? ? ?")
                        main.Close();
                });
            }

            Assert.Equal("? ? ? ? ?", pings);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void YesToANewVersionEndsTheProgramOnceItsInstallerStarts(bool installerStarts)
        {
            // A newer version whose installer is the sample state's placeholder: the download
            // keeps an existing file's mode, so it starts only when that file is executable.
            var state = Path.Combine(mDataPath, "state");
            Directory.CreateDirectory(state);
            // Takes the product version without anything after '+' and adds one to its major part:
            // "2.3.1+abc" gives "3.0".
            var newer = new Version(Application.ProductVersion.Split('+')[0]).Major + 1 + ".0";
            File.WriteAllText(Path.Combine(state, "version.json"), "{ \"version\": \"" + newer + "\", \"url\": \"" + mServer.BaseUrl + "updates/VatSpy-1.1.0.msi\" }");
            var installer = Path.Combine(Path.GetTempPath(), "VatSpy-1.1.0.msi");
            File.WriteAllText(installer, "");
            Process.Start("chmod", (installerStarts ? "+x " : "-x ") + installer).WaitForExit();
            mConfig.CheckForUpdates = true;
            // Yes answers the prompt about the newer version.
            mDialogs.Answer = DialogResult.Yes;
            var shown = false;

            using (var versions = StandIn.Start(state))
            {
                Settings.Default["VersionCheckUrl"] = versions.BaseUrl + "version.json";
                var context = mKernel.Get<VatSpyAppContext>();
                var main = mKernel.Get<MainForm>();
                var startup = Application.OpenForms.OfType<StartupForm>().Single();
                Run(context, () =>
                {
                    // Records whether the main window was ever visible.
                    shown |= main.Visible;
                    if (main.Visible && startup.IsDisposed)
                        main.Close();
                });
            }
            File.Delete(installer);

            // a failed start is told and the program goes on
            Assert.Equal(!installerStarts, shown);
            Assert.Equal(installerStarts ? new[] { "Newer version available" } : new[] { "Newer version available", "Error" }, mDialogs.Boxes);
        }

        [Fact]
        public void ADataLoadErrorEndsTheProgram()
        {
            // Without the main data file the startup load fails, so one error box is shown, the
            // main window never appears and the loop ends without a tick closing it.
            File.Delete(Path.Combine(mDataPath, Constants.MAIN_DATA_FILENAME));
            var context = mKernel.Get<VatSpyAppContext>();
            var main = mKernel.Get<MainForm>();
            var shown = false;

            Run(context, () => shown |= main.Visible);

            Assert.False(shown);
            Assert.Equal(new[] { "Error" }, mDialogs.Boxes);
        }

        [Fact]
        public void RefreshErrorFormShowsWhatItIsGiven()
        {
            var factory = mKernel.Get<IFormFactory>();

            // A network error carries its message and server; a stale-data error carries the
            // server and the time of the data.
            var network = factory.CreateRefreshErrorForm(new SnapshotRefreshErrorArgs(SnapshotRefreshErrorType.Network, "The operation has timed out", "USA-EAST"));
            Assert.Equal("USA-EAST", Dialogs.Find<Label>(network, "LblServer").Text);
            Assert.Equal("The operation has timed out", Dialogs.Find<TextBox>(network, "TxtDetails").Text);

            var stale = factory.CreateRefreshErrorForm(new SnapshotRefreshErrorArgs(SnapshotRefreshErrorType.StaleData, "UK-1", new DateTime(2021, 3, 14, 9, 30, 0)));
            Assert.Equal("UK-1", Dialogs.Find<Label>(stale, "LblServer").Text);
            var details = Dialogs.Find<TextBox>(stale, "TxtDetails").Text;
            Assert.Contains("2021-03-14 09:30", details);
            Assert.Contains("5 minutes", details);
        }

        [Fact]
        public void FlightDetailsShowTheFlight()
        {
            var form = mKernel.Get<IFormFactory>().CreateFlightDetailsForm();
            var flight = new Flight
            {
                Callsign = "AAL100", Cid = "1300001", RealName = "Ann Example", Equipment = "B772",
                PlannedDep = "KBOS", DepAirportName = "Boston Logan Intl", DepCountryName = "USA", PlannedDest = "EGLL",
                Loc = new WorldPoint(52, -20), Altitude = 37000, Groundspeed = 480, Heading = 85,
                Eta = new DateTime(2021, 3, 14, 11, 5, 0), TimeOnline = new TimeSpan(1, 5, 20, 0), NetworkServer = "USA-EAST"
            };

            form.Populate(flight);
            Assert.Equal("AAL100", Dialogs.Find<Label>(form, "LblCallsign").Text);
            Assert.Equal("Ann Example (1300001)", Dialogs.Find<Label>(form, "LblRealName").Text);
            Assert.Equal("KBOS - Boston Logan Intl - USA", Dialogs.Find<Label>(form, "LblDeparture").Text);
            Assert.Equal("EGLL", Dialogs.Find<Label>(form, "LblDestination").Text);
            // Hemisphere letters come first, three decimals follow, and the longitude is padded to
            // three digits.
            Assert.Equal("N52.000 W020.000, 37000 ft, 480 kts, heading 85", Dialogs.Find<Label>(form, "LblPosition").Text);
            Assert.Equal("11:05 Z", Dialogs.Find<Label>(form, "LblEta").Text);
            // One day, 5 hours and 20 minutes show as 29:20 in hours and minutes.
            Assert.Equal("29:20", Dialogs.Find<Label>(form, "LblTimeOnline").Text);
            Assert.True(Dialogs.Find<Button>(form, "BtnShowOnMap").Enabled);

            // the ETA sentinels show the status; a prefiled flight has no position
            form.Populate(new Flight { Status = FlightStatus.Arrived, Eta = Flight.ETA_ARRIVED });
            Assert.Equal("Arrived", Dialogs.Find<Label>(form, "LblEta").Text);
            form.Populate(new Flight { Prefile = true });
            Assert.Equal("Prefiled", Dialogs.Find<Label>(form, "LblEta").Text);
            Assert.Equal("N/A", Dialogs.Find<Label>(form, "LblPosition").Text);
            Assert.False(Dialogs.Find<Button>(form, "BtnShowOnMap").Enabled);
        }

        [Fact]
        public void TheJumpBoxFindsEachKindOfCode()
        {
            var main = ShowMainForm();
            var tabs = Dialogs.Find<TabControl>(main, "TabControlMain");
            var matches = Dialogs.Find<ListBox>(main, "LstJumpMatches");

            // Each entry is a code, the one match expected in the list, and the tab that Go
            // selects.
            foreach (var jump in new[] { "EG|EG - United Kingdom (Country)|TabPageCountry", "KBOS|KBOS (Airport)|TabPageAirport", "KZBW|KZBW (FIR/ARTCC)|TabPageFir" })
            {
                var parts = jump.Split('|');
                ToolbarItem(main, "TxtJump").Text = parts[0];
                Assert.Equal(new[] { parts[1] }, matches.Items.Cast<string>());
                ToolbarItem(main, "BtnGoJump").PerformClick();
                Assert.Equal(parts[2], tabs.SelectedTab.Name);
            }
            Assert.Equal("Airport Details - KBOS", tabs.TabPages["TabPageAirport"].Text);

            ToolbarItem(main, "TxtJump").Text = "ZZZZ";
            Assert.Empty(matches.Items);
            mDialogs.Run(() => ToolbarItem(main, "BtnGoJump").PerformClick());
            Assert.Equal(new[] { "Error" }, mDialogs.Boxes);
            Assert.Equal("TabPageFir", tabs.SelectedTab.Name);
            // An unknown code shows an error and leaves both the tab and the stored jump code at
            // the last code found.
            Assert.Equal("KZBW", mConfig.LastSelectedJumpCode);
        }

        [Fact]
        public void SettingsDialogWritesTheConfigOnOkOnlyOnceValid()
        {
            var main = ShowMainForm();
            var factory = mKernel.Get<IFormFactory>();

            var form = factory.CreateSettingsForm();
            var result = mDialogs.Run(form, main, () =>
            {
                Dialogs.Find<NumericUpDown>(form, "spinMaxDataAge").Value = 10;
                Dialogs.Find<CheckBox>(form, "chkUseProxy").Checked = true;
                Dialogs.Find<CheckBox>(form, "chkUseDefaultProxy").Checked = false;
                // 70000 is above the largest TCP port, 65535, so OK is refused.
                Dialogs.Find<TextBox>(form, "txtProxyPort").Text = "70000";
                Dialogs.Click(form, "btnOK");
            }, () =>
            {
                // refused: nothing written, the dialog stays
                Assert.Equal(new[] { "Error" }, mDialogs.Boxes);
                Assert.Equal(5, mConfig.MaxDataAge);
                Dialogs.Find<CheckBox>(form, "chkUseProxy").Checked = false;
                Dialogs.Click(form, "btnOK");
            });
            Assert.Equal(DialogResult.OK, result);
            // The second OK, with the proxy off, writes the new age and closes the dialog.
            Assert.Equal(10, mConfig.MaxDataAge);
            Assert.False(mConfig.UseProxy);

            form = factory.CreateSettingsForm();
            mDialogs.Run(form, main, () =>
            {
                Dialogs.Find<NumericUpDown>(form, "spinMaxDataAge").Value = 20;
                Dialogs.Click(form, "btnCancel");
            });
            // Cancel writes nothing back.
            Assert.Equal(10, mConfig.MaxDataAge);
        }

        [Fact]
        public void ChoosingTheSystemProxyAgainInTheSettingsDropsTheCustomOne()
        {
            var main = ShowMainForm();
            var factory = mKernel.Get<IFormFactory>();
            // Kept to check later that the same system proxy object is restored.
            var systemProxy = WebRequest.DefaultWebProxy;

            var form = factory.CreateSettingsForm();
            mDialogs.Run(form, main, () =>
            {
                Dialogs.Find<CheckBox>(form, "chkUseProxy").Checked = true;
                Dialogs.Find<CheckBox>(form, "chkUseDefaultProxy").Checked = false;
                Dialogs.Find<TextBox>(form, "txtProxyAddress").Text = "proxy.example";
                Dialogs.Find<TextBox>(form, "txtProxyPort").Text = "3128";
                Dialogs.Click(form, "btnOK");
            });
            // OK installs the custom proxy as the process-wide default.
            Assert.Equal("proxy.example", ((WebProxy)WebRequest.DefaultWebProxy).Address.Host);

            form = factory.CreateSettingsForm();
            mDialogs.Run(form, main, () =>
            {
                Dialogs.Find<CheckBox>(form, "chkUseDefaultProxy").Checked = true;
                Dialogs.Click(form, "btnOK");
            });
            Assert.Same(systemProxy, WebRequest.DefaultWebProxy);
        }

        [Fact]
        public void TheLastFilterAndMapViewAreRestoredAtStart_PickingThemAfterStillWorks()
        {
            var first = new Filter { Name = "First", Cids = { "1300001" } };
            var second = new Filter { Name = "Second", Cids = { "1300002" } };
            mConfig.Filters.Add(first);
            mConfig.Filters.Add(second);
            mConfig.LastSelectedFilter = "Second";
            var bookmark = new MapBookmark(new WorldPoint(51.5, -0.5), 10, "London");
            mConfig.MapBookmarks.Add(bookmark);
            var view = new WorldPoint(40, -75);
            mConfig.LastMapCenter = view;
            // Set before ShowMainForm so the main window reads them when it starts.
            mConfig.LastMapZoom = 8;

            var main = ShowMainForm();
            var filters = (ToolStripComboBox)ToolbarItem(main, "CboFilters");
            Assert.Same(second, filters.SelectedItem);
            Assert.Equal("Second", mConfig.LastSelectedFilter);
            Assert.Equal(view, mConfig.LastMapCenter);
            // Startup restores the filter by its name and leaves the saved view as it was.
            Assert.Equal(8, mConfig.LastMapZoom);

            filters.SelectedItem = first;
            Assert.Equal("First", mConfig.LastSelectedFilter);
            // Picking a filter stores its name and switches to the filtered tab.
            Assert.Equal("TabPageFiltered", Dialogs.Find<TabControl>(main, "TabControlMain").SelectedTab.Name);
            ((ToolStripComboBox)ToolbarItem(main, "CboMapBookmarks")).SelectedItem = bookmark;
            Assert.Equal(bookmark.Center, mConfig.LastMapCenter);
        }

        [Fact]
        public void PanningClearsThePickedBookmark_PickingItAgainLoadsIt()
        {
            var london = new MapBookmark(new WorldPoint(51.5, -0.5), 10, "London");
            mConfig.MapBookmarks.Add(new MapBookmark(new WorldPoint(42.4, -71), 6, "Boston"));
            mConfig.MapBookmarks.Add(london);
            var main = ShowMainForm();
            var bookmarks = (ToolStripComboBox)ToolbarItem(main, "CboMapBookmarks");

            bookmarks.SelectedItem = london;
            mKernel.Get<IMapManager>().Pan(50, 20);
            // Panning clears the picked bookmark, so picking the same one again is a change and
            // loads it.
            Assert.Equal(-1, bookmarks.SelectedIndex);
            Assert.NotEqual(london.Center, mConfig.LastMapCenter);
            bookmarks.SelectedItem = london;
            Assert.Equal(london.Center, mConfig.LastMapCenter);
        }

        [Fact]
        public void DeletingAFilterInTheSettingsReachesTheMainWindow()
        {
            var kept = new Filter { Name = "Kept", Cids = { "1300001" } };
            var deleted = new Filter { Name = "Deleted", Cids = { "1300002" } };
            mConfig.Filters.Add(kept);
            mConfig.Filters.Add(deleted);
            var main = ShowMainForm();
            var filters = (ToolStripComboBox)ToolbarItem(main, "CboFilters");
            filters.SelectedItem = deleted;

            var form = mKernel.Get<IFormFactory>().CreateSettingsForm();
            // Yes answers the confirmation that the delete asks for.
            mDialogs.Answer = DialogResult.Yes;
            mDialogs.Run(form, main, () =>
            {
                Dialogs.Find<ComboBox>(form, "cboFilters").SelectedItem = deleted;
                Dialogs.Click(form, "btnDeleteFilter");
            });

            Assert.Equal(new[] { kept }, mConfig.Filters);
            Assert.Equal(new object[] { kept }, filters.Items.Cast<object>());
            // The deleted filter is gone from both the config and the toolbar list, and since it
            // was the picked one the selection is cleared.
            Assert.Equal(-1, filters.SelectedIndex);
        }
    }
}
