/*
 * Plain enums for controller rating, facility, flight rules, popup kind and flight status,
 * numbered from zero in declaration order.
 */
using System.Xml.Serialization;

namespace BelnoBex.Quamerio.VatSpy.Data {
    public enum Rating {
        OBS,
        S1,
        S2,
        S3,
        C1,
        C2,
        C3,
        I1,
        I2,
        I3,
        SUP,
        ADM
    }

    public enum Facility {
        OBS,
        ATIS,
        DEL,
        GND,
        TWR,
        APP,
        DEP,
        CTR,
        FSS,
        NONE
    }

    /// <summary>
    /// Unknown is 0, so an unset FlightRules field reads as Unknown.
    /// </summary>
    public enum FlightRules {
        Unknown,
        VFR,
        IFR,
        SVFR,
        DVFR
    }

    /// <summary>
    /// Covers flights, FIR and UIR areas, approach and airports, including departure and arrival
    /// lists.
    /// </summary>
    public enum MapPopupType {
        Flight,
        UnstaffedFir,
        StaffedFir,
        StaffedUir,
        Approach,
        UnstaffedAirport,
        Airport,
        Departures,
        Arrivals
    }

    public enum FlightStatus {
        Departing,
        Airborne,
        Arrived
    }
}
