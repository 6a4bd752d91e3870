/*
 * Map enums: history position, zoom direction, colour keys and detail levels.
 */
namespace BelnoBex.Quamerio.VatSpy.Ui.Map {
    /// <summary>
    /// None is 0, so it is the default when there is no history.
    /// </summary>
    public enum ViewQueuePosition {
        None,
        Start,
        Middle,
        End
    }

    public enum ZoomDirection {
        In,
        Out
    }

    /// <summary>
    /// Under XmlSerializer, the three tagged members are written as UnstaffedFIR, StaffedFIR and
    /// UIR; all other members keep their own names.
    /// </summary>
    public enum MapColor {
        Sea,
        Land,
        Coastline,
        [System.Xml.Serialization.XmlEnum( "UnstaffedFIR" )]
        UnstaffedFir,
        [System.Xml.Serialization.XmlEnum( "StaffedFIR" )]
        StaffedFir,
        [System.Xml.Serialization.XmlEnum( "UIR" )]
        Uir,
        FlightSymbol,
        FlightCallsign,
        ApproachCircle,
        FlightHighlight,
        AirportLabel,
        DepDestLines,
        MapPopupBackground,
        MapPopupText
    }

    /// <summary>
    /// Numbered VeryLow = 0 to VeryHigh = 4, so the levels can be compared in order.
    /// </summary>
    public enum DetailLevel {
        VeryLow,
        Low,
        Medium,
        High,
        VeryHigh
    }
}
