/*
 * Checks Filter.Matches case by case against one controller and one flight. The cases show which
 * criteria are joined with OR by default and with AND once CallsignsAndCids or DepAndDest is set.
 * They also show which criteria must always hold, and how FlightType and HideNoFlightPlan treat a
 * flight.
 */
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Ui;
using Xunit;

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    public class FilterTests
    {
        [Fact]
        public void AtcCallsignsAndCidsAreOredUnlessBothAreRequired()
        {
            var atc = new Atc { Callsign = "EDDF_N_TWR", Cid = "100", Rating = Rating.S2, Facility = Facility.TWR };

            // An empty filter matches nothing.
            Assert.False(new Filter().Matches(atc));
            // patterns are anchored and case-insensitive, "*" takes at least one character
            Assert.True(new Filter { AtcCallsignPatterns = { "eddf_*" } }.Matches(atc));
            // "EDDF" fails because patterns are anchored, and "EDDF_N_TWR*" fails because its star
            // needs at least one more character.
            Assert.False(new Filter { AtcCallsignPatterns = { "EDDF", "EDDF_N_TWR*" } }.Matches(atc));

            // The CID matches even though the callsign pattern doesn't, and one matching criterion
            // is enough until CallsignsAndCids requires both.
            Assert.True(new Filter { AtcCallsignPatterns = { "EGLL_*" }, Cids = { "100" } }.Matches(atc));
            Assert.False(new Filter { AtcCallsignPatterns = { "EGLL_*" }, Cids = { "200" } }.Matches(atc));
            Assert.False(new Filter { AtcCallsignPatterns = { "EGLL_*" }, Cids = { "100" }, CallsignsAndCids = true }.Matches(atc));
            Assert.True(new Filter { AtcCallsignPatterns = { "EDDF_*" }, Cids = { "100" }, CallsignsAndCids = true }.Matches(atc));

            // ratings and facilities must always hold
            Assert.True(new Filter { Ratings = { Rating.S2 }, Facilities = { Facility.TWR } }.Matches(atc));
            Assert.False(new Filter { Cids = { "100" }, Ratings = { Rating.S3 } }.Matches(atc));
            Assert.False(new Filter { Cids = { "100" }, Facilities = { Facility.CTR } }.Matches(atc));
        }

        [Fact]
        public void FlightAirportsAreOredUnlessBothAreRequired()
        {
            var flight = new Flight
            {
                Callsign = "BAW123", Cid = "100", HasFlightPlan = true, Status = FlightStatus.Airborne,
                PlannedDep = "KBOS", DepFirIcao = "KZBW", DepCountryName = "USA",
                PlannedDest = "EGLL", DestFirIcao = "EGTT", DestCountryName = "United Kingdom"
            };

            // controller criteria play no part for flights
            Assert.False(new Filter { Ratings = { Rating.S2 } }.Matches(flight));
            // The CID alone matches, though no flight callsign pattern does.
            Assert.True(new Filter { FlightCallsignPatterns = { "DLH*" }, Cids = { "100" } }.Matches(flight));

            // KBOS matches the departure, so the unmatched destination doesn't count until
            // DepAndDest requires both.
            Assert.True(new Filter { DepAirports = { "KBOS" }, DestAirports = { "KJFK" } }.Matches(flight));
            Assert.False(new Filter { DepAirports = { "KBOS" }, DestAirports = { "KJFK" }, DepAndDest = true }.Matches(flight));
            // an entry may be the FIR instead of the airport
            Assert.True(new Filter { DepAirports = { "KZBW" }, DestAirports = { "EGTT" }, DepAndDest = true }.Matches(flight));
            // The status has to hold as well, and this flight is Airborne, not Arrived.
            Assert.False(new Filter { DepAirports = { "KBOS" }, FlightStatii = { FlightStatus.Arrived } }.Matches(flight));

            // The flight counts as international because the departure and destination country
            // names differ.
            Assert.True(new Filter { FlightType = FlightType.International }.Matches(flight));
            Assert.False(new Filter { FlightType = FlightType.Domestic }.Matches(flight));
            flight.HasFlightPlan = false;
            flight.DestCountryName = "USA";
            // Even with both countries now USA, a flight without a flight plan doesn't count as
            // domestic.
            Assert.False(new Filter { FlightType = FlightType.Domestic }.Matches(flight));
            // HideNoFlightPlan excludes the flight even though its CID matches.
            Assert.False(new Filter { Cids = { "100" }, HideNoFlightPlan = true }.Matches(flight));
        }
    }
}
