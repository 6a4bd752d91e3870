/*
 * Turns a one-letter flight rules code into a FlightRules value, ignoring case. Any other string,
 * including an empty or longer one, gives Unknown.
 */
namespace BelnoBex.Quamerio.VatSpy.Data
{
    public static class FlightRulesExtensions
    {
        public static FlightRules ToFlightRules(this string s)
        {
            // A null string throws here.
            switch (s.ToUpper())
            {
                case "V":
                    return FlightRules.VFR;
                case "I":
                    return FlightRules.IFR;
                case "D":
                    return FlightRules.DVFR;
                case "S":
                    return FlightRules.SVFR;
                default:
                    return FlightRules.Unknown;
            }
        }
    }
}
