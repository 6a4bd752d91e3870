using System;
using System.Collections.Generic;
using System.Drawing;
using BelnoBex.Quamerio.VatSpy.Data;
using Tao.OpenGl;

namespace BelnoBex.Quamerio.VatSpy.Ui.Map
{
    /// <summary>
    /// The view: centre and zoom, zooming and panning, the zoom box and ruler, the view history and
    /// bookmarks.
    /// </summary>
    public partial class MapManager
    {
        private const double ZOOM_STEP = 1.25;
        private const double FAST_ZOOM_STEP = 2.0;
        private const double MIN_ZOOM = 0.02;
        private const double MAX_ZOOM = 180;
        private const int MIN_ZOOM_BOX = 4;

        private WorldPoint mCenter;
        /// <summary>
        /// Half the visible height in degrees of latitude: 21.68 shows a continent, 0.2 one
        /// flight close up. A degree of longitude is drawn as wide as one of latitude.
        /// </summary>
        private double mZoom = 1;

        // The views saved for Previous/Next: centre and zoom
        private readonly List<KeyValuePair<WorldPoint, double>> mViews = new List<KeyValuePair<WorldPoint, double>>();
        private int mViewIndex = -1;

        // The zoom box and ruler run from their start pixel to the last mouse position
        private bool mZoomBoxActive;
        private ZoomDirection mZoomBoxDirection;
        private bool mRulerActive;
        private Point mGestureStart;
        private Point mMouseLoc;

        private int Width => Math.Max(mOgl.ClientSize.Width, 1);
        private int Height => Math.Max(mOgl.ClientSize.Height, 1);
        private double DegreesPerPixel => 2 * mZoom / Height;
        private double VisibleWidth => 2 * mZoom * Width / Height;

        public ViewQueuePosition CurrentViewQueuePosition
        {
            get
            {
                if (mViews.Count < 2)
                    return ViewQueuePosition.None;
                if (mViewIndex == 0)
                    return ViewQueuePosition.Start;
                return mViewIndex == mViews.Count - 1 ? ViewQueuePosition.End : ViewQueuePosition.Middle;
            }
        }

        /// <summary>
        /// Every view change comes here; the config keeps the view for the next start.
        /// </summary>
        private void SetView(WorldPoint center, double zoom)
        {
            center.Lon = ((center.Lon + 180) % 360 + 360) % 360 - 180;
            mCenter = center;
            mZoom = Math.Min(Math.Max(zoom, MIN_ZOOM), MAX_ZOOM);
            mConfig.LastMapCenter = mCenter;
            mConfig.LastMapZoom = mZoom;
            Redraw();
        }

        /// <summary>
        /// The world point under a pixel; the longitude is not wrapped, nor the latitude clamped.
        /// </summary>
        public WorldPoint GetCoordinatesForPoint(Point mouseLoc)
        {
            return new WorldPoint(mCenter.Lat - (mouseLoc.Y - Height / 2.0) * DegreesPerPixel,
                mCenter.Lon + (mouseLoc.X - Width / 2.0) * DegreesPerPixel);
        }

        /// <summary>
        /// The pixel of a world point in one copy of the world: copy 0 spans -180 to 180, copy -1
        /// lies west of it.
        /// </summary>
        private Point ToPixel(WorldPoint loc, int copy)
        {
            return new Point((int)Math.Round(Width / 2.0 + (loc.Lon + copy * 360 - mCenter.Lon) / DegreesPerPixel),
                (int)Math.Round(Height / 2.0 - (loc.Lat - mCenter.Lat) / DegreesPerPixel));
        }

        /// <summary>
        /// The longitude, moved by whole turns, nearest to another.
        /// </summary>
        private static double NearestLon(double lon, double reference)
        {
            return lon + 360 * Math.Round((reference - lon) / 360);
        }

        public void SetGlProjection()
        {
            // DrawScene projects the view onto the control's size as it draws
            Redraw();
        }

        public void SetZoom(double zoom)
        {
            SetView(mCenter, zoom);
        }

        /// <summary>
        /// One step; with an anchor, the world point under it stays where it is.
        /// </summary>
        public void Zoom(ZoomDirection direction, bool fastZoom, Point? anchorLocation = null)
        {
            var step = fastZoom ? FAST_ZOOM_STEP : ZOOM_STEP;
            var zoom = Math.Min(Math.Max(direction == ZoomDirection.In ? mZoom / step : mZoom * step, MIN_ZOOM), MAX_ZOOM);
            var anchor = anchorLocation.HasValue ? GetCoordinatesForPoint(anchorLocation.Value) : mCenter;
            var ratio = zoom / mZoom;
            SetView(new WorldPoint(anchor.Lat + (mCenter.Lat - anchor.Lat) * ratio, anchor.Lon + (mCenter.Lon - anchor.Lon) * ratio), zoom);
        }

        /// <summary>
        /// In: the rectangle and the padding in pixels around it fill the view. Out: the view
        /// shrinks into the rectangle. An inverted or empty rectangle does nothing.
        /// </summary>
        public void ZoomToRectangle(ZoomDirection direction, WorldRect rect, int padding)
        {
            var width = rect.MaxLon - rect.MinLon;
            var height = rect.MaxLat - rect.MinLat;
            if (width <= 0 || height <= 0)
                return;

            var center = new WorldPoint(rect.MinLat + height / 2, rect.MinLon + width / 2);
            if (direction == ZoomDirection.In)
            {
                var degreesPerPixel = Math.Max(width / Math.Max(Width - 2 * padding, 1), height / Math.Max(Height - 2 * padding, 1));
                SetView(center, degreesPerPixel * Height / 2);
                return;
            }

            // The old centre lands where the rectangle's centre was on the screen
            var ratio = Math.Max(VisibleWidth / width, 2 * mZoom / height);
            SetView(new WorldPoint(mCenter.Lat - (center.Lat - mCenter.Lat) * ratio, mCenter.Lon - (center.Lon - mCenter.Lon) * ratio), mZoom * ratio);
        }

        /// <summary>
        /// Moves the map with the mouse.
        /// </summary>
        public void Pan(int deltaX, int deltaY)
        {
            SetView(new WorldPoint(mCenter.Lat + deltaY * DegreesPerPixel, mCenter.Lon - deltaX * DegreesPerPixel), mZoom);
            MapPanned?.Invoke(this, EventArgs.Empty);
        }

        public void Recenter(Point mouseLoc)
        {
            SetView(GetCoordinatesForPoint(mouseLoc), mZoom);
        }

        public void Recenter(WorldPoint loc)
        {
            SetView(loc, mZoom);
        }

        public void StartZoomBox(Point loc, ZoomDirection direction)
        {
            mGestureStart = mMouseLoc = loc;
            mZoomBoxDirection = direction;
            mZoomBoxActive = true;
        }

        public void EndZoomBox()
        {
            CancelZoomBox();
            var box = ZoomBox;
            if (box.Width < MIN_ZOOM_BOX || box.Height < MIN_ZOOM_BOX)
                return;

            var bottomLeft = GetCoordinatesForPoint(new Point(box.Left, box.Bottom));
            var topRight = GetCoordinatesForPoint(new Point(box.Right, box.Top));
            ZoomToRectangle(mZoomBoxDirection, new WorldRect(bottomLeft.Lon, topRight.Lon, bottomLeft.Lat, topRight.Lat), 0);
        }

        public void CancelZoomBox()
        {
            mZoomBoxActive = false;
            Redraw();
        }

        private Rectangle ZoomBox => Rectangle.FromLTRB(Math.Min(mGestureStart.X, mMouseLoc.X), Math.Min(mGestureStart.Y, mMouseLoc.Y),
            Math.Max(mGestureStart.X, mMouseLoc.X), Math.Max(mGestureStart.Y, mMouseLoc.Y));

        public void StartRuler(Point loc)
        {
            mGestureStart = mMouseLoc = loc;
            mRulerActive = true;
        }

        public void EndRuler()
        {
            mRulerActive = false;
            Redraw();
        }

        /// <summary>
        /// The zoom box, or the ruler with its great-circle distance in nautical miles and its true
        /// bearing.
        /// </summary>
        private void DrawGestures()
        {
            SetColor(mConfig.ColorMapPopupText);
            if (mZoomBoxActive)
                DrawRectangle(ZoomBox);

            if (!mRulerActive)
                return;

            Gl.glBegin(Gl.GL_LINES);
            Gl.glVertex2i(mGestureStart.X, mGestureStart.Y);
            Gl.glVertex2i(mMouseLoc.X, mMouseLoc.Y);
            Gl.glEnd();

            var from = GetCoordinatesForPoint(mGestureStart);
            var to = GetCoordinatesForPoint(mMouseLoc);
            double lat1 = from.Lat * Math.PI / 180, lat2 = to.Lat * Math.PI / 180, dLon = (to.Lon - from.Lon) * Math.PI / 180;
            var distance = from.DistanceTo(to) * 60;
            var bearing = (Math.Atan2(Math.Sin(dLon) * Math.Cos(lat2), Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon)) * 180 / Math.PI + 360) % 360;

            var text = $"{distance:0} nm  {bearing:000}°";
            var size = GetTextImage(text, mFontPopupText, mConfig.ColorMapPopupText).Size;
            // Above the cursor, clear of the hover popup below it
            DrawTextBox(new Rectangle(mMouseLoc.X + 12, mMouseLoc.Y - 18 - size.Height, size.Width + 8, size.Height + 6), text);
        }

        /// <summary>
        /// Adds the current view to the history, dropping the views after the current one; the same
        /// view twice in a row is kept once.
        /// </summary>
        public void SaveView()
        {
            var view = new KeyValuePair<WorldPoint, double>(mCenter, mZoom);
            if (mViewIndex < 0 || !mViews[mViewIndex].Equals(view))
            {
                mViews.RemoveRange(mViewIndex + 1, mViews.Count - mViewIndex - 1);
                mViews.Add(view);
                mViewIndex = mViews.Count - 1;
                ViewQueueChanged?.Invoke(this, EventArgs.Empty);
            }

            Redraw();
        }

        public void ShowPreviousView()
        {
            if (mViewIndex > 0)
                ShowView(mViewIndex - 1);
        }

        public void ShowNextView()
        {
            if (mViewIndex < mViews.Count - 1)
                ShowView(mViewIndex + 1);
        }

        private void ShowView(int index)
        {
            mViewIndex = index;
            SetView(mViews[index].Key, mViews[index].Value);
        }

        /// <summary>
        /// Bookmarks hold the centre and the visible width in degrees of longitude.
        /// </summary>
        public MapBookmark CreateMapBookmark(string name)
        {
            return new MapBookmark(mCenter, VisibleWidth, name);
        }

        public KeyBookmark CreateKeyBookmark(int index)
        {
            return new KeyBookmark(index, mCenter, VisibleWidth);
        }

        public void LoadBookmark(MapBookmark bookmark)
        {
            SetView(bookmark.Center, bookmark.Width * Height / Width / 2);
        }

        public void LoadBookmark(KeyBookmark bookmark)
        {
            SetView(bookmark.Center, bookmark.Width * Height / Width / 2);
        }
    }
}
