/*
 * Keeps a list of Curve objects and offers two lookups: all curves of one CURVE_TYPE, or the first
 * curve with a given entity handle or label. Both scan the list in order with LINQ and copy the
 * matches into a new Curves. GetCurveByType returns that list, and GetCurve returns its first
 * item.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Others
{
    using Autodesk.SOLLETRO.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Curves : List<Curve>
    {
        #region Constructors

        public Curves() { }

        /// <summary>
        /// Fills the new list from ObjToCopy.Clone(), so the result is a separate list object from
        /// ObjToCopy.
        /// </summary>
        public Curves(Curves ObjToCopy)
        {
            AddRange(ObjToCopy.Clone().ToList());
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Each listed case keeps the curves whose CurveType equals the requested one and returns
        /// them, in list order, in a new Curves that is empty when none match. A type without its
        /// own case reaches default and gets null instead, so callers must handle both null and
        /// empty. A new CURVE_TYPE value needs its own case to be searchable.
        /// </summary>
        public Curves GetCurveByType(CURVE_TYPE CurveType)
        {
            // Both start null and are set in the case taken; every case, default included, returns
            // before leaving the switch.
            IEnumerable<Curve> Query = null;
            Curves LstCurves = null;
            switch (CurveType)
            {
                case CURVE_TYPE.CONTROL_SETTINGS:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.CONTROL_SETTINGS
                            select CurrCurve;
                    // A fresh Curves is built on each call, so adding to or removing from the
                    // result does not change this list.
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.CUSTOM_SHAPE:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.CUSTOM_SHAPE
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.FLOW_DIVERSION:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.FLOW_DIVERSION
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.HEC1_MARICOPA_COUNTY:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.HEC1_MARICOPA_COUNTY
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.HEC1_TIME_AREA:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.HEC1_TIME_AREA
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.HEC1_UNIT_HYDROGRAPH:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.HEC1_UNIT_HYDROGRAPH
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.HEC1_XSECTION:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.HEC1_XSECTION
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.INLET:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.INLET
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.INLET_DEPTH:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.INLET_DEPTH
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.INLET_FLOW:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.INLET_FLOW
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.OUTFALL_TIDAL:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.OUTFALL_TIDAL
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.OUTLET_RATING:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.OUTLET_RATING
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                // Example: with curves of types PUMP_TYPE1, STORAGE and PUMP_TYPE1 in that order,
                // asking for PUMP_TYPE1 returns the first and third curves in that order, and
                // asking for STORAGE returns only the second.
                case CURVE_TYPE.PUMP_TYPE1:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.PUMP_TYPE1
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.PUMP_TYPE2:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.PUMP_TYPE2
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.PUMP_TYPE3:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.PUMP_TYPE3
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.PUMP_TYPE4:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.PUMP_TYPE4
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                case CURVE_TYPE.STORAGE:
                    Query = from Curve CurrCurve in this
                            where CurrCurve.CurveType == CURVE_TYPE.STORAGE
                            select CurrCurve;
                    LstCurves = new Curves();
                    LstCurves.AddRange(Query);
                    return LstCurves;

                // Returns null, not an empty Curves, so calling Count on the result without a
                // check fails for these types.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the list of all matches and returns the first. It returns null when none match or
        /// SearchParamter is neither ON_ENTITY_HANDLE nor ON_LABEL.
        /// </summary>
        public Curve GetCurve(CURVE_SEARCH_ON SearchParamter, object SearchValue)
        {
            Curves LstCurves = new Curves();
            try
            {
                IEnumerable<Curve> Query;
                switch (SearchParamter)
                {
                    // Convert.ToInt64 runs inside the where clause, once per curve. With no curves
                    // it never runs, and a SearchValue it cannot convert throws only when there is
                    // a curve to test. A null SearchValue converts to 0.
                    case (CURVE_SEARCH_ON.ON_ENTITY_HANDLE):
                        Query = from Curve CurrCurve in this
                                where CurrCurve.EntityHandle == Convert.ToInt64(SearchValue)
                                select CurrCurve;
                        LstCurves.AddRange(Query);
                        break;

                    // Both sides go through ToUpper, so the match ignores case: "pump a" finds a
                    // curve labelled "PUMP A". A null SearchValue, or a curve with a null Label,
                    // throws a NullReferenceException when reached.
                    case (CURVE_SEARCH_ON.ON_LABEL):
                        Query = from Curve CurrCurve in this
                                where CurrCurve.Label.ToUpper() == SearchValue.ToString().ToUpper()
                                select CurrCurve;
                        LstCurves.AddRange(Query);
                        break;
                }
                // LstCurves is never null here, so only the Count check decides; with several
                // matches, the earliest in list order wins.
                if (LstCurves != null && LstCurves.Count > 0)
                {
                    return LstCurves.ElementAt(0);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                // A throw with no operand rethrows the caught exception unchanged, with its stack
                // trace.
                throw;
            }
        }

        #endregion Public Methods
    }
}
