/*
 * Builds the column layouts for the controller, flight, airport and network-server tables of the
 * main form, formats their cells through one shared CellFormatting handler, and handles the
 * toolbar buttons and the jump text box. Each grid builder walks parallel arrays of column names,
 * fill weights and minimum widths, adds one text column per entry, centres some columns,
 * subscribes Grid_CellFormatting and sorts the grid. Grid_CellFormatting chooses its formatting by
 * column Name, so the names used in the builders must match its case labels exactly. Most toolbar
 * toggles flip the button's Checked state, store it in VATSpyConfig, refresh the toolbar enabled
 * states and redraw the map through MapManager.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VATSpy
{
    /// <summary>
    /// The main application form.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds the Countries grid columns.
        /// </summary>
        private void BuildCountryControllersGridColumns()
        {
            // The three arrays are parallel: entry i of each describes the same column. FillWeight
            // gives each column a share of the width relative to the others when the grid fills
            // its width. These weights sum to 66, so Name and Position each get 25/66 (about 38%),
            // and Rating gets about 3%, raised to its 50-pixel minimum when that is too narrow.
            DataGridViewColumn col;
            string[] names =        { "Callsign", "Frequency", "Name", "Rating", "Facility", "Position", "Time Online" };
            float[] fillWeights =   { 5, 3, 25, 2, 2, 25, 4 };
            int[] minWidths =       { 85, 60, 150, 50, 50, 150, 90 };

            // The loop runs over names.Length and indexes the other arrays with the same i, so
            // every array must have at least as many entries as names, or an
            // IndexOutOfRangeException is thrown.
            for (int i = 0; i < names.Length; i++)
            {
                // Name and HeaderText get the same string. Name is the key for the Columns["..."]
                // lookups below and for the switch in Grid_CellFormatting, so renaming a column
                // here changes how its cells are formatted.
                col = new DataGridViewTextBoxColumn();
                col.Name = names[i];
                col.HeaderText = names[i];
                col.FillWeight = fillWeights[i];
                col.MinimumWidth = minWidths[i];
                dgCountryControllers.Columns.Add(col);
            }

            // Header cells and body cells have separate styles, so each centred column sets both.
            // The CellTemplate style is what cells of rows added afterwards start from.
            dgCountryControllers.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgCountryControllers.Columns["Frequency"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgCountryControllers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgCountryControllers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Rating cells use an 8-point Courier New font, so rating text has equal-width
            // characters.
            dgCountryControllers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8);
            dgCountryControllers.Columns["Facility"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgCountryControllers.Columns["Facility"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgCountryControllers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgCountryControllers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
  
            // The handler is added with +=, so this builder must run only once per grid. A second
            // call would add a second set of columns and subscribe the handler a second time.
            dgCountryControllers.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            // Sorts by callsign ascending and makes Callsign the grid's sorted column.
            dgCountryControllers.Sort(dgCountryControllers.Columns["Callsign"], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Builds the Country Flights grid columns.
        /// </summary>
        private void BuildCountryFlightsGridColumns()
        {
            // Flight grids have six columns with weights summing to 84, so each airport column
            // gets 30/84 (about 36%) of the filled width. A minimum of 70 pixels keeps ETA
            // readable.
            DataGridViewColumn col;
            string[] names =        { "Callsign", "Name", "Departure Airport", "Destination Airport", "ETA", "Time Online" };
            float[] fillWeights =   { 2, 15, 30, 30, 3, 4 };
            int[] minWidths =       { 65, 120, 150, 150, 70 , 90 };

            for (int i = 0; i < names.Length; i++)
            {
                col = new DataGridViewTextBoxColumn();
                col.Name = names[i];
                col.HeaderText = names[i];
                col.FillWeight = fillWeights[i];
                col.MinimumWidth = minWidths[i];
                dgCountryFlights.Columns.Add(col);
            }

            dgCountryFlights.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgCountryFlights.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgCountryFlights.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgCountryFlights.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // ETA and Time Online cells in this grid are formatted by Grid_CellFormatting.
            dgCountryFlights.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            dgCountryFlights.Sort(dgCountryFlights.Columns["Callsign"], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Builds the FIR Controllers grid columns.
        /// </summary>
        private void BuildFIRControllersGridColumns()
        {
            // Same seven-column layout as the country controllers grid. The two grids share
            // Grid_CellFormatting, so both must keep the Rating and Time Online names.
            DataGridViewColumn col;
            string[] names =        { "Callsign", "Frequency", "Name", "Rating", "Facility", "Position", "Time Online" };
            float[] fillWeights =   { 5, 3, 25, 2, 2, 25, 4 };
            int[] minWidths =       { 85, 60, 150, 50, 50, 150, 90 };

            for (int i = 0; i < names.Length; i++)
            {
                col = new DataGridViewTextBoxColumn();
                col.Name = names[i];
                col.HeaderText = names[i];
                col.FillWeight = fillWeights[i];
                col.MinimumWidth = minWidths[i];
                dgFIRControllers.Columns.Add(col);
            }

            dgFIRControllers.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFIRControllers.Columns["Frequency"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFIRControllers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFIRControllers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFIRControllers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8);
            dgFIRControllers.Columns["Facility"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFIRControllers.Columns["Facility"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFIRControllers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFIRControllers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dgFIRControllers.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            dgFIRControllers.Sort(dgFIRControllers.Columns["Callsign"], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Builds the FIR flights grid columns.
        /// </summary>
        private void BuildFIRFlightsGridColumns()
        {
            // Same six-column layout as the country flights grid, applied to dgFIRFlights.
            DataGridViewColumn col;
            string[] names =        { "Callsign", "Name", "Departure Airport", "Destination Airport", "ETA", "Time Online" };
            float[] fillWeights =   { 2, 15, 30, 30, 3, 4 };
            int[] minWidths =       { 65, 120, 150, 150, 70, 90  };

            for (int i = 0; i < names.Length; i++)
            {
                col = new DataGridViewTextBoxColumn();
                col.Name = names[i];
                col.HeaderText = names[i];
                col.FillWeight = fillWeights[i];
                col.MinimumWidth = minWidths[i];
                dgFIRFlights.Columns.Add(col);
            }

            dgFIRFlights.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFIRFlights.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFIRFlights.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFIRFlights.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dgFIRFlights.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            dgFIRFlights.Sort(dgFIRFlights.Columns["Callsign"], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Builds the Filtered Controllers grid columns.
        /// </summary>
        private void BuildFilteredControllersGridColumns()
        {
            // Same controller layout again, for dgFilteredControllers.
            DataGridViewColumn col;
            string[] names =        { "Callsign", "Frequency", "Name", "Rating", "Facility", "Position", "Time Online" };
            float[] fillWeights =   { 5, 3, 25, 2, 2, 25, 4 };
            int[] minWidths =       { 85, 60, 150, 50, 50, 150, 90 };

            for (int i = 0; i < names.Length; i++)
            {
                col = new DataGridViewTextBoxColumn();
                col.Name = names[i];
                col.HeaderText = names[i];
                col.FillWeight = fillWeights[i];
                col.MinimumWidth = minWidths[i];
                dgFilteredControllers.Columns.Add(col);
            }

            dgFilteredControllers.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFilteredControllers.Columns["Frequency"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFilteredControllers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFilteredControllers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFilteredControllers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8);
            dgFilteredControllers.Columns["Facility"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFilteredControllers.Columns["Facility"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFilteredControllers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFilteredControllers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dgFilteredControllers.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            dgFilteredControllers.Sort(dgFilteredControllers.Columns["Callsign"], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Builds the Filtered flights grid columns.
        /// </summary>
        private void BuildFilteredFlightsGridColumns()
        {
            // Same flight layout again, for dgFilteredFlights.
            DataGridViewColumn col;
            string[] names =        { "Callsign", "Name", "Departure Airport", "Destination Airport", "ETA", "Time Online" };
            float[] fillWeights =   { 2, 15, 30, 30, 3, 4 };
            int[] minWidths =       { 65, 120, 150, 150, 70, 90  };

            for (int i = 0; i < names.Length; i++)
            {
                col = new DataGridViewTextBoxColumn();
                col.Name = names[i];
                col.HeaderText = names[i];
                col.FillWeight = fillWeights[i];
                col.MinimumWidth = minWidths[i];
                dgFilteredFlights.Columns.Add(col);
            }

            dgFilteredFlights.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFilteredFlights.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFilteredFlights.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgFilteredFlights.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dgFilteredFlights.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            dgFilteredFlights.Sort(dgFilteredFlights.Columns["Callsign"], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Builds the Airport Controllers grid columns.
        /// </summary>
        private void BuildAirportControllersGridColumns()
        {
            // Same controller layout again, for dgAirportControllers.
            DataGridViewColumn col;
            string[] names =        { "Callsign", "Frequency", "Name", "Rating", "Facility", "Position", "Time Online" };
            float[] fillWeights =   { 5, 3, 25, 2, 2, 25, 4 };
            int[] minWidths =       { 85, 60, 150, 50, 50, 150, 90 };

            for (int i = 0; i < names.Length; i++)
            {
                col = new DataGridViewTextBoxColumn();
                col.Name = names[i];
                col.HeaderText = names[i];
                col.FillWeight = fillWeights[i];
                col.MinimumWidth = minWidths[i];
                dgAirportControllers.Columns.Add(col);
            }

            dgAirportControllers.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgAirportControllers.Columns["Frequency"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgAirportControllers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgAirportControllers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgAirportControllers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8);
            dgAirportControllers.Columns["Facility"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgAirportControllers.Columns["Facility"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgAirportControllers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgAirportControllers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dgAirportControllers.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            dgAirportControllers.Sort(dgAirportControllers.Columns["Callsign"], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Builds the Airport Departures grid columns.
        /// </summary>
        private void BuildAirportDeparturesGridColumns()
        {
            DataGridViewColumn col;
            // Departures show only the destination, not the departure airport. The weights sum to
            // 45, so Destination Airport takes 25/45 (about 56%) of the filled width.
            string[] names =        { "Callsign", "Name", "Destination Airport", "ETA" };
            float[] fillWeights =   { 2, 15, 25, 3 };
            int[] minWidths =       { 65, 120, 150, 70 };

            for (int i = 0; i < names.Length; i++)
            {
                col = new DataGridViewTextBoxColumn();
                col.Name = names[i];
                col.HeaderText = names[i];
                col.FillWeight = fillWeights[i];
                col.MinimumWidth = minWidths[i];
                dgAirportDepartures.Columns.Add(col);
            }

            dgAirportDepartures.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgAirportDepartures.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // The departures grid has no Time Online column, so the handler only formats ETA here.
            dgAirportDepartures.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            dgAirportDepartures.Sort(dgAirportDepartures.Columns["Callsign"], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Builds the Airport Arrivals grid columns.
        /// </summary>
        private void BuildAirportArrivalsGridColumns()
        {
            DataGridViewColumn col;
            // Arrivals show only the departure airport. The widths and weights match the
            // departures grid.
            string[] names =        { "Callsign", "Name", "Departure Airport", "ETA" };
            float[] fillWeights =   { 2, 15, 25, 3 };
            int[] minWidths =       { 65, 120, 150, 70 };

            for (int i = 0; i < names.Length; i++)
            {
                col = new DataGridViewTextBoxColumn();
                col.Name = names[i];
                col.HeaderText = names[i];
                col.FillWeight = fillWeights[i];
                col.MinimumWidth = minWidths[i];
                dgAirportArrivals.Columns.Add(col);
            }

            dgAirportArrivals.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgAirportArrivals.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgAirportArrivals.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
            // Unlike the other grids, this one sorts on ETA. The sort compares the stored DateTime
            // values, not the formatted text. Real times therefore come first, followed by the
            // MaxValue-2h "Departing" value, then the MaxValue-1h "Arrived" value, then MaxValue,
            // which is shown blank.
            dgAirportArrivals.Sort(dgAirportArrivals.Columns["ETA"], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Builds the network status grid columns.
        /// </summary>
        private void BuildNetworkServerGridColumns()
        {
            // The button column is added before the text columns, so it is column 0 and sits at
            // the left edge.
            DataGridViewButtonColumn buttonColumn = new DataGridViewButtonColumn();
            buttonColumn.Name = "PingButton";
            buttonColumn.HeaderText = "Ping";
            buttonColumn.FillWeight = 1;
            buttonColumn.MinimumWidth = 100;
            buttonColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgNetworkServers.Columns.Add(buttonColumn);

            DataGridViewColumn col;
            // props and names are parallel. props supplies each column's Name and names its
            // visible header, so the five P1 to P5 columns have blank headers and AvgPing is
            // headed "Avg".
            string[] props = { "Name", "Location", "Address", "Users", "P1", "P2", "P3", "P4", "P5", "AvgPing" };
            string[] names = { "Name", "Location", "Address", "Users", "",   "",   "",   "",   "",   "Avg" };
            // With the button column's weight of 1, the weights total 77, so Name gets 30/77
            // (about 39%) and each of the six ping columns about 4%.
            float[] fillWeights = { 30, 15, 8, 5, 3, 3, 3, 3, 3, 3 };
            DataGridViewContentAlignment[] alignments = { DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter };

            // These columns get no MinimumWidth, and this grid is neither subscribed to
            // Grid_CellFormatting nor sorted. Each column uses the same alignment for its header
            // and its cells.
            for (int i = 0; i < props.Length; i++)
            {
                col = new DataGridViewTextBoxColumn();
                col.Name = props[i];
                col.HeaderText = names[i];
                col.FillWeight = fillWeights[i];
                col.HeaderCell.Style.Alignment = alignments[i];
                col.CellTemplate.Style.Alignment = alignments[i];
                dgNetworkServers.Columns.Add(col);
            }
        }

        /// <summary>
        /// Formats the cell value for display.
        /// </summary>
        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Every grid that subscribes this handler is a DataGridView, so the cast gives the
            // grid whose cell is being painted.
            DataGridView senderGrid = sender as DataGridView;
            // Columns not named here keep FormattingApplied false, so the grid formats their
            // values itself.
            switch (senderGrid.Columns[e.ColumnIndex].Name)
            {
                case "Time Online":
                    // A null value is left for the grid's default formatting.
                    if (e.Value == null)
                        break;
                    TimeSpan timeOnline = (TimeSpan)e.Value;
                    // Math.Floor(TotalHours) counts whole hours across days, and Minutes is the 0
                    // to 59 minute part. For example, 1 day, 2 hours and 5 minutes gives
                    // TotalHours of about 26.08 and displays as "26:05".
                    e.Value = string.Format("{0}:{1:00}", Math.Floor(timeOnline.TotalHours), timeOnline.Minutes);
                    e.FormattingApplied = true;
                    break;
                case "Rating":
                    // Only SUP and ADM are restyled. Any other rating leaves FormattingApplied
                    // false and is displayed by the grid's default formatting.
                    Rating rating = (Rating)e.Value;
                    switch (rating)
                    {
                        // ForeColor and SelectionForeColor are both set, so the colour stays the
                        // same when the row is selected. The style is set on the cell itself, not
                        // on the column.
                        case Rating.SUP:
                            senderGrid.Rows[e.RowIndex].Cells["Rating"].Style.ForeColor = Color.Blue;
                            senderGrid.Rows[e.RowIndex].Cells["Rating"].Style.SelectionForeColor = Color.Blue;
                            e.Value = rating.ToString();
                            e.FormattingApplied = true;
                            break;

                        // ADM ratings are shown in red, in the same way as SUP.
                        case Rating.ADM:
                            senderGrid.Rows[e.RowIndex].Cells["Rating"].Style.ForeColor = Color.Red;
                            senderGrid.Rows[e.RowIndex].Cells["Rating"].Style.SelectionForeColor = Color.Red;
                            e.Value = rating.ToString();
                            e.FormattingApplied = true;
                            break;
                    }
                    break;
                case "ETA":
                    // FormattingApplied is set before the branches, so every path below, including
                    // the blank one, counts as formatted.
                    DateTime eta = (DateTime)e.Value;
                    e.FormattingApplied = true;

                    // This value, one hour below DateTime.MaxValue, marks an arrived flight. It is
                    // shown as red "Arrived" text, not as a time.
                    if (eta == DateTime.MaxValue.AddHours(-1))
                    {
                        e.Value = "Arrived";
                        senderGrid.Rows[e.RowIndex].Cells["ETA"].Style.ForeColor = Color.Red;
                        senderGrid.Rows[e.RowIndex].Cells["ETA"].Style.SelectionForeColor = Color.Red;
                        break;
                    }

                    // The value two hours below MaxValue marks a departing flight and is shown as
                    // green "Departing".
                    if (eta == DateTime.MaxValue.AddHours(-2))
                    {
                        e.Value = "Departing";
                        senderGrid.Rows[e.RowIndex].Cells["ETA"].Style.ForeColor = Color.Green;
                        senderGrid.Rows[e.RowIndex].Cells["ETA"].Style.SelectionForeColor = Color.Green;
                        break;
                    }

                    // DateTime.MaxValue itself is shown as an empty cell.
                    if (eta == DateTime.MaxValue)
                    {
                        e.Value = "";
                        break;
                    }
                    else
                    {
                        // Real ETAs use 24-hour time with a Z suffix. For example, 14:05 is shown
                        // as "14:05 Z", and the date part is not displayed.
                        e.Value = eta.ToString("HH:mm") + " Z";
                    }
                    break;
            }
        }

        /// <summary>
        /// Called when the selection of the table has changed.
        /// </summary>
        private void dgNetworkServers_SelectionChanged(object sender, EventArgs e)
        {
            // Any selection is cleared at once, so this grid never shows a selected row.
            dgNetworkServers.ClearSelection();
        }

        /// <summary>
        /// Handles the Grid MouseEnter event by focusing the grid.
        /// </summary>
        /// <remarks>
        /// This is done so mouse events can be passed to the grid to allow scrolling.
        /// </remarks>
        private void Grid_MouseEnter(object sender, EventArgs e)
        {
            // When the jump text box or its match list has focus, moving the mouse over a grid
            // does not take focus away while the user is typing or choosing a match.
            if (txtJump.Focused || lstJumpMatches.Focused)
            {
                return;
            }

            (sender as Control).Focus();
        }

        #region Toolbar Button Handlers

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            SnapshotManager.Instance.RefreshData();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            SnapshotManager.Instance.StopRefresh();
        }

        private void btnToggleAutoRefresh_Click(object sender, EventArgs e)
        {
            // The button's new Checked state is stored both in SnapshotManager and in the saved
            // configuration.
            btnToggleAutoRefresh.Checked = !btnToggleAutoRefresh.Checked;
            SnapshotManager.Instance.AutoRefresh = btnToggleAutoRefresh.Checked;
            VATSpyConfig.Instance.AutoRefresh = btnToggleAutoRefresh.Checked;

            // Turning auto refresh on also starts a refresh at once. Turning it off does not stop
            // a refresh already running; that is what btnStop does.
            if (btnToggleAutoRefresh.Checked)
                SnapshotManager.Instance.RefreshData();
        }

        private void btnMETARPanel_Click(object sender, EventArgs e)
        {
            // The form is shown only when it is hidden. Show(this) makes the main form its owner.
            if (!mMETARForm.Visible)
            {
                mMETARForm.Show(this);
            }
        }

        private void btnWorldView_Click(object sender, EventArgs e)
        {
            // The rectangle spans -180 to 180 and -90 to 90, the full longitude and latitude
            // ranges. The map tab is selected first, then the zoom is applied and SaveView is
            // called.
            WorldRect worldRect = new WorldRect(-180, 180, -90, 90);
            tabControlMain.SelectTab(tabPageMap);
            MapManager.Instance.ZoomToRectangle(ZoomDirection.In, worldRect, 0);
            MapManager.Instance.SaveView();
        }

        private void btnPreviousView_Click(object sender, EventArgs e)
        {
            // The previous/next buttons are refreshed after each move through the saved views.
            MapManager.Instance.ShowPreviousView();
            SetPrevNextViewButtonStates();
        }

        private void btnNextView_Click(object sender, EventArgs e)
        {
            MapManager.Instance.ShowNextView();
            SetPrevNextViewButtonStates();
        }

        /// <summary>
        /// Every map toggle below follows this order: flip Checked, store the new value in
        /// VATSpyConfig, refresh the toolbar enabled states, then redraw with UpdateDisplay.
        /// </summary>
        private void btnShowFlights_Click(object sender, EventArgs e)
        {
            btnShowFlights.Checked = !btnShowFlights.Checked;
            VATSpyConfig.Instance.MapShowFlights = btnShowFlights.Checked;
            SetToolbarEnabledStates();
            MapManager.Instance.UpdateDisplay();
        }

        private void btnShowFlightCallsigns_Click(object sender, EventArgs e)
        {
            btnShowFlightCallsigns.Checked = !btnShowFlightCallsigns.Checked;
            VATSpyConfig.Instance.MapShowFlightCallsigns = btnShowFlightCallsigns.Checked;
            SetToolbarEnabledStates();
            MapManager.Instance.UpdateDisplay();
        }

        private void btnHighlightFiltered_Click(object sender, EventArgs e)
        {
            btnHighlightFiltered.Checked = !btnHighlightFiltered.Checked;
            VATSpyConfig.Instance.MapHighlightFiltered = btnHighlightFiltered.Checked;
            SetToolbarEnabledStates();
            MapManager.Instance.UpdateDisplay();
        }

        private void btnShowATC_Click(object sender, EventArgs e)
        {
            btnShowATC.Checked = !btnShowATC.Checked;
            VATSpyConfig.Instance.MapShowATC = btnShowATC.Checked;
            SetToolbarEnabledStates();
            MapManager.Instance.UpdateDisplay();
        }

        private void btnShowFIRs_Click(object sender, EventArgs e)
        {
            btnShowFIRs.Checked = !btnShowFIRs.Checked;
            VATSpyConfig.Instance.MapShowFIRs = btnShowFIRs.Checked;
            SetToolbarEnabledStates();
            MapManager.Instance.UpdateDisplay();
        }

        private void btnShowFIRLabels_Click(object sender, EventArgs e)
        {
            btnShowFIRLabels.Checked = !btnShowFIRLabels.Checked;
            VATSpyConfig.Instance.MapShowFIRLabels = btnShowFIRLabels.Checked;
            SetToolbarEnabledStates();
            MapManager.Instance.UpdateDisplay();
        }

        private void btnShowStaffedAirports_Click(object sender, EventArgs e)
        {
            btnShowStaffedAirports.Checked = !btnShowStaffedAirports.Checked;
            VATSpyConfig.Instance.MapShowStaffedAirports = btnShowStaffedAirports.Checked;
            SetToolbarEnabledStates();
            MapManager.Instance.UpdateDisplay();
        }

        private void btnShowUnstaffedAirports_Click(object sender, EventArgs e)
        {
            btnShowUnstaffedAirports.Checked = !btnShowUnstaffedAirports.Checked;
            VATSpyConfig.Instance.MapShowUnstaffedAirports = btnShowUnstaffedAirports.Checked;
            SetToolbarEnabledStates();
            MapManager.Instance.UpdateDisplay();
        }

        private void btnShowInactiveAirports_Click(object sender, EventArgs e)
        {
            btnShowInactiveAirports.Checked = !btnShowInactiveAirports.Checked;
            VATSpyConfig.Instance.MapShowInactiveAirports = btnShowInactiveAirports.Checked;
            SetToolbarEnabledStates();
            MapManager.Instance.UpdateDisplay();
        }

        private void btnShowOpsCounts_Click(object sender, EventArgs e)
        {
            btnShowOpsCounts.Checked = !btnShowOpsCounts.Checked;
            VATSpyConfig.Instance.MapShowOpsCounts = btnShowOpsCounts.Checked;
            SetToolbarEnabledStates();
            MapManager.Instance.UpdateDisplay();
        }

        private void btnClearMapMarkings_Click(object sender, EventArgs e)
        {
            // Clearing the markings does not redraw by itself, so UpdateDisplay follows it.
            MapManager.Instance.ClearMarkings();
            MapManager.Instance.UpdateDisplay();
        }

        #endregion

        #region Jump Event Handlers

        /// <summary>
        /// Intercepts keypresses in the jump textbox, sends Return to DoJump, and sends invalid chars to oblivion.
        /// </summary>
        private void txtJump_KeyDown(object sender, KeyEventArgs e)
        {
            // When the match list is showing, Down moves focus into the list and selects the first
            // match if there is one. This check comes before the key filter, so it takes
            // precedence there.
            if ((lstJumpMatches.Visible) && (e.KeyCode == Keys.Down))
            {
                if (lstJumpMatches.Items.Count > 0)
                    lstJumpMatches.SelectedIndex = 0;

                lstJumpMatches.Focus();
                return;
            }

            // Return hides the match list and jumps to the typed text with JumpType.Unknown.
            if (e.KeyCode == Keys.Return)
            {
                lstJumpMatches.Hide();
                DoJump(txtJump.Text, JumpType.Unknown);
                // SuppressKeyPress stops the Return key from reaching the text box after the jump.
                e.SuppressKeyPress = true;
                return;
            }

            // Dump chars that are not valid for callsigns or opscodes
            if ((e.KeyValue >= 'A') && (e.KeyValue <= 'Z')) return;
            // KeyValue is the key code, not the typed character. Letter keys pass whether or not
            // Shift is held, so lowercase typing is allowed. Only the top-row digit keys match '0'
            // to '9', because numeric keypad keys have other codes and are suppressed. Modifiers
            // are not checked, so Shift with a digit key also passes.
            if ((e.KeyValue >= '0') && (e.KeyValue <= '9')) return;
            // Editing and caret keys pass through so the text can still be edited.
            if ((e.KeyCode == Keys.Back) || (e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right) || (e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down) || (e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Home) || (e.KeyCode == Keys.End)) return;

            // Any other key, such as space or punctuation, is swallowed and never reaches the text
            // box.
            e.SuppressKeyPress = true;
            return;
        }

        #endregion
    }
}
