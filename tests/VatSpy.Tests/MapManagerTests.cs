/*
 * Exercises MapManager against a live OpenGL control: the constructor shows the form, builds the
 * map from the data folder beside the program's assembly and runs Init, then InitOpenGl. Create
 * records each coastline and tessellation event in mEvents, so tests can check their order and the
 * text of load errors. Results are read in two ways: GetCoordinatesForPoint turns a pixel into a
 * world point, and PixelAt draws the scene and reads back one pixel's colour. View changes are
 * also seen in mConfig, whose LastMapZoom and LastMapCenter the map keeps up to date.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Snapshots;
using BelnoBex.Quamerio.VatSpy.Ui;
using BelnoBex.Quamerio.VatSpy.Ui.Map;
using Tao.OpenGl;
using Tao.Platform.Windows;
using Xunit;

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    /// <summary>
    /// The map on a real GL control of 400 x 300 pixels, shown in a form under Xvfb, with the
    /// shipped data files and a snapshot filled by hand.
    /// </summary>
    public class MapManagerTests : IDisposable
    {
        /// <summary>
        /// DataPath is the folder of MapManager's assembly, so the DataManager and the map load the
        /// data files found beside it.
        /// </summary>
        private readonly VatSpyConfig mConfig = new VatSpyConfig { DataPath = Path.GetDirectoryName(typeof(MapManager).Assembly.Location) };
        private readonly HandSnapshots mSnapshots = new HandSnapshots();
        private readonly Form mForm = new Form { ClientSize = new Size(400, 300) };
        private readonly SimpleOpenGlControl mControl = new SimpleOpenGlControl { Dock = DockStyle.Fill };
        private readonly List<string> mEvents = new List<string>();
        private readonly MapManager mMap;

#pragma warning disable 67 // the events nothing raises
        /// <summary>
        /// Returns finished tasks and empty URLs, so nothing is fetched; only CurrentSnapshot
        /// matters, and the hover test fills its Flights and Atc dictionaries directly.
        /// </summary>
        private class HandSnapshots : ISnapshotManager
        {
            public event EventHandler UrlFetchInitiated;
            public event EventHandler<int> UrlFetchCompleted;
            public event EventHandler<string> UrlFetchError;
            public event EventHandler<string> DataRefreshInitiated;
            public event EventHandler<int> DataRefreshProgress;
            public event EventHandler<bool> DataRefreshCompleted;
            public event EventHandler<SnapshotRefreshErrorArgs> DataRefreshError;
            public Snapshot CurrentSnapshot { get; } = new Snapshot();
            public string MemberStatsUrl => "";
            public string MetarUrl => "";
            public bool Suspended { get; set; }
            public Task FetchUrls() => Task.CompletedTask;
            public Task RefreshData() => Task.CompletedTask;
            public void CancelRefresh() { }
            public void StopAutoRefresh() { }
        }
#pragma warning restore 67

        public MapManagerTests()
        {
            mForm.Controls.Add(mControl);
            // as MainForm does, before the form is shown
            mControl.InitializeContexts();
            mForm.Show();
            // mMap shares mConfig, so tests read the zoom and centre it stores there.
            mMap = Start(mConfig);
        }

        public void Dispose()
        {
            mForm.Dispose();
        }

        private MapManager Start(VatSpyConfig config)
        {
            var map = Create(config);
            // Init alone raises the coastline load events, which the error test relies on when it
            // calls nothing else.
            map.Init(mControl);
            map.InitOpenGl();
            return map;
        }

        private MapManager Create(VatSpyConfig config)
        {
            // The data is loaded before the map is built on it.
            var data = new DataManager(config);
            data.LoadData();
            var map = new MapManager(config, data, mSnapshots);
            map.CoastlineDataLoadInitiated += (s, e) => mEvents.Add("CoastlineDataLoadInitiated");
            map.CoastlineDataLoadCompleted += (s, e) => mEvents.Add("CoastlineDataLoadCompleted");
            // The error event carries its message, which is stored as is so the error test can
            // compare the text.
            map.CoastlineDataLoadError += (s, e) => mEvents.Add(e);
            map.TessellationInitiated += (s, e) => mEvents.Add("TessellationInitiated");
            map.StaticDisplayListGenInitiated += (s, e) => mEvents.Add("StaticDisplayListGenInitiated");
            map.StaticDisplayListGenCompleted += (s, e) => mEvents.Add("StaticDisplayListGenCompleted");
            map.TessellationCompleted += (s, e) => mEvents.Add("TessellationCompleted");
            return map;
        }

        /// <summary>
        /// A coastline file of the given text in a folder of its own; null leaves it out.
        /// </summary>
        private static VatSpyConfig CoastlineConfig(string coastlines)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            if (coastlines != null)
                File.WriteAllText(Path.Combine(path, Constants.COASTLINES_FILENAME), coastlines);
            return new VatSpyConfig { DataPath = path };
        }

        private GlColor PixelAt(MapManager map, int x, int y)
        {
            // Makes this control's context current so the GL calls act on it; the scene is drawn
            // afresh so the read sees the current view.
            mControl.MakeCurrent();
            map.DrawScene();
            var pixel = new byte[3];
            // GL counts rows from the bottom, so with 300 rows the row y pixels from the top is
            // row 299 - y; the centre row y = 150 is read as row 149.
            Gl.glReadPixels(x, 299 - y, 1, 1, Gl.GL_RGB, Gl.GL_UNSIGNED_BYTE, pixel);
            // Built through Color so it compares directly with the config's GlColor values.
            return GlColor.FromColor(Color.FromArgb(pixel[0], pixel[1], pixel[2]));
        }

        private static void AssertColor(GlColor expected, GlColor actual)
        {
            // Two decimal places absorb the rounding from reading the colour back as bytes.
            Assert.Equal(expected.Red, actual.Red, 2);
            Assert.Equal(expected.Green, actual.Green, 2);
            Assert.Equal(expected.Blue, actual.Blue, 2);
        }

        private static void AssertNear(WorldPoint expected, WorldPoint actual)
        {
            Assert.Equal(expected.Lat, actual.Lat, 6);
            Assert.Equal(expected.Lon, actual.Lon, 6);
        }

        private WorldPoint At(int x, int y)
        {
            // Pixels count from the top-left corner of the 400 x 300 control.
            return mMap.GetCoordinatesForPoint(new Point(x, y));
        }

        [Fact]
        public void StartsInOrderAndDrawsTheCoastline()
        {
            // Tessellation starts after the coastline is loaded, and the static display list is
            // built inside it, before it completes.
            Assert.Equal(new[] { "CoastlineDataLoadInitiated", "CoastlineDataLoadCompleted", "TessellationInitiated",
                "StaticDisplayListGenInitiated", "StaticDisplayListGenCompleted", "TessellationCompleted" }, mEvents);
            // the config's view: 21.68 degrees above and below the centre
            AssertNear(new WorldPoint(21.68, 0), At(200, 0));

            // Each check recentres the view and reads the middle pixel (200, 150), where Recenter
            // puts the given point.
            mMap.Recenter(new WorldPoint(23, 10));
            AssertColor(mConfig.ColorLand, PixelAt(mMap, 200, 150));
            mMap.Recenter(new WorldPoint(30, -40));
            AssertColor(mConfig.ColorSea, PixelAt(mMap, 200, 150));
            // the Caspian, a hole in the land
            mMap.Recenter(new WorldPoint(42, 50.5));
            AssertColor(mConfig.ColorSea, PixelAt(mMap, 200, 150));

            // later set-ups are silent
            mMap.InitOpenGl();
            mMap.SignalColorsChanged();
            mMap.SignalFontsChanged();
            // Still only the six startup events: a second InitOpenGl and colour or font changes
            // raise no load or tessellation events.
            Assert.Equal(6, mEvents.Count);
        }

        [Fact]
        public void DetailLevelsChooseTheWaterAndIslands()
        {
            // land, a lake of class 3 in it, an island of class 1 in the lake
            const string coastlines = "[Land]\n1|0|4\n-50|-50\n-50|50\n50|50\n50|-50\n" +
                "[Water]\n2|3|4\n-20|-20\n-20|20\n20|20\n20|-20\n[Islands]\n3|1|4\n-5|-5\n-5|5\n5|5\n5|-5\n";
            // With High water detail the class 3 lake is drawn as sea and the class 1 island in it
            // as land. At the default zoom of 21.68 a pixel spans about 0.145 degrees, so pixel
            // 150 is about 7.2 degrees west of the centre: inside the lake, outside the island.
            var config = CoastlineConfig(coastlines);
            config.WaterDetailLevel = DetailLevel.High;
            var map = Start(config);
            map.Recenter(WorldPoint.Zero);
            AssertColor(config.ColorLand, PixelAt(map, 200, 150));
            AssertColor(config.ColorSea, PixelAt(map, 150, 150));

            config = CoastlineConfig(coastlines);
            // With Medium detail the lake is not drawn, so the same pixel shows land.
            config.WaterDetailLevel = DetailLevel.Medium;
            map = Start(config);
            map.Recenter(WorldPoint.Zero);
            AssertColor(config.ColorLand, PixelAt(map, 150, 150));
        }

        [Fact]
        public void CoastlineErrorsNameTheFileAndLine()
        {
            // Calls Init only, with no GL set-up, and expects the initiated event followed by
            // exactly one more entry, the error message.
            string Error(string coastlines)
            {
                mEvents.Clear();
                Create(CoastlineConfig(coastlines)).Init(mControl);
                Assert.Equal("CoastlineDataLoadInitiated", mEvents[0]);
                return Assert.Single(mEvents.GetRange(1, mEvents.Count - 1));
            }

            // With no coastline file the message names the missing file.
            Assert.Contains(Constants.COASTLINES_FILENAME, Error(null));
            Assert.StartsWith("Coastlines.dat, line 4:", Error("[Land]\n1|0|3\n10|10\n20|x\n"));
            Assert.Equal("Coastlines.dat, line 2: expected a polygon header Id|DetailClass|PointCount in [Land], [Water] or [Islands]",
                Error("; polygon before a section\n1|0|3\n"));
            Assert.Equal("Coastlines.dat, line 3: the file ends inside a polygon", Error("[Water]\n1|0|3\n10|10\n"));
        }

        [Fact]
        public void PixelsAndWorldPointsAgreeAtEveryZoom()
        {
            foreach (var zoom in new[] { 21.68, 3.0, 0.2 })
            {
                mMap.Recenter(new WorldPoint(42, -71));
                mMap.SetZoom(zoom);
                AssertNear(new WorldPoint(42, -71), At(200, 150));
                // The zoom is the degrees from the centre to the top edge, and the half-width is
                // 4/3 of it for the 400 x 300 view; at zoom 3 the top-left is (45, -75).
                AssertNear(new WorldPoint(42 + zoom, -71 - zoom * 4 / 3), At(0, 0));

                // the point under the mouse stays there while zooming, and comes to the centre
                var point = At(50, 40);
                mMap.Zoom(ZoomDirection.In, false, new Point(50, 40));
                AssertNear(point, At(50, 40));
                // Recentring on a pixel moves that pixel's world point to the centre.
                mMap.Recenter(new Point(50, 40));
                AssertNear(point, At(200, 150));
            }

            // Out with false takes zoom 8 to 10, and In with true takes 10 to 5, so the flag gives
            // a larger step.
            mMap.SetZoom(8);
            mMap.Zoom(ZoomDirection.Out, false);
            Assert.Equal(10, mConfig.LastMapZoom, 6);
            mMap.Zoom(ZoomDirection.In, true);
            Assert.Equal(5, mConfig.LastMapZoom, 6);

            // east-west the map wraps
            mMap.Recenter(new WorldPoint(0, 190));
            // 190 degrees east comes back as 190 - 360 = -170.
            Assert.Equal(-170, mConfig.LastMapCenter.Lon, 6);
        }

        [Fact]
        public void ZoomsToRectanglesAndZoomBoxes()
        {
            // the wider side of the rectangle and its padding fill the view
            mMap.ZoomToRectangle(ZoomDirection.In, new WorldRect(-80, -60, 40, 50), 30);
            AssertNear(new WorldPoint(45, -70), At(200, 150));
            // The 20 degrees of longitude fill the 340 pixels left between 30-pixel margins, so
            // the west edge -80 sits at x = 30; the 10 degrees of latitude then fit in the height.
            Assert.Equal(-80, At(30, 150).Lon, 6);

            mMap.ZoomToRectangle(ZoomDirection.In, new WorldRect(180, -180, 90, -90), 30);
            // This rectangle leaves the view as it was.
            Assert.Equal(-80, At(30, 150).Lon, 6);

            var topLeft = At(100, 75);
            var bottomRight = At(300, 225);
            mMap.StartZoomBox(new Point(100, 75), ZoomDirection.In);
            mMap.HandleMouseMove(new Point(300, 225));
            mMap.EndZoomBox();
            AssertNear(topLeft, At(0, 0));
            // The box is exactly half the view in each direction and centred, so its corners
            // become the view's corners.
            AssertNear(bottomRight, At(400, 300));

            // the whole view goes into a box flatter than itself, in the middle
            mMap.StartZoomBox(new Point(300, 195), ZoomDirection.Out);
            mMap.HandleMouseMove(new Point(100, 75));
            mMap.EndZoomBox();
            AssertNear(topLeft, At(120, 75));
            // The box is 200 x 120, flatter than 4:3; the whole view scaled to 120 pixels high is
            // 160 wide, centred between x 120 and 280, from y 75 to 195.
            AssertNear(bottomRight, At(280, 195));

            mMap.StartZoomBox(new Point(100, 75), ZoomDirection.In);
            mMap.HandleMouseMove(new Point(102, 200));
            mMap.EndZoomBox();
            // A box only 2 pixels wide leaves the view unchanged.
            AssertNear(topLeft, At(120, 75));
        }

        [Fact]
        public void ViewHistoryMovesBackAndForth()
        {
            var changes = 0;
            mMap.ViewQueueChanged += (s, e) => changes++;
            mMap.SaveView();
            mMap.SaveView();
            // Saving the same view twice adds it once and raises one change.
            Assert.Equal(1, changes);
            // With a single view saved there is nowhere to move, so the position is None.
            Assert.Equal(ViewQueuePosition.None, mMap.CurrentViewQueuePosition);

            mMap.SetZoom(5);
            mMap.SaveView();
            mMap.SetZoom(2);
            mMap.SaveView();
            Assert.Equal(ViewQueuePosition.End, mMap.CurrentViewQueuePosition);
            mMap.ShowPreviousView();
            Assert.Equal(ViewQueuePosition.Middle, mMap.CurrentViewQueuePosition);
            Assert.Equal(5, mConfig.LastMapZoom);
            mMap.ShowPreviousView();
            mMap.ShowPreviousView();
            // The queue holds zooms 21.68, 5 and 2; a back step at the start stays there.
            Assert.Equal(ViewQueuePosition.Start, mMap.CurrentViewQueuePosition);
            Assert.Equal(21.68, mConfig.LastMapZoom);
            mMap.ShowNextView();

            // a new view drops those after the current one
            mMap.SetZoom(1);
            mMap.SaveView();
            mMap.ShowNextView();
            Assert.Equal(ViewQueuePosition.End, mMap.CurrentViewQueuePosition);
            mMap.ShowPreviousView();
            Assert.Equal(5, mConfig.LastMapZoom);
            // Only the four saves that added a view raised ViewQueueChanged; moving back and forth
            // raised none.
            Assert.Equal(4, changes);
        }

        [Fact]
        public void BookmarksRestoreTheViewAndOnlyPanningRaisesMapPanned()
        {
            var panned = 0;
            mMap.MapPanned += (s, e) => panned++;
            mMap.Recenter(new WorldPoint(51.5, -0.5));
            mMap.SetZoom(3);
            var bookmark = mMap.CreateMapBookmark("London");
            var key = mMap.CreateKeyBookmark(3);
            // the visible width in degrees of longitude
            Assert.Equal(8, bookmark.Width, 6);

            mMap.Pan(100, -50);
            Assert.Equal(1, panned);
            // At zoom 3 a pixel is 6/300 = 0.02 degrees, so Pan(100, -50) moves the centre 2
            // degrees west and 1 degree south.
            AssertNear(new WorldPoint(50.5, -2.5), mConfig.LastMapCenter);

            mMap.LoadBookmark(bookmark);
            AssertNear(new WorldPoint(51.5, -0.5), mConfig.LastMapCenter);
            mMap.SetZoom(10);
            mMap.LoadBookmark(key);
            Assert.Equal(3, mConfig.LastMapZoom, 6);
            // Loading either bookmark restores the view without raising MapPanned.
            Assert.Equal(1, panned);
        }

        [Fact]
        public void HoverFindsTheSnapshotsFlightsAndControllers()
        {
            var flight = new Flight { Callsign = "AAL1", Loc = new WorldPoint(44, -68.5) };
            var snapshot = mSnapshots.CurrentSnapshot;
            snapshot.Flights["AAL1"] = flight;
            snapshot.Flights["DAL2"] = new Flight { Callsign = "DAL2", Prefile = true };
            snapshot.Atc["BOS_CTR"] = new Atc { Callsign = "BOS_CTR", Facility = Facility.CTR, FirIcao = "KZBW" };
            snapshot.Atc["BOS_APP"] = new Atc { Callsign = "BOS_APP", Facility = Facility.APP, AirportCode = "KBOS" };
            snapshot.Atc["EGXX_CTR"] = new Atc { Callsign = "EGXX_CTR", Facility = Facility.CTR, IsUir = true, UirCode = "EGXX", UirFirIcaos = { "EGTT", "EGPX" } };
            // Hands the hand-filled snapshot to the map before hovering.
            mMap.UpdateDisplay(false, true);
            mMap.SetZoom(2);

            MapPopupInfo Hover(double lat, double lon)
            {
                mMap.Recenter(new WorldPoint(lat, lon));
                // Draws the scene at the new centre before the mouse moves; the pixel read is not
                // used.
                PixelAt(mMap, 0, 0);
                var over = mMap.HandleMouseMove(new Point(200, 150));
                // HandleMouseMove returns whether a popup is now shown.
                Assert.Equal(over, mMap.CurrentMapPopupInfo != null);
                return mMap.CurrentMapPopupInfo;
            }

            var popup = Hover(44, -68.5);
            Assert.Equal(MapPopupType.Flight, popup.Type);
            Assert.Same(flight, popup.InfoObject);

            // a degree north of KBOS, in its approach circle
            popup = Hover(43.36, -71);
            Assert.Equal(MapPopupType.Approach, popup.Type);
            Assert.Equal("KBOS", popup.Icao);
            Assert.Equal("BOS", ((AirportPositionInfo)popup.InfoObject).AppCircleLabel);

            popup = Hover(46, -69);
            Assert.Equal(MapPopupType.StaffedFir, popup.Type);
            Assert.Equal("KZBW", popup.Icao);
            // Only BOS_CTR is listed as a member of the staffed FIR.
            Assert.Equal("BOS_CTR", Assert.Single(((FirPositionInfo)popup.InfoObject).Members).Callsign);

            popup = Hover(59.5, -6);
            Assert.Equal(MapPopupType.StaffedUir, popup.Type);
            Assert.Equal("EGXX", ((UirPositionInfo)popup.InfoObject).Uir);

            // the label of an unstaffed oceanic FIR
            popup = Hover(53.55, -21.4);
            Assert.Equal(MapPopupType.UnstaffedFir, popup.Type);
            Assert.Equal("EGGX Oceanic", popup.Icao);

            // Open sea gives no popup, and leaving the map clears one that was shown.
            Assert.Null(Hover(30, -40));
            Hover(44, -68.5);
            mMap.HandleMouseLeave();
            Assert.Null(mMap.CurrentMapPopupInfo);
        }
    }
}
