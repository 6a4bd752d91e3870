/*
 * Async contract for finding a newer program version and downloading it.
 */
using System.Threading.Tasks;

namespace BelnoBex.Quamerio.VatSpy.Core {
    public interface IApplicationUpdateManager {
        Task<VersionInfo> CheckForNewVersion();
        Task<string> DownloadNewVersion( string url );
    }
}
