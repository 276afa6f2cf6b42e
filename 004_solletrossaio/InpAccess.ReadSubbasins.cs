/*
 * Imports the subcatchment-related sections of an EPA SWMM input file into the document. Subbasin
 * records create new subbasins, while subarea, infiltration, groundwater-assignment and treatment
 * records fill in data on objects found by label. Every record arrives as a SECTION_PARAMETERS
 * whose Line is split on single spaces with empty entries dropped, and columns are picked by
 * position through the INP_* enums. ImportSubbasins must run before the three methods that look up
 * subbasins by label. Nodes, rain gages, snow packs, aquifers and pollutants must already be in
 * the document for their handles to resolve, and a label that matches nothing leaves the
 * corresponding handle untouched rather than raising an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.IO.INP;
using ICSharpCode.SharpZipLib.Core;

using UnitMapperLib;
using System.Diagnostics.CodeAnalysis;
using Hydrology = Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Subbasin = Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin;




namespace Autodesk.SOLLETRO.SSA.IO
{
    #region InpAccess
    /// <summary>
    /// InpAccess class includes the 
    /// methods / functions to 
    /// export/ import the project data 
    /// from / to the epa inp file
    /// </summary>
    public partial class InpAccess
    {
        /// <summary>
        /// Imports subbasins from inp file
        /// </summary>
        /// <param name="CurrDoc">SSA document to which the data to be imported </param>
        /// <param name="ListData">Collection of subbasin records</param>
        private void ImportSubbasins(SSADocument CurrDoc, List<InpAccess.SECTION_PARAMETERS> ListData)
        {
            Subbasin NewSubbasin = null;
            Autodesk.SOLLETRO.Data.Areas NewSubbasins = null;
            Autodesk.SOLLETRO.Data.Areas Subbasins1 = null;
            string[] Delims = { " " };
            string[] SplitBuff = null;
            string subbasinLabel = string.Empty;
            string outletNodeLabel = string.Empty;
            string snowPackLabel = string.Empty;
            int iStartRec = 0;
            // The unit lookup is used only for the area conversion in the pre-6.0 flow-length
            // computation below.
            UnitLookup uLookupX = new UnitMapperLib.UnitLookupClass();

            try
            {
                //Initialize the arrays
                NewSubbasins = new Autodesk.SOLLETRO.Data.Areas(); Subbasins1 = new Autodesk.SOLLETRO.Data.Areas();
                
                // First pass: create one subbasin per non-empty line; outlets are resolved in a
                // second pass, once every new subbasin is in the document.
                foreach (InpAccess.SECTION_PARAMETERS RecData in ListData)
                {
                    InpAccess.SECTION_PARAMETERS Rd = RecData;
                    SplitBuff = Rd.Line.Split(Delims,
                        StringSplitOptions.RemoveEmptyEntries);

                    if (SplitBuff.Length > 0)
                    {
                        #region Import subbasin records

                        NewSubbasin = new Autodesk.SOLLETRO.SSA.Data.Hydrology.Subbasin();
                        // GetNextHandle is called once per subbasin, so handles follow the order
                        // of the lines in the section.
                        NewSubbasin.EntityHandle = CurrDoc.GetNextHandle();
                        NewSubbasin.Description = Rd.Description;
                        NewSubbasin.Label =
                            Convert.ToString(
                            SplitBuff[(int)INP_SUBBASIN_PROPERTIES.LABEL]).Trim();

                        //Get the Rain gage handle
                        subbasinLabel =
                            Convert.ToString(SplitBuff[(int)INP_SUBBASIN_PROPERTIES.RAINGAGE]).Trim();
                        // A rain gage label that matches no gage leaves RainGageHandle at the
                        // value a new Subbasin starts with.
                        if (CurrDoc.RainGages.GetRaingages(RAINGAGE_SEARCH_ON.ON_LABEL, subbasinLabel) != null)
                        {
                            NewSubbasin.RainGageHandle =
                                CurrDoc.RainGages.GetRaingages(RAINGAGE_SEARCH_ON.ON_LABEL, subbasinLabel).EntityHandle;
                        }

                        //Total area
                        NewSubbasin.AreaMeasured = SplitBuff[(int)INP_SUBBASIN_PROPERTIES.TOTAL_AREA].ToDoubleDef();

                        // The sub-area, impervious and EPA SWMM parts are read into locals,
                        // changed, and assigned back at the end of the record, which keeps the
                        // changes whether these are value or reference types.
                        Hydrology.SUBAREA SubArea = NewSubbasin.SubArea;
                        Hydrology.IMPERVIOUS_AREA SubareaImpervious = NewSubbasin.SubArea.ImperviousArea;
                        Hydrology.EPA_SWMM SubareaEPASWMM = NewSubbasin.Epaswmm;

                        SubareaImpervious.PercentImpArea =
                            SplitBuff[(int)INP_SUBBASIN_PROPERTIES.PERCENT_IMP_AREA].ToDoubleDef();
                        SubArea.EquivalentWidth =
                            SplitBuff[(int)INP_SUBBASIN_PROPERTIES.EQUIVALENT_WIDTH].ToDoubleDef();
                        SubArea.AverageSlope =
                            SplitBuff[(int)INP_SUBBASIN_PROPERTIES.AVERAGE_SLOPE].ToDoubleDef();
                        SubareaEPASWMM.CurbGutterLength = SplitBuff[(int)INP_SUBBASIN_PROPERTIES.CURB_LENGTH].ToDoubleDef();

                        
                        // The snow pack column is optional; a shorter line, or a label with no
                        // matching snow pack, leaves SnowPackHandle unchanged.
                        if (SplitBuff.Length > (int)INP_SUBBASIN_PROPERTIES.SNOW_PACK)
                        {
                            snowPackLabel =
                                Convert.ToString(SplitBuff[(int)INP_SUBBASIN_PROPERTIES.SNOW_PACK]).Trim();
                            if (CurrDoc.SnowPacks.GetSnowpack(SNOWPACK_SEARCH_ON.ON_LABEL, snowPackLabel) != null)
                            {
                                SubareaEPASWMM.SnowPackHandle =
                                    CurrDoc.SnowPacks.GetSnowpack(SNOWPACK_SEARCH_ON.ON_LABEL, snowPackLabel).EntityHandle;
                            }
                        }

                        //As EPA computes channel Length and slope based on Equivalent Width in inp, but we are deriving
                        // Equivalent width based on flow length and channel length in export inp, that conversion is done
                        // while importing also 
                        double Aval = 0, Wval = 0, C1 = 0;
                        // Flow length is derived only when the hydrology method is not EPA SWMM
                        // and the time-of-concentration method is TR55 or FAA; in every other case
                        // FlowLength keeps its initial value.
                        if (CurrDoc.ProjectOptions.HydrologyMethod != HYDROLOGY_METHOD.EPA_SWMM)
                        {//Regular
                            if (CurrDoc.ProjectOptions.TimeofConc == TOC_METHOD.TR55
                                || CurrDoc.ProjectOptions.TimeofConc == TOC_METHOD.TR55
                                || CurrDoc.ProjectOptions.TimeofConc == TOC_METHOD.FAA
                                || CurrDoc.ProjectOptions.TimeofConc == TOC_METHOD.TR55)
                            {
                                // For a document build version below 6.0, flow length is computed
                                // as area divided by the width column; from 6.0 on, the width
                                // column is taken as the flow length directly.
                                if (CurrDoc.BuildVersion.ToDoubleDef() < 6.0)
                                {
                                    //Compute A/W and set the value of L
                                    Aval = NewSubbasin.AreaMeasured;
                                    Wval = SubArea.EquivalentWidth;
                                    C1 = 0;
                                    // Area is converted to square feet for US units or square
                                    // metres for metric, so it shares a length unit with the
                                    // width; any other unit system divides the raw value.
                                    switch (CurrDoc.ProjectOptions.UnitSystem)
                                    {
                                        //Get the area to SI units
                                        case UNIT_SYSTEM.US:
                                            Aval = uLookupX.get_ConvertedValue(Aval, 
                                                (short)UNIT_TYPE.AREA_UNITS,
                                                (short)AREA_UNITS.ACRES, (short)AREA_UNITS.SQUAREFEET);
                                            break;
                                        case UNIT_SYSTEM.METRIC:
                                            Aval = uLookupX.get_ConvertedValue(Aval,
                                                (short)UNIT_TYPE.AREA_UNITS,
                                                (short)AREA_UNITS.HECTARES, (short)AREA_UNITS.SQUAREMETERS);
                                            break;
                                    }

                                    // Example: US units, 2 acres and width 400 give 87120 / 400 =
                                    // 217.8; metric, 1.5 ha and width 300 give 15000 / 300 = 50.
                                    // This is double division, so a width of 0 gives an infinite
                                    // flow length, or NaN when the area is also 0.
                                    C1 = Aval / Wval;
                                    SubArea.FlowLength = C1;
                                }
                                else
                                {
                                    // From build 6.0 the same width column feeds both
                                    // EquivalentWidth, set above, and FlowLength.
                                    SubArea.FlowLength = SplitBuff[
                                   (int)INP_SUBBASIN_PROPERTIES.EQUIVALENT_WIDTH].ToDoubleDef();
                                }
                            }
                        }

                        SubArea.ImperviousArea = SubareaImpervious;
                        NewSubbasin.SubArea = SubArea;
                        NewSubbasin.Epaswmm = SubareaEPASWMM;
                        #endregion import records

                        // New subbasins are collected here and added to CurrDoc.Areas in one
                        // AddRange after the loop.
                        NewSubbasins.Add(NewSubbasin);
                    }
                }

                //Update the subbasins collection
                CurrDoc.Areas.AddRange(NewSubbasins);

                #region Post Processing
                /*
                 * While Exporting Subbasin Information into INP, subbasin flow length was calculated based on seggragation time method.
                 * So while importing the subbasin inp file back, it is necessary to find the handlle of the outlet.
                 * Outlet could be a either subbasin or node .So we need to check the subbasin collection and node collection for the handle.
                 * Hence this post processing should be carried out after subbasin and node collections are available
                 * Subbasins need outlet handles , so that this could be used, if we are importing inp file back into STM
                 */
                iStartRec = 0;
                // The outlet label may name a node or a subbasin, including one that appears later
                // in this section, which is why this pass runs only after AddRange.
                foreach (InpAccess.SECTION_PARAMETERS RecData in ListData)
                {
                    InpAccess.SECTION_PARAMETERS Rd = RecData;
                    SplitBuff = Rd.Line.Split(Delims,
                        StringSplitOptions.RemoveEmptyEntries);

                    if (SplitBuff.Length > 0)
                    {
                        // iStartRec counts non-empty lines, and both passes skip exactly the empty
                        // ones, so it indexes the subbasin created from the same line in the first
                        // pass.
                        NewSubbasin = (Subbasin)NewSubbasins[iStartRec];
                        outletNodeLabel =
                            Convert.ToString(SplitBuff[(int)INP_SUBBASIN_PROPERTIES.OUTLET]).Trim();
                        // Nodes are searched first, so when a node and a subbasin share the outlet
                        // label, the outlet resolves to the node.
                        if (CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, outletNodeLabel) != null)
                        {
                            NewSubbasin.OutletHandle = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, outletNodeLabel).EntityHandle;
                        }
                        // The subbasin search runs only while OutletHandle is still negative,
                        // which relies on a new Subbasin starting with a negative handle; a label
                        // matching neither a node nor a subbasin leaves it negative.
                        if (NewSubbasin.OutletHandle < 0)
                        {
                            if (CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, outletNodeLabel) != null)
                            {
                                NewSubbasin.OutletHandle = CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, outletNodeLabel).EntityHandle;
                            }
                        }
                        iStartRec = iStartRec + 1;
                    }


                }
                #endregion

                // Assign snowpack handle
                if ((List<InpAccess.SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.SNOWPACKS] != null)
                {
                    // Snow pack records, when that section was read, go to SetSubbasinHandle only
                    // after all subbasins exist in the document.
                    SetSubbasinHandle(CurrDoc, (List<InpAccess.SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.SNOWPACKS]);
                }
            }
            catch
            { throw; }

        }
        /// <summary>
        /// Imports subareas from the inp file
        /// </summary>
        /// <param name="CurrDoc">SSA document to which the data to be imported </param>
        /// <param name="ListData">Collection of subarea records</param>
        private void ImportSubareas(SSADocument CurrDoc, List<InpAccess.SECTION_PARAMETERS> ListData)
        {
            #region Import subareas

            Subbasin Pr_Subbasin = null;
            Hydrology.SUBAREA Pr_Subarea;
            Hydrology.IMPERVIOUS_AREA Pr_SubareaImpervious;
            Hydrology.PERVIOUS_AREA Pr_SubareaPervious;
            Hydrology.EPA_SWMM Pr_SubareaEPASWMM;

            string[] Delims = { " " };
            string[] SplitBuff = null;
            string subbasinLabel = string.Empty;

            try
            {
                // Fills roughness, depression storage and internal routing of subbasins that
                // ImportSubbasins already created, matched by the label in the first column.
                foreach (InpAccess.SECTION_PARAMETERS RecData in ListData)
                {
                    SplitBuff = RecData.Line.Split(Delims,
                        StringSplitOptions.RemoveEmptyEntries);

                    // A line must reach the route-to column; shorter lines are skipped silently.
                    if (SplitBuff.Length > (int)INP_SUBAREA_PROPERTIES.ROUTE_TO)
                    {
                        // The label column is taken through INP_SUBBASIN_PROPERTIES.LABEL, as in
                        // the other subbasin sections, and is not trimmed.
                        subbasinLabel =
                            Convert.ToString(SplitBuff[(int)INP_SUBBASIN_PROPERTIES.LABEL]);
                        if (CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, subbasinLabel) != null)
                        {
                            Pr_Subbasin = (Subbasin)CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, subbasinLabel);
                            Pr_Subarea = Pr_Subbasin.SubArea;
                            Pr_SubareaImpervious = Pr_Subbasin.SubArea.ImperviousArea;
                            Pr_SubareaPervious = Pr_Subbasin.SubArea.PerviousArea;
                            Pr_SubareaEPASWMM = Pr_Subbasin.Epaswmm;

                            Pr_SubareaImpervious.ManningsRoughness =
                                SplitBuff[(int)INP_SUBAREA_PROPERTIES.IMP_MANNINGS_ROUGHNESS].ToDoubleDef();
                            Pr_SubareaPervious.ManningsRoughness =
                                SplitBuff[(int)INP_SUBAREA_PROPERTIES.PER_MANNINGS_ROUGHNESS].ToDoubleDef();
                            Pr_SubareaImpervious.DepressionDepth =
                                SplitBuff[(int)INP_SUBAREA_PROPERTIES.IMP_DEPRESSION_DEPTH].ToDoubleDef();
                            Pr_SubareaPervious.DepressionDepth =
                                SplitBuff[(int)INP_SUBAREA_PROPERTIES.PER_DEPRESSION_DEPTH].ToDoubleDef();
                            // The no-depression value is stored on the impervious part only.
                            Pr_SubareaImpervious.NoDepression =
                                SplitBuff[(int)INP_SUBAREA_PROPERTIES.NO_DEPRESSION].ToDoubleDef();

                            // Enum.Parse throws on a route-to token that is not an
                            // INP_INTERNAL_ROUTING name after upper-casing, and the rethrowing
                            // catch then ends the import.
                            INP_INTERNAL_ROUTING RouteTo = (INP_INTERNAL_ROUTING)Enum.Parse(
                                typeof(INP_INTERNAL_ROUTING),
                                SplitBuff[(int)INP_SUBAREA_PROPERTIES.ROUTE_TO].ToUpper());
                            // The keyword names where runoff goes: OUTLET sends runoff directly to
                            // the outlet, IMPERVIOUS routes pervious runoff onto the impervious
                            // area, and every other value maps to impervious-to-pervious.
                            Pr_SubareaEPASWMM.InternalRouting = RouteTo == INP_INTERNAL_ROUTING.OUTLET ? INTERNAL_ROUTING.DIRECT_TO_OUTLET
                                : RouteTo == INP_INTERNAL_ROUTING.IMPERVIOUS ? INTERNAL_ROUTING.PERVIOUS_TO_IMPERVIOUS : INTERNAL_ROUTING.IMPERVIOUS_TO_PERVIOUS;

                            //Read only the %routed if internal routing is done
                            if (SplitBuff.Length > (int)INP_SUBAREA_PROPERTIES.PERCENTAGE_ROUTED)
                            {
                                // RoutedRunoff changes only when the percent column is present;
                                // otherwise the earlier value stays.
                                Pr_SubareaEPASWMM.RoutedRunoff =
                                    SplitBuff[(int)INP_SUBAREA_PROPERTIES.PERCENTAGE_ROUTED].ToDoubleDef();
                            }

                            Pr_Subarea.ImperviousArea = Pr_SubareaImpervious;
                            Pr_Subarea.PerviousArea = Pr_SubareaPervious;
                            Pr_Subbasin.SubArea = Pr_Subarea;
                            Pr_Subbasin.Epaswmm = Pr_SubareaEPASWMM;
                        }
                    }
                }
            }
            catch
            { throw; }

            #endregion import subareas
        }
        /// <summary>
        /// Imports infiltration data from the inp file
        /// </summary>
        /// <param name="CurrDoc">SSA document to which the data to be imported </param>
        /// <param name="ListData">Collection of infiltration records</param>
        private void ImportInfiltration(SSADocument CurrDoc, List<InpAccess.SECTION_PARAMETERS> ListData)
        {
            // Reads infiltration parameters and interprets the columns by the project's
            // infiltration method, so ProjectOptions must be set before this runs.
            Subbasin Pr_Subbasin = null;

            string[] Delims = { " " };
            string[] SplitBuff = null;
            string subbasinLabel = string.Empty;

            try
            {
                foreach (InpAccess.SECTION_PARAMETERS RecData in ListData)
                {
                    SplitBuff = RecData.Line.Split(Delims, StringSplitOptions.RemoveEmptyEntries);

                    if (SplitBuff.Length > 0)
                    {
                        subbasinLabel =
                            Convert.ToString(SplitBuff[(int)INP_SUBBASIN_PROPERTIES.LABEL]);
                        if (CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, subbasinLabel) != null)
                        {
                            Pr_Subbasin = (Subbasin)CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, subbasinLabel);
                            Hydrology.SUBAREA Pr_Subarea = Pr_Subbasin.SubArea;
                            Hydrology.EPA_SWMM Pr_SubareaEPASWMM = Pr_Subbasin.Epaswmm;
                            Hydrology.INFILTRATION.HORTON_INFIL Pr_SubareaInfiltHorton = Pr_SubareaEPASWMM.Infiltration.Horton;
                            Hydrology.INFILTRATION.GREEN_AMPT_INFIL Pr_SubareaInfiltGreenAmpt = Pr_SubareaEPASWMM.Infiltration.GreenAmpt;
                            Hydrology.INFILTRATION.CURVE_NUMBER_INFIL Pr_SubareaInfiltCurveNumber = Pr_SubareaEPASWMM.Infiltration.SCSCurveNumber;
                            Hydrology.EAGLESON Pr_EagelsonData = Pr_Subbasin.Eagleson;

                            // Only one of the three parameter sets is filled per line, because the
                            // same column positions mean different things for each method.
                            if (CurrDoc.ProjectOptions.InfiltrationMethod == EPA_INFILTRATION_METHODS.HORTON)
                            {
                                #region Import horton model
                                Pr_SubareaInfiltHorton.MaxInfilRate = SplitBuff[((int)INP_HORTON_PROPERTIES.MAX_INFILTRATION_RATE)].ToDoubleDef();
                                Pr_SubareaInfiltHorton.MinInfilRate = SplitBuff[((int)INP_HORTON_PROPERTIES.MIN_INFILTRATION_RATE)].ToDoubleDef();
                                Pr_SubareaInfiltHorton.DecayConstant = SplitBuff[((int)INP_HORTON_PROPERTIES.DECAY_CONSTANT)].ToDoubleDef();
                                Pr_SubareaInfiltHorton.DryingTime = SplitBuff[((int)INP_HORTON_PROPERTIES.DRYING_TIME)].IfZeroDef(7);
                                Pr_SubareaInfiltHorton.MaxVolume = SplitBuff[((int)INP_HORTON_PROPERTIES.MAX_INFILTRATION_VOLUME)].ToDoubleDef();
                                // With the Eagleson time-of-concentration method, the column read
                                // as Horton maximum volume also sets the Eagleson hydraulic
                                // radius.
                                if (CurrDoc.ProjectOptions.TimeofConc == TOC_METHOD.EAGLESON)
                                {
                                    Pr_EagelsonData.HydraulicRadius = SplitBuff[((int)INP_HORTON_PROPERTIES.MAX_INFILTRATION_VOLUME)].ToDoubleDef();
                                }
                                #endregion import horton model
                            }
                            else if (CurrDoc.ProjectOptions.InfiltrationMethod == EPA_INFILTRATION_METHODS.GREEN_AMPT)
                            {
                                #region Import green-ampt model
                                Pr_SubareaInfiltGreenAmpt.SuctionHead =
                                    SplitBuff[((int)INP_GREEN_AMPT_PROPERTIES.SUCTION)].ToDoubleDef();
                                Pr_SubareaInfiltGreenAmpt.Conductivity =
                                    SplitBuff[((int)INP_GREEN_AMPT_PROPERTIES.CONDUCTIVITY)].ToDoubleDef();
                                Pr_SubareaInfiltGreenAmpt.InitialDeficit =
                                    SplitBuff[((int)INP_GREEN_AMPT_PROPERTIES.INITIAL_DEFICIT)].ToDoubleDef();
                                #endregion import green-ampt model
                            }
                            else
                            {
                                #region Import curve number
                                // Any method other than Horton or Green-Ampt is read as curve
                                // number, and the curve number itself is stored on the sub-area,
                                // not in the infiltration data.
                                Pr_Subarea.WhtCurveNumber =
                                    SplitBuff[((int)INP_SCS_CURVE_NUMBER_PROPERTIES.CURVE_NUMBER)].ToDoubleDef();
                                Pr_SubareaInfiltCurveNumber.Conductivity =
                                    SplitBuff[((int)INP_SCS_CURVE_NUMBER_PROPERTIES.CONDUCTIVITY)].ToDoubleDef();
                                Pr_SubareaInfiltCurveNumber.DryingTime =
                                    SplitBuff[((int)INP_SCS_CURVE_NUMBER_PROPERTIES.DRYING_TIME)].IfZeroDef(7);
                                #endregion import curve number
                            }

                            // All three infiltration sets and the Eagleson data are written back,
                            // including the ones this line left unchanged.
                            Pr_SubareaEPASWMM.Infiltration.Horton = Pr_SubareaInfiltHorton;
                            Pr_SubareaEPASWMM.Infiltration.GreenAmpt = Pr_SubareaInfiltGreenAmpt;
                            Pr_SubareaEPASWMM.Infiltration.SCSCurveNumber = Pr_SubareaInfiltCurveNumber;
                            Pr_Subbasin.SubArea = Pr_Subarea;
                            Pr_Subbasin.Epaswmm = Pr_SubareaEPASWMM;
                            Pr_Subbasin.Eagleson = Pr_EagelsonData;
                        }
                    }
                }
            }
            catch
            { throw; }
        }
        /// <summary>
        /// Imports groundwater aquifer assignments from the inp file
        /// </summary>
        /// <param name="CurrDoc">SSA document to which the data to be imported </param>
        /// <param name="ListData">Collection of records</param>
        private void ImportGrdWaterAquiferAssignmet(SSADocument CurrDoc, List<InpAccess.SECTION_PARAMETERS> ListData)
        {

            // Assigns each listed subbasin its aquifer, receiving node and groundwater flow
            // coefficients; aquifers and nodes must already be imported for their handles to
            // resolve.
            Subbasin Pr_Subbasin = null;

            string[] Delims = { " " };
            string[] SplitBuff = null;
            string subbasinLabel = string.Empty;
            string aquiferLabel = string.Empty;
            string nodeLabel = string.Empty;

            try
            {
                foreach (InpAccess.SECTION_PARAMETERS RecData in ListData)
                {
                    SplitBuff = RecData.Line.Split(Delims, StringSplitOptions.RemoveEmptyEntries);

                    if (SplitBuff.Length > 0)
                    {
                        subbasinLabel =
                            Convert.ToString(SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.SUBBASIN_LABEL]);
                        if (CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, subbasinLabel) != null)
                        {
                            Pr_Subbasin = (Subbasin)CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, subbasinLabel);
                            Hydrology.EPA_SWMM Pr_SubareaEPASWMM = Pr_Subbasin.Epaswmm;

                            Hydrology.EPA_SWMM.GRDWATER_AQUIFER_ASSIGNMENT SubareaGrdWatAquiferAssign = 
                                Pr_Subbasin.Epaswmm.GrdwaterAquiferAssignment;

                            #region Import Grd water and aquifer assignment records

                            aquiferLabel =
                                Convert.ToString(SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.AQUIFER_LABEL]);
                            // Aquifer and node labels without a match leave the existing handles
                            // unchanged.
                            if (CurrDoc.Aquifers.GetAquifer(AQUIFER_SEARCH_ON.ON_LABEL, aquiferLabel) != null)
                            {
                                SubareaGrdWatAquiferAssign.AquiferHandle =
                                    CurrDoc.Aquifers.GetAquifer(AQUIFER_SEARCH_ON.ON_LABEL, aquiferLabel).EntityHandle;
                            }

                            nodeLabel =
                                Convert.ToString(SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.NODE_LABEL]);
                            if (CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, nodeLabel) != null)
                            {
                                SubareaGrdWatAquiferAssign.ReceivingNodeHandle =
                                    CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, nodeLabel).EntityHandle;
                            }

                            // The fixed columns are read without a length check, so a short line
                            // throws IndexOutOfRangeException and the rethrow ends the import.
                            SubareaGrdWatAquiferAssign.SurfaceElevation =
                                SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.SURFACE_ELEVATION].ToDoubleDef();

                            SubareaGrdWatAquiferAssign.GrdwaterFlowCoeff =
                                SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.GRD_WATER_FLOW_COEFF].ToDoubleDef();
                            SubareaGrdWatAquiferAssign.GrdwaterFlowExp =
                                SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.GRD_WATER_FLOW_EXP].ToDoubleDef();
                            SubareaGrdWatAquiferAssign.SurwaterFlowCoeff =
                                SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.SUR_WATER_FLOW_COEFF].ToDoubleDef();
                            SubareaGrdWatAquiferAssign.SurwaterFlowExp =
                                SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.SUR_WATER_FLOW_EXP].ToDoubleDef();
                            SubareaGrdWatAquiferAssign.SurGrdInteractionCoeff =
                                SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.SUR_GRD_INTERACTION_COEFF].ToDoubleDef();
                            SubareaGrdWatAquiferAssign.FixedWaterDepth =
                                SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.FIXED_WATER_DEPTH].ToDoubleDef();

                            // Threshold elevation is the only optional trailing column.
                            if (SplitBuff.Length > (int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.THRESHOLD_ELEVATION)
                            {
                                SubareaGrdWatAquiferAssign.ThresholdElevation =
                                    SplitBuff[(int)INP_GRD_WATER_AQUIFER_ASSIGN_PROPERTIES.THRESHOLD_ELEVATION].ToDoubleDef();
                            }

                            Pr_SubareaEPASWMM.GrdwaterAquiferAssignment = SubareaGrdWatAquiferAssign;
                            Pr_Subbasin.Epaswmm = Pr_SubareaEPASWMM;

                            #endregion import grd water and aquifer assignment records
                        }
                    }
                }
            }
            catch
            { throw; }
        }
        /// <summary>
        /// Imports treatments data from the inp file
        /// </summary>
        /// <param name="CurrDoc">SSA document to which the data to be imported </param>
        /// <param name="ListData">Collection of treatments records</param>
        private void ImportTreatments(SSADocument CurrDoc, List<InpAccess.SECTION_PARAMETERS> ListData)
        {
            #region Import Treatments

            // Builds Treatment objects by grouping consecutive records that share the same first
            // token, compared case-insensitively; each record adds one pollutant entry to the
            // current treatment.
            Autodesk.SOLLETRO.SSA.Data.Quality.Treatment NewTreat = null;
            Autodesk.SOLLETRO.SSA.Data.Quality.TREATMENT_POLLUTANT_DATA PolData;
            Autodesk.SOLLETRO.SSA.Data.Quality.Treatments NewTreatments = null;
            string[] Delims = { " " };
            string[] SplitBuff = null;
            string NodeLabel = string.Empty;
            string PollutantLabel = string.Empty;
            string currTreatName = string.Empty;
            int iStartRec = 0;
            int ii = 0;

            try
            {
                NewTreatments = new Autodesk.SOLLETRO.SSA.Data.Quality.Treatments();
                foreach (InpAccess.SECTION_PARAMETERS RecData in ListData)
                {

                    SplitBuff = RecData.Line.Split(Delims, StringSplitOptions.RemoveEmptyEntries);

                    if (SplitBuff.Length > 0)
                    {
                        //Check if the treatment name is same as the current one
                        //If  not create a new treatment objects
                        if (SplitBuff[0].ToUpper() != currTreatName.ToUpper())
                        {
                            if (iStartRec != 0)
                            {
                                NewTreatments.Add(NewTreat);
                            }

                            NewTreat = new Autodesk.SOLLETRO.SSA.Data.Quality.Treatment();
                            // Each treatment gets a new handle from the document.
                            NewTreat.EntityHandle = CurrDoc.GetNextHandle();
                            currTreatName = SplitBuff[0].ToString();

                        }
                        // PolData starts from the treatment's TreatmentPollutantData and receives
                        // this record's pollutant handle and expression before it is added to
                        // LstTreatmentData.
                        PolData = NewTreat.TreatmentPollutantData;

                        NodeLabel =
                            Convert.ToString(SplitBuff[(int)INP_TREATMENT_PROPERTIES.NODE]);
                        //Get the Node handle
                        if (CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, NodeLabel) != null)
                        {
                            // The node handle is set again on every record of the group; when no
                            // node matches, the handle stays as it was.
                            NewTreat.NodeHandle = CurrDoc.GetNode(NODE_SEARCH_ON.ON_LABEL, NodeLabel).EntityHandle;
                        }

                        //Get the pollutant handle
                        PollutantLabel =
                            Convert.ToString(SplitBuff[(int)INP_TREATMENT_PROPERTIES.POLLUTANT]);
                        if (CurrDoc.Pollutants.GetPollutant(POLLUTANT_SEARCH_ON.ON_LABEL, PollutantLabel) != null)
                        {
                            PolData.PollutantHandle =
                                CurrDoc.Pollutants.GetPollutant(POLLUTANT_SEARCH_ON.ON_LABEL, PollutantLabel).EntityHandle;

                        }

                        //Get the expression
                        for (ii = 2; ii < SplitBuff.Length; ii++)
                        {
                            //The expression is split on spaces, so the remaining parts are
                            //concatenated back without the spaces
                            PolData.Expression = PolData.Expression + Convert.ToString(SplitBuff[ii]);

                        }
                        //Once all the data is read create a collection of Treatment pollutant data
                        NewTreat.LstTreatmentData.Add(PolData);
                        // By this point tokens from index 2 on have been appended to Expression
                        // without separators, so R = 0.5 * R_TSS becomes R=0.5*R_TSS; incrementing
                        // iStartRec marks that a treatment is open.
                        iStartRec = iStartRec + 1;
                    }
                }
                // The last group is added after the loop because no later change of first token
                // closes it.
                NewTreatments.Add(NewTreat);

                //Assign the records
                if (NewTreatments.Count > 0)
                {
                    // AddRange runs only when at least one treatment was collected.
                    CurrDoc.Treatments.AddRange(NewTreatments);
                }

            }
            catch
            { throw; }

            #endregion import Treatments
        }
    }
    #endregion InpAccess
}
