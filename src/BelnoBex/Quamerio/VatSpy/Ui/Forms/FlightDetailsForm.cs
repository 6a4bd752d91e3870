/*
 * Displays one flight's details in a tool window that is reused rather than recreated. Populate
 * fills the labels from a Flight and from the snapshot manager's current snapshot, and keeps the
 * flight for the button handlers, so it must run before those buttons are used. The Close button
 * and user closes both hide the form, so the same instance and its flight stay alive until the
 * next Populate. Show On Map passes the stored flight to the owning MainForm, and View Stats opens
 * a statistics address built from the flight's Cid.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Snapshots;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    public partial class FlightDetailsForm : Form
    {
        /// <summary>
        /// Null until Populate runs; BtnShowOnMap_Click and BtnViewStats_Click both read it.
        /// </summary>
        Flight mFlight;
        readonly ISnapshotManager mSnapshotManager;

        public FlightDetailsForm(ISnapshotManager snapshotManager)
        {
            mSnapshotManager = snapshotManager;

            InitializeComponent();
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        public void Populate(Flight flight)
        {
            mFlight = flight;
            // A prefiled flight has no position to show.
            BtnShowOnMap.Enabled = !mFlight.Prefile;
            LblCallsign.Text = mFlight.Callsign;
            LblRealName.Text = mFlight.RealName + " (" + mFlight.Cid + ")";
            LblRating.Text = mSnapshotManager.CurrentSnapshot.GetPilotRatingLongName(mFlight.PilotRating);
            LblAircraft.Text = mFlight.Equipment;
            // Each name part is added with " - " only when it is not empty, so "KBOS" with both
            // names empty shows just "KBOS".
            LblDeparture.Text = $"{mFlight.PlannedDep}{(mFlight.DepAirportName != "" ? " - " + mFlight.DepAirportName : "")}{(mFlight.DepCountryName != "" ? " - " + mFlight.DepCountryName : "")}";
            LblDestination.Text = $"{mFlight.PlannedDest}{(mFlight.DestAirportName != "" ? " - " + mFlight.DestAirportName : "")}{(mFlight.DestCountryName != "" ? " - " + mFlight.DestCountryName : "")}";
            // Signs become hemisphere letters over the absolute value, so Lat -33.5 and Lon 151.25
            // print as "S33.500 E151.250".
            LblPosition.Text = mFlight.Prefile ? "N/A" : String.Format("{0}{1:00.000} {2}{3:000.000}, {4} ft, {5} kts, heading {6}",
                mFlight.Loc.Lat < 0 ? "S" : "N", Math.Abs(mFlight.Loc.Lat), mFlight.Loc.Lon < 0 ? "W" : "E", Math.Abs(mFlight.Loc.Lon),
                mFlight.Altitude, mFlight.Groundspeed, mFlight.Heading);
            // The ETA sentinels all lie at or after ETA_DEPARTING; for them the status is shown.
            if (mFlight.Prefile)
            {
                LblEta.Text = "Prefiled";
            }
            else
            {
                LblEta.Text = mFlight.Eta >= Flight.ETA_DEPARTING ? mFlight.Status.ToString() : mFlight.Eta.ToString("HH:mm") + " Z";
            }
            // Floor of TotalHours keeps hours past a day, so 26 h 5 min shows "26:05", not "2:05".
            LblTimeOnline.Text = String.Format("{0}:{1:00}", Math.Floor(mFlight.TimeOnline.TotalHours), mFlight.TimeOnline.Minutes);
            LblServer.Text = mFlight.NetworkServer;
            TxtRoute.Text = mFlight.Route;
        }

        private void FlightDetailsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close hides the form, so MainForm can show it again through Populate().
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void BtnShowOnMap_Click(object sender, EventArgs e)
        {
            (Owner as MainForm).ShowFlightOnMap(mFlight);
        }

        private void FlightDetailsForm_Load(object sender, EventArgs e)
        {
            // Center on parent
            Rectangle rect = Owner.ClientRectangle;

            // The offsets use the owner's client size but its outer Left and Top.
            Location = new Point(Owner.Left + (rect.Width - this.Width) / 2,
                Owner.Top + (rect.Height - this.Height) / 2);
        }

        private void BtnViewStats_Click(object sender, EventArgs e)
        {
            try
            {
                // With Cid 1234567 the address is MemberStatsUrl followed by "?id=1234567".
                Process.Start(mSnapshotManager.MemberStatsUrl + "?id=" + mFlight.Cid);
            }
            catch
            { }
        }
    }
}
