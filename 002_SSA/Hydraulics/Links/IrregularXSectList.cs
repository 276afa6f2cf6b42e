using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links
{
    /// <summary>
    /// List of irregular cross sections
    /// </summary>
    public class IrregularXSectList : List<IrregularXSect>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IrregularXSectList()
        {
        }

        /// <summary>
        /// Deep copy.
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public IrregularXSectList(IrregularXSectList ObjToCopy)
        {
            // The cloned sequence is turned into a list before AddRange, which keeps the source
            // order.
            this.AddRange(ObjToCopy.Clone().ToList());
        }

        /// <summary>
        /// Finds the first irregular cross section by handle or label (label not case sensitive)
        /// </summary>
        public IrregularXSect GetIrregularXSect(IRREGULARXSECT_SEARCH_ON SearchParamter, object SearchValue)
        {
            switch (SearchParamter)
            {
                case IRREGULARXSECT_SEARCH_ON.ON_ENTITY_HANDLE:
                    // Convert.ToInt64 runs once per element. A null value searches for handle 0,
                    // and a value that cannot be converted throws once the list has an element.
                    return this.FirstOrDefault(CurrXSect => CurrXSect.EntityHandle == Convert.ToInt64(SearchValue));
                case IRREGULARXSECT_SEARCH_ON.ON_LABEL:
                    // Both sides are upper-cased in the current culture. A null SearchValue or
                    // Label throws once compared. With duplicates, the first in list order wins.
                    return this.FirstOrDefault(CurrXSect => CurrXSect.Label.ToUpper() == SearchValue.ToString().ToUpper());
            }
            return null;
        }
    }
}
