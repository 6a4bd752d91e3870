/*
 * The newer version string and the absolute address of its installer, as CheckForNewVersion
 * returns them when the published version is ahead.
 */
namespace BelnoBex.Quamerio.VatSpy.Core
{
    public class VersionInfo
    {
        internal string LatestVersion { get; }

        internal string DownloadUrl { get; }

        internal VersionInfo(string latestVersion, string downloadUrl)
        {
            LatestVersion = latestVersion;
            DownloadUrl = downloadUrl;
        }
    }
}
