/*
 * Shared constants: the three data file names, two radii used by map code, the network status
 * address, and the request timeout.
 */
namespace BelnoBex.Quamerio.VatSpy.Core
{
    public class Constants
    {
        public const string MAIN_DATA_FILENAME = "VATSpy.dat";
        public const string FIR_BOUNDARIES_FILENAME = "FIRBoundaries.dat";
        public const string COASTLINES_FILENAME = "Coastlines.dat";
        public const double ON_FIELD_RADIUS = 3.0;
        public const double APPROACH_CIRCLE_RADIUS = 1.5;
        public const string QUAMERIO_NETWORK_STATUS_URL = @"https://network-status.quamerio.net/";
        /// <summary>
        /// In milliseconds, for ConfigurableWebClient.
        /// </summary>
        public const int WEB_REQUEST_TIMEOUT = 30000;
    }
}
