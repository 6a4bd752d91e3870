/*
 * Manages the main window's favorites, map bookmarks and filters, shows ping results for network
 * servers, and builds the right-click menus on the map. Ping results may arrive off the UI thread
 * and are marshalled onto it, stored per address in mNetworkServerPingResults and painted into the
 * server grid. The favorites, bookmark and filter combo boxes show lists held in
 * VATSpyConfig.Instance, and the bookmark and filter combos are refreshed through their
 * BindingSource. The *Deleted methods detach the combo's change handler while clearing it, so no
 * jump or reload fires. Map menus are built from MapManager.Instance.CurrentMapPopupInfo, carry
 * their subject in the menu or item Tag, and each item's Name picks the branch in the click
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace VATSpy
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Records one ping answer for a server address and paints it into that server's row;
        /// sequence runs from 1 to 5 and selects both the stored slot and the grid column
        /// "P1".."P5", so a sequence outside that range throws at the list index.
        /// </summary>
        private void ShowNetworkServerPingResult(string address, int sequence, int result)
        {
            // Grid cells and the results dictionary are only touched on the UI thread; from any
            // other thread the same call is re-run there synchronously through Invoke, and this
            // call returns without doing the work twice.
            if (this.InvokeRequired)
            {
                ShowNetworkServerPingResultDG d = new ShowNetworkServerPingResultDG(ShowNetworkServerPingResult);
                this.Invoke(d, new object[] { address, sequence, result });
                return;
            }

            // The first result for an address creates its five slots, pending until answered.
            if (!mNetworkServerPingResults.ContainsKey(address))
                mNetworkServerPingResults.Add(address, new List<int>() { PING_PENDING, PING_PENDING, PING_PENDING, PING_PENDING, PING_PENDING });

            // Slot index is sequence minus one, so the third answer lands in the third slot
            // whatever order the answers arrive in.
            mNetworkServerPingResults[address][sequence - 1] = result;

            // The snapshot is held while the grid rows are walked, so other code that locks the
            // same snapshot object cannot run at the same time.
            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (DataGridViewRow row in this.dgNetworkServers.Rows)
                {
                    // Rows are matched by the string form of their Address cell; only the first
                    // matching row is updated because of the break below.
                    if (row.Cells["Address"].Value.ToString() == address)
                    {
                        DataGridViewCell pingCell = row.Cells["P" + sequence.ToString()];

                        // A result of -1 marks a failed ping and is shown as a red question mark
                        // instead of a number.
                        if (result == -1)
                        {
                            pingCell.Value = "?";
                            pingCell.Style.BackColor = Color.Red;
                        }
                        else
                        {
                            pingCell.Value = result;

                            // Colour bands: under 100 is green, 100 to 199 yellow, 200 or more
                            // red; for example 150 gives yellow and 200 gives red.
                            if (result < 100)
                                pingCell.Style.BackColor = Color.LimeGreen;
                            else if (result < 200)
                                pingCell.Style.BackColor = Color.Yellow;
                            else
                                pingCell.Style.BackColor = Color.Red;
                        }

                        // The average is worked out only when the fifth answer comes in, from
                        // whatever slots hold that address's values at that moment.
                        if (sequence == 5)
                        {
                            int total = 0;
                            int count = 0;
                            foreach (int ping in mNetworkServerPingResults[address])
                            {
                                // Negative values, including the -1 failure marker, are left out
                                // of both the sum and the count, so pings 80, -1 and 120 average
                                // to 100 over two values.
                                if (ping >= 0)
                                {
                                    total += ping;
                                    ++count;
                                }
                            }
                            // When no slot holds a usable value the average cell shows a red
                            // question mark rather than dividing by zero.
                            if (count > 0)
                            {
                                // Convert.ToInt32 rounds half to even; for example pings 90, 95 and
                                // 100 give 95, and 91, 92 give 91.5, shown as 92.
                                double avgDouble = (double)total / count;
                                int avg = Convert.ToInt32(avgDouble);
                                row.Cells["AvgPing"].Value = avg;
                                if (avg < 100)
                                    row.Cells["AvgPing"].Style.BackColor = Color.LimeGreen;
                                else if (avg < 200)
                                    row.Cells["AvgPing"].Style.BackColor = Color.Yellow;
                                else
                                    row.Cells["AvgPing"].Style.BackColor = Color.Red;
                            }
                            else
                            {
                                // Every counted ping failed or none was usable, so no number can
                                // be shown.
                                row.Cells["AvgPing"].Value = "?";
                                row.Cells["AvgPing"].Style.BackColor = Color.Red;
                            }
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the item chosen on the current Country, FIR or Airport tab as a favorite; on any
        /// other tab nothing happens.
        /// </summary>
        private void btnAddFavorite_Click(object sender, EventArgs e)
        {
            string typeName = "";
            string name = "";
            FavoriteType type = FavoriteType.Airport;
            string code = "";

            switch (tabControlMain.SelectedTab.Name)
            {
                case "tabPageCountry":
                    typeName = "country";
                    // For countries the display name and the code are the same selected country
                    // string.
                    name = mSelectedCountry;
                    type = FavoriteType.Country;
                    code = mSelectedCountry;
                    break;
                case "tabPageFIR":
                    typeName = "FIR/ARTCC";
                    // FIR and airport favorites are named "code - full name", the same format used
                    // by the map menu's add-favorite entry, so the name-based duplicate check
                    // catches either path.
                    name = string.Format("{0} - {1}", mSelectedFIR, DataManager.Instance.GetFIRName(mSelectedFIR));
                    type = FavoriteType.FIR;
                    code = mSelectedFIR;
                    break;
                case "tabPageAirport":
                    typeName = "airport";
                    name = string.Format("{0} - {1}", mSelectedAirport, DataManager.Instance.GetAirportName(mSelectedAirport));
                    type = FavoriteType.Airport;
                    code = mSelectedAirport;
                    break;
                default:
                    return;
            }

            this.AddFavorite(typeName, name, type, code);
        }

        /// <summary>
        /// Refuses a favorite whose display Name already exists, otherwise asks for confirmation
        /// and on Yes appends it to the configuration and rebuilds the favorites combo.
        /// </summary>
        private void AddFavorite(string typeName, string name, FavoriteType type, string code)
        {
            Favorite fav = new Favorite();
            fav.IsHeader = false;
            fav.Code = code;
            fav.Name = name;
            fav.Type = type;

            foreach (Favorite existing in VATSpyConfig.Instance.Favorites)
            {
                // Duplicates are found by Name only, not by Code or Type.
                if (fav.Name == existing.Name)
                {
                    MessageBox.Show(string.Format("You've already marked this {0} as a favorite.", typeName), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            string msg = string.Format("Add a favorite for the following {0}?\r\n\r\n    {1}", typeName, fav.Name);
            DialogResult result = MessageBox.Show(this, msg, "Add Favorite", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                VATSpyConfig.Instance.Favorites.Add(fav);
                PopulateFavoritesList();
            }
        }

        /// <summary>
        /// Jumps to the favorite picked in the combo; no selection (-1) and header entries are
        /// ignored.
        /// </summary>
        private void cboFavorites_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFavorites.SelectedIndex == -1)
                return;

            Favorite fav = cboFavorites.SelectedItem as Favorite;
            if (fav.IsHeader)
                return;

            switch (fav.Type)
            {
                case FavoriteType.Airport:
                    DoJump(fav.Code, JumpType.Airport);
                    break;
                case FavoriteType.FIR:
                    DoJump(fav.Code, JumpType.FIR);
                    break;
                case FavoriteType.Country:
                    // Countries jump by Name while airports and FIRs jump by Code; for a country
                    // added from its tab both hold the same string.
                    DoJump(fav.Name, JumpType.CountryName);
                    break;
            }
        }

        /// <summary>
        /// Prompts for a new map bookmark name until the user cancels, enters nothing, or gives a
        /// name not already used, then stores the current view under that name.
        /// </summary>
        private void btnAddMapBookmark_Click(object sender, EventArgs e)
        {
            bool valid = false;
            while (!valid)
            {
                // The pattern accepts letters, digits, underscores, spaces and dashes, at least
                // one character; a new dialog is created on each pass of the loop and disposed at
                // its end.
                InputBox box = new InputBox("Enter map bookmark name:", " Add Map Bookmark", "", 300, @"^[\w \-]+$", "Please enter a name containing only letters, numbers, dashes, underscores and spaces.");
                DialogResult result = box.ShowDialog(this);
                // Cancel or an empty answer ends the loop without adding anything.
                if (result == System.Windows.Forms.DialogResult.OK && box.Response != "")
                {
                    bool duplicate = false;
                    foreach (var bookmark in VATSpyConfig.Instance.MapBookmarks)
                        if (bookmark.Name == box.Response) { duplicate = true; break; }

                    if (duplicate)
                    {
                        MessageBox.Show(this, "Another map bookmark already exists with that name. Please choose another.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Loop again to re-prompt
                    }
                    else
                    {
                        // The bookmark captures the map's current view via GenBookmark before it
                        // is appended to the configuration list.
                        MapBookmark mapBookmark = MapManager.Instance.GenBookmark(box.Response);
                        VATSpyConfig.Instance.MapBookmarks.Add(mapBookmark);

                        BindingSource bs = cboMapBookmarks.ComboBox.DataSource as BindingSource;
                        // ResetBindings makes the combo re-read the list so the new bookmark
                        // appears before it is selected.
                        bs.ResetBindings(false);

                        cboMapBookmarks.SelectedItem = mapBookmark;

                        valid = true;
                    }
                }
                else
                    valid = true;
                box.Dispose();
            }
        }

        /// <summary>
        /// Loads the chosen bookmark's view, switches to the map tab and saves the view as the
        /// current one; an empty selection does nothing.
        /// </summary>
        private void cboMapBookmarks_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboMapBookmarks.ComboBox.SelectedIndex == -1)
                return;

            MapManager.Instance.LoadBookmark(cboMapBookmarks.SelectedItem as MapBookmark);
            this.tabControlMain.SelectTab(tabPageMap);

            MapManager.Instance.SaveView();
        }

        /// <summary>
        /// Opens the filter editor on a new Filter and, only when it returns OK, stores the filter,
        /// shows it in the combo, switches to the filtered tab and refreshes both filtered grids.
        /// </summary>
        private void btnAddFilter_Click(object sender, EventArgs e)
        {
            Filter newFilter = new Filter();
            EditFilterForm form = new EditFilterForm(newFilter, true);
            DialogResult result = form.ShowDialog();
            // The dialog result is read before disposal, so disposing first does not lose it.
            form.Dispose();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                VATSpyConfig.Instance.Filters.Add(newFilter);
                BindingSource bs = cboFilters.ComboBox.DataSource as BindingSource;
                // The combo must re-read its list before the new filter can be selected in it.
                bs.ResetBindings(false);
                this.tabControlMain.SelectTab(tabPageFiltered);
                cboFilters.SelectedItem = newFilter;
                this.RepopulateFilteredControllersGrid();
                this.RepopulateFilteredFlightsGrid();
            }
        }

        /// <summary>
        /// Remembers the chosen filter by name in the configuration, refreshes both filtered grids
        /// against it and brings the filtered tab forward.
        /// </summary>
        private void cboFilters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFilters.SelectedIndex == -1)
                return;

            VATSpyConfig.Instance.LastSelectedFilter = (cboFilters.SelectedItem as Filter).Name;

            RepopulateFilteredControllersGrid();
            RepopulateFilteredFlightsGrid();

            tabControlMain.SelectTab(tabPageFiltered);
        }

        /// <summary>
        /// Asks the shell to open the given address; any exception is caught and ignored, so a
        /// failure to open shows nothing.
        /// </summary>
        private void OpenURL(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch { }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.OpenURL("http://www.docs-site.example/VATSpy/index.php#docs");
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            SettingsForm form = new SettingsForm();
            form.ShowDialog(this);
        }

        /// <summary>
        /// Rebuilds the favorites combo after a favorite is removed; the change handler is detached
        /// while the list is rebuilt and the selection cleared, so clearing does not trigger a
        /// jump, and is attached again at the end.
        /// </summary>
        public void FavoriteDeleted()
        {
            cboFavorites.SelectedIndexChanged -= new EventHandler(cboFavorites_SelectedIndexChanged);
            this.PopulateFavoritesList();
            cboFavorites.SelectedIndex = -1;
            cboFavorites.SelectedItem = null;
            cboFavorites.SelectedIndexChanged += new EventHandler(cboFavorites_SelectedIndexChanged);
        }

        /// <summary>
        /// Same pattern for filters: with the handler detached, refreshing and clearing the combo
        /// does not repopulate grids or overwrite LastSelectedFilter.
        /// </summary>
        public void FilterDeleted()
        {
            cboFilters.SelectedIndexChanged -= new EventHandler(cboFilters_SelectedIndexChanged);

            BindingSource bs = cboFilters.ComboBox.DataSource as BindingSource;
            bs.ResetBindings(false);
            cboFilters.SelectedIndex = -1;
            cboFilters.SelectedItem = null;

            cboFilters.SelectedIndexChanged += new EventHandler(cboFilters_SelectedIndexChanged);
        }

        /// <summary>
        /// Same pattern for map bookmarks: with the handler detached, clearing the combo does not
        /// load a bookmark or switch to the map tab.
        /// </summary>
        public void MapBookmarkDeleted()
        {
            cboMapBookmarks.SelectedIndexChanged -= new EventHandler(cboMapBookmarks_SelectedIndexChanged);

            BindingSource bs = cboMapBookmarks.ComboBox.DataSource as BindingSource;
            bs.ResetBindings(false);
            cboMapBookmarks.SelectedIndex = -1;
            cboMapBookmarks.SelectedItem = null;

            cboMapBookmarks.SelectedIndexChanged += new EventHandler(cboMapBookmarks_SelectedIndexChanged);
        }

        /// <summary>
        /// Refreshes the filter combo after a filter changes; the grids are rebuilt only when the
        /// edited filter was the one shown.
        /// </summary>
        public void FilterEdited(Filter editedFilter)
        {
            // Selection is read before ResetBindings, which can change what the combo shows as
            // selected.
            bool wasSelected = cboFilters.SelectedItem == editedFilter;

            BindingSource bs = cboFilters.ComboBox.DataSource as BindingSource;
            bs.ResetBindings(false);

            if (wasSelected)
            {
                // Re-selecting the edited filter and repopulating makes the grids reflect its new
                // criteria.
                cboFilters.SelectedItem = editedFilter;
                this.RepopulateFilteredControllersGrid();
                this.RepopulateFilteredFlightsGrid();
            }
        }

        /// <summary>
        /// Each resize restarts the label timer, so flight labels are recalculated once after
        /// resizing stops rather than on every resize step, while the projection is updated at
        /// once.
        /// </summary>
        private void taoMain_Resize(object sender, EventArgs e)
        {
            // Clearing mJustZoomed keeps the tick that follows a resize from saving the view.
            mJustZoomed = false;
            mFlightLabelRepositionTimer.Stop();
            mFlightLabelRepositionTimer.Start();
            MapManager.Instance.SetGLProjection();
        }

        public void ShowMap()
        {
            tabControlMain.SelectTab(tabPageMap);
        }

        /// <summary>
        /// Runs once per start: it stops itself, recalculates flight label positions, and saves the
        /// view only when mJustZoomed was set, then clears the flag.
        /// </summary>
        private void FlightLabelRepositionTimer_Tick(object sender, EventArgs e)
        {
            mFlightLabelRepositionTimer.Stop();
            MapManager.Instance.RecalcFlightLabelPositions();

            if (mJustZoomed)
                MapManager.Instance.SaveView();

            mJustZoomed = false;
        }

        /// <summary>
        /// Opens the menu that matches the map item under the cursor; with no popup info, or a
        /// popup type not listed here, no menu appears.
        /// </summary>
        private void ShowMapContextMenu(Point loc)
        {
            if (MapManager.Instance.CurrentMapPopupInfo == null)
                return;

            // The menu is placed 6 pixels left of and 20 pixels above the given point.
            loc.Offset(-6, -20);

            switch (MapManager.Instance.CurrentMapPopupInfo.Type)
            {
                case MapPopupType.Flight:
                    // Passing taoMain as the control means the flight menu omits "Show On Map" and
                    // offers the dep/dest line toggle.
                    ShowFlightContextMenu(this.taoMain, MapManager.Instance.CurrentMapPopupInfo.InfoObject as Flight, loc);
                    break;

                case MapPopupType.StaffedFIR:
                case MapPopupType.StaffedUIR:
                case MapPopupType.Approach:
                case MapPopupType.UnstaffedAirport:
                case MapPopupType.Airport:
                    ShowATCContextMenu(MapManager.Instance.CurrentMapPopupInfo, loc);
                    break;

                case MapPopupType.Departures:
                case MapPopupType.Arrivals:
                    ShowArrDepContextMenu(MapManager.Instance.CurrentMapPopupInfo, loc);
                    break;

                case MapPopupType.UnstaffedFIR:
                    ShowUnstaffedFIRContextMenu(MapManager.Instance.CurrentMapPopupInfo.ICAO, loc);
                    break;
            }
        }

        /// <summary>
        /// Builds a menu whose first item is a disabled bold title and whose second is a separator;
        /// callers append their own items after these two.
        /// </summary>
        private ContextMenuStrip CreateTitledContextMenu(string title)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.ShowCheckMargin = false;
            menu.ShowImageMargin = false;

            // Add title and make it bold
            menu.Items.Add(new ToolStripMenuItem(title));
            // Disabled so the title cannot be clicked as an action.
            menu.Items[0].Enabled = false;
            Font f = new Font(menu.Items[0].Font.FontFamily, menu.Items[0].Font.Size, FontStyle.Bold);
            menu.Items[0].Font = f;

            // Add a separator after the title
            menu.Items.Add(new ToolStripSeparator());

            // The menu and its font are released once it has closed and its click is handled.
            menu.Closed += (s, e) => BeginInvoke(new Action(() => { menu.Dispose(); f.Dispose(); }));

            return menu;
        }

        /// <summary>
        /// Builds the flight menu; the Flight is stored in the menu Tag, which
        /// OnFlightContextMenuClick reads back through the clicked item's Owner, and each item's
        /// Name is the key that handler switches on.
        /// </summary>
        private void ShowFlightContextMenu(Control ctrl, Flight flight, Point loc)
        {
            ContextMenuStrip menu = CreateTitledContextMenu(flight.Callsign);
            menu.Tag = flight;

            menu.Items.Add(new ToolStripMenuItem("Flight Details", null, new System.EventHandler(this.OnFlightContextMenuClick), "flight_details"));
            // "Show On Map" appears only when the menu is opened from somewhere other than the map
            // and the flight is not a prefile.
            if (ctrl != this.taoMain && !flight.Prefile)
                menu.Items.Add(new ToolStripMenuItem("Show On Map", null, new System.EventHandler(this.OnFlightContextMenuClick), "show_on_map"));

            // Departure and destination entries are added only for codes that are not empty.
            if (flight.PlannedDep != "")
                menu.Items.Add(new ToolStripMenuItem(flight.PlannedDep + " Details", null, new System.EventHandler(this.OnFlightContextMenuClick), "dep_details"));
            if (flight.PlannedDest != "")
                menu.Items.Add(new ToolStripMenuItem(flight.PlannedDest + " Details", null, new System.EventHandler(this.OnFlightContextMenuClick), "dest_details"));
            if (flight.PlannedDep != "")
                menu.Items.Add(new ToolStripMenuItem(flight.PlannedDep + " METAR", null, new System.EventHandler(this.OnFlightContextMenuClick), "dep_metar"));
            if (flight.PlannedDest != "")
                menu.Items.Add(new ToolStripMenuItem(flight.PlannedDest + " METAR", null, new System.EventHandler(this.OnFlightContextMenuClick), "dest_metar"));
            // The line toggle exists only on the map and is disabled when the flight has neither a
            // departure nor a destination.
            if (ctrl == this.taoMain)
            {
                ToolStripMenuItem item;
                item = new ToolStripMenuItem("Toggle Dep/Dest Lines", null, new System.EventHandler(this.OnFlightContextMenuClick), "toggle_dep_dest_lines");
                item.Enabled = (flight.PlannedDep != "" || flight.PlannedDest != "");
                menu.Items.Add(item);
            }
            {
                ToolStripMenuItem item;
                item = new ToolStripMenuItem("Copy Route", null, new System.EventHandler(this.OnFlightContextMenuClick), "copy_route");
                // Both route entries stay visible but are disabled when the flight has no route.
                item.Enabled = (flight.Route != "");
                menu.Items.Add(item);
                
                item = new ToolStripMenuItem("SimRoutes Route Details", null, new System.EventHandler(this.OnFlightContextMenuClick), "simroutes_route_details");
                item.Enabled = (flight.Route != "");
                menu.Items.Add(item);
            }

            menu.Items.Add(new ToolStripMenuItem("VATAware Callsign Stats", null, new System.EventHandler(this.OnFlightContextMenuClick), "vataware_callsign"));

            {
                ToolStripMenuItem item;
                item = new ToolStripMenuItem("VATAware Member Stats", null, new System.EventHandler(this.OnFlightContextMenuClick), "vataware_member");
                // Member entries need a CID, so they are disabled when it is empty.
                item.Enabled = (flight.CID != "");
                menu.Items.Add(item);

                item = new ToolStripMenuItem("QUAMERIO Member Stats", null, new System.EventHandler(this.OnFlightContextMenuClick), "quamerio_stats");
                item.Enabled = (flight.CID != "");
                menu.Items.Add(item);
            }

            menu.Show(ctrl, loc);
        }

        /// <summary>
        /// Builds the menu for an airport, approach circle, FIR or UIR; the popup info goes in the
        /// menu Tag and each controller's ATC object in its item Tag for OnATCContextMenuClick.
        /// </summary>
        private void ShowATCContextMenu(MapPopupInfo popupInfo, Point loc)
        {
            string title = "";
            switch(popupInfo.Type)
            {
                case MapPopupType.UnstaffedAirport:
                case MapPopupType.Airport:
                    // Airports are titled "ICAO - name", approach circles by their label plus
                    // "APP/DEP", and staffed FIRs and UIRs by their ICAO alone.
                    title = string.Format("{0} - {1}", popupInfo.ICAO, popupInfo.AirportName);
                    break;
                case MapPopupType.Approach:
                    title = string.Format("{0} APP/DEP", (popupInfo.InfoObject as AirportPositionInfo).AppCircleLabel);
                    break;
                case MapPopupType.StaffedFIR:
                case MapPopupType.StaffedUIR:
                    title = popupInfo.ICAO;
                    break;
            }
            
            ContextMenuStrip menu = CreateTitledContextMenu(title);
            menu.Tag = popupInfo;

            switch (popupInfo.Type)
            {
                case MapPopupType.Approach:
                case MapPopupType.UnstaffedAirport:
                case MapPopupType.Airport:
                    // With no position info there are no controllers to list and no line toggle,
                    // but details, METAR, favorite and stats entries are still added.
                    if (popupInfo.InfoObject != null)
                    {
                        bool added = false;
                        foreach (ATC member in (popupInfo.InfoObject as AirportPositionInfo).Members)
                        {
                            ToolStripMenuItem item = new ToolStripMenuItem(member.Callsign + " Details", null, new System.EventHandler(this.OnATCContextMenuClick), "atc_details");
                            // Approach circles list only APP and DEP controllers, the airport's
                            // middle circle lists everyone else, and an unstaffed airport lists
                            // all members; an airport with TWR and APP shows TWR in the airport
                            // menu and APP in the approach menu.
                            if (popupInfo.Type == MapPopupType.Approach && (member.Facility == Facility.APP || member.Facility == Facility.DEP) /* APP/DEP in APP circle */
                             || popupInfo.Type == MapPopupType.Airport && (member.Facility != Facility.APP && member.Facility != Facility.DEP) /* APP/DEP should not show up in Airport middle circle */
                             || popupInfo.Type == MapPopupType.UnstaffedAirport /* Show all in this case */
                               )
                            {
                                item.Tag = member;
                                menu.Items.Add(item);
                                added = true;
                            }
                        }

                        // A separator follows the controller list only when at least one
                        // controller was added.
                        if (added)
                            menu.Items.Add(new ToolStripSeparator());
                    }

                    menu.Items.Add(new ToolStripMenuItem(popupInfo.ICAO + " Details", null, new System.EventHandler(this.OnATCContextMenuClick), "apt_details"));
                    menu.Items.Add(new ToolStripMenuItem(popupInfo.ICAO + " METAR", null, new System.EventHandler(this.OnATCContextMenuClick), "metar"));

                    if (popupInfo.InfoObject != null)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem("Toggle Inbound/Outbound Flight Lines", null, new System.EventHandler(this.OnATCContextMenuClick), "toggle_dep_dest_lines");
                        // The toggle is disabled when the airport has no inbound and no outbound
                        // flights.
                        item.Enabled = (popupInfo.InfoObject as AirportPositionInfo).Operations.Inbounds.Count > 0 ||
                            (popupInfo.InfoObject as AirportPositionInfo).Operations.Outbounds.Count > 0;
                        menu.Items.Add(item);
                    }

                    menu.Items.Add(new ToolStripMenuItem("Add " + popupInfo.ICAO + " to Favorites", null, new System.EventHandler(this.OnATCContextMenuClick), "add_favorite"));
                    menu.Items.Add(new ToolStripMenuItem("VATAware " + popupInfo.ICAO + " Stats", null, new System.EventHandler(this.OnATCContextMenuClick), "vataware_apt"));
                    break;

                case MapPopupType.StaffedFIR:                    
                    // Staffed FIRs list every member, followed by a separator, FIR details and
                    // add-favorite entries.
                    foreach (ATC member in (popupInfo.InfoObject as FIRPositionInfo).Members)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem(member.Callsign + " Details", null, new System.EventHandler(this.OnATCContextMenuClick), "atc_details");
                        item.Tag = member;
                        menu.Items.Add(item);
                    }
                    
                    menu.Items.Add(new ToolStripSeparator());
                    
                    menu.Items.Add(new ToolStripMenuItem(popupInfo.ICAO + " Details", null, new System.EventHandler(this.OnATCContextMenuClick), "fir_details"));
                    menu.Items.Add(new ToolStripMenuItem("Add " + popupInfo.ICAO + " to Favorites", null, new System.EventHandler(this.OnATCContextMenuClick), "add_favorite"));
                    break;

                case MapPopupType.StaffedUIR:
                    // UIR menus list their controllers only, with no details or favorite entries.
                    foreach (ATC member in (popupInfo.InfoObject as UIRPositionInfo).Members)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem(member.Callsign + " Details", null, new System.EventHandler(this.OnATCContextMenuClick), "atc_details");
                        item.Tag = member;
                        menu.Items.Add(item);
                    }
                    break;
            }

            menu.Show(this.taoMain, loc);
        }

        /// <summary>
        /// Lists the airport's arrivals or departures; each item carries its own Flight in its Tag,
        /// and the menu Tag is not set.
        /// </summary>
        private void ShowArrDepContextMenu(MapPopupInfo popupInfo, Point loc)
        {
            ContextMenuStrip menu = CreateTitledContextMenu(popupInfo.ICAO + ((popupInfo.Type == MapPopupType.Arrivals) ? " Arrivals" : " Departures"));

            if (popupInfo.Type == MapPopupType.Arrivals)
            {
                foreach (Flight flight in (popupInfo.InfoObject as AirportPositionInfo).Operations.Arrivals)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(flight.Callsign + " Details", null, new System.EventHandler(this.OnArrDepContextMenuClick), "flight_details");
                    item.Tag = flight;
                    menu.Items.Add(item);
                }
            }
            else
            {
                foreach (Flight flight in (popupInfo.InfoObject as AirportPositionInfo).Operations.Departures)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(flight.Callsign + " Details", null, new System.EventHandler(this.OnArrDepContextMenuClick), "flight_details");
                    item.Tag = flight;
                    menu.Items.Add(item);
                }
            }

            menu.Show(this.taoMain, loc);
        }

        /// <summary>
        /// Menu for a FIR with no controllers; the title keeps the full name while the entries and
        /// the Tag use the shortened code.
        /// </summary>
        private void ShowUnstaffedFIRContextMenu(string fir, Point loc)
        {
            ContextMenuStrip menu = CreateTitledContextMenu(fir);

            // A name whose characters 5 to 12 read " Oceanic" is cut to its first four characters,
            // so "ABCD Oceanic" becomes "ABCD".
            if (fir.Length >= 12 && fir.Substring(4, 8) == " Oceanic")
                fir = fir.Substring(0, 4);

            menu.Tag = fir;

            menu.Items.Add(new ToolStripMenuItem(fir + " Details", null, new System.EventHandler(this.OnUnstaffedFIRContextMenuClick), "fir_details"));
            menu.Items.Add(new ToolStripMenuItem("Add " + fir + " to Favorites", null, new System.EventHandler(this.OnUnstaffedFIRContextMenuClick), "add_favorite"));

            menu.Show(this.taoMain, loc);
        }

        /// <summary>
        /// Centres the map on the flight, applies the fixed zoom, shows the map tab and saves the
        /// new view.
        /// </summary>
        public void ShowFlightOnMap(Flight flight)
        {
            MapManager.Instance.Recenter(flight.Loc);
            MapManager.Instance.SetZoom(SHOW_FLIGHT_ON_MAP_ZOOM);
            this.tabControlMain.SelectTab(tabPageMap);

            MapManager.Instance.SaveView();
        }

        /// <summary>
        /// Acts on a flight menu item; the Flight comes from the menu's Tag set in
        /// ShowFlightContextMenu, and the item's Name chooses the action.
        /// </summary>
        private void OnFlightContextMenuClick(object sender, EventArgs e)
        {
            Flight flight = (sender as ToolStripMenuItem).Owner.Tag as Flight;

            switch ((sender as ToolStripMenuItem).Name)
            {
                case "flight_details":
                    // The details window is reused: it is filled with the new flight and only
                    // shown if it is not already visible.
                    mFlightDetailsForm.Populate(flight);
                    if (!mFlightDetailsForm.Visible)
                        mFlightDetailsForm.Show(this);
                    break;
                case "show_on_map":
                    this.ShowFlightOnMap(flight);
                    break;
                case "dep_details":
                    DoJump(flight.PlannedDep, JumpType.Airport);
                    break;
                case "dest_details":
                    DoJump(flight.PlannedDest, JumpType.Airport);
                    break;
                case "dep_metar":
                    // METAR is requested only for a four-character code, upper-cased first; any
                    // other length does nothing.
                    if (flight.PlannedDep.Length == 4)
                    {
                        if (!mMETARForm.Visible) mMETARForm.Show(this);
                        mMETARForm.Fetch(flight.PlannedDep.ToUpper());
                    }
                    break;
                case "dest_metar":
                    if (flight.PlannedDest.Length == 4)
                    {
                        if (!mMETARForm.Visible) mMETARForm.Show(this);
                        mMETARForm.Fetch(flight.PlannedDest.ToUpper());
                    }
                    break;
                case "toggle_dep_dest_lines":
                    MapManager.Instance.ToggleFlightDepDestLines(flight.Callsign);
                    break;
                case "copy_route":
                    // Copies the route text to the clipboard, then confirms with a message naming
                    // the callsign.
                    Clipboard.SetText(flight.Route);
                    MessageBox.Show(this, flight.Callsign + "'s route has been copied to your clipboard.", "Copy Route", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case "simroutes_route_details":
                    this.ShowSimroutesRouteDetails(flight);
                    break;
                case "vataware_callsign":
                    OpenURL(string.Format(VATSpy.VATAWARE_CALLSIGN_URL_FMT, flight.Callsign));
                    break;
                case "vataware_member":
                    OpenURL(string.Format(VATSpy.VATAWARE_CID_URL_FMT, flight.CID));
                    break;
                case "quamerio_stats":
                    // The member stats address comes from the snapshot manager, with the CID added
                    // as the id query value.
                    OpenURL(string.Format("{0}?id={1}", SnapshotManager.Instance.MemberStatsURL, flight.CID));
                    break;
            }
        }

        /// <summary>
        /// Opens the route details page for the flight, signed with a hash that GetSimRoutesHash
        /// computes over departure, destination and route with a key.
        /// </summary>
        public void ShowSimroutesRouteDetails(Flight flight)
        {
            // Each key constant is written as 16 lowercase hex digits with zero padding, so the
            // joined key is always 32 characters.
            string hashKey = string.Format("{0}{1}", SIMROUTES_PRIVATE_KEY1.ToString("x16"), SIMROUTES_PRIVATE_KEY2.ToString("x16"));
            string hash = GetSimRoutesHash(flight.PlannedDep, flight.PlannedDest, flight.Route, hashKey);
            // The departure, arrival and route are escaped for the query string.
            OpenURL(string.Format("http://www.simroutes.com/fb2/vatspy.aspx?app=vatspy&dep={0}&arr={1}&route={2}&hash={3}", 
                        Uri.EscapeDataString(flight.PlannedDep), Uri.EscapeDataString(flight.PlannedDest), Uri.EscapeDataString(flight.Route), hash));
        }

        /// <summary>
        /// Acts on an airport, FIR or UIR menu item; the popup info comes from the menu Tag and a
        /// controller from the item Tag.
        /// </summary>
        private void OnATCContextMenuClick(object sender, EventArgs e)
        {
            MapPopupInfo popupInfo = (sender as ToolStripMenuItem).Owner.Tag as MapPopupInfo;
            string apt = popupInfo.ICAO;

            // The same " Oceanic" shortening as the unstaffed FIR menu, so a name like "ABCD
            // Oceanic" is used as "ABCD".
            if (apt.Length >= 12 && apt.Substring(4, 8) == " Oceanic")
                apt = apt.Substring(0, 4);

            ATC atc;
            switch ((sender as ToolStripMenuItem).Name)
            {
                case "atc_details":
                    // Only controller entries carry an ATC in their Tag, which is why it is read
                    // from the item and not the menu.
                    atc = (sender as ToolStripMenuItem).Tag as ATC;
                    mATCDetailsForm.Populate(atc);
                    if (!mATCDetailsForm.Visible)
                        mATCDetailsForm.Show(this);
                    break;
                case "apt_details":
                    DoJump(apt, JumpType.Airport);
                    break;
                case "metar":
                    if (apt.Length == 4)
                    {
                        if (!mMETARForm.Visible) mMETARForm.Show(this);
                        mMETARForm.Fetch(apt.ToUpper());
                    }
                    break;
                case "toggle_dep_dest_lines":
                    MapManager.Instance.ToggleAptDepDestLines(apt);
                    break;
                case "add_favorite":
                    // Only a staffed FIR is saved as a FIR favorite; every other popup type is
                    // saved as an airport, with the name built in the same "code - name" form as
                    // the Add button uses so the duplicate check matches.
                    AddFavorite((popupInfo.Type == MapPopupType.StaffedFIR) ? "FIR/ARTCC" : "airport",
                                apt + " - " + ((popupInfo.Type == MapPopupType.StaffedFIR) ? DataManager.Instance.GetFIRName(apt) : DataManager.Instance.GetAirportName(apt)),
                                ((popupInfo.Type == MapPopupType.StaffedFIR) ? FavoriteType.FIR : FavoriteType.Airport),
                                apt);
                    break;
                case "vataware_apt":
                    OpenURL(string.Format(VATSpy.VATAWARE_APT_URL_FMT, apt));
                    break;
                case "fir_details":
                    // FIR details jumps using the shortened code, the same one used by the other
                    // entries.
                    DoJump(apt, JumpType.FIR);
                    break;
            }
        }
    }
}
