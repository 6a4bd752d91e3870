using System;
using System.Threading.Tasks;

namespace BelnoBex.Quamerio.VatSpy.Snapshots
{
    /// <summary>
    /// Downloads the network's status document and its data feeds. The DataRefresh events are
    /// raised on the UI thread; no member throws.
    /// </summary>
    public interface ISnapshotManager
    {
        event EventHandler UrlFetchInitiated;
        event EventHandler<int> UrlFetchCompleted;
        event EventHandler<string> UrlFetchError;
        event EventHandler<string> DataRefreshInitiated;
        event EventHandler<int> DataRefreshProgress;
        event EventHandler<bool> DataRefreshCompleted;
        event EventHandler<SnapshotRefreshErrorArgs> DataRefreshError;

        /// <summary>
        /// Empty until the first refresh succeeds.
        /// </summary>
        Snapshot CurrentSnapshot { get; }
        string MemberStatsUrl { get; }
        string MetarUrl { get; }
        bool Suspended { get; set; }

        Task FetchUrls();
        Task RefreshData();
        void CancelRefresh();
        void StopAutoRefresh();
    }
}
