/*
 * Reads HEC-1 channel runoff, unit-hydrograph, Papadakis-Kazan, Harris County and FDOT inlet
 * records from AINP section lines and copies their values onto subbasins and inlets that already
 * exist in the document; it also writes the whole document to an AINP file. Each import method
 * walks a list of SECTION_PARAMETERS and splits each Line on spaces. It finds its target by the
 * label in the first token and skips lines whose label matches nothing. Most methods read their
 * list from m_AINPData by section key, while ImportChannelRunoff gets its list and a channel key
 * from the caller. Subbasins, inlets and, for Clark data, curves must therefore be in the document
 * before these methods run, and Write only prepares the output file and hands a StreamWriter to
 * WriteSSAEntities.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Threading;

using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;

using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.Data.Shapes;
using Autodesk.SOLLETRO.SSA.IO.AINP;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class AINPAccess
    {
        #region:AInp Specifiction importer

        /// <summary>
        /// To Set Hec1 Parameters to desired subbasin
        /// </summary>
        /// <param name="Document"> Current Document</param>
        private void ImportChannelRunoff(SSADocument Document, List<SECTION_PARAMETERS> ListData, HEC1_CHANNEL_KEY ChannelKey)
        {
            // Builds one CChannelRunoff per matched subbasin line and stores it under ChannelKey,
            // so the caller decides which of the subbasin's channel slots this list fills; the
            // routing method from the same line goes onto the subbasin's HEC1 kinematic-wave data
            // instead of the runoff object.
            string[] SplitSeprator = { " " };
            string[] stringSeparator = null;
            Subbasin oSubbasin = null;
            CChannelRunoff ChannelRunoff = null;
            try
            {
                foreach (SECTION_PARAMETERS HEC1Data in ListData)
                {
                    // Splitting on a single space with RemoveEmptyEntries lets columns be
                    // separated by runs of spaces; tabs are not treated as separators.
                    stringSeparator = HEC1Data.Line.Split(SplitSeprator, StringSplitOptions.RemoveEmptyEntries);
                    // Only an empty line is skipped here; a line with fewer tokens than the
                    // highest column index read below throws IndexOutOfRangeException, which the
                    // catch rethrows and which ends the whole import.
                    if (stringSeparator.Length > 0)
                    {
                        // Token 0 is the subbasin label; a label that matches no subbasin leaves
                        // the line unused without any error.
                        oSubbasin = (Subbasin)Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, stringSeparator[0].Trim());
                        if (oSubbasin != null)
                        {
                            HEC1 oHec1 = oSubbasin.HEC1;
                            KINEMATICWAVE oKinematicWave = oHec1.KinematicWave;
                            ChannelRunoff = new CChannelRunoff();

                            ChannelRunoff.ChannelLength = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.CHANNEL_LENGTH].ToDoubleDef(1500);
                            ChannelRunoff.ChannelSlope = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.CHANNEL_SLOPE].ToDoubleDef(0.001);
                            ChannelRunoff.ManningsRoughness = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.MANNINGS_ROUGHNESS].ToDoubleDef(0.015);
                            ChannelRunoff.ContributingArea = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.CONTRIBUTING_AREA].ToDoubleDef(0.25);


                            // Enum.IsDefined compares enum names case-sensitively, so the token is
                            // upper-cased first; an unrecognised shape falls back to TRAP instead
                            // of throwing.
                            if (Enum.IsDefined(typeof(HEC1_CHANNEL_SHAPE), stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.CHANNEL_SHAPE].ToUpper()) == true)
                            {
                                ChannelRunoff.ChannelShapeType = (HEC1_CHANNEL_SHAPE)Enum.Parse(typeof(HEC1_CHANNEL_SHAPE), stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.CHANNEL_SHAPE].ToUpper());
                            }
                            else
                            {
                                ChannelRunoff.ChannelShapeType = HEC1_CHANNEL_SHAPE.TRAP;
                            }

                            // Unlike the shape, the routing token has no IsDefined check, so a
                            // token that is neither an HEC1_ROUTING_METHOD name nor a number makes
                            // Enum.Parse throw ArgumentException.
                            oKinematicWave.RoutingMethod = (HEC1_ROUTING_METHOD)Enum.Parse(typeof(HEC1_ROUTING_METHOD), stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.CHANNEL_ROUTING].ToUpper());
                            // The kinematic-wave data and the HEC1 data are read, changed and
                            // assigned back in turn, which keeps the change on the subbasin
                            // whether these are value or reference types.
                            oHec1.KinematicWave = oKinematicWave;
                            oSubbasin.HEC1 = oHec1;
                            // Only a value above 0 marks the channel as in use; a token read as 0
                            // or below leaves it unused.
                            ChannelRunoff.IsChannelInUse = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.IS_CHANNEL_INUSE].ToDoubleDef(0) > 0 ? true : false;

                            // The shape picks which ShapeProps object is built, and every branch
                            // reads the width-or-diameter column with fallback 2.
                            switch (ChannelRunoff.ChannelShapeType)
                            {
                                case HEC1_CHANNEL_SHAPE.CIRC:
                                    {
                                        Circular oCirc = new Circular();
                                        // For CIRC the width-or-diameter column is taken as the
                                        // diameter.
                                        oCirc.Diameter = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.WIDTH_DIAMETER].ToDoubleDef(2);
                                        ChannelRunoff.ShapeProps = oCirc;
                                    }
                                    break;
                                case HEC1_CHANNEL_SHAPE.TRAP:
                                    {
                                        Trapezodial oTrazoid = new Trapezodial();
                                        oTrazoid.BottomWidth = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.WIDTH_DIAMETER].ToDoubleDef(2);
                                        // The single SIDE_SLOPE column sets both the left and the
                                        // right slope, so the trapezoid built here is symmetric.
                                        oTrazoid.LeftSideSlope = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.SIDE_SLOPE].ToDoubleDef(2);
                                        oTrazoid.RightSideSlope = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.SIDE_SLOPE].ToDoubleDef(2);
                                        ChannelRunoff.ShapeProps = oTrazoid;
                                    }
                                    break;
                                case HEC1_CHANNEL_SHAPE.DEEP:
                                    {
                                        Rectangular oRect = new Rectangular();
                                        // DEEP builds a rectangle whose height and width both come
                                        // from the width-or-diameter column, so a token of 3 gives
                                        // a 3 by 3 section.
                                        oRect.Height = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.WIDTH_DIAMETER].ToDoubleDef(2);
                                        oRect.Width = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.WIDTH_DIAMETER].ToDoubleDef(2);
                                        ChannelRunoff.ShapeProps = oRect;
                                    }
                                    break;
                                default:
                                    {
                                        // Any other HEC1_CHANNEL_SHAPE value gets the same
                                        // trapezoid as TRAP.
                                        Trapezodial oTrazoid = new Trapezodial();
                                        oTrazoid.BottomWidth = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.WIDTH_DIAMETER].ToDoubleDef(2);
                                        oTrazoid.LeftSideSlope = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.SIDE_SLOPE].ToDoubleDef(2);
                                        oTrazoid.RightSideSlope = stringSeparator[(int)AINP_HEC1_CHANNEL_PROPS.SIDE_SLOPE].ToDoubleDef(2);
                                        ChannelRunoff.ShapeProps = oTrazoid;
                                    }
                                    break;
                            }

                            // Assigning through the ChannelKey indexer means a later line with the
                            // same subbasin label replaces the runoff stored by an earlier one.
                            oSubbasin.LstChannelRunoff[ChannelKey] = ChannelRunoff;
                        }
                    }
                }
            }
            catch
            {
                // The bare rethrow keeps the original stack trace; nothing is rolled back, so
                // subbasins updated before the failing line keep their new values.
                throw;
            }
        }

        /// <summary>
        /// Sets the SCS dimensionless lag time of each subbasin named in the DIMENSIONLESS_HEC1
        /// section, taking the value from token 1 with fallback 0.0.
        /// </summary>
        private void ImportDimensionlessHEC1(SSADocument Document)
        {
            string[] SplitSeprator = { " " };
            string[] stringSeperator = null;
            Subbasin oSubbasin = null;

            try
            {
                foreach (SECTION_PARAMETERS HEC1Data in (List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.DIMENSIONLESS_HEC1])
                {
                    stringSeperator = HEC1Data.Line.Split(SplitSeprator, StringSplitOptions.RemoveEmptyEntries);

                    if (stringSeperator.Length > 0)
                    {
                        oSubbasin = (Subbasin)Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, stringSeperator[0].Trim());
                        if (oSubbasin != null)
                        {
                            HEC1 oHec1 = oSubbasin.HEC1;
                            // The lag time sits at the fixed position 1 rather than an enum index,
                            // so the line needs at least the label and one value.
                            oHec1.SCSDimensionless.LagTime = stringSeperator[1].ToDoubleDef(0.0);
                            oSubbasin.HEC1 = oHec1;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }
       
        /// <summary>
        /// Fills the Snyder standard lag, with fallback 0.0, and peaking coefficient, with fallback
        /// 0.4, for each subbasin named in the SNYDER_HEC1 section.
        /// </summary>
        private void ImportSnyderHEC1(SSADocument Document)
        {
            string[] SplitSeprator = { " " };
            string[] stringSeperator = null;
            Subbasin oSubbasin = null;
            try
            {
                foreach (SECTION_PARAMETERS Snyder in (List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.SNYDER_HEC1])
                {
                    stringSeperator = Snyder.Line.Split(SplitSeprator, StringSplitOptions.RemoveEmptyEntries);
                    if (stringSeperator.Length > 0)
                    {
                        oSubbasin = (Subbasin)Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, stringSeperator[0].Trim());
                        if (oSubbasin != null)
                        {
                            HEC1 oHec1 = oSubbasin.HEC1;
                            oHec1.Snyder.StandardLag = stringSeperator[(int)AINP_HEC1_SNYDER.STANDARD_LAG].ToDoubleDef(0.0);
                            oHec1.Snyder.PeakingCoeff = stringSeperator[(int)AINP_HEC1_SNYDER.PEAKING_COEFF].ToDoubleDef(0.4);
                            oSubbasin.HEC1 = oHec1;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the user-defined unit hydrograph settings of each subbasin named in
        /// USER_DEFINED_HEC1: a Maricopa County flag, an S-graph type and a lag time.
        /// </summary>
        private void ImportUserDefindUHHEC1(SSADocument Document)
        {
            string[] SplitSeprator = { " " };
            string[] stringSeperator = null;
            Subbasin oSubbasin = null;
            try
            {
                foreach (SECTION_PARAMETERS oUserDefinedData in (List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.USER_DEFINED_HEC1])
                {
                    stringSeperator = oUserDefinedData.Line.Split(SplitSeprator, StringSplitOptions.RemoveEmptyEntries);
                    if (stringSeperator.Length > 0)
                    {
                        oSubbasin = (Subbasin)Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, stringSeperator[0].Trim());
                        if (oSubbasin != null)
                        {
                            HEC1 oHec1 = oSubbasin.HEC1;
                            // The flag is true only for a value above 0.
                            oHec1.UserDefinedUH.IsMaricopaCounty = stringSeperator[(int)AINP_HEC1_USERDEFINED_UH.IS_MARICOPA_COUNTY].ToDoubleDef(0) > 0 ? true : false;

                            // An S-graph token that is not an SCURVE_TYPE name after upper-casing
                            // yields SCURVE_TYPE.STANDARD rather than an exception.
                            if (Enum.IsDefined(typeof(SCURVE_TYPE), stringSeperator[(int)AINP_HEC1_USERDEFINED_UH.S_GRAPH_TYPE].ToUpper()))
                            {
                                oHec1.UserDefinedUH.SGraphType = (SCURVE_TYPE)Enum.Parse(typeof(SCURVE_TYPE), stringSeperator[(int)AINP_HEC1_USERDEFINED_UH.S_GRAPH_TYPE].ToUpper());
                            }
                            else
                            {
                                oHec1.UserDefinedUH.SGraphType = (SCURVE_TYPE)Enum.Parse(typeof(SCURVE_TYPE), SCURVE_TYPE.STANDARD.ToString());
                            }
                            // The lag time falls back to 0.94.
                            oHec1.UserDefinedUH.LagTime = stringSeperator[(int)AINP_HEC1_USERDEFINED_UH.LAG_TIME].ToDoubleDef(0.94);
                            oSubbasin.HEC1 = oHec1;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads Clark unit hydrograph data for each subbasin named in CLARK_HEC1 and spreads one
        /// line over the HEC1 Clark settings, the Papadakis-Kazan coefficients, the sub-area flow
        /// length and slope, and the subbasin's time of concentration.
        /// </summary>
        private void ImportClarkHEC1(SSADocument Document)
        {
            string[] SplitSeprator = { " " };
            string[] stringSeperator = null;
            Subbasin oSubbasin = null;
            try
            {
                foreach (SECTION_PARAMETERS ClarkSeperatorData in (List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.CLARK_HEC1])
                {
                    stringSeperator = ClarkSeperatorData.Line.Split(SplitSeprator, StringSplitOptions.RemoveEmptyEntries);
                    // Lines that do not reach the average-slope column are skipped silently; this
                    // is the only method here that checks length against a column index.
                    if (stringSeperator.Length > (int)AINP_HEC1_CLARK.AVERAGE_SLOPE)
                    {
                        oSubbasin = (Subbasin)Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, stringSeperator[0].Trim());
                        if (oSubbasin != null)
                        {
                            HEC1 oHec1 = oSubbasin.HEC1;
                            PAPADAKIS_KAZAN oPapadiesKazan = oSubbasin.PapadakisKazan;
                            SUBAREA oSubArea = oSubbasin.SubArea;

                            // The time of concentration is stored on the subbasin itself, not
                            // inside the HEC1 data.
                            oSubbasin.TimeofConc = stringSeperator[(int)AINP_HEC1_CLARK.CLARK_TOC].ToDoubleDef(0.0);
                            oHec1.Clark.StorageCoefficient = stringSeperator[(int)AINP_HEC1_CLARK.STORAGE_COEFF].ToDoubleDef(0.03);
                            // The time-area curve is resolved by label against Document.Curves, so
                            // curves must be imported before this runs; when no curve matches, -1
                            // is stored as the handle.
                            Curve oCurve = Document.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, stringSeperator[(int)AINP_HEC1_CLARK.TIME_AREA_CURVE].ToString());
                            if (oCurve != null)
                            {
                                oHec1.Clark.TimeAreaCurveHandle = oCurve.EntityHandle;
                            }
                            else
                            {
                                oHec1.Clark.TimeAreaCurveHandle = -1L;
                            }

                            // The Maricopa M, B and Kb coefficients fall back to -0.00625, 0.04
                            // and 0.3125.
                            oPapadiesKazan.M = stringSeperator[(int)AINP_HEC1_CLARK.MARICOPA_M].ToDoubleDef(-0.00625);
                            oPapadiesKazan.B = stringSeperator[(int)AINP_HEC1_CLARK.MARICOPA_B].ToDoubleDef(0.04);
                            oPapadiesKazan.Kb = stringSeperator[(int)AINP_HEC1_CLARK.MARICOPA_KB].ToDoubleDef(0.3125);

                            // Both flags are true only for a value above 0.
                            oHec1.Clark.IsTimeAreaCurve = stringSeperator[(int)AINP_HEC1_CLARK.IS_TIME_AREA_CURVE].ToDoubleDef(0) > 0 ? true : false;
                            oHec1.Clark.IsMaricopaCounty = stringSeperator[(int)AINP_HEC1_CLARK.IS_MARICOPA_COUNTY].ToDoubleDef(0) > 0 ? true : false;


                            // Flow length and average slope both fall back to 100.0.
                            oSubArea.FlowLength = stringSeperator[(int)AINP_HEC1_CLARK.FLOW_LENGTH].ToDoubleDef(100.0);
                            oSubArea.AverageSlope = stringSeperator[(int)AINP_HEC1_CLARK.AVERAGE_SLOPE].ToDoubleDef(100.0);

                            // IsDirectKb becomes true only when the upper-cased token is the KB
                            // name of AINP_PAPADAKIS_EQUATION; any other defined name or any
                            // undefined token gives false.
                            if (Enum.IsDefined(typeof(AINP_PAPADAKIS_EQUATION), stringSeperator[(int)AINP_HEC1_CLARK.IS_DIRECTKB].ToUpper()))
                            {
                                oPapadiesKazan.IsDirectKb = stringSeperator[(int)AINP_HEC1_CLARK.IS_DIRECTKB].ToUpper() == AINP_PAPADAKIS_EQUATION.KB.ToString() ? true : false;
                            }
                            else
                            {
                                oPapadiesKazan.IsDirectKb = false;
                            }

                            // The HEC1, Papadakis-Kazan and sub-area values were read into locals,
                            // so all three are assigned back to keep the changes.
                            oSubbasin.HEC1 = oHec1;
                            oSubbasin.PapadakisKazan = oPapadiesKazan;
                            oSubbasin.SubArea = oSubArea;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads Papadakis-Kazan settings for each subbasin named in PAPADAKISKAZAN, where one
        /// column holds either Kb or M depending on the equation token.
        /// </summary>
        private void ImportPapadakisKazan(SSADocument Document)
        {
            string[] SplitSeprator = { " " };
            string[] stringSeperator = null;
            Subbasin oSubbasin = null;
            try
            {
                foreach (SECTION_PARAMETERS PapadaiesKazan in (List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.PAPADAKISKAZAN])
                {
                    stringSeperator = PapadaiesKazan.Line.Split(SplitSeprator, StringSplitOptions.RemoveEmptyEntries);
                    if (stringSeperator.Length > 0)
                    {
                        oSubbasin = (Subbasin)Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, stringSeperator[0].Trim());
                        if (oSubbasin != null)
                        {
                            PAPADAKIS_KAZAN oPapadiesKazan = oSubbasin.PapadakisKazan;
                            // The +1 on each AINP_PAPADAKIS_KAZAN index skips the subbasin label
                            // in token 0.
                            if (stringSeperator[(int)AINP_PAPADAKIS_KAZAN.IS_DIRECTKB + 1].ToUpper() == AINP_PAPADAKIS_EQUATION.KB.ToString())
                            {
                                // In the KB branch IsDirectKb is set to true and the KB_M column
                                // is read as Kb with fallback 0.3125, leaving M as it was.
                                oPapadiesKazan.IsDirectKb = stringSeperator[(int)AINP_PAPADAKIS_KAZAN.IS_DIRECTKB + 1].ToUpper() == AINP_PAPADAKIS_EQUATION.KB.ToString() ? true : false;
                                oPapadiesKazan.Kb = stringSeperator[(int)AINP_PAPADAKIS_KAZAN.KB_M + 1].ToDoubleDef(0.3125);
                            }
                            else
                            {
                                // Any other equation token, including an unknown one, clears
                                // IsDirectKb and reads the same column as M with fallback
                                // -0.00625, leaving Kb unchanged.
                                oPapadiesKazan.IsDirectKb = false;
                                oPapadiesKazan.M = stringSeperator[(int)AINP_PAPADAKIS_KAZAN.KB_M + 1].ToDoubleDef(-0.00625);
                            }
                            // B is read for both equation choices, with fallback 0.04.
                            oPapadiesKazan.B = stringSeperator[(int)AINP_PAPADAKIS_KAZAN.B + 1].ToDoubleDef(0.04);
                            oSubbasin.PapadakisKazan = oPapadiesKazan;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads Harris County impervious settings for each subbasin named in HARRISCOUNTY; the
        /// choice token is compared with the KB name of AINP_PAPADAKIS_EQUATION.
        /// </summary>
        private void ImportHarrisCounty(SSADocument Document)
        {
            string[] SplitSeprator = { " " };
            string[] stringSeperator = null;
            Subbasin oSubbasin = null;
            try
            {
                foreach (SECTION_PARAMETERS HarrisCountyData in (List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.HARRISCOUNTY])
                {
                    stringSeperator = HarrisCountyData.Line.Split(SplitSeprator, StringSplitOptions.RemoveEmptyEntries);
                    if (stringSeperator.Length > 0)
                    {
                        oSubbasin = (Subbasin)Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, stringSeperator[0].Trim());
                        if (oSubbasin != null)
                        {
                            HARRIS_COUNTY oHarrisCount = oSubbasin.HarrisCounty;
                            SUBAREA oSubArea = oSubbasin.SubArea;

                            // A KB token turns on IsImperviousCoeff and reads the AREA_COEFF
                            // column as the impervious coefficient, with fallback 0.35; the +1
                            // again skips the label.
                            if (stringSeperator[(int)AINP_HARRIS_COUNTY.IS_IMPERVIOUSCOEFF + 1].ToUpper() == AINP_PAPADAKIS_EQUATION.KB.ToString())
                            {
                                oHarrisCount.IsImperviousCoeff = stringSeperator[(int)AINP_HARRIS_COUNTY.IS_IMPERVIOUSCOEFF + 1].ToUpper() == AINP_PAPADAKIS_EQUATION.KB.ToString() ? true : false;
                                oHarrisCount.ImperviousCoeff = stringSeperator[(int)AINP_HARRIS_COUNTY.AREA_COEFF + 1].ToDoubleDef(0.35);
                            }
                            else
                            {
                                // Any other token clears the flag and lets the B column set the
                                // sub-area's percent impervious area instead, with fallback 25, so
                                // a line changes either the coefficient or the percentage, never
                                // both.
                                oHarrisCount.IsImperviousCoeff = false;
                                oSubArea.ImperviousArea.PercentImpArea = stringSeperator[(int)AINP_HARRIS_COUNTY.B + 1].ToDoubleDef(25);
                            }

                            oSubbasin.HarrisCounty = oHarrisCount;
                            oSubbasin.SubArea = oSubArea;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Updates FDOT inlet specifications from the FDOT section; only lines with exactly five
        /// tokens that name an inlet node whose manufacturer is FDOT change anything.
        /// </summary>
        private void ImportFDOTInletData(SSADocument Document)
        {
            string[] SplitSeprator = { " " };
            string[] stringSeperator = null;
            Inlet oInlet = null;
            try
            {
                foreach (SECTION_PARAMETERS FDOTData in (List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.FDOT])
                {
                    stringSeperator = FDOTData.Line.Split(SplitSeprator, StringSplitOptions.RemoveEmptyEntries);
                    if (stringSeperator.Length == 5)
                    {
                        oInlet = (Inlet)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, stringSeperator[(int)AINP_FDOT_PROP.NAME].Trim());
                        if (oInlet != null && oInlet.NodeType == NODE_TYPE.INLET)
                        {
                            if (oInlet.Manufacturer == INLET_MANUFACTURE.FDOT)
                            {
                                FDOTInlet oFDOTInlet = oInlet.InletSpecification as FDOTInlet;

                                // A * token in the part-name or grate-type column leaves the
                                // existing value unchanged.
                                if (stringSeperator[(int)AINP_FDOT_PROP.PART_NAME].Trim() != "*")
                                {
                                    // Underscores become spaces again because a space inside the
                                    // name would have split it into extra tokens.
                                    oFDOTInlet.PartName = stringSeperator[(int)AINP_FDOT_PROP.PART_NAME].Trim().Replace("_", " ");
                                }

                                if (stringSeperator[(int)AINP_FDOT_PROP.GRATE_TYPE].Trim() != "*")
                                {
                                    // The grate type is matched case-sensitively and without
                                    // upper-casing; an unknown name leaves the current grate type
                                    // as it was.
                                    if (Enum.IsDefined(typeof(FDOT_GRATE_TYPE), stringSeperator[(int)AINP_FDOT_PROP.GRATE_TYPE].Trim()))
                                    {
                                        oFDOTInlet.GrateType = (FDOT_GRATE_TYPE)Enum.Parse(typeof(FDOT_GRATE_TYPE), stringSeperator[(int)AINP_FDOT_PROP.GRATE_TYPE].Trim());
                                    }
                                }
                                // Structure length and width have no * handling and fall back to
                                // 0.0.
                                oFDOTInlet.StructureLength = stringSeperator[(int)AINP_FDOT_PROP.STRUCTURE_LENGTH].ToDoubleDef(0.0);
                                oFDOTInlet.StructureWidth = stringSeperator[(int)AINP_FDOT_PROP.STRUCTURE_WIDTH].ToDoubleDef(0.0);

                                oInlet.InletSpecification = oFDOTInlet;
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// To Export Drawing Entities/Elements data to AINP file format.
        /// </summary>
        /// <param name="CurrDoc"> Current Document</param>
        /// <param name="AInpFilepath">AInp Filrpath to Export</param>
        /// <returns>Result code of the export</returns>
        public WRITE_ERROR_CODES Write(SSADocument CurrDoc, String AInpFilepath, string TempPath, AINP.SECTION_WRITING_MODE SectionWritingMode)
        {
            // WriteSSAEntities writes every section; this method only sets up the export state and
            // the file, then closes the writer.
            StreamWriter Writer = null;

            try
            {
                // The thread culture is set before anything is written, so numbers formatted
                // during the export use the culture that SetThreadCulture chooses.
                Autodesk.SOLLETRO.SSA.Data.Utils.SetThreadCulture(Thread.CurrentThread);
                // TempPath and the writing mode are kept in fields for the rest of the export, and
                // they are set even when the document turns out to be null.
                m_TempPath = TempPath;
                m_SectionWritingMode = SectionWritingMode;

                if (CurrDoc == null)
                    return WRITE_ERROR_CODES.EMPTY_DOCUMENT;

                //Create Directory if not exist
                if (!Directory.Exists(Path.GetDirectoryName(AInpFilepath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(AInpFilepath));

                //Delete file if already exist
                if (File.Exists(AInpFilepath))
                    File.Delete(AInpFilepath);
                
                // Append false truncates the file, and Encoding.Default is the platform default
                // encoding, so the byte encoding of the output depends on the machine.
                Writer = new StreamWriter(AInpFilepath, false, Encoding.Default);

                WriteSSAEntities(CurrDoc, Writer);
            }
            finally
            {
                // The finally block closes the writer even when WriteSSAEntities throws; there is
                // no catch, so exceptions reach the caller and SUCCESS is returned only after a
                // complete write.
                if (Writer != null)
                    Writer.Close(); 
            }

            return WRITE_ERROR_CODES.SUCCESS;
        }
    }
}
