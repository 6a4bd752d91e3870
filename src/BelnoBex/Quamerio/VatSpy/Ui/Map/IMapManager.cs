/*
 * Contract for the OpenGL map: drawing, panning, zooming, bookmarks, highlights, a ruler and a
 * back/forward history of views. Init ties it to a Tao SimpleOpenGlControl, and mouse positions
 * come in as screen Points that GetCoordinatesForPoint turns into WorldPoints. Long tasks such as
 * loading coastline data, tessellation and building static display lists are reported through
 * paired initiated/completed events.
 */
using System;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Data;
using Tao.Platform.Windows;

namespace BelnoBex.Quamerio.VatSpy.Ui.Map {
    public interface IMapManager {
        /// <summary>
        /// Load errors come with a string payload; the other events carry no data.
        /// </summary>
        event EventHandler CoastlineDataLoadInitiated;
        event EventHandler CoastlineDataLoadCompleted;
        event EventHandler<string> CoastlineDataLoadError;
        event EventHandler MapPanned;
        event EventHandler StaticDisplayListGenCompleted;
        event EventHandler StaticDisplayListGenInitiated;
        event EventHandler TessellationCompleted;
        event EventHandler TessellationInitiated;
        event EventHandler ViewQueueChanged;

        /// <summary>
        /// CurrentViewQueuePosition reports where the current view sits in the history, using
        /// ViewQueuePosition, and ViewQueueChanged fires when that may have changed.
        /// </summary>
        MapPopupInfo CurrentMapPopupInfo { get; }
        ViewQueuePosition CurrentViewQueuePosition { get; }

        /// <summary>
        /// The zoom box works in steps: StartZoomBox begins it at a point, EndZoomBox finishes it,
        /// and CancelZoomBox drops it.
        /// </summary>
        void CancelZoomBox();
        void ClearHighlightedFlights();
        void ClearMarkings();
        void DrawScene();
        void EndZoomBox();
        /// <summary>
        /// Turns the current view into a named MapBookmark or a numbered KeyBookmark; LoadBookmark
        /// accepts either kind.
        /// </summary>
        MapBookmark CreateMapBookmark( string name );
        KeyBookmark CreateKeyBookmark( int index );
        WorldPoint GetCoordinatesForPoint( System.Drawing.Point mouseLoc );
        void HandleMouseLeave();
        /// <summary>
        /// Returns a bool, so callers can act on the result, for example to decide whether to
        /// redraw.
        /// </summary>
        bool HandleMouseMove( System.Drawing.Point mouseLoc );
        void HighlightFlight( string callsign );
        /// <summary>
        /// Init receives the Tao SimpleOpenGlControl, and InitOpenGl and SetGlProjection are
        /// separate steps.
        /// </summary>
        void Init( SimpleOpenGlControl ogl );
        void InitOpenGl();
        void LoadBookmark( MapBookmark bookmark );
        void LoadBookmark( KeyBookmark bookmark );
        void Pan( int deltaX, int deltaY );
        void RecalcFlightLabelPositions();
        void Recenter( System.Drawing.Point mouseLoc );
        void Recenter( WorldPoint loc );
        /// <summary>
        /// SaveView adds to the history that ShowPreviousView and ShowNextView step through.
        /// </summary>
        void SaveView();
        void SetGlProjection();
        void SetZoom( double zoom );
        void ShowNextView();
        void ShowPreviousView();
        void SignalColorsChanged();
        void SignalFontsChanged();
        void StartZoomBox( System.Drawing.Point loc, ZoomDirection direction );
        void ToggleAptDepDestLines( string icao );
        void ToggleFlightDepDestLines( string callsign );
        /// <summary>
        /// Both flags default to false, so UpdateDisplay() alone neither reprojects nor rebuilds
        /// lists.
        /// </summary>
        void UpdateDisplay( bool reproject = false, bool rebuildLists = false );
        /// <summary>
        /// The anchor is optional and null by default, in which case the implementation picks the
        /// point to zoom around.
        /// </summary>
        void Zoom( ZoomDirection direction, bool fastZoom, System.Drawing.Point? anchorLocation = null );
        /// <summary>
        /// Padding is an int that keeps space around the fitted rectangle.
        /// </summary>
        void ZoomToRectangle( ZoomDirection direction, WorldRect rect, int padding );
        /// <summary>
        /// The ruler follows the same start/end pattern as the zoom box.
        /// </summary>
        void StartRuler( System.Drawing.Point loc );
        void EndRuler();
    }
}
