/*
 * Async contract that checks for new data files and raises events when downloads start.
 */
using System;
using System.Threading.Tasks;

namespace BelnoBex.Quamerio.VatSpy.Data {
    public interface IDataUpdateManager {
        /// <summary>
        /// There are separate events for the main data and the FIR boundary data.
        /// </summary>
        event EventHandler MainDataDownloadStarted;
        event EventHandler FirBoundaryDataDownloadStarted;

        Task CheckForNewDataFiles();
    }
}
