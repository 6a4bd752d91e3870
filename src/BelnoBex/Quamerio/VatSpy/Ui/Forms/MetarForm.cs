using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;
using BelnoBex.Quamerio.VatSpy.Snapshots;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    public partial class MetarForm : Form
    {
        readonly IVatSpyConfig mConfig;
        readonly ISnapshotManager mSnapshotManager;

        public MetarForm(IVatSpyConfig config, ISnapshotManager snapshotManager)
        {
            mConfig = config;
            mSnapshotManager = snapshotManager;

            InitializeComponent();
        }

        /// <summary>
        /// Puts the code in the station box and downloads its report. The form must be shown first.
        /// </summary>
        public void Fetch(string code)
        {
            TxtCodes.Text = code;
            GetMetars();
        }

        private void BtnGet_Click(object sender, EventArgs e)
        {
            GetMetars();
        }

        /// <summary>
        /// Downloads one report per station code in the box, separated by spaces or commas. The
        /// downloads are awaited, so the UI stays responsive; errors are shown in the report box.
        /// </summary>
        private async void GetMetars()
        {
            var codes = TxtCodes.Text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            mConfig.LastMetarCodes = String.Join(" ", codes);

            BtnGet.Enabled = false;
            TxtMetar.Text = "Downloading...";

            var lines = new List<string>();
            foreach (var code in codes)
            {
                try
                {
                    using (var client = new ConfigurableWebClient(Constants.WEB_REQUEST_TIMEOUT))
                    {
                        var text = await client.DownloadStringTaskAsync(mSnapshotManager.MetarUrl + "?id=" + Uri.EscapeDataString(code));
                        var reports = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        lines.AddRange(reports.Length > 0 ? reports : new[] { code + ": no report available" });
                    }
                }
                catch (Exception ex)
                {
                    lines.Add(code + ": " + ex.Message);
                }
            }

            TxtMetar.Lines = lines.ToArray();
            BtnGet.Enabled = true;
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void MetarForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close hides the form, so MainForm can show it again and call Fetch.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void MetarForm_Load(object sender, EventArgs e)
        {
            TxtCodes.Text = mConfig.LastMetarCodes;

            // Center on parent
            Rectangle rect = Owner.ClientRectangle;

            Location = new Point(Owner.Left + (rect.Width - this.Width) / 2,
                Owner.Top + (rect.Height - this.Height) / 2);
        }
    }
}
