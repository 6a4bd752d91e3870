/*
 * Runs the main window's toolbar toggles, jump box and data grids. Each toolbar toggle flips its
 * button, copies the new state into mConfig and redraws the map through mMapManager. The jump box
 * hands typed text to DoJump, which resolves it as a country prefix, airport, FIR or country name
 * and calls ShowCountry, ShowAirport or ShowFIR. Those store the choice in mSelectedCountry,
 * mSelectedAirport or mSelectedFir and rebuild the detail grids that filter on that field. Each
 * Repopulate method clears its grid, refills it from mSnapshotManager.CurrentSnapshot, re-sorts it
 * and writes a count into its group title, and RepopulateAllGrids runs them all on the UI thread.
 * Server pings run on a worker thread, five per address.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Ui.Map;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Steps back through the map's view history, then updates the previous/next buttons
        /// because the position in the history has just changed.
        /// </summary>
        private void BtnPreviousView_Click(object sender, EventArgs e)
        {
            mMapManager.ShowPreviousView();
            SetPrevNextViewButtonStates();
        }

        /// <summary>
        /// Mirror of the previous-view handler: moves forward in the view history, then updates the
        /// previous/next button states to match the new position.
        /// </summary>
        private void BtnNextView_Click(object sender, EventArgs e)
        {
            mMapManager.ShowNextView();
            SetPrevNextViewButtonStates();
        }

        /// <summary>
        /// Each show/hide handler below keeps the same order: flip the button, copy its new Checked
        /// value into the matching mConfig flag, recompute which toolbar buttons are enabled, then
        /// redraw with UpdateDisplay(false, false).
        /// </summary>
        private void BtnShowFlights_Click(object sender, EventArgs e)
        {
            BtnShowFlights.Checked = !BtnShowFlights.Checked;
            // The config flag always takes the button's state after the flip, so the two stay
            // equal after every click.
            mConfig.MapShowFlights = BtnShowFlights.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        private void BtnShowFlightCallsigns_Click(object sender, EventArgs e)
        {
            BtnShowFlightCallsigns.Checked = !BtnShowFlightCallsigns.Checked;
            mConfig.MapShowFlightCallsigns = BtnShowFlightCallsigns.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        private void BtnHighlightFiltered_Click(object sender, EventArgs e)
        {
            BtnHighlightFiltered.Checked = !BtnHighlightFiltered.Checked;
            mConfig.MapHighlightFiltered = BtnHighlightFiltered.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        private void BtnShowATC_Click(object sender, EventArgs e)
        {
            BtnShowAtc.Checked = !BtnShowAtc.Checked;
            mConfig.MapShowAtc = BtnShowAtc.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        private void BtnShowFIRs_Click(object sender, EventArgs e)
        {
            BtnShowFirs.Checked = !BtnShowFirs.Checked;
            mConfig.MapShowFirs = BtnShowFirs.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        private void BtnShowFirSectors_Click(object sender, EventArgs e)
        {
            BtnShowFirSectors.Checked = !BtnShowFirSectors.Checked;
            mConfig.MapShowFirSectors = BtnShowFirSectors.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        private void BtnShowFIRLabels_Click(object sender, EventArgs e)
        {
            BtnShowFirLabels.Checked = !BtnShowFirLabels.Checked;
            mConfig.MapShowFirLabels = BtnShowFirLabels.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        private void BtnShowStaffedAirports_Click(object sender, EventArgs e)
        {
            BtnShowStaffedAirports.Checked = !BtnShowStaffedAirports.Checked;
            mConfig.MapShowStaffedAirports = BtnShowStaffedAirports.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        private void BtnShowUnstaffedAirports_Click(object sender, EventArgs e)
        {
            BtnShowUnstaffedAirports.Checked = !BtnShowUnstaffedAirports.Checked;
            mConfig.MapShowUnstaffedAirports = BtnShowUnstaffedAirports.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        private void BtnShowInactiveAirports_Click(object sender, EventArgs e)
        {
            BtnShowInactiveAirports.Checked = !BtnShowInactiveAirports.Checked;
            mConfig.MapShowInactiveAirports = BtnShowInactiveAirports.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        private void BtnShowOpsCounts_Click(object sender, EventArgs e)
        {
            BtnShowOpsCounts.Checked = !BtnShowOpsCounts.Checked;
            mConfig.MapShowOpsCounts = BtnShowOpsCounts.Checked;
            SetToolbarEnabledStates();
            mMapManager.UpdateDisplay(false, false);
        }

        /// <summary>
        /// Clears the map markings and then redraws with the same UpdateDisplay(false, false) call
        /// that the toggle handlers use.
        /// </summary>
        private void BtnClearMapMarkings_Click(object sender, EventArgs e)
        {
            mMapManager.ClearMarkings();
            mMapManager.UpdateDisplay(false, false);
        }

        /// <summary>
        /// Key filter for the jump box. Some keys are handled here, some pass through to the text
        /// box, and every other key is suppressed at the end.
        /// </summary>
        private void TxtJump_KeyDown(object sender, KeyEventArgs e)
        {
            // While the match list is open, Down moves focus into the list and selects its first
            // entry when it has one. The early return keeps the key out of the checks below.
            if (LstJumpMatches.Visible && e.KeyCode == Keys.Down)
            {
                if (LstJumpMatches.Items.Count > 0)
                {
                    LstJumpMatches.SelectedIndex = 0;
                }
                LstJumpMatches.Focus();
                return;
            }

            // Return hides the match list and jumps to the typed text with JumpType.Unknown, so
            // DoJump tries each kind of code in turn. Suppressing the key press keeps the Return
            // out of the text box.
            if (e.KeyCode == Keys.Return)
            {
                LstJumpMatches.Hide();
                DoJump(TxtJump.Text, JumpType.Unknown);
                e.SuppressKeyPress = true;
                return;
            }

            // The letter keys A-Z pass through so the jump code can be typed, and every key not
            // allowed below is suppressed at the end.
            if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
            {
                return;
            }

            // The top-row digit keys 0-9 pass too; numeric keypad keys are other keys and fall
            // through to the suppression at the end.
            if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
            {
                return;
            }

            // Editing and caret keys pass through. Up and Down only get this far when the match
            // list is hidden, because the first check above catches Down while the list is shown.
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right
                || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Delete
                || e.KeyCode == Keys.Home || e.KeyCode == Keys.End)
            {
                return;
            }

            // Anything not allowed above is swallowed, such as punctuation, space and keypad
            // digits, so it never reaches the text.
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Resolves a code into a country, airport or FIR view. With a known type only that kind is
        /// checked. With JumpType.Unknown each kind is tried in a fixed order. A failed lookup
        /// shows a warning box whose wording matches the kind that was expected.
        /// </summary>
        private void DoJump(string code, JumpType type)
        {
            // Text shorter than two characters returns at once with no warning and no change to
            // the saved jump code.
            if (code.Length < 2)
            {
                return;
            }
            var success = false;
            switch (type)
            {
                case JumpType.CountryCode:
                    // A country code must be exactly two characters, and GetCountryName must give
                    // a non-empty name. That name, not the code, is passed on, so the tab title
                    // shows the full country name.
                    if (code.Length == 2 && mDataManager.GetCountryName(code) != "")
                    {
                        success = true;
                        ShowCountry(mDataManager.GetCountryName(code), true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter a country's airport prefix.", "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;
                case JumpType.CountryName:
                    // In this case the text is the full country name, and it is checked directly
                    // against the Countries keys.
                    if (mDataManager.Countries.ContainsKey(code))
                    {
                        success = false;
                        ShowCountry(code, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown country name.", "Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                    break;
                case JumpType.Airport:
                    if (mDataManager.Airports.ContainsKey(code))
                    {
                        success = true;
                        // The typed text is the dictionary key, but ShowAirport receives the
                        // entry's own Icao, which is also what the airport tab title shows.
                        ShowAirport(mDataManager.Airports[code].Icao, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter an airport code.", "Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                    break;
                case JumpType.FIR:
                    // FIR codes are checked against FirBoundaries. The FIR grids later read the
                    // name from mDataManager.Firs with the same code.
                    if (mDataManager.FirBoundaries.ContainsKey(code))
                    {
                        success = true;
                        ShowFIR(code, true);
                    }
                    else
                    {
                        MessageBox.Show("Unknown code. Please enter an FIR/ARTCC code.", "Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                    break;
                case JumpType.Unknown:
                    // For an untyped code the first match wins, in this order: two-character
                    // country prefix, airport key, FIR boundary key, full country name. A
                    // two-character code that is both a country prefix and an airport key
                    // therefore opens the country.
                    if (code.Length == 2 && mDataManager.GetCountryName(code) != "")
                    {
                        success = true;
                        ShowCountry(mDataManager.GetCountryName(code), true);
                    }
                    else if (mDataManager.Airports.ContainsKey(code))
                    {
                        success = true;
                        ShowAirport(mDataManager.Airports[code].Icao, true);
                    }
                    else if (mDataManager.FirBoundaries.ContainsKey(code))
                    {
                        success = true;
                        ShowFIR(code, true);
                    }
                    else if (mDataManager.Countries.ContainsKey(code))
                    {
                        success = false;
                        ShowCountry(code, true);
                    }
                    else
                    {
                        MessageBox.Show(
                            "Unknown code. Please enter an airport/FIR/ARTCC code, or a country's airport prefix.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;
            }
            // Only a successful lookup updates LastSelectedJumpCode, so a failed jump leaves the
            // previous code saved.
            if (success)
            {
                mConfig.LastSelectedJumpCode = code;
            }
        }

        /// <summary>
        /// An empty name returns before anything changes, so the previous selection, tab title and
        /// grids stay as they were.
        /// </summary>
        private void ShowCountry(string country, bool selectTab)
        {
            if (country == "")
            {
                return;
            }
            mConfig.LastViewedCountry = country;
            // The selection field must be set before the two grids are rebuilt, because both
            // country Repopulate methods filter on mSelectedCountry and use it in their titles.
            // With selectTab false the tab is refreshed without being brought to the front.
            mSelectedCountry = country;
            TabPageCountry.Text = "Country Details - " + country;
            RepopulateCountryControllersGrid();
            RepopulateCountryFlightsGrid();
            if (selectTab)
            {
                TabControlMain.SelectTab(TabPageCountry);
            }
        }

        /// <summary>
        /// Same steps as ShowCountry for a FIR. mSelectedFir is set before the FIR grids are
        /// rebuilt, because they filter on it and look it up in mDataManager.Firs for the title.
        /// </summary>
        private void ShowFIR(string firICAO, bool selectTab)
        {
            if (firICAO == "")
            {
                return;
            }
            mConfig.LastViewedFir = firICAO;
            mSelectedFir = firICAO;
            TabPageFir.Text = "FIR/ARTCC Details - " + firICAO;
            RepopulateFIRControllersGrid();
            RepopulateFIRFlightsGrid();
            if (selectTab)
            {
                TabControlMain.SelectTab(TabPageFir);
            }
        }

        /// <summary>
        /// Same steps for an airport. mSelectedAirport is set first, then the controllers,
        /// departures and arrivals grids are rebuilt, since all three filter on it.
        /// </summary>
        private void ShowAirport(string airportICAO, bool selectTab)
        {
            if (airportICAO == "")
            {
                return;
            }
            mConfig.LastViewedAirport = airportICAO;
            mSelectedAirport = airportICAO;
            TabPageAirport.Text = "Airport Details - " + airportICAO;
            RepopulateAirportControllersGrid();
            RepopulateAirportDeparturesGrid();
            RepopulateAirportArrivalsGrid();
            if (selectTab)
            {
                TabControlMain.SelectTab(TabPageAirport);
            }
        }

        /// <summary>
        /// When called from a worker thread, this method re-runs itself through Invoke. Invoke
        /// blocks the caller until the UI thread has finished every rebuild, and the grids
        /// themselves are only touched on the UI thread.
        /// </summary>
        private void RepopulateAllGrids()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() => RepopulateAllGrids()));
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
        /// Lists every non-observer connection. ATIS rows are shown but not counted, so the title
        /// can show fewer than the rows: ten rows with two ATIS read "Active Controllers (8)".
        /// </summary>
        private void RepopulateControllersGrid()
        {
            GridControllers.Rows.Clear();
            var controllerCount = 0;
            foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
            {
                // Observers are left out here because RepopulateObserversGrid lists them
                // separately.
                if (atc.Facility == Facility.OBS)
                {
                    continue;
                }
                GridControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName, atc.Rating,
                    atc.Facility, atc.PositionName,
                    atc.TimeOnline);
                if (atc.Facility != Facility.ATIS)
                {
                    controllerCount += 1;
                }
            }
            // Re-sorting keeps the user's chosen column and direction across refills. When no
            // column is sorted yet, SortedColumn is null and Callsign is used. Any SortOrder other
            // than Ascending, including None, maps to Descending.
            GridControllers.Sort(GridControllers.SortedColumn ?? GridControllers.Columns["Callsign"],
                GridControllers.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            GrpControllers.Text = $"Active Controllers ({controllerCount})";
        }

        /// <summary>
        /// The reverse of the controllers filter: only OBS entries are kept, so each ATC entry
        /// lands in exactly one of the two grids.
        /// </summary>
        private void RepopulateObserversGrid()
        {
            GridObservers.Rows.Clear();
            foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
            {
                if (atc.Facility != Facility.OBS)
                {
                    continue;
                }
                GridObservers.Rows.Add(atc.Callsign, atc.RealName, atc.Rating, atc.TimeOnline);
            }
            GridObservers.Sort(GridObservers.SortedColumn ?? GridObservers.Columns["Callsign"],
                GridObservers.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            // Every observer row counts, so the row count serves directly as the title count.
            GrpObservers.Text = $"Observers ({GridObservers.Rows.Count})";
        }

        /// <summary>
        /// Lists every flight in the snapshot. The departure and destination cells join the code,
        /// airport name and country name with " - ", and each name is added only when it is
        /// non-empty.
        /// </summary>
        private void RepopulateFlightsGrid()
        {
            GridFlights.Rows.Clear();
            foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
            {
                // Prefiled flights show "(Prefiled by CID n)" in place of a pilot name. A
                // departure with an empty airport name but a known country reads "CODE - Country".
                GridFlights.Rows.Add(flight.Callsign, flight.Equipment,
                    flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                    mSnapshotManager.CurrentSnapshot.GetPilotRatingLongName(flight.PilotRating),
                    $"{flight.PlannedDep}{(flight.DepAirportName != "" ? " - " + flight.DepAirportName : "")}{(flight.DepCountryName != "" ? " - " + flight.DepCountryName : "")}",
                    $"{flight.PlannedDest}{(flight.DestAirportName != "" ? " - " + flight.DestAirportName : "")}{(flight.DestCountryName != "" ? " - " + flight.DestCountryName : "")}",
                    flight.Eta, flight.TimeOnline);
                // Prefiled rows are greyed. The row just added is the last row, and each of its
                // cells gets a gray fore colour.
                if (!flight.Prefile)
                {
                    continue;
                }
                foreach (DataGridViewCell cell in GridFlights.Rows[GridFlights.Rows.Count - 1].Cells)
                {
                    cell.Style.ForeColor = Color.Gray;
                }
            }
            GridFlights.Sort(GridFlights.SortedColumn ?? GridFlights.Columns["Callsign"],
                GridFlights.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            GrpFlights.Text = $"All Flights ({GridFlights.Rows.Count})";
        }

        /// <summary>
        /// Country controllers, with observers excluded and ATIS shown but not counted, just as in
        /// the main controllers grid.
        /// </summary>
        private void RepopulateCountryControllersGrid()
        {
            GridCountryControllers.Rows.Clear();
            var controllerCount = 0;
            foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
            {
                if (atc.Facility == Facility.OBS)
                {
                    continue;
                }
                // Non-UIR positions match on CountryName. UIR positions match when UirCountryNames
                // contains the selected country, so one UIR position can appear under several
                // countries.
                if ((!atc.IsUir && atc.CountryName != mSelectedCountry) ||
                    (atc.IsUir && !atc.UirCountryNames.Contains(mSelectedCountry)))
                {
                    continue;
                }
                GridCountryControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName, atc.Rating,
                    atc.Facility, atc.PositionName,
                    atc.TimeOnline);
                if (atc.Facility != Facility.ATIS)
                {
                    controllerCount += 1;
                }
            }
            GridCountryControllers.Sort(GridCountryControllers.SortedColumn ?? GridCountryControllers.Columns["Callsign"],
                GridCountryControllers.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            GrpCountryControllers.Text = $"{mSelectedCountry} - Active Controllers ({controllerCount})";
        }

        private void RepopulateCountryFlightsGrid()
        {
            GridCountryFlights.Rows.Clear();
            // A flight is listed when it is within the selected country, departs from it or
            // arrives in it. One of the three is enough.
            foreach (Flight flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
            {
                if (flight.WithinCountry != mSelectedCountry && flight.DepCountryName != mSelectedCountry &&
                    flight.DestCountryName != mSelectedCountry)
                {
                    continue;
                }
                GridCountryFlights.Rows.Add(flight.Callsign, flight.Equipment,
                    flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                    mSnapshotManager.CurrentSnapshot.GetPilotRatingLongName(flight.PilotRating),
                    $"{flight.PlannedDep}{(flight.DepAirportName != "" ? " - " + flight.DepAirportName : "")}{(flight.DepCountryName != "" ? " - " + flight.DepCountryName : "")}",
                    $"{flight.PlannedDest}{(flight.DestAirportName != "" ? " - " + flight.DestAirportName : "")}{(flight.DestCountryName != "" ? " - " + flight.DestCountryName : "")}",
                    flight.Eta, flight.TimeOnline);
                // A row keeps normal colour only when the flight is not prefiled and departs from
                // or arrives in the country. Prefiled flights and flights only passing through are
                // greyed: a flight between two other countries, now within the selected one, is
                // grey.
                if (!flight.Prefile && (flight.DepCountryName == mSelectedCountry ||
                    flight.DestCountryName == mSelectedCountry))
                {
                    continue;
                }
                foreach (DataGridViewCell cell in GridCountryFlights.Rows[GridCountryFlights.Rows.Count - 1].Cells)
                {
                    cell.Style.ForeColor = Color.Gray;
                }
            }
            GridCountryFlights.Sort(GridCountryFlights.SortedColumn ?? GridCountryFlights.Columns["Callsign"],
                GridCountryFlights.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            GrpCountryFlights.Text = $"{mSelectedCountry} - Flights ({GridCountryFlights.Rows.Count})";
        }

        /// <summary>
        /// Same steps as the country controllers grid, keyed on the FIR code instead of the country
        /// name.
        /// </summary>
        private void RepopulateFIRControllersGrid()
        {
            GridFirControllers.Rows.Clear();
            var controllerCount = 0;
            foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
            {
                if (atc.Facility == Facility.OBS)
                {
                    continue;
                }
                // Non-UIR positions must have FirIcao equal to the selected FIR. UIR positions
                // match when UirFirIcaos contains it, so a UIR entry can appear under each FIR it
                // spans.
                if ((!atc.IsUir && atc.FirIcao != mSelectedFir) ||
                    (atc.IsUir && !atc.UirFirIcaos.Contains(mSelectedFir)))
                {
                    continue;
                }
                GridFirControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName, atc.Rating,
                    atc.Facility, atc.PositionName,
                    atc.TimeOnline);
                if (atc.Facility != Facility.ATIS)
                {
                    controllerCount += 1;
                }
            }
            GridFirControllers.Sort(GridFirControllers.SortedColumn ?? GridFirControllers.Columns["Callsign"],
                GridFirControllers.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            // The FIR's display name comes from mDataManager.Firs, indexed by the selected code.
            var fir = mDataManager.Firs[mSelectedFir];
            // The label depends only on the first letter: a code starting with K or P gives
            // "ARTCC", any other gives "FIR". A K code reads "KXXX - Name ARTCC - Active
            // Controllers (n)".
            var facility = mSelectedFir.StartsWith("K") || mSelectedFir.StartsWith("P") ? "ARTCC" : "FIR";
            GrpFirControllers.Text =
                $"{mSelectedFir} - {fir.Name} {facility} - Active Controllers ({controllerCount})";
        }

        private void RepopulateFIRFlightsGrid()
        {
            GridFirFlights.Rows.Clear();
            foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
            {
                // A flight is listed when it is within the FIR, departs from it or arrives in it.
                if (flight.WithinFirIcao != mSelectedFir && flight.DepFirIcao != mSelectedFir &&
                    flight.DestFirIcao != mSelectedFir)
                {
                    continue;
                }
                GridFirFlights.Rows.Add(flight.Callsign, flight.Equipment,
                    flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                    mSnapshotManager.CurrentSnapshot.GetPilotRatingLongName(flight.PilotRating),
                    $"{flight.PlannedDep}{(flight.DepAirportName != "" ? " - " + flight.DepAirportName : "")}{(flight.DepCountryName != "" ? " - " + flight.DepCountryName : "")}",
                    $"{flight.PlannedDest}{(flight.DestAirportName != "" ? " - " + flight.DestAirportName : "")}{(flight.DestCountryName != "" ? " - " + flight.DestCountryName : "")}",
                    flight.Eta, flight.TimeOnline);
                // As in the country grid, only non-prefiled flights that depart from or arrive in
                // this FIR keep normal colour. Prefiled flights and flights only passing through
                // are greyed.
                if (!flight.Prefile && (flight.DepFirIcao == mSelectedFir || flight.DestFirIcao == mSelectedFir))
                {
                    continue;
                }
                foreach (DataGridViewCell cell in GridFirFlights.Rows[GridFirFlights.Rows.Count - 1].Cells)
                {
                    cell.Style.ForeColor = Color.Gray;
                }
            }
            GridFirFlights.Sort(GridFirFlights.SortedColumn ?? GridFirFlights.Columns["Callsign"],
                GridFirFlights.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            var fir = mDataManager.Firs[mSelectedFir];
            var facility = mSelectedFir.StartsWith("K") || mSelectedFir.StartsWith("P") ? "ARTCC" : "FIR";
            GrpFirFlights.Text = $"{mSelectedFir} - {fir.Name} {facility} - Flights ({GridFirFlights.Rows.Count})";
        }

        private void RepopulateAirportControllersGrid()
        {
            GridAirportControllers.Rows.Clear();
            var controllerCount = 0;
            // The airport's FIR is looked up so that en-route positions covering the airport can
            // be listed too. With no airport record, firIcao stays empty.
            var airport = mDataManager.GetAirport(mSelectedAirport);
            var firIcao = "";
            if (airport != null)
            {
                firIcao = airport.FirIcao;
            }
            foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
            {
                if (atc.Facility == Facility.OBS)
                {
                    continue;
                }
                // A position is kept when its AirportCode is the selected airport, or when it is
                // CTR or FSS and its FirIcao equals the airport's FIR. A tower at another airport
                // is skipped, while a CTR in the same FIR is kept.
                if (atc.AirportCode != mSelectedAirport &&
                    ((atc.Facility != Facility.CTR && atc.Facility != Facility.FSS) || atc.FirIcao != firIcao))
                {
                    continue;
                }
                GridAirportControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName, atc.Rating,
                    atc.Facility, atc.PositionName,
                    atc.TimeOnline);
                if (atc.Facility != Facility.ATIS)
                {
                    controllerCount += 1;
                }
            }
            GridAirportControllers.Sort(GridAirportControllers.SortedColumn ?? GridAirportControllers.Columns["Callsign"],
                GridAirportControllers.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            // The airport name in the title comes from GetAirportName, so the title is built even
            // when GetAirport returned null above.
            GrpAirportControllers.Text =
                $"{mSelectedAirport} - {mDataManager.GetAirportName(mSelectedAirport)} - Active Controllers ({controllerCount})";
        }

        private void RepopulateAirportDeparturesGrid()
        {
            GridAirportDepartures.Rows.Clear();
            foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
            {
                // Departures match only on the planned departure code. The row shows the
                // destination and ETA but no time-online cell, so it has fewer columns than the
                // flight grids.
                if (flight.PlannedDep != mSelectedAirport)
                {
                    continue;
                }
                GridAirportDepartures.Rows.Add(flight.Callsign, flight.Equipment,
                    flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                    mSnapshotManager.CurrentSnapshot.GetPilotRatingLongName(flight.PilotRating),
                    $"{flight.PlannedDest}{(flight.DestAirportName != "" ? " - " + flight.DestAirportName : "")}{(flight.DestCountryName != "" ? " - " + flight.DestCountryName : "")}",
                    flight.Eta);
                // Prefiled departures are greyed. Non-prefiled ones keep their normal colour.
                if (!flight.Prefile)
                {
                    continue;
                }
                foreach (DataGridViewCell cell in GridAirportDepartures.Rows[GridAirportDepartures.Rows.Count - 1].Cells)
                {
                    cell.Style.ForeColor = Color.Gray;
                }
            }
            GridAirportDepartures.Sort(GridAirportDepartures.SortedColumn ?? GridAirportDepartures.Columns["Callsign"],
                GridAirportDepartures.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            GrpAirportDepartures.Text =
                $"{mSelectedAirport} - {mDataManager.GetAirportName(mSelectedAirport)} - Departures ({GridAirportDepartures.Rows.Count})";
        }

        private void RepopulateAirportArrivalsGrid()
        {
            GridAirportArrivals.Rows.Clear();
            foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
            {
                // Arrivals match only on the planned destination code, and the row shows where
                // each flight comes from.
                if (flight.PlannedDest != mSelectedAirport)
                {
                    continue;
                }
                GridAirportArrivals.Rows.Add(flight.Callsign, flight.Equipment,
                    flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                    mSnapshotManager.CurrentSnapshot.GetPilotRatingLongName(flight.PilotRating),
                    $"{flight.PlannedDep}{(flight.DepAirportName != "" ? " - " + flight.DepAirportName : "")}{(flight.DepCountryName != "" ? " - " + flight.DepCountryName : "")}",
                    flight.Eta);
                if (!flight.Prefile)
                {
                    continue;
                }
                foreach (DataGridViewCell cell in GridAirportArrivals.Rows[GridAirportArrivals.Rows.Count - 1].Cells)
                {
                    cell.Style.ForeColor = Color.Gray;
                }
            }
            // Unlike the other grids, arrivals fall back to the ETA column when the user has not
            // sorted.
            GridAirportArrivals.Sort(GridAirportArrivals.SortedColumn ?? GridAirportArrivals.Columns["ETA"],
                GridAirportArrivals.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            GrpAirportArrivals.Text =
                $"{mSelectedAirport} - {mDataManager.GetAirportName(mSelectedAirport)} - Arrivals ({GridAirportArrivals.Rows.Count})";
        }

        private void RepopulateFilteredControllersGrid()
        {
            // With nothing selected, or an item that isn't a Filter, the method returns before
            // clearing, so the grid keeps its previous rows.
            if (CboFilters.SelectedIndex == -1)
            {
                return;
            }
            var filter = CboFilters.SelectedItem as Filter;
            if (filter == null)
            {
                return;
            }
            GridFilteredControllers.Rows.Clear();
            var count = 0;
            foreach (var atc in mSnapshotManager.CurrentSnapshot.Atc.Values)
            {
                // Each controller, observers included, is tested against the selected filter. Only
                // ATIS rows are left out of the count.
                if (!filter.Matches(atc))
                {
                    continue;
                }
                GridFilteredControllers.Rows.Add(atc.Callsign, atc.Frequency, atc.RealName, atc.Rating,
                    atc.Facility, atc.PositionName,
                    atc.TimeOnline);
                if (atc.Facility != Facility.ATIS)
                {
                    count += 1;
                }
            }
            GridFilteredControllers.Sort(GridFilteredControllers.SortedColumn ?? GridFilteredControllers.Columns["Callsign"],
                GridFilteredControllers.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            GrpFilteredControllers.Text = $"Matching Controllers ({count})";
        }

        private void RepopulateFilteredFlightsGrid()
        {
            // Same guards as the controllers version. An early return also leaves the map's
            // highlighted flights untouched.
            if (CboFilters.SelectedIndex == -1)
            {
                return;
            }
            var filter = CboFilters.SelectedItem as Filter;
            if (filter == null)
            {
                return;
            }
            GridFilteredFlights.Rows.Clear();
            // Map highlights are cleared and rebuilt in the same pass as the grid, so the
            // highlighted flights are exactly the listed rows.
            mMapManager.ClearHighlightedFlights();
            foreach (var flight in mSnapshotManager.CurrentSnapshot.Flights.Values)
            {
                if (!filter.Matches(flight))
                {
                    continue;
                }
                mMapManager.HighlightFlight(flight.Callsign);
                GridFilteredFlights.Rows.Add(flight.Callsign, flight.Equipment,
                    flight.Prefile ? "(Prefiled by CID " + flight.Cid + ")" : flight.RealName,
                    mSnapshotManager.CurrentSnapshot.GetPilotRatingLongName(flight.PilotRating),
                    $"{flight.PlannedDep}{(flight.DepAirportName != "" ? " - " + flight.DepAirportName : "")}{(flight.DepCountryName != "" ? " - " + flight.DepCountryName : "")}",
                    $"{flight.PlannedDest}{(flight.DestAirportName != "" ? " - " + flight.DestAirportName : "")}{(flight.DestCountryName != "" ? " - " + flight.DestCountryName : "")}",
                    flight.Eta, flight.TimeOnline);
                if (!flight.Prefile)
                {
                    continue;
                }
                foreach (DataGridViewCell cell in GridFilteredFlights.Rows[GridFilteredFlights.Rows.Count - 1].Cells)
                {
                    cell.Style.ForeColor = Color.Gray;
                }
            }
            GridFilteredFlights.Sort(GridFilteredFlights.SortedColumn ?? GridFilteredFlights.Columns["Callsign"],
                GridFilteredFlights.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            GrpFilteredFlights.Text = $"Matching Flights ({GridFilteredFlights.Rows.Count})";
        }

        /// <summary>
        /// Rebuilds the server list, then puts back any ping results already gathered, because
        /// Rows.Clear drops the old ping cells.
        /// </summary>
        private void RepopulateNetworkServersGrid()
        {
            GridNetworkServers.Rows.Clear();
            foreach (var server in mSnapshotManager.CurrentSnapshot.NetworkServers.Values)
            {
                // Five server fields are followed by six nulls for the ping cells, the same count
                // as the P1–P5 and AvgPing cells the click handler clears.
                GridNetworkServers.Rows.Add(server.Id, server.Name, server.Location, server.Address,
                    server.Connections, null, null, null, null, null, null);
            }
            // With no sort chosen, the first column is the default, sorted by the same direction
            // rule as the other grids.
            GridNetworkServers.Sort(GridNetworkServers.SortedColumn ?? GridNetworkServers.Columns[0],
                GridNetworkServers.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending);
            // Results are replayed per address after sorting, so they land on the rows as they are
            // now ordered.
            foreach (var address in mNetworkServerPingResults.Keys)
            {
                var results = mNetworkServerPingResults[address];
                for (var i = 0; i < results.Count; i += 1)
                {
                    // Result index i in the list is shown in column i + 1, because ping columns
                    // are numbered from 1. Pings still pending stay empty.
                    if (results[i] != PING_PENDING)
                        ShowNetworkServerPingResult(address, i + 1, results[i]);
                }
            }
        }

        /// <summary>
        /// Selects all text on entry, so typing replaces the previous code.
        /// </summary>
        private void TxtJump_Enter(object sender, EventArgs e)
        {
            TxtJump.SelectAll();
        }

        /// <summary>
        /// When more than one match is listed, the button opens the list with its first entry
        /// selected instead of jumping. With zero or one match it jumps with the typed text.
        /// </summary>
        private void BtnGoJump_Click(object sender, EventArgs e)
        {
            if (LstJumpMatches.Items.Count > 1)
            {
                LstJumpMatches.Show();
                LstJumpMatches.SelectedIndex = 0;
                LstJumpMatches.Focus();
                return;
            }
            DoJump(TxtJump.Text, JumpType.Unknown);
        }

        private void DgNetworkServers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks come with RowIndex -1 and are ignored. Only clicks in column 0 start a
            // ping round.
            if (e.RowIndex == -1)
            {
                return;
            }
            if (e.ColumnIndex == 0)
            {
                // Empties the five ping cells and the average cell and resets their background to
                // the grid's background colour before the new round.
                for (var i = 1; i <= 5; i += 1)
                {
                    GridNetworkServers.Rows[e.RowIndex].Cells["P" + i].Value = null;
                    GridNetworkServers.Rows[e.RowIndex].Cells["P" + i].Style.BackColor = GridNetworkServers.BackgroundColor;
                }
                GridNetworkServers.Rows[e.RowIndex].Cells["AvgPing"].Value = null;
                GridNetworkServers.Rows[e.RowIndex].Cells["AvgPing"].Style.BackColor = GridNetworkServers.BackgroundColor;
                // Pinging runs on its own thread, because one round can block for up to five 2000
                // ms timeouts, ten seconds in all.
                var thread = new Thread(PingNetworkServer);
                // The address is read from the row's Address cell, and the same string keys
                // mNetworkServerPingResults and is passed to the worker.
                var address = GridNetworkServers.Rows[e.RowIndex].Cells["Address"].Value.ToString();
                // The last round's results are dropped, so the new round's slots start pending.
                mNetworkServerPingResults.Remove(address);
                // The old results are removed before the thread starts, so the new round never
                // sees stale entries.
                thread.Start(address);
            }
        }

        /// <summary>
        /// Worker for one address. It sends five echo requests in turn and reports each one as ping
        /// column i, from 1 to 5, with the round-trip milliseconds, or -1 when the ping fails.
        /// </summary>
        private void PingNetworkServer(object data)
        {
            var address = (string) data;
            // DontFragment asks for the request to be sent unfragmented.
            var pingOptions = new PingOptions
            {
                DontFragment = true
            };
            var pingSender = new Ping();
            const string pingData = "Here's a ping from VATSpy for ya";
            // The payload is the ASCII bytes of the fixed text, and the same buffer is reused for
            // all five requests.
            var buffer = Encoding.ASCII.GetBytes(pingData);
            for (var i = 1; i <= 5; i += 1)
            {
                PingReply pingReply = null;
                try
                {
                    // Send blocks for up to 2000 ms per attempt. A thrown PingException or
                    // SocketException leaves pingReply null.
                    pingReply = pingSender.Send(address, 2000, buffer, pingOptions);
                }
                catch (Exception ex) when (ex is PingException || ex is SocketException)
                {
                    // No network, or an address that can't be resolved, fails the ping (Mono
                    // throws the SocketException that Windows wraps in a PingException).
                }
                // Only IPStatus.Success counts. A timeout, an unreachable host or a null reply
                // from a caught exception is reported as -1.
                if (pingReply != null && pingReply.Status == IPStatus.Success)
                {
                    // RoundtripTime is a long in milliseconds and is narrowed to int for display.
                    ShowNetworkServerPingResult(address, i, (int) pingReply.RoundtripTime);
                }
                else
                {
                    ShowNetworkServerPingResult(address, i, -1);
                }
            }
            // The Ping is disposed once, after all five attempts have been reported.
            pingSender.Dispose();
        }
    }
}
