/*
 * Turns the current snapshot into map layers and answers hovers over them. UpdateDisplay sorts
 * controllers into UIR, FIR and airport buckets and sorts flights into airport traffic lists,
 * builds all of it in fresh collections, swaps them in, then lays out the callsigns. Drawing comes
 * in two passes: shapes in degrees, then labels and symbols in pixels. Each visible label or
 * symbol with a popup is recorded in mHotSpots as it is drawn. HandleMouseMove searches those hot
 * spots, and then the ATC areas, to pick the popup and place it beside the cursor. The highlight
 * and dep/dest line sets are keyed by callsign or ICAO code, so they outlast snapshot rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BelnoBex.Quamerio.VatSpy.Core;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Utils;
using Tao.OpenGl;

namespace BelnoBex.Quamerio.VatSpy.Ui.Map
{
    /// <summary>
    /// The current snapshot on the map: staffed FIRs and UIRs, approach circles, airports,
    /// flights, their labels and markings, and the hover popups.
    /// </summary>
    public partial class MapManager
    {
        /// <summary>
        /// Half the side, in pixels, of the square around a flight symbol that counts as hovering
        /// it, so the square is 12 by 12.
        /// </summary>
        private const int HOVER_RADIUS = 6;

        // Rebuilt whole for each snapshot, then swapped in
        private Dictionary<string, AirportPositionInfo> mAirportInfos = new Dictionary<string, AirportPositionInfo>();
        /// <summary>
        /// Keyed by FIR ICAO code; only FIRs that have a boundary in mDataManager get an entry.
        /// </summary>
        private Dictionary<string, FirPositionInfo> mStaffedFirs = new Dictionary<string, FirPositionInfo>();
        /// <summary>
        /// Keyed by UIR code; each entry's FIR list holds only FIRs with known boundaries.
        /// </summary>
        private Dictionary<string, UirPositionInfo> mStaffedUirs = new Dictionary<string, UirPositionInfo>();
        /// <summary>
        /// Every flight in the snapshot except prefiles, in the order RecalcFlightLabelPositions
        /// places their callsigns.
        /// </summary>
        private List<Flight> mFlights = new List<Flight>();
        /// <summary>
        /// Pixel offset from each flight's symbol to the top-left of its callsign, keyed by
        /// callsign; valid only for the zoom it was computed at.
        /// </summary>
        private Dictionary<string, Point> mLabelOffsets = new Dictionary<string, Point>();

        // Callsigns and airport ICAO codes, kept across snapshots
        private readonly HashSet<string> mHighlightedFlights = new HashSet<string>();
        /// <summary>
        /// A callsign stays here after its flight leaves; it draws nothing until that callsign is
        /// back in mFlights.
        /// </summary>
        private readonly HashSet<string> mFlightLines = new HashSet<string>();
        /// <summary>
        /// Lines are drawn only while the ICAO code is a key of mAirportInfos.
        /// </summary>
        private readonly HashSet<string> mAirportLines = new HashSet<string>();

        // What the last DrawScene put where, in drawing order, for the hover popups
        private readonly List<KeyValuePair<Rectangle, MapPopupInfo>> mHotSpots = new List<KeyValuePair<Rectangle, MapPopupInfo>>();
        /// <summary>
        /// Text built by GetPopupText for the latest popup found; its measured size gives the
        /// popup's Bounds.
        /// </summary>
        private string mPopupText;

        /// <summary>
        /// Null when the cursor is over nothing with a popup, and after HandleMouseLeave.
        /// </summary>
        public MapPopupInfo CurrentMapPopupInfo { get; private set; }

        /// <summary>
        /// A new snapshot rebuilds the layers; the toolbar's toggles only redraw, since DrawScene
        /// reads the flags. DrawScene also projects the view afresh each time, so reproject needs
        /// nothing more.
        /// </summary>
        public void UpdateDisplay(bool reproject, bool rebuildLists)
        {
            // Without a rebuild the current collections are kept and only redrawn.
            if (rebuildLists)
            {
                // The new layers go into locals, so the drawn collections stay whole until all are
                // swapped in together below.
                var snapshot = mSnapshotManager.CurrentSnapshot;
                var airports = new Dictionary<string, AirportPositionInfo>();
                var firs = new Dictionary<string, FirPositionInfo>();
                var uirs = new Dictionary<string, UirPositionInfo>();

                // Each controller lands in at most one bucket: a UIR, a CTR or FSS FIR, or
                // otherwise its airport.
                foreach (var atc in snapshot.Atc.Values)
                {
                    if (atc.IsUir)
                    {
                        // The first controller seen for a UIR fixes its FIR list; later
                        // controllers of the same UIR only join Members.
                        if (!uirs.TryGetValue(atc.UirCode, out var uir))
                        {
                            uirs[atc.UirCode] = uir = new UirPositionInfo { Uir = atc.UirCode };
                            // FirIcaos and FirCenterLocs grow together, so index i of one matches
                            // index i of the other; DrawSnapshotLabels pairs them by index.
                            foreach (var icao in atc.UirFirIcaos.Where(mDataManager.FirBoundaries.ContainsKey))
                            {
                                uir.FirIcaos.Add(icao);
                                uir.FirCenterLocs.Add(mDataManager.FirBoundaries[icao].Center);
                            }
                        }
                        uir.Members.Add(atc);
                    }
                    else if (atc.Facility == Facility.CTR || atc.Facility == Facility.FSS)
                    {
                        // A CTR or FSS whose FIR has no boundary is dropped, so it shows on no
                        // label and in no popup.
                        if (!mDataManager.FirBoundaries.ContainsKey(atc.FirIcao))
                            continue;
                        if (!firs.TryGetValue(atc.FirIcao, out var fir))
                            firs[atc.FirIcao] = fir = new FirPositionInfo { FirCenterLoc = mDataManager.FirBoundaries[atc.FirIcao].Center };
                        fir.Members.Add(atc);
                    }
                    else
                    {
                        // All other facilities, APP and DEP included, join their airport; an
                        // unknown airport code drops the controller through the null-conditional.
                        GetAirportInfo(airports, atc.AirportCode)?.Members.Add(atc);
                    }
                }

                // Prefiled flights count toward no airport and are never drawn.
                var flights = snapshot.Flights.Values.Where(x => !x.Prefile).ToList();
                foreach (var flight in flights)
                {
                    // Departing counts only at the departure airport and Arrived only at the
                    // destination; any other status counts as outbound at one end and inbound at
                    // the other. An airport reached only through traffic gets an entry with no
                    // Members.
                    if (flight.Status == FlightStatus.Departing)
                        GetAirportInfo(airports, flight.PlannedDep)?.Operations.Departures.Add(flight);
                    else if (flight.Status == FlightStatus.Arrived)
                        GetAirportInfo(airports, flight.PlannedDest)?.Operations.Arrivals.Add(flight);
                    else
                    {
                        GetAirportInfo(airports, flight.PlannedDep)?.Operations.Outbounds.Add(flight);
                        GetAirportInfo(airports, flight.PlannedDest)?.Operations.Inbounds.Add(flight);
                    }
                }

                // An airport with approach or departure control has a circle named for its callsign
                foreach (var info in airports.Values)
                    info.AppCircleLabel = info.Members.Where(IsApproach).Select(x => x.Callsign.GetPrefixInfixSuffix().prefix).FirstOrDefault() ?? "";

                // All four collections are replaced in one step, so a scene never mixes two
                // snapshots.
                mAirportInfos = airports;
                mStaffedFirs = firs;
                mStaffedUirs = uirs;
                mFlights = flights;
                // The text image cache is emptied on each rebuild, so images are made again only
                // for texts drawn after it.
                mTextImages.Clear();
                // Must come after the swap, as it lays out the new mFlights; it redraws too.
                RecalcFlightLabelPositions();
            }

            Redraw();
        }

        /// <summary>
        /// The airport's entry, made on first use; null for an unknown code.
        /// </summary>
        private AirportPositionInfo GetAirportInfo(Dictionary<string, AirportPositionInfo> infos, string code)
        {
            // Entries are keyed by the returned airport's Icao, not by the code passed, so two
            // codes for one airport share one entry.
            var airport = mDataManager.GetAirport(code);
            if (airport == null)
                return null;
            if (!infos.TryGetValue(airport.Icao, out var info))
                infos[airport.Icao] = info = new AirportPositionInfo();
            return info;
        }

        private static bool IsApproach(Atc atc)
        {
            return atc.Facility == Facility.APP || atc.Facility == Facility.DEP;
        }

        /// <summary>
        /// A FIR ABCD marked oceanic is labelled "ABCD Oceanic"; the ICAO must have a boundary or
        /// the lookup throws.
        /// </summary>
        private string FirLabel(string icao)
        {
            return mDataManager.FirBoundaries[icao].IsOceanic ? icao + " Oceanic" : icao;
        }

        /// <summary>
        /// The snapshot's shapes in one copy of the world, in degrees.
        /// </summary>
        private void DrawSnapshotShapes()
        {
            // ATC shapes need MapShowAtc; the dep/dest lines below are drawn either way.
            if (mConfig.MapShowAtc)
            {
                Gl.glLineWidth(2);
                SetColor(mConfig.ColorUir);
                // UIR FIRs are drawn before the staffed FIRs, so a FIR that is both shows the
                // staffed FIR colour on top.
                foreach (var uir in mStaffedUirs.Values)
                    foreach (var icao in uir.FirIcaos)
                        DrawLoop(mDataManager.FirBoundaries[icao].Points);

                SetColor(mConfig.ColorStaffedFir);
                foreach (var icao in mStaffedFirs.Keys)
                    DrawLoop(mDataManager.FirBoundaries[icao].Points);

                // The radius is in degrees, the map's unit, as is Constants.ON_FIELD_RADIUS
                SetColor(mConfig.ColorApproachCircle);
                foreach (var entry in mAirportInfos.Where(x => x.Value.AppCircleLabel != ""))
                {
                    var center = mDataManager.GetAirport(entry.Key).Loc;
                    Gl.glBegin(Gl.GL_LINE_LOOP);
                    // Steps of π/18 are 10°, so 36 vertices close a full turn; the same radius is
                    // added to longitude and latitude degrees.
                    for (var i = 0; i < 36; i++)
                        Gl.glVertex2d(center.Lon + Constants.APPROACH_CIRCLE_RADIUS * Math.Cos(i * Math.PI / 18), center.Lat + Constants.APPROACH_CIRCLE_RADIUS * Math.Sin(i * Math.PI / 18));
                    Gl.glEnd();
                }
                // Restores the width the rest of the scene draws with.
                Gl.glLineWidth(1);
            }

            SetColor(mConfig.ColorDepDestLines);
            // One GL_LINES batch holds every line; DrawLine adds two vertices or none, which keeps
            // the vertices paired.
            Gl.glBegin(Gl.GL_LINES);
            foreach (var flight in mFlights.Where(x => mFlightLines.Contains(x.Callsign)))
            {
                DrawLine(mDataManager.GetAirport(flight.PlannedDep), flight.Loc);
                DrawLine(mDataManager.GetAirport(flight.PlannedDest), flight.Loc);
            }
            // Airport lines cover inbound and outbound flights only; departing and arrived flights
            // get none.
            foreach (var icao in mAirportLines.Where(mAirportInfos.ContainsKey))
            {
                var operations = mAirportInfos[icao].Operations;
                foreach (var flight in operations.Inbounds.Concat(operations.Outbounds))
                    DrawLine(mDataManager.GetAirport(icao), flight.Loc);
            }
            Gl.glEnd();
        }

        /// <summary>
        /// A line from the airport, if known, to the flight the short way round.
        /// </summary>
        private static void DrawLine(Airport airport, WorldPoint flightLoc)
        {
            if (airport == null)
                return;
            Gl.glVertex2d(airport.Loc.Lon, airport.Loc.Lat);
            Gl.glVertex2d(NearestLon(flightLoc.Lon, airport.Loc.Lon), flightLoc.Lat);
        }

        /// <summary>
        /// The snapshot's labels and symbols in one copy of the world, in pixels; each one that has
        /// a popup becomes a hot spot.
        /// </summary>
        private void DrawSnapshotLabels(int copy)
        {
            // Read once, as the FIR, UIR and approach labels all depend on it.
            var showAtc = mConfig.MapShowAtc;
            // Every FIR with a boundary is tried: a staffed label if staffed and ATC shows, else
            // an unstaffed label unless a staffed UIR shown with ATC covers it. With ATC hidden, a
            // FIR inside a staffed UIR still gets its unstaffed label.
            foreach (var entry in mDataManager.FirBoundaries)
            {
                var center = ToPixel(entry.Value.Center, copy);
                if (showAtc && mStaffedFirs.TryGetValue(entry.Key, out var fir))
                {
                    var image = GetTextImage(FirLabel(entry.Key), mFontStaffedAtc, mConfig.ColorStaffedFir);
                    DrawLabel(image, Centered(center, image), new MapPopupInfo(MapPopupType.StaffedFir, FirLabel(entry.Key), "", 0, 0, 0, 0, fir));
                }
                else if (mConfig.MapShowFirs && mConfig.MapShowFirLabels && !(showAtc && mStaffedUirs.Values.Any(x => x.FirIcaos.Contains(entry.Key))))
                {
                    var image = GetTextImage(FirLabel(entry.Key), mFontUnstaffedAtc, mConfig.ColorUnstaffedFir);
                    DrawLabel(image, Centered(center, image), new MapPopupInfo(MapPopupType.UnstaffedFir, FirLabel(entry.Key), "", 0, 0, 0, 0, null) { UnstaffedFIRName = mDataManager.GetFirName(entry.Key) });
                }
            }

            if (showAtc)
            {
                foreach (var uir in mStaffedUirs.Values)
                {
                    var image = GetTextImage(uir.Uir, mFontStaffedAtc, mConfig.ColorUir);
                    // The UIR label goes at the center of each of its FIRs that has no staffed
                    // label of its own; one image serves them all.
                    for (var i = 0; i < uir.FirIcaos.Count; i++)
                        if (!mStaffedFirs.ContainsKey(uir.FirIcaos[i]))
                            DrawLabel(image, Centered(ToPixel(uir.FirCenterLocs[i], copy), image), new MapPopupInfo(MapPopupType.StaffedUir, uir.Uir, "", 0, 0, 0, 0, uir));
                }

                // The approach label sits at the top of the circle; it has no popup, as FindPopup
                // finds the circle by distance instead.
                foreach (var entry in mAirportInfos.Where(x => x.Value.AppCircleLabel != ""))
                {
                    var loc = mDataManager.GetAirport(entry.Key).Loc;
                    var image = GetTextImage(entry.Value.AppCircleLabel, mFontStaffedAtc, mConfig.ColorApproachCircle);
                    DrawLabel(image, Centered(ToPixel(new WorldPoint(loc.Lat + Constants.APPROACH_CIRCLE_RADIUS, loc.Lon), copy), image), null);
                }
            }

            // An airport with on-field controllers follows MapShowStaffedAirports; any other needs
            // traffic and MapShowUnstaffedAirports. One staffed only by APP and no traffic gets
            // its circle but no square.
            foreach (var entry in mAirportInfos)
            {
                var onField = entry.Value.Members.Any(x => !IsApproach(x));
                var operations = entry.Value.Operations;
                var traffic = operations.Departures.Count + operations.Arrivals.Count + operations.Inbounds.Count + operations.Outbounds.Count > 0;
                if (onField ? mConfig.MapShowStaffedAirports : traffic && mConfig.MapShowUnstaffedAirports)
                    DrawAirport(mDataManager.GetAirport(entry.Key), entry.Value, onField, copy);
            }

            // Distinct keeps one copy of an airport object listed more than once; these inactive
            // airports get no info, so they draw unstaffed and without counts.
            if (mConfig.MapShowInactiveAirports)
                foreach (var airport in mDataManager.Airports.Values.Distinct().Where(x => !mAirportInfos.ContainsKey(x.Icao)))
                    DrawAirport(airport, null, false, copy);

            // Flights come last, so their hot spots are added last and FindPopup, searching from
            // the end, prefers them.
            if (mConfig.MapShowFlights)
                foreach (var flight in mFlights)
                    DrawFlight(flight, copy);
        }

        /// <summary>
        /// A square, filled when controllers are on the field, the ICAO code beside it, then the
        /// departing and arrived counts.
        /// </summary>
        private void DrawAirport(Airport airport, AirportPositionInfo info, bool staffed, int copy)
        {
            // The wider left margin keeps airports whose label, drawn to the right, may still
            // reach into view.
            var at = ToPixel(airport.Loc, copy);
            if (at.X < -100 || at.Y < -20 || at.X > Width + 5 || at.Y > Height + 20)
                return;

            SetColor(mConfig.ColorAirportLabel);
            if (staffed)
                Gl.glRecti(at.X - 2, at.Y - 2, at.X + 3, at.Y + 3);
            else
                DrawRectangle(new Rectangle(at.X - 2, at.Y - 2, 5, 5));

            var image = GetTextImage(airport.Icao, mFontAirports, mConfig.ColorAirportLabel);
            // The label's bounds become the anchor for the counts, which chain rightward 2 pixels
            // apart.
            var label = DrawLabel(image, new Point(at.X + 5, at.Y - image.Size.Height / 2),
                new MapPopupInfo(staffed ? MapPopupType.Airport : MapPopupType.UnstaffedAirport, airport.Icao, airport.Name, 0, 0, 0, 0, info));

            // Inactive airports have no info, so no counts.
            if (!mConfig.MapShowOpsCounts || info == null)
                return;

            foreach (var type in new[] { MapPopupType.Departures, MapPopupType.Arrivals })
            {
                var count = (type == MapPopupType.Departures ? info.Operations.Departures : info.Operations.Arrivals).Count;
                if (count == 0)
                    continue;
                // With 3 departing and none arrived, only "D3" is drawn.
                image = GetTextImage((type == MapPopupType.Departures ? "D" : "A") + count, mFontAirports, mConfig.ColorAirportLabel);
                label = DrawLabel(image, new Point(label.Right + 2, label.Top), new MapPopupInfo(type, airport.Icao, airport.Name, 0, 0, 0, 0, info));
            }
        }

        /// <summary>
        /// An arrowhead pointing along the heading, and the callsign where
        /// RecalcFlightLabelPositions put it.
        /// </summary>
        private void DrawFlight(Flight flight, int copy)
        {
            // The symbol and its hot spot are added even out of view; only the callsign is culled,
            // in DrawLabel.
            var at = ToPixel(flight.Loc, copy);
            var highlight = mConfig.MapHighlightFiltered && mHighlightedFlights.Contains(flight.Callsign);
            SetColor(highlight ? mConfig.ColorFlightHighlight : mConfig.ColorFlightSymbol);
            Gl.glPushMatrix();
            Gl.glTranslated(at.X, at.Y, 0);
            // Pixel y grows downward, so the tip at (0, -7) points up at heading 0 and the
            // rotation turns it by the heading in degrees.
            Gl.glRotated(flight.Heading, 0, 0, 1);
            // Two triangles share the edge from the tip to (0, 2), forming a notched arrowhead
            // with wings at (±5, 5).
            Gl.glBegin(Gl.GL_TRIANGLES);
            Gl.glVertex2i(0, -7);
            Gl.glVertex2i(5, 5);
            Gl.glVertex2i(0, 2);
            Gl.glVertex2i(0, -7);
            Gl.glVertex2i(0, 2);
            Gl.glVertex2i(-5, 5);
            Gl.glEnd();
            Gl.glPopMatrix();

            var popup = new MapPopupInfo(MapPopupType.Flight, "", "", 0, 0, 0, 0, flight);
            // The hot spot is the 12 by 12 square centred on the symbol.
            mHotSpots.Add(new KeyValuePair<Rectangle, MapPopupInfo>(new Rectangle(at.X - HOVER_RADIUS, at.Y - HOVER_RADIUS, 2 * HOVER_RADIUS, 2 * HOVER_RADIUS), popup));

            if (!mConfig.MapShowFlightCallsigns)
                return;
            var image = GetTextImage(flight.Callsign, mFontAircraft, highlight ? mConfig.ColorFlightHighlight : mConfig.ColorFlightCallsign);
            // A flight with no placed offset falls back to the first candidate, to the right of
            // the symbol.
            var offset = mLabelOffsets.TryGetValue(flight.Callsign, out var placed) ? placed : new Point(8, -image.Size.Height / 2);
            DrawLabel(image, new Point(at.X + offset.X, at.Y + offset.Y), popup);
        }

        private static Point Centered(Point at, TextImage image)
        {
            // Integer division, so odd sizes put the text half a pixel up and left.
            return new Point(at.X - image.Size.Width / 2, at.Y - image.Size.Height / 2);
        }

        /// <summary>
        /// Draws a text that shows in the view, with its popup as a hot spot; returns where it goes.
        /// </summary>
        private Rectangle DrawLabel(TextImage image, Point topLeft, MapPopupInfo popup)
        {
            var bounds = new Rectangle(topLeft, image.Size);
            // Off-view labels are not drawn and get no hot spot, but their bounds still anchor
            // what chains after them.
            if (!bounds.IntersectsWith(new Rectangle(0, 0, Width, Height)))
                return bounds;

            DrawText(image, topLeft.X, topLeft.Y);
            if (popup != null)
                mHotSpots.Add(new KeyValuePair<Rectangle, MapPopupInfo>(bounds, popup));
            return bounds;
        }

        /// <summary>
        /// Puts each callsign right, left, above or below its flight, the first place that overlaps
        /// no callsign placed before it at the current zoom.
        /// </summary>
        public void RecalcFlightLabelPositions()
        {
            var offsets = new Dictionary<string, Point>();
            var placed = new List<Rectangle>();
            foreach (var flight in mFlights)
            {
                // Picks the world copy nearest the view's center: center 170, flight at -170 gives
                // Round(340 / 360) = 1.
                var at = ToPixel(flight.Loc, (int)Math.Round((mCenter.Lon - flight.Loc.Lon) / 360));
                var size = GetTextImage(flight.Callsign, mFontAircraft, mConfig.ColorFlightCallsign).Size;
                // Right 8 pixels out, left, above and below, each centred on the symbol on the
                // other axis.
                var candidates = new[] { new Point(8, -size.Height / 2), new Point(-8 - size.Width, -size.Height / 2), new Point(-size.Width / 2, -8 - size.Height), new Point(-size.Width / 2, 8) };
                // Placement is greedy in mFlights order, so earlier flights keep their preferred
                // side.
                var offset = candidates.FirstOrDefault(c => !placed.Any(r => r.IntersectsWith(new Rectangle(at.X + c.X, at.Y + c.Y, size.Width, size.Height))));
                // No candidate is (0, 0), so Point.Empty can only mean none fit, and the label
                // then goes right even if it overlaps.
                offsets[flight.Callsign] = offset = offset == Point.Empty ? candidates[0] : offset;
                placed.Add(new Rectangle(at.X + offset.X, at.Y + offset.Y, size.Width, size.Height));
            }

            // Offsets depend on the zoom, so this must run again whenever the zoom changes.
            mLabelOffsets = offsets;
            Redraw();
        }

        /// <summary>
        /// True over a flight or anything else that has a popup; the popup follows the cursor.
        /// </summary>
        public bool HandleMouseMove(Point mouseLoc)
        {
            mMouseLoc = mouseLoc;
            var popup = FindPopup(mouseLoc);
            if (popup != null)
            {
                mPopupText = GetPopupText(popup);
                // The text size plus 8 by 6 pixels of padding.
                var size = GetTextImage(mPopupText, mFontPopupText, mConfig.ColorMapPopupText).Size + new Size(8, 6);
                // Beside the cursor, or before it where the map ends
                var x = mouseLoc.X + 16 + size.Width > Width ? mouseLoc.X - 8 - size.Width : mouseLoc.X + 16;
                var y = mouseLoc.Y + 16 + size.Height > Height ? mouseLoc.Y - 8 - size.Height : mouseLoc.Y + 16;
                popup.Bounds = new Rectangle(new Point(x, y), size);
            }

            // Redraws for a new popup, to erase the old one, or for the zoom box or ruler that
            // follows the cursor; other moves redraw nothing.
            if (popup != null || CurrentMapPopupInfo != null || mZoomBoxActive || mRulerActive)
                Redraw();
            CurrentMapPopupInfo = popup;
            return popup != null;
        }

        public void HandleMouseLeave()
        {
            CurrentMapPopupInfo = null;
            Redraw();
        }

        /// <summary>
        /// The topmost hot spot under the cursor, else an approach circle, a staffed FIR or a
        /// staffed UIR's area, else null.
        /// </summary>
        private MapPopupInfo FindPopup(Point mouseLoc)
        {
            // Searches from the end, as later entries were drawn on top.
            for (var i = mHotSpots.Count - 1; i >= 0; i--)
                if (mHotSpots[i].Key.Contains(mouseLoc))
                    return mHotSpots[i].Value;

            // Area popups exist only while ATC is shown.
            if (!mConfig.MapShowAtc)
                return null;

            var loc = GetCoordinatesForPoint(mouseLoc);
            foreach (var entry in mAirportInfos.Where(x => x.Value.AppCircleLabel != ""))
            {
                var airport = mDataManager.GetAirport(entry.Key);
                // Distance in degrees, with the airport's longitude moved near the cursor's so
                // circles near ±180 still match.
                var dLon = NearestLon(airport.Loc.Lon, loc.Lon) - loc.Lon;
                if (Math.Sqrt(dLon * dLon + Math.Pow(airport.Loc.Lat - loc.Lat, 2)) <= Constants.APPROACH_CIRCLE_RADIUS)
                    return new MapPopupInfo(MapPopupType.Approach, airport.Icao, airport.Name, 0, 0, 0, 0, entry.Value);
            }

            // Boundaries may run on past ±180, so the point is tried a turn east and west too
            for (var turn = -1; turn <= 1; turn++)
            {
                // First match wins: west turn first, and within a turn a staffed FIR before a UIR.
                var lon = NearestLon(loc.Lon, 0) + turn * 360;
                foreach (var entry in mStaffedFirs.Where(x => DataManager.Contains(mDataManager.FirBoundaries[x.Key], loc.Lat, lon)))
                    return new MapPopupInfo(MapPopupType.StaffedFir, FirLabel(entry.Key), "", 0, 0, 0, 0, entry.Value);
                foreach (var uir in mStaffedUirs.Values.Where(x => x.FirIcaos.Any(icao => DataManager.Contains(mDataManager.FirBoundaries[icao], loc.Lat, lon))))
                    return new MapPopupInfo(MapPopupType.StaffedUir, uir.Uir, "", 0, 0, 0, 0, uir);
            }

            return null;
        }

        private string GetPopupText(MapPopupInfo popup)
        {
            var lines = new List<string>();
            // The casts below rely on the drawing code pairing each popup type with its info
            // object; Approach, Airport and the count popups are only made with a non-null airport
            // info.
            var airportInfo = popup.InfoObject as AirportPositionInfo;
            IEnumerable<Atc> members = null;
            switch (popup.Type)
            {
                case MapPopupType.Flight:
                    var flight = (Flight)popup.InfoObject;
                    lines.Add($"{flight.Callsign} - {flight.RealName}");
                    lines.Add($"{flight.Equipment}  {flight.PlannedDep} - {flight.PlannedDest}");
                    // The heading always shows three digits, so 5 becomes "005°".
                    lines.Add($"{flight.Altitude} ft  {flight.Groundspeed} kts  {flight.Heading:000}°");
                    break;
                case MapPopupType.Approach:
                    lines.Add(airportInfo.AppCircleLabel + " APP/DEP");
                    members = airportInfo.Members.Where(IsApproach);
                    break;
                case MapPopupType.Airport:
                    lines.Add($"{popup.Icao} - {popup.AirportName}");
                    members = airportInfo.Members.Where(x => !IsApproach(x));
                    break;
                case MapPopupType.UnstaffedAirport:
                    lines.Add($"{popup.Icao} - {popup.AirportName}");
                    // Inactive airports have no info and show only the name line.
                    if (airportInfo != null)
                        lines.Add($"{airportInfo.Operations.Departures.Count} departing, {airportInfo.Operations.Arrivals.Count} arrived, {airportInfo.Operations.Outbounds.Count} outbound, {airportInfo.Operations.Inbounds.Count} inbound");
                    break;
                case MapPopupType.Departures:
                case MapPopupType.Arrivals:
                    lines.Add($"{popup.Icao} {(popup.Type == MapPopupType.Departures ? "departing" : "arrived")}");
                    lines.AddRange((popup.Type == MapPopupType.Departures ? airportInfo.Operations.Departures : airportInfo.Operations.Arrivals).Select(x => x.Callsign));
                    break;
                case MapPopupType.StaffedFir:
                    lines.Add(popup.Icao);
                    members = ((FirPositionInfo)popup.InfoObject).Members;
                    break;
                case MapPopupType.StaffedUir:
                    // An unknown UIR leaves the name after the dash empty.
                    lines.Add($"{popup.Icao} - {mDataManager.GetUir(popup.Icao)?.Name}");
                    members = ((UirPositionInfo)popup.InfoObject).Members;
                    break;
                case MapPopupType.UnstaffedFir:
                    lines.Add($"{popup.Icao} - {popup.UnstaffedFIRName}");
                    break;
            }

            if (members != null)
                lines.AddRange(members.Select(x => $"{x.Callsign}  {x.Frequency}  {x.RealName}"));
            return string.Join("\n", lines);
        }

        public void HighlightFlight(string callsign)
        {
            // A set, so adding a callsign twice is harmless; highlights show only while
            // MapHighlightFiltered is on.
            mHighlightedFlights.Add(callsign);
            Redraw();
        }

        public void ClearHighlightedFlights()
        {
            mHighlightedFlights.Clear();
            Redraw();
        }

        public void ToggleFlightDepDestLines(string callsign)
        {
            // Remove returns false when absent, so one call both turns lines off and on.
            if (!mFlightLines.Remove(callsign))
                mFlightLines.Add(callsign);
            Redraw();
        }

        public void ToggleAptDepDestLines(string icao)
        {
            if (!mAirportLines.Remove(icao))
                mAirportLines.Add(icao);
            Redraw();
        }

        /// <summary>
        /// Removes the dep/dest lines; the filter's highlights stay.
        /// </summary>
        public void ClearMarkings()
        {
            mFlightLines.Clear();
            mAirportLines.Clear();
            Redraw();
        }
    }
}
