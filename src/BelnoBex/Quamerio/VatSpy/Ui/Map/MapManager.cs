using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Snapshots;
using Tao.OpenGl;
using Tao.Platform.Windows;

namespace BelnoBex.Quamerio.VatSpy.Ui.Map
{
    /// <summary>
    /// Draws the world map into the SimpleOpenGlControl given to Init, longitude and latitude
    /// plainly, wrapping east-west. This part loads the coastline, builds the static display lists
    /// and text bitmaps and draws the scene; MapManager.View.cs holds the view, MapManager.Snapshot.cs the
    /// snapshot's layers and the hover popups.
    /// </summary>
    public partial class MapManager : IMapManager
    {
        // Offsets from mLists of the static display lists
        private const int LAND = 0, WATER = 1, ISLANDS = 2, COASTLINE = 3, FIRS = 4, SECTORS = 5;

        public event EventHandler CoastlineDataLoadInitiated;
        public event EventHandler CoastlineDataLoadCompleted;
        public event EventHandler<string> CoastlineDataLoadError;
        public event EventHandler MapPanned;
        public event EventHandler StaticDisplayListGenCompleted;
        public event EventHandler StaticDisplayListGenInitiated;
        public event EventHandler TessellationCompleted;
        public event EventHandler TessellationInitiated;
        public event EventHandler ViewQueueChanged;

        private readonly IVatSpyConfig mConfig;
        private readonly IDataManager mDataManager;
        private readonly ISnapshotManager mSnapshotManager;
        private SimpleOpenGlControl mOgl;

        // The coastline polygons whose detail class the settings include; read once, by Init
        private readonly List<List<WorldPoint>> mLand = new List<List<WorldPoint>>();
        private readonly List<List<WorldPoint>> mWater = new List<List<WorldPoint>>();
        private readonly List<List<WorldPoint>> mIslands = new List<List<WorldPoint>>();

        // The first of the six static display lists; 0 until InitOpenGl
        private int mLists;

        private Font mFontUnstaffedAtc;
        private Font mFontStaffedAtc;
        private Font mFontAirports;
        private Font mFontAircraft;
        private Font mFontPopupText;
        private readonly Dictionary<string, TextImage> mTextImages = new Dictionary<string, TextImage>();

        /// <summary>
        /// A text rendered by System.Drawing, as rows of BGRA pixels for glDrawPixels.
        /// </summary>
        private class TextImage
        {
            public Size Size;
            public byte[] Pixels;
        }

        public MapManager(IVatSpyConfig config, IDataManager dataManager, ISnapshotManager snapshotManager)
        {
            mConfig = config;
            mDataManager = dataManager;
            mSnapshotManager = snapshotManager;
        }

        /// <summary>
        /// Runs on whatever thread loaded the data, so it only reads the coastline file: no GL, and
        /// it never throws.
        /// </summary>
        public void Init(SimpleOpenGlControl ogl)
        {
            mOgl = ogl;
            CoastlineDataLoadInitiated?.Invoke(this, EventArgs.Empty);

            var error = LoadCoastlines();
            if (error == null)
                CoastlineDataLoadCompleted?.Invoke(this, EventArgs.Empty);
            else
                CoastlineDataLoadError?.Invoke(this, error);
        }

        /// <summary>
        /// Reads the [Land], [Water] and [Islands] polygons of the coastline file in config.DataPath,
        /// keeping water and islands whose detail class is within the detail level settings.
        /// Returns null, or the error naming the file and line.
        /// </summary>
        private string LoadCoastlines()
        {
            var lineNumber = 0;
            try
            {
                List<List<WorldPoint>> section = null;
                var polygon = new List<WorldPoint>();
                var pointsLeft = 0;

                foreach (var line in File.ReadLines(Path.Combine(mConfig.DataPath ?? "", Constants.COASTLINES_FILENAME)))
                {
                    lineNumber++;
                    var fields = line.Trim().Split('|');

                    if (fields[0] == "" || fields[0].StartsWith(";"))
                        continue;

                    if (pointsLeft > 0)
                    {
                        polygon.Add(new WorldPoint(double.Parse(fields[0], CultureInfo.InvariantCulture), double.Parse(fields[1], CultureInfo.InvariantCulture)));
                        pointsLeft--;
                    }
                    else if (fields[0].StartsWith("["))
                    {
                        section = fields[0] == "[Land]" ? mLand : fields[0] == "[Water]" ? mWater : fields[0] == "[Islands]" ? mIslands : null;
                    }
                    else if (section == null || fields.Length != 3)
                    {
                        throw new FormatException("expected a polygon header Id|DetailClass|PointCount in [Land], [Water] or [Islands]");
                    }
                    else
                    {
                        // Detail classes 0-4 match DetailLevel VeryLow-VeryHigh; land is always drawn
                        var level = section == mWater ? mConfig.WaterDetailLevel : mConfig.IslandDetailLevel;
                        polygon = new List<WorldPoint>();
                        pointsLeft = int.Parse(fields[2]);
                        if (section == mLand || int.Parse(fields[1]) <= (int)level)
                            section.Add(polygon);
                    }
                }

                if (pointsLeft > 0)
                    throw new FormatException("the file ends inside a polygon");

                return null;
            }
            catch (Exception ex)
            {
                return lineNumber == 0 ? ex.Message : $"{Constants.COASTLINES_FILENAME}, line {lineNumber}: {ex.Message}";
            }
        }

        /// <summary>
        /// Called once, on the UI thread, when the main form loads. Only this first set-up raises
        /// the tessellation and display list events.
        /// </summary>
        public void InitOpenGl()
        {
            if (mLists != 0)
                return;

            mOgl.MakeCurrent();
            Gl.glEnable(Gl.GL_BLEND);
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
            Gl.glEnable(Gl.GL_LINE_SMOOTH);
            // Text bitmaps are drawn from their top row down
            Gl.glPixelZoom(1, -1);

            SetView(mConfig.LastMapCenter, mConfig.LastMapZoom);
            SignalFontsChanged();

            TessellationInitiated?.Invoke(this, EventArgs.Empty);
            var land = Tessellate(mLand);
            var water = Tessellate(mWater);
            var islands = Tessellate(mIslands);

            StaticDisplayListGenInitiated?.Invoke(this, EventArgs.Empty);
            mLists = Gl.glGenLists(6);
            CompileTriangles(LAND, land);
            CompileTriangles(WATER, water);
            CompileTriangles(ISLANDS, islands);

            Gl.glNewList(mLists + COASTLINE, Gl.GL_COMPILE);
            foreach (var polygon in mLand)
                DrawLoop(polygon);
            foreach (var polygon in mWater)
                DrawLoop(polygon);
            foreach (var polygon in mIslands)
                DrawLoop(polygon);
            Gl.glEndList();

            Gl.glNewList(mLists + FIRS, Gl.GL_COMPILE);
            foreach (var boundary in mDataManager.FirBoundaries.Values)
                DrawLoop(boundary.Points);
            Gl.glEndList();

            Gl.glNewList(mLists + SECTORS, Gl.GL_COMPILE);
            foreach (var boundary in mDataManager.SectorBoundaries)
                DrawLoop(boundary.Points);
            Gl.glEndList();
            StaticDisplayListGenCompleted?.Invoke(this, EventArgs.Empty);

            UpdateDisplay(false, true);
            TessellationCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Splits concave polygons into triangles with the GLU tessellator; returns their corners
        /// as lon, lat pairs. The edge flag callback makes GLU give plain triangles only.
        /// </summary>
        private static List<double> Tessellate(List<List<WorldPoint>> polygons)
        {
            var triangles = new List<double>();
            // GLU hands back the pointer given with each vertex; it points at the vertex's lon, lat
            Glu.TessVertexCallback vertex = data =>
            {
                var lonLat = new double[2];
                Marshal.Copy(data, lonLat, 0, 2);
                triangles.AddRange(lonLat);
            };
            Glu.TessEdgeFlagCallback edgeFlag = flag => { };

            var tess = Glu.gluNewTess();
            Glu.gluTessCallback(tess, Glu.GLU_TESS_VERTEX, vertex);
            Glu.gluTessCallback(tess, Glu.GLU_TESS_EDGE_FLAG, edgeFlag);
            foreach (var polygon in polygons)
            {
                var memory = Marshal.AllocHGlobal(polygon.Count * 16);
                Glu.gluTessBeginPolygon(tess, IntPtr.Zero);
                Glu.gluTessBeginContour(tess);
                for (var i = 0; i < polygon.Count; i++)
                {
                    var coordinates = new[] { polygon[i].Lon, polygon[i].Lat, 0 };
                    Marshal.Copy(coordinates, 0, memory + i * 16, 2);
                    Glu.gluTessVertex(tess, coordinates, memory + i * 16);
                }
                Glu.gluTessEndContour(tess);
                Glu.gluTessEndPolygon(tess);
                Marshal.FreeHGlobal(memory);
            }
            Glu.gluDeleteTess(tess);
            GC.KeepAlive(vertex);
            GC.KeepAlive(edgeFlag);
            return triangles;
        }

        private void CompileTriangles(int list, List<double> triangles)
        {
            Gl.glNewList(mLists + list, Gl.GL_COMPILE);
            Gl.glBegin(Gl.GL_TRIANGLES);
            for (var i = 0; i < triangles.Count; i += 2)
                Gl.glVertex2d(triangles[i], triangles[i + 1]);
            Gl.glEnd();
            Gl.glEndList();
        }

        private static void DrawLoop(List<WorldPoint> polygon)
        {
            Gl.glBegin(Gl.GL_LINE_LOOP);
            foreach (var point in polygon)
                Gl.glVertex2d(point.Lon, point.Lat);
            Gl.glEnd();
        }

        private static void SetColor(GlColor color)
        {
            Gl.glColor3f(color.Red, color.Green, color.Blue);
        }

        /// <summary>
        /// Called from the control's Paint, which makes the context current and swaps the buffers.
        /// Every layer is switched here by its config flag; the world is drawn once per copy east
        /// and west that shows in the view.
        /// </summary>
        public void DrawScene()
        {
            if (mLists == 0)
                return;

            var sea = mConfig.ColorSea;
            Gl.glViewport(0, 0, Width, Height);
            Gl.glClearColor(sea.Red, sea.Green, sea.Blue, 1);
            Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);

            var halfWidth = mZoom * Width / Height;
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glLoadIdentity();
            Gl.glOrtho(mCenter.Lon - halfWidth, mCenter.Lon + halfWidth, mCenter.Lat - mZoom, mCenter.Lat + mZoom, -1, 1);
            Gl.glMatrixMode(Gl.GL_MODELVIEW);

            // Polygons crossing the antimeridian run on past ±180, so a copy is drawn a little
            // beyond its own 360 degrees
            var firstCopy = (int)Math.Ceiling((mCenter.Lon - halfWidth - 200) / 360);
            var lastCopy = (int)Math.Floor((mCenter.Lon + halfWidth + 200) / 360);
            for (var copy = firstCopy; copy <= lastCopy; copy++)
            {
                Gl.glLoadIdentity();
                Gl.glTranslated(copy * 360, 0, 0);
                SetColor(mConfig.ColorLand);
                Gl.glCallList(mLists + LAND);
                SetColor(sea);
                Gl.glCallList(mLists + WATER);
                SetColor(mConfig.ColorLand);
                Gl.glCallList(mLists + ISLANDS);
                SetColor(mConfig.ColorCoastline);
                Gl.glCallList(mLists + COASTLINE);
                SetColor(mConfig.ColorUnstaffedFir);
                if (mConfig.MapShowFirSectors)
                    Gl.glCallList(mLists + SECTORS);
                if (mConfig.MapShowFirs)
                    Gl.glCallList(mLists + FIRS);
                DrawSnapshotShapes();
            }

            // Symbols, text and the popup are drawn in pixels, y down
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glLoadIdentity();
            Gl.glOrtho(0, Width, Height, 0, -1, 1);
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glLoadIdentity();
            mHotSpots.Clear();
            for (var copy = firstCopy; copy <= lastCopy; copy++)
                DrawSnapshotLabels(copy);
            DrawGestures();
            if (CurrentMapPopupInfo != null)
                DrawTextBox(CurrentMapPopupInfo.Bounds, mPopupText);
        }

        /// <summary>
        /// The colours are read at each draw; only the text bitmaps hold them.
        /// </summary>
        public void SignalColorsChanged()
        {
            mTextImages.Clear();
            Redraw();
        }

        public void SignalFontsChanged()
        {
            mFontUnstaffedAtc = mConfig.MapFontUnstaffedAtc.ToFont();
            mFontStaffedAtc = mConfig.MapFontStaffedAtc.ToFont();
            mFontAirports = mConfig.MapFontAirports.ToFont();
            mFontAircraft = mConfig.MapFontAircraft.ToFont();
            mFontPopupText = mConfig.MapFontPopupText.ToFont();
            mTextImages.Clear();
            RecalcFlightLabelPositions();
        }

        /// <summary>
        /// Renders a text once per font and colour, with System.Drawing, into a bitmap kept for
        /// glDrawPixels, since WGL fonts don't exist here.
        /// </summary>
        private TextImage GetTextImage(string text, Font font, GlColor color)
        {
            var key = $"{font.Name}|{font.Size}|{font.Style}|{color.Red}|{color.Green}|{color.Blue}|{text}";
            if (mTextImages.TryGetValue(key, out var image))
                return image;

            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // The glyphs reach a pixel or two past the measured size, underscores most
                image = new TextImage { Size = Size.Ceiling(graphics.MeasureString(text, font)) + new Size(2, 2) };
            }

            using (var bitmap = new Bitmap(image.Size.Width, image.Size.Height, PixelFormat.Format32bppArgb))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                using (var brush = new SolidBrush(color.ToColor()))
                {
                    graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                    graphics.DrawString(text, font, brush, 0, 0);
                }

                var data = bitmap.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                image.Pixels = new byte[image.Size.Width * image.Size.Height * 4];
                Marshal.Copy(data.Scan0, image.Pixels, 0, image.Pixels.Length);
                bitmap.UnlockBits(data);
            }

            mTextImages[key] = image;
            return image;
        }

        /// <summary>
        /// Draws the text with its top left corner at the pixel; returns the rectangle it covers.
        /// </summary>
        private Rectangle DrawText(TextImage image, int x, int y)
        {
            Gl.glWindowPos2i(x, Height - y);
            Gl.glDrawPixels(image.Size.Width, image.Size.Height, Gl.GL_BGRA, Gl.GL_UNSIGNED_BYTE, image.Pixels);
            return new Rectangle(new Point(x, y), image.Size);
        }

        /// <summary>
        /// A box in the popup colours with the text in it, for the hover popup and the ruler.
        /// </summary>
        private void DrawTextBox(Rectangle bounds, string text)
        {
            SetColor(mConfig.ColorMapPopupBackground);
            Gl.glRecti(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
            SetColor(mConfig.ColorMapPopupText);
            DrawRectangle(bounds);
            DrawText(GetTextImage(text, mFontPopupText, mConfig.ColorMapPopupText), bounds.X + 4, bounds.Y + 3);
        }

        private static void DrawRectangle(Rectangle rect)
        {
            Gl.glBegin(Gl.GL_LINE_LOOP);
            Gl.glVertex2d(rect.Left + 0.5, rect.Top + 0.5);
            Gl.glVertex2d(rect.Right - 0.5, rect.Top + 0.5);
            Gl.glVertex2d(rect.Right - 0.5, rect.Bottom - 0.5);
            Gl.glVertex2d(rect.Left + 0.5, rect.Bottom - 0.5);
            Gl.glEnd();
        }

        /// <summary>
        /// Asks for a paint; safe from any thread.
        /// </summary>
        private void Redraw()
        {
            mOgl?.Invalidate();
        }
    }
}
