using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;
using Newtonsoft.Json.Linq;

namespace BelnoBex.Quamerio.VatSpy.Data
{
    /// <summary>
    /// The document at the DataUpdateUrl setting is JSON giving each data file's published version,
    /// {"VATSpy.dat": 2, "FIRBoundaries.dat": 2}; the files lie beside it. A data file's own version
    /// is its first line, ";version=2" (none counts as 0). Newer files are all downloaded before any
    /// replaces its old copy, so a failed download leaves every old file in place.
    /// </summary>
    public class DataUpdateManager : IDataUpdateManager
    {
        private const string VERSION_LINE_START = ";version=";

        private readonly IVatSpyConfig mConfig;

        public event EventHandler MainDataDownloadStarted;
        public event EventHandler FirBoundaryDataDownloadStarted;

        public DataUpdateManager(IVatSpyConfig config)
        {
            mConfig = config;
        }

        public async Task CheckForNewDataFiles()
        {
            var address = new Uri(Properties.Settings.Default.DataUpdateUrl);
            var files = new Dictionary<string, EventHandler>
            {
                { Constants.MAIN_DATA_FILENAME, MainDataDownloadStarted },
                { Constants.FIR_BOUNDARIES_FILENAME, FirBoundaryDataDownloadStarted }
            };
            // data file path -> its downloaded copy
            var downloads = new Dictionary<string, string>();
            try
            {
                using (var client = new ConfigurableWebClient(Constants.WEB_REQUEST_TIMEOUT))
                {
                    var versions = JObject.Parse(await client.DownloadStringTaskAsync(address));
                    foreach (var file in files)
                    {
                        var path = Path.Combine(mConfig.DataPath, file.Key);
                        if ((int)versions[file.Key] <= ReadVersion(path))
                            continue;
                        file.Value?.Invoke(this, EventArgs.Empty);
                        downloads.Add(path, Path.GetTempFileName());
                        await client.DownloadFileTaskAsync(new Uri(address, file.Key), downloads[path]);
                    }
                }
                foreach (var download in downloads)
                    File.Copy(download.Value, download.Key, true);
            }
            finally
            {
                foreach (var tempPath in downloads.Values)
                    File.Delete(tempPath);
            }
        }

        private static int ReadVersion(string path)
        {
            var line = File.ReadLines(path).FirstOrDefault() ?? "";
            return line.StartsWith(VERSION_LINE_START) ? int.Parse(line.Substring(VERSION_LINE_START.Length), CultureInfo.InvariantCulture) : 0;
        }
    }
}
