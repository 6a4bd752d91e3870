/*
 * Builds each form the program shows; the refresh error form is the only one that takes input.
 */
namespace BelnoBex.Quamerio.VatSpy.Ui.Forms {
    public interface IFormFactory {
        StartupForm CreateStartupForm();

        MainForm CreateMainForm();

        AtcDetailsForm CreateAtcDetailsForm();

        /// <summary>
        /// Takes the failed refresh's arguments so the form can show the details.
        /// </summary>
        RefreshErrorForm CreateRefreshErrorForm( Snapshots.SnapshotRefreshErrorArgs args );

        SettingsForm CreateSettingsForm();

        FlightDetailsForm CreateFlightDetailsForm();

        MetarForm CreateMetarForm();
    }
}
