/*
 * Shows one Filter's settings in a modal dialog and writes the user's changes back to it. On Load
 * the filter's lists, flags and enum sets are copied into list boxes, radio buttons, a combo box
 * and a check box. The Add and Delete buttons then change only those controls, plus the mCIDList
 * working copy for CIDs, and collect text through an InputBox given a prompt, a title, a regular
 * expression and an error message. Saving runs two checks, then clears each filter collection and
 * refills it from the controls before setting DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using BelnoBex.Quamerio.VatSpy.Data;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    /// <summary>
    /// Dialog that edits the given Filter in place. Only btnSave_Click writes to it, so Cancel or a
    /// failed check leaves the filter as it was.
    /// </summary>
    public class EditFilterForm : Form
    {
        private Filter mFilter;
        /// <summary>
        /// Working copy of the CIDs. lstCIDs is not a Sorted control, so this list is sorted and
        /// redisplayed through RepopulateCIDList after every change.
        /// </summary>
        private List<string> mCIDList = new List<string>();

        /// <summary>
        /// The caller keeps its reference to filter and reads the result from it after the dialog
        /// closes. add only changes the window title.
        /// </summary>
        public EditFilterForm(Filter filter, bool add)
        {
            InitializeComponent();

            Text = add ? " Add Filter" : " Edit Filter";

            // Nothing is read from the filter here. The controls are filled in
            // EditFilterForm_Load, which runs when the form is first shown.
            mFilter = filter;
        }

        /// <summary>
        /// Copies every filter value into its control. Callsign and airport lists are filled
        /// directly and keep order through their Sorted property, while CIDs go through mCIDList
        /// and RepopulateCIDList.
        /// </summary>
        private void EditFilterForm_Load(object sender, EventArgs e)
        {
            txtName.Text = mFilter.Name;

            foreach(string pattern in mFilter.AtcCallsignPatterns)
                lstATCCallsignPatterns.Items.Add(pattern);

            foreach (string pattern in mFilter.FlightCallsignPatterns)
                lstFlightCallsignPatterns.Items.Add(pattern);

            // If enumerating Cids throws, the exception is discarded and the form opens with
            // whatever CIDs were copied before the failure.
            try
            {
                foreach (string CID in mFilter.Cids)
                    mCIDList.Add(CID);
            }
            catch
            {
            }

            RepopulateCIDList();
            // Both radio buttons are set explicitly, so exactly one is checked whatever their
            // initial state.
            rdoCallsignsAndCIDs.Checked = mFilter.CallsignsAndCids;
            rdoCallsignsOrCIDs.Checked = !mFilter.CallsignsAndCids;

            foreach (string airport in mFilter.DepAirports)
                lstDepAirports.Items.Add(airport);

            rdoDepAndDest.Checked = mFilter.DepAndDest;
            rdoDepOrDest.Checked = !mFilter.DepAndDest;

            foreach (string airport in mFilter.DestAirports)
                lstDestAirports.Items.Add(airport);

            // The enum lists must be filled before the saved values are selected below. Otherwise
            // IndexOf returns -1 and SetSelected throws.
            foreach (Rating rating in Enum.GetValues(typeof(Rating)))
                lstRatings.Items.Add(rating);

            // Every saved rating is a Rating value, and all of them were added just above, so
            // IndexOf finds it.
            foreach (Rating rating in mFilter.Ratings)
                lstRatings.SetSelected(lstRatings.Items.IndexOf(rating), true);

            foreach (Facility facility in Enum.GetValues(typeof(Facility)))
                lstFacilities.Items.Add(facility);

            foreach (Facility facility in mFilter.Facilities)
                lstFacilities.SetSelected(lstFacilities.Items.IndexOf(facility), true);

            foreach (FlightStatus status in Enum.GetValues(typeof(FlightStatus)))
                lstFlightStatii.Items.Add(status);

            foreach (FlightStatus status in mFilter.FlightStatii)
                lstFlightStatii.SetSelected(lstFlightStatii.Items.IndexOf(status), true);

            foreach(FlightType type in Enum.GetValues(typeof(FlightType)))
                cboFlightType.Items.Add(type);

            // The boxed enum value matches the item of the same value that was added above, so a
            // selection is always made. btnSave_Click relies on this for its cast.
            cboFlightType.SelectedItem = mFilter.FlightType;

            chkHideNoFlightPlan.Checked = mFilter.HideNoFlightPlan;
        }

        /// <summary>
        /// Rebuilds lstCIDs from mCIDList. Clearing the items also drops any selection, so after an
        /// add or delete no CID is selected.
        /// </summary>
        private void RepopulateCIDList()
        {
            // This is a string sort, not a numeric one, so "1000000" comes before "999999".
            mCIDList.Sort();

            lstCIDs.Items.Clear();

            foreach (string CID in mCIDList)
                lstCIDs.Items.Add(CID);
        }

        /// <summary>
        /// Shared by the four callsign and airport Add buttons. Each case picks the prompt texts,
        /// the regex passed to InputBox and the target list box, and the rest of the method is
        /// common to all of them.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            string title;
            string prompt;
            string description;
            string pattern;
            ListBox list;

            // Dispatches on the designer control names, so renaming a button breaks this silently.
            // The handler must be wired only to Buttons, because a non-Button sender makes the
            // cast null.
            switch ((sender as Button).Name)
            {
                case "btnAddATCCallsignPattern":

                    title = " Add Callsign Pattern";
                    prompt = "Enter an ATC callsign pattern. Use an asterisk to define a wildcard:";
                    description = "The callsign pattern must consist of only letters, numbers, underscores, dashes, or asterisks.";
                    pattern = @"^[\*\w\-]+$";
                    list = lstATCCallsignPatterns;
                    break;

                case "btnAddFlightCallsignPattern":

                    title = " Add Callsign Pattern";
                    prompt = "Enter a flight callsign pattern. Use an asterisk to define a wildcard:";
                    description = "The callsign pattern must consist of only letters, numbers, underscores, dashes, or asterisks.";
                    pattern = @"^[\*\w\-]+$";
                    list = lstFlightCallsignPatterns;
                    break;

                case "btnAddDepAirport":

                    title = " Add Departure Airport";
                    prompt = "Enter a departure airport ICAO code:";
                    description = "The airport code must contain only letters or numbers, and it must be 4 characters in length. It must also start with a letter.";
                    // One letter followed by three letters or digits. For example, "KJFK" or
                    // "k1x2" is accepted and stored upper case.
                    pattern = @"^[a-zA-Z][a-zA-Z0-9]{3}$";
                    list = lstDepAirports;
                    break;

                case "btnAddDestAirport":

                    title = " Add Destination Airport";
                    prompt = "Enter a destination airport ICAO code:";
                    description = "The airport code must contain only letters or numbers, and it must be 4 characters in length. It must also start with a letter.";
                    pattern = @"^[a-zA-Z][a-zA-Z0-9]{3}$";
                    list = lstDestAirports;
                    break;

                default:

                    return;
            }

            // The regex and description are handed to InputBox, and only its OK result and
            // Response are read back here.
            InputBox input = new InputBox(prompt, title, pattern, description);

            DialogResult result = input.ShowDialog(this);
            // An empty response is treated as nothing entered.
            if (result == DialogResult.OK && input.Response != "")
            {
                // Entries are stored in upper case, and the duplicate check runs after upcasing,
                // so "egll" and "EGLL" count as one entry. Ordering is left to the list's Sorted
                // property.
                string response = input.Response.ToUpper();

                // Items.Contains compares strings, so a pattern already shown in the list is not
                // added a second time.
                if (!list.Items.Contains(response))
                    list.Items.Add(response);
            }
            // Disposed after reading Response, because a form shown with ShowDialog is not
            // disposed when it closes.
            input.Dispose();
        }

        /// <summary>
        /// Shared by the callsign and airport Delete buttons. It removes the entry from the list
        /// box only, and the filter itself changes only on Save.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            ListBox list;

            switch ((sender as Button).Name)
            {
                case "btnDelATCCallsignPattern":

                    list = lstATCCallsignPatterns;
                    break;

                case "btnDelFlightCallsignPattern":

                    list = lstFlightCallsignPatterns;
                    break;

                case "btnDelCID":

                    list = lstCIDs;
                    break;

                case "btnDelDepAirport":

                    list = lstDepAirports;
                    break;

                case "btnDelDestAirport":

                    list = lstDestAirports;
                    break;

                default:

                    return;
            }

            // SelectedIndex is -1 when nothing is selected, and RemoveAt(-1) would throw, so the
            // user is told instead.
            if (list.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Please select the entry you wish to delete.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            list.Items.RemoveAt(list.SelectedIndex);
        }

        /// <summary>
        /// CIDs are kept in mCIDList rather than added straight to lstCIDs, because that list box
        /// does not sort itself.
        /// </summary>
        private void btnAddCID_Click(object sender, EventArgs e)
        {
            // Accepts 100000 through 9999999: six or seven digits with no leading zero.
            InputBox input = new InputBox("Enter a CID:", " Add CID", @"^[1-9]\d{5,6}$", "The CID must be a 6 or 7 digit number, and it cannot start with a zero.");

            DialogResult result = input.ShowDialog(this);
            if (result == DialogResult.OK && input.Response != "")
            {
                // Trim runs before the duplicate check, so " 1234567" and "1234567" count as the
                // same CID.
                string response = input.Response.Trim();

                // Duplicates are skipped, so each CID appears once in mCIDList and lstCIDs.
                if (!mCIDList.Contains(response))
                    mCIDList.Add(response);

                // Runs even when the CID was a duplicate, which just redraws the same sorted list.
                RepopulateCIDList();
            }
            input.Dispose();
        }

        /// <summary>
        /// Works on mCIDList and then rebuilds the display, so the working copy and lstCIDs stay
        /// the same.
        /// </summary>
        private void btnDelCID_Click(object sender, EventArgs e)
        {
            if (lstCIDs.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Please select the entry you wish to delete.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Because there are no duplicates, removing by value deletes exactly the selected
            // entry.
            mCIDList.Remove((string)lstCIDs.SelectedItem);

            RepopulateCIDList();
        }

        /// <summary>
        /// Validates first and writes second. Any failed check returns before the filter is touched
        /// and leaves DialogResult unset, so the dialog stays open for correction.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The name needs at least one word character somewhere. Surrounding whitespace is
            // trimmed only when it is stored.
            if (!Regex.IsMatch(txtName.Text, @"\w"))
            {
                // After the message, the name text is selected and focused so the user can retype
                // it at once. For example, "  " or "---" fails the \w test, while "a" passes.
                MessageBox.Show(this, "Please enter a name for the filter.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                txtName.SelectAll();
                txtName.Focus();

                return;
            }

            // Selecting none or all 3 flight statuses counts as no criterion. "Either" flight type
            // also counts as none. The Hide No Flight Plan box is not checked here, so it cannot
            // be the only criterion.
            if (lstFlightCallsignPatterns.Items.Count == 0 &&
                lstATCCallsignPatterns.Items.Count == 0 &&
                lstCIDs.Items.Count == 0 &&
                lstDepAirports.Items.Count == 0 &&
                lstDestAirports.Items.Count == 0 &&
                lstRatings.SelectedItems.Count == 0 &&
                lstFacilities.SelectedItems.Count == 0 &&
                (lstFlightStatii.SelectedItems.Count == 0 || lstFlightStatii.SelectedItems.Count == 3) &&
                (FlightType)cboFlightType.SelectedItem == FlightType.Either)
            {
                MessageBox.Show(this, "Please enter at least one criterion for the filter.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            // Both checks above run before anything is written, so mFilter is never left
            // half-updated.
            mFilter.Name = txtName.Text.Trim();

            // Each collection is cleared and refilled rather than merged, so entries deleted in
            // the dialog are removed from the filter. Items are written in display order, which is
            // sorted.
            mFilter.FlightCallsignPatterns.Clear();
            foreach (string pattern in lstFlightCallsignPatterns.Items)
                mFilter.FlightCallsignPatterns.Add(pattern);

            mFilter.AtcCallsignPatterns.Clear();
            foreach (string pattern in lstATCCallsignPatterns.Items)
                mFilter.AtcCallsignPatterns.Add(pattern);

            mFilter.Cids.Clear();
            // lstCIDs mirrors mCIDList after RepopulateCIDList, so this saves the sorted working
            // copy.
            foreach (string CID in lstCIDs.Items)
                mFilter.Cids.Add(CID);

            // Load checks exactly one of the pair, so false here means the OR button is checked.
            mFilter.CallsignsAndCids = rdoCallsignsAndCIDs.Checked;

            mFilter.DepAirports.Clear();
            foreach (string airport in lstDepAirports.Items)
                mFilter.DepAirports.Add(airport);

            // Same rule as above: false means the Dep OR Dest button is checked.
            mFilter.DepAndDest = rdoDepAndDest.Checked;

            mFilter.DestAirports.Clear();
            foreach (string airport in lstDestAirports.Items)
                mFilter.DestAirports.Add(airport);

            mFilter.Ratings.Clear();
            // Only the selected enum values are saved. The unselected ones are dropped.
            foreach (Rating rating in lstRatings.SelectedItems)
                mFilter.Ratings.Add(rating);

            mFilter.Facilities.Clear();
            foreach (Facility facility in lstFacilities.SelectedItems)
                mFilter.Facilities.Add(facility);

            mFilter.FlightStatii.Clear();
            foreach (FlightStatus status in lstFlightStatii.SelectedItems)
                mFilter.FlightStatii.Add(status);

            // cboFlightType is a DropDownList filled only with FlightType values, and Load selects
            // one, so SelectedItem holds a boxed FlightType for this cast.
            mFilter.FlightType = (FlightType)cboFlightType.SelectedItem;

            mFilter.HideNoFlightPlan = chkHideNoFlightPlan.Checked;

            // Set only once both checks pass: under Mono, giving a modal form a DialogResult starts
            // closing it at once, and a later None does not stop that.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Disposes the designer container when one exists, then lets Form.Dispose release the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides the layout, this wires the events. The four callsign and airport Add buttons go
        /// to AddButton_Click, their Delete buttons go to DeleteButton_Click, and both CID buttons
        /// have their own handlers. Save has no DialogResult of its own, so it closes the form only
        /// through btnSave_Click. Cancel carries DialogResult.Cancel and is also the form's
        /// CancelButton, so Escape closes the dialog. ControlBox is off, which leaves no title-bar
        /// close button. The name box is limited to 50 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoCallsignsOrCIDs = new System.Windows.Forms.RadioButton();
            this.rdoCallsignsAndCIDs = new System.Windows.Forms.RadioButton();
            this.btnDelCID = new System.Windows.Forms.Button();
            this.btnAddCID = new System.Windows.Forms.Button();
            this.btnDelATCCallsignPattern = new System.Windows.Forms.Button();
            this.btnAddATCCallsignPattern = new System.Windows.Forms.Button();
            this.btnDelFlightCallsignPattern = new System.Windows.Forms.Button();
            this.btnAddFlightCallsignPattern = new System.Windows.Forms.Button();
            this.lstCIDs = new System.Windows.Forms.ListBox();
            this.lstATCCallsignPatterns = new System.Windows.Forms.ListBox();
            this.lstFlightCallsignPatterns = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdoDepOrDest = new System.Windows.Forms.RadioButton();
            this.rdoDepAndDest = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnDelDestAirport = new System.Windows.Forms.Button();
            this.btnAddDestAirport = new System.Windows.Forms.Button();
            this.lstDestAirports = new System.Windows.Forms.ListBox();
            this.btnDelDepAirport = new System.Windows.Forms.Button();
            this.btnAddDepAirport = new System.Windows.Forms.Button();
            this.lstDepAirports = new System.Windows.Forms.ListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lstFacilities = new System.Windows.Forms.ListBox();
            this.lstRatings = new System.Windows.Forms.ListBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkHideNoFlightPlan = new System.Windows.Forms.CheckBox();
            this.cboFlightType = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lstFlightStatii = new System.Windows.Forms.ListBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Filter Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(76, 10);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(195, 20);
            this.txtName.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoCallsignsOrCIDs);
            this.groupBox1.Controls.Add(this.rdoCallsignsAndCIDs);
            this.groupBox1.Controls.Add(this.btnDelCID);
            this.groupBox1.Controls.Add(this.btnAddCID);
            this.groupBox1.Controls.Add(this.btnDelATCCallsignPattern);
            this.groupBox1.Controls.Add(this.btnAddATCCallsignPattern);
            this.groupBox1.Controls.Add(this.btnDelFlightCallsignPattern);
            this.groupBox1.Controls.Add(this.btnAddFlightCallsignPattern);
            this.groupBox1.Controls.Add(this.lstCIDs);
            this.groupBox1.Controls.Add(this.lstATCCallsignPatterns);
            this.groupBox1.Controls.Add(this.lstFlightCallsignPatterns);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(8, 38);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(406, 191);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Callsigns and CIDs";
            // 
            // rdoCallsignsOrCIDs
            // 
            this.rdoCallsignsOrCIDs.AutoSize = true;
            this.rdoCallsignsOrCIDs.Location = new System.Drawing.Point(211, 166);
            this.rdoCallsignsOrCIDs.Name = "rdoCallsignsOrCIDs";
            this.rdoCallsignsOrCIDs.Size = new System.Drawing.Size(143, 17);
            this.rdoCallsignsOrCIDs.TabIndex = 13;
            this.rdoCallsignsOrCIDs.TabStop = true;
            this.rdoCallsignsOrCIDs.Text = "Match callsigns OR CIDs";
            this.rdoCallsignsOrCIDs.UseVisualStyleBackColor = true;
            // 
            // rdoCallsignsAndCIDs
            // 
            this.rdoCallsignsAndCIDs.AutoSize = true;
            this.rdoCallsignsAndCIDs.Location = new System.Drawing.Point(52, 166);
            this.rdoCallsignsAndCIDs.Name = "rdoCallsignsAndCIDs";
            this.rdoCallsignsAndCIDs.Size = new System.Drawing.Size(150, 17);
            this.rdoCallsignsAndCIDs.TabIndex = 12;
            this.rdoCallsignsAndCIDs.TabStop = true;
            this.rdoCallsignsAndCIDs.Text = "Match callsigns AND CIDs";
            this.rdoCallsignsAndCIDs.UseVisualStyleBackColor = true;
            // 
            // btnDelCID
            // 
            this.btnDelCID.Location = new System.Drawing.Point(338, 135);
            this.btnDelCID.Name = "btnDelCID";
            this.btnDelCID.Size = new System.Drawing.Size(58, 23);
            this.btnDelCID.TabIndex = 11;
            this.btnDelCID.Text = "Delete";
            this.btnDelCID.UseVisualStyleBackColor = true;
            this.btnDelCID.Click += new System.EventHandler(this.btnDelCID_Click);
            // 
            // btnAddCID
            // 
            this.btnAddCID.Location = new System.Drawing.Point(276, 135);
            this.btnAddCID.Name = "btnAddCID";
            this.btnAddCID.Size = new System.Drawing.Size(58, 23);
            this.btnAddCID.TabIndex = 10;
            this.btnAddCID.Text = "Add";
            this.btnAddCID.UseVisualStyleBackColor = true;
            this.btnAddCID.Click += new System.EventHandler(this.btnAddCID_Click);
            // 
            // btnDelATCCallsignPattern
            // 
            this.btnDelATCCallsignPattern.Location = new System.Drawing.Point(206, 135);
            this.btnDelATCCallsignPattern.Name = "btnDelATCCallsignPattern";
            this.btnDelATCCallsignPattern.Size = new System.Drawing.Size(58, 23);
            this.btnDelATCCallsignPattern.TabIndex = 7;
            this.btnDelATCCallsignPattern.Text = "Delete";
            this.btnDelATCCallsignPattern.UseVisualStyleBackColor = true;
            this.btnDelATCCallsignPattern.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // btnAddATCCallsignPattern
            // 
            this.btnAddATCCallsignPattern.Location = new System.Drawing.Point(143, 135);
            this.btnAddATCCallsignPattern.Name = "btnAddATCCallsignPattern";
            this.btnAddATCCallsignPattern.Size = new System.Drawing.Size(58, 23);
            this.btnAddATCCallsignPattern.TabIndex = 6;
            this.btnAddATCCallsignPattern.Text = "Add";
            this.btnAddATCCallsignPattern.UseVisualStyleBackColor = true;
            this.btnAddATCCallsignPattern.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // btnDelFlightCallsignPattern
            // 
            this.btnDelFlightCallsignPattern.Location = new System.Drawing.Point(72, 135);
            this.btnDelFlightCallsignPattern.Name = "btnDelFlightCallsignPattern";
            this.btnDelFlightCallsignPattern.Size = new System.Drawing.Size(58, 23);
            this.btnDelFlightCallsignPattern.TabIndex = 3;
            this.btnDelFlightCallsignPattern.Text = "Delete";
            this.btnDelFlightCallsignPattern.UseVisualStyleBackColor = true;
            this.btnDelFlightCallsignPattern.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // btnAddFlightCallsignPattern
            // 
            this.btnAddFlightCallsignPattern.Location = new System.Drawing.Point(9, 135);
            this.btnAddFlightCallsignPattern.Name = "btnAddFlightCallsignPattern";
            this.btnAddFlightCallsignPattern.Size = new System.Drawing.Size(58, 23);
            this.btnAddFlightCallsignPattern.TabIndex = 2;
            this.btnAddFlightCallsignPattern.Text = "Add";
            this.btnAddFlightCallsignPattern.UseVisualStyleBackColor = true;
            this.btnAddFlightCallsignPattern.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // lstCIDs
            // 
            this.lstCIDs.FormattingEnabled = true;
            this.lstCIDs.Location = new System.Drawing.Point(276, 37);
            this.lstCIDs.Name = "lstCIDs";
            this.lstCIDs.Size = new System.Drawing.Size(121, 95);
            this.lstCIDs.TabIndex = 9;
            // 
            // lstATCCallsignPatterns
            // 
            this.lstATCCallsignPatterns.FormattingEnabled = true;
            this.lstATCCallsignPatterns.Location = new System.Drawing.Point(143, 37);
            this.lstATCCallsignPatterns.Name = "lstATCCallsignPatterns";
            this.lstATCCallsignPatterns.Size = new System.Drawing.Size(121, 95);
            this.lstATCCallsignPatterns.Sorted = true;
            this.lstATCCallsignPatterns.TabIndex = 5;
            // 
            // lstFlightCallsignPatterns
            // 
            this.lstFlightCallsignPatterns.FormattingEnabled = true;
            this.lstFlightCallsignPatterns.Location = new System.Drawing.Point(9, 37);
            this.lstFlightCallsignPatterns.Name = "lstFlightCallsignPatterns";
            this.lstFlightCallsignPatterns.Size = new System.Drawing.Size(121, 95);
            this.lstFlightCallsignPatterns.Sorted = true;
            this.lstFlightCallsignPatterns.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(318, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "CIDs:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(151, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "ATC Callsign Patterns:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Flight Callsigns Patterns:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdoDepOrDest);
            this.groupBox2.Controls.Add(this.rdoDepAndDest);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.btnDelDestAirport);
            this.groupBox2.Controls.Add(this.btnAddDestAirport);
            this.groupBox2.Controls.Add(this.lstDestAirports);
            this.groupBox2.Controls.Add(this.btnDelDepAirport);
            this.groupBox2.Controls.Add(this.btnAddDepAirport);
            this.groupBox2.Controls.Add(this.lstDepAirports);
            this.groupBox2.Location = new System.Drawing.Point(8, 235);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(406, 154);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Departure and Destination Airport/FIRs/ARTCCs";
            // 
            // rdoDepOrDest
            // 
            this.rdoDepOrDest.Location = new System.Drawing.Point(138, 81);
            this.rdoDepOrDest.Name = "rdoDepOrDest";
            this.rdoDepOrDest.Size = new System.Drawing.Size(134, 33);
            this.rdoDepOrDest.TabIndex = 5;
            this.rdoDepOrDest.TabStop = true;
            this.rdoDepOrDest.Text = "Match either departure OR destination points";
            this.rdoDepOrDest.UseVisualStyleBackColor = true;
            // 
            // rdoDepAndDest
            // 
            this.rdoDepAndDest.Location = new System.Drawing.Point(138, 45);
            this.rdoDepAndDest.Name = "rdoDepAndDest";
            this.rdoDepAndDest.Size = new System.Drawing.Size(137, 33);
            this.rdoDepAndDest.TabIndex = 4;
            this.rdoDepAndDest.TabStop = true;
            this.rdoDepAndDest.Text = "Match both departure AND destination points";
            this.rdoDepAndDest.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(272, 21);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(128, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Destination Airports/FIRs:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(122, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Departure Airports/FIRs:";
            // 
            // btnDelDestAirport
            // 
            this.btnDelDestAirport.Location = new System.Drawing.Point(339, 122);
            this.btnDelDestAirport.Name = "btnDelDestAirport";
            this.btnDelDestAirport.Size = new System.Drawing.Size(58, 23);
            this.btnDelDestAirport.TabIndex = 9;
            this.btnDelDestAirport.Text = "Delete";
            this.btnDelDestAirport.UseVisualStyleBackColor = true;
            this.btnDelDestAirport.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // btnAddDestAirport
            // 
            this.btnAddDestAirport.Location = new System.Drawing.Point(276, 122);
            this.btnAddDestAirport.Name = "btnAddDestAirport";
            this.btnAddDestAirport.Size = new System.Drawing.Size(58, 23);
            this.btnAddDestAirport.TabIndex = 8;
            this.btnAddDestAirport.Text = "Add";
            this.btnAddDestAirport.UseVisualStyleBackColor = true;
            this.btnAddDestAirport.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // lstDestAirports
            // 
            this.lstDestAirports.FormattingEnabled = true;
            this.lstDestAirports.Location = new System.Drawing.Point(276, 37);
            this.lstDestAirports.Name = "lstDestAirports";
            this.lstDestAirports.Size = new System.Drawing.Size(121, 82);
            this.lstDestAirports.Sorted = true;
            this.lstDestAirports.TabIndex = 7;
            // 
            // btnDelDepAirport
            // 
            this.btnDelDepAirport.Location = new System.Drawing.Point(72, 122);
            this.btnDelDepAirport.Name = "btnDelDepAirport";
            this.btnDelDepAirport.Size = new System.Drawing.Size(58, 23);
            this.btnDelDepAirport.TabIndex = 3;
            this.btnDelDepAirport.Text = "Delete";
            this.btnDelDepAirport.UseVisualStyleBackColor = true;
            this.btnDelDepAirport.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // btnAddDepAirport
            // 
            this.btnAddDepAirport.Location = new System.Drawing.Point(9, 122);
            this.btnAddDepAirport.Name = "btnAddDepAirport";
            this.btnAddDepAirport.Size = new System.Drawing.Size(58, 23);
            this.btnAddDepAirport.TabIndex = 2;
            this.btnAddDepAirport.Text = "Add";
            this.btnAddDepAirport.UseVisualStyleBackColor = true;
            this.btnAddDepAirport.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // lstDepAirports
            // 
            this.lstDepAirports.FormattingEnabled = true;
            this.lstDepAirports.Location = new System.Drawing.Point(9, 37);
            this.lstDepAirports.Name = "lstDepAirports";
            this.lstDepAirports.Size = new System.Drawing.Size(121, 82);
            this.lstDepAirports.Sorted = true;
            this.lstDepAirports.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.lstFacilities);
            this.groupBox3.Controls.Add(this.lstRatings);
            this.groupBox3.Location = new System.Drawing.Point(8, 395);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(406, 84);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "ATC Ratings and Facilities";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(148, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 56);
            this.label5.TabIndex = 1;
            this.label5.Text = "Hold the CTRL key to select multiple entries in these lists.";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lstFacilities
            // 
            this.lstFacilities.FormattingEnabled = true;
            this.lstFacilities.Location = new System.Drawing.Point(276, 18);
            this.lstFacilities.Name = "lstFacilities";
            this.lstFacilities.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstFacilities.Size = new System.Drawing.Size(121, 56);
            this.lstFacilities.TabIndex = 2;
            // 
            // lstRatings
            // 
            this.lstRatings.FormattingEnabled = true;
            this.lstRatings.Location = new System.Drawing.Point(9, 18);
            this.lstRatings.Name = "lstRatings";
            this.lstRatings.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstRatings.Size = new System.Drawing.Size(121, 56);
            this.lstRatings.TabIndex = 0;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkHideNoFlightPlan);
            this.groupBox4.Controls.Add(this.cboFlightType);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.lstFlightStatii);
            this.groupBox4.Location = new System.Drawing.Point(9, 484);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(406, 70);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Flight Status and Type";
            // 
            // chkHideNoFlightPlan
            // 
            this.chkHideNoFlightPlan.AutoSize = true;
            this.chkHideNoFlightPlan.Location = new System.Drawing.Point(216, 48);
            this.chkHideNoFlightPlan.Name = "chkHideNoFlightPlan";
            this.chkHideNoFlightPlan.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkHideNoFlightPlan.Size = new System.Drawing.Size(179, 17);
            this.chkHideNoFlightPlan.TabIndex = 3;
            this.chkHideNoFlightPlan.Text = "Exclude flights with no flight plan";
            this.chkHideNoFlightPlan.UseVisualStyleBackColor = true;
            // 
            // cboFlightType
            // 
            this.cboFlightType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFlightType.FormattingEnabled = true;
            this.cboFlightType.Location = new System.Drawing.Point(276, 17);
            this.cboFlightType.Name = "cboFlightType";
            this.cboFlightType.Size = new System.Drawing.Size(121, 21);
            this.cboFlightType.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(211, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Flight Type:";
            // 
            // lstFlightStatii
            // 
            this.lstFlightStatii.FormattingEnabled = true;
            this.lstFlightStatii.Location = new System.Drawing.Point(9, 18);
            this.lstFlightStatii.Name = "lstFlightStatii";
            this.lstFlightStatii.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstFlightStatii.Size = new System.Drawing.Size(121, 43);
            this.lstFlightStatii.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(258, 562);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(339, 562);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(274, 14);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(137, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Max length is 50 characters";
            // 
            // EditFilterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(422, 593);
            this.ControlBox = false;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditFilterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add/Edit Filter";
            this.Load += new System.EventHandler(this.EditFilterForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IContainer components;
        private Label label1;
        private TextBox txtName;
        private GroupBox groupBox1;
        private Label label2;
        private ListBox lstCIDs;
        private ListBox lstATCCallsignPatterns;
        private ListBox lstFlightCallsignPatterns;
        private Label label4;
        private Label label3;
        private Button btnDelCID;
        private Button btnAddCID;
        private Button btnDelATCCallsignPattern;
        private Button btnAddATCCallsignPattern;
        private Button btnDelFlightCallsignPattern;
        private Button btnAddFlightCallsignPattern;
        private GroupBox groupBox2;
        private Button btnDelDepAirport;
        private Button btnAddDepAirport;
        private ListBox lstDepAirports;
        private Button btnDelDestAirport;
        private Button btnAddDestAirport;
        private ListBox lstDestAirports;
        private GroupBox groupBox3;
        /// <summary>
        /// MultiExtended selection lets several ratings be chosen, and SelectedItems is what Save
        /// stores.
        /// </summary>
        private ListBox lstRatings;
        private Label label5;
        private ListBox lstFacilities;
        private GroupBox groupBox4;
        /// <summary>
        /// With MultiExtended selection, Save treats selecting none or every status as no
        /// criterion.
        /// </summary>
        private ListBox lstFlightStatii;
        private CheckBox chkHideNoFlightPlan;
        /// <summary>
        /// DropDownList style stops free text from being typed, so the selection can only be one of
        /// the FlightType values added in Load.
        /// </summary>
        private ComboBox cboFlightType;
        private Label label7;
        private Button btnSave;
        private Button btnCancel;
        private Label label6;
        private Label label9;
        private Label label8;
        private RadioButton rdoDepAndDest;
        private RadioButton rdoDepOrDest;
        private RadioButton rdoCallsignsAndCIDs;
        private RadioButton rdoCallsignsOrCIDs;

    }
}
