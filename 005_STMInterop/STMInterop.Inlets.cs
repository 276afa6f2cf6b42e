/*
 * Copies an imported line record (a Hashtable keyed by LINE_FIELDS) into a SOLLETRO inlet, points
 * links at a replacement inlet node, and builds bypass links for on-grade inlets. SetInletData
 * fills the inlet's specification, gutter, ditch and location data, and scales lengths and flows
 * when the project uses CMS. CreateBypassLink walks the class's LineCollection up to TotalLinks
 * and resolves each record to a link or control node. When that item's upstream node is an
 * on-grade inlet, it calls CreateOffsiteLink, or CreateAssignedLink if the record names a
 * downstream inlet. CreateOffsiteLink writes the new link's handle onto the inlet, adds a free
 * OFFSITE outfall, and logs the link through STMInteropLog; RemoveOrphanOutfall drops an outfall
 * left with at most one connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.ElementUtils;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using UnitMapperLib;


namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    public partial class STMInterop
    {
        /// <summary>
        /// Points every link and control node endpoint that carries NewInlet's label at the
        /// NewInlet object itself, so older node objects with the same label are no longer
        /// referenced. Labels are compared with ordinary case-sensitive string equality. Null
        /// endpoints are skipped, and endpoints that already hold NewInlet are left alone.
        /// </summary>
        private static void UpdateNodeRefrences(SSADocument Document, Node NewInlet)
        {
            // Both ends of each link are checked on their own, so a link whose two ends share the
            // label has both ends repointed.
            foreach (Link LoopLink in Document.Links)
            {
                if (LoopLink.FromNode != null)
                {
                    if (LoopLink.FromNode.Label == NewInlet.Label)
                    {
                        if (LoopLink.FromNode != NewInlet)
                        {
                            LoopLink.FromNode = NewInlet;
                        }
                    }
                }
                if (LoopLink.ToNode != null)
                {
                    if (LoopLink.ToNode.Label == NewInlet.Label)
                    {
                        if (LoopLink.ToNode != NewInlet)
                        {
                            LoopLink.ToNode = NewInlet;
                        }
                    }
                }
            }
            // Control nodes keep their own From/To references, separate from Document.Links, so
            // they are repointed in a second pass by the same rule.
            foreach (ControlNode LoopControl in Document.ControlNodes)
            {
                if (LoopControl.FromNode != null)
                {
                    if (LoopControl.FromNode.Label == NewInlet.Label)
                    {
                        if (LoopControl.FromNode != NewInlet)
                        {
                            LoopControl.FromNode = NewInlet;
                        }
                    }
                }
                if (LoopControl.ToNode != null)
                {
                    if (LoopControl.ToNode.Label == NewInlet.Label)
                    {
                        if (LoopControl.ToNode != NewInlet)
                        {
                            LoopControl.ToNode = NewInlet;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Set all the data (e.g. capacity, shape,depths, etc) from the model Inlet to the SOLLETRO Inlet
        /// </summary>
        /// <param name="IsGUID">if True update the data based on entered GUID</param>
        private void SetInletData(SSADocument Document, Hashtable CurrLine, Inlet CurrInlet, Entity CurrPipe, bool IsGUID, InletInfo NewInletInfo)
        {
            // The three factors stay 1 for US flow units, so imported values are stored as read.
            // They change only in the CMS branch below.
            double ConvFactorFeetToInch = 1;
            double ConvFactorFeetToMeter = 1;
            double ConvFactorCFSToCMS = 1;
            // The lookup object supplies the US-to-metric factors. It is used only when the
            // project flow unit is CMS.
            UnitMapperLib.UnitLookupClass ObjectUnitLookup = new UnitMapperLib.UnitLookupClass();
            // These fresh defaults remain in use for INAP and NYSDOT inlets on the GUID path,
            // because the switch below assigns nothing for those two.
            var GrateProps = new GRATEPROPERTIES();
            var CurbProps = new CURB_SLOTTED_DRAIN_PROERTIES();
            // The physical, gutter and median ditch props are read into locals, edited, and
            // assigned back to the inlet near the end of the method.
            var CurrInletPhysicalProp = CurrInlet.PhysicalProps;
            var CurrInletRoadwayGutterProp = CurrInlet.RoadwayGutterProps;
            var CurrInletMedianDitchProp = CurrInlet.MedianDitchProps;
            // Any count of 1 or less, including 0 or a negative number, is stored as 1. A count of
            // 3 is kept.
            if (!(CurrInlet.NumberOfInlets > 1))
            {
                CurrInlet.NumberOfInlets = 1;
            }
            // A ponded area of zero or below is replaced by 10. A positive value is kept.
            if (CurrInlet.PondedArea <= 0)
            {
                CurrInlet.PondedArea = 10;
            }
            if (Document.ProjectOptions.FlowUnit == FLOW_UNITS.CMS)
            {
                // Both length factors come from the same UNIT_LENGTH lookup. ConvFactorFeetToInch
                // is then used with a division by 12 for throat height and depression.
                ConvFactorCFSToCMS = ObjectUnitLookup.ConversionFactor[(short)UnitMapperLib.UNIT_TYPE.UNIT_FLOWS, (short)UnitMapperLib.UNIT_SYSTEM_TYPE.US, (short)UnitMapperLib.UNIT_SYSTEM_TYPE.METRIC];
                ConvFactorFeetToInch = ObjectUnitLookup.ConversionFactor[(short)UnitMapperLib.UNIT_TYPE.UNIT_LENGTH, (short)UnitMapperLib.UNIT_SYSTEM_TYPE.US, (short)UnitMapperLib.UNIT_SYSTEM_TYPE.METRIC];
                ConvFactorFeetToMeter = ObjectUnitLookup.ConversionFactor[(short)UnitMapperLib.UNIT_TYPE.UNIT_LENGTH, (short)UnitMapperLib.UNIT_SYSTEM_TYPE.US, (short)UnitMapperLib.UNIT_SYSTEM_TYPE.METRIC];

            }
            else
            {
                ConvFactorFeetToMeter = 1;
                ConvFactorFeetToInch = 1;
                ConvFactorCFSToCMS = 1;
            }

            // Cutoff inlets only get a maximum flow. They skip the grate, curb and
            // combination-type handling below, but still get the gutter data.
            if (CurrInlet.Manufacturer == INLET_MANUFACTURE.MAX_CAPTURE_CUTOFF)
            {
                // When the record is not matched by GUID, any existing specification is replaced
                // by a new CutoffInlet before the flow is written.
                if (IsGUID == false)
                {
                    CurrInlet.InletSpecification = new CutoffInlet();
                }
                // The flow is written only when KNOWN_CAPACITY parses to a positive number;
                // otherwise the previous MaxCutoffFlow is kept. In CMS projects it is scaled by
                // the CFS-to-CMS factor.
                if (((String)CurrLine[LINE_FIELDS.KNOWN_CAPACITY]).ToDoubleDef(0) > 0.0)
                {
                    (CurrInlet.InletSpecification as CutoffInlet).MaxCutoffFlow = Convert.ToString(CurrLine[LINE_FIELDS.KNOWN_CAPACITY]).IfZeroDef(2.0) * ConvFactorCFSToCMS;
                }
            }
            else
            {
                // On the GUID path the inlet keeps its current specification, and its grate and
                // curb props become the working copies that the record values overwrite.
                if (IsGUID == true)
                {
                    switch (CurrInlet.Manufacturer)
                    {
                        case INLET_MANUFACTURE.CALTRANS:
                            {
                                var Caltrans = CurrInlet.InletSpecification as CaltransInlet;
                                GrateProps = Caltrans.GrateProps;
                                CurbProps = Caltrans.CurbProps;
                                break;
                            }
                        case INLET_MANUFACTURE.NEENAH_FOUNDARY:
                            {
                                GrateProps = (CurrInlet.InletSpecification as NeenahInlet).GrateProps;
                                break;
                            }
                        case INLET_MANUFACTURE.FDOT:
                            {
                                CurbProps = (CurrInlet.InletSpecification as FDOTInlet).CurbProps;
                                break;
                            }
                        case INLET_MANUFACTURE.FHWA_HEC_22:
                            {
                                var FHWAGeneric = CurrInlet.InletSpecification as FHWAGenericInlet;
                                GrateProps = FHWAGeneric.GrateProps;
                                CurbProps = FHWAGeneric.CurbProps;
                                break;
                            }
                        case INLET_MANUFACTURE.INAP:
                            {
                                break;
                            }
                        case INLET_MANUFACTURE.NYSDOT_INLET:
                            {
                                break;
                            }
                    }
                }
                else
                {
                    // Without a GUID, every non-cutoff inlet gets a new FHWAGenericInlet as its
                    // specification, whatever its Manufacturer value, and that inlet's props
                    // become the working copies.
                    var GenericInlet = new FHWAGenericInlet();
                    CurrInlet.InletSpecification = GenericInlet;
                    GrateProps = GenericInlet.GrateProps;
                    CurbProps = GenericInlet.CurbProps;
                }

                // The curb opening length and throat height are taken from the record for every
                // manufacturer except NYSDOT. Clogging is switched off on the curb props here as
                // well.
                if (CurrInlet.Manufacturer != INLET_MANUFACTURE.NYSDOT_INLET)
                {
                    if (((String)CurrLine[LINE_FIELDS.INLET_LENGTH]).ToDoubleDef(0) > 0.0)
                    {
                        // The inlet length is read in feet and scaled by the length factor when
                        // the project is in CMS.
                        CurbProps.OpeningLength = Convert.ToString(CurrLine[LINE_FIELDS.INLET_LENGTH]).IfZeroDef(4) * ConvFactorFeetToMeter;
                    }
                    if (((String)CurrLine[LINE_FIELDS.INLET_THROAT_HEIGHT]).ToDoubleDef(0) > 0.0)
                    {
                        // The throat height is read in inches and divided by 12; for example, 6 in
                        // a US project gives 6 * 1 / 12 = 0.5.
                        CurbProps.OpeningHeight = Convert.ToString(CurrLine[LINE_FIELDS.INLET_THROAT_HEIGHT]).IfZeroDef(4) * ConvFactorFeetToInch / 12;
                    }
                    CurbProps.IsCloggingFactor = false;
                }
                // FDOT grate and structure sizes are written straight onto the FDOTInlet rather
                // than onto GrateProps. For FDOT, GrateProps keeps the values it had before.
                if (CurrInlet.Manufacturer == INLET_MANUFACTURE.FDOT)
                {
                    if (((String)CurrLine[LINE_FIELDS.HYF_GRATE_WIDTH]).ToDoubleDef(0) > 0.0)
                    {
                        (CurrInlet.InletSpecification as FDOTInlet).GrateWidth = Convert.ToString(CurrLine[LINE_FIELDS.HYF_GRATE_WIDTH]).IfZeroDef(2) * ConvFactorFeetToMeter;
                    }
                    if (((String)CurrLine[LINE_FIELDS.HYF_GRATE_LENGTH]).ToDoubleDef(0) > 0.0)
                    {
                        (CurrInlet.InletSpecification as FDOTInlet).GrateLength = Convert.ToString(CurrLine[LINE_FIELDS.HYF_GRATE_LENGTH]).IfZeroDef(2) * ConvFactorFeetToMeter;
                    }
                    if (((String)CurrLine[LINE_FIELDS.STRUCTURE_LENGTH]).ToDoubleDef(0) > 0.0)
                    {
                        (CurrInlet.InletSpecification as FDOTInlet).StructureLength = Convert.ToString(CurrLine[LINE_FIELDS.STRUCTURE_LENGTH]).IfZeroDef(4) * ConvFactorFeetToMeter;
                    }
                    if (((String)CurrLine[LINE_FIELDS.STRUCTURE_WIDTH]).ToDoubleDef(0) > 0.0)
                    {
                        (CurrInlet.InletSpecification as FDOTInlet).StructureWidth = Convert.ToString(CurrLine[LINE_FIELDS.STRUCTURE_WIDTH]).IfZeroDef(4) * ConvFactorFeetToMeter;
                    }
                }
                else if (CurrInlet.Manufacturer == INLET_MANUFACTURE.CALTRANS)
                {
                    // For Caltrans, GrateProps is replaced by a new object that carries only
                    // GrateLength, GrateWidthDia and GrateType. Any other field of the earlier
                    // grate props is not copied over.
                    if (((String)CurrLine[LINE_FIELDS.HYF_GRATE_WIDTH]).ToDoubleDef(0) > 0.0)
                    {
                        var NewGrateProps = new GRATEPROPERTIES();
                        NewGrateProps.GrateLength = GrateProps.GrateLength;
                        NewGrateProps.GrateWidthDia = Convert.ToString(CurrLine[LINE_FIELDS.HYF_GRATE_WIDTH]).IfZeroDef(2) * ConvFactorFeetToMeter;
                        NewGrateProps.GrateType = GrateProps.GrateType;
                        GrateProps = NewGrateProps;

                    }
                    // The length update builds from the object made for the width just above, so
                    // when both fields are present, both new values end up in GrateProps.
                    if (((String)CurrLine[LINE_FIELDS.HYF_GRATE_LENGTH]).ToDoubleDef(0) > 0.0)
                    {
                        var NewGrateProps = new GRATEPROPERTIES();
                        NewGrateProps.GrateLength = Convert.ToString(CurrLine[LINE_FIELDS.HYF_GRATE_LENGTH]).IfZeroDef(2) * ConvFactorFeetToMeter;
                        NewGrateProps.GrateWidthDia = GrateProps.GrateWidthDia;
                        NewGrateProps.GrateType = GrateProps.GrateType;
                        GrateProps = NewGrateProps;
                    }
                    // Caltrans structure sizes go directly onto the CaltransInlet and use a
                    // fallback of 4 where the grate sizes use 2.
                    if (((String)CurrLine[LINE_FIELDS.STRUCTURE_LENGTH]).ToDoubleDef(0) > 0.0)
                    {
                        (CurrInlet.InletSpecification as CaltransInlet).StructureLength = Convert.ToString(CurrLine[LINE_FIELDS.STRUCTURE_LENGTH]).IfZeroDef(4) * ConvFactorFeetToMeter;
                    }
                    if (((String)CurrLine[LINE_FIELDS.STRUCTURE_WIDTH]).ToDoubleDef(0) > 0.0)
                    {
                        (CurrInlet.InletSpecification as CaltransInlet).StructureWidth = Convert.ToString(CurrLine[LINE_FIELDS.STRUCTURE_WIDTH]).IfZeroDef(4) * ConvFactorFeetToMeter;
                    }
                }
                else
                {
                    // For the remaining manufacturers, grate width and length are written into the
                    // working GrateProps in place.
                    if (((String)CurrLine[LINE_FIELDS.HYF_GRATE_WIDTH]).ToDoubleDef(0) > 0.0)
                    {
                        GrateProps.GrateWidthDia = Convert.ToString(CurrLine[LINE_FIELDS.HYF_GRATE_WIDTH]).IfZeroDef(2) * ConvFactorFeetToMeter;
                    }

                    if (((String)CurrLine[LINE_FIELDS.HYF_GRATE_LENGTH]).ToDoubleDef(0) > 0.0)
                    {
                        GrateProps.GrateLength = Convert.ToString(CurrLine[LINE_FIELDS.HYF_GRATE_LENGTH]).IfZeroDef(2) * ConvFactorFeetToMeter;
                    }
                }
                //Fix: SPR#2202 HY7 Import Nodes - Curb Opening Type assigned to 'Separate Curb and Grate" 
                if (CurrInlet.Type == INLET_TYPE.COMBINATIONAL)
                {
                    // This is an exact double comparison of the working curb length and grate
                    // length. For example, curb 4 and grate 2 gives SWEEPER, while 4 and 4 gives
                    // EQUAL_LENGTH.
                    if (!(CurbProps.OpeningLength == GrateProps.GrateLength))
                    {
                        CurrInlet.CurbOpeningAndGrateType = INLET_CURB_OPENING_AND_GRATE_TYPE.SWEEPER;
                    }
                    else
                    {
                        CurrInlet.CurbOpeningAndGrateType = INLET_CURB_OPENING_AND_GRATE_TYPE.EQUAL_LENGTH;
                    }
                }
            }
            //"{HEC-22 Chapter (5,6), 2009}"
            if (((String)CurrLine[LINE_FIELDS.HYF_GUTTER_WIDTH]).ToDoubleDef(0) > 0.0)
            {
                // One gutter width sets both the roadway gutter width and the median ditch bottom
                // width. If the field is missing or not positive, both keep their earlier values.
                CurrInletRoadwayGutterProp.GutterWidth = Convert.ToString(CurrLine[LINE_FIELDS.HYF_GUTTER_WIDTH]).IfZeroDef(2) * ConvFactorFeetToMeter;
                CurrInletMedianDitchProp.ChannelBottomWidth = Convert.ToString(CurrLine[LINE_FIELDS.HYF_GUTTER_WIDTH]).IfZeroDef(2) * ConvFactorFeetToMeter;
            }
            if (((String)CurrLine[LINE_FIELDS.GUTTER_SLOPE]).ToDoubleDef(0) > 0.0)
            {
                // The roadway slope, like the gutter width, is left unchanged when the record has
                // no positive gutter slope.
                CurrInletRoadwayGutterProp.RoadwaySlope = Convert.ToString(CurrLine[LINE_FIELDS.GUTTER_SLOPE]).IfZeroDef(0.02);
            }
            if (((String)CurrLine[LINE_FIELDS.INLET_CROSS_SLOPE_SW]).ToDoubleDef(0) > 0.0)
            {
                // Cross slopes behave differently: a missing or non-positive Sw resets to 0.062,
                // and Sx just below resets to 0.05. Earlier values are never kept.
                CurrInletRoadwayGutterProp.GutterCrossSlope = Convert.ToString(CurrLine[LINE_FIELDS.INLET_CROSS_SLOPE_SW]).IfZeroDef(0.062);
            }
            else
            {
                CurrInletRoadwayGutterProp.GutterCrossSlope = 0.062;
            }
            if (((String)CurrLine[LINE_FIELDS.INLET_CROSS_SLOPE_SX]).ToDoubleDef(0) > 0.0)
            {
                CurrInletRoadwayGutterProp.RodwayCrossSlope = Convert.ToString(CurrLine[LINE_FIELDS.INLET_CROSS_SLOPE_SX]).IfZeroDef(0.05);
            }
            else
            {
                CurrInletRoadwayGutterProp.RodwayCrossSlope = 0.05;
            }
            if (((String)CurrLine[LINE_FIELDS.GUTTER_N_VALUE]).ToDoubleDef(0) > 0.0)
            {
                // The same Manning n goes to the roadway gutter and the median ditch, and 0.013 is
                // used for both when the field is missing or not positive.
                CurrInletRoadwayGutterProp.ManningRoughness = Convert.ToString(CurrLine[LINE_FIELDS.GUTTER_N_VALUE]).IfZeroDef(0.013);
                CurrInletMedianDitchProp.ManningRoughness = Convert.ToString(CurrLine[LINE_FIELDS.GUTTER_N_VALUE]).IfZeroDef(0.013);
            }
            else
            {
                CurrInletRoadwayGutterProp.ManningRoughness = 0.013;
                CurrInletMedianDitchProp.ManningRoughness = 0.013;
            }
            if (((String)CurrLine[LINE_FIELDS.LOCAL_INLET_DEPRESSION]).ToDoubleDef(0) > 0.0)
            {
                // The local depression is read in inches and converted like the throat height. A
                // value of 2 in a US project is stored as 2 / 12, about 0.167.
                CurrInletRoadwayGutterProp.GutterDepression = Convert.ToString(CurrLine[LINE_FIELDS.LOCAL_INLET_DEPRESSION]).ToDoubleDef(4) * ConvFactorFeetToInch / 12;
                //SPR#2178 Inlet-HY7 import local depression
            }
            else
            {
                // Without a positive depression, 4 inches is used: 4 * 1 / 12, about 0.333, in a
                // US project.
                CurrInletRoadwayGutterProp.GutterDepression = 4 * ConvFactorFeetToInch / 12;
            }
            if (((String)CurrLine[LINE_FIELDS.GUTTER_SLOPE]).ToDoubleDef(0) > 0.0)
            {
                // The gutter slope is applied a second time, here as the median ditch channel
                // slope, and again only when it is positive.
                CurrInletMedianDitchProp.ChannelSlope = Convert.ToString(CurrLine[LINE_FIELDS.GUTTER_SLOPE]).IfZeroDef(0.02);
            }
            // The edited local copies are written back so the inlet holds the updated physical,
            // gutter and ditch props.
            CurrInlet.PhysicalProps = CurrInletPhysicalProp;
            CurrInlet.RoadwayGutterProps = CurrInletRoadwayGutterProp;
            CurrInlet.MedianDitchProps = CurrInletMedianDitchProp;
            // The working grate and curb props are written back onto the matching specification
            // type. INAP, NYSDOT and cutoff inlets get nothing written here.
            switch (CurrInlet.Manufacturer)
            {
                case INLET_MANUFACTURE.CALTRANS:
                    {
                        (CurrInlet.InletSpecification as CaltransInlet).GrateProps = GrateProps;
                        (CurrInlet.InletSpecification as CaltransInlet).CurbProps = CurbProps;
                        break;
                    }
                case INLET_MANUFACTURE.FHWA_HEC_22:
                    {
                        var FHWAGeneric = CurrInlet.InletSpecification as FHWAGenericInlet;
                        FHWAGeneric.GrateProps = GrateProps;
                        FHWAGeneric.CurbProps = CurbProps;
                        break;
                    }
                case INLET_MANUFACTURE.NEENAH_FOUNDARY:
                    {
                        (CurrInlet.InletSpecification as NeenahInlet).GrateProps = GrateProps;
                        break;
                    }
                case INLET_MANUFACTURE.FDOT:
                    {
                        (CurrInlet.InletSpecification as FDOTInlet).CurbProps = CurbProps;
                        break;
                    }
            }
            // INLET_SAG is read as an integer with a default of 1. Only 1 (or a missing or
            // unparsable value) gives ON_SAG; any other number gives ON_GRADE.
            CurrInlet.Location = Convert.ToString(CurrLine[LINE_FIELDS.INLET_SAG]).ToIntDef(1) == 1 ? INLET_LOCATION.ON_SAG : INLET_LOCATION.ON_GRADE;
            // Median ditch inlets and cutoff inlets are always stored as ON_GRADE, whatever
            // INLET_SAG says.
            if (CurrInlet.Type == INLET_TYPE.MEDIAN_DITCH || CurrInlet.Manufacturer == INLET_MANUFACTURE.MAX_CAPTURE_CUTOFF)
            {
                CurrInlet.Location = INLET_LOCATION.ON_GRADE;
                if (CurrInlet.Type == INLET_TYPE.MEDIAN_DITCH)
                {
                    // The flags on NewInletInfo record that the type or manufacturer forced this
                    // location. They are set every time the condition holds, not only when
                    // INLET_SAG was 1.
                    NewInletInfo.IsMedian_Sag = true;
                }
                if (CurrInlet.Manufacturer == INLET_MANUFACTURE.MAX_CAPTURE_CUTOFF)
                {
                    NewInletInfo.IsCapture_Sag = true;
                }
            }
        }

        /// <summary>
        /// Creates the Bypass links that run from on-grade inlets to offsite nodes or to the assigned downstream inlet
        /// </summary>
        private void CreateBypassLink(SSADocument Document, bool IsUpdateDoc)
        {
            // These hold the item found for the current record and its upstream inlet. Both are
            // overwritten on each pass of the loop.
            Entity InLet = null;
            Inlet PhysicalInlet = null;
            try
            {
                // Records are taken by position, from 0 up to TotalLinks - 1, out of the class's
                // LineCollection.
                for (int LineIndex = 0; LineIndex < TotalLinks; LineIndex++)
                {
                    var CurrLine = System.Linq.Enumerable.ElementAt(LineCollection, LineIndex);
                    Int64 BypassStnTo;
                    // An empty or unparsable DOWNSTREAM_INLET_NO becomes -1. Any value of 0 or
                    // below sends the inlet to an offsite outfall further on.
                    BypassStnTo = ((String)CurrLine[LINE_FIELDS.DOWNSTREAM_INLET_NO]).ToIntDef(-1);
                    // Spaces in LINE_NO are replaced by character 160, a non-breaking space,
                    // before the handle lookup. A record is first matched against links, then
                    // against control nodes.
                    InLet = Document.GetLink(LINK_SEARCH_ON.ON_ACAD_HANDLE, CurrLine[LINE_FIELDS.LINE_NO].ToString().Replace(' ', (char)160));
                    if (InLet == null)
                    {
                        InLet = Document.GetControlNode(CONTROL_NODE_SEARCH_ON.ON_ACAD_HANDLE, CurrLine[LINE_FIELDS.LINE_NO].ToString().Replace(' ', (char)160));
                        if (InLet == null)
                        {
                            continue;
                            // Not bypass link when upstream node is not found
                        }
                    }
                    // Only an item whose upstream node is an inlet can get a bypass. Inlets on sag
                    // are also skipped by the location test that follows.
                    if (ElementUtils.ElementUtils.GetNodeByPosition(InLet, NODEPOSITION.UPSTREAM_NODE).NodeType == NODE_TYPE.INLET)
                    {
                        PhysicalInlet = ElementUtils.ElementUtils.GetNodeByPosition(InLet, NODEPOSITION.UPSTREAM_NODE) as Inlet;
                    }
                    else
                    {
                        continue;
                        // Not bypass link when upstream node is not inlet
                    }
                    //Fix: SPR#1712 - HY7 import doesnt creates offsite connecting link
                    if (PhysicalInlet.Location == INLET_LOCATION.ON_GRADE)
                    {
                        //Create a bypass link to the offsite node only if BypassStnTo is 0, otherwise consider BypassStnTo as downstream node
                        if (!(BypassStnTo > 0L))
                        {
                            //connect to offsite node
                            CreateOffsiteLink(Document, CurrLine, PhysicalInlet, InLet, IsUpdateDoc);
                        }
                        else
                        {
                            //create bypass link to BypassStnTo
                            //connect to stnTo node instead of offsite node
                            CreateAssignedLink(BypassStnTo, Document, InLet, IsUpdateDoc);
                        }
                    }
                }
            }
            catch
            {
                // The bare throw rethrows the exception unchanged. Errors from the lookups or from
                // either link creator reach the caller with their original stack trace.
                throw;
            }
        }
        /// <summary>
        /// Create an Offsite type Link that connects the Inlet with an OffSite Outfall
        /// </summary>
        private void CreateOffsiteLink(SSADocument Document, Hashtable CurrLine, Inlet CurrInlet, Entity NewPipe, bool IsUpdateDoc)
        {
            // The bypass is an open channel. Its label starts as "L-" plus the pipe label; for
            // example, pipe "P1" gives "L-P1".
            OpenChannel BypassLink = new OpenChannel();
            int OffsiteOutfallNo = 1;

            BypassLink.Label = "L-" + NewPipe.Label;
            // If the handle stored on the inlet already names a link, the inlet has its bypass,
            // and the method returns without changes. This is what stops a second call for the
            // same inlet from adding another link.
            Link BypassLinkFound = Document.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, CurrInlet.PhysicalProps.ByPassLinkHandle);
            if ((BypassLinkFound) != null)
            {
                return;
            }
            // While the label is taken and no bypass link is recorded on the inlet, one more "L-"
            // is added, so "L-P1" becomes "L-L-P1" and so on.
            while ((Document.GetLink(LINK_SEARCH_ON.ON_LABEL, BypassLink.Label) != null))
            {
                BypassLinkFound = Document.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, CurrInlet.PhysicalProps.ByPassLinkHandle);
                if ((BypassLinkFound) != null)
                {
                    // When the inlet's recorded bypass link is found, its old outfall is removed
                    // if it has become orphaned. The link is then pointed at a new OFFSITE
                    // outfall, and the method returns without adding a link.
                    RemoveOrphanOutfall(Document, (SSALink)BypassLinkFound);
                    var NewOutfall = new Outfall();
                    NewOutfall.NodeType = NODE_TYPE.OUTFALL;
                    var OffsiteOutfall = NewOutfall;
                    OffsiteOutfall.EntityHandle = Document.GetNextHandle();
                    OffsiteOutfall.InsertPoint.XCoor = MISSING;
                    OffsiteOutfall.InsertPoint.YCoor = MISSING;
                    OffsiteOutfall.OutfallType = OUTFALL_TYPE.FREE;
                    OffsiteOutfall.InvertElevation = ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE).InvertElevation - 10;
                    OffsiteOutfall.Label = "OFFSITE-" + OffsiteOutfallNo;
                    // The counter is reset to 1 before the search, so the first retry tests
                    // "OFFSITE-1" again. If OFFSITE-1 is taken and OFFSITE-2 is free, the loop
                    // ends with "OFFSITE-2".
                    OffsiteOutfallNo = 1;
                    while ((Document.GetNode(NODE_SEARCH_ON.ON_LABEL, OffsiteOutfall.Label) != null))
                    {
                        OffsiteOutfall.Label = "OFFSITE-" + Convert.ToString(OffsiteOutfallNo);
                        OffsiteOutfallNo += 1;
                    }
                    Document.Nodes.Add(OffsiteOutfall);
                    BypassLinkFound.ToNode = OffsiteOutfall;
                    return;
                }
                else
                {
                    BypassLink.Label = "L-" + BypassLink.Label;
                }
            }
            // Handles are drawn until one is found that no link already uses. Only links are
            // checked, not nodes.
            BypassLink.EntityHandle = Document.GetNextHandle();
            while ((Document.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, BypassLink.EntityHandle) != null))
            {
                BypassLink.EntityHandle = Document.GetNextHandle();
            }
            {
                var InletPhysicalProps = CurrInlet.PhysicalProps;
                // Storing the new link's handle on the inlet is what the check at the top of this
                // method finds on a later call.
                InletPhysicalProps.ByPassLinkHandle = BypassLink.EntityHandle;
                CurrInlet.PhysicalProps = InletPhysicalProps;
            }
            {
                //Outfall
                var NewOutfall = new Outfall();
                NewOutfall.NodeType = NODE_TYPE.OUTFALL;
                var OffsiteOutfall = NewOutfall;
                // The outfall is free-flowing and has missing coordinates. Its invert is set 10
                // below the invert of the pipe's upstream node.
                OffsiteOutfall.EntityHandle = Document.GetNextHandle();
                OffsiteOutfall.InsertPoint.XCoor = MISSING;
                OffsiteOutfall.InsertPoint.YCoor = MISSING;
                OffsiteOutfall.OutfallType = OUTFALL_TYPE.FREE;
                OffsiteOutfall.InvertElevation = ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE).InvertElevation - 10;
                OffsiteOutfall.Label = "OFFSITE-" + OffsiteOutfallNo;
                OffsiteOutfallNo = 1;
                while ((Document.GetNode(NODE_SEARCH_ON.ON_LABEL, OffsiteOutfall.Label) != null))
                {
                    OffsiteOutfall.Label = "OFFSITE-" + Convert.ToString(OffsiteOutfallNo);
                    OffsiteOutfallNo += 1;
                }
                Document.Nodes.Add(OffsiteOutfall);
                // The outfall becomes the bypass link's downstream node. It was already added to
                // Document.Nodes just above.
                BypassLink.ToNode = OffsiteOutfall;
            }
            //Link
            BypassLink.FromNode = ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE);
            {
                var BypassPhysicalProps = BypassLink.PhysicalProps;
                // The channel length is left as MISSING and its roughness is fixed at 0.015.
                BypassPhysicalProps.Length = MISSING;
                BypassPhysicalProps.ManningRoughness = 0.015;
                // The inlet end sits at the node's rim elevation and the outlet end at the outfall
                // invert. So the channel drops from the rim to 10 below the node invert.
                BypassPhysicalProps.InletInvertElevation = (ElementUtils.ElementUtils.GetNodeByPosition(NewPipe, NODEPOSITION.UPSTREAM_NODE) as SSANode).RimElevation;
                BypassPhysicalProps.OutletInvertElevation = BypassLink.ToNode.InvertElevation;
                BypassLink.PhysicalProps = BypassPhysicalProps;
            }
            //'xsect
            CreateIrregularXSection(Document, BypassLink, NewPipe);
            double[] BypassParam = new double[1];
            BypassLink.GetShapeParam(OPEN_CHANNEL_SHAPE_TYPE.IRREGULAR_CROSS_SECTION, BypassParam);
            var BypassXSect = Document.IrregularXSectList.GetIrregularXSect(IRREGULARXSECT_SEARCH_ON.ON_ENTITY_HANDLE, Convert.ToInt64(BypassParam[0]));
            if ((BypassXSect) != null)
            {
                // The log names the section when the lookup finds it, and uses an empty section
                // label otherwise.
                STMInteropLog.AddByPassLink(BypassLink.Label, BypassLink.FromNode.Label, BypassXSect.Label);
            }
            else
            {
                STMInteropLog.AddByPassLink(BypassLink.Label, BypassLink.FromNode.Label, string.Empty);
            }
            // The link is added to Document.Links only after the outfall has been added and the
            // log entry written.
            Document.Links.Add(BypassLink);
        }
        /// <summary>
        /// Removes a bypass link's downstream node when at most one link connects to it. A null
        /// ToNode leaves the document unchanged.
        /// </summary>
        private void RemoveOrphanOutfall(SSADocument Document, SSALink BypassLink)
        {
            Node ToNode = null;
            ToNode = BypassLink.ToNode;
            if ((ToNode) == null)
            {
                return;
            }
            if (ToNode.ConnectingLinks.Count > 1)
            {
                return;
            }
            // The node is looked up again by its entity handle, and whatever that lookup returns
            // is removed from Document.Nodes.
            Document.Nodes.Remove(Document.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, ToNode.EntityHandle));
        }
    }
}
