/*
 * Shows one controller connection in a tool window that hides instead of closing, so the same
 * instance can be filled again for another connection. Populate(Atc) stores the record and fills
 * every field, and Populate() refreshes from that stored record, so a call with an Atc must come
 * first. Show On Map zooms the map manager to a UIR's combined FIR bounds, a single FIR's bounds
 * or a box around the airport, then saves the view. View Stats opens the member statistics page
 * for the controller's CID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Ui.Map;
using System.Diagnostics;
using BelnoBex.Quamerio.VatSpy.Snapshots;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    public partial class AtcDetailsForm : Form
    {
        /// <summary>
        /// Null until Populate(Atc) runs; Populate() and all three button handlers dereference it.
        /// </summary>
        Atc mAtc;
        readonly IMapManager mMapManager;
        readonly IDataManager mDataManager;
        readonly ISnapshotManager mSnapshotManager;

        public AtcDetailsForm(IMapManager mapManager, IDataManager dataManager, ISnapshotManager snapshotManager)
        {
            mMapManager = mapManager;
            mDataManager = dataManager;
            mSnapshotManager = snapshotManager;

            InitializeComponent();
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        public void Populate()
        {
            Populate(mAtc);
        }

        public void Populate(Atc atc)
        {
            mAtc = atc;
            // Observers have no FIR or airport, so there is nothing to zoom to.
            BtnShowOnMap.Enabled = mAtc.Facility != Facility.OBS;
            LblCallsign.Text = mAtc.Callsign;
            LblPositionName.Text = mAtc.PositionName;
            LblFrequency.Text = mAtc.Frequency;
            LblRealName.Text = mAtc.RealName + " (" + mAtc.Cid + ")";
            LblRating.Text = mAtc.Rating.ToString();
            LblCountry.Text = (mAtc.IsUir ||  mAtc.Facility == Facility.OBS) ? "N/A" : mAtc.CountryName;
            LblFir.Text = (mAtc.IsUir ||  mAtc.Facility == Facility.OBS) ? "N/A" : mAtc.FirName;
            if (mAtc.Facility == Facility.FSS || mAtc.Facility == Facility.CTR || mAtc.Facility == Facility.OBS)
            {
                LblAirport.Text = "N/A";
            }
            else
            {
                LblAirport.Text = mAtc.AirportName;
            }
            // Hours come from TotalHours and do not wrap at 24: 27 h 5 min shows as "27:05".
            LblTimeOnline.Text = String.Format("{0}:{1:00}", Math.Floor(mAtc.TimeOnline.TotalHours), mAtc.TimeOnline.Minutes);
            LblServer.Text = mAtc.NetworkServer;

            // Entries starting with "$" are dropped, and each kept entry gets a leading CRLF. For
            // "A^§$x^§B" this builds "\r\nA\r\nB", and stripping the first two characters leaves
            // "A\r\nB".
            string[] atisMessages = mAtc.Atis.Split(new string[] { "^§" },  StringSplitOptions.RemoveEmptyEntries);
            string atis = "";
            foreach (var message in atisMessages)
            {
                if (message.Length > 0 && message.Substring(0, 1) != "$")
                {
                    atis += String.Format("\r\n{0}", message);
                }
            }
            if (atis.Length > 2)
            {
                atis = atis.Substring(2);
            }
            TxtAtis.Text = atis;
        }

        private void AtcDetailsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is turned into a hide, which keeps the instance reusable. Other
            // reasons, such as application shutdown, let the form close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void BtnShowOnMap_Click(object sender, EventArgs e)
        {
            if (mAtc.Facility == Facility.FSS || mAtc.Facility == Facility.CTR)
            {
                if (mAtc.IsUir)
                {
                    var uir = mDataManager.GetUir(mAtc.UirCode);

                    if (uir == null)
                        return;

                    // Starts at MinLon 180, MaxLon -180, MinLat 90, MaxLat -90, so the first
                    // member FIR's bounds replace every side. Later FIRs only widen the box,
                    // giving the union of all member FIRs that have boundaries.
                    var rect = new WorldRect(180.0, -180.0, 90.0, -90.0);
                    foreach (var fir in uir.MemberFirs)
                    {
                        if (mDataManager.FirBoundaries.ContainsKey(fir))
                        {
                            var fb = mDataManager.FirBoundaries[fir];
                            if (fb.Bounds.MinLon < rect.MinLon)
                                rect.MinLon = fb.Bounds.MinLon;

                            if (fb.Bounds.MaxLon > rect.MaxLon)
                                rect.MaxLon = fb.Bounds.MaxLon;

                            if (fb.Bounds.MinLat < rect.MinLat)
                                rect.MinLat = fb.Bounds.MinLat;

                            if (fb.Bounds.MaxLat > rect.MaxLat)
                                rect.MaxLat = fb.Bounds.MaxLat;
                        }
                    }

                    (Owner as MainForm).ShowMap();
                    mMapManager.ZoomToRectangle(ZoomDirection.In, rect, 30);
                }
                else
                {
                    if (mDataManager.FirBoundaries.ContainsKey(mAtc.FirIcao))
                    {
                        var fb = mDataManager.FirBoundaries[mAtc.FirIcao];
                        (Owner as MainForm).ShowMap();
                        mMapManager.ZoomToRectangle(ZoomDirection.In, fb.Bounds, 30);
                    }
                }
            }
            else if (mAtc.Facility != Facility.OBS)
            {
                if (mDataManager.Airports.ContainsKey(mAtc.AirportCode))
                {
                    var airport = mDataManager.Airports[mAtc.AirportCode];
                    // Makes a box 1.5 degrees wide on each axis around the airport, so lon 10
                    // gives 9.25 to 10.75.
                    WorldRect rect = new WorldRect(airport.Loc.Lon - 0.75, airport.Loc.Lon + 0.75, airport.Loc.Lat - 0.75, airport.Loc.Lat + 0.75);
                    (Owner as MainForm).ShowMap();
                    mMapManager.ZoomToRectangle(ZoomDirection.In, rect, 0);
                }
            }

            // Runs on every click, even when no lookup matched and no zoom took place.
            mMapManager.SaveView();
        }

        private void AtcDetailsForm_Load(object sender, EventArgs e)
        {
            // Center on parent
            Rectangle rect = Owner.ClientRectangle;

            // Uses the owner's outer position but its client size for centering, so Owner must be
            // set before the form loads.
            Location = new Point(Owner.Left + (rect.Width - this.Width) / 2,
                Owner.Top + (rect.Height - this.Height) / 2);
        }

        private void BtnViewStats_Click(object sender, EventArgs e)
        {
            try
            {
                // The CID is appended as the id query value. Any failure to start the process is
                // ignored.
                Process.Start(mSnapshotManager.MemberStatsUrl + "?id=" + mAtc.Cid);
            }
            catch
            { }
        }
    }
}
