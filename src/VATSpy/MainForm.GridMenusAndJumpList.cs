/*
 * Drives the main form's right-click menus and double-clicks on the controller and flight grids,
 * the owner-drawn favorites list, the jump box's suggestion list, and tray and map keyboard
 * actions. A grid row's first cell holds a callsign, which is looked up in the current snapshot.
 * The menu builder stores each action key in an item's Name and the data object in a Tag. The
 * click handlers switch on that Name and hand off to the details forms, DoJump, AddFavorite, map
 * zooming or OpenURL. Jump suggestions are plain strings whose suffix and code prefix
 * JumpListDoSelect later parses back into a jump type and code.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Tao.Platform.Windows;

namespace VATSpy
{
    public partial class MainForm : Form
    {
        #region Event Handlers
        /// <summary>
        /// This handler reads the Flight from the clicked item's own Tag, unlike the ATC and FIR
        /// handlers, which read the Tag of the owning strip. Any Name other than "flight_details"
        /// does nothing. Populate runs before Show, so an already open details form is refilled in
        /// place rather than opened again.
        /// </summary>
        private void OnArrDepContextMenuClick(object sender, EventArgs e)
        {
            // Context menus are attached to the source sender, and reference the original form and data objects again.
            // We use the ToolStripMenuItem's "Name" property to store the function type.
            Flight f = ((ToolStripMenuItem)sender).Tag as Flight;
            switch (((ToolStripMenuItem)sender).Name)
            {
                case "flight_details":
                    mFlightDetailsForm.Populate(f);
                    if (!mFlightDetailsForm.Visible) mFlightDetailsForm.Show(this);
                    break;
            }
        }

        /// <summary>
        /// The FIR code comes from Owner.Tag, so whoever builds this menu has to tag the strip and
        /// not the items.
        /// </summary>
        private void OnUnstaffedFIRContextMenuClick(object sender, EventArgs e)
        {
            // Context menus are attached to the source sender, and reference the original form and data objects again.
            // We use the ToolStripMenuItem's "Name" property to store the function type.
            String unstaffedFIR = ((ToolStripMenuItem)sender).Owner.Tag as String;
            switch (((ToolStripMenuItem)sender).Name)
            {
                case "fir_details":
                    DoJump(unstaffedFIR, JumpType.FIR);
                    break;
                case "add_favorite":
                    // The favorite's label is the code, then " - ", then the name returned by
                    // GetFIRName.
                    AddFavorite("FIR/ARTCC", unstaffedFIR + " - " + DataManager.Instance.GetFIRName(unstaffedFIR), FavoriteType.FIR, unstaffedFIR);
                    break;
            }
        }

        private void ControllerGrid_MouseUp(object sender, MouseEventArgs e)
        {
            // Handle the right-click context menu on the controller list.
            if (e.Button != MouseButtons.Right) return;
            DataGridView gv = sender as DataGridView;
            DataGridView.HitTestInfo hit = gv.HitTest(e.X, e.Y);
            // Clicks on headers or on empty grid space have a hit type other than Cell and produce
            // no menu; this also keeps RowIndex from being -1 below.
            if (hit.Type != DataGridViewHitTestType.Cell) return;
            // Column 0 is taken to hold the callsign, which is the key into the snapshot's ATC
            // dictionary.
            String callsign = gv.Rows[hit.RowIndex].Cells[0].Value as String;
            // After a data refresh the row can name a controller that is no longer in the current
            // snapshot; no menu is shown then.
            if (!SnapshotManager.Instance.CurrentSnapshot.ATC.ContainsKey(callsign)) return;
            ATC atc = SnapshotManager.Instance.CurrentSnapshot.ATC[callsign];
            ContextMenuStrip ctx = CreateTitledContextMenu(callsign);
            // The click handler receives only the menu item, so it reaches this object through the
            // item's Owner.
            ctx.Tag = atc; // Tag the context menu with the underlying data object...
            ctx.Items.Add(new ToolStripMenuItem(atc.Callsign + " Details", null, OnATCGridContextMenuClick, "atc_details"));
            // CTR and FSS positions get FIR items. A UIR controller gets only the map item, which
            // the click handler serves by combining the UIR's member FIRs.
            if (atc.Facility == Facility.CTR || atc.Facility == Facility.FSS)
            {
                if (!atc.IsUIR) ctx.Items.Add(new ToolStripMenuItem(atc.FIRICAO + " Details", null, OnATCGridContextMenuClick, "fir_details"));
                ctx.Items.Add(new ToolStripMenuItem("Show " + atc.FIRICAO + " On Map", null, OnATCGridContextMenuClick, "show_fir_on_map"));
                if (!atc.IsUIR) ctx.Items.Add(new ToolStripMenuItem("Add " + atc.FIRICAO + " to Favorites", null, OnATCGridContextMenuClick, "add_favorite"));
            }
            else if (atc.Facility != Facility.OBS)
            {
                // Every other facility except observers is treated as an airport position keyed by
                // AirportCode. Observers end up with only the two member-stats items.
                ctx.Items.Add(new ToolStripMenuItem(atc.AirportCode + " Details", null, OnATCGridContextMenuClick, "apt_details"));
                ctx.Items.Add(new ToolStripMenuItem("Show " + atc.AirportCode + " On Map", null, OnATCGridContextMenuClick, "show_apt_on_map"));
                ctx.Items.Add(new ToolStripMenuItem(atc.AirportCode + " METAR", null, OnATCGridContextMenuClick, "metar"));
                ctx.Items.Add(new ToolStripMenuItem("Add " + atc.AirportCode + " to Favorites", null, OnATCGridContextMenuClick, "add_favorite"));
                ctx.Items.Add(new ToolStripMenuItem("VATAware " + atc.AirportCode + " Stats", null, OnATCGridContextMenuClick, "vataware_apt"));
            }
            ToolStripMenuItem vatawareMemberStats = new ToolStripMenuItem("VATAware Member Stats", null, OnATCGridContextMenuClick, "vataware_member");
            // Both stats items are enabled only when CID is not the empty string, because the
            // click handler places the CID into the URL.
            vatawareMemberStats.Enabled = atc.CID != "";
            ctx.Items.Add(vatawareMemberStats);
            ToolStripMenuItem memberStats = new ToolStripMenuItem("QUAMERIO Member Stats", null, OnATCGridContextMenuClick, "quamerio_stats");
            memberStats.Enabled = atc.CID != "";
            ctx.Items.Add(memberStats);
            Point p = e.Location;
            // The menu opens 6 pixels left of and 20 pixels above the cursor; a click at (100, 50)
            // shows it at (94, 30).
            p.Offset(-6, -20);
            ctx.Show(gv, p);
        }

        private void FlightGrid_MouseUp(object sender, MouseEventArgs e)
        {
            // Handle the right-click context menu on the flight list.
            if (e.Button != MouseButtons.Right) return;
            DataGridView gv = sender as DataGridView;
            DataGridView.HitTestInfo hit = gv.HitTest(e.X, e.Y);
            if (hit.Type != DataGridViewHitTestType.Cell) return;
            String callsign = gv.Rows[hit.RowIndex].Cells[0].Value as string;
            if (!SnapshotManager.Instance.CurrentSnapshot.Flights.ContainsKey(callsign)) return;
            // Unlike the controller menu, building the flight menu is handed to
            // ShowFlightContextMenu, together with the click point in grid coordinates.
            ShowFlightContextMenu(gv, SnapshotManager.Instance.CurrentSnapshot.Flights[callsign], e.Location);
        }

        /// <summary>
        /// This handler serves every item added in ControllerGrid_MouseUp. Each case works from the
        /// ATC stored on the strip's Tag.
        /// </summary>
        private void OnATCGridContextMenuClick(object sender, EventArgs e)
        {
            // Context menus are attached to the source sender, and reference the original form and data objects again.
            // We use the ToolStripMenuItem's "Name" property to store the function type.
            ATC atc = ((ToolStripMenuItem)sender).Owner.Tag as ATC;
            switch (((ToolStripMenuItem)sender).Name)
            {
                case "atc_details":
                    mATCDetailsForm.Populate(atc);
                    if (!mATCDetailsForm.Visible) mATCDetailsForm.Show(this);
                    break;
                case "show_fir_on_map":
                    if (atc.IsUIR)
                    {
                        UIR uir = DataManager.Instance.GetUIR(atc.UIRCode);
                        // An unknown UIR code leaves the switch here, so the map tab is not
                        // selected and the view is not saved.
                        if (uir == null) break;
                        // The rectangle starts inverted (min at 180/90, max at -180/-90), so the
                        // first member FIR with a boundary replaces all four edges. For example,
                        // members spanning longitudes 0..10 and 5..20 give 0..20.
                        WorldRect uirBounds = new WorldRect(180.0, -180.0, 90.0, -90.0);
                        foreach (String firCode in uir.MemberFIRs)
                        {
                            // Member FIRs with no boundary entry are skipped and add nothing to
                            // the union.
                            if (DataManager.Instance.FIRBoundaries.ContainsKey(firCode))
                            {
                                FIRBoundary fir = DataManager.Instance.FIRBoundaries[firCode];
                                if (fir.Bounds.MinLon < uirBounds.MinLon) uirBounds.MinLon = fir.Bounds.MinLon;
                                if (fir.Bounds.MaxLon > uirBounds.MaxLon) uirBounds.MaxLon = fir.Bounds.MaxLon;
                                if (fir.Bounds.MinLat < uirBounds.MinLat) uirBounds.MinLat = fir.Bounds.MinLat;
                                if (fir.Bounds.MaxLat > uirBounds.MaxLat) uirBounds.MaxLat = fir.Bounds.MaxLat;
                            }
                        }
                        // This selects the map and zooms once, to the union of the member FIRs.
                        tabControlMain.SelectTab(tabPageMap);
                        MapManager.Instance.ZoomToRectangle(ZoomDirection.In, uirBounds, 30);
                    }
                    else
                    {
                        if (DataManager.Instance.FIRBoundaries.ContainsKey(atc.FIRICAO))
                        {
                            FIRBoundary fir = DataManager.Instance.FIRBoundaries[atc.FIRICAO];
                            tabControlMain.SelectTab(tabPageMap);
                            MapManager.Instance.ZoomToRectangle(ZoomDirection.In, fir.Bounds, 30);
                        }
                    }
                    // The view is saved after either branch, including when the FIR had no
                    // boundary and no zoom took place.
                    MapManager.Instance.SaveView();
                    break;
                case "show_apt_on_map":
                    if (!DataManager.Instance.Airports.ContainsKey(atc.AirportCode)) break;
                    Airport a = DataManager.Instance.Airports[atc.AirportCode];
                    // The box reaches 0.75 degrees each way from the airport. An airport at lon
                    // 10.0, lat 50.0 gives lon 9.25..10.75 and lat 49.25..50.75.
                    WorldRect r = new WorldRect(a.Loc.Lon - 0.75, a.Loc.Lon + 0.75, a.Loc.Lat - 0.75, a.Loc.Lat + 0.75);
                    tabControlMain.SelectTab(tabPageMap);
                    MapManager.Instance.ZoomToRectangle(ZoomDirection.In, r, 0);
                    MapManager.Instance.SaveView();
                    break;
                case "fir_details":
                    DoJump(atc.FIRICAO, JumpType.FIR);
                    break;
                case "apt_details":
                    DoJump(atc.AirportCode, JumpType.Airport);
                    break;
                case "metar":
                    // Only four-letter codes are fetched, and they are upper-cased first. The
                    // METAR form is shown before Fetch, so the request goes to a visible window.
                    if (atc.AirportCode.Length != 4) break;
                    if (!mMETARForm.Visible) mMETARForm.Show(this);
                    mMETARForm.Fetch(atc.AirportCode.ToUpper());
                    break;
                case "add_favorite":
                    // The kind of favorite is worked out again from the facility, using the same
                    // split that built the menu, because the item name "add_favorite" is shared by
                    // both kinds.
                    if (atc.Facility == Facility.CTR || atc.Facility == Facility.FSS)
                        AddFavorite("FIR/ARTCC", atc.FIRICAO + " - " + DataManager.Instance.GetFIRName(atc.FIRICAO), FavoriteType.FIR, atc.FIRICAO);
                    else if (atc.Facility != Facility.OBS)
                        AddFavorite("airport", atc.AirportCode + " - " + DataManager.Instance.GetAirportName(atc.AirportCode), FavoriteType.Airport, atc.AirportCode);
                    break;
                case "vataware_apt":
                    // The airport code fills the {0} slot of the format constant; the member case
                    // below does the same with the CID.
                    OpenURL(String.Format(VATSpy.VATAWARE_APT_URL_FMT, atc.AirportCode));
                    break;
                case "vataware_member":
                    OpenURL(String.Format(VATSpy.VATAWARE_CID_URL_FMT, atc.CID));
                    break;
                case "quamerio_stats":
                    // The URL is the snapshot's member stats base address followed by "?id=" and
                    // the CID.
                    OpenURL(String.Format("{0}?id={1}", SnapshotManager.Instance.MemberStatsURL, atc.CID));
                    break;
            }
        }

        /// <summary>
        /// The four strings are joined with no separator, so the hash depends only on the joined
        /// text. That text is encoded with the system default code page and then hashed with MD5.
        /// </summary>
        private string GetSimRoutesHash(String dep, String dest, String route, String key)
        {
            String input = dep + dest + route + key;
            MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
            byte[] data = x.ComputeHash(Encoding.Default.GetBytes(input));
            x.Dispose();
            StringBuilder sb = new StringBuilder();
            // Each digest byte becomes two lowercase hex digits, for example 0x0A becomes "0a".
            // The 16-byte MD5 digest therefore yields a 32-character string.
            for (int i = 0; i < data.Length; i++)
                sb.Append(data[i].ToString("x2"));
            return sb.ToString();
        }

        /// <summary>
        /// A RowIndex of -1 means the header row was double-clicked. Focus brings the details form
        /// forward even when it was already open.
        /// </summary>
        private void ControllerGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The user double-clicked on a controller in the grid.
            if (e.RowIndex == -1) return;
            DataGridView gv = sender as DataGridView;
            String callsign = gv.Rows[e.RowIndex].Cells[0].Value as string;
            if (!SnapshotManager.Instance.CurrentSnapshot.ATC.ContainsKey(callsign)) return;
            ATC atc = SnapshotManager.Instance.CurrentSnapshot.ATC[callsign];
            mATCDetailsForm.Populate(atc);
            if (!mATCDetailsForm.Visible) mATCDetailsForm.Show(this);
            mATCDetailsForm.Focus();
        }

        private void FlightGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The user double-clicked on a pilot in the grid.
            if (e.RowIndex == -1) return;
            DataGridView gv = sender as DataGridView;
            String callsign = gv.Rows[e.RowIndex].Cells[0].Value as string;
            if (!SnapshotManager.Instance.CurrentSnapshot.Flights.ContainsKey(callsign)) return;
            Flight fp = SnapshotManager.Instance.CurrentSnapshot.Flights[callsign];
            mFlightDetailsForm.Populate(fp);
            if (!mFlightDetailsForm.Visible) mFlightDetailsForm.Show(this);
            mFlightDetailsForm.Focus();
        }

        /// <summary>
        /// Owner-draw handler for the favorites combo box. An Index of -1 means there is no item to
        /// draw. The font and brushes are created and disposed on each call.
        /// </summary>
        private void cboFavorites_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Because this favorites selector uses a flat list with "subheaders",
            // we're going to use bold for subheads and non-bold for actual favorites.
            // We also display a gray background for the subheaders only.
            if (e.Index == -1) return;
            Favorite f = cboFavorites.Items[e.Index] as Favorite;
            e.DrawBackground();
            // The gray fill is painted over DrawBackground, so a header stays gray even when it is
            // highlighted.
            if (f.IsHeader)
                using (SolidBrush headerBrush = new SolidBrush(Color.Gainsboro)) e.Graphics.FillRectangle(headerBrush, e.Bounds);
            using (Font font = new Font(cboFavorites.Font, f.IsHeader ? FontStyle.Bold : FontStyle.Regular))
            using (SolidBrush brush = new SolidBrush(cboFavorites.ForeColor))
                e.Graphics.DrawString(f.Name, font, brush, e.Bounds);
        }

        /// <summary>
        /// The suggestion list is cleared and rebuilt on every change. Only text of length 2
        /// (country prefix) or 4 (airport or FIR code) can produce entries; any other length hides
        /// the list.
        /// </summary>
        private void txtJump_TextChanged(object sender, EventArgs e)
        {
            // This event handles the jump autocomplete/suggestion list.
            // If the form is loading we don't want any interruptions...
            if (mFormLoading) return;
            lstJumpMatches.Items.Clear();
            var found = false;
            if (txtJump.Text.Length == 2)
            {
                // This might be an ICAO country code...
                foreach (Country c in DataManager.Instance.Countries.Values.Where(c => c.AirportPrefixes.Contains(txtJump.Text)))
                {
                    // The entry has the form "XX - Name (Country)". JumpListDoSelect relies on the
                    // "(Country)" suffix and the first two characters.
                    lstJumpMatches.Items.Add(String.Format("{0} - {1} (Country)", txtJump.Text, c.Name));
                    found = true;
                }
            }
            else if (txtJump.Text.Length == 4)
            {
                // Might be an airport or FIR...
                if (DataManager.Instance.Airports.ContainsKey(txtJump.Text))
                {
                    lstJumpMatches.Items.Add(String.Format("{0} (Airport)", txtJump.Text));
                    found = true;
                }
                // This is not an else branch, so a code that is both an airport and a FIR gets two
                // entries.
                if (DataManager.Instance.FIRs.ContainsKey(txtJump.Text))
                {
                    lstJumpMatches.Items.Add(String.Format("{0} (FIR/ARTCC)", txtJump.Text));
                    found = true;
                }
            }
            lstJumpMatches.Visible = found;
        }

        /// <summary>
        /// Each Leave handler checks whether focus moved to the other control. This keeps the list
        /// open while the user moves between the text box and the list.
        /// </summary>
        private void lstJumpMatches_Leave(object sender, EventArgs e)
        {
            if (txtJump.Focused) return;
            lstJumpMatches.Hide();
        }

        private void txtJump_Leave(object sender, EventArgs e)
        {
            if (lstJumpMatches.Focused) return;
            lstJumpMatches.Hide();
        }

        private void lstJumpMatches_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) return;
            // The Enter key press is suppressed, so it is not processed further after it has been
            // used to select an item.
            e.SuppressKeyPress = true;
            JumpListDoSelect();
            lstJumpMatches.Hide();
        }

        private void lstJumpMatches_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            JumpListDoSelect();
            lstJumpMatches.Hide();
        }

        /// <summary>
        /// The suffix picks the jump type and fixes how many leading characters form the code: 4
        /// for airports and FIRs, 2 for countries. The suffixes differ, so at most one of the three
        /// checks matches.
        /// </summary>
        private void JumpListDoSelect()
        {
            // This helper method takes the selected item from the jump suggestion
            // list and performs the action depending on the item type...
            if (lstJumpMatches.SelectedItem == null) return;
            String itemName = lstJumpMatches.SelectedItem.ToString();
            if (itemName.EndsWith("(Airport)")) DoJump(itemName.Substring(0, 4), JumpType.Airport);
            if (itemName.EndsWith("(FIR/ARTCC)")) DoJump(itemName.Substring(0, 4), JumpType.FIR);
            if (itemName.EndsWith("(Country)")) DoJump(itemName.Substring(0, 2), JumpType.CountryCode);
        }

        #region System Tray and general main form EH
        private void trayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The form is shown first and then given back the window state remembered in
            // mPrevWindowState.
            Show();
            WindowState = mPrevWindowState;
        }

        private void mnuRestore_Click(object sender, EventArgs e)
        {
            Show();
            WindowState = mPrevWindowState;
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void taoMain_KeyDown(object sender, KeyEventArgs e)
        {
            // F11 zooms in and F12 zooms out through the map manager.
            if (e.KeyCode == Keys.F11) MapManager.Instance.Zoom(ZoomDirection.In, false);
            if (e.KeyCode == Keys.F12) MapManager.Instance.Zoom(ZoomDirection.Out, false);
        }
        #endregion

        #endregion

        /// <summary>
        /// Delegate types holding the parameter lists of form-update callbacks, such as a status
        /// message with an error flag or a progress percent with a visibility flag.
        /// </summary>
        private delegate void RepopulateAllGridsDG();
        private delegate void ShowNetworkServerPingResultDG(string address, int sequence, int result);
        private delegate void ShowRefreshErrorDG(DataRefreshErrorArgs args);
        private delegate void UpdateConnectionsLabelDG(string message);
        private delegate void UpdateDownloadProgressBarDG(int percent, bool visible);
        private delegate void UpdateStatusLabelDG(string message, bool error);
    }
}
