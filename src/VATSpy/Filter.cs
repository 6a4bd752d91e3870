using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace VATSpy
{
    /// <summary>
    /// Filter that can apply to ATCs and Flights.
    /// </summary>
    public class Filter
    {
        private string mName = "";
        private List<string> mATCCallsignPatterns = new List<string>();
        private List<string> mFlightCallsignPatterns = new List<string>();
        private List<string> mCIDs = new List<string>();
        private List<string> mDepAirports = new List<string>();
        private List<string> mDestAirports = new List<string>();
        private bool mCallsignsAndCIDs = false;
        private bool mDepAndDest = false;
        private List<Rating> mRatings = new List<Rating>();
        private List<Facility> mFacilities = new List<Facility>();
        private List<FlightStatus> mFlightStatii = new List<FlightStatus>();
        private FlightType mFlightType = FlightType.Either;
        private bool mHideNoFlightPlan = false;

        /// <summary>
        /// The name of the filter.
        /// </summary>
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// The callsign patterns that ATCs must match to fit this filter (i.e. ACC, *_TWR, LOVV*, etc.).
        /// </summary>
        public List<string> ATCCallsignPatterns
        {
            get { return mATCCallsignPatterns; }
            set { mATCCallsignPatterns = value; }
        }
        
        /// <summary>
        /// The callsign patterns that Flights must match to fit this filter.
        /// </summary>
        public List<string> FlightCallsignPatterns
        {
            get { return mFlightCallsignPatterns; }
            set { mFlightCallsignPatterns = value; }
        }

        /// <summary>
        /// The Certificate IDs that ATCs or Pilots must match to fit this filter.
        /// </summary>
        public List<string> CIDs
        {
            get { return mCIDs; }
            set { mCIDs = value; }
        }
            
        /// <summary>
        /// If set to true, then ATCs and Flights must have a callsign that matches
        /// the ATCCallsignPatterns or FlightCallsignPatterns, but also have a
        /// Certificate ID that matches the CIDs. The other option is that they
        /// match either the callsign or the CID criteria.
        /// </summary>
        public bool CallsignsAndCIDs
        {
            get { return mCallsignsAndCIDs; }
            set { mCallsignsAndCIDs = value; }
        }

        /// <summary>
        /// Departure airports for Flights to match.
        /// </summary>
        public List<string> DepAirports
        {
            get { return mDepAirports; }
            set { mDepAirports = value; }
        }
        
        /// <summary>
        /// Destination airports for Flights to match.
        /// </summary>
        public List<string> DestAirports
        {
            get { return mDestAirports; }
            set { mDestAirports = value; }
        }

        /// <summary>
        /// If set to true, then Flights must match both the departure and destination criteria.
        /// The other option is that they match either the departure or the destination criteria.
        /// </summary>
        public bool DepAndDest
        {
            get { return mDepAndDest; }
            set { mDepAndDest = value; }
        }
        
        /// <summary>
        /// The ratings that ATCs must have to fit this filter.
        /// </summary>
        public List<Rating> Ratings
        {
            get { return mRatings; }
            set { mRatings = value; }
        }
        
        /// <summary>
        /// The facilities that ATcs must be logged in as to fit this filter.
        /// </summary>
        public List<Facility> Facilities
        {
            get { return mFacilities; }
            set { mFacilities = value; }
        }
        
        /// <summary>
        /// The flight statuses that Flights must have to fit this filter.
        /// </summary>
        public List<FlightStatus> FlightStatii
        {
            get { return mFlightStatii; }
            set { mFlightStatii = value; }
        }

        /// <summary>
        /// The flight type that the Flight must have to fit this filter.
        /// </summary>
        public FlightType FlightType
        {
            get { return mFlightType; }
            set { mFlightType = value; }
        }

        /// <summary>
        /// Flights that do not have flight plans will be removed if this is true.
        /// </summary>
        public bool HideNoFlightPlan
        {
            get { return mHideNoFlightPlan; }
            set { mHideNoFlightPlan = value; }
        }

        /// <summary>
        /// Matches the filter against an ATC.
        /// </summary>
        /// <param name="atc">The ATC that may or may not match the Filter.</param>
        /// <returns>Returns true if the ATC matches the filter criteria.</returns>
        public bool Matches(ATC atc)
        {
            // A filter with no ATC criteria matches no ATC at all, rather than every ATC.
            // Flight-only criteria such as airports do not count here.
            if (mATCCallsignPatterns.Count == 0 && mCIDs.Count == 0 && mRatings.Count == 0 && mFacilities.Count == 0)
            {
                return false;
            }

            // This flag records only the callsign pattern result; the CID result is kept
            // separately in matchesCID.
            bool matchesCallsign = false;
            bool callsignItemsExist = false;
            bool CIDItemsExist = false;

            if (mATCCallsignPatterns.Count > 0)
            {
                callsignItemsExist = true;

                for (int i = 0; i < mATCCallsignPatterns.Count; ++i)
                {
                    string pattern = mATCCallsignPatterns[i];

                    // Only "*" is turned into a wildcard, and it becomes ".+", so it needs at
                    // least one character: "*_TWR" matches "EDDM_TWR" but not "_TWR". Other regex
                    // characters such as "." or "?" in a pattern keep their regex meaning, and
                    // "^...$" anchors the pattern to the whole callsign, case-insensitively.
                    pattern = string.Format("^{0}$", pattern.Replace("*", ".+"));

                    if (Regex.IsMatch(atc.Callsign, pattern, RegexOptions.IgnoreCase))
                    {
                        matchesCallsign = true;
                        break;
                    }
                }

                // In "and" mode, a callsign miss rejects at once. An empty pattern list is
                // skipped, so with only CIDs set the CID check decides on its own.
                if (mCallsignsAndCIDs && !matchesCallsign)
                {
                    return false;
                }
            }

            bool matchesCID = false;
            
            if (mCIDs.Count > 0)
            {
                CIDItemsExist = true;

                // This is an exact, case-sensitive comparison, unlike the callsign patterns.
                if (mCIDs.Contains(atc.CID))
                {
                    matchesCID = true;
                }

                if (mCallsignsAndCIDs && !matchesCID)
                {
                    return false;
                }
            }

            // In "or" mode, an empty callsign or CID list is ignored rather than treated as a
            // failed match. The three checks reject only when every list that has entries failed
            // to match.
            if (!mCallsignsAndCIDs)
            {
                if (callsignItemsExist && CIDItemsExist && !matchesCallsign && !matchesCID)
                {
                    return false;
                }

                if (!callsignItemsExist && CIDItemsExist && !matchesCID)
                {
                    return false;
                }

                if (callsignItemsExist && !CIDItemsExist && !matchesCallsign)
                {
                    return false;
                }
            }

            // Ratings and facilities always combine with "and" against the callsign/CID result,
            // whatever CallsignsAndCIDs says. An empty list means no restriction.
            if (mRatings.Count > 0 && !mRatings.Contains(atc.Rating))
            {
                return false;
            }
                
            if (mFacilities.Count > 0 && !mFacilities.Contains(atc.Facility))
            {
                return false;
            }
                
            return true;
        }

        /// <summary>
        /// Matches the filter against a Flight.
        /// </summary>
        /// <param name="flight">The Flight that may or may not match the Filter.</param>
        /// <returns>Returns true if the Flight matches the filter criteria.</returns>
        public bool Matches(Flight flight)
        {
            // A filter with no flight criteria matches no flight. HideNoFlightPlan alone does not
            // count as a criterion, so a filter with only that set matches nothing.
            if (mFlightCallsignPatterns.Count == 0 && mCIDs.Count == 0 && mDepAirports.Count == 0 && mDestAirports.Count == 0 && mFlightStatii.Count == 0 && mFlightType == FlightType.Either)
            {
                return false;
            }

            bool matchesCallsign = false;
            bool callsignItemsExist = false;
            bool CIDItemsExist = false;

            if (mFlightCallsignPatterns.Count > 0)
            {
                callsignItemsExist = true;

                for (int i = 0; i < mFlightCallsignPatterns.Count; ++i)
                {
                    string pattern = mFlightCallsignPatterns[i];

                    // Same wildcard rule as for ATCs: "*" becomes ".+" (at least one character),
                    // the pattern is anchored to the whole callsign, and other regex characters
                    // stay live.
                    pattern = string.Format("^{0}$", pattern.Replace("*", ".+"));

                    if (Regex.IsMatch(flight.Callsign, pattern, RegexOptions.IgnoreCase))
                    {
                        matchesCallsign = true;
                        break;
                    }
                }

                if (mCallsignsAndCIDs && !matchesCallsign)
                {
                    return false;
                }
            }

            bool matchesCID = false;
            
            if (mCIDs.Count > 0)
            {
                CIDItemsExist = true;

                if (mCIDs.Contains(flight.CID))
                {
                    matchesCID = true;
                }

                if (mCallsignsAndCIDs && !matchesCID)
                {
                    return false;
                }
            }

            if (!mCallsignsAndCIDs)
            {
                if (callsignItemsExist && CIDItemsExist && !matchesCallsign && !matchesCID)
                {
                    return false;
                }

                if (!callsignItemsExist && CIDItemsExist && !matchesCID)
                {
                    return false;
                }

                if (callsignItemsExist && !CIDItemsExist && !matchesCallsign)
                {
                    return false;
                }
            }
            
            // Each side accepts either the planned airport code or the FIR code, so one list can
            // mix airports and regions. In "and" mode, an empty list leaves that side
            // unconstrained.
            if (mDepAndDest)
            {
                if (mDepAirports.Count > 0 && !mDepAirports.Contains(flight.PlannedDep) && !mDepAirports.Contains(flight.DepFIRICAO))
                {
                    return false;
                }
                
                if (mDestAirports.Count > 0 && !mDestAirports.Contains(flight.PlannedDest) && !mDestAirports.Contains(flight.DestFIRICAO))
                {
                    return false;
                }
            }
            else if (mDepAirports.Count > 0 || mDestAirports.Count > 0)
            {
                bool depOrDest = false;
                
                if (mDepAirports.Count > 0)
                {
                    if (mDepAirports.Contains(flight.PlannedDep) || mDepAirports.Contains(flight.DepFIRICAO))
                    {
                        depOrDest = true;
                    }
                }
                
                if (mDestAirports.Count > 0)
                {
                    if (mDestAirports.Contains(flight.PlannedDest) || mDestAirports.Contains(flight.DestFIRICAO))
                    {
                        depOrDest = true;
                    }
                }

                if (!depOrDest)
                {
                    return false;
                }
            }

            // Statuses always combine with "and"; an empty list allows any status.
            if (mFlightStatii.Count > 0 && !mFlightStatii.Contains(flight.Status))
            {
                return false;
            }

            // Domestic and International both require a flight plan, so flights without one are
            // dropped whenever a type is chosen, whatever HideNoFlightPlan says. Domestic means
            // the departure and destination country names are equal; any other type means they
            // differ.
            if (mFlightType != FlightType.Either)
            {
                if (!flight.HasFlightPlan)
                {
                    return false;
                }
                
                if (mFlightType == FlightType.Domestic)
                {
                    if (flight.DepCountryName != flight.DestCountryName)
                    {
                        return false;
                    }

                }
                else
                {
                    if (flight.DepCountryName == flight.DestCountryName)
                    {
                        return false;
                    }
                }
            }

            // This check is applied last, after every other criterion has passed.
            if (mHideNoFlightPlan && !flight.HasFlightPlan)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the name of the Filter.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
