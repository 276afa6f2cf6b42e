/*
 * Keeps aquifers in a list, looks one up by entity handle or by label, and reports whether a label
 * is already taken by a different aquifer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    /// <summary>
    /// List of Aquifers
    /// </summary>
    public class Aquifers:List<Aquifer>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public Aquifers()
        {
        }
        /// <summary>
        /// Deeo copy.
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public Aquifers(Aquifers ObjToCopy)
        {
            this.AddRange(ObjToCopy.Clone().ToList());
        }
        /// <summary>
        /// Identify whats empty
        /// </summary>
        public Boolean IsEmpty
        {
            get
            {
                if(this == null)
                {
                    return true;
                }
                // Emptiness is decided by Count alone, so a list holding zero aquifers gives true.
                if(this.Count > 0)
                {
                    return false; 
                }
                else
                {
                    return true; 
                }
            }
        }

        /// <summary>
        /// Returns the first match in list order, or null. A search parameter the switch does not
        /// handle also leaves the result list empty and returns null. For a handle search
        /// SearchValue goes through Convert.ToInt64, so 42 and "42" both match handle 42. A label
        /// search compares upper-cased strings, so "aq-1" matches "AQ-1".
        /// </summary>
        public Aquifer GetAquifer(AQUIFER_SEARCH_ON SearchParamter, object SearchValue)
        {
            Aquifers aq = new Aquifers();
            try
            {
                switch(SearchParamter)
                {
                    case AQUIFER_SEARCH_ON.ON_ENTITY_HANDLE:
                        aq.AddRange(this.Where(CurrAquifer => (CurrAquifer.EntityHandle == Convert.ToInt64(SearchValue))));
                        break;
                    case AQUIFER_SEARCH_ON.ON_LABEL:
                        aq.AddRange(this.Where(CurrAquifer => CurrAquifer.Label.ToUpper() == SearchValue.ToString().ToUpper()));
                        break;
                }

                if (aq != null && aq.Count > 0)
                {
                    return aq.ElementAt(0);
                }
                return null;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Identify tht duplicate string or not
        /// </summary>
        /// <param name="IDToCheck"></param>
        /// <param name="Handle"></param>
        /// <returns></returns>
        public bool IsDuplicateID(string IDToCheck, long Handle)
        {
            Aquifer aq = null; 
            
            if(this.IsEmpty)
            {
                return false; 
            }

            // Unlike GetAquifer, this label comparison is case-sensitive, and only the first
            // aquifer with that label is examined.
            aq = this.FirstOrDefault(CurrSnowPack => CurrSnowPack.Label == IDToCheck);
            // A label held by the aquifer whose handle equals Handle is not a duplicate. For
            // example, label "A1" on handle 7 gives false when checked with Handle 7 and true when
            // checked with Handle 8.
            if (aq == null)
            {
                return false;
            }
            else if (aq.EntityHandle == Handle)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
