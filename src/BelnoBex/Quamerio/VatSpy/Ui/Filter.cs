/*
 * Holds a user-defined filter, serialized to XML with some element names overridden, and decides
 * whether a controller or a flight matches it. Each Matches overload returns false when none of
 * its relevant criteria are set. It then applies callsign patterns and CIDs: both must match when
 * CallsignsAndCids is true, and either one is enough otherwise. Every other criterion that is set
 * is a further requirement. An empty list means that criterion is not applied.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using BelnoBex.Quamerio.VatSpy.Data;

namespace BelnoBex.Quamerio.VatSpy.Ui
{
    public class Filter
    {
        public string Name { get; set; } = "";

        [XmlArray("ATCCallsignPatterns")]
        public List<string> AtcCallsignPatterns { get; set; } = new List<string>();

        public List<string> FlightCallsignPatterns { get; set; } = new List<string>();

        [XmlArray("CIDs")]
        public List<string> Cids { get; set; } = new List<string>();

        /// <summary>
        /// When true, a target must match each of the callsign pattern and CID lists that are
        /// non-empty. When false, a match in either non-empty list is enough.
        /// </summary>
        [XmlElement("CallsignsAndCIDs")]
        public bool CallsignsAndCids { get; set; }

        public List<string> DepAirports { get; set; } = new List<string>();

        public List<string> DestAirports { get; set; } = new List<string>();

        /// <summary>
        /// When true, each non-empty airport list must match. When false, a match in either
        /// non-empty list is enough.
        /// </summary>
        public bool DepAndDest { get; set; }

        public bool HideNoFlightPlan { get; set; }

        public List<Rating> Ratings { get; set; } = new List<Rating>();

        public List<Facility> Facilities { get; set; } = new List<Facility>();

        public List<FlightStatus> FlightStatii { get; set; } = new List<FlightStatus>();

        /// <summary>
        /// Either turns off the domestic/international check. Any other value also requires the
        /// flight to have a flight plan.
        /// </summary>
        public FlightType FlightType { get; set; } = FlightType.Either;

        /// <summary>
        /// Rules run in order, and the first one that fails returns false.
        /// </summary>
        public bool Matches(Atc atc)
        {
            // null filter
            if (AtcCallsignPatterns.Count == 0 &&
                Cids.Count == 0 &&
                Ratings.Count == 0 &&
                Facilities.Count == 0)
            {
                // A filter with none of these set matches no controller rather than every one.
                // Flight-only settings are not looked at here.
                return false;
            }

            bool foundCallsign = false;
            bool usingCallsign = false;

            if (AtcCallsignPatterns.Count > 0)
            {
                usingCallsign = true;

                for (int i = 0; i < AtcCallsignPatterns.Count; i++)
                {
                    // convert the wildcard character to appropriate regex
                    string pat = AtcCallsignPatterns[i];
                    // Example: ABC_* becomes ^ABC_.+$, which matches ABC_CTR case-insensitively
                    // but not ABC_, because * needs at least one character. Any other regex
                    // metacharacters in the pattern keep their regex meaning.
                    pat = $"^{pat.Replace("*", ".+")}$";

                    // check for a match
                    if (Regex.IsMatch(atc.Callsign, pat, RegexOptions.IgnoreCase))
                    {
                        foundCallsign = true;
                        break;
                    }
                }

                // using both callsigns and cids and no match
                if (CallsignsAndCids && !foundCallsign)
                    return false;
            }

            bool foundCid = false;
            bool usingCid = false;

            if (Cids.Count > 0)
            {
                // CIDs are compared as exact, case-sensitive strings through List.Contains.
                usingCid = true;

                // check for a match
                if (Cids.Contains(atc.Cid))
                    foundCid = true;

                // using both callsigns and cids and no match
                if (CallsignsAndCids && !foundCid)
                    return false;
            }

            // not using both the callsign list and the CID list
            if (!CallsignsAndCids)
            {
                // In either-or mode a target fails only when every list in use missed. Example:
                // with patterns and CIDs both set, a matching callsign passes even if the CID is
                // not listed.
                if (usingCallsign && usingCid && !foundCallsign && !foundCid)
                    return false;
                else if (!usingCallsign && usingCid && !foundCid)
                    return false;
                else if (usingCallsign && !usingCid && !foundCallsign)
                    return false;
            }

            // check rating
            if (Ratings.Count > 0 && !Ratings.Contains(atc.Rating))
                return false;

            // check facility ID
            if (Facilities.Count > 0 && !Facilities.Contains(atc.Facility))
                return false;

            return true;
        }

        /// <summary>
        /// Uses the same callsign and CID logic as the controller overload, then adds checks for
        /// airports, status, domestic/international and flight plan.
        /// </summary>
        public bool Matches(Flight flight)
        {
            if (FlightCallsignPatterns.Count == 0 &&
                Cids.Count == 0 &&
                DepAirports.Count == 0 &&
                DestAirports.Count == 0 &&
                FlightStatii.Count == 0 &&
                FlightType == FlightType.Either)
            {
                // Ratings and Facilities are not checked for flights. A filter with only those
                // set, or with only HideNoFlightPlan set, therefore matches no flight.
                return false;
            }

            bool foundCallsign = false;
            bool usingCallsign = false;

            if (FlightCallsignPatterns.Count > 0)
            {
                usingCallsign = true;

                for (int i = 0; i < FlightCallsignPatterns.Count; i++)
                {
                    // convert the wildcard character to appropriate regex
                    string pat = FlightCallsignPatterns[i];
                    pat = $"^{pat.Replace("*", ".+")}$";

                    // check for a match
                    if (Regex.IsMatch(flight.Callsign, pat, RegexOptions.IgnoreCase))
                    {
                        foundCallsign = true;
                        break;
                    }
                }

                // using both callsigns and cids and no match
                if (CallsignsAndCids && !foundCallsign)
                    return false;
            }

            bool foundCid = false;
            bool usingCid = false;

            if (Cids.Count > 0)
            {
                usingCid = true;

                // check for a match
                if (Cids.Contains(flight.Cid))
                    foundCid = true;

                // using both callsigns and cids and no match
                if (CallsignsAndCids && !foundCid)
                    return false;
            }

            // not using both the callsign list and the CID list
            if (!CallsignsAndCids)
            {
                if (usingCallsign && usingCid && !foundCallsign && !foundCid)
                    return false;
                else if (!usingCallsign && usingCid && !foundCid)
                    return false;
                else if (usingCallsign && !usingCid && !foundCallsign)
                    return false;
            }

            // check for a match using both dep and dest
            if (DepAndDest)
            {
                // Each list entry is compared with both the planned airport and the FIR ICAO for
                // that end of the flight, so a list can hold either kind of code.
                if (DepAirports.Count > 0 &&
                    !DepAirports.Contains(flight.PlannedDep) &&
                    !DepAirports.Contains(flight.DepFirIcao))
                {
                    return false;
                }

                if (DestAirports.Count > 0 && 
                    !DestAirports.Contains(flight.PlannedDest) &&
                    !DestAirports.Contains(flight.DestFirIcao))
                {
                    return false;
                }
            }
            else
            {
                // otherwise one or the other
                if (DepAirports.Count > 0 || DestAirports.Count > 0)
                {
                    // Example: with departure list [X] and destination list [Y], a flight from X
                    // to Z passes because only one side has to match.
                    bool foundDep = false;
                    if (DepAirports.Count > 0)
                    {
                        if (DepAirports.Contains(flight.PlannedDep) ||
                            DepAirports.Contains(flight.DepFirIcao))
                        {
                            foundDep = true;
                        }
                    }

                    bool foundDest = false;
                    if (DestAirports.Count > 0)
                    {
                        if (DestAirports.Contains(flight.PlannedDest) ||
                            DestAirports.Contains(flight.DestFirIcao))
                        {
                            foundDest = true;
                        }
                    }

                    if (!foundDep && !foundDest)
                        return false;
                }
            }

            if (FlightStatii.Count > 0 && !FlightStatii.Contains(flight.Status))
            {
                return false;
            }

            // Example: with Domestic, a flight passes when DepCountryName equals DestCountryName.
            // International needs them to differ. A flight without a plan fails in both cases.
            if (FlightType != FlightType.Either)
            {
                // make sure there's a flight plan
                if (!flight.HasFlightPlan)
                    return false;

                // filtering for domestic
                if (FlightType == FlightType.Domestic)
                {
                    if (flight.DepCountryName != flight.DestCountryName)
                        return false;
                }
                // filtering for international
                else
                {
                    if (flight.DepCountryName == flight.DestCountryName)
                        return false;
                }
            }

            // Applied last and independently of FlightType.
            if (HideNoFlightPlan && !flight.HasFlightPlan)
                return false;

            return true;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
