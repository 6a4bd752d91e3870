/*
 * Handles the main form's jump box and rebuilds its data grids from the current network snapshot.
 * A jump code is resolved against DataManager lookups, then ShowCountry, ShowFIR or ShowAirport
 * stores the selection in a field and in VATSpyConfig, rebuilds that tab's grids and can switch to
 * the tab. Each Repopulate method clears its grid and refills it from
 * SnapshotManager.Instance.CurrentSnapshot while locking that snapshot object. It keeps the user's
 * sort column and updates a group box title with a count. Clicking a network server starts a
 * background thread that pings it five times and hands each result to ShowNetworkServerPingResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace VATSpy
{
    public partial class MainForm : Form
    {
        #region Jumps

        /// <summary>
        /// Resolves a typed code as the given kind and opens the matching details tab, or shows an
        /// error box when nothing matches; codes shorter than two characters are ignored without
        /// any message.
        /// </summary>
        private void DoJump(string code, JumpType type)
        {
            //Ignore empty jump
            if (code.Length < 2)
            {
                return;
            }

            var success = false;

            // Each branch checks the code against a DataManager lookup before calling a Show
            // method, so the Show methods only receive keys that exist in that lookup.
            switch (type)
            {
                // A country code must be exactly two characters, and GetCountryName returning an
                // empty string is read as unknown. The name, not the code, is passed on, so the
                // country tab is keyed by country name.
                case JumpType.CountryCode:
                    if (code.Length == 2 && (DataManager.Instance.GetCountryName(code) != ""))
                    {
                        success = true;
                        ShowCountry(DataManager.Instance.GetCountryName(code), true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter a country's airport prefix.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    break;
                // Here the code is matched as a full country name against the Countries keys and
                // passed unchanged to ShowCountry.
                case JumpType.CountryName:
                    if (DataManager.Instance.Countries.ContainsKey(code))
                    {
                        success = false;
                        ShowCountry(code, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown country name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    break;
                // The airport is shown under the ICAO stored in its Airports entry, not under the
                // text the user typed.
                case JumpType.Airport:
                    if (DataManager.Instance.Airports.ContainsKey(code))
                    {
                        success = true;
                        ShowAirport(DataManager.Instance.Airports[code].ICAO, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter an airport code.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    break;
                case JumpType.FIR:
                    if (DataManager.Instance.FIRBoundaries.ContainsKey(code))
                    {
                        success = true;
                        ShowFIR(code, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter an FIR/ARTCC code.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    break;
                // With no type given, the lookups run in a fixed order: two-letter country prefix,
                // then airport, then FIR/ARTCC, then full country name. A two-character code that
                // is both a country prefix and an airport key therefore opens the country.
                case JumpType.Unknown:
                    if (code.Length == 2 && (DataManager.Instance.GetCountryName(code) != ""))
                    {
                        success = true;
                        ShowCountry(DataManager.Instance.GetCountryName(code), true);
                    }
                    else if (DataManager.Instance.Airports.ContainsKey(code))
                    {
                        success = true;
                        ShowAirport(DataManager.Instance.Airports[code].ICAO, true);
                    }
                    else if (DataManager.Instance.FIRBoundaries.ContainsKey(code))
                    {
                        success = true;
                        ShowFIR(code, true);
                    }
                    else if (DataManager.Instance.Countries.ContainsKey(code))
                    {
                        success = false;
                        ShowCountry(code, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter an airport/FIR/ARTCC code, or a country's airport prefix.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    break;
            }

            // Only a jump that set success is written to the config as the last selected jump
            // code; an error leaves the previous value in place.
            if (success)
            {
                VATSpyConfig.Instance.LastSelectedJumpCode = code;
            }
        }

        /// <summary>
        /// Makes the named country the current selection and refreshes the country tab's two grids;
        /// an empty name returns before anything changes, so the old selection and tab title stay.
        /// </summary>
        private void ShowCountry(string country, bool selectTab)
        {
            if (country == "")
            {
                return;
            }

            // The field must be set before the grids are rebuilt, because both Repopulate methods
            // filter on mSelectedCountry; RepopulateAllGrids later reuses it on every refresh.
            VATSpyConfig.Instance.LastViewedCountry = country;
            mSelectedCountry = country;

            tabPageCountry.Text = "Country Details - " + country;

            RepopulateCountryControllersGrid();
            RepopulateCountryFlightsGrid();

            // Passing false refreshes the tab without taking focus away from whatever tab the user
            // is on.
            if (selectTab)
            {
                tabControlMain.SelectTab(tabPageCountry);
            }
        }

        /// <summary>
        /// Makes the given FIR/ARTCC code the current selection, records it in the config and
        /// rebuilds the FIR controllers and flights grids, which both filter on mSelectedFIR.
        /// </summary>
        private void ShowFIR(string firICAO, bool selectTab)
        {
            if (firICAO == "")
            {
                return;
            }

            VATSpyConfig.Instance.LastViewedFIR = firICAO;
            mSelectedFIR = firICAO;

            tabPageFIR.Text = "FIR/ARTCC Details - " + firICAO;

            RepopulateFIRControllersGrid();
            RepopulateFIRFlightsGrid();

            if (selectTab)
            {
                tabControlMain.SelectTab(tabPageFIR);
            }
        }

        /// <summary>
        /// Makes the given airport ICAO the current selection, records it in the config and
        /// rebuilds the airport's controllers, departures and arrivals grids; an empty code changes
        /// nothing.
        /// </summary>
        private void ShowAirport(string airportICAO, bool selectTab)
        {
            if (airportICAO == "")
            {
                return;
            }

            VATSpyConfig.Instance.LastViewedAirport = airportICAO;
            mSelectedAirport = airportICAO;

            tabPageAirport.Text = "Airport Details - " + airportICAO;

            RepopulateAirportControllersGrid();
            RepopulateAirportDeparturesGrid();
            RepopulateAirportArrivalsGrid();

            if (selectTab)
            {
                tabControlMain.SelectTab(tabPageAirport);
            }
        }

        #endregion Jumps

        #region Event Handlers

        /// <summary>
        /// Selecting the whole text on focus lets a new code be typed over the previous jump
        /// without clearing it by hand.
        /// </summary>
        private void txtJump_Enter(object sender, EventArgs e)
        {
            txtJump.SelectAll();
        }

        private void btnGoJump_Click(object sender, EventArgs e)
        {
            // With more than one candidate in the match list, the list is shown with its first
            // item selected and focused so the user can pick one instead of jumping straight away.
            if (lstJumpMatches.Items.Count > 1)
            {
                lstJumpMatches.Show();
                lstJumpMatches.SelectedIndex = 0;
                lstJumpMatches.Focus();
            }
            else
            {
                // With one or no candidates, the raw text is resolved by DoJump with the Unknown
                // type, which tries every kind of lookup in order.
                DoJump(txtJump.Text, JumpType.Unknown);
            }
        }

        /// <summary>
        /// A click in the first column of the network server grid clears that row's old ping cells
        /// and starts a fresh round of five pings to the row's address.
        /// </summary>
        private void dgNetworkServers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the header row, which has no server to ping.
            if (e.RowIndex == -1)
            {
                return;
            }

            if (e.ColumnIndex == 0)
            {
                // P1 to P5 and AvgPing are emptied and reset to the grid's background colour, so
                // results from the previous round don't linger beside the new ones.
                lock (SnapshotManager.Instance.CurrentSnapshot)
                {
                    //Clear old ping results
                    for (var i = 1; i <= 5; i++)
                    {
                        dgNetworkServers.Rows[e.RowIndex].Cells["P" + i].Value = null;
                        dgNetworkServers.Rows[e.RowIndex].Cells["P" + i].Style.BackColor =
                            dgNetworkServers.BackgroundColor;
                    }

                    dgNetworkServers.Rows[e.RowIndex].Cells["AvgPing"].Value = null;
                    dgNetworkServers.Rows[e.RowIndex].Cells["AvgPing"].Style.BackColor =
                        dgNetworkServers.BackgroundColor;
                }

                //Ping new server
                var thread = new Thread(PingNetworkServer);
                // The address is read from the clicked row before the thread starts, so the worker
                // holds the string and never reads the grid itself.
                var address = dgNetworkServers.Rows[e.RowIndex].Cells["Address"].Value.ToString();
                // The last round's results are dropped, so the new round's slots start pending.
                mNetworkServerPingResults.Remove(address);
                // The pings run on a separate thread so the up to five two-second timeouts don't
                // block the form.
                thread.Start(address);
            }
        }

        /// <summary>
        /// Thread body that pings one address five times in a row and reports each attempt's
        /// round-trip time in milliseconds, or -1 for a failure, through
        /// ShowNetworkServerPingResult.
        /// </summary>
        private void PingNetworkServer(object data)
        {
            var address = (string)data;

            // DontFragment asks that the echo packet not be split on the way.
            var options = new PingOptions { DontFragment = true };

            var ping = new Ping();
            // The payload is 32 ASCII characters, so each echo request carries 32 bytes.
            const string dataStr = "Here's a ping from VATSpy for ya";
            var bytes = Encoding.ASCII.GetBytes(dataStr);

            // The attempt number i runs from 1 to 5 and is passed on as the ping column number, so
            // attempt 3 fills P3.
            for (var i = 1; i <= 5; i++)
            {
                PingReply result = null;
                try
                {
                    // Each attempt waits at most 2000 milliseconds for a reply.
                    result = ping.Send(address, 2000, bytes, options);
                }
                catch (Exception ex) when (ex is PingException || ex is SocketException)
                {
                    // No network, or an address that can't be resolved, fails the attempt (Mono
                    // throws the SocketException that Windows wraps in a PingException).
                }

                // Any status other than Success, such as a timeout, counts as a failure just like
                // an exception, leaving result null.
                if (result != null && result.Status == IPStatus.Success)
                {
                    ShowNetworkServerPingResult(address, i, (int)result.RoundtripTime);
                }
                else
                {
                    // A failed attempt is reported as -1, for example a timed-out third ping
                    // becomes -1 for column 3.
                    ShowNetworkServerPingResult(address, i, -1);
                }
            }
            ping.Dispose();
        }

        #endregion Event Handlers

        #region Populating & Updating UI Elements

        /// <summary>
        /// Rebuilds every grid on the form from the current snapshot, including the country, FIR,
        /// airport and filter tabs for their current selections.
        /// </summary>
        private void RepopulateAllGrids()
        {
            // When called from a thread other than the UI thread, the method re-invokes itself
            // synchronously on the UI thread and returns, so the grid controls are only touched on
            // the thread that owns them.
            if (InvokeRequired)
            {
                var d = new RepopulateAllGridsDG(RepopulateAllGrids);
                Invoke(d);

                return;
            }

            RepopulateControllersGrid();
            RepopulateObserversGrid();

            RepopulateFlightsGrid();
            RepopulateNetworkServersGrid();

            RepopulateCountryControllersGrid();
            RepopulateCountryFlightsGrid();

            RepopulateFIRControllersGrid();
            RepopulateFIRFlightsGrid();

            RepopulateAirportControllersGrid();
            RepopulateAirportDeparturesGrid();
            RepopulateAirportArrivalsGrid();

            RepopulateFilteredControllersGrid();
            RepopulateFilteredFlightsGrid();
        }

        /// <summary>
        /// Lists every snapshot controller whose Facility is not zero, so observers are left out,
        /// and counts all listed entries except ATIS.
        /// </summary>
        private void RepopulateControllersGrid()
        {
            dgControllers.Rows.Clear();
            var atcCount = 0;
            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var atc in SnapshotManager.Instance.CurrentSnapshot.ATC.Values)
                {
                    // Facility zero marks an observer; those appear only in the observers grid.
                    if (atc.Facility != 0)
                    {
                        dgControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName,
                            atc.Rating, atc.Facility, atc.PositionName, atc.TimeOnline);

                        // ATIS stations get a row but are left out of the count, so a grid with
                        // two controllers and one ATIS shows a title count of 2.
                        if (atc.Facility != Facility.ATIS)
                        {
                            atcCount++;
                        }
                    }
                }
            }

            // The user's last sort column is kept across refreshes, falling back to Callsign when
            // none is set; any order other than Ascending, including no order yet, sorts
            // descending.
            dgControllers.Sort(dgControllers.SortedColumn == null ? dgControllers.Columns["Callsign"] : dgControllers.SortedColumn,
                dgControllers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            grpControllers.Text = $"Active Controllers ({atcCount})";
        }

        /// <summary>
        /// Lists only snapshot entries whose Facility is zero, with callsign, name, rating and time
        /// online, and titles the group with the row count.
        /// </summary>
        private void RepopulateObserversGrid()
        {
            dgObservers.Rows.Clear();

            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var atc in SnapshotManager.Instance.CurrentSnapshot.ATC.Values)
                {
                    if (atc.Facility == 0)
                    {
                        dgObservers.Rows.Add(atc.Callsign, atc.RealName,
                            atc.Rating, atc.TimeOnline);
                    }
                }
            }

            dgObservers.Sort(dgObservers.SortedColumn == null ? dgObservers.Columns["Callsign"] : dgObservers.SortedColumn,
                dgObservers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // The count here is the grid's row count, since every row is an observer.
            grpObservers.Text = $"Observers ({dgObservers.Rows.Count})";
        }

        /// <summary>
        /// Lists every flight in the snapshot, including prefiled ones, and titles the group with
        /// the row count.
        /// </summary>
        private void RepopulateFlightsGrid()
        {
            dgFlights.Rows.Clear();
            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var flight in SnapshotManager.Instance.CurrentSnapshot.Flights.Values)
                {
                    // A prefiled flight shows its CID in place of a name. The departure and
                    // destination cells join the ICAO, airport name and country with " - ",
                    // leaving out empty parts, so "EGLL" with airport name "Heathrow" and no
                    // country gives "EGLL - Heathrow".
                    dgFlights.Rows.Add(flight.Callsign, flight.Prefile ? "(Prefiled by CID " + flight.CID + ")" : flight.RealName,
                        (flight.PlannedDep + (flight.DepAirportName != "" ? " - " + flight.DepAirportName : "") + (flight.DepCountryName != "" ? " - " + flight.DepCountryName : "")),
                        (flight.PlannedDest + (flight.DestAirportName != "" ? " - " + flight.DestAirportName : "") + (flight.DestCountryName != "" ? " - " + flight.DestCountryName : "")),
                        flight.ETA, flight.TimeOnline);

                    // Prefiled rows are greyed out, and the row just added is the last one because
                    // sorting only happens after the loop.
                    if (flight.Prefile)
                    {
                        foreach (DataGridViewCell cell in dgFlights.Rows[dgFlights.Rows.Count - 1].Cells)
                        {
                            cell.Style.ForeColor = Color.Gray;
                        }
                    }
                }
            }

            dgFlights.Sort(dgFlights.SortedColumn == null ? dgFlights.Columns["Callsign"] : dgFlights.SortedColumn,
                dgFlights.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            grpFlights.Text = $"All Flights ({dgFlights.Rows.Count})";
        }

        /// <summary>
        /// Lists non-observer controllers for the selected country: an ordinary position matches on
        /// its own CountryName, while a UIR position matches when the country is among its
        /// UIRCountryNames.
        /// </summary>
        private void RepopulateCountryControllersGrid()
        {
            dgCountryControllers.Rows.Clear();
            var atcCount = 0;

            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var atc in SnapshotManager.Instance.CurrentSnapshot.ATC.Values)
                {
                    // IsUIR decides which of the two country fields is checked, so a UIR position
                    // is never matched by CountryName alone.
                    if ((atc.Facility != 0) && ((!atc.IsUIR && (atc.CountryName == mSelectedCountry)) ||
                            (atc.IsUIR && atc.UIRCountryNames.Contains(mSelectedCountry))))
                    {
                        dgCountryControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName,
                            atc.Rating, atc.Facility, atc.PositionName, atc.TimeOnline);

                        if (atc.Facility != Facility.ATIS)
                        {
                            atcCount++;
                        }
                    }
                }
            }

            dgCountryControllers.Sort(
                dgCountryControllers.SortedColumn == null ? dgCountryControllers.Columns["Callsign"] : dgCountryControllers.SortedColumn,
                dgCountryControllers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            grpCountryControllers.Text = $"{mSelectedCountry} - Active Controllers ({atcCount})";
        }

        /// <summary>
        /// Lists flights that are inside, departing from or arriving in the selected country,
        /// comparing country names.
        /// </summary>
        private void RepopulateCountryFlightsGrid()
        {
            dgCountryFlights.Rows.Clear();
            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var flight in SnapshotManager.Instance.CurrentSnapshot.Flights.Values)
                {
                    // A flight counts if any one of its three country names equals the selection,
                    // so a flight from France to Spain appears in both countries' lists.
                    if ((flight.WithinCountry == mSelectedCountry) ||
                        (flight.DepCountryName == mSelectedCountry) ||
                        (flight.DestCountryName == mSelectedCountry))
                    {
                        dgCountryFlights.Rows.Add(flight.Callsign, flight.Prefile ? "(Prefiled by CID " + flight.CID + ")" : flight.RealName,
                            (flight.PlannedDep + (flight.DepAirportName != "" ? " - " + flight.DepAirportName : "") + (flight.DepCountryName != "" ? " - " + flight.DepCountryName : "")),
                            (flight.PlannedDest + (flight.DestAirportName != "" ? " - " + flight.DestAirportName : "") + (flight.DestCountryName != "" ? " - " + flight.DestCountryName : "")),
                            flight.ETA, flight.TimeOnline);

                        // Flights that are only passing through, neither departing from nor
                        // arriving in the country, are greyed out like prefiled ones.
                        if (flight.Prefile || ((flight.DepCountryName != mSelectedCountry) && (flight.DestCountryName != mSelectedCountry)))
                        {
                            foreach (DataGridViewCell cell in dgCountryFlights.Rows[dgCountryFlights.Rows.Count - 1].Cells)
                            {
                                cell.Style.ForeColor = Color.Gray;
                            }
                        }
                    }
                }
            }

            dgCountryFlights.Sort(dgCountryFlights.SortedColumn == null ? dgCountryFlights.Columns["Callsign"] : dgCountryFlights.SortedColumn,
                dgCountryFlights.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            grpCountryFlights.Text = $"{mSelectedCountry} - Flights ({dgCountryFlights.Rows.Count})";
        }

        /// <summary>
        /// Lists non-observer controllers for the selected FIR/ARTCC, matching ordinary positions
        /// on FIRICAO and UIR positions on their list of FIR codes, and counts all but ATIS.
        /// </summary>
        private void RepopulateFIRControllersGrid()
        {
            dgFIRControllers.Rows.Clear();
            var atcCount = 0;

            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var atc in SnapshotManager.Instance.CurrentSnapshot.ATC.Values)
                {
                    if ((atc.Facility != 0) && ((!atc.IsUIR && (atc.FIRICAO == mSelectedFIR)) ||
                            (atc.IsUIR && atc.UIRFIRICAOs.Contains(mSelectedFIR))))
                    {
                        dgFIRControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName,
                            atc.Rating, atc.Facility, atc.PositionName, atc.TimeOnline);

                        if (atc.Facility != Facility.ATIS)
                        {
                            atcCount++;
                        }
                    }
                }
            }

            dgFIRControllers.Sort(dgFIRControllers.SortedColumn == null ? dgFIRControllers.Columns["Callsign"] : dgFIRControllers.SortedColumn,
                dgFIRControllers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // The title looks up the FIR's name from DataManager.Instance.FIRs by the selected
            // code.
            var fir = DataManager.Instance.FIRs[mSelectedFIR];
            // A code beginning with "K" is labelled ARTCC in the title, and any other code FIR.
            var firOrArtcc = mSelectedFIR.Substring(0, 1) == "K" ? "ARTCC" : "FIR";
            grpFIRControllers.Text = $"{mSelectedFIR} - {fir.Name} {firOrArtcc} - Active Controllers ({atcCount})";
        }

        /// <summary>
        /// Lists flights that are within, departing from or arriving in the selected FIR/ARTCC,
        /// comparing FIR codes.
        /// </summary>
        private void RepopulateFIRFlightsGrid()
        {
            dgFIRFlights.Rows.Clear();
            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var flight in SnapshotManager.Instance.CurrentSnapshot.Flights.Values)
                {
                    if ((flight.WithinFIRICAO == mSelectedFIR) ||
                        (flight.DepFIRICAO == mSelectedFIR) ||
                        (flight.DestFIRICAO == mSelectedFIR))
                    {
                        dgFIRFlights.Rows.Add(flight.Callsign, flight.Prefile ? "(Prefiled by CID " + flight.CID + ")" : flight.RealName,
                            (flight.PlannedDep + (flight.DepAirportName != "" ? " - " + flight.DepAirportName : "") + (flight.DepCountryName != "" ? " - " + flight.DepCountryName : "")),
                            (flight.PlannedDest + (flight.DestAirportName != "" ? " - " + flight.DestAirportName : "") + (flight.DestCountryName != "" ? " - " + flight.DestCountryName : "")),
                            flight.ETA, flight.TimeOnline);

                        // As on the country tab, prefiled flights and flights only crossing the
                        // FIR are greyed out.
                        if (flight.Prefile || ((flight.DepFIRICAO != mSelectedFIR) && (flight.DestFIRICAO != mSelectedFIR)))
                        {
                            foreach (DataGridViewCell cell in dgFIRFlights.Rows[dgFIRFlights.Rows.Count - 1].Cells)
                            {
                                cell.Style.ForeColor = Color.Gray;
                            }
                        }
                    }
                }
            }

            dgFIRFlights.Sort(dgFIRFlights.SortedColumn == null ? dgFIRFlights.Columns["Callsign"] : dgFIRFlights.SortedColumn,
                dgFIRFlights.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            var fir = DataManager.Instance.FIRs[mSelectedFIR];
            var firOrArtcc = mSelectedFIR.Substring(0, 1) == "K" ? "ARTCC" : "FIR";
            grpFIRFlights.Text = $"{mSelectedFIR} - {fir.Name} {firOrArtcc} - Flights ({dgFIRFlights.Rows.Count})";
        }

        /// <summary>
        /// Lists controllers at the selected airport, plus centre and flight service positions
        /// covering the airport's FIR.
        /// </summary>
        private void RepopulateAirportControllersGrid()
        {
            dgAirportControllers.Rows.Clear();
            var atcCount = 0;
            // The airport's FIR code is looked up first; if the airport isn't found, firIcao stays
            // empty and the centre/FSS branch only matches controllers whose FIRICAO is also
            // empty.
            var airport = DataManager.Instance.GetAirport(mSelectedAirport);
            var firIcao = "";
            if (airport != null)
            {
                firIcao = airport.FIRICAO;
            }

            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var atc in SnapshotManager.Instance.CurrentSnapshot.ATC.Values)
                {
                    // A position matches on AirportCode equal to the selection, or, only for CTR
                    // and FSS facilities, on FIRICAO equal to the airport's FIR.
                    if ((atc.Facility != 0) &&
                        ((atc.AirportCode == mSelectedAirport) || ((atc.Facility == Facility.CTR || atc.Facility == Facility.FSS) && (atc.FIRICAO == firIcao))))
                    {
                        dgAirportControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName,
                            atc.Rating, atc.Facility, atc.PositionName, atc.TimeOnline);

                        if (atc.Facility != Facility.ATIS)
                        {
                            atcCount++;
                        }
                    }
                }
            }

            dgAirportControllers.Sort(dgAirportControllers.SortedColumn == null ? dgAirportControllers.Columns["Callsign"] : dgAirportControllers.SortedColumn,
                dgAirportControllers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            grpAirportControllers.Text = $"{mSelectedAirport} - {DataManager.Instance.GetAirportName(mSelectedAirport)} - Active Controllers ({atcCount})";
        }

        /// <summary>
        /// Lists flights whose planned departure equals the selected airport; only the destination
        /// column is filled, since the origin is the airport itself.
        /// </summary>
        private void RepopulateAirportDeparturesGrid()
        {
            dgAirportDepartures.Rows.Clear();
            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var flight in SnapshotManager.Instance.CurrentSnapshot.Flights.Values)
                {
                    // Matching is on the planned departure ICAO exactly as filed, so a flight
                    // filed under a different code for the same field won't appear.
                    if (flight.PlannedDep == mSelectedAirport)
                    {
                        dgAirportDepartures.Rows.Add(flight.Callsign, flight.Prefile ? "(Prefiled by CID " + flight.CID + ")" : flight.RealName,
                            (flight.PlannedDest + (flight.DestAirportName != "" ? " - " + flight.DestAirportName : "") + (flight.DestCountryName != "" ? " - " + flight.DestCountryName : "")),
                            flight.ETA);

                        if (flight.Prefile)
                        {
                            foreach (DataGridViewCell cell in dgAirportDepartures.Rows[dgAirportDepartures.Rows.Count - 1].Cells)
                            {
                                cell.Style.ForeColor = Color.Gray;
                            }
                        }
                    }
                }
            }

            dgAirportDepartures.Sort(dgAirportDepartures.SortedColumn == null ? dgAirportDepartures.Columns["Callsign"] : dgAirportDepartures.SortedColumn,
                dgAirportDepartures.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            grpAirportDepartures.Text =
                $"{mSelectedAirport} - {DataManager.Instance.GetAirportName(mSelectedAirport)} - Departures ({dgAirportDepartures.Rows.Count})";
        }

        /// <summary>
        /// Lists flights whose planned destination equals the selected airport, with the departure
        /// column filled instead of the destination.
        /// </summary>
        private void RepopulateAirportArrivalsGrid()
        {
            dgAirportArrivals.Rows.Clear();
            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var flight in SnapshotManager.Instance.CurrentSnapshot.Flights.Values)
                {
                    if (flight.PlannedDest == mSelectedAirport)
                    {
                        dgAirportArrivals.Rows.Add(flight.Callsign, flight.Prefile ? "(Prefiled by CID " + flight.CID + ")" : flight.RealName,
                            (flight.PlannedDep + (flight.DepAirportName != "" ? " - " + flight.DepAirportName : "") + (flight.DepCountryName != "" ? " - " + flight.DepCountryName : "")),
                            flight.ETA);

                        if (flight.Prefile)
                        {
                            foreach (DataGridViewCell cell in dgAirportArrivals.Rows[dgAirportArrivals.Rows.Count - 1].Cells)
                            {
                                cell.Style.ForeColor = Color.Gray;
                            }
                        }
                    }
                }
            }

            // Unlike the other grids, arrivals fall back to sorting by ETA rather than callsign
            // when the user hasn't chosen a column.
            dgAirportArrivals.Sort(dgAirportArrivals.SortedColumn == null ? dgAirportArrivals.Columns["ETA"] : dgAirportArrivals.SortedColumn,
                dgAirportArrivals.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            grpAirportArrivals.Text =
                $"{mSelectedAirport} - {DataManager.Instance.GetAirportName(mSelectedAirport)} - Arrivals ({dgAirportArrivals.Rows.Count})";
        }

        /// <summary>
        /// Rebuilds the filtered controllers grid from the filter chosen in cboFilters, counting
        /// every match except ATIS.
        /// </summary>
        private void RepopulateFilteredControllersGrid()
        {
            // With no filter selected, or a selected item that is not a Filter, the method returns
            // before clearing, so the grid keeps its earlier rows.
            if (cboFilters.SelectedIndex == -1)
            {
                return;
            }

            if (!(cboFilters.SelectedItem is Filter filter))
            {
                return;
            }

            dgFilteredControllers.Rows.Clear();
            var atcCount = 0;
            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var atc in SnapshotManager.Instance.CurrentSnapshot.ATC.Values)
                {
                    if (filter.Matches(atc))
                    {
                        dgFilteredControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName,
                            atc.Rating, atc.Facility, atc.PositionName, atc.TimeOnline);

                        if (atc.Facility != Facility.ATIS)
                        {
                            atcCount++;
                        }
                    }
                }
            }

            dgFilteredControllers.Sort(dgFilteredControllers.SortedColumn == null ? dgFilteredControllers.Columns["Callsign"] : dgFilteredControllers.SortedColumn,
                dgFilteredControllers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            grpFilteredControllers.Text = $"Matching Controllers ({atcCount})";
        }

        /// <summary>
        /// Rebuilds the filtered flights grid and the map highlights together from the filter
        /// chosen in cboFilters.
        /// </summary>
        private void RepopulateFilteredFlightsGrid()
        {
            if (cboFilters.SelectedIndex == -1)
            {
                return;
            }

            if (!(cboFilters.SelectedItem is Filter filter))
            {
                return;
            }

            dgFilteredFlights.Rows.Clear();
            // Clearing all highlights first and then highlighting each match keeps the map's
            // highlighted flights the same set as the grid's rows.
            MapManager.Instance.ClearHighlightedFlights();
            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var flight in SnapshotManager.Instance.CurrentSnapshot.Flights.Values)
                {
                    if (filter.Matches(flight))
                    {
                        // Flights are highlighted on the map by callsign as they are matched,
                        // before their row is added.
                        MapManager.Instance.HighlightFlight(flight.Callsign);

                        dgFilteredFlights.Rows.Add(flight.Callsign, flight.Prefile ? "(Prefiled by CID " + flight.CID + ")" : flight.RealName,
                            (flight.PlannedDep + (flight.DepAirportName != "" ? " - " + flight.DepAirportName : "") + (flight.DepCountryName != "" ? " - " + flight.DepCountryName : "")),
                            (flight.PlannedDest + (flight.DestAirportName != "" ? " - " + flight.DestAirportName : "") + (flight.DestCountryName != "" ? " - " + flight.DestCountryName : "")),
                            flight.ETA, flight.TimeOnline);

                        if (flight.Prefile)
                        {
                            foreach (DataGridViewCell cell in dgFilteredFlights.Rows[dgFilteredFlights.Rows.Count - 1].Cells)
                            {
                                cell.Style.ForeColor = Color.Gray;
                            }
                        }
                    }
                }
            }

            dgFilteredFlights.Sort(dgFilteredFlights.SortedColumn == null ? dgFilteredFlights.Columns["Callsign"] : dgFilteredFlights.SortedColumn,
                dgFilteredFlights.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            grpFilteredFlights.Text = $"Matching Flights ({dgFilteredFlights.Rows.Count})";
        }

        /// <summary>
        /// Rebuilds the network server grid from the snapshot and then writes back the stored ping
        /// results, because clearing the rows also wipes the ping cells.
        /// </summary>
        private void RepopulateNetworkServersGrid()
        {
            dgNetworkServers.Rows.Clear();
            lock (SnapshotManager.Instance.CurrentSnapshot)
            {
                foreach (var server in SnapshotManager.Instance.CurrentSnapshot.NetworkServers.Values)
                {
                    dgNetworkServers.Rows.Add(server.ID, server.Name, server.Location,
                        server.Address, server.Connections);
                }

                // The grid is sorted before ping results are written back, and the results are
                // shown by address, not by row position.
                dgNetworkServers.Sort(dgNetworkServers.SortedColumn == null ? dgNetworkServers.Columns[0] : dgNetworkServers.SortedColumn,
                    dgNetworkServers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

                //Populate ping results
                foreach (var address in mNetworkServerPingResults.Keys)
                {
                    // Each address's stored results are replayed into the new rows so a refresh
                    // doesn't lose pings already received.
                    var results = mNetworkServerPingResults[address];
                    for (var i = 0; i < results.Count; i++)
                    {
                        // Stored results are zero-based, while the ping columns are numbered from
                        // 1. For example, results[0] fills P1. Attempts still pending stay empty.
                        if (results[i] != PING_PENDING)
                            ShowNetworkServerPingResult(address, i + 1, results[i]);
                    }
                }
            }
        }

        #endregion Populating & Updating UI Elements
    }
}
