/*
 * Handles mouse, keyboard and drawing events for the main window's controller and flight grids,
 * the favorites box, the jump search and the OpenGL map. Grid handlers read the callsign from the
 * clicked row's first cell, look it up in mSnapshotManager's current snapshot, and then either
 * open a details form or build a context menu. For controllers, each menu item's Name doubles as
 * an action key, and the Atc rides in the menu's Tag so OnATCGridContextMenuClick can act on it.
 * The jump search fills a list with formatted strings that JumpListDoSelect later parses back into
 * a code and JumpType for DoJump.
 */
using Brirevik.Quamerio.VatSpy.Config;
using Brirevik.Quamerio.VatSpy.Data;
using Brirevik.Quamerio.VatSpy.Snapshots;
using Brirevik.Quamerio.VatSpy.Ui.Map;
using Ninject;
using Tao.OpenGl;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Brirevik.Quamerio.VatSpy.Ui.Forms
{
    public partial class MainForm : Form
    {
        #region Events

        private void ControllerGrid_MouseUp(object sender, MouseEventArgs e)
        {
            // Only right clicks build a menu; left clicks are left to the grid's normal selection
            // handling.
            if (e.Button != MouseButtons.Right)
                return;

            var dgv = sender as DataGridView;
            var dgvHit = dgv.HitTest(e.X, e.Y);

            // Clicks on headers or empty grid area hit no cell, so no row or callsign is
            // available.
            if (dgvHit.Type != DataGridViewHitTestType.Cell)
                return;

            var callsign = dgv.Rows[dgvHit.RowIndex].Cells[0].Value as string;

            // The grid can still show a callsign that the current snapshot no longer holds, so the
            // lookup is checked first.
            if (!mSnapshotManager.CurrentSnapshot.Atc.ContainsKey(callsign))
                return;

            var atc = mSnapshotManager.CurrentSnapshot.Atc[callsign];
            var ctxMenu = CreateTitledContextMenu(callsign);
            // The click handler reads the Atc back through the clicked item's Owner.Tag, so the
            // menu must carry it here.
            ctxMenu.Tag = atc;
            ctxMenu.Items.Add(new ToolStripMenuItem(atc.Callsign + " Details", null, OnATCGridContextMenuClick, "atc_details"));

            // CTR and FSS controllers are tied to a FIR, so they get FIR items. Other facilities
            // except None get airport items, and None gets only details and stats.
            if (atc.Facility == Facility.CTR || atc.Facility == Facility.FSS)
            {
                // Details and favorites need a real FIR code, so they are left out for UIR
                // positions. Showing on the map still works because the handler merges the UIR's
                // member FIRs.
                if (!atc.IsUir)
                    ctxMenu.Items.Add(new ToolStripMenuItem(atc.FirIcao + " Details", null, OnATCGridContextMenuClick, "fir_details"));

                ctxMenu.Items.Add(new ToolStripMenuItem("Show " + atc.FirIcao + " On Map", null, OnATCGridContextMenuClick, "show_fir_on_map"));

                if (!atc.IsUir)
                    ctxMenu.Items.Add(new ToolStripMenuItem("Add " + atc.FirIcao + " to Favorites", null, OnATCGridContextMenuClick, "add_favorite"));
            }
            else if (atc.Facility != Facility.None)
            {
                ctxMenu.Items.Add(new ToolStripMenuItem(atc.AirportCode + " Details", null, OnATCGridContextMenuClick, "apt_details"));
                ctxMenu.Items.Add(new ToolStripMenuItem("Show " + atc.AirportCode + " On Map", null, OnATCGridContextMenuClick, "show_apt_on_map"));
                ctxMenu.Items.Add(new ToolStripMenuItem(atc.AirportCode + " METAR", null, OnATCGridContextMenuClick, "metar"));
                // This reuses the "add_favorite" key from the FIR branch; the handler checks the
                // facility again to decide whether to add a FIR or an airport.
                ctxMenu.Items.Add(new ToolStripMenuItem("Add " + atc.AirportCode + " to Favorites", null, OnATCGridContextMenuClick, "add_favorite"));
            }

            var statsItem = new ToolStripMenuItem("QUAMERIO Member Stats", null, OnATCGridContextMenuClick, "quamerio_stats");
            // The stats link is built from Cid in the click handler, so the item stays disabled
            // when Cid is empty.
            statsItem.Enabled = atc.Cid != "";
            ctxMenu.Items.Add(statsItem);

            var pnt = e.Location;
            // Moves the menu 6 px left and 20 px up from the pointer, in the grid's client
            // coordinates.
            pnt.Offset(-6, -20);
            ctxMenu.Show(dgv, pnt);
        }

        private void FlightGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            var dgv = sender as DataGridView;
            var dgvHit = dgv.HitTest(e.X, e.Y);

            if (dgvHit.Type != DataGridViewHitTestType.Cell)
                return;

            var callsign = dgv.Rows[dgvHit.RowIndex].Cells[0].Value as string;

            if (!mSnapshotManager.CurrentSnapshot.Flights.ContainsKey(callsign))
                return;

            // Flights share one context menu builder, ShowFlightContextMenu, instead of building
            // items inline.
            ShowFlightContextMenu(dgv, mSnapshotManager.CurrentSnapshot.Flights[callsign], e.Location);
        }
        /// <summary>
        /// Dispatches on the clicked item's Name, which is one of the keys assigned in
        /// ControllerGrid_MouseUp. An unknown key does nothing.
        /// </summary>
        private void OnATCGridContextMenuClick(object sender, EventArgs e)
        {
            var atc = (sender as ToolStripMenuItem).Owner.Tag as Atc;
            var action = (sender as ToolStripMenuItem).Name;

            switch (action)
            {
                case "atc_details":
                    // Populate runs even when the form is already open, so one details window is
                    // reused and refreshed.
                    mAtcDetailsForm.Populate(atc);

                    if (!mAtcDetailsForm.Visible)
                        mAtcDetailsForm.Show(this);
                    break;

                case "show_fir_on_map":
                    if (atc.IsUir)
                    {
                        var uir = mDataManager.GetUir(atc.UirCode);

                        if (uir == null)
                            return;

                        // The rectangle starts inverted (MinLon 180, MaxLon -180, MinLat 90,
                        // MaxLat -90), so the first member FIR's bounds replace every side. For
                        // example, member longitudes 10..20 and 15..30 merge to 10..30.
                        var firExtremeties = new WorldRect(180d, -180d, 90d, -90d);
                        foreach (var icao in uir.MemberFirs)
                        {
                            // Member FIRs with no boundary data are skipped and do not affect the
                            // merged rectangle.
                            if (mDataManager.FirBoundaries.ContainsKey(icao))
                            {
                                var fir = mDataManager.FirBoundaries[icao];

                                if (fir.Bounds.MinLon < firExtremeties.MinLon)
                                    firExtremeties.MinLon = fir.Bounds.MinLon;

                                if (fir.Bounds.MaxLon > firExtremeties.MaxLon)
                                    firExtremeties.MaxLon = fir.Bounds.MaxLon;

                                if(fir.Bounds.MinLat < firExtremeties.MinLat)
                                    firExtremeties.MinLat = fir.Bounds.MinLat;

                                if (fir.Bounds.MaxLat > firExtremeties.MaxLat)
                                    firExtremeties.MaxLat = fir.Bounds.MaxLat;
                            }
                        }
                        // The map zooms once, to the rectangle after the last member has been
                        // merged.
                        TabControlMain.SelectTab(TabPageMap);
                        mMapManager.ZoomToRectangle(ZoomDirection.In, firExtremeties, 30);
                    }
                    else if (mDataManager.FirBoundaries.ContainsKey(atc.FirIcao))
                    {
                        var fir = mDataManager.FirBoundaries[atc.FirIcao];
                        TabControlMain.SelectTab(TabPageMap);
                        mMapManager.ZoomToRectangle(ZoomDirection.In, fir.Bounds, 30);
                    }
                    // Stores the resulting view after the zoom.
                    mMapManager.SaveView();
                    break;

                case "show_apt_on_map":
                    if (!mDataManager.Airports.ContainsKey(atc.AirportCode))
                        return;

                    var apt = mDataManager.Airports[atc.AirportCode];
                    // The box extends 0.75 degrees on each side of the airport. An airport at lon
                    // 10, lat 50 gives lon 9.25..10.75 and lat 49.25..50.75.
                    var aptExtremeties = new WorldRect(apt.Loc.Lon - 0.75, apt.Loc.Lon + 0.75, apt.Loc.Lat - 0.75, apt.Loc.Lat + 0.75);
                    TabControlMain.SelectTab(TabPageMap);
                    mMapManager.ZoomToRectangle(ZoomDirection.In, aptExtremeties, 0);
                    mMapManager.SaveView();
                    break;

                case "fir_details":
                    DoJump(atc.FirIcao, JumpType.FIR);
                    break;

                case "apt_details":
                    DoJump(atc.AirportCode, JumpType.Airport);
                    break;

                case "metar":
                    // METARs are fetched only for four-character codes, which are uppercased
                    // before the fetch.
                    if (atc.AirportCode.Length != 4)
                        return;

                    if (!mMetarForm.Visible)
                        mMetarForm.Show(this);

                    mMetarForm.Fetch(atc.AirportCode.ToUpper());

                    break;

                case "add_favorite":
                    if (atc.Facility == Facility.CTR || atc.Facility == Facility.FSS)
                    {
                        // The display text combines the code and its looked-up name, for example
                        // "EGTT - " followed by the FIR name.
                        AddFavorite("FIR/ARTCC", atc.FirIcao + " - " + mDataManager.GetFIRName(atc.FirIcao), FavoriteType.FIR, atc.FirIcao);
                    }
                    else if (atc.Facility != Facility.None)
                    {
                        AddFavorite("airport", atc.AirportCode + " - " + mDataManager.GetAirportName(atc.AirportCode), FavoriteType.Airport, atc.AirportCode);
                    }

                    break;

                case "quamerio_stats":
                    // The member id is added as a query string, so Cid "123" gives MemberStatsUrl
                    // followed by "?id=123".
                    OpenUrl(mSnapshotManager.MemberStatsUrl + "?id=" + atc.Cid);
                    break;
            }
        }

        private void ControllerGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 means the header row was double-clicked.
            if (e.RowIndex == -1)
                return;

            var dgv = sender as DataGridView;

            var callsign = dgv.Rows[e.RowIndex].Cells[0].Value as string;

            if (!mSnapshotManager.CurrentSnapshot.Atc.ContainsKey(callsign))
                return;

            var atc = mSnapshotManager.CurrentSnapshot.Atc[callsign];
            mAtcDetailsForm.Populate(atc);
            if (!mAtcDetailsForm.Visible)
                mAtcDetailsForm.Show(this);

            // Focus brings the details window forward even when it was already open behind the
            // main form.
            mAtcDetailsForm.Focus();
        }

        private void FlightGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            var dgv = sender as DataGridView;

            var callsign = dgv.Rows[e.RowIndex].Cells[0].Value as string;

            if (!mSnapshotManager.CurrentSnapshot.Flights.ContainsKey(callsign))
                return;

            var flight = mSnapshotManager.CurrentSnapshot.Flights[callsign];
            mFlightDetailsForm.Populate(flight);
            if (!mFlightDetailsForm.Visible)
                mFlightDetailsForm.Show(this);

            mFlightDetailsForm.Focus();
        }

        #endregion

        #region Favorites

        private void CboFavorites_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to draw.
            if (e.Index == -1)
                return;

            var fav = CboFavorites.Items[e.Index] as Favorite;

            e.DrawBackground();

            // Header entries get a Gainsboro fill and bold text, so they stand apart from the
            // selectable favorites.
            if (fav.IsHeader)
                using (var headerBrush = new SolidBrush(Color.Gainsboro))
                    e.Graphics.FillRectangle(headerBrush, e.Bounds);

            // The font and brush are created and disposed on every draw call.
            using (var font = new Font(CboFavorites.Font, fav.IsHeader ? FontStyle.Bold : FontStyle.Regular))
            using (var brush = new SolidBrush(CboFavorites.ForeColor))
                e.Graphics.DrawString(fav.Name, font, brush, e.Bounds);
        }

        #endregion

        #region Jump

        private void TxtJump_TextChanged(object sender, EventArgs e)
        {
            // Skips matching while the form is loading, when setting the text must not pop up the
            // list.
            if (mFormLoading)
                return;

            LstJumpMatches.Items.Clear();
            var matchFound = false;

            // Two characters match country airport prefixes; four match airport and FIR codes. Any
            // other length clears the list and hides it.
            if (TxtJump.Text.Length == 2)
            {
                foreach (var country in mDataManager.Countries.Values)
                {
                    if (country.AirportPrefixes.Contains(TxtJump.Text))
                    {
                        // The code stays first and the type suffix last, because JumpListDoSelect
                        // depends on both; change this format and that parser together.
                        LstJumpMatches.Items.Add(string.Format("{0} - {1} (Country)", TxtJump.Text, country.Name));
                        matchFound = true;
                    }
                }
            }
            else if (TxtJump.Text.Length == 4)
            {
                if (mDataManager.Airports.ContainsKey(TxtJump.Text))
                {
                    LstJumpMatches.Items.Add(string.Format("{0} (Airport)", TxtJump.Text));
                    matchFound = true;
                }

                // This is not an else branch, so a code that is both an airport and a FIR lists
                // two entries.
                if (mDataManager.Firs.ContainsKey(TxtJump.Text))
                {
                    LstJumpMatches.Items.Add(string.Format("{0} (FIR/ARTCC)", TxtJump.Text));
                    matchFound = true;
                }
            }

            // The list is shown only when at least one entry matched.
            LstJumpMatches.Visible = matchFound;
        }

        private void LstJumpMatches_Leave(object sender, EventArgs e)
        {
            // Each Leave handler checks whether focus went to the other control, so moving between
            // the text box and the list keeps the list open.
            if (TxtJump.Focused)
                return;

            LstJumpMatches.Hide();
        }

        private void TxtJump_Leave(object sender, EventArgs e)
        {
            if (LstJumpMatches.Focused)
                return;

            LstJumpMatches.Hide();
        }

        private void LstJumpMatches_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Stops the Return from being passed on as a key press after it has been handled
                // as a selection.
                e.SuppressKeyPress = true;
                JumpListDoSelect();
                LstJumpMatches.Hide();
            }
        }

        private void LstJumpMatches_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            JumpListDoSelect();
            LstJumpMatches.Hide();
        }

        private void JumpListDoSelect()
        {
            if (LstJumpMatches.SelectedItem == null)
                return;

            var selection = LstJumpMatches.SelectedItem.ToString();
            // Recovers the code from the start of the entry text: 4 characters for airports and
            // FIRs, 2 for countries. For example, "EG - ... (Country)" becomes "EG" with
            // CountryCode.
            if (selection.EndsWith("(Airport)"))
                DoJump(selection.Substring(0, 4), JumpType.Airport);
            else if (selection.EndsWith("(FIR/ARTCC)"))
                DoJump(selection.Substring(0, 4), JumpType.FIR);
            else if (selection.EndsWith("(Country)"))
                DoJump(selection.Substring(0, 2), JumpType.CountryCode);
        }

        #endregion

        #region Tao Events

        private void TaoMain_KeyDown(object sender, KeyEventArgs e)
        {
            // F11 zooms in, F12 zooms out, and all other keys are ignored.
            if (e.KeyCode == Keys.F11)
            {
                mMapManager.Zoom(ZoomDirection.In, false, null);
            }
            else if (e.KeyCode == Keys.F12)
            {
                mMapManager.Zoom(ZoomDirection.Out, false, null);
            }
        }

        #endregion

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the configuration whenever the main form begins closing.
            mConfig.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The map control's OpenGL contexts are torn down before the designer components
                // are disposed, and only on explicit disposal.
                TaoMain.DestroyContexts();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
