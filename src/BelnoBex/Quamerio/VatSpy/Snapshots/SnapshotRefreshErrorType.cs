/*
 * Lists the causes of a failed snapshot refresh.
 */
namespace BelnoBex.Quamerio.VatSpy.Snapshots {

    public enum SnapshotRefreshErrorType {
        NoServers,
        StaleData,
        Network
    }
}
