using System;
using System.Text.RegularExpressions;

namespace BelnoBex.Quamerio.VatSpy.Utils
{
    public static class StringExtensions
    {
        /// <summary>
        /// Extracts prefix, infix, suffix from callsign. The infix should be the human name of the person controlling the position. 
        /// If it can be proven that the raised performance impact of this function is seriously causing issues, we can move it to
        /// the data update manager with the understanding that the prefix / infix / suffix lists will become internal.
        /// </summary>
        public static (string prefix, string infix, string suffix) GetPrefixInfixSuffix(this string callsign)
        {
            // Runs of underscores collapse first. Without this, "EDDF_N__TWR" would give the infix
            // "N_" instead of "N".
            string sanitised = Regex.Replace(callsign, "_+", "_");

            var firstUnderscorePos = sanitised.IndexOf('_');
            // With no underscore, the whole callsign is the prefix and the other parts are empty.
            if (firstUnderscorePos == -1)
            {
                // Pretty suspect callsign.
                return (prefix: sanitised, infix: "", suffix: "");
            }

            string prefix = sanitised.Substring(0, firstUnderscorePos);
            int lastUnderscorePos = sanitised.LastIndexOf('_');

            string suffix = "";
            if (lastUnderscorePos != -1)
            {
                suffix = sanitised.Substring(lastUnderscorePos + 1);
            }

            string infix = "";

            // For "EDDF_N_TWR" the underscores are at 4 and 6, so the infix is "N". For "EDDF_TWR"
            // first equals last, so the infix stays empty.
            if (lastUnderscorePos - firstUnderscorePos > 1)
            {
                infix = sanitised.Substring(firstUnderscorePos + 1,
                    lastUnderscorePos - firstUnderscorePos - 1);
            }

            return (prefix, infix, suffix);
        }
    }
}
