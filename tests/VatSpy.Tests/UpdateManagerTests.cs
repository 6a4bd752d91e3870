/*
 * Exercises ApplicationUpdateManager and DataUpdateManager against a StandInServer that serves a
 * temporary copy of the sample state's updates folder. Each test gets fresh random temp folders
 * for the served state and for the local data path, so tests can rewrite or delete served files
 * and check local ones while the shipped copies stay unchanged; Dispose removes both folders. The
 * VersionCheckUrl and DataUpdateUrl settings point at the server before either manager runs.
 * DataUpdateManager's download-start events are recorded by file name, in the order they fire.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Properties;
using NetworkStandIn;
using Xunit;

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    /// <summary>
    /// Runs both update managers against the stand-in server, serving a copy of the sample
    /// state's updates folder; the local data folder starts with the shipped data files.
    /// </summary>
    public class UpdateManagerTests : IDisposable
    {
        /// <summary>
        /// Random folder names keep repeated or parallel runs from sharing files.
        /// </summary>
        private readonly string mState = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string mDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly StandInServer mServer;
        private readonly List<string> mEvents = new List<string>();
        private readonly DataUpdateManager mDataUpdateManager;

        public UpdateManagerTests()
        {
            var folder = Path.GetDirectoryName(typeof(DataManager).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(mState, "updates"));
            // Copied rather than served in place, because tests overwrite version.json and delete
            // a served data file.
            foreach (var file in Directory.GetFiles(Path.Combine(folder, "state", "updates")))
                File.Copy(file, Path.Combine(mState, "updates", Path.GetFileName(file)));
            Directory.CreateDirectory(mDataPath);
            // The local data path starts with just the two files that the data update may replace.
            foreach (var name in new[] { Constants.MAIN_DATA_FILENAME, Constants.FIR_BOUNDARIES_FILENAME })
                File.Copy(Path.Combine(folder, name), Path.Combine(mDataPath, name));

            mServer = StandIn.Start(mState);
            Settings.Default["VersionCheckUrl"] = mServer.BaseUrl + "updates/version.json";
            Settings.Default["DataUpdateUrl"] = mServer.BaseUrl + "updates/data.json";

            mDataUpdateManager = new DataUpdateManager(new VatSpyConfig { DataPath = mDataPath });
            // Each handler records its file name, so the order of downloads can be asserted.
            mDataUpdateManager.MainDataDownloadStarted += (sender, e) => mEvents.Add(Constants.MAIN_DATA_FILENAME);
            mDataUpdateManager.FirBoundaryDataDownloadStarted += (sender, e) => mEvents.Add(Constants.FIR_BOUNDARIES_FILENAME);
        }

        public void Dispose()
        {
            mServer.Dispose();
            Directory.Delete(mState, true);
            Directory.Delete(mDataPath, true);
        }

        private string Served(string name)
        {
            return File.ReadAllText(Path.Combine(mState, "updates", name));
        }

        private string Local(string name)
        {
            return File.ReadAllText(Path.Combine(mDataPath, name));
        }

        [Fact]
        public void NewerVersionIsOfferedAndItsInstallerDownloaded_AnEqualOneIsNot()
        {
            // the running version is the test runner's
            var current = new Version(Application.ProductVersion.Split('+')[0]);
            var manager = new ApplicationUpdateManager();
            // The running version is ProductVersion without any '+' suffix; the offered version
            // bumps the minor number, e.g. 2.3.x becomes 2.4.0.
            var newer = new Version(current.Major, current.Minor + 1, 0).ToString();
            File.WriteAllText(Path.Combine(mState, "updates", "version.json"), "{ \"version\": \"" + newer + "\", \"url\": \"VatSpy-1.1.0.msi\" }");

            var info = manager.CheckForNewVersion().Result;
            Assert.Equal(newer, info.LatestVersion);
            // A relative installer url resolves against the folder that holds version.json.
            Assert.Equal(mServer.BaseUrl + "updates/VatSpy-1.1.0.msi", info.DownloadUrl);
            var path = manager.DownloadNewVersion(info.DownloadUrl).Result;
            Assert.Equal("VatSpy-1.1.0.msi", Path.GetFileName(path));
            Assert.Equal(Served("VatSpy-1.1.0.msi"), File.ReadAllText(path));
            File.Delete(path);

            File.WriteAllText(Path.Combine(mState, "updates", "version.json"), "{ \"version\": \"" + current + "\", \"url\": \"VatSpy-1.1.0.msi\" }");
            // An equal version yields null: no update is offered.
            Assert.Null(manager.CheckForNewVersion().Result);
        }

        [Fact]
        public void NewerDataFilesReplaceTheOldOnesOnce()
        {
            // Wait blocks until the check finishes; a download failure would surface as an
            // AggregateException.
            mDataUpdateManager.CheckForNewDataFiles().Wait();

            Assert.Equal(new[] { Constants.MAIN_DATA_FILENAME, Constants.FIR_BOUNDARIES_FILENAME }, mEvents);
            Assert.Equal(Served(Constants.MAIN_DATA_FILENAME), Local(Constants.MAIN_DATA_FILENAME));
            Assert.Equal(Served(Constants.FIR_BOUNDARIES_FILENAME), Local(Constants.FIR_BOUNDARIES_FILENAME));
            // the program loads the new files
            var dataManager = new DataManager(new VatSpyConfig { DataPath = mDataPath });
            dataManager.LoadData();
            // EGPD resolves through DataManager loading the replaced main data file.
            Assert.Equal("Aberdeen", dataManager.GetAirportName("EGPD"));

            // now equal to the published versions: nothing more to fetch
            mEvents.Clear();
            // The local files now match the published versions, so the second check starts no
            // download.
            mDataUpdateManager.CheckForNewDataFiles().Wait();
            Assert.Empty(mEvents);
        }

        [Fact]
        public void FailedDownloadLeavesTheOldFiles()
        {
            var mainData = Local(Constants.MAIN_DATA_FILENAME);
            var boundaries = Local(Constants.FIR_BOUNDARIES_FILENAME);
            // Removing the served boundaries file makes the second download fail after the main
            // data download has started.
            File.Delete(Path.Combine(mState, "updates", Constants.FIR_BOUNDARIES_FILENAME));

            // Wait wraps the WebException in an AggregateException.
            var ex = Assert.Throws<AggregateException>(() => mDataUpdateManager.CheckForNewDataFiles().Wait());
            Assert.IsType<WebException>(ex.InnerException);
            // the main data downloaded first stays unused too
            Assert.Equal(new[] { Constants.MAIN_DATA_FILENAME, Constants.FIR_BOUNDARIES_FILENAME }, mEvents);
            // Both local files are unchanged, so the main data download is not installed on its
            // own when the other one fails.
            Assert.Equal(mainData, Local(Constants.MAIN_DATA_FILENAME));
            Assert.Equal(boundaries, Local(Constants.FIR_BOUNDARIES_FILENAME));
        }
    }
}
