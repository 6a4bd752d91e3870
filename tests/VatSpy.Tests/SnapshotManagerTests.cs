/*
 * Drives SnapshotManager against a local StandInServer that serves the state folder next to the
 * assembly, with a DataManager loaded from that same folder. The constructor points the
 * NetworkStatusUrl setting at the server, so each test calls FetchUrls to read the addresses from
 * the status document and then RefreshData to download the feed and build a snapshot. Every
 * manager event is appended to shared lists together with the id of the thread that raised it. The
 * tests compare these lists and the resulting CurrentSnapshot. Calls go through OnUiThread so that
 * awaits resume on one dedicated thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Properties;
using BelnoBex.Quamerio.VatSpy.Snapshots;
using NetworkStandIn;
using Xunit;

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    /// <summary>
    /// Runs the manager against the stand-in network server, serving the sample state, with the
    /// shipped data files.
    /// </summary>
    public class SnapshotManagerTests : IDisposable
    {
        private readonly StandInServer mServer;
        private readonly SnapshotManager mManager;
        /// <summary>
        /// Event texts in the order they were raised; mEventThreads holds the raising thread's id
        /// at the same index, because Record always appends to both.
        /// </summary>
        private readonly List<string> mEvents = new List<string>();
        /// <summary>
        /// Percentages from DataRefreshProgress, kept out of mEvents so the event-sequence
        /// assertions don't depend on how many progress reports arrive.
        /// </summary>
        private readonly List<int> mProgress = new List<int>();
        private readonly List<int> mEventThreads = new List<int>();
        /// <summary>
        /// Arguments of the last DataRefreshError; stays null unless that event fires.
        /// </summary>
        private SnapshotRefreshErrorArgs mError;
        /// <summary>
        /// Id of the thread most recently created by OnUiThread, set inside that thread before the
        /// calls start.
        /// </summary>
        private int mUiThread;

        public SnapshotManagerTests()
        {
            // The data files and the state folder sit in the test output directory, so the server
            // and DataManager both read from it.
            var folder = Path.GetDirectoryName(typeof(SnapshotManager).Assembly.Location);
            mServer = StandIn.Start(Path.Combine(folder, "state"));
            // Settings.Default is shared by the whole process, so every test rewrites the address
            // here; StaleDataIsReportedAndNotShown overrides it again after construction.
            Settings.Default["NetworkStatusUrl"] = mServer.BaseUrl;

            var config = new VatSpyConfig { DataPath = folder, AutoRefresh = false };
            var dataManager = new DataManager(config);
            // The reference data is loaded before the snapshot manager is built and before any
            // refresh runs.
            dataManager.LoadData();
            mManager = new SnapshotManager(config, dataManager);
            // Handlers ignore the sender and fold counts, server addresses and the cancelled flag
            // into the text, so whole sequences compare as strings, e.g. "UrlFetchCompleted 1".
            mManager.UrlFetchInitiated += (sender, e) => Record("UrlFetchInitiated");
            mManager.UrlFetchCompleted += (sender, count) => Record("UrlFetchCompleted " + count);
            mManager.UrlFetchError += (sender, message) => Record("UrlFetchError");
            mManager.DataRefreshInitiated += (sender, server) => Record("DataRefreshInitiated " + server);
            mManager.DataRefreshProgress += (sender, percent) => mProgress.Add(percent);
            mManager.DataRefreshCompleted += (sender, cancelled) => Record("DataRefreshCompleted " + cancelled);
            // Keeps the arguments for the tests that inspect Server, LastUpdated or Message after
            // the run.
            mManager.DataRefreshError += (sender, args) =>
            {
                mError = args;
                Record("DataRefreshError " + args.Type);
            };
        }

        public void Dispose()
        {
            // Tests that dispose the server themselves get a second Dispose call here.
            mServer.Dispose();
        }

        /// <summary>
        /// Records an event's text and the current thread id as one entry in the two parallel
        /// lists.
        /// </summary>
        private void Record(string text)
        {
            mEvents.Add(text);
            mEventThreads.Add(Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// Runs the calls on a thread of their own that, like the program's UI thread, runs what
        /// is posted to its synchronization context one at a time; returns when they are done.
        /// (Mono's WinForms context serves only the first thread that makes one.)
        /// </summary>
        private void OnUiThread(Func<Task> calls)
        {
            // Posted callbacks collect in this queue and only the loop below takes them, so they
            // run strictly one after another on the new thread.
            var queue = new BlockingCollection<Action>();
            var context = new QueueContext(queue);
            var thread = new Thread(() =>
            {
                // Set before calls() runs, so the awaits inside it capture this context and resume
                // through the queue instead of on thread-pool threads.
                SynchronizationContext.SetSynchronizationContext(context);
                mUiThread = Thread.CurrentThread.ManagedThreadId;
                var done = false;
                // The continuation may run on any thread, so it posts the done flag through the
                // queue; the loop sees it only after every callback posted earlier has run.
                calls().ContinueWith(task => context.Post(state => done = true, null));
                // Take blocks while the queue is empty, so the thread waits until work or the done
                // signal arrives.
                while (!done)
                {
                    queue.Take()();
                }
            });
            thread.Start();
            // The 20-second limit stops a hung refresh from blocking the run; the task's own
            // result is not observed, so tests judge outcomes by events and state.
            Assert.True(thread.Join(20000));
        }

        /// <summary>
        /// Only Post is overridden: each callback becomes a queued action that the OnUiThread loop
        /// runs.
        /// </summary>
        private class QueueContext : SynchronizationContext
        {
            private readonly BlockingCollection<Action> mQueue;

            public QueueContext(BlockingCollection<Action> queue)
            {
                mQueue = queue;
            }

            public override void Post(SendOrPostCallback callback, object state)
            {
                mQueue.Add(() => callback(state));
            }
        }

        /// <summary>
        /// Runs the full fetch-then-refresh sequence on the UI thread and returns the snapshot that
        /// results, for tests that only examine snapshot contents.
        /// </summary>
        private Snapshot Refresh()
        {
            OnUiThread(async () =>
            {
                await mManager.FetchUrls();
                await mManager.RefreshData();
            });
            return mManager.CurrentSnapshot;
        }

        [Fact]
        public void FetchUrlsTakesTheAddressesFromTheStatusDocument()
        {
            // Before any refresh the manager already exposes an empty snapshot, not null.
            Assert.Empty(mManager.CurrentSnapshot.Flights);

            OnUiThread(() => mManager.FetchUrls());

            Assert.Equal(new[] { "UrlFetchInitiated", "UrlFetchCompleted 1" }, mEvents);
            // MetarUrl and MemberStatsUrl both start with the server's BaseUrl.
            Assert.Equal(mServer.BaseUrl + "metar", mManager.MetarUrl);
            Assert.Equal(mServer.BaseUrl + "members", mManager.MemberStatsUrl);
        }

        [Fact]
        public void RefreshBuildsASnapshotOneAtATimeOnTheUiThread()
        {
            OnUiThread(async () =>
            {
                await mManager.FetchUrls();
                // the second call finds the first one running and does nothing
                await Task.WhenAll(mManager.RefreshData(), mManager.RefreshData());
            });

            // Exactly one Initiated/Completed pair shows that the overlapping second RefreshData
            // returned without starting its own refresh.
            Assert.Equal(new[] { "UrlFetchInitiated", "UrlFetchCompleted 1", "DataRefreshInitiated " + mServer.BaseUrl + "feed.json", "DataRefreshCompleted False" }, mEvents);
            // Every event, including those raised after the download, arrives on the UI thread.
            Assert.All(mEventThreads, thread => Assert.Equal(mUiThread, thread));
            Assert.All(mProgress, percent => Assert.InRange(percent, 0, 100));
            Assert.Equal(100, mProgress.Last());

            var snapshot = mManager.CurrentSnapshot;
            // LastUpdated must lie within one minute before the current UTC time.
            Assert.InRange(DateTime.UtcNow - snapshot.LastUpdated, TimeSpan.Zero, TimeSpan.FromMinutes(1));
            Assert.Equal(7, snapshot.Atc.Count);
            Assert.Equal(new[] { "AAL100", "BAW400", "DAL200", "GABCD", "JBU300", "UAL900" }, snapshot.Flights.Keys.OrderBy(k => k));
            // a connected pilot replaces his prefiled plan
            Assert.False(snapshot.Flights["AAL100"].Prefile);
            Assert.True(snapshot.Flights["UAL900"].Prefile);
            Assert.Equal(7, snapshot.NetworkServers["USA-EAST"].Connections);
            Assert.Equal("localhost", snapshot.NetworkServers["UK-1"].Address);
            Assert.Equal("Airline Transport Pilot Licence", snapshot.GetPilotRatingLongName(snapshot.Flights["BAW400"].PilotRating));

            var atis = snapshot.Atc["BOS_ATIS"];
            Assert.Equal("$ 127.0.0.1/bos_atis^§Boston Logan information Alpha 0854Z^§Landing and departing runways 4R and 4L", atis.Atis);
            Assert.Equal(TimeSpan.FromHours(2), atis.TimeOnline);
            Assert.Equal(Rating.S3, atis.Rating);
        }

        [Fact]
        public void StaleDataIsReportedAndNotShown()
        {
            // The query string carries over into the feed address, as the expected mError.Server
            // shows.
            Settings.Default["NetworkStatusUrl"] = mServer.BaseUrl + "?stale=1";

            OnUiThread(async () =>
            {
                await mManager.FetchUrls();
                await mManager.RefreshData();
            });

            // Out-of-date data raises StaleData, and the earlier empty snapshot stays current.
            Assert.Equal("DataRefreshError StaleData", mEvents.Last());
            Assert.Equal(mServer.BaseUrl + "feed.json?stale=1", mError.Server);
            Assert.Equal(new DateTime(2021, 3, 14, 9, 30, 0, DateTimeKind.Utc), mError.LastUpdated);
            Assert.Empty(mManager.CurrentSnapshot.Atc);
        }

        [Fact]
        public void AFailedDownloadIsANetworkError()
        {
            OnUiThread(async () =>
            {
                await mManager.FetchUrls();
                // Stopping the server between the two calls makes the feed download fail while the
                // addresses are already known.
                mServer.Dispose();
                await mManager.RefreshData();
            });

            Assert.Equal("DataRefreshError Network", mEvents.Last());
            Assert.Equal(mServer.BaseUrl + "feed.json", mError.Server);
            Assert.NotEmpty(mError.Message);
            Assert.Empty(mManager.CurrentSnapshot.Atc);
        }

        [Fact]
        public void WithoutAStatusDocumentThereAreNoServers()
        {
            // Disposed before FetchUrls, so the status document can't be read; RefreshData then
            // finds no server and reports NoServers with no DataRefreshInitiated.
            mServer.Dispose();

            OnUiThread(async () =>
            {
                await mManager.FetchUrls();
                await mManager.RefreshData();
            });

            Assert.Equal(new[] { "UrlFetchInitiated", "UrlFetchError", "DataRefreshError NoServers" }, mEvents);
        }

        [Fact]
        public void CancelEndsTheRefreshAndKeepsTheSnapshot()
        {
            // Cancelling from the DataRefreshInitiated handler stops the refresh right after it
            // starts; it still completes, with cancelled True, and the empty snapshot stays in
            // place.
            mManager.DataRefreshInitiated += (sender, server) => mManager.CancelRefresh();

            OnUiThread(async () =>
            {
                await mManager.FetchUrls();
                await mManager.RefreshData();
            });

            Assert.Equal("DataRefreshCompleted True", mEvents.Last());
            Assert.Empty(mManager.CurrentSnapshot.Atc);
        }

        [Fact]
        public void ControllersAreFoundByTheirCallsigns()
        {
            var atc = Refresh().Atc;

            // an airport by ICAO code or by alternate code, for every airport position
            Assert.Equal(Facility.TWR, atc["KBOS_TWR"].Facility);
            Assert.Equal("KBOS", atc["KBOS_TWR"].AirportCode);
            var approach = atc["BOS_APP"];
            Assert.Equal(new[] { Facility.APP, Facility.ATIS }, new[] { approach.Facility, atc["BOS_ATIS"].Facility });
            Assert.Equal(new[] { "KBOS", "KBOS - Boston Logan Intl", "KZBW", "KZBW - Boston", "USA", "Boston Logan Intl Approach" },
                new[] { approach.AirportCode, approach.AirportName, approach.FirIcao, approach.FirName, approach.CountryName, approach.PositionName });

            // a centre by the FIR's callsign prefix, named as its country names centres
            var centre = atc["BOS_CTR"];
            Assert.Equal(new[] { "", "KZBW", "KZBW - Boston", "USA", "Boston Center" },
                new[] { centre.AirportCode, centre.FirIcao, centre.FirName, centre.CountryName, centre.PositionName });
            Assert.Equal(new[] { "EGTT", "London Control" }, new[] { atc["LON_S_CTR"].FirIcao, atc["LON_S_CTR"].PositionName });
            Assert.False(centre.IsUir);

            // a UIR by its id
            var uir = atc["EGXX_CTR"];
            // A UIR's position name and FIR field come from the UIR entry itself, and it has no
            // single country name.
            Assert.True(uir.IsUir);
            Assert.Equal(new[] { "EGXX", "EGXX", "United Kingdom", "" }, new[] { uir.UirCode, uir.FirIcao, uir.PositionName, uir.CountryName });
            Assert.Equal(new[] { "EGTT", "EGPX" }, uir.UirFirIcaos);
            Assert.Equal(new[] { "United Kingdom" }, uir.UirCountryNames);

            var observer = atc["LM_OBS"];
            Assert.Equal(Facility.OBS, observer.Facility);
            // An observer matches no airport or FIR, so all three fields are empty.
            Assert.Equal(new[] { "", "", "" }, new[] { observer.FirIcao, observer.AirportCode, observer.PositionName });
        }

        [Fact]
        public void FlightStatusAndEtaFollowThePositionAndThePlan()
        {
            var snapshot = Refresh();
            var flights = snapshot.Flights;

            // on the ground at the nearer of two airports in reach: departing from it, or arrived
            var departing = flights["DAL200"];
            Assert.Equal(new[] { "KBOS", "Boston Logan Intl", "USA", "KZBW" },
                new[] { departing.PlannedDep, departing.DepAirportName, departing.DepCountryName, departing.DepFirIcao });
            Assert.Equal(FlightStatus.Departing, departing.Status);
            Assert.Equal(Flight.ETA_DEPARTING, departing.Eta);
            Assert.Equal(FlightStatus.Arrived, flights["JBU300"].Status);
            Assert.Equal(Flight.ETA_ARRIVED, flights["JBU300"].Eta);

            // airborne: 60 nm from KBOS at 240 kt
            Assert.Equal(FlightStatus.Airborne, flights["BAW400"].Status);
            // 60 nm at 240 kt takes 0.25 h, so the ETA is 15 minutes after LastUpdated, give or
            // take 0.1 minute.
            Assert.InRange(flights["BAW400"].Eta - snapshot.LastUpdated, TimeSpan.FromMinutes(14.9), TimeSpan.FromMinutes(15.1));

            // the FIR whose polygon holds the position, oceanic ones too
            Assert.Equal(new[] { "EGGX", "United Kingdom" }, new[] { flights["AAL100"].WithinFirIcao, flights["AAL100"].WithinCountry });
            var noPlan = flights["GABCD"];
            Assert.Equal("EGTT", noPlan.WithinFirIcao);
            Assert.False(noPlan.HasFlightPlan);
            Assert.Equal(FlightStatus.Airborne, noPlan.Status);
            // Without a flight plan there is no destination, so Eta is ETA_NONE even while
            // airborne.
            Assert.Equal(Flight.ETA_NONE, noPlan.Eta);

            var prefile = flights["UAL900"];
            Assert.True(prefile.HasFlightPlan);
            Assert.Equal(FlightStatus.Departing, prefile.Status);
            Assert.Equal(Flight.ETA_NONE, prefile.Eta);
            // A prefiled plan has no FIR for its position, yet DepFirIcao and DestCountryName
            // still come from the plan.
            Assert.Equal(new[] { "", "EGTT", "USA" }, new[] { prefile.WithinFirIcao, prefile.DepFirIcao, prefile.DestCountryName });
        }
    }
}
