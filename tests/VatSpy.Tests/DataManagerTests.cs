/*
 * Loads the data files through DataManager and checks the parsed lookups, the search for the
 * boundary that contains a point, and the error reports. Each manager records its load events in
 * this instance's lists, which xUnit makes anew for every test, so they start empty. Load(string,
 * string) writes the given texts into a fresh temp folder and deletes it as soon as LoadData
 * returns, so all reading has to happen inside LoadData.
 */
using System.Collections.Generic;
using System.IO;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;
using BelnoBex.Quamerio.VatSpy.Data;
using Xunit;

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    public class DataManagerTests
    {
        private readonly List<string> mParts = new List<string>();
        private readonly List<string> mErrors = new List<string>();
        private int mCompleted;

        private DataManager Load(string dataPath)
        {
            var manager = new DataManager(new VatSpyConfig { DataPath = dataPath });
            // The handlers are attached before LoadData, so every status, error and completion
            // raised during the load is recorded.
            manager.DataLoadStatus += (sender, part) => mParts.Add(part);
            manager.DataLoadError += (sender, error) => mErrors.Add(error);
            manager.DataLoadCompleted += (sender, e) => mCompleted++;
            manager.LoadData();
            return manager;
        }

        /// <summary>
        /// Loads the given file texts from a folder of their own; null leaves a file out.
        /// </summary>
        private DataManager Load(string mainData, string boundaries)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            if (mainData != null)
                File.WriteAllText(Path.Combine(path, Constants.MAIN_DATA_FILENAME), mainData);
            File.WriteAllText(Path.Combine(path, Constants.FIR_BOUNDARIES_FILENAME), boundaries);
            var manager = Load(path);
            Directory.Delete(path, true);
            return manager;
        }

        [Fact]
        public void LoadsTheShippedFiles()
        {
            // The shipped data files sit next to the DataManager assembly, so that assembly's
            // folder serves as the data path.
            var data = Load(Path.GetDirectoryName(typeof(DataManager).Assembly.Location));

            Assert.Empty(mErrors);
            Assert.Equal(1, mCompleted);
            // One status is raised per part, in the order the parts are loaded.
            Assert.Equal(new[] { "Countries", "Airports", "FIRs", "UIRs", "FIR boundaries" }, mParts);
            // what the main form starts on
            Assert.Equal(new[] { "K", "PA", "PH" }, data.Countries["USA"].AirportPrefixes);
            Assert.Equal("Boston", data.Firs["KZBW"].Name);
            Assert.Equal("KZBW", data.FirBoundaries["KZBW"].Id);
            // GetAirport takes the ICAO code, while Airports is keyed by the shorter code, and
            // both must give the very same object.
            Assert.Same(data.GetAirport("KBOS"), data.Airports["BOS"]);
            Assert.Equal("London Heathrow", data.GetAirportName("LHR"));
            Assert.True(data.FirBoundaries["EGGX"].IsOceanic);
            Assert.Equal("LTC", Assert.Single(data.SectorBoundaries).Id);
            Assert.Equal(new[] { "EGTT", "EGPX" }, data.GetUir("EGXX").MemberFirs);

            Assert.Equal("United Kingdom", data.GetCountryName("EG"));
            Assert.Equal("USA", data.GetCountryNameForIcao("PHNL"));
            Assert.Equal("USA", data.GetCountryNameForIcao("KBOS"));

            // a callsign prefix first, then an ICAO code; rows sharing an ICAO code keep their prefixes
            Assert.Equal("KZBW", data.GetFirByCallsignPrefix("BOS").Icao);
            Assert.Equal("KZBW", data.GetFirByCallsignPrefix("KZBW").Icao);
            Assert.Equal("London Terminal Control", data.GetFirByCallsignPrefix("LTC").Name);
            Assert.Equal("London", data.Firs["EGTT"].Name);

            // Unknown codes give null from the object lookups but an empty string from the name
            // lookups.
            Assert.Null(data.GetAirport("ZZZZ"));
            Assert.Null(data.GetUir("ZZZZ"));
            Assert.Null(data.GetFirByCallsignPrefix("ZZZZ"));
            Assert.Equal("", data.GetAirportName("ZZZZ"));
            Assert.Equal("", data.GetFirName("ZZZZ"));
            Assert.Equal("", data.GetCountryName("ZZ"));
            Assert.Equal("", data.GetCountryNameForIcao("ZZZZ"));
        }

        [Fact]
        public void EveryShippedAirportLiesInItsFir()
        {
            var data = Load(Path.GetDirectoryName(typeof(DataManager).Assembly.Location));

            // For each airport, the search must return exactly the boundary object of the
            // airport's own FIR.
            foreach (var airport in data.Airports.Values)
                Assert.Same(data.FirBoundaries[airport.FirIcao], data.GetFirBoundaryContaining(airport.Loc));
            // mid-Atlantic, west of Shanwick
            Assert.Null(data.GetFirBoundaryContaining(new WorldPoint(50, -40)));
        }

        [Fact]
        public void TheSmallestBoundaryWinsAcrossTheAntimeridian()
        {
            // INNR's four points span latitudes 5 to 15 and longitudes 175 to 185, which lies
            // inside OUTR's 0 to 20 and 170 to 190. Longitudes past 180 carry both boxes over the
            // antimeridian.
            var data = Load("[FIRs]\nOUTR|Outer|OUTR|OUTR\nINNR|Inner|INNR|INNR\n",
                "INNR|0|0|4|5|175|15|185|10|180\n5|175\n5|185\n15|185\n15|175\n" +
                "OUTR|0|0|4|0|170|20|190|10|180\n0|170\n0|190\n20|190\n20|170\n");

            // Longitude -178 is 182 going east, so both boxes hold the point and the smaller one,
            // INNR, is returned.
            Assert.Equal("INNR", data.GetFirBoundaryContaining(new WorldPoint(10, -178)).Id);
            // Latitude 2 and longitude 172 fall below INNR's lower bounds of 5 and 175, so only
            // OUTR holds the point.
            Assert.Equal("OUTR", data.GetFirBoundaryContaining(new WorldPoint(2, 172)).Id);
        }

        [Theory]
        [InlineData("[Airports]\n; comment\nKBOS|Boston|north|-71|BOS|KZBW\n", "", "VATSpy.dat, line 3: ")]
        [InlineData("[FIRs]\nKZBW|Boston|BOS\n", "", "VATSpy.dat, line 2: 4 fields expected, 3 found.")]
        [InlineData("[FIRs]\nKZBW|Boston|BOS|KZBW\n", "KZNY|0|0|1|0|0|0|0|0|0\n0|0\n", "FIRBoundaries.dat, line 1: Boundary KZNY belongs to no FIR")]
        [InlineData("[FIRs]\nKZBW|Boston|BOS|KZBW\n", "KZBW|0|0|3|0|0|0|0|0|0\n0|0\n\n", "FIRBoundaries.dat, line 3: Boundary KZBW lacks 2 points.")]
        [InlineData(null, "", "VATSpy.dat: ")]
        public void ABadOrMissingFileIsReportedByFileAndLine(string mainData, string boundaries, string error)
        {
            Load(mainData, boundaries);

            // A single error must be raised and the load must not complete. StartsWith leaves the
            // end of the message to the parser's own wording.
            Assert.StartsWith(error, Assert.Single(mErrors));
            Assert.Equal(0, mCompleted);
        }
    }
}
