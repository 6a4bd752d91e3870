/*
 * Turns the network's published data into snapshots. FetchUrls must run first: it reads the status
 * document for the feed addresses and the METAR and member-stats addresses. RefreshData then
 * downloads one feed chosen at random, and BuildSnapshot turns it into Atc and Flight records
 * filled in from IDataManager lookups. The result replaces CurrentSnapshot only when it is fresh
 * and was not cancelled. Each refresh ends by arming a one-shot timer, whose tick posts the next
 * RefreshData to the context captured by the last call. mClient is non-null only while a download
 * runs; it is both the guard against overlapping refreshes and what CancelRefresh acts on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Properties;
using BelnoBex.Quamerio.VatSpy.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace BelnoBex.Quamerio.VatSpy.Snapshots
{
    /// <summary>
    /// The status document names the data feeds, the METAR address and the member-stats address:
    /// { "data": [url, ...], "metar": url, "member_stats": url }. A feed holds "update_time" (UTC)
    /// and the lists "pilots", "controllers" (ATIS and observers too), "prefiles", "servers" and
    /// "pilot_ratings"; its names are snake case, like the fields of the classes below.
    /// </summary>
    public class SnapshotManager : ISnapshotManager
    {
        // Knots; slower than this a pilot is taken to be on the ground.
        private const int ON_GROUND_SPEED = 40;
        // Callsign suffixes and position names, both in the order of Facility.
        private static readonly string[] SUFFIXES = { "OBS", "ATIS", "DEL", "GND", "TWR", "APP", "DEP", "CTR", "FSS" };
        /// <summary>
        /// Indexed by Facility value, in the same order as SUFFIXES; OBS has no position name.
        /// </summary>
        private static readonly string[] POSITION_NAMES = { "", "ATIS", "Delivery", "Ground", "Tower", "Approach", "Departure", "Center", "Radio" };
        /// <summary>
        /// Snake case maps "update_time" to UpdateTime, "member_stats" to MemberStats,
        /// "pilot_ratings" to PilotRatings and "flight_plan" to FlightPlan.
        /// </summary>
        private static readonly JsonSerializerSettings JSON_SETTINGS = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() }
        };

        private readonly IVatSpyConfig mConfig;
        private readonly IDataManager mDataManager;
        /// <summary>
        /// Picks the feed for each refresh.
        /// </summary>
        private readonly Random mRandom = new Random();
        /// <summary>
        /// Created without a due time, so it ticks only once ArmTimer has set one; each arming
        /// gives a single tick.
        /// </summary>
        private readonly Timer mTimer;
        /// <summary>
        /// Captured by RefreshData. The timer is armed only at the end of RefreshData, so it is set
        /// before any tick uses it.
        /// </summary>
        private SynchronizationContext mContext;
        /// <summary>
        /// Feed addresses from the last successful FetchUrls; empty before that.
        /// </summary>
        private List<string> mDataUrls = new List<string>();
        private ConfigurableWebClient mClient;
        /// <summary>
        /// Set by CancelRefresh, so that the failed download that follows is reported as cancelled
        /// rather than as an error.
        /// </summary>
        private bool mCancelled;

        public event EventHandler UrlFetchInitiated;
        public event EventHandler<int> UrlFetchCompleted;
        public event EventHandler<string> UrlFetchError;
        public event EventHandler<string> DataRefreshInitiated;
        public event EventHandler<int> DataRefreshProgress;
        public event EventHandler<bool> DataRefreshCompleted;
        public event EventHandler<SnapshotRefreshErrorArgs> DataRefreshError;

        /// <summary>
        /// Replaced whole by RefreshData; a published snapshot is never changed.
        /// </summary>
        public Snapshot CurrentSnapshot { get; private set; } = new Snapshot();
        public string MemberStatsUrl { get; private set; } = "";
        public string MetarUrl { get; private set; } = "";
        /// <summary>
        /// A tick that finds this set does nothing and does not re-arm the timer, so timed
        /// refreshes stop until RefreshData is called again.
        /// </summary>
        public bool Suspended { get; set; }

        public SnapshotManager(IVatSpyConfig config, IDataManager dataManager)
        {
            mConfig = config;
            mDataManager = dataManager;
            // Ticks on a pool thread; the refresh itself is posted to the thread that last
            // called RefreshData, the UI thread in the program.
            mTimer = new Timer(state => mContext.Post(s =>
            {
                if (!Suspended)
                {
                    // The task is discarded; RefreshData reports its outcome through its events.
                    _ = RefreshData();
                }
            }, null));
        }

        /// <summary>
        /// The one result event is raised outside the try: its handlers go on with the startup,
        /// and an exception of theirs must not turn into a second, contradicting event.
        /// </summary>
        public async Task FetchUrls()
        {
            UrlFetchInitiated?.Invoke(this, EventArgs.Empty);
            string error = null;
            try
            {
                using (var client = new ConfigurableWebClient(Constants.WEB_REQUEST_TIMEOUT))
                {
                    var status = JsonConvert.DeserializeObject<StatusDocument>(
                        await client.DownloadStringTaskAsync(Settings.Default.NetworkStatusUrl), JSON_SETTINGS);
                    // A missing list becomes empty, so RefreshData reports NoServers instead of
                    // failing.
                    mDataUrls = status.Data ?? new List<string>();
                    MetarUrl = status.Metar ?? "";
                    MemberStatsUrl = status.MemberStats ?? "";
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            if (error == null)
            {
                // Carries the number of feed addresses found.
                UrlFetchCompleted?.Invoke(this, mDataUrls.Count);
            }
            else
            {
                UrlFetchError?.Invoke(this, error);
            }
        }

        /// <summary>
        /// Does nothing while another refresh runs. The events come on the caller's thread; the
        /// next timed refresh is armed only once the handlers (and any dialog they show) return.
        /// </summary>
        public async Task RefreshData()
        {
            // A call during a download returns with no event and without arming the timer; the
            // running refresh arms it when it ends.
            if (mClient != null)
            {
                return;
            }
            // With no context on the calling thread, the default context posts ticks to the thread
            // pool.
            mContext = SynchronizationContext.Current ?? new SynchronizationContext();

            if (mDataUrls.Count == 0)
            {
                DataRefreshError?.Invoke(this, new SnapshotRefreshErrorArgs(SnapshotRefreshErrorType.NoServers));
                // The timer keeps ticking, so this error repeats each interval until FetchUrls
                // fills the list.
                ArmTimer();
                return;
            }

            // Random.Next(n) gives 0 to n-1, so every feed can be picked.
            var server = mDataUrls[mRandom.Next(mDataUrls.Count)];
            mCancelled = false;
            mClient = new ConfigurableWebClient(Constants.WEB_REQUEST_TIMEOUT);
            mClient.DownloadProgressChanged += (sender, e) => DataRefreshProgress?.Invoke(this, e.ProgressPercentage);
            DataRefreshInitiated?.Invoke(this, server);

            Snapshot snapshot = null;
            SnapshotRefreshErrorArgs error = null;
            try
            {
                // Any failure in the download, in parsing or in BuildSnapshot is caught below, and
                // so is the exception thrown by a cancelled download.
                snapshot = BuildSnapshot(JsonConvert.DeserializeObject<Feed>(await mClient.DownloadStringTaskAsync(server), JSON_SETTINGS));
                // MaxDataAge is in minutes: with 5, a feed last updated 7 minutes ago is reported
                // as stale and its snapshot is dropped.
                if (DateTime.UtcNow - snapshot.LastUpdated > TimeSpan.FromMinutes(mConfig.MaxDataAge))
                {
                    error = new SnapshotRefreshErrorArgs(SnapshotRefreshErrorType.StaleData, server, snapshot.LastUpdated);
                }
            }
            catch (Exception ex)
            {
                error = new SnapshotRefreshErrorArgs(SnapshotRefreshErrorType.Network, ex.Message, server);
            }
            // The client is released before the events, so a handler that calls RefreshData is not
            // turned away by the guard.
            mClient.Dispose();
            mClient = null;

            // Cancellation is checked first: a cancelled download throws, but it reports
            // completion with true, and CurrentSnapshot stays as it was.
            if (mCancelled)
            {
                DataRefreshCompleted?.Invoke(this, true);
            }
            else if (error != null)
            {
                DataRefreshError?.Invoke(this, error);
            }
            else
            {
                // Published before the event, so its handlers read the new snapshot.
                CurrentSnapshot = snapshot;
                DataRefreshCompleted?.Invoke(this, false);
            }
            // Runs after the handlers return, for every outcome.
            ArmTimer();
        }

        public void CancelRefresh()
        {
            // Outside a download this does nothing.
            if (mClient != null)
            {
                mCancelled = true;
                mClient.CancelAsync();
            }
        }

        public void StopAutoRefresh()
        {
            // Disarms the pending tick. The next RefreshData still re-arms it while AutoRefresh is
            // on.
            mTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void ArmTimer()
        {
            if (mConfig.AutoRefresh)
            {
                // RefreshInterval is in minutes; the period is infinite, so the timer ticks once.
                mTimer.Change(TimeSpan.FromMinutes(mConfig.RefreshInterval), Timeout.InfiniteTimeSpan);
            }
        }

        private Snapshot BuildSnapshot(Feed feed)
        {
            var snapshot = new Snapshot { LastUpdated = feed.UpdateTime };
            foreach (var rating in feed.PilotRatings)
            {
                // The indexer is used, so a repeated rating id keeps the last one.
                snapshot.PilotRatings[rating.Id] = rating;
            }
            foreach (var server in feed.Servers)
            {
                // Counts the pilots and controllers on this server; prefiles are not counted.
                server.Connections = feed.Pilots.Concat(feed.Controllers).Count(c => c.Server == server.Id);
                snapshot.NetworkServers[server.Id] = server;
            }
            foreach (var client in feed.Controllers)
            {
                // A repeated callsign keeps the last controller.
                snapshot.Atc[client.Callsign] = BuildAtc(client, feed.UpdateTime);
            }
            // Pilots come after the prefiles, so a connected pilot replaces a plan of the same
            // callsign.
            foreach (var client in feed.Prefiles.Concat(feed.Pilots))
            {
                // Contains compares references, so it is true only for objects from the prefile
                // list, and a pilot with a prefiled callsign still counts as connected.
                snapshot.Flights[client.Callsign] = BuildFlight(client, feed.UpdateTime, feed.Prefiles.Contains(client));
            }
            return snapshot;
        }

        private Atc BuildAtc(Client client, DateTime updated)
        {
            // The prefix names the UIR, FIR or airport; the suffix picks the facility through
            // SUFFIXES.
            var (prefix, _, suffix) = client.Callsign.GetPrefixInfixSuffix();
            // A rating name that is missing or not a Rating member gives OBS. A suffix not in
            // SUFFIXES gives index -1, which Math.Max raises to 0, the OBS facility.
            var atc = new Atc
            {
                Callsign = client.Callsign,
                Cid = client.Cid ?? "",
                RealName = client.Name ?? "",
                Rating = Enum.IsDefined(typeof(Rating), client.Rating ?? "") ? (Rating)Enum.Parse(typeof(Rating), client.Rating) : Rating.OBS,
                // Observers and callsigns of no known facility are OBS.
                Facility = (Facility)Math.Max(0, Array.IndexOf(SUFFIXES, suffix)),
                Frequency = client.Frequency ?? "",
                TimeOnline = Since(client.LogonTime, updated),
                NetworkServer = client.Server ?? "",
                Atis = string.Join("^§", client.Info ?? new List<string>())
            };

            // Observers get no position lookup.
            if (atc.Facility == Facility.OBS)
            {
                return atc;
            }
            // For CTR and FSS, a UIR prefix is tried before a FIR prefix. A UIR puts its own id in
            // FirIcao and lists the countries of its member FIRs once each, dropping the unknown
            // ones.
            if (atc.Facility == Facility.CTR || atc.Facility == Facility.FSS)
            {
                var uir = mDataManager.GetUir(prefix);
                if (uir != null)
                {
                    atc.IsUir = true;
                    atc.UirCode = atc.FirIcao = uir.Id;
                    atc.PositionName = uir.Name;
                    atc.UirFirIcaos = uir.MemberFirs.ToList();
                    atc.UirCountryNames = uir.MemberFirs.Select(mDataManager.GetCountryNameForIcao).Where(c => c != "").Distinct().ToList();
                    return atc;
                }
                var fir = mDataManager.GetFirByCallsignPrefix(prefix);
                if (fir != null)
                {
                    atc.FirIcao = fir.Icao;
                    atc.FirName = fir.Icao + " - " + fir.Name;
                    atc.CountryName = mDataManager.GetCountryNameForIcao(fir.Icao);
                    // CTR takes its country's CenterName when the country is known, otherwise
                    // "Center"; FSS always takes "Radio", so the FIR "X" gives "X Radio".
                    atc.PositionName = fir.Name + " " + (atc.Facility == Facility.CTR && mDataManager.Countries.TryGetValue(atc.CountryName, out var country)
                        ? country.CenterName : POSITION_NAMES[(int)atc.Facility]);
                }
                return atc;
            }

            // ATIS, DEL, GND, TWR, APP and DEP are looked up by airport code, and an alternate
            // code is shown as the ICAO code. A TWR at airport "Y" gives "Y Tower". With no
            // airport match, only the basic fields are set.
            var airport = mDataManager.GetAirport(prefix);
            if (airport != null)
            {
                atc.AirportCode = airport.Icao;
                atc.AirportName = airport.Icao + " - " + airport.Name;
                atc.PositionName = airport.Name + " " + POSITION_NAMES[(int)atc.Facility];
                atc.CountryName = mDataManager.GetCountryNameForIcao(airport.Icao);
                atc.FirIcao = airport.FirIcao;
                atc.FirName = airport.FirIcao + " - " + mDataManager.GetFirName(airport.FirIcao);
            }
            return atc;
        }

        private Flight BuildFlight(Client client, DateTime updated, bool prefile)
        {
            // A missing plan acts as an empty one, so every plan string becomes "".
            var plan = client.FlightPlan ?? new FlightPlan();
            // Codes are trimmed and upper-cased before the lookup; an unknown code gives null, and
            // the code as typed is kept below.
            var dep = mDataManager.GetAirport((plan.Departure ?? "").Trim().ToUpper());
            var dest = mDataManager.GetAirport((plan.Arrival ?? "").Trim().ToUpper());
            var flight = new Flight
            {
                Callsign = client.Callsign,
                Cid = client.Cid ?? "",
                RealName = client.Name ?? "",
                PilotRating = client.PilotRating,
                Prefile = prefile,
                NetworkServer = client.Server ?? "",
                TimeOnline = prefile ? TimeSpan.Zero : Since(client.LogonTime, updated),
                Loc = new WorldPoint(client.Latitude, client.Longitude),
                Altitude = client.Altitude,
                Groundspeed = client.Groundspeed,
                Heading = client.Heading,
                Equipment = plan.Aircraft ?? "",
                Route = plan.Route ?? "",
                // A known alternate code is stored as its airport's ICAO code.
                PlannedDep = dep?.Icao ?? (plan.Departure ?? "").Trim().ToUpper(),
                PlannedDest = dest?.Icao ?? (plan.Arrival ?? "").Trim().ToUpper(),
                DepAirportName = dep?.Name ?? "",
                DestAirportName = dest?.Name ?? "",
                DepFirIcao = dep?.FirIcao ?? "",
                DestFirIcao = dest?.FirIcao ?? ""
            };
            // Either code being non-empty counts as a flight plan.
            flight.HasFlightPlan = flight.PlannedDep != "" || flight.PlannedDest != "";
            flight.DepCountryName = mDataManager.GetCountryNameForIcao(flight.PlannedDep);
            flight.DestCountryName = mDataManager.GetCountryNameForIcao(flight.PlannedDest);

            // A prefile has no position, so it gets no FIR or distance checks, and Eta stays
            // ETA_NONE.
            if (prefile)
            {
                flight.Status = FlightStatus.Departing;
                return flight;
            }
            // The id of the FIR polygon that holds the position, or "" over no FIR.
            flight.WithinFirIcao = mDataManager.GetFirBoundaryContaining(flight.Loc)?.Id ?? "";
            flight.WithinCountry = mDataManager.GetCountryNameForIcao(flight.WithinFirIcao);

            // Both radii are in degrees of great-circle arc (one degree is 60 nm), the unit the
            // map draws Constants.APPROACH_CIRCLE_RADIUS in. On a short hop both airports may be
            // in reach: the nearer one decides.
            var toDep = dep != null ? flight.Loc.DistanceTo(dep.Loc) : double.MaxValue;
            var toDest = dest != null ? flight.Loc.DistanceTo(dest.Loc) : double.MaxValue;
            // An unknown airport's distance is double.MaxValue, so it never wins. At 12 kt, 0.02°
            // (1.2 nm) from a known departure with an unknown destination, the flight is
            // Departing. On equal distances it is Departing too.
            if (flight.Groundspeed < ON_GROUND_SPEED && Math.Min(toDep, toDest) <= Constants.ON_FIELD_RADIUS)
            {
                flight.Status = toDest < toDep ? FlightStatus.Arrived : FlightStatus.Departing;
                flight.Eta = toDest < toDep ? Flight.ETA_ARRIVED : Flight.ETA_DEPARTING;
            }
            else
            {
                // A slow aircraft away from both fields also counts as airborne.
                flight.Status = FlightStatus.Airborne;
                if (dest != null && flight.Groundspeed > 0)
                {
                    // Degrees times 60 give nm, and nm over knots give hours: 3° at 360 kt is
                    // 180/360 = 0.5 h, so the ETA is 30 minutes after the feed time. With no
                    // destination or no groundspeed, Eta stays ETA_NONE.
                    flight.Eta = updated.AddHours(toDest * 60 / flight.Groundspeed);
                }
            }
            return flight;
        }

        private static TimeSpan Since(DateTime logon, DateTime updated)
        {
            // A logon time after the feed time gives zero instead of a negative span.
            return logon < updated ? updated - logon : TimeSpan.Zero;
        }

        private class StatusDocument
        {
            public List<string> Data;
            public string Metar;
            public string MemberStats;
        }

        /// <summary>
        /// A list missing from the feed stays empty because of these initializers.
        /// </summary>
        private class Feed
        {
            public DateTime UpdateTime;
            public List<Client> Pilots = new List<Client>();
            public List<Client> Controllers = new List<Client>();
            public List<Client> Prefiles = new List<Client>();
            public List<NetworkServer> Servers = new List<NetworkServer>();
            public List<PilotRating> PilotRatings = new List<PilotRating>();
        }

        /// <summary>
        /// A pilot, controller or prefiled plan of the feed. Rating is a controller's short
        /// rating name (S1, C1, ...); PilotRating a pilot's rating id; Info the controller's
        /// information lines.
        /// </summary>
        private class Client
        {
            public string Callsign;
            public string Cid;
            public string Name;
            public string Server;
            public string Rating;
            public int PilotRating;
            public string Frequency;
            public List<string> Info;
            /// <summary>
            /// Subtracted from the feed's update time in Since.
            /// </summary>
            public DateTime LogonTime;
            public double Latitude;
            public double Longitude;
            public int Altitude;
            public int Groundspeed;
            public int Heading;
            /// <summary>
            /// Read from "flight_plan"; null when the feed has no plan for the client.
            /// </summary>
            public FlightPlan FlightPlan;
        }

        private class FlightPlan
        {
            public string Aircraft;
            public string Departure;
            public string Arrival;
            public string Route;
        }
    }
}
