/*
 * Handles the main form's mouse, keyboard and drawing events for the controller and flight grids,
 * the favorites combo box, the jump search box and the map shortcuts. Right-clicks and
 * double-clicks on a grid row take the key from the row's first cell and look it up in the current
 * snapshot. A match either opens a context menu or fills and shows a details form. Text typed into
 * the jump box is matched against countries, airports and FIRs to fill a suggestion list, and a
 * chosen entry is read back by its suffix to pick the jump type. Ctrl+Alt+digit stores a map
 * bookmark in the config and Ctrl+digit recalls it; the config is saved when the form closes.
 */
using Ninject;
using Ninject.Parameters;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Snapshots;
using BelnoBex.Quamerio.VatSpy.Ui.Map;
using Tao.OpenGl;
using Tao.Platform.Windows;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Builds the menu from the controller's facility. CTR and FSS get FIR items, with details
		/// and favorites left out for a UIR. OBS gets no location items. Every other facility gets
		/// airport items. All items share one click handler, which switches on the item name.
		/// </summary>
		private void ControllerGrid_MouseUp(Object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right) return;
			var dgv = sender as DataGridView;
			var hit = dgv.HitTest(e.X, e.Y);
			if (hit.Type != DataGridViewHitTestType.Cell) return;

			var key = dgv.Rows[hit.RowIndex].Cells[0].Value as String;
			// A row whose key is missing from the current snapshot opens no menu.
			if (!mSnapshotManager.CurrentSnapshot.Atc.ContainsKey(key)) return;
			var atc = mSnapshotManager.CurrentSnapshot.Atc[key];

			ContextMenuStrip cmenu = CreateTitledContextMenu(key);
			// OnATCGridContextMenuClick reads the controller back from here through the item's
			// Owner.Tag.
			cmenu.Tag = atc;
			cmenu.Items.Add(new ToolStripMenuItem(atc.Callsign + " Details", null, OnATCGridContextMenuClick, "atc_details"));

			if (atc.Facility == Facility.CTR || atc.Facility == Facility.FSS)
			{
				if (!atc.IsUir)
				{
					cmenu.Items.Add(new ToolStripMenuItem(atc.FirIcao + " Details", null, OnATCGridContextMenuClick, "fir_details"));
				}
				cmenu.Items.Add(new ToolStripMenuItem("Show " + atc.FirIcao + " On Map", null, OnATCGridContextMenuClick, "show_fir_on_map"));
				if (!atc.IsUir)
				{
					cmenu.Items.Add(new ToolStripMenuItem("Add " + atc.FirIcao + " to Favorites", null, OnATCGridContextMenuClick, "add_favorite"));
				}
			}
			else if (atc.Facility != Facility.OBS)
			{
				cmenu.Items.Add(new ToolStripMenuItem(atc.AirportCode + " Details", null, OnATCGridContextMenuClick, "apt_details"));
				cmenu.Items.Add(new ToolStripMenuItem("Show " + atc.AirportCode + " On Map", null, OnATCGridContextMenuClick, "show_apt_on_map"));
				cmenu.Items.Add(new ToolStripMenuItem(atc.AirportCode + " METAR", null, OnATCGridContextMenuClick, "metar"));
				cmenu.Items.Add(new ToolStripMenuItem("Add " + atc.AirportCode + " to Favorites", null, OnATCGridContextMenuClick, "add_favorite"));
			}
			// The item stays visible but is disabled when the controller has no Cid.
			var mnuStat = new ToolStripMenuItem("QUAMERIO Member Stats", null, OnATCGridContextMenuClick, "quamerio_stats") { Enabled = (atc.Cid != "") };
			cmenu.Items.Add(mnuStat);

			var pt = e.Location;
			// The menu opens up and to the left of the click point: a click at (100, 50) shows it
			// at (94, 30).
			pt.Offset(-6, -20);

			cmenu.Show(dgv, pt);
		}

		/// <summary>
		/// Uses the same hit test and snapshot lookup as the controller grid, then passes the
		/// flight to ShowFlightContextMenu.
		/// </summary>
		private void FlightGrid_MouseUp(Object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right) return;
			var dgv = sender as DataGridView;
			var hit = dgv.HitTest(e.X, e.Y);
			if (hit.Type != DataGridViewHitTestType.Cell) return;

			var key = dgv.Rows[hit.RowIndex].Cells[0].Value as string;
			if (mSnapshotManager.CurrentSnapshot.Flights.ContainsKey(key) == false) return;

			ShowFlightContextMenu(dgv, mSnapshotManager.CurrentSnapshot.Flights[key], e.Location);
		}

		private void OnATCGridContextMenuClick(Object sender, EventArgs e)
		{
			// Only works for items on a menu whose Tag holds an Atc, as set by
			// ControllerGrid_MouseUp.
			var atc = (sender as ToolStripMenuItem).Owner.Tag as Atc;

			switch ((sender as ToolStripMenuItem).Name)
			{
				case "atc_details":
					mAtcDetailsForm.Populate(atc);
					if (!mAtcDetailsForm.Visible) mAtcDetailsForm.Show(this);
					break;
				case "show_fir_on_map":
					if (atc.IsUir)
					{
						var uir = mDataManager.GetUir(atc.UirCode);
						if (uir != null)
						{
							// The arguments are min/max longitude, then min/max latitude, so this
							// rectangle starts inverted. The first member FIR with a boundary then
							// replaces all four edges: a FIR spanning longitudes -10 to 5 sets
							// MinLon to -10 and MaxLon to 5.
							var bounds = new WorldRect(180, -180, 90, -90);
							foreach (var entry in uir.MemberFirs)
							{ // add up all the FIR bounds into (potentially massive) rectangle!
								if (mDataManager.FirBoundaries.ContainsKey(entry))
								{
									var boundary = mDataManager.FirBoundaries[entry];
									if (boundary.Bounds.MinLon < bounds.MinLon) bounds.MinLon = boundary.Bounds.MinLon;
									if (boundary.Bounds.MaxLon > bounds.MaxLon) bounds.MaxLon = boundary.Bounds.MaxLon;
									if (boundary.Bounds.MinLat < bounds.MinLat) bounds.MinLat = boundary.Bounds.MinLat;
									if (boundary.Bounds.MaxLat > bounds.MaxLat) bounds.MaxLat = boundary.Bounds.MaxLat;
								}
							}
							// The map zooms once, to the rectangle covering every FIR found.
							TabControlMain.SelectTab(TabPageMap);
							mMapManager.ZoomToRectangle(ZoomDirection.In, bounds, 30);
							mMapManager.SaveView();
						}
					}
					else
					{
						if (mDataManager.FirBoundaries.ContainsKey(atc.FirIcao))
						{
							var boundary = mDataManager.FirBoundaries[atc.FirIcao];
							TabControlMain.SelectTab(TabPageMap);
							mMapManager.ZoomToRectangle(ZoomDirection.In, boundary.Bounds, 30);
						}
						// The view is saved whether or not a boundary was found for the FIR.
						mMapManager.SaveView();
					}
					break;
				case "show_apt_on_map":
					if (mDataManager.Airports.ContainsKey(atc.AirportCode))
					{
						var apt = mDataManager.Airports[atc.AirportCode];
						// Makes a box 0.75 degrees on each side of the airport: an airport at lon
						// 10, lat 50 gives lon 9.25–10.75 and lat 49.25–50.75.
						var bounds = new WorldRect(apt.Loc.Lon - 0.75, apt.Loc.Lon + 0.75, apt.Loc.Lat - 0.75, apt.Loc.Lat + 0.75);
						TabControlMain.SelectTab(TabPageMap);
						mMapManager.ZoomToRectangle(ZoomDirection.In, bounds, 0);
						mMapManager.SaveView();
					}
					break;
				case "fir_details":
					DoJump(atc.FirIcao, JumpType.FIR);
					break;
				case "apt_details":
					DoJump(atc.AirportCode, JumpType.Airport);
					break;
				case "metar":
					// METAR is fetched only for four-character codes, upper-cased, after showing
					// the form if it is hidden.
					if (atc.AirportCode.Length == 4)
					{
						if (!mMetarForm.Visible) mMetarForm.Show(this);
						mMetarForm.Fetch(atc.AirportCode.ToUpper());
					}
					break;
				case "add_favorite":
					// Re-derives the favorite type from the facility, using the same branching
					// that built the menu.
					if (atc.Facility == Facility.CTR || atc.Facility == Facility.FSS)
					{
						AddFavorite("FIR/ARTCC", atc.FirIcao + " - " + mDataManager.GetFirName(atc.FirIcao), FavoriteType.FIR, atc.FirIcao);
					}
					else if (atc.Facility != Facility.OBS)
					{
						AddFavorite("airport", atc.AirportCode + " - " + mDataManager.GetAirportName(atc.AirportCode), FavoriteType.Airport, atc.AirportCode);
					}
					break;
				case "quamerio_stats":
					// The Cid is appended as the id query parameter.
					OpenUrl(mSnapshotManager.MemberStatsUrl + "?id=" + atc.Cid);
					break;
			}
		}

		private void ControllerGrid_CellDoubleClick(Object sender, DataGridViewCellEventArgs e)
		{
			// Row index -1 is the column header, which has no controller key.
			if (e.RowIndex == -1) return;
			var dgv = sender as DataGridView;
			var key = dgv.Rows[e.RowIndex].Cells[0].Value as String;
			if (!mSnapshotManager.CurrentSnapshot.Atc.ContainsKey(key)) return;
			var atc = mSnapshotManager.CurrentSnapshot.Atc[key];

			mAtcDetailsForm.Populate(atc);
			if (!mAtcDetailsForm.Visible) mAtcDetailsForm.Show(this);
			// Focus brings the form forward when it was already open with another controller.
			mAtcDetailsForm.Focus();
		}

		private void FlightGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex == -1) return;
			var dgv = sender as DataGridView;
			var key = dgv.Rows[e.RowIndex].Cells[0].Value as string;
			if (mSnapshotManager.CurrentSnapshot.Flights.ContainsKey(key) == false) return;

			var flight = mSnapshotManager.CurrentSnapshot.Flights[key];
			mFlightDetailsForm.Populate(flight);
			if (!mFlightDetailsForm.Visible) mFlightDetailsForm.Show(this);
			mFlightDetailsForm.Focus();
		}

		/// <summary>
		/// Owner-draws the favorites list: header entries get a gainsboro fill and a bold font,
		/// other entries the regular font.
		/// </summary>
		private void CboFavorites_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Index -1 means there is no item to draw.
			if (e.Index == -1) return;
			var fav = CboFavorites.Items[e.Index] as Favorite;
			e.DrawBackground();
			if (fav.IsHeader)
				using (var headerBrush = new SolidBrush(Color.Gainsboro)) e.Graphics.FillRectangle(headerBrush, e.Bounds);
			using (var font = new Font(CboFavorites.Font, fav.IsHeader ? FontStyle.Bold : FontStyle.Regular))
			using (var brush = new SolidBrush(CboFavorites.ForeColor))
				e.Graphics.DrawString(fav.Name, font, brush, e.Bounds);
		}

		/// <summary>
		/// Rebuilds the suggestions on every change. Two characters are matched against each
		/// country's airport prefixes. Four characters are matched as exact airport and FIR keys.
		/// Any other length leaves the list empty and hidden.
		/// </summary>
		private void TxtJump_TextChanged(object sender, EventArgs e)
		{
			// Skips matching while the form is still loading.
			if (mFormLoading) return;
			LstJumpMatches.Items.Clear();
			var found = false;
			if (TxtJump.Text.Length == 2)
			{
				foreach (var country in mDataManager.Countries.Values)
				{
					// Each country whose prefixes include the text gets its own entry, so a prefix
					// shared by two countries lists both.
					if (country.AirportPrefixes.Contains(TxtJump.Text)) { LstJumpMatches.Items.Add(String.Format("{0} - {1} (Country)", TxtJump.Text, country.Name)); found = true; }
				}
			}
			else if (TxtJump.Text.Length == 4)
			{
				if (mDataManager.Airports.ContainsKey(TxtJump.Text)) { LstJumpMatches.Items.Add(String.Format("{0} (Airport)", TxtJump.Text)); found = true; }
				if (mDataManager.Firs.ContainsKey(TxtJump.Text)) { LstJumpMatches.Items.Add(String.Format("{0} (FIR/ARTCC)", TxtJump.Text)); found = true; }
			}
			LstJumpMatches.Visible = found;
		}

		private void LstJumpMatches_Leave(object sender, EventArgs e)
		{
			// Does not hide the list when focus moves to the text box. Together with
			// TxtJump_Leave, this lets the user move between the box and the list without it
			// closing.
			if (TxtJump.Focused) return;
			LstJumpMatches.Hide();
		}

		private void TxtJump_Leave(object sender, EventArgs e)
		{
			if (LstJumpMatches.Focused) return;
			LstJumpMatches.Hide();
		}

		private void LstJumpMatches_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Suppressing the key press keeps Enter from reaching the list after the jump.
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

		/// <summary>
		/// Reads back the suffix written by TxtJump_TextChanged. The code is the first 4 characters
		/// for airports and FIRs and the first 2 for countries, matching the lengths accepted
		/// there: "EGLL (Airport)" jumps to EGLL as an airport.
		/// </summary>
		private void JumpListDoSelect()
		{
			if (LstJumpMatches.SelectedItem == null) return;
			var select = LstJumpMatches.SelectedItem.ToString();
			if (select.EndsWith("(Airport)")) DoJump(select.Substring(0, 4), JumpType.Airport);
			else if (select.EndsWith("(FIR/ARTCC)")) DoJump(select.Substring(0, 4), JumpType.FIR);
			else if (select.EndsWith("(Country)")) DoJump(select.Substring(0, 2), JumpType.CountryCode);
		}

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
			// The shortcuts apply only while the map tab is selected.
			if (TabControlMain.SelectedTab != TabPageMap)
				return;

			if (e.KeyCode == Keys.F11)
            {
				mMapManager.Zoom(ZoomDirection.In, false, null);
				return;
			}

			if (e.KeyCode == Keys.F12)
			{
				mMapManager.Zoom(ZoomDirection.Out, false, null);
				return;
			}

			if (e.Control)
            {
				if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 || e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
                {
					e.SuppressKeyPress = true;

					// Main-row and keypad digits map to the same index: Ctrl+NumPad3 gives NumPad3
					// − NumPad0 = 3, and Ctrl+D7 gives 7.
					var index = (int)e.KeyCode - (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9 ? (int)Keys.NumPad0 : (int)Keys.D0);

					// Ctrl+Alt+digit stores the current view; Ctrl+digit alone recalls it.
					if (e.Alt)
                    {
						SetKeyBookmark(index);
                    }
					else
                    {
						RecallKeyBookmark(index);
					}
				}
			}
		}

		private void SetKeyBookmark(int index)
        {
			var bookmark = mMapManager.CreateKeyBookmark(index);

			// Removes any existing bookmark with this index before adding, so setting a digit
			// again replaces it.
			mConfig.KeyBookmarks.RemoveAll(x => x.Index == index);
			mConfig.KeyBookmarks.Add(bookmark);

			MessageBox.Show(this, $"Bookmark {index} set.", "Bookmark Set", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void RecallKeyBookmark(int index)
        {
			var bookmark = mConfig.KeyBookmarks.FirstOrDefault(x => x.Index == index);

			if (bookmark == null)
            {
				MessageBox.Show(this, $"Bookmark {index} not set.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			mMapManager.LoadBookmark(bookmark);
			// Saves the restored view as the current one.
			mMapManager.SaveView();
		}

        #region Events

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
			// Writes the config, including any key bookmarks set this session.
			mConfig.Save();
        }

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				// The OpenGL contexts are destroyed only on an explicit dispose with components
				// present, before the components themselves are disposed.
				TaoMain.DestroyContexts();
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
