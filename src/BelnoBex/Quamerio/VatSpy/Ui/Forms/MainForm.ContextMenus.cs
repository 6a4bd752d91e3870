/*
 * Records network server ping results in a grid and handles the main form's favorites, map
 * bookmarks, filters, help and settings buttons, map resize timing, and right-click menus. Ping
 * results can arrive off the UI thread, so they are marshalled onto it, stored per address in
 * mNetworkServerPingResults, and painted into GridNetworkServers. Favorites, bookmarks and filters
 * are appended to lists in mConfig, and their combo boxes are refreshed through
 * BindingSource.ResetBindings. The public *Deleted and FilterEdited methods refresh those combos
 * without running their selection handlers. Context menus start from CreateTitledContextMenu and
 * keep their subject in the menu's or the item's Tag. Each click is dispatched on the item's Name
 * by the matching On...ContextMenuClick handler.
 */
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Snapshots;
using BelnoBex.Quamerio.VatSpy.Ui.Map;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Records one ping reply for a server and colours its grid cell. sequence is 1-based and
        /// indexes a five-slot list, so only 1 to 5 are valid. A result of -1 marks a failed ping,
        /// and any other value is shown as it is.
        /// </summary>
        private void ShowNetworkServerPingResult(string address, int sequence, int result)
        {
            // Make sure we're being called from the UI thread.
            if (this.InvokeRequired)
            {
                // Invoke blocks the caller until the UI thread has run this same method with the
                // same arguments, so the dictionary and the grid are only touched on the UI
                // thread.
                Invoke(new Action<string, int, int>(ShowNetworkServerPingResult), address, sequence, result);
                return;
            }

            // Add the result to our list.
            if (!mNetworkServerPingResults.ContainsKey(address))
            {
                // The list is created with five slots, one per ping, pending until answered.
                mNetworkServerPingResults.Add(address, new List<int> { PING_PENDING, PING_PENDING, PING_PENDING, PING_PENDING, PING_PENDING });
            }
            // A later reply for the same sequence overwrites the earlier one. A sequence outside 1
            // to 5 throws here.
            mNetworkServerPingResults[address][sequence - 1] = result;

            // Display it on our form.
            foreach (DataGridViewRow row in GridNetworkServers.Rows)
            {
                // Rows are matched by the text of their Address cell. If no row matches, the
                // result is still kept in the dictionary but nothing is painted.
                if (row.Cells["Address"].Value.ToString() == address)
                {
                    DataGridViewCell cell = row.Cells["P" + sequence.ToString()];

                    // Failures show "?" in red. Other values are coloured green below 100, yellow
                    // from 100 to 199, and red from 200 up.
                    if (result == -1)
                    {
                        cell.Value = "?";
                        cell.Style.BackColor = Color.Red;
                    }
                    else
                    {
                        cell.Value = result;

                        if (result < 100)
                        {
                            cell.Style.BackColor = Color.LimeGreen;
                        }
                        else if (result < 200)
                        {
                            cell.Style.BackColor = Color.Yellow;
                        }
                        else
                        {
                            cell.Style.BackColor = Color.Red;
                        }
                    }

                    // The average is worked out only when the fifth reply arrives, from whatever
                    // the five slots hold at that moment. Replies for earlier sequences that come
                    // in afterwards update their own cells but not the average.
                    if (sequence == 5)
                    {
                        int count = 0;
                        int total = 0;

                        foreach (int ping in mNetworkServerPingResults[address])
                        {
                            // Only non-negative entries are counted, so failed pings are left out.
                            // Example: 80, 120, -1, 90 and 150 give a total of 440 over a count of
                            // 4, an average of 110, painted yellow.
                            if (ping >= 0)
                            {
                                total += ping;
                                count++;
                            }
                        }

                        if (count > 0)
                        {
                            // Convert.ToInt32 rounds half to even: pings of 101 and 102 give 101.5,
                            // shown as 102.
                            double avg = (double) total / count;
                            int avgPing = Convert.ToInt32(avg);

                            row.Cells["AvgPing"].Value = avgPing;

                            if (avgPing < 100)
                            {
                                row.Cells["AvgPing"].Style.BackColor = Color.LimeGreen;
                            }
                            else if (avgPing < 200)
                            {
                                row.Cells["AvgPing"].Style.BackColor = Color.Yellow;
                            }
                            else
                            {
                                row.Cells["AvgPing"].Style.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            // Every slot was negative, so there is nothing to average and the
                            // average cell gets the same "?" in red as a failed ping.
                            row.Cells["AvgPing"].Value = "?";
                            row.Cells["AvgPing"].Style.BackColor = Color.Red;
                        }
                    }

                    // Only the first row with a matching address is updated.
                    break;
                }
            }
        }

        /// <summary>
        /// The favorite offered depends on which tab is in front, and on any other tab the button
        /// does nothing. FIR and airport favorites are named "code - full name", while a country
        /// uses its name as both name and code.
        /// </summary>
        private void BtnAddFavorite_Click(object sender, EventArgs e)
        {
            if (TabControlMain.SelectedTab.Name == TabPageCountry.Name)
            {
                AddFavorite("country", mSelectedCountry, FavoriteType.Country, mSelectedCountry);
            }
            else if (TabControlMain.SelectedTab.Name == TabPageFir.Name)
            {
                AddFavorite("FIR/ARTCC", string.Format("{0} - {1}", mSelectedFir, mDataManager.GetFirName(mSelectedFir)), FavoriteType.FIR, mSelectedFir);
            }
            else if (TabControlMain.SelectedTab.Name == TabPageAirport.Name)
            {
                AddFavorite("airport", string.Format("{0} - {1}", mSelectedAirport, mDataManager.GetAirportName(mSelectedAirport)), FavoriteType.Airport, mSelectedAirport);
            }
        }

        /// <summary>
        /// Duplicates are found by comparing the display Name only, not Code or Type. A duplicate
        /// shows an error and returns before any confirmation is asked.
        /// </summary>
        private void AddFavorite(string typeName, string name, FavoriteType type, string code)
        {
            var newFavorite = new Favorite() { IsHeader = false, Code = code, Name = name, Type = type };

            foreach (Favorite favorite in mConfig.Favorites)
            {
                if (newFavorite.Name == favorite.Name)
                {
                    MessageBox.Show(string.Format("You've already marked this {0} as a favorite.", typeName), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            string text = string.Format("Add a favorite for the following {0}?\r\n\r\n    {1}", typeName, newFavorite.Name);
            DialogResult confirmResult = MessageBox.Show(this, text, "Add Favorite", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Nothing is saved unless the user answers Yes. PopulateFavoritesList then rebuilds
            // the combo so the new entry appears.
            if (confirmResult == DialogResult.Yes)
            {
                mConfig.Favorites.Add(newFavorite);
                PopulateFavoritesList();
            }
        }

        private void CboFavorites_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection is ignored, and header entries are skipped below because they
            // stand for no place.
            if (CboFavorites.SelectedIndex == -1) return;

            Favorite fav = (Favorite)CboFavorites.SelectedItem;
            if (fav.IsHeader) return;

            switch (fav.Type)
            {
                case FavoriteType.Airport:
                    DoJump(fav.Code, JumpType.Airport);
                    break;
                case FavoriteType.FIR:
                    DoJump(fav.Code, JumpType.FIR);
                    break;
                // Country favorites jump by Name. AddFavorite stores the country name in both Name
                // and Code, so either would match.
                case FavoriteType.Country:
                    DoJump(fav.Name, JumpType.CountryName);
                    break;
            }
        }

        /// <summary>
        /// Keeps prompting until the user cancels, leaves the name empty, or enters a name that no
        /// existing bookmark uses. A duplicate shows a warning and prompts again.
        /// </summary>
        private void BtnAddMapBookmark_Click(object sender, EventArgs e)
        {
            bool validResponse = false;

            while (!validResponse)
            {
                InputBox prompt = new InputBox("Enter map bookmark name:", " Add Map Bookmark", @"^[\w \-]+$", "Please enter a name containing only letters, numbers, dashes, underscores and spaces.");
                DialogResult result = prompt.ShowDialog(this);
                prompt.Dispose();

                // Cancel or an empty response ends the loop without adding anything.
                if (result != DialogResult.OK || prompt.Response == "")
                {
                    validResponse = true;
                    break;
                }

                bool reject = false;

                foreach (MapBookmark bookmark in mConfig.MapBookmarks)
                {
                    // Names are compared with ==, so the check is case-sensitive: "Home" and
                    // "home" can both exist.
                    if (bookmark.Name == prompt.Response)
                    {
                        reject = true;
                        break;
                    }
                }

                if (reject)
                {
                    MessageBox.Show(this, "Another map bookmark already exists with that name. Please choose another.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
                }

                // The bookmark is built by mMapManager and appended to the config. ResetBindings
                // makes the combo show the longer list before the new item is selected.
                MapBookmark newBookmark = mMapManager.CreateMapBookmark(prompt.Response);
                mConfig.MapBookmarks.Add(newBookmark);
                (CboMapBookmarks.ComboBox.DataSource as BindingSource).ResetBindings(false);
                // When this changes the selection, CboMapBookmarks_SelectedIndexChanged runs,
                // which applies the bookmark and brings the map tab forward.
                CboMapBookmarks.SelectedItem = newBookmark;
                validResponse = true;
            }
        }

        private void CboMapBookmarks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While the form is still loading, filling the combo must not move the map or save a
            // view.
            if (mFormLoading) return;
            if (CboMapBookmarks.ComboBox.SelectedIndex == -1) return;

            // The view is saved after the bookmark is applied, so what gets saved is the
            // bookmark's view.
            mMapManager.LoadBookmark(CboMapBookmarks.SelectedItem as MapBookmark);
            TabControlMain.SelectTab(TabPageMap);
            mMapManager.SaveView();
        }

        private void BtnAddFilter_Click(object sender, EventArgs e)
        {
            // The edit form works on newFilter directly. The filter is added to mConfig only if
            // the dialog returns OK, and the form is disposed either way.
            var newFilter = new Filter();
            var form = new EditFilterForm(newFilter, true);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                mConfig.Filters.Add(newFilter);
                (CboFilters.ComboBox.DataSource as BindingSource).ResetBindings(false);
                TabControlMain.SelectTab(TabPageFiltered);
                // The new filter is selected only after rebinding, so the combo already contains
                // it. The filtered grids are then refilled for it.
                CboFilters.SelectedItem = newFilter;
                RepopulateFilteredControllersGrid();
                RepopulateFilteredFlightsGrid();
            }
            form.Dispose();
        }

        private void CboFilters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored during form load and when the selection is cleared. Otherwise the filter's
            // name is recorded in the config, both filtered grids are refilled, and their tab is
            // shown.
            if (mFormLoading) return;
            if (CboFilters.SelectedIndex == -1) return;
            mConfig.LastSelectedFilter = (CboFilters.SelectedItem as Filter).Name;
            RepopulateFilteredControllersGrid();
            RepopulateFilteredFlightsGrid();
            TabControlMain.SelectTab(TabPageFiltered);
        }

        /// <summary>
        /// Hands the URL to Process.Start. Any exception is swallowed, so a failed launch shows no
        /// message.
        /// </summary>
        private void OpenUrl(string url)
        {
            // Launch browser
            try
            {
                Process.Start(url);
            }
            catch
            {
            }
        }

        private void BtnHelp_Click(object sender, EventArgs e)
        {
            OpenUrl(MAIN_HELP_URL);
        }

        private void BtnSettings_Click(object sender, EventArgs e)
        {
            // The settings form comes from mFormFactory and is shown modally, owned by this form.
            var form = mFormFactory.CreateSettingsForm();
            form.ShowDialog(this);
        }

        /// <summary>
        /// The selection handler is unhooked while the list is rebuilt and cleared, so clearing
        /// cannot trigger a jump, and it is hooked back afterwards. Setting both SelectedIndex and
        /// SelectedItem leaves the combo with nothing selected.
        /// </summary>
        public void FavoriteDeleted()
        {
            CboFavorites.SelectedIndexChanged -= CboFavorites_SelectedIndexChanged;
            PopulateFavoritesList();
            CboFavorites.SelectedIndex = -1;
            CboFavorites.SelectedItem = null;
            CboFavorites.SelectedIndexChanged += CboFavorites_SelectedIndexChanged;
        }

        /// <summary>
        /// Follows the same pattern as FavoriteDeleted. Rebinding and clearing with the handler
        /// detached avoids refilling the grids and overwriting LastSelectedFilter.
        /// </summary>
        public void FilterDeleted()
        {
            CboFilters.SelectedIndexChanged -= CboFilters_SelectedIndexChanged;
            (CboFilters.ComboBox.DataSource as BindingSource).ResetBindings(false);
            CboFilters.SelectedIndex = -1;
            CboFilters.SelectedItem = null;
            CboFilters.SelectedIndexChanged += CboFilters_SelectedIndexChanged;
        }

        /// <summary>
        /// With the handler detached, clearing the selection neither loads a bookmark nor switches
        /// to the map tab.
        /// </summary>
        public void MapBookmarkDeleted()
        {
            CboMapBookmarks.SelectedIndexChanged -= CboMapBookmarks_SelectedIndexChanged;
            (CboMapBookmarks.ComboBox.DataSource as BindingSource).ResetBindings(false);
            CboMapBookmarks.SelectedIndex = -1;
            CboMapBookmarks.SelectedItem = null;
            CboMapBookmarks.SelectedIndexChanged += CboMapBookmarks_SelectedIndexChanged;
        }

        public void FilterEdited(Filter editedFilter)
        {
            // Whether the edited filter was selected is read before ResetBindings, because
            // rebinding can change the combo's selection. Only in that case is it reselected and
            // the grids refilled with its new settings.
            var filterSelected = CboFilters.SelectedItem == editedFilter;
            (CboFilters.ComboBox.DataSource as BindingSource).ResetBindings(false);
            if (filterSelected)
            {
                CboFilters.SelectedItem = editedFilter;
                RepopulateFilteredControllersGrid();
                RepopulateFilteredFlightsGrid();
            }
        }

        private void TaoMain_Resize(object sender, EventArgs e)
        {
            mJustZoomed = false; // Keep zoom operation from triggering map reposition
            // Calling Stop then Start restarts the interval, so during a drag-resize the label
            // recalculation waits until resizing pauses for one full interval. The GL projection
            // is updated at once.
            mFlightLabelRepositionTimer.Stop();
            mFlightLabelRepositionTimer.Start();
            mMapManager.SetGlProjection();
        }

        public void ShowMap()
        {
            TabControlMain.SelectTab(TabPageMap);
        }

        private void FlightLabelRepositionTimer_Tick(object sender, EventArgs e)
        {
            // Stopping here makes each Start fire once. The view is saved only if mJustZoomed is
            // still set, and a resize clears it first, so a resize alone never saves the view.
            mFlightLabelRepositionTimer.Stop();
            mMapManager.RecalcFlightLabelPositions();
            if (mJustZoomed)
            {
                mMapManager.SaveView();
                mJustZoomed = false;
            }
        }

        private void ShowMapContextMenu(Point loc)
        {
            // No menu is shown when there is no current popup info.
            if (mMapManager.CurrentMapPopupInfo == null) return;

            // The point is moved 6 pixels left and 20 up before the menu is shown there.
            loc.Offset(-6, -20);

            // Popup types not listed here produce no menu.
            switch (mMapManager.CurrentMapPopupInfo.Type)
            {
                case MapPopupType.Flight:
                    ShowFlightContextMenu(TaoMain, mMapManager.CurrentMapPopupInfo.InfoObject as Flight, loc);
                    break;

                case MapPopupType.UnstaffedAirport:
                case MapPopupType.Airport:
                case MapPopupType.StaffedFir:
                case MapPopupType.StaffedUir:
                case MapPopupType.Approach:
                    ShowATCContextMenu(mMapManager.CurrentMapPopupInfo, loc);
                    break;

                case MapPopupType.Arrivals:
                case MapPopupType.Departures:
                    ShowArrDepContextMenu(mMapManager.CurrentMapPopupInfo, loc);
                    break;

                case MapPopupType.UnstaffedFir:
                    ShowUnstaffedFIRContextMenu(mMapManager.CurrentMapPopupInfo.Icao, loc);
                    break;
            }
        }

        /// <summary>
        /// Builds a menu whose first item is a disabled bold title followed by a separator, so
        /// callers' items start at index 2.
        /// </summary>
        private ContextMenuStrip CreateTitledContextMenu(string title)
        {
            var menu = new ContextMenuStrip()
            {
                ShowCheckMargin = false,
                ShowImageMargin = false
            };

            menu.Items.Add(new ToolStripMenuItem(title));

            menu.Items[0].Enabled = false;
            // The bold font is created per menu and is disposed together with it. The click
            // handlers read Owner.Tag, so the menu must still exist while a click is handled.
            Font boldFont = new Font(menu.Items[0].Font.FontFamily, menu.Items[0].Font.Size, FontStyle.Bold);
            menu.Items[0].Font = boldFont;

            menu.Items.Add(new ToolStripSeparator());

            // The menu and its font are released once it has closed and its click is handled.
            menu.Closed += (s, e) => BeginInvoke(new Action(() => { menu.Dispose(); boldFont.Dispose(); }));

            return menu;
        }

        /// <summary>
        /// ctrl is the control the menu is shown on. On TaoMain "Show On Map" is left out and
        /// "Toggle Dep/Dest Lines" is added, and prefiled flights never get "Show On Map". menu.Tag
        /// holds the flight for OnFlightContextMenuClick, which switches on each item's Name.
        /// </summary>
        private void ShowFlightContextMenu(Control ctrl, Flight flight, Point loc)
        {
            var menu = CreateTitledContextMenu(flight.Callsign);
            menu.Tag = flight;
            menu.Items.Add(new ToolStripMenuItem("Flight Details", null, OnFlightContextMenuClick, "flight_details"));

            if (ctrl != TaoMain && !flight.Prefile)
            {
                menu.Items.Add(new ToolStripMenuItem("Show On Map", null, OnFlightContextMenuClick, "show_on_map"));
            }

            // An empty departure or destination code removes its Details and METAR items instead
            // of disabling them. All Details items come before the METAR items.
            if (flight.PlannedDep != "")
            {
                menu.Items.Add(new ToolStripMenuItem(flight.PlannedDep + " Details", null, OnFlightContextMenuClick, "dep_details"));
            }

            if (flight.PlannedDest != "")
            {
                menu.Items.Add(new ToolStripMenuItem(flight.PlannedDest + " Details", null, OnFlightContextMenuClick, "dest_details"));
            }

            if (flight.PlannedDep != "")
            {
                menu.Items.Add(new ToolStripMenuItem(flight.PlannedDep + " METAR", null, OnFlightContextMenuClick, "dep_metar"));
            }

            if (flight.PlannedDest != "")
            {
                menu.Items.Add(new ToolStripMenuItem(flight.PlannedDest + " METAR", null, OnFlightContextMenuClick, "dest_metar"));
            }

            if (ctrl == TaoMain)
            {
                var item = new ToolStripMenuItem("Toggle Dep/Dest Lines", null, OnFlightContextMenuClick, "toggle_dep_dest_lines");
                item.Enabled = (flight.PlannedDep != "" || flight.PlannedDest != "");
                menu.Items.Add(item);
            }

            var menuItem = new ToolStripMenuItem("Copy Route", null, OnFlightContextMenuClick, "copy_route");
            // Copy Route and the stats item are always present but disabled when the route or Cid
            // is empty. Clipboard.SetText would reject an empty route.
            menuItem.Enabled = (flight.Route != "");
            menu.Items.Add(menuItem);

            menuItem = new ToolStripMenuItem("QUAMERIO Member Stats", null, OnFlightContextMenuClick, "quamerio_stats");
            menuItem.Enabled = (flight.Cid != "");
            menu.Items.Add(menuItem);

            menu.Show(ctrl, loc);
        }

        private void ShowATCContextMenu(MapPopupInfo popupInfo, Point loc)
        {
            // The title depends on the popup type. Airports show "code - name", approach circles
            // show their label with APP/DEP, and staffed FIRs and UIRs show only the code.
            string title = "";

            switch (popupInfo.Type)
            {
                case MapPopupType.UnstaffedAirport:
                case MapPopupType.Airport:
                    title = string.Format("{0} - {1}", popupInfo.Icao, popupInfo.AirportName);
                    break;

                case MapPopupType.Approach:
                    var airportInfo = (AirportPositionInfo)popupInfo.InfoObject;
                    title = string.Format("{0} APP/DEP", airportInfo.AppCircleLabel);
                    break;

                case MapPopupType.StaffedFir:
                case MapPopupType.StaffedUir:
                    title = popupInfo.Icao;
                    break;
            }

            ContextMenuStrip menu = CreateTitledContextMenu(title);
            menu.Tag = popupInfo;

            switch (popupInfo.Type)
            {
                case MapPopupType.Approach:
                case MapPopupType.UnstaffedAirport:
                case MapPopupType.Airport:
                    if (popupInfo.InfoObject != null)
                    {
                        var airportInfo = (AirportPositionInfo)popupInfo.InfoObject;
                        bool added = false;

                        // Which controllers are listed depends on the type. Approach keeps only
                        // APP and DEP, Airport keeps all but APP and DEP, and UnstaffedAirport
                        // keeps every member. Example: with TWR and APP members, Airport lists TWR
                        // alone and Approach lists APP alone.
                        foreach (Atc atc in airportInfo.Members)
                        {
                            var item = new ToolStripMenuItem(atc.Callsign + " Details", null, OnATCContextMenuClick, "atc_details");
                            if (popupInfo.Type != MapPopupType.Approach || (atc.Facility == Facility.APP || atc.Facility == Facility.DEP))
                            {
                                if (popupInfo.Type != MapPopupType.Airport || (atc.Facility != Facility.APP && atc.Facility != Facility.DEP))
                                {
                                    item.Tag = atc;
                                    menu.Items.Add(item);
                                    added = true;
                                }
                            }
                        }

                        // The separator is added only when at least one controller item was added,
                        // so no empty section is drawn.
                        if (added)
                        {
                            menu.Items.Add(new ToolStripSeparator());
                        }
                    }

                    menu.Items.Add(new ToolStripMenuItem(popupInfo.Icao + " Details", null, OnATCContextMenuClick, "apt_details"));
                    menu.Items.Add(new ToolStripMenuItem(popupInfo.Icao + " METAR", null, OnATCContextMenuClick, "metar"));

                    if (popupInfo.InfoObject != null)
                    {
                        var airportInfo = (AirportPositionInfo)popupInfo.InfoObject;
                        ToolStripMenuItem item = new ToolStripMenuItem("Toggle Inbound/Outbound Flight Lines", null, OnATCContextMenuClick, "toggle_dep_dest_lines");
                        // The line toggle is enabled when the airport has any inbound or outbound
                        // flight.
                        item.Enabled = (airportInfo.Operations.Inbounds.Count > 0 || airportInfo.Operations.Outbounds.Count > 0);
                        menu.Items.Add(item);
                    }

                    menu.Items.Add(new ToolStripMenuItem("Add " + popupInfo.Icao + " to Favorites", null, OnATCContextMenuClick, "add_favorite"));
                    break;

                case MapPopupType.StaffedFir:
                    // Each FIR controller gets a Details item carrying its Atc in the item's Tag,
                    // and a separator always follows them.
                    foreach (Atc atc in ((FirPositionInfo)popupInfo.InfoObject).Members)
                    {
                        var item = new ToolStripMenuItem(atc.Callsign + " Details", null, OnATCContextMenuClick, "atc_details");
                        item.Tag = atc;
                        menu.Items.Add(item);
                    }

                    menu.Items.Add(new ToolStripSeparator());
                    menu.Items.Add(new ToolStripMenuItem(popupInfo.Icao + " Details", null, OnATCContextMenuClick, "fir_details"));
                    menu.Items.Add(new ToolStripMenuItem("Add " + popupInfo.Icao + " to Favorites", null, OnATCContextMenuClick, "add_favorite"));
                    break;

                case MapPopupType.StaffedUir:
                    // A staffed UIR gets only its controllers' items, with no details or favorite
                    // entry.
                    foreach (Atc atc in ((UirPositionInfo)popupInfo.InfoObject).Members)
                    {
                        var item = new ToolStripMenuItem(atc.Callsign + " Details", null, OnATCContextMenuClick, "atc_details");
                        item.Tag = atc;
                        menu.Items.Add(item);
                    }

                    break;
            }

            menu.Show(TaoMain, loc);
        }

        private void ShowArrDepContextMenu(MapPopupInfo popupInfo, Point loc)
        {
            // The title suffix follows the type. The menu Tag is not set, so each item carries its
            // own flight.
            ContextMenuStrip menu = CreateTitledContextMenu(popupInfo.Icao + ((popupInfo.Type == MapPopupType.Arrivals) ? " Arrivals" : " Departures"));

            if (popupInfo.Type == MapPopupType.Arrivals)
            {
                foreach (Flight flight in ((AirportPositionInfo)popupInfo.InfoObject).Operations.Arrivals)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(flight.Callsign + " Details", null, OnArrDepContextMenuClick, "flight_details");
                    item.Tag = flight;
                    menu.Items.Add(item);
                }
            }
            else
            {
                foreach (Flight flight in ((AirportPositionInfo)popupInfo.InfoObject).Operations.Departures)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(flight.Callsign + " Details", null, OnArrDepContextMenuClick, "flight_details");
                    item.Tag = flight;
                    menu.Items.Add(item);
                }
            }

            menu.Show(TaoMain, loc);
        }

        private void ShowUnstaffedFIRContextMenu(string fir, Point loc)
        {
            ContextMenuStrip menu = CreateTitledContextMenu(fir);
            // A length of at least 12 keeps Substring(4, 8) in range. "ABCD Oceanic" becomes
            // "ABCD" for the items and the Tag, while the title keeps the full text.
            if (fir.Length >= 12)
            {
                if (fir.Substring(4, 8) == " Oceanic") { fir = fir.Substring(0, 4); }
            }
            menu.Tag = fir;
            menu.Items.Add(new ToolStripMenuItem(fir + " Details", null, OnUnstaffedFIRContextMenuClick, "fir_details"));
            menu.Items.Add(new ToolStripMenuItem("Add " + fir + " to Favorites", null, OnUnstaffedFIRContextMenuClick, "add_favorite"));
            menu.Show(TaoMain, loc);
        }

        public void ShowFlightOnMap(Flight flight)
        {
            // The steps run in this order: recentre, zoom, show the tab, then save the view, so
            // the saved view is the one focused on the flight.
            mMapManager.Recenter(flight.Loc);
            mMapManager.SetZoom(SHOW_FLIGHT_ON_MAP_ZOOM);
            TabControlMain.SelectTab(TabPageMap);
            mMapManager.SaveView();
        }

        private void OnFlightContextMenuClick(object sender, EventArgs e)
        {
            // The flight comes from the menu's Tag, set by ShowFlightContextMenu.
            var flight = (sender as ToolStripMenuItem).Owner.Tag as Flight;

            switch ((sender as ToolStripMenuItem).Name)
            {
                case "flight_details":
                    // One details form is reused. It is refilled on each click and shown, owned by
                    // this form, only when it is hidden.
                    mFlightDetailsForm.Populate(flight);
                    if (!mFlightDetailsForm.Visible)
                    {
                        mFlightDetailsForm.Show(this);
                    }
                    break;

                case "show_on_map":
                    ShowFlightOnMap(flight);
                    break;

                case "dep_details":
                    DoJump(flight.PlannedDep, JumpType.Airport);
                    break;

                case "dest_details":
                    DoJump(flight.PlannedDest, JumpType.Airport);
                    break;

                case "dep_metar":
                    // A METAR is fetched only for a four-character code, which is upper-cased
                    // first. Codes of any other length do nothing.
                    if (flight.PlannedDep.Length == 4)
                    {
                        if (!mMetarForm.Visible)
                        {
                            mMetarForm.Show(this);
                        }

                        mMetarForm.Fetch(flight.PlannedDep.ToUpper());
                    }
                    break;

                case "dest_metar":
                    if (flight.PlannedDest.Length == 4)
                    {
                        if (!mMetarForm.Visible)
                        {
                            mMetarForm.Show(this);
                        }

                        mMetarForm.Fetch(flight.PlannedDest.ToUpper());
                    }
                    break;

                case "toggle_dep_dest_lines":
                    mMapManager.ToggleFlightDepDestLines(flight.Callsign);
                    break;

                case "copy_route":
                    Clipboard.SetText(flight.Route);
                    MessageBox.Show(this, flight.Callsign + "'s route has been copied to your clipboard.", "Copy Route", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;

                case "quamerio_stats":
                    // The stats page is opened by appending the member's Cid as the id query
                    // parameter to mSnapshotManager.MemberStatsUrl.
                    OpenUrl(mSnapshotManager.MemberStatsUrl + "?id=" + flight.Cid);
                    break;
            }
        }

        private void OnATCContextMenuClick(object sender, EventArgs e)
        {
            // The menu's Tag holds the MapPopupInfo. The same " Oceanic" stripping as
            // ShowUnstaffedFIRContextMenu is applied so the code can be used as an FIR or airport
            // identifier.
            var popupInfo = (sender as ToolStripMenuItem).Owner.Tag as MapPopupInfo;

            string fir = popupInfo.Icao;
            if (fir.Length >= 12)
            {
                if (fir.Substring(4, 8) == " Oceanic") { fir = fir.Substring(0, 4); }
            }

            switch ((sender as ToolStripMenuItem).Name)
            {
                case "atc_details":
                    // Controller items carry their Atc in the item's own Tag, not the menu's.
                    var atc = (sender as ToolStripMenuItem).Tag as Atc;
                    mAtcDetailsForm.Populate(atc);
                    if (!mAtcDetailsForm.Visible)
                    {
                        mAtcDetailsForm.Show(this);
                    }
                    break;

                case "apt_details":
                    DoJump(fir, JumpType.Airport);
                    break;

                case "metar":
                    if (fir.Length == 4)
                    {
                        if (!mMetarForm.Visible)
                        {
                            mMetarForm.Show(this);
                        }

                        mMetarForm.Fetch(fir.ToUpper());
                    }
                    break;

                case "toggle_dep_dest_lines":
                    mMapManager.ToggleAptDepDestLines(fir);
                    break;

                case "add_favorite":
                    // Only StaffedFir is saved as an FIR favorite. Airport, unstaffed airport and
                    // approach menus save an airport favorite named "code - name" from
                    // mDataManager.
                    AddFavorite((popupInfo.Type == MapPopupType.StaffedFir) ? "FIR/ARTCC" : "airport", fir + " - " + ((popupInfo.Type == MapPopupType.StaffedFir) ? mDataManager.GetFirName(fir) : mDataManager.GetAirportName(fir)), (popupInfo.Type == MapPopupType.StaffedFir) ? FavoriteType.FIR : FavoriteType.Airport, fir);
                    break;

                case "fir_details":
                    DoJump(fir, JumpType.FIR);
                    break;
            }
        }

        private void OnArrDepContextMenuClick(object sender, EventArgs e)
        {
            // The flight is read from the clicked item, because one arrival or departure menu
            // lists several flights.
            var flight = (sender as ToolStripMenuItem).Tag as Flight;

            switch ((sender as ToolStripMenuItem).Name)
            {
                case "flight_details":
                    mFlightDetailsForm.Populate(flight);
                    if (!mFlightDetailsForm.Visible)
                    {
                        mFlightDetailsForm.Show(this);
                    }
                    break;
            }
        }

        private void OnUnstaffedFIRContextMenuClick(object sender, EventArgs e)
        {
            // The menu's Tag holds the FIR code with any " Oceanic" suffix already removed, so
            // details and favorites use the short code.
            var fir = (sender as ToolStripMenuItem).Owner.Tag as string;

            switch ((sender as ToolStripMenuItem).Name)
            {
                case "fir_details":
                    DoJump(fir, JumpType.FIR);
                    break;

                case "add_favorite":
                    AddFavorite("FIR/ARTCC", fir + " - " + mDataManager.GetFirName(fir), FavoriteType.FIR, fir);
                    break;
            }
        }
    }
}
