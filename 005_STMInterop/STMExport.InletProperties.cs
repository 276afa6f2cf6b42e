/*
 * Supplies per-link inlet, gutter, structure, hydraulic-grade, velocity and time-of-concentration
 * values for the STMExport class, one getter per value, each taking a link entity. Most getters
 * first read a fallback from GetCurrentLinkDefVal(Link.Label), then find the link's upstream node
 * with GetConnectedNode(Link, NodePOS.UP). Only when that node is an Inlet do they replace the
 * fallback with a property of the inlet or of its manufacturer-specific InletSpecification.
 * Several length and flow values are scaled by UnitLookupClass factors when
 * m_SSADoc.ProjectOptions reports a metric unit system. Every getter writes begin and end lines to
 * the shared m_STMLogWriter.
 */
#region Namespaces

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;

using UnitMapperLib;


#endregion

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    public partial class STMExport
    {

        private double GetGrateLength(Entity Link)
        {
            // The fallback is read before the begin log line, so an exception from
            // GetCurrentLinkDefVal leaves no begin entry in the log.
            double dVal = GetCurrentLinkDefVal(Link.Label).GrateLength.ToDoubleDef(0.0);

            m_STMLogWriter.WriteLine("GetGrateLength begin");

            double dConvFactor = 1.0;

            // In a metric project the factor comes from the UnitLookupClass length lookup. In any
            // other unit system it stays 1.0, so the read value passes through unchanged.
            UnitLookupClass Lookup = new UnitLookupClass();
            if (m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.METRIC)
            {
                dConvFactor = Lookup.get_ConversionFactor((short)7 //UNIT_TYPE::UT_LENGTH
                            , (short)2 // unitsSystemSI
                            , (short)5); // unitsLengthFoot
            }
            else
            {
                dConvFactor = 1.0;
            }

            try
            {
                // Only the upstream end of the link is examined. A missing node, a non-inlet node
                // or a node that does not cast to Inlet each return the fallback.
                SSANode node = this.GetConnectedNode(Link, NodePOS.UP);
                if (null == node)
                {
                    m_STMLogWriter.WriteLine("GetGrateLength end");
                    return dVal;
                }

                if (node.NodeType != NODE_TYPE.INLET)
                {
                    m_STMLogWriter.WriteLine("GetGrateLength end");
                    return dVal;
                }

                SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;
                if (null == inlet)
                {
                    m_STMLogWriter.WriteLine("GetGrateLength end");
                    return dVal;
                }


                // IOWA_DOT, HUBER and JENNY_GRATE_WASH_R return the unscaled fallback at once. A
                // manufacturer with no case here leaves the switch with dVal unchanged, so its
                // fallback is still multiplied by dConvFactor at the end.
                switch ((inlet as Inlet).Manufacturer)
                {
                    case INLET_MANUFACTURE.CALTRANS:
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet Calinlet = inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet;
                        // When the specification is not a CaltransInlet, the as cast yields null
                        // and the unscaled fallback is returned.
                        if (null == Calinlet)
                        {
                            m_STMLogWriter.WriteLine("GetGrateLength end");
                            return dVal;
                        }

                        dVal = Calinlet.GrateProps.GrateLength;
                        break;

                    case INLET_MANUFACTURE.FHWA_HEC_22:
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FHWAGenericInlet fhwainlet = inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FHWAGenericInlet;
                        
                        // This exit returns the unscaled fallback and writes no end log line.
                        if (null == fhwainlet)
                            return dVal;


                        if (inlet.Type == INLET_TYPE.GRATE_CIRCULAR)
                        {
                            // The square root of a square is the absolute value, so circular
                            // grates get |π·D/4|. For example, a GrateWidthDia of 2.0 gives π·2/4
                            // ≈ 1.571 before scaling.
                            dVal = Math.Sqrt(Math.Pow(Math.PI*fhwainlet.GrateProps.GrateWidthDia/4, 2.0));
                        }
                        else
                        {
                            dVal = fhwainlet.GrateProps.GrateLength;
                        }
                        break;

                    case INLET_MANUFACTURE.IOWA_DOT:
                        m_STMLogWriter.WriteLine("GetGrateLength end");
                        return dVal;

                    case INLET_MANUFACTURE.HUBER:
                        m_STMLogWriter.WriteLine("GetGrateLength end");
                        return dVal;

                    case INLET_MANUFACTURE.JENNY_GRATE_WASH_R:
                        m_STMLogWriter.WriteLine("GetGrateLength end");
                        return dVal;

                    case INLET_MANUFACTURE.NEENAH_FOUNDARY:
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.NeenahInlet Neenahinlet = inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.NeenahInlet;
                        if (null == Neenahinlet)
                        {
                            m_STMLogWriter.WriteLine("GetGrateLength end");
                            return dVal;
                        }

                        dVal = Neenahinlet.GrateProps.GrateLength;
                        break;


                    case INLET_MANUFACTURE.FDOT:
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet FDOTinlet = inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet;
                        if (null == FDOTinlet)
                        {
                            m_STMLogWriter.WriteLine("GetGrateLength end");
                            return dVal;
                        }

                        // FDOT specifications expose GrateLength directly, not through GrateProps
                        // as the Caltrans, FHWA and Neenah specifications do.
                        dVal = FDOTinlet.GrateLength;
                        break;

                }
            }
            catch
            {
                // The bare rethrow lets any exception from the try block propagate unchanged with
                // its original stack trace. In that case the end log line is not written.
                throw;
            }

            m_STMLogWriter.WriteLine("GetGrateLength end");
            // Example: a Neenah grate length of 3.0 in a non-metric project returns 3.0 × 1.0 =
            // 3.0. In a metric project the same 3.0 is multiplied by the looked-up length factor.
            return (dVal * dConvFactor);
        }

        private double GetKnownCapacity(Entity Link)
        {
            double dVal = GetCurrentLinkDefVal(Link.Label).KnownCapacity.ToDoubleDef(0.0);

            m_STMLogWriter.WriteLine("GetKnownCapacity begin");

            try
            {

                SSANode node = this.GetConnectedNode(Link, NodePOS.UP);
                if (null == node)
                {
                    m_STMLogWriter.WriteLine("GetKnownCapacity end");
                    return dVal;
                }

                if (node.NodeType != NODE_TYPE.INLET)
                {
                    m_STMLogWriter.WriteLine("GetKnownCapacity end");
                    return dVal;
                }

                SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;
                if (null == inlet)
                {
                    m_STMLogWriter.WriteLine("GetKnownCapacity end");
                    return dVal;
                }


                // CALTRANS, FHWA_HEC_22, IOWA_DOT, HUBER and NEENAH_FOUNDARY return the fallback
                // immediately. A manufacturer with no case breaks out with dVal unchanged and
                // reaches the same result at the end.
                switch ((inlet as Inlet).Manufacturer)
                {
                    case INLET_MANUFACTURE.CALTRANS:
                        m_STMLogWriter.WriteLine("GetKnownCapacity end");
                        return dVal;

                    case INLET_MANUFACTURE.FHWA_HEC_22:
                        m_STMLogWriter.WriteLine("GetKnownCapacity end");
                        return dVal;

                    case INLET_MANUFACTURE.IOWA_DOT:
                        m_STMLogWriter.WriteLine("GetKnownCapacity end");
                        return dVal;

                    case INLET_MANUFACTURE.HUBER:
                        m_STMLogWriter.WriteLine("GetKnownCapacity end");
                        return dVal;

                    case INLET_MANUFACTURE.NEENAH_FOUNDARY:
                        m_STMLogWriter.WriteLine("GetKnownCapacity end");
                        return dVal;


                    case INLET_MANUFACTURE.JENNY_GRATE_WASH_R:
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CutoffInlet Cutoffinlet = inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CutoffInlet;
                        if (null == Cutoffinlet)
                        {
                            m_STMLogWriter.WriteLine("GetKnownCapacity end");
                            return dVal;
                        }

                        dVal = Cutoffinlet.MaxCutoffFlow;
                        // Only MaxCutoffFlow is converted. The ConversionFactor indexer is given
                        // the flow unit type with METRIC and US system arguments.
                        if (m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.METRIC)
                        {
                            dVal = dVal * new UnitLookupClass().ConversionFactor[(short)UnitMapperLib.UNIT_TYPE.UNIT_FLOWS, (short)UNIT_SYSTEM_TYPE.METRIC, (short)UNIT_SYSTEM_TYPE.US];
                        }
                        break;

                }
            }
            catch
            {
                throw;
            }

            m_STMLogWriter.WriteLine("GetKnownCapacity end");
            return dVal;
        }

        /// <summary>
        /// Returns the curb opening height of the upstream inlet for CALTRANS, FDOT and FHWA_HEC_22
        /// specifications, scaled at the end by dConvFactor and 12.0. Every early return gives the
        /// link default unscaled. That covers missing nodes, failed casts and the manufacturers
        /// that return at once.
        /// </summary>
        private double GetInletThroatHeight(Entity Link)
        {
            double dVal = GetCurrentLinkDefVal(Link.Label).InletThroatHeight.ToDoubleDef(0.0);

            m_STMLogWriter.WriteLine("GetInletThroatHeight begin");

            double dConvFactor = 1.0, dConvFactorLength =1.0;

            UnitLookupClass Lookup = new UnitLookupClass();
            // The metric branch sets dConvFactor from the length lookup, and that is the factor
            // applied in the final return. In any other unit system both factors stay 1.0.
            if (m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.METRIC)
            {
                dConvFactor = Lookup.get_ConversionFactor((short)7 //UNIT_TYPE::UT_LENGTH
                            , (short)2 // unitsSystemSI
                            , (short)5); // unitsLengthFoot
                dConvFactorLength = Lookup.get_ConversionFactor((short)7 //UNIT_TYPE::UT_LENGTH
                            , (short)3 // unitsSystemCustomary
                            , (short)9); // unitsLengthInch
            }
            else
            {
                dConvFactor = 1.0;
                dConvFactorLength = 1.0;
            }
            try
            {

                SSANode node = this.GetConnectedNode(Link, NodePOS.UP);
                if (null == node)
                {
                    m_STMLogWriter.WriteLine("GetInletThroatHeight end");
                    return dVal;
                }

                if (node.NodeType != NODE_TYPE.INLET)
                {
                    m_STMLogWriter.WriteLine("GetInletThroatHeight end");
                    return dVal;
                }

                SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;
                if (null == inlet)
                {
                    m_STMLogWriter.WriteLine("GetInletThroatHeight end");
                    return dVal;
                }


                switch ((inlet as Inlet).Manufacturer)
                {
                    case INLET_MANUFACTURE.CALTRANS:
                        // For a Caltrans specification, the opening height is read from CurbProps
                        // in either unit system. Conversion is left to the final return.
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet Calinlet = inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet;
                        if (null == Calinlet)
                        {
                            m_STMLogWriter.WriteLine("GetInletThroatHeight end");
                            return dVal;
                        }

                        // La altura de la abertura viene en pie o en metros..., eso sí, solo tiene una propiedad de altura
                        if (m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.METRIC)
                        {
                            dVal = (Calinlet as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet).CurbProps.OpeningHeight;
                        }
                        else
                        {
                            dVal = (Calinlet as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet).CurbProps.OpeningHeight;
                        }
                        break;

                    case INLET_MANUFACTURE.FDOT:
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet FDOTinlet = inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet;
                        if (null == FDOTinlet)
                        {
                            m_STMLogWriter.WriteLine("GetInletThroatHeight end");
                            return dVal;
                        }

                        // FDOT and FHWA specifications use the same CurbProps.OpeningHeight path
                        // as Caltrans, and take the same final scaling.
                        dVal = (FDOTinlet as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet).CurbProps.OpeningHeight;
                        break;

                    case INLET_MANUFACTURE.FHWA_HEC_22:
                        Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FHWAGenericInlet FHWAinlet = inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FHWAGenericInlet;
                        if (null == FHWAinlet)
                        {
                            m_STMLogWriter.WriteLine("GetInletThroatHeight end");
                            return dVal;
                        }

                        dVal = (FHWAinlet as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FHWAGenericInlet).CurbProps.OpeningHeight;
                        break;

                    // IOWA_DOT, HUBER, JENNY_GRATE_WASH_R and NEENAH_FOUNDARY return the link
                    // default at once, without the ×12.0 scaling. A manufacturer with no case
                    // falls through and does get scaled.
                    case INLET_MANUFACTURE.IOWA_DOT:
                        m_STMLogWriter.WriteLine("GetInletThroatHeight end");
                        return dVal;

                    case INLET_MANUFACTURE.HUBER:
                        m_STMLogWriter.WriteLine("GetInletThroatHeight end");
                        return dVal;

                    case INLET_MANUFACTURE.JENNY_GRATE_WASH_R:
                        m_STMLogWriter.WriteLine("GetInletThroatHeight end");
                        return dVal;

                    case INLET_MANUFACTURE.NEENAH_FOUNDARY:
                        m_STMLogWriter.WriteLine("GetInletThroatHeight end");
                        return dVal;


                }
            }
            catch
            {
                throw;
            }

            m_STMLogWriter.WriteLine("GetInletThroatHeight end");
            // Worked example: an opening height of 0.5 in a non-metric project gives 0.5 × 1.0 ×
            // 12.0 = 6.0. In a metric project the 0.5 is first multiplied by the looked-up length
            // factor.
            return dVal * dConvFactor * 12.0;
        }

        private double GetGutterWidth(Entity Link)
        {
            double dVal = GetCurrentLinkDefVal(Link.Label).GutterWidth.ToDoubleDef(0.0);

            m_STMLogWriter.WriteLine("GetGutterWidth begin");

            SSANode node;
            node = this.GetConnectedNode(Link, NodePOS.UP);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetGutterWidth end");
                return dVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetGutterWidth end");
                return dVal;
            }

            SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;

            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetGutterWidth end");
                return dVal;
            }

            // The width comes from the inlet itself rather than its specification, so no
            // manufacturer switch is needed.
            dVal = inlet.RoadwayGutterProps.GutterWidth;
            // In metric projects only the inlet's own width is converted, using the length unit
            // type with METRIC and US system arguments. The link default is returned as stored.
            if (m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.METRIC)
            {
                dVal = dVal * new UnitLookupClass().ConversionFactor[(short)UnitMapperLib.UNIT_TYPE.UNIT_LENGTH, (short)UNIT_SYSTEM_TYPE.METRIC, (short)UNIT_SYSTEM_TYPE.US];
            }

            m_STMLogWriter.WriteLine("GetGutterWidth end");
            return (dVal);
        }

        /// <summary>
        /// Returns RoadwayGutterProps.RoadwaySlope of the upstream inlet, with no unit conversion.
        /// The link-default GutterSlope is returned when the upstream node is missing or not an
        /// Inlet.
        /// </summary>
        private double GetGutterSlope(Entity Link)
        {
            double dVal = GetCurrentLinkDefVal(Link.Label).GutterSlope.ToDoubleDef(0.0);

            m_STMLogWriter.WriteLine("GetGutterSlope begin");

            SSANode node;
            node = this.GetConnectedNode(Link, NodePOS.UP);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetGutterSlope end");
                return dVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetGutterSlope end");
                return dVal;
            }

            SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;

            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetGutterSlope end");
                return dVal;
            }

            dVal = inlet.RoadwayGutterProps.RoadwaySlope;

            m_STMLogWriter.WriteLine("GetGutterSlope end");
            return (dVal);
        }

        /// <summary>
        /// Returns the inlet's GutterCrossSlope as the SW value, with no unit conversion. The
        /// link-default InletCrossSlopeSW is returned when there is no upstream Inlet.
        /// </summary>
        private double GetInletCrossSlopeSW(Entity Link)
        {
            double dVal = GetCurrentLinkDefVal(Link.Label).InletCrossSlopeSW.ToDoubleDef(0.0);

            m_STMLogWriter.WriteLine("GetInletCrossSlopeSW begin");

            SSANode node;
            node = this.GetConnectedNode(Link, NodePOS.UP);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetInletCrossSlopeSW end");
                return dVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetInletCrossSlopeSW end");
                return dVal;
            }

            SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;

            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetInletCrossSlopeSW end");
                return dVal;
            }

            dVal = inlet.RoadwayGutterProps.GutterCrossSlope;

            m_STMLogWriter.WriteLine("GetInletCrossSlopeSW end");
            return (dVal);
        }

        /// <summary>
        /// Returns the inlet's RodwayCrossSlope as the SX value, alongside the gutter cross slope
        /// returned for SW. The value is passed through unconverted, with the link default used
        /// when there is no upstream Inlet.
        /// </summary>
        private double GetInletCrossSlopeSX(Entity Link)
        {
            double dVal = GetCurrentLinkDefVal(Link.Label).InletCrossSlopeSX.ToDoubleDef(0.0);

            m_STMLogWriter.WriteLine("GetInletCrossSlopeSX begin");

            SSANode node;
            node = this.GetConnectedNode(Link, NodePOS.UP);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetInletCrossSlopeSX end");
                return dVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetInletCrossSlopeSX end");
                return dVal;
            }

            SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;

            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetInletCrossSlopeSX end");
                return dVal;
            }

            dVal = inlet.RoadwayGutterProps.RodwayCrossSlope;

            m_STMLogWriter.WriteLine("GetInletCrossSlopeSX end");
            return (dVal);
        }

        /// <summary>
        /// Returns 1 when the upstream inlet's Location is ON_SAG and 0 for any other location. The
        /// fallback is parsed with a default of 1.0, and the int cast truncates toward zero, so 1.7
        /// becomes 1 and 0.9 becomes 0. That fallback is used only when there is no upstream Inlet.
        /// </summary>
        private int GetInletSag(Entity Link)
        {
            int iVal = (int)(GetCurrentLinkDefVal(Link.Label).InletSag.ToDoubleDef(1.0));

            m_STMLogWriter.WriteLine("GetInletSag begin");

            SSANode node;
            node = this.GetConnectedNode(Link, NodePOS.UP);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetInletSag end");
                return iVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetInletSag end");
                return iVal;
            }

            SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;

            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetInletSag end");
                return iVal;
            }

            if (inlet.Location == INLET_LOCATION.ON_SAG)
            {
                iVal = 1;
            }
            else
            {
                iVal = 0;
            }

            m_STMLogWriter.WriteLine("GetInletSag end");
            return (iVal);
        }

        /// <summary>
        /// Returns the upstream inlet's GutterDepression multiplied by 12.0 and the length factor.
        /// Unlike the other getters it takes no link default, so every early exit returns 0.0.
        /// </summary>
        private double GetInletDepression(Entity Link)
        {
            double dVal = 0.0;

            m_STMLogWriter.WriteLine("GetInletDepression begin");

            double dConvFactor = 1.0;

            UnitLookupClass Lookup = new UnitLookupClass();
            if (m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.METRIC)
            {
                dConvFactor = Lookup.get_ConversionFactor((short)7 //UNIT_TYPE::UT_LENGTH
                            , (short)2 // unitsSystemSI
                            , (short)5); // unitsLengthFoot
            }
            else
            {
                dConvFactor = 1.0;
            }

            SSANode node;
            node = this.GetConnectedNode(Link, NodePOS.UP);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetInletDepression end");
                return dVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetInletDepression end");
                return dVal;
            }

            SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;
            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetInletDepression end");
                return dVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetInletDepression end");
                return dVal;
            }

            inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;
            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetInletDepression end");
                return dVal;
            }

            // Both unit-system branches read the same GutterDepression. Conversion happens only in
            // the final return.
            if (m_SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.METRIC)
            {
                dVal = (inlet as SSA.Data.Hydraulics.Nodes.Inlet).RoadwayGutterProps.GutterDepression;
            }
            else
            {
                dVal = (inlet as SSA.Data.Hydraulics.Nodes.Inlet).RoadwayGutterProps.GutterDepression;
            }

            m_STMLogWriter.WriteLine("GetInletDepression end");

            // Example: a depression of 0.25 in a non-metric project gives 0.25 × 12.0 × 1.0 = 3.0.
            return (dVal * 12.0 * dConvFactor);
        }

        private double GetStructureLength(Entity Link)
        {
            double dVal = GetCurrentLinkDefVal(Link.Label).StructLength.ToDoubleDef(4.0);

            m_STMLogWriter.WriteLine("GetStructureLength begin");

            SSANode node;
            node = this.GetConnectedNode(Link, NodePOS.UP);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetStructureLength end");
                return dVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetStructureLength end");
                return dVal;
            }

            SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;
            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetStructureLength end");
                return dVal;
            }

            // The specification is cast to the type matching the manufacturer. Its length is read
            // once for the positivity test and again for the assignment.
            switch((inlet as Inlet).Manufacturer)
            {
                case INLET_MANUFACTURE.CALTRANS:
                    if ((inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet).StructureLength>0.0)
                    {
                        dVal = (inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet).StructureLength;
                    }
                    break;
                case INLET_MANUFACTURE.FDOT:
                    if ((inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet).StructureLength > 0.0)
                    {
                        dVal = (inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet).StructureLength;
                    }
                    break;
            }

            m_STMLogWriter.WriteLine("GetStructureLength end");
            return (dVal);
        }

        private double GetStructureWidth(Entity Link)
        {
            double dVal = GetCurrentLinkDefVal(Link.Label).StructWidth.ToDoubleDef(4.0);

            m_STMLogWriter.WriteLine("GetStructureWidth begin");

            SSANode node;
            node = this.GetConnectedNode(Link, NodePOS.UP);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetStructureWidth end");
                return dVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetStructureWidth end");
                return dVal;
            }

            SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;
            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetStructureWidth end");
                return dVal;
            }

            switch ((inlet as Inlet).Manufacturer)
            {
                case INLET_MANUFACTURE.CALTRANS:
                    if ((inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet).StructureWidth > 0.0)
                    {
                        dVal = (inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet).StructureWidth;
                    }
                    break;
                case INLET_MANUFACTURE.FDOT:
                    if ((inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet).StructureWidth > 0.0)
                    {
                        dVal = (inlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet).StructureWidth;
                    }
                    break;
            }

            m_STMLogWriter.WriteLine("GetStructureWidth end");
            return (dVal);
        }

        private double GetGutterNVal(Entity Link)
        {
            double dVal = GetCurrentLinkDefVal(Link.Label).GutterNVal.ToDoubleDef(0.013);

            m_STMLogWriter.WriteLine("GetGutterNVal begin");

            SSANode node;
            node = this.GetConnectedNode(Link, NodePOS.UP);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetGutterNVal end");
                return dVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetGutterNVal end");
                return dVal;
            }

            SSA.Data.Hydraulics.Nodes.Inlet inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;
            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetGutterNVal end");
                return dVal;
            }

            if (node.NodeType != NODE_TYPE.INLET)
            {
                m_STMLogWriter.WriteLine("GetGutterNVal end");
                return dVal;
            }

            inlet = node as SSA.Data.Hydraulics.Nodes.Inlet;
            if (null == inlet)
            {
                m_STMLogWriter.WriteLine("GetGutterNVal end");
                return dVal;
            }

            dVal = (inlet as SSA.Data.Hydraulics.Nodes.Inlet).RoadwayGutterProps.ManningRoughness;

            m_STMLogWriter.WriteLine("GetGutterNVal end");
            return dVal;
        }

        /// <summary>
        /// Returns the label of the upstream node, whatever its node type, or an empty string when
        /// there is none. The link-default InletID has its double quotes removed before any
        /// comparison.
        /// </summary>
        private string GetInletID(Entity Link)
        {
            String sVal = GetCurrentLinkDefVal(Link.Label).InletID.Replace("\"", "");

            m_STMLogWriter.WriteLine("GetInletID begin");

            SSANode node;
            node = this.GetConnectedNode(Link, NodePOS.UP);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetInletID end");
                return string.Empty;
            }

            // The end line is logged before the comparison, so it appears for both return paths
            // below.
            m_STMLogWriter.WriteLine("GetInletID end");


            // Non-breaking spaces (U+00A0) on both sides become ordinary spaces for the comparison
            // only. On a match the quote-stripped default is returned, keeping its own spelling.
            // For example, a stored "A1" in quotes matches a node labelled A1 and returns A1.
            if (node.Label.Replace('\u00A0', ' ') == sVal.Replace('\u00A0', ' '))
            {
                return sVal;
            }
            else
                return node.Label;
        }

        private double GetHGL(Entity Link, NodePOS POS)
        {
            double dVal = 99.59;

            m_STMLogWriter.WriteLine("GetHGL begin");
            if (POS == NodePOS.DOWN)
            {
                dVal = GetCurrentLinkDefVal(Link.Label).HGLDown.ToDoubleDef(99.59);
            }
            else
            {
                dVal = GetCurrentLinkDefVal(Link.Label).HGLUp.ToDoubleDef(99.59);
            }

            if (Link == null)
            {
                m_STMLogWriter.WriteLine("GetHGL end");
                return dVal;
            }

            SSANode node;
            node = this.GetConnectedNode(Link, POS);
            if (null == node)
            {
                m_STMLogWriter.WriteLine("GetHGL end");
                return dVal;
            }

            // Any connected node on that side qualifies, inlet or not. Its MaxWaterElevation
            // replaces the default without unit conversion.
            dVal = node.NodeResults.MaxWaterElevation;
            m_STMLogWriter.WriteLine("GetHGL end");

            return dVal;
        }

        /// <summary>
        /// Returns MaxVelocityAttained from the conveyance results when Link is a LINK entity that
        /// casts to SSALink. Null links, failed casts, Reservoir entities and any other entity type
        /// return 0.0. No link default and no unit conversion are involved.
        /// </summary>
        private double GetVelocity(Entity Link)
        {
            double dVal = 0.0;

            m_STMLogWriter.WriteLine("GetVelocity begin");

            if (Link == null)
            {
                m_STMLogWriter.WriteLine("GetVelocity end");
                return dVal;
            }
            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                SSALink link = Link as SSALink;
                if (link == null)
                {
                    m_STMLogWriter.WriteLine("GetVelocity end");
                    return dVal;
                }
                dVal = link.ConveyanceResults.MaxVelocityAttained;

            }
            else if (Link.EntityType == ENTITY_TYPE.Reservoir)
            {
                dVal = 0.0;
            }

            m_STMLogWriter.WriteLine("GetVelocity end");


            return dVal;
        }

        /// <summary>
        /// Returns a time-of-concentration method name for the link. It is "User" when the first
        /// subbasin from GetSubbasin has IsUserDefinedTOC set. Otherwise the project-wide choice
        /// maps to "TR55", "FAA", or "User" for any other method.
        /// </summary>
        private string GetTOCMethod(Entity Link)
        {
            m_STMLogWriter.WriteLine("GetTOCMethod begin");

            IEnumerable<Subbasin> subbasins = this.GetSubbasin(Link);
            String sTOC_Method = "User";

            // Only the first subbasin is inspected. With no subbasins, or a null first element,
            // the project option decides.
            if (subbasins.Count() > 0)
            {
                Subbasin subbasin = subbasins.ElementAtOrDefault<Subbasin>(0);
                if (null != subbasin)
                {
                    if (subbasin.IsUserDefinedTOC == true)
                    {
                        m_STMLogWriter.WriteLine("GetTOCMethod end");
                        return sTOC_Method;
                    }
                }
            }

            // Example: a project option of TR55 yields "TR55" when the first subbasin's
            // IsUserDefinedTOC is false. When it is true, the method has already returned "User"
            // before reaching this switch.
            switch (m_SSADoc.ProjectOptions.TimeofConc)
            {
                case TOC_METHOD.TR55:
                    sTOC_Method = "TR55";
                    break;

                case TOC_METHOD.FAA:
                    sTOC_Method = "FAA";
                    break;

                default:
                    sTOC_Method = "User";
                    break;
            }


            m_STMLogWriter.WriteLine("GetTOCMethod end");
            return sTOC_Method;
        }

    }
}
