/*
 * Handles the main window's status display, refresh-error handling, the column layouts of its data
 * grids, one shared cell formatter and several toolbar buttons. The status, connections, progress
 * and error methods can be called from any thread: each one re-invokes itself on the UI thread
 * when InvokeRequired is true. Each Build method must run once before its grid gets rows. It
 * creates text columns from parallel name, fill-weight and minimum-width arrays, centres some
 * columns, subscribes Grid_CellFormatting and sets a starting sort. Grid_CellFormatting switches
 * on column names, so those names must match its case labels exactly. The button handlers pass
 * work to mSnapshotManager, mMapManager and mConfig.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Snapshots;
using BelnoBex.Quamerio.VatSpy.Ui.Map;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Reports a failed snapshot refresh. It first ends any zoom-box, ruler or pan gesture,
        /// then sets the status text by error type, and for network and stale-data errors shows a
        /// modal dialog.
        /// </summary>
        private void ShowRefreshError(SnapshotRefreshErrorArgs args)
        {
            // Invoke blocks the calling thread until the UI thread has run the re-entered call.
            // That call sees InvokeRequired as false and does the real work.
            if (InvokeRequired) {
                Invoke(new MethodInvoker(() => ShowRefreshError(args)));
                return;
            }

            Cursor.Current = Cursors.Default;

            // Each gesture has a pending flag and an active flag, and both are cleared here. Only
            // an active zoom box or ruler has drawn something the map manager must remove. An
            // active pan only needs its flag reset.
            mZoomBoxPending = false;
            if (mDrawingZoomBox)
            {
                mMapManager.CancelZoomBox();
                mDrawingZoomBox = false;
            }

            mRulerPending = false;
            if (mDrawingRuler)
            {
                mMapManager.EndRuler();
                mDrawingRuler = false;
            }

            mPanPending = false;
            if (mPanningMap)
            {
                mPanningMap = false;
            }

            // Error types without a case here leave the status label and the screen unchanged
            // apart from the gesture reset above.
            switch(args.Type)
            {
                case SnapshotRefreshErrorType.NoServers:
                    UpdateStatusLabel("No data servers found!", true);
                    break;
                case SnapshotRefreshErrorType.Network:
                    UpdateStatusLabel("Error downloading data!", true);
                    // ShowDialog blocks until the user closes the dialog. WinForms does not
                    // dispose a form shown modally when it closes, so Dispose is called here to
                    // release it.
                    RefreshErrorForm errorForm = mFormFactory.CreateRefreshErrorForm(args);
                    errorForm.ShowDialog(this);
                    errorForm.Dispose();
                    break;
                case SnapshotRefreshErrorType.StaleData:
                    UpdateStatusLabel("Data file is out of date!", true);
                    // Same handling as the network case: a separate dialog instance from the
                    // factory, shown modally and disposed afterwards.
                    RefreshErrorForm staleDataForm = mFormFactory.CreateRefreshErrorForm(args);
                    staleDataForm.ShowDialog(this);
                    staleDataForm.Dispose();
                    break;
            }

        }

        /// <summary>
        /// Sets the status-bar text from any thread. A non-error message also resets the colour to
        /// the system ControlText colour, so an earlier red error colour does not carry over to
        /// later messages.
        /// </summary>
        private void UpdateStatusLabel(string message, bool error)
        {
            if (InvokeRequired) {
                Invoke(new MethodInvoker(() => UpdateStatusLabel(message, error)));
                return;
            }

            LblStatus.ForeColor = error ? Color.Red : Color.FromKnownColor(KnownColor.ControlText);
            LblStatus.Text = message;
        }

        /// <summary>
        /// Sets the connections text from any thread. Unlike the status label, it has no error
        /// colouring.
        /// </summary>
        private void UpdateConnectionsLabel(string message) {
            if (InvokeRequired) {
                Invoke(new MethodInvoker(() => UpdateConnectionsLabel(message)));
                return;
            }

            LblConnections.Text = message;
        }

        /// <summary>
        /// The try block also covers the Invoke path, so an exception from the marshalled call is
        /// thrown back through Invoke and discarded here as well.
        /// </summary>
        private void UpdateDownloadProgressBar(int percent, bool visible)
        {
            try {
                if(InvokeRequired) {
                    Invoke(new MethodInvoker(() => UpdateDownloadProgressBar(percent, visible)));
                    return;
                }

                // ProgressBar.Value throws if percent is outside the bar's Minimum..Maximum range.
                // For example, 150 on a 0..100 bar throws, the catch swallows it, and Visible is
                // then not updated either.
                ProgMain.Value = percent;
                ProgMain.Visible = visible;
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Keeps the saved tab, the coordinates label and the toolbar in step with the selected
        /// tab.
        /// </summary>
        private void TabControlMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // mFormLoading suppresses the save, so a tab selected while the form is still loading
            // does not overwrite the stored LastVisibleTab.
            if (!mFormLoading) { mConfig.LastVisibleTab = TabControlMain.SelectedIndex; }

            // The check compares the tab's caption text, so renaming the map tab's text would hide
            // the coordinates label for good.
            LblMouseCoords.Visible = (TabControlMain.SelectedTab.Text == "Map");

            // Toolbar enabled states depend on the active tab, so they are recomputed after every
            // change.
            SetToolbarEnabledStates();
        }

        /// <summary>
        /// Lays out the controllers grid. The three arrays are read in parallel by index i, and
        /// names.Length drives the loop. If fills or widths were shorter, the loop would throw
        /// IndexOutOfRangeException.
        /// </summary>
        private void BuildControllersGridColumns()
        {
            // Each name serves as the header text, as the key for the Columns[...] lookups below
            // and as the case label in Grid_CellFormatting. Renaming a column therefore breaks all
            // three.
            string[] names = { "Callsign", "Frequency", "Name", "Rating", "Facility", "Position", "Time Online" };
            // Fill weights only matter relative to each other. Here they sum to 66, so under fill
            // sizing Name and Position each get 25 parts of the spare width and Rating gets 2.
            float[] fills = { 5, 3, 25, 2, 2, 25, 4 };
            // C# has no octal literals, so the leading zeros do nothing: 050 is fifty pixels and
            // 090 is ninety.
            int[] widths = { 85, 60, 150, 050, 050, 150, 090 };

            for (int i = 0; i < names.Length; i++) {
                // Every column is a plain text column. Values keep their own types, such as
                // TimeSpan or Rating, until Grid_CellFormatting turns them into display text.
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = widths[i]
                };

                GridControllers.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridControllers.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // The grid has no rows yet, so cells for rows added later take this style from the
            // column's cell template.
            GridControllers.Columns["Frequency"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridControllers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridControllers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // A fixed-width font makes rating codes of the same length line up in the column.
            GridControllers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8);
            GridControllers.Columns["Facility"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridControllers.Columns["Facility"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridControllers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridControllers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // Calling a Build method twice would add a second set of columns and a second
            // subscription to the formatter.
            GridControllers.CellFormatting += Grid_CellFormatting;
            // Sets the starting sort column and direction before any rows exist.
            GridControllers.Sort(GridControllers.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Observers get a smaller version of the controllers layout with no frequency, facility or
        /// position columns. Rating and Time Online keep the same names, so the shared formatter
        /// handles them too.
        /// </summary>
        private void BuildObserversGridColumns()
        {
            string[] names = { "Callsign", "Name", "Rating", "Time Online" };
            float[] fills = { 5, 25, 2, 4 };
            // Callsign here has a minimum of 80, not the 85 used in the controllers layouts.
            int[] widths = { 080, 150, 50, 090 };

            for (int i = 0; i < names.Length; i++) {
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = widths[i]
                };

                GridObservers.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridObservers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridObservers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridObservers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8);
            GridObservers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridObservers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridObservers.CellFormatting += Grid_CellFormatting;
            GridObservers.Sort(GridObservers.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Flight layouts give the two airport columns the largest weights, 30 each, out of a total
        /// of 101.
        /// </summary>
        private void BuildFlightsGridColumns()
        {
            // The pilot rating column is named "Pilot Rating", not "Rating", so the formatter's
            // rating colouring is never applied to flight grids.
            string[] names = { "Callsign", "Equipment", "Name", "Pilot Rating", "Departure Airport", "Destination Airport", "ETA", "Time Online" };
            float[] fills = { 2, 2, 15, 15, 30, 30, 3, 4 };
            // Values match the name order: Callsign 65, Equipment 65, Name 120, Pilot Rating 120,
            // both airports 150, ETA 70, Time Online 90.
            int[] widths = { 065, 065, 120, 120, 150, 150, 070, 090 };

            for (int i = 0; i < names.Length; i++) {
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = widths[i]
                };

                GridFlights.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridFlights.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFlights.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFlights.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFlights.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridFlights.CellFormatting += Grid_CellFormatting;
            GridFlights.Sort(GridFlights.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Uses the same layout as BuildControllersGridColumns, with its own copy of the arrays. A
        /// layout change must be made in every copy.
        /// </summary>
        private void BuildCountryControllersGridColumns()
        {
            string[] names = { "Callsign", "Frequency", "Name", "Rating", "Facility", "Position", "Time Online" };
            float[] fills = { 5, 3, 25, 2, 2, 25, 4 };
            int[] widths = { 85, 60, 150, 050, 050, 150, 090 };

            for (int i = 0; i < names.Length; i++) {
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = widths[i]
                };

                GridCountryControllers.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridCountryControllers.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridCountryControllers.Columns["Frequency"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridCountryControllers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridCountryControllers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridCountryControllers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8);
            GridCountryControllers.Columns["Facility"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridCountryControllers.Columns["Facility"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridCountryControllers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridCountryControllers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridCountryControllers.CellFormatting += Grid_CellFormatting;
            GridCountryControllers.Sort(GridCountryControllers.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Uses the same layout as BuildFlightsGridColumns, with its own copy of the arrays.
        /// </summary>
        private void BuildCountryFlightsGridColumns()
        {
            string[] names = { "Callsign", "Equipment", "Name", "Pilot Rating", "Departure Airport", "Destination Airport", "ETA", "Time Online" };
            float[] fills = { 2, 2, 15, 15, 30, 30, 3, 4 };
            int[] widths = { 065, 065, 120, 120, 150, 150, 070, 090 };

            for (int i = 0; i < names.Length; i++) {
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = widths[i]
                };

                GridCountryFlights.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridCountryFlights.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridCountryFlights.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridCountryFlights.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridCountryFlights.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridCountryFlights.CellFormatting += Grid_CellFormatting;
            GridCountryFlights.Sort(GridCountryFlights.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Uses the controllers layout again, this time for the FIR controllers grid.
        /// </summary>
        private void BuildFIRControllersGridColumns()
        {
            string[] names = { "Callsign", "Frequency", "Name", "Rating", "Facility", "Position", "Time Online" };
            float[] fills = { 5, 3, 25, 2, 2, 25, 4 };
            int[] widths = { 85, 60, 150, 050, 050, 150, 090 };

            for (int i = 0; i < names.Length; i++) {
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = widths[i]
                };

                GridFirControllers.Columns.Add(column);

            }

            // Override the alignment for some columns
            GridFirControllers.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFirControllers.Columns["Frequency"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFirControllers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFirControllers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFirControllers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8);
            GridFirControllers.Columns["Facility"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFirControllers.Columns["Facility"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFirControllers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFirControllers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridFirControllers.CellFormatting += Grid_CellFormatting;
            GridFirControllers.Sort(GridFirControllers.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Uses the flights layout again, this time for the FIR flights grid.
        /// </summary>
        private void BuildFIRFlightsGridColumns()
        {
            string[] names = { "Callsign", "Equipment", "Name", "Pilot Rating", "Departure Airport", "Destination Airport", "ETA", "Time Online" };
            float[] fills = { 2, 2, 15, 15, 30, 30, 3, 4 };
            int[] widths = { 065, 065, 120, 120, 150, 150, 070, 090 };

            for (int i = 0; i < names.Length; i++) {
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = widths[i]
                };

                GridFirFlights.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridFirFlights.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFirFlights.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFirFlights.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFirFlights.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridFirFlights.CellFormatting += Grid_CellFormatting;
            GridFirFlights.Sort(GridFirFlights.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Uses the controllers layout for the filtered controllers grid.
        /// </summary>
        private void BuildFilteredControllersGridColumns()
        {
            string[] names = { "Callsign", "Frequency", "Name", "Rating", "Facility", "Position", "Time Online" };
            float[] fills = { 5, 3, 25, 2, 2, 25, 4 };
            int[] widths = { 85, 60, 150, 050, 050, 150, 090 };

            for (int i = 0; i < names.Length; i++) {
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = widths[i]
                };

                GridFilteredControllers.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridFilteredControllers.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFilteredControllers.Columns["Frequency"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFilteredControllers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFilteredControllers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFilteredControllers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8);
            GridFilteredControllers.Columns["Facility"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFilteredControllers.Columns["Facility"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFilteredControllers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFilteredControllers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridFilteredControllers.CellFormatting += Grid_CellFormatting;
            GridFilteredControllers.Sort(GridFilteredControllers.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Uses the flights layout for the filtered flights grid.
        /// </summary>
        private void BuildFilteredFlightsGridColumns()
        {
            string[] names = { "Callsign", "Equipment", "Name", "Pilot Rating", "Departure Airport", "Destination Airport", "ETA", "Time Online" };
            float[] fills = { 2, 2, 15, 15, 30, 30, 3, 4 };
            int[] widths = { 065, 065, 120, 120, 150, 150, 070, 090 };

            for (int i = 0; i < names.Length; i++) {
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = widths[i]
                };

                GridFilteredFlights.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridFilteredFlights.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFilteredFlights.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFilteredFlights.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridFilteredFlights.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridFilteredFlights.CellFormatting += Grid_CellFormatting;
            GridFilteredFlights.Sort(GridFilteredFlights.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Uses the controllers layout for the airport controllers grid.
        /// </summary>
        private void BuildAirportControllersGridColumns()
        {
            string[] names = { "Callsign", "Frequency", "Name", "Rating", "Facility", "Position", "Time Online" };
            float[] fills = { 5, 3, 25, 2, 2, 25, 4 };
            int[] widths = { 85, 60, 150, 050, 050, 150, 090 };

            for (int i = 0; i < names.Length; i++) {
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = widths[i]
                };

                GridAirportControllers.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridAirportControllers.Columns["Frequency"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridAirportControllers.Columns["Frequency"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridAirportControllers.Columns["Rating"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridAirportControllers.Columns["Rating"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridAirportControllers.Columns["Rating"].CellTemplate.Style.Font = new Font("Courier New", 8);
            GridAirportControllers.Columns["Facility"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridAirportControllers.Columns["Facility"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridAirportControllers.Columns["Time Online"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridAirportControllers.Columns["Time Online"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridAirportControllers.CellFormatting += Grid_CellFormatting;
            GridAirportControllers.Sort(GridAirportControllers.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Departures from one airport: the departure column and Time Online are left out, so six
        /// columns remain.
        /// </summary>
        private void BuildAirportDeparturesGridColumns()
        {
            string[] names = { "Callsign", "Equipment", "Name", "Pilot Rating", "Destination Airport", "ETA" };
            float[] fills = { 2, 2, 15, 15, 25, 3 };

            for (int i = 0; i < names.Length; i++) {
                // There is no widths array here. Every column gets the same 65-pixel minimum.
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = 065
                };

                GridAirportDepartures.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridAirportDepartures.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridAirportDepartures.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridAirportDepartures.CellFormatting += Grid_CellFormatting;
            GridAirportDepartures.Sort(GridAirportDepartures.Columns["Callsign"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Arrivals mirror the departures layout but show the departure airport instead of the
        /// destination.
        /// </summary>
        private void BuildAirportArrivalsGridColumns()
        {
            string[] names = { "Callsign", "Equipment", "Name", "Pilot Rating", "Departure Airport", "ETA" };
            float[] fills = { 2, 2, 15, 15, 25, 3 };

            for (int i = 0; i < names.Length; i++) {
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = names[i],
                    FillWeight = fills[i],
                    MinimumWidth = 065
                };

                GridAirportArrivals.Columns.Add(column);
            }

            // Override the alignment for some columns
            GridAirportArrivals.Columns["ETA"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridAirportArrivals.Columns["ETA"].CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            GridAirportArrivals.CellFormatting += Grid_CellFormatting;
            // Unlike every other grid, arrivals sort by ETA, so the order set by the ETA values
            // decides the row order here.
            GridAirportArrivals.Sort(GridAirportArrivals.Columns["ETA"], ListSortDirection.Ascending);
        }

        /// <summary>
        /// Lays out the network server grid. It has one button column followed by ten text columns.
        /// It gets no formatter subscription and no starting sort.
        /// </summary>
        private void BuildNetworkServerGridColumns()
        {
            // The button column is added first, so it sits at index 0. The text columns come after
            // it, which puts "AvgPing" at index 10.
            DataGridViewColumn buttonColumn = new DataGridViewButtonColumn {
                Name = "PingButton",
                HeaderText = @"Ping",
                FillWeight = 1,
                MinimumWidth = 100
            };
            buttonColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            GridNetworkServers.Columns.Add(buttonColumn);

            // names, headers, fills and aligns are parallel arrays of ten entries each. P1 to P5
            // have blank headers, so only their names identify them in code.
            string[] names = { "Name", "Location", "Address", "Users", "P1", "P2", "P3", "P4", "P5", "AvgPing" };
            string[] headers = { "Name", "Location", "Address", "Users", "", "", "", "", "", @"Avg" };
            float[] fills = { 30, 15, 8, 5, 3, 3, 3, 3, 3, 3 };
            // The first three columns, Name, Location and Address, are left-aligned. The other
            // seven are centred.
            DataGridViewContentAlignment[] aligns = { DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleCenter };

            for (int i = 0; i < names.Length; i++) {
                // No MinimumWidth is set, so these columns keep the grid's default minimum.
                DataGridViewColumn column = new DataGridViewTextBoxColumn {
                    Name = names[i],
                    HeaderText = headers[i],
                    FillWeight = fills[i]
                };
                column.HeaderCell.Style.Alignment = aligns[i];
                column.CellTemplate.Style.Alignment = aligns[i];
                GridNetworkServers.Columns.Add(column);
            }
        }

        /// <summary>
        /// Shared by every grid built above except the network server grid. It switches on the
        /// column Name, so any grid with a column named "Time Online", "Rating" or "ETA" gets this
        /// formatting.
        /// </summary>
        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;

            switch (dgv.Columns[e.ColumnIndex].Name)
            {
                case "Time Online":
                    // A null value returns before FormattingApplied is set, so the grid's default
                    // formatting shows the cell.
                    if (e.Value == null) { return; }

                    TimeSpan value = (TimeSpan)e.Value;
                    // Hours come from TotalHours, so whole days fold into the hour count. For
                    // example, 1 day 2 h 5 min gives a TotalHours of 26.08, which displays as
                    // "26:05". Minutes are padded to two digits; hours are not.
                    e.Value = $@"{Math.Floor(value.TotalHours)}:{value.Minutes:00}";
                    e.FormattingApplied = true;

                    break;

                case "Rating":

                    // The cell value holds a Rating enum, not text. The cast needs the value to be
                    // a boxed Rating.
                    Rating rating = (Rating)e.Value;

                    // Only SUP and ADM get colour and text here. Other ratings leave
                    // FormattingApplied false, so the grid's default conversion shows them.
                    switch (rating)
                    {
                        case Rating.SUP:
                            // The colour goes on the cell's own Style, which stays on the cell
                            // after this event. The SelectionForeColor matches, so the colour
                            // still shows when the row is selected.
                            dgv.Rows[e.RowIndex].Cells["Rating"].Style.ForeColor = Color.Blue;
                            dgv.Rows[e.RowIndex].Cells["Rating"].Style.SelectionForeColor = Color.Blue;

                            e.Value = rating.ToString();
                            e.FormattingApplied = true;

                            break;
                        case Rating.ADM:
                            // ADM is handled like SUP but in red.
                            dgv.Rows[e.RowIndex].Cells["Rating"].Style.ForeColor = Color.Red;
                            dgv.Rows[e.RowIndex].Cells["Rating"].Style.SelectionForeColor = Color.Red;

                            e.Value = rating.ToString();
                            e.FormattingApplied = true;

                            break;
                    }

                    break;

                case "ETA":

                    // Cells in any "ETA" column must hold a DateTime. The raw DateTime is also
                    // what the arrivals grid sorts on, not the text shown.
                    DateTime time = (DateTime)e.Value;

                    // Set before the branches because each branch below replaces e.Value with a
                    // finished string.
                    e.FormattingApplied = true;

                    // ETA uses Flight's sentinel DateTimes near DateTime.MaxValue instead of a
                    // separate status field: ETA_ARRIVED (MaxValue minus one hour), ETA_DEPARTING
                    // (minus two hours) and ETA_NONE (MaxValue itself). Because the sentinels sort
                    // after every real time, ascending ETA sorting puts real times first, then
                    // departing, then arrived, then blank rows.
                    if (time == Flight.ETA_ARRIVED)
                    {
                        e.Value = @"Arrived";
                        dgv.Rows[e.RowIndex].Cells["ETA"].Style.ForeColor = Color.Red;
                        dgv.Rows[e.RowIndex].Cells["ETA"].Style.SelectionForeColor = Color.Red;
                    }
                    else if (time == Flight.ETA_DEPARTING)
                    {
                        e.Value = @"Departing";
                        dgv.Rows[e.RowIndex].Cells["ETA"].Style.ForeColor = Color.Green;
                        dgv.Rows[e.RowIndex].Cells["ETA"].Style.SelectionForeColor = Color.Green;
                    }
                    else if (time == Flight.ETA_NONE)
                    {
                        // A flight with no ETA shows an empty cell with default colours.
                        e.Value = @"";
                    }
                    else
                    {
                        // The stored time is formatted as it is, with no time-zone conversion. For
                        // example, 14:05 displays as "14:05 Z".
                        e.Value = time.ToString(@"HH:mm") + @" Z";
                    }

                    break;
            }
        }

        /// <summary>
        /// Clears every selection as soon as one is made, so no server row stays highlighted.
        /// </summary>
        private void DgNetworkServers_SelectionChanged(object sender, EventArgs e)
        {
            GridNetworkServers.ClearSelection();
        }

        /// <summary>
        /// Starts a data download and waits for it without blocking the UI thread.
        /// </summary>
        private async void BtnRefresh_Click(object sender, EventArgs e)
        {
            // Re-download data
            await mSnapshotManager.RefreshData();
        }

        /// <summary>
        /// Asks the snapshot manager to cancel the refresh that is running.
        /// </summary>
        private void BtnStop_Click(object sender, EventArgs e)
        {
            mSnapshotManager.CancelRefresh();
        }

        /// <summary>
        /// Flips the toggle button's checked state itself and saves it to mConfig before acting, so
        /// the setting matches the button either way.
        /// </summary>
        private async void BtnToggleAutoRefresh_Click(object sender, EventArgs e)
        {
            // The Checked state is flipped here in code rather than left to the button.
            BtnToggleAutoRefresh.Checked = !BtnToggleAutoRefresh.Checked;
            mConfig.AutoRefresh = BtnToggleAutoRefresh.Checked;

            // Turning auto-refresh on starts a download at once. Turning it off only calls
            // StopAutoRefresh; it is not the CancelRefresh call that the stop button makes.
            if (mConfig.AutoRefresh)
            {
                // Download fresh data
                await mSnapshotManager.RefreshData();
            }
            else
            {
                mSnapshotManager.StopAutoRefresh();
            }
        }

        /// <summary>
        /// The METAR form is shown owned by this window, so WinForms keeps it above the main form.
        /// A click while it is already visible does nothing.
        /// </summary>
        private void BtnMetarPanel_Click(object sender, EventArgs e)
        {
            if (!mMetarForm.Visible) { mMetarForm.Show(this); }
        }

        /// <summary>
        /// Resets the map to a world-wide view and stores that view.
        /// </summary>
        private void BtnWorldView_Click(object sender, EventArgs e)
        {
            // The rectangle spans the full -180..180 and -90..90 ranges passed to WorldRect.
            WorldRect worldRect = new WorldRect(-180, 180, -90, 90);

            // The map tab is selected first. If it was not already active, this raises
            // SelectedIndexChanged, which saves the tab and shows the coordinates label.
            TabControlMain.SelectTab(TabPageMap);
            mMapManager.ZoomToRectangle(ZoomDirection.In, worldRect, 0);

            // The view is saved only after the zoom, so the world view is what gets stored.
            mMapManager.SaveView();
        }
    }
}
