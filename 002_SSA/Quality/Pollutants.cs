/*
 * Keeps the project's pollutants as a list and adds lookup helpers on top of it. The helpers find
 * the first pollutant by entity handle or by label, map a units string to MASS_UNITS, and check
 * whether a label is already used by a different pollutant. Label matching in GetPollutant ignores
 * case, while IsDuplicateID compares labels exactly.
 */
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.SOLLETRO.SSA.Data.Quality
{
    /// <summary>
    /// This object holds the different pollutants.
    /// </summary>
    public class Pollutants : List<Pollutant>
    {
        /// <summary>
        /// This returns true or floes based on whether the object has any pollutants.
        /// </summary>
        public bool IsEmpty
        {
            // Reports true for a list with no items and false once Count is above 0.
            get
            {
                if (this == null)
                {
                    return true;
                }
                else if (Count > 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public Pollutants() : base() { }

        public Pollutants(Pollutants ObjToCopy)
        {
            this.AddRange(ObjToCopy.Clone().ToList());
        }

        /// <summary>
        /// This method returns the pollutants objects based on search parameter and search value provided.
        /// </summary>
        /// <param name="SearchParamter"></param>
        /// <param name="SearchValue"></param>
        /// <returns></returns>
        public Pollutant GetPollutant(POLLUTANT_SEARCH_ON SearchParamter, object SearchValue)
        {
            Pollutants SearchedPollutants = new Pollutants();
            try
            {
                IEnumerable<Pollutant> ies;
                // Only the two listed search kinds are handled. Any other value leaves the result
                // list empty, so the method returns null.
                switch (SearchParamter)
                {
                    case POLLUTANT_SEARCH_ON.ON_ENTITY_HANDLE:
                        // SearchValue goes through Convert.ToInt64, so a numeric string or any
                        // integer type matches. A non-numeric string throws a FormatException.
                        ies = from CurrPollutant in this where CurrPollutant.EntityHandle == Convert.ToInt64(SearchValue) select CurrPollutant;
                        SearchedPollutants.AddRange(ies);
                        break;
                    case POLLUTANT_SEARCH_ON.ON_LABEL:
                        // Both sides are upper-cased, so a search for "tss" finds a pollutant
                        // labelled "TSS". A null Label or SearchValue throws.
                        ies = from CurrPollutant in this where CurrPollutant.Label.ToUpper() == SearchValue.ToString().ToUpper() select CurrPollutant;
                        SearchedPollutants.AddRange(ies);
                        break;
                    default:
                        break;
                }
                if (SearchedPollutants != null && SearchedPollutants.Count > 0)
                {
                    // When several pollutants share a handle or label, only the first match in
                    // list order is returned.
                    return SearchedPollutants.ElementAt(0);
                }
                return null;
            }
            catch
            {
                // Rethrows the original exception, so a conversion or null error reaches the
                // caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// This methods gives Pollutant Units
        /// </summary>
        /// <param name="PollutantUnits"></param>
        /// <returns></returns>
        public MASS_UNITS GetPollutantUnits(string PollutantUnits)
        {
            // Compares upper-cased text, so "mg/l" and "MG/L" both give MG_BY_L. Any other string
            // gives UserDefined, and a null string throws.
            if (PollutantUnits.ToUpper() == "MG/L")
            {
                return MASS_UNITS.MG_BY_L;
            }
            else if (PollutantUnits.ToUpper() == "UG/L")
            {
                return MASS_UNITS.UG_BY_L;
            }
            else
            {
                return MASS_UNITS.UserDefined;
            }
        }

        /// <summary>
        /// This checks if ID already exists
        /// </summary>
        /// <param name="IDToCheck"></param>
        /// <param name="Handle"></param>
        /// <returns></returns>
        public bool IsDuplicateID(string IDToCheck, long Handle)
        {
            Pollutant ExistingObject = null;
            if (IsEmpty)
                return false;
            // An exact, case-sensitive label match, unlike GetPollutant. Only the first match is
            // examined.
            ExistingObject = (from CurrSnowPack in this where CurrSnowPack.Label == IDToCheck select CurrSnowPack).FirstOrDefault();
            if (ExistingObject == null)
                return false;
            else if (ExistingObject.EntityHandle == Handle)
                return false;
            // Reached only when the first pollutant with that label has a different handle. For
            // example, with "TSS" at handle 5: ("TSS", 5) gives false, ("TSS", 7) gives true, and
            // ("tss", 7) gives false.
            return true;
        }
    }
}
