using System;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Snapshots;

namespace BelnoBex.Quamerio.VatSpy.Ui.Forms
{
    /// <summary>
    /// Reports a failed refresh: the server and the error for a network error, the server, the
    /// data's time and the configured maximum age for stale data. It only reports; the current
    /// data stays as it was.
    /// </summary>
    public partial class RefreshErrorForm : Form
    {
        /// <summary>
        /// The parameter must stay named args: IFormFactory.CreateRefreshErrorForm passes it by
        /// name.
        /// </summary>
        public RefreshErrorForm(SnapshotRefreshErrorArgs args, IVatSpyConfig config)
        {
            InitializeComponent();

            LblServer.Text = args.Server;

            if (args.Type == SnapshotRefreshErrorType.StaleData)
            {
                LblHeading.Text = "The downloaded data is out of date.";
                TxtDetails.Text = String.Format("The data was last updated {0:yyyy-MM-dd HH:mm} GMT, which is older than the maximum age of {1} minutes.",
                    args.LastUpdated, config.MaxDataAge);
            }
            else
            {
                LblHeading.Text = "The data could not be downloaded.";
                TxtDetails.Text = args.Message;
            }
        }
    }
}
