/*
 * Keeps the main form's data grids and jump box in step with the current snapshot of controllers,
 * observers, flights and network servers. A jump request from the text box or the Go button goes
 * through DoJump, which picks a country, airport or FIR, remembers the code in config, and calls a
 * Show method. That Show method sets the matching mSelected field and refills that tab's grids,
 * which filter on it. Every grid refill clears the rows, adds rows while holding a lock on
 * mSnapshotManager.CurrentSnapshot, re-sorts, and writes a count into the group title. Pinging a
 * server runs on a worker thread whose results are marshalled back to the UI thread, stored per
 * address in mNetworkServerPingResults and replayed whenever the servers grid is rebuilt.
 */
using Brirevik.Quamerio.VatSpy.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Brirevik.Quamerio.VatSpy.Ui.Forms
{
    public partial class MainForm : Form
    {
        // Map button handlers
        void BtnShowOpsCounts_Click(object sender, EventArgs e)
        {
            // The check mark is flipped here on each click, and the flipped value is what gets
            // copied into config next, so this must come first.
            BtnShowOpsCounts.Checked = !BtnShowOpsCounts.Checked;

            mConfig.MapShowOpsCounts = BtnShowOpsCounts.Checked;
            SetToolbarEnabledStates();

            // Redraws the map with the new setting without forcing a full render.
            mMapManager.UpdateDisplay(forceFullRender: false, offline: false);
        }

        /// <summary>
        /// Removes all markings from the map manager, then redraws so the cleared state shows at
        /// once.
        /// </summary>
        void BtnClearMapMarkings_Click(object sender, EventArgs e)
        {
            mMapManager.ClearMarkings();
            mMapManager.UpdateDisplay(forceFullRender: false, offline: false);
        }

        /// <summary>Handles key down for txtJump</summary>
        void TxtJump_KeyDown(object sender, KeyEventArgs e)
        {
            // While the match list is open, Down moves focus into the list and selects its first
            // entry if there is one, without suppressing the key. Otherwise only some keys reach
            // the box. KeyCode excludes modifiers, so Shift+A counts as A and passes. Digits pass
            // only from the main row (D0 to D9), so keypad digits, spaces, punctuation and any
            // other key fall through to the final suppression.
            if (LstJumpMatches.Visible && e.KeyCode == Keys.Down)
            {
                if (LstJumpMatches.Items.Count > 0)
                {
                    LstJumpMatches.SelectedIndex = 0;
                }

                LstJumpMatches.Focus();
                return;
            }

            // Initiate entered search
            if (e.KeyCode == Keys.Return)
            {
                // Return hides the match list and jumps with JumpType.Unknown, so DoJump decides
                // whether the text is a country prefix, airport, FIR or country name.
                LstJumpMatches.Hide();
                DoJump(TxtJump.Text, JumpType.Unknown);
                // Suppressing the key press stops Return from going on to the text box as a
                // KeyPress.
                e.SuppressKeyPress = true;
                return;
            }

            // Allow letters
            if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) { return; }

            // Allow numbers
            if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) { return; }

            // Allow special keys
            if (e.KeyCode == Keys.Back
                || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down
                || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Home || e.KeyCode == Keys.End) { return; }

            // Suppress all other keys
            e.SuppressKeyPress = true;
        }

        /// <summary>Does a jump for a given code and jump type</summary>
        void DoJump(string code, JumpType type)
        {
            // Codes shorter than two characters are ignored without a message, so an empty box or
            // a single letter does nothing.
            if (code.Length < 2) { return; }

            // Only country prefixes, airport codes and FIR codes are remembered; a jump by full
            // country name leaves saveCode false, so LastSelectedJumpCode keeps its previous
            // value.
            var saveCode = false;

            switch (type)
            {
                // Country jump by code
                case JumpType.CountryCode:
                    // A country code must be exactly two characters and must map to a non-empty
                    // country name; ShowCountry receives the mapped name, not the code.
                    if (code.Length == 2 && mDataManager.GetCountryName(code) != "")
                    {
                        saveCode = true;
                        ShowCountry(mDataManager.GetCountryName(code), true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter a country's airport prefix.", "Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                    break;

                // Country jump by name
                case JumpType.CountryName:
                    // Here the text itself is the country name, so it is passed straight to
                    // ShowCountry when it is a key of Countries.
                    if (mDataManager.Countries.ContainsKey(code))
                    {
                        saveCode = false;
                        ShowCountry(code, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown country name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    break;

                // Airport jump
                case JumpType.Airport:
                    // The tab is opened with the airport record's Icao rather than the typed key,
                    // while the typed code is what gets saved at the end.
                    if (mDataManager.Airports.ContainsKey(code))
                    {
                        saveCode = true;
                        ShowAirport(mDataManager.Airports[code].Icao, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter an airport code.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    break;

                // FIR jump.
                case JumpType.FIR:
                    // The typed code itself becomes the selected FIR when it is a key of
                    // FirBoundaries.
                    if (mDataManager.FirBoundaries.ContainsKey(code))
                    {
                        saveCode = true;
                        ShowFIR(code, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter an FIR/ARTCC code.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    break;

                // Unknown jump
                case JumpType.Unknown:
                    // Checks run in a fixed order and the first hit wins: two-letter country
                    // prefix, airport, FIR, then full country name. For example, a two-character
                    // entry that maps to a country opens that country. A four-letter code is tried
                    // as an airport before it is tried as an FIR.
                    if (code.Length == 2 && mDataManager.GetCountryName(code) != "")
                    {
                        saveCode = true;
                        ShowCountry(mDataManager.GetCountryName(code), true);
                    }
                    else if (mDataManager.Airports.ContainsKey(code))
                    {
                        saveCode = true;
                        ShowAirport(mDataManager.Airports[code].Icao, true);
                    }
                    else if (mDataManager.FirBoundaries.ContainsKey(code))
                    {
                        saveCode = true;
                        ShowFIR(code, true);
                    }
                    else if (mDataManager.Countries.ContainsKey(code))
                    {
                        saveCode = false;
                        ShowCountry(code, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter an airport/FIR/ARTCC code, or a country's airport prefix.", "Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                    break;
            }

            // Only successful code jumps get here with saveCode true; failed lookups show a
            // message and leave the stored code untouched.
            if (saveCode)
            {
                mConfig.LastSelectedJumpCode = code;
            }
        }

        /// <summary>Shows the country tab for the specified country</summary>
        void ShowCountry(string country, bool selectTab)
        {
            // An empty name is ignored, so neither config nor the tab is touched.
            if (country == "") { return; }

            mConfig.LastViewedCountry = country;

            // mSelectedCountry must be set before the two refills below, since both grids filter
            // on it and put it in their titles.
            mSelectedCountry = country;
            TabPageCountry.Text = "Country Details - " + country;
            RepopulateCountryControllersGrid();
            RepopulateCountryFlightsGrid();
            // With selectTab false the tab's contents and title are refreshed without switching
            // the visible tab.
            if (selectTab) { TabControlMain.SelectTab(TabPageCountry); }
        }

        /// <summary>Shows the FIR tab for the specified FIR</summary>
        void ShowFIR(string firICAO, bool selectTab)
        {
            // Same steps as ShowCountry: persist the code, set mSelectedFir before the refills
            // that filter on it, then optionally switch tabs.
            if (firICAO == "") { return; }

            mConfig.LastViewedFir = firICAO;

            mSelectedFir = firICAO;
            TabPageFir.Text = "FIR/ARTCC Details - " + firICAO;
            RepopulateFIRControllersGrid();
            RepopulateFIRFlightsGrid();
            if (selectTab) { TabControlMain.SelectTab(TabPageFir); }
        }

        /// <summary>Shows the airport tab for the specified airport</summary>
        void ShowAirport(string airportICAO, bool selectTab)
        {
            // Same steps as ShowCountry, with mSelectedAirport driving three grids: controllers,
            // departures and arrivals.
            if (airportICAO == "") { return; }

            mConfig.LastViewedAirport = airportICAO;

            mSelectedAirport = airportICAO;
            TabPageAirport.Text = "Airport Details - " + airportICAO;
            RepopulateAirportControllersGrid();
            RepopulateAirportDeparturesGrid();
            RepopulateAirportArrivalsGrid();
            if (selectTab) { TabControlMain.SelectTab(TabPageAirport); }
        }

        /// <summary>Repopulates all grids with latest QUAMERIO data</summary>
        void RepopulateAllGrids()
        {
            // When called off the UI thread, the whole refill re-runs on the UI thread through
            // Invoke, which blocks the caller until every grid is rebuilt.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => RepopulateAllGrids()));
                return;
            }

            // The country, FIR and airport grids are rebuilt here too, using whatever mSelected
            // values are current at the time.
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

        /// <summary>Repopulates the controllers grid with latest QUAMERIO data</summary>
        void RepopulateControllersGrid()
        {
            // Rows are cleared first, then added while holding the lock on the snapshot object,
            // the same lock every refill here takes before reading it.
            GridControllers.Rows.Clear();

            var atcCount = 0;
            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
                {
                    // Facility.Unknown entries are listed in the observers grid instead, so each
                    // Atc entry lands in exactly one of the two grids.
                    if (atc.Facility == Facility.Unknown) { continue; }
                    GridControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName,
                        atc.Rating, atc.Facility, atc.PositionName, atc.TimeOnline);
                    // ATIS rows are listed but not counted, so the title can show fewer than the
                    // visible rows. For example, two towers and one ATIS give three rows titled
                    // 'Active Controllers (2)'.
                    if (atc.Facility != Facility.ATIS) { atcCount++; }
                }
            }

            // The user's chosen sort column is kept, falling back to Callsign. Any SortOrder other
            // than Ascending, including None before the grid was ever sorted, maps to Descending.
            GridControllers.Sort(GridControllers.SortedColumn ?? GridControllers.Columns["Callsign"],
                GridControllers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update active controllers grid title
            GrpControllers.Text = string.Format("Active Controllers ({0})", atcCount);
        }

        /// <summary>Repopulates the observers grid with latest QUAMERIO data</summary>
        void RepopulateObserversGrid()
        {
            GridObservers.Rows.Clear();

            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
                {
                    // Only Facility.Unknown entries are listed here, the exact complement of the
                    // controllers grid filter.
                    if (atc.Facility != Facility.Unknown) { continue; }
                    GridObservers.Rows.Add(atc.Callsign, atc.RealName, atc.Rating, atc.TimeOnline);
                }
            }

            GridObservers.Sort(GridObservers.SortedColumn ?? GridObservers.Columns["Callsign"],
                GridObservers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Unlike the controllers title, this count is the full row count.
            GrpObservers.Text = string.Format("Observers ({0})", GridObservers.Rows.Count);
        }

        /// <summary>Repopulates the flights grid with latest QUAMERIO data</summary>
        void RepopulateFlightsGrid()
        {
            GridFlights.Rows.Clear();

            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
                {
                    // A prefiled flight shows its filing CID in place of the real name. The
                    // departure and destination cells join the planned code with the airport and
                    // country names when those are non-empty. For example, PlannedDep 'EGLL',
                    // DepAirportName 'Heathrow' and an empty DepCountryName give 'EGLL -
                    // Heathrow'.
                    GridFlights.Rows.Add(flight.Callsign,
                        flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                        string.Format("{0}{1}{2}", flight.PlannedDep, flight.DepAirportName != "" ? " - " + flight.DepAirportName : "", flight.DepCountryName != "" ? " - " + flight.DepCountryName : ""),
                        string.Format("{0}{1}{2}", flight.PlannedDest, flight.DestAirportName != "" ? " - " + flight.DestAirportName : "", flight.DestCountryName != "" ? " - " + flight.DestCountryName : ""),
                        flight.Eta, flight.TimeOnline);

                    // Prefiled flights are greyed by colouring every cell of the last row, the one
                    // just added.
                    if (flight.Prefile)
                    {
                        foreach (DataGridViewCell cell in GridFlights.Rows[GridFlights.Rows.Count - 1].Cells)
                        {
                            cell.Style.ForeColor = Color.Gray;
                        }
                    }
                }
            }

            GridFlights.Sort(GridFlights.SortedColumn ?? GridFlights.Columns["Callsign"],
                GridFlights.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update grid title
            GrpFlights.Text = string.Format("All Flights ({0})", GridFlights.Rows.Count);
        }

        /// <summary>Repopulates the country controllers grid with latest QUAMERIO data</summary>
        void RepopulateCountryControllersGrid()
        {
            GridCountryControllers.Rows.Clear();

            var atcCount = 0;
            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
                {
                    if (atc.Facility == Facility.Unknown) { continue; }

                    // A non-UIR controller matches on its own CountryName. A UIR controller
                    // matches when the selected country is in its UirCountryNames, so one UIR
                    // position can appear under several countries.
                    if (!atc.IsUir && atc.CountryName != mSelectedCountry) { continue; }
                    if (atc.IsUir && !atc.UirCountryNames.Contains(mSelectedCountry)) { continue; }

                    GridCountryControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName,
                        atc.Rating, atc.Facility, atc.PositionName, atc.TimeOnline);
                    if (atc.Facility != Facility.ATIS) { atcCount++; }
                }
            }

            GridCountryControllers.Sort(GridCountryControllers.SortedColumn ?? GridCountryControllers.Columns["Callsign"],
                GridCountryControllers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update grid title
            GrpCountryControllers.Text = string.Format("{0} - Active Controllers ({1})", mSelectedCountry, atcCount);
        }

        /// <summary>Repopulates the country flights grid with latest QUAMERIO data</summary>
        void RepopulateCountryFlightsGrid()
        {
            GridCountryFlights.Rows.Clear();

            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
                {
                    // A flight is listed if it is currently within the selected country, departs
                    // from it or arrives in it; failing all three it is skipped.
                    if (flight.WithinCountry != mSelectedCountry
                        && flight.DepCountryName != mSelectedCountry
                        && flight.DestCountryName != mSelectedCountry) { continue; }

                    GridCountryFlights.Rows.Add(flight.Callsign,
                        flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                        string.Format("{0}{1}{2}", flight.PlannedDep, flight.DepAirportName != "" ? " - " + flight.DepAirportName : "", flight.DepCountryName != "" ? " - " + flight.DepCountryName : ""),
                        string.Format("{0}{1}{2}", flight.PlannedDest, flight.DestAirportName != "" ? " - " + flight.DestAirportName : "", flight.DestCountryName != "" ? " - " + flight.DestCountryName : ""),
                        flight.Eta, flight.TimeOnline);

                    // Grey marks prefiled flights and flights that are only inside the country,
                    // neither departing nor arriving there. For example, with 'France' selected, a
                    // flight from Spain to Germany now over France is listed but greyed.
                    if (flight.Prefile || (flight.DepCountryName != mSelectedCountry && flight.DestCountryName != mSelectedCountry))
                    {
                        foreach (DataGridViewCell cell in GridCountryFlights.Rows[GridCountryFlights.Rows.Count - 1].Cells)
                        {
                            cell.Style.ForeColor = Color.Gray;
                        }
                    }
                }
            }

            GridCountryFlights.Sort(GridCountryFlights.SortedColumn ?? GridCountryFlights.Columns["Callsign"],
                GridCountryFlights.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update grid title
            GrpCountryFlights.Text = string.Format("{0} - Flights ({1})", mSelectedCountry, GridCountryFlights.Rows.Count);
        }

        /// <summary>Repopulates the FIR controllers grid with latest QUAMERIO data</summary>
        void RepopulateFIRControllersGrid()
        {
            GridFirControllers.Rows.Clear();

            var atcCount = 0;
            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
                {
                    if (atc.Facility == Facility.Unknown) { continue; }

                    // Same UIR rule as the country grid, keyed by FIR code: non-UIR positions
                    // match on FirIcao, UIR positions on membership in UirFirIcaos.
                    if (!atc.IsUir && atc.FirIcao != mSelectedFir) { continue; }
                    if (atc.IsUir && !atc.UirFirIcaos.Contains(mSelectedFir)) { continue; }

                    GridFirControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName,
                        atc.Rating, atc.Facility, atc.PositionName, atc.TimeOnline);
                    if (atc.Facility != Facility.ATIS) { atcCount++; }
                }
            }

            GridFirControllers.Sort(GridFirControllers.SortedColumn ?? GridFirControllers.Columns["Callsign"],
                GridFirControllers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update grid title
            var firBoundary = mDataManager.Firs[mSelectedFir];
            // The unit label comes from the code's first letter: 'KZNY' or 'PAZA' gives ARTCC,
            // 'EGTT' gives FIR.
            var unitType = mSelectedFir.StartsWith("K") || mSelectedFir.StartsWith("P") ? "ARTCC" : "FIR";
            // Title reads code, boundary name, unit label and non-ATIS count, such as 'EGTT -
            // London FIR - Active Controllers (4)' when the boundary name is 'London'.
            GrpFirControllers.Text = string.Format("{0} - {1} {2} - Active Controllers ({3})", mSelectedFir, firBoundary.Name, unitType, atcCount);
        }

        /// <summary>Repopulates the FIR flights grid with latest QUAMERIO data</summary>
        void RepopulateFIRFlightsGrid()
        {
            GridFirFlights.Rows.Clear();

            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
                {
                    // Listed if within, departing from or arriving in the selected FIR. Rows are
                    // greyed below when prefiled or only passing through, the same rule as the
                    // country flights grid.
                    if (flight.WithinFirIcao != mSelectedFir && flight.DepFirIcao != mSelectedFir && flight.DestFirIcao != mSelectedFir) { continue; }

                    GridFirFlights.Rows.Add(flight.Callsign,
                        flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                        string.Format("{0}{1}{2}", flight.PlannedDep, flight.DepAirportName != "" ? " - " + flight.DepAirportName : "", flight.DepCountryName != "" ? " - " + flight.DepCountryName : ""),
                        string.Format("{0}{1}{2}", flight.PlannedDest, flight.DestAirportName != "" ? " - " + flight.DestAirportName : "", flight.DestCountryName != "" ? " - " + flight.DestCountryName : ""),
                        flight.Eta, flight.TimeOnline);

                    if (flight.Prefile || (flight.DepFirIcao != mSelectedFir && flight.DestFirIcao != mSelectedFir))
                    {
                        foreach (DataGridViewCell cell in GridFirFlights.Rows[GridFirFlights.Rows.Count - 1].Cells)
                        {
                            cell.Style.ForeColor = Color.Gray;
                        }
                    }
                }
            }

            GridFirFlights.Sort(GridFirFlights.SortedColumn ?? GridFirFlights.Columns["Callsign"],
                GridFirFlights.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update grid title
            var firBoundary = mDataManager.Firs[mSelectedFir];
            var unitType = mSelectedFir.StartsWith("K") || mSelectedFir.StartsWith("P") ? "ARTCC" : "FIR";
            GrpFirFlights.Text = string.Format("{0} - {1} {2} - Flights ({3})", mSelectedFir, firBoundary.Name, unitType, GridFirFlights.Rows.Count);
        }

        /// <summary>Repopulates the airport controllers grid with latest QUAMERIO data</summary>
        void RepopulateAirportControllersGrid()
        {
            GridAirportControllers.Rows.Clear();

            var atcCount = 0;
            // The airport's FIR is looked up once before the loop so centre and FSS positions
            // covering the airport can be matched. If GetAirport returns null, firIcao stays
            // empty.
            var airport = mDataManager.GetAirport(mSelectedAirport);
            var firIcao = "";
            if (airport != null) firIcao = airport.FirIcao;

            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
                {
                    if (atc.Facility == Facility.Unknown) { continue; }

                    // Neither airport code nor center/FSS in the airport's FIR => skip
                    if (atc.AirportCode != mSelectedAirport && ((atc.Facility != Facility.CTR && atc.Facility != Facility.FSS) || atc.FirIcao != firIcao)) { continue;}

                    // For an airport in FIR 'EGTT', a position whose AirportCode equals the
                    // selection and a CTR or FSS whose FirIcao is 'EGTT' are both listed. A CTR in
                    // another FIR, or a tower at another airport, is skipped.
                    GridAirportControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName,
                        atc.Rating, atc.Facility, atc.PositionName, atc.TimeOnline);
                    if (atc.Facility != Facility.ATIS) { atcCount++; }
                }
            }

            GridAirportControllers.Sort(GridAirportControllers.SortedColumn ?? GridAirportControllers.Columns["Callsign"],
                GridAirportControllers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update grid title
            GrpAirportControllers.Text = string.Format("{0} - {1} - Active Controllers ({2})", mSelectedAirport, mDataManager.GetAirportName(mSelectedAirport), atcCount);
        }

        /// <summary>Repopulates the airport departures grid with latest QUAMERIO data</summary>
        void RepopulateAirportDeparturesGrid()
        {
            GridAirportDepartures.Rows.Clear();

            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
                {
                    // Only flights whose planned departure equals the selected code are listed, so
                    // the route cell shows just the destination.
                    if (flight.PlannedDep != mSelectedAirport) { continue; }

                    GridAirportDepartures.Rows.Add(flight.Callsign,
                        flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                        string.Format("{0}{1}{2}", flight.PlannedDest, flight.DestAirportName != "" ? " - " + flight.DestAirportName : "", flight.DestCountryName != "" ? " - " + flight.DestCountryName : ""),
                        flight.Eta);

                    if (flight.Prefile)
                    {
                        foreach (DataGridViewCell cell in GridAirportDepartures.Rows[GridAirportDepartures.Rows.Count - 1].Cells)
                        {
                            cell.Style.ForeColor = Color.Gray;
                        }
                    }
                }
            }

            GridAirportDepartures.Sort(GridAirportDepartures.SortedColumn ?? GridAirportDepartures.Columns["Callsign"],
                GridAirportDepartures.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update grid title
            GrpAirportDepartures.Text = string.Format("{0} - {1} - Departures ({2})", mSelectedAirport, mDataManager.GetAirportName(mSelectedAirport), GridAirportDepartures.Rows.Count);
        }

        /// <summary>Repopulates the airport arrivals grid with latest QUAMERIO data</summary>
        void RepopulateAirportArrivalsGrid()
        {
            GridAirportArrivals.Rows.Clear();

            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
                {
                    // Only flights whose planned destination equals the selected code are listed,
                    // so the route cell shows just the origin.
                    if (flight.PlannedDest != mSelectedAirport) { continue; }

                    GridAirportArrivals.Rows.Add(flight.Callsign,
                        flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                        string.Format("{0}{1}{2}", flight.PlannedDep, flight.DepAirportName != "" ? " - " + flight.DepAirportName : "", flight.DepCountryName != "" ? " - " + flight.DepCountryName : ""),
                        flight.Eta);

                    if (flight.Prefile)
                    {
                        foreach (DataGridViewCell cell in GridAirportArrivals.Rows[GridAirportArrivals.Rows.Count - 1].Cells)
                        {
                            cell.Style.ForeColor = Color.Gray;
                        }
                    }
                }
            }

            // Arrivals fall back to the ETA column for sorting, unlike the other grids, which fall
            // back to Callsign.
            GridAirportArrivals.Sort(GridAirportArrivals.SortedColumn ?? GridAirportArrivals.Columns["ETA"],
                GridAirportArrivals.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update grid title
            GrpAirportArrivals.Text = string.Format("{0} - {1} - Arrivals ({2})", mSelectedAirport, mDataManager.GetAirportName(mSelectedAirport), GridAirportArrivals.Rows.Count);
        }

        /// <summary>Repopulates the filtered controllers grid with latest QUAMERIO data</summary>
        void RepopulateFilteredControllersGrid()
        {
            // With no filter selected the method returns before clearing, so the grid keeps the
            // rows from the last filter run.
            if (CboFilters.SelectedIndex == -1) { return; }
            var selectedFilter = CboFilters.SelectedItem as Filter;
            // A selected item that isn't a Filter takes the same early return.
            if (selectedFilter == null) { return; }
            GridFilteredControllers.Rows.Clear();

            var atcCount = 0;
            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
                {
                    // Matching is left entirely to the Filter. Unlike the other controllers grids,
                    // Facility.Unknown entries aren't skipped, so observers appear if the filter
                    // matches them, while only non-ATIS rows are counted.
                    if (!selectedFilter.Matches(atc)) { continue; }

                    GridFilteredControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName,
                        atc.Rating, atc.Facility, atc.PositionName, atc.TimeOnline);
                    if (atc.Facility != Facility.ATIS) { atcCount++; }
                }
            }

            GridFilteredControllers.Sort(GridFilteredControllers.SortedColumn ?? GridFilteredControllers.Columns["Callsign"],
                GridFilteredControllers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update grid title
            GrpFilteredControllers.Text = string.Format("Matching Controllers ({0})", atcCount);
        }

        /// <summary>
        /// Refills the matching-flights grid for the selected filter and keeps map highlights in
        /// step: all highlights are cleared, then each matching flight's callsign is highlighted as
        /// its row is added. As with the controllers version, no selected filter means an early
        /// return that leaves both the grid and the existing highlights as they were.
        /// </summary>
        void RepopulateFilteredFlightsGrid()
        {
            if (CboFilters.SelectedIndex == -1) { return; }
            var selectedFilter = CboFilters.SelectedItem as Filter;
            if (selectedFilter == null) { return; }
            GridFilteredFlights.Rows.Clear();
            mMapManager.ClearHighlightedFlights();

            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
                {
                    if (!selectedFilter.Matches(flight)) { continue; }

                    // Highlight the flight on the map
                    mMapManager.HighlightFlight(flight.Callsign);

                    GridFilteredFlights.Rows.Add(flight.Callsign,
                        flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                        string.Format("{0}{1}{2}", flight.PlannedDep, flight.DepAirportName != "" ? " - " + flight.DepAirportName : "", flight.DepCountryName != "" ? " - " + flight.DepCountryName : ""),
                        string.Format("{0}{1}{2}", flight.PlannedDest, flight.DestAirportName != "" ? " - " + flight.DestAirportName : "", flight.DestCountryName != "" ? " - " + flight.DestCountryName : ""),
                        flight.Eta, flight.TimeOnline);

                    if (flight.Prefile)
                    {
                        foreach (DataGridViewCell cell in GridFilteredFlights.Rows[GridFilteredFlights.Rows.Count - 1].Cells)
                        {
                            cell.Style.ForeColor = Color.Gray;
                        }
                    }
                }
            }

            GridFilteredFlights.Sort(GridFilteredFlights.SortedColumn ?? GridFilteredFlights.Columns["Callsign"],
                GridFilteredFlights.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Update grid title
            GrpFilteredFlights.Text = string.Format("Matching Flights ({0})", GridFilteredFlights.Rows.Count);
        }

        /// <summary>Repopulates the network servers grid with latest QUAMERIO data</summary>
        void RepopulateNetworkServersGrid()
        {
            // Clearing the rows wipes any ping values on screen, which is why stored results are
            // replayed after the sort below.
            GridNetworkServers.Rows.Clear();

            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (var ns in mSnapshotManager.CurrentSnapshot.NetworkServers.Values)
                {
                    // Each row gets id, name, location, address and connection count, then six
                    // empty cells that the ping display fills in later.
                    GridNetworkServers.Rows.Add(ns.Id, ns.Name, ns.Location, ns.Address,
                        ns.Connections, null, null, null, null, null, null);
                }

                // Sorting before the replay does not matter, because the replay finds rows by
                // address rather than by position.
                GridNetworkServers.Sort(GridNetworkServers.SortedColumn ?? GridNetworkServers.Columns[0],
                    GridNetworkServers.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

                // Repopulate ping values
                foreach (var address in mNetworkServerPingResults.Keys)
                {
                    // Replayed results go through ShowNetworkServerPingResult on the UI thread,
                    // which writes the same value back into the stored list and, for slot five,
                    // recomputes the average. The lock it takes there is on the same object and
                    // thread, which Monitor allows. For example, stored results 40, 60, -1 and two
                    // pending slots redraw P1 to P3 and leave P4, P5 and AvgPing empty.
                    var pingResults = mNetworkServerPingResults[address];
                    for (int i = 0; i < pingResults.Count; i++)
                    {
                        // Stored results are zero-based, while sequence numbers run from 1 to 5.
                        // Attempts still pending stay empty.
                        if (pingResults[i] != PING_PENDING)
                            ShowNetworkServerPingResult(address, i + 1, pingResults[i]);
                    }
                }
            }
        }

        /// <summary>Handles enter for search textbox</summary>
        void TxtJump_Enter(object sender, EventArgs e)
        {
            // Selecting all text on entry lets the next keystrokes replace the previous code.
            TxtJump.SelectAll();
        }

        /// <summary>Handles go jump button click</summary>
        void BtnGoJump_Click(object sender, EventArgs e)
        {
            // With more than one candidate match, the list opens for the user to choose instead of
            // jumping; with zero or one, the typed text is jumped to directly.
            if (LstJumpMatches.Items.Count > 1)
            {
                LstJumpMatches.Show();
                LstJumpMatches.SelectedIndex = 0;
                LstJumpMatches.Focus();
                return;
            }

            DoJump(TxtJump.Text, JumpType.Unknown);
        }

        /// <summary>Handles content click for network servers grid</summary>
        void DgNetworkServers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the header row, which is ignored.
            if (e.RowIndex == -1) { return; }

            // Only clicks in the first column start a ping round.
            if (e.ColumnIndex == 0)
            {
                // Clear any ping results
                lock (mSnapshotManager.CurrentSnapshot)
                {
                    // Clears P1 to P5 and AvgPing on the clicked row and resets their backgrounds
                    // to the grid's background colour, so values from an earlier round don't mix
                    // with the new one.
                    for (int i = 1; i <= 5; i++)
                    {
                        GridNetworkServers.Rows[e.RowIndex].Cells[string.Format("P{0}", i)].Value = null;
                        GridNetworkServers.Rows[e.RowIndex].Cells[string.Format("P{0}", i)].Style.BackColor = GridNetworkServers.BackgroundColor;
                    }

                    GridNetworkServers.Rows[e.RowIndex].Cells["AvgPing"].Value = null;
                    GridNetworkServers.Rows[e.RowIndex].Cells["AvgPing"].Style.BackColor = GridNetworkServers.BackgroundColor;
                }

                // Clicked on ping button - start ping thread
                var thread = new Thread(PingNetworkServer);
                // The address read from the row is the key for both the stored results and the row
                // lookup when results come back.
                var address = GridNetworkServers.Rows[e.RowIndex].Cells["Address"].Value.ToString();
                // The last round's results are dropped, so the new round's slots start pending.
                mNetworkServerPingResults.Remove(address);
                // The ping loop runs on its own thread, so five attempts of up to 2000 ms each
                // don't block the UI.
                thread.Start(address);
            }
        }

        /// <summary>Pings a network server</summary>
        void PingNetworkServer(object data)
        {
            // Runs on the worker thread started from the grid click; data is the server address
            // string passed to Start.
            var address = (string)data;

            // Set up options for our ping
            var pingOptions = new PingOptions();
            pingOptions.DontFragment = true;

            // Create a buffer of 32 bytes of data to be transmitted.
            var pingData = "Here's a ping from VATSpy for ya";
            // The payload string is 32 ASCII characters, giving the 32-byte buffer.
            var buffer = Encoding.ASCII.GetBytes(pingData);

            var pingSender = new Ping();
            // Five attempts run one after another with sequence numbers 1 to 5, and each result is
            // shown as soon as it arrives.
            for (int i = 1; i <= 5; i++)
            {
                PingReply reply = null;
                try
                {
                    // 2000 is the timeout in milliseconds for each attempt.
                    reply = pingSender.Send(address, 2000, buffer, pingOptions);
                }
                catch (Exception ex) when (ex is PingException || ex is SocketException)
                {
                    // No network, or an address that can't be resolved, fails the attempt (Mono
                    // throws the SocketException that Windows wraps in a PingException).
                }
                // Any non-success status, or an attempt that threw, is reported as -1, which the
                // display shows as '?' on red.
                if (reply != null && reply.Status == IPStatus.Success)
                {
                    ShowNetworkServerPingResult(address, i, (int)reply.RoundtripTime);
                }
                else
                {
                    ShowNetworkServerPingResult(address, i, -1);
                }
            }
            // The Ping object is disposed once all five attempts are done.
            pingSender.Dispose();
        }

        /// <summary>Shows a ping result for a network server in the grid</summary>
        void ShowNetworkServerPingResult(string address, int sequence, int result)
        {
            // Called from the ping thread, this re-runs itself on the UI thread through Invoke,
            // which waits for the update. So the worker sends its next ping only after the
            // previous result is shown.
            if (InvokeRequired)
            {
                Invoke(new Action<string, int, int>(ShowNetworkServerPingResult), new object[] { address, sequence, result });
                return;
            }

            // Add to results dictionary
            if (!mNetworkServerPingResults.ContainsKey(address))
            {
                // Each address gets five slots, one per attempt, pending until answered.
                mNetworkServerPingResults.Add(address, new List<int>() { PING_PENDING, PING_PENDING, PING_PENDING, PING_PENDING, PING_PENDING });
            }
            // Sequence numbers 1 to 5 map to indexes 0 to 4 in the stored list.
            mNetworkServerPingResults[address][sequence - 1] = result;

            lock (mSnapshotManager.CurrentSnapshot)
            {
                foreach (DataGridViewRow row in GridNetworkServers.Rows)
                {
                    // Rows are matched by address, and the break at the end means only the first
                    // matching row is updated.
                    if (row.Cells["Address"].Value.ToString() != address) { continue; }

                    var cell = row.Cells[string.Format("P{0}", sequence)];

                    if (result == -1)
                    {
                        cell.Value = "?";
                        cell.Style.BackColor = Color.Red;
                    }
                    else
                    {
                        cell.Value = result;
                        // Colour bands: below 100 ms green, 100 to 199 yellow, 200 or more red;
                        // for example, 150 gives yellow.
                        if (result < 100) cell.Style.BackColor = Color.LimeGreen;
                        else if (result < 200) cell.Style.BackColor = Color.Yellow;
                        else cell.Style.BackColor = Color.Red;
                    }

                    // The average is worked out only when the fifth result arrives, since attempts
                    // run in order and the fifth is the last.
                    if (sequence == 5)
                    {
                        // Calculate average and display
                        var total = 0;
                        var received = 0;
                        foreach (var res in mNetworkServerPingResults[address])
                        {
                            // Only values of zero or more count, so failed attempts (-1) are left
                            // out of both total and divisor. For example, 40, 60, -1, 80, -1 gives
                            // 180 / 3 = 60, shown green.
                            if (res >= 0)
                            {
                                total += res;
                                received++;
                            }
                        }

                        if (received > 0)
                        {
                            var average = total / (double)received;
                            // Convert.ToInt32 rounds to the nearest integer, with halves going to
                            // the even neighbour: 100.5 becomes 100 and 101.5 becomes 102.
                            var averageInt = Convert.ToInt32(average);
                            row.Cells["AvgPing"].Value = averageInt;
                            if (averageInt < 100) row.Cells["AvgPing"].Style.BackColor = Color.LimeGreen;
                            else if (averageInt < 200) row.Cells["AvgPing"].Style.BackColor = Color.Yellow;
                            else row.Cells["AvgPing"].Style.BackColor = Color.Red;
                        }
                        else
                        {
                            // When no attempt succeeded, the average shows '?' on red, the same as
                            // a single failed attempt.
                            row.Cells["AvgPing"].Value = "?";
                            row.Cells["AvgPing"].Style.BackColor = Color.Red;
                        }
                    }

                    break;
                }
            }
        }
    }
}
