/*
 * Keeps a list of Inflow objects and finds one by entity handle, label or node handle.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
    using Autodesk.SOLLETRO.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Inflows : List<Inflow>
    {
        #region Constructors

        public Inflows() { }

        public Inflows(Inflows ObjToCopy)
        {
            AddRange(ObjToCopy.Clone().ToList());
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Collects every match, then returns the first in list order. It returns null when nothing
        /// matches or SearchParamter is none of the three handled values. The where clause runs per
        /// element, so on an empty list SearchValue is never converted; otherwise a value
        /// Convert.ToInt64 cannot handle, such as "abc", throws to the caller. Labels are compared
        /// after ToUpper on both sides, so "mh-1" finds "MH-1".
        /// </summary>
        public Inflow GetInflow(INFLOW_SEARCH_ON SearchParamter, object SearchValue)
        {
            Inflows LstInflows = new Inflows();
            try
            {
                IEnumerable<Inflow> Query;

                switch (SearchParamter)
                {
                    case (INFLOW_SEARCH_ON.ON_ENTITY_HANDLE):
                        Query = from Inflow CurrInflow in this
                                where CurrInflow.EntityHandle == Convert.ToInt64(SearchValue)
                                select CurrInflow;
                        LstInflows.AddRange(Query);
                        break;

                    case (INFLOW_SEARCH_ON.ON_LABEL):
                        Query = from Inflow CurrInflow in this
                                where CurrInflow.Label.ToUpper() == SearchValue.ToString().ToUpper()
                                select CurrInflow;
                        LstInflows.AddRange(Query);
                        break;

                    case (INFLOW_SEARCH_ON.ON_NODE_HANDLE):
                        Query = from Inflow CurrInflow in this
                                where CurrInflow.NodeHandle == Convert.ToInt64(SearchValue)
                                select CurrInflow;
                        LstInflows.AddRange(Query);
                        break;
                }
                if (LstInflows != null && LstInflows.Count > 0)
                {
                    return LstInflows.ElementAt(0);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion Public Methods
    }
}
