using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace BelnoBex.Quamerio.VatSpy.Core
{
    /// <summary>
    /// The version document at the VersionCheckUrl setting is JSON: {"version": "1.1.0", "url": "VatSpy-1.1.0.msi"}.
    /// A relative url is taken from the document's address.
    /// </summary>
    public class ApplicationUpdateManager : IApplicationUpdateManager
    {
        public async Task<VersionInfo> CheckForNewVersion()
        {
            var address = new Uri(Properties.Settings.Default.VersionCheckUrl);
            JObject document;
            using (var client = new ConfigurableWebClient(Constants.WEB_REQUEST_TIMEOUT))
                document = JObject.Parse(await client.DownloadStringTaskAsync(address));

            // ProductVersion may carry build metadata after a "+"
            var latest = (string)document["version"];
            if (new Version(latest) <= new Version(Application.ProductVersion.Split('+')[0]))
                return null;
            return new VersionInfo(latest, new Uri(address, (string)document["url"]).AbsoluteUri);
        }

        public async Task<string> DownloadNewVersion(string url)
        {
            var address = new Uri(url);
            var path = Path.Combine(Path.GetTempPath(), Path.GetFileName(address.LocalPath));
            using (var client = new ConfigurableWebClient(Constants.WEB_REQUEST_TIMEOUT))
                await client.DownloadFileTaskAsync(address, path);
            return path;
        }
    }
}
