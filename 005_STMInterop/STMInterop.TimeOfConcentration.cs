/*
 * Copies parsed time-of-concentration and width/slope values from one input line into a subbasin,
 * and logs how a node GUID maps onto node types. Each input line is a Hashtable keyed by
 * STMInterop.LINE_FIELDS, with list-valued entries that are read by fixed position. SetTR55Data
 * fills three segment sets (A, B, C), each with sheet, shallow and channel flow, and computes
 * shallow-flow velocity as it goes. SetFAAData is static and touches only the subbasin's SUBAREA.
 * SetNodeLogInfo works through the instance's XMLMap lookups and writes to STMInteropLog,
 * independently of the other two methods.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Xml.XPath;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.Utils;
using UnitMapperLib;
using System.Windows.Forms;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    public partial class STMInterop
    {
        /// <summary>
        /// Method to update the TR-55 time of concentration information for a given subbasin
        /// </summary>
        /// <param name="Document"></param>
        /// <param name="CurrLine"></param>
        /// <param name="CurrSub"></param>
        private void SetTR55Data(SSADocument Document, Hashtable CurrLine, Subbasin CurrSub)
        {
            //get the unit conversion information
            UnitLookupClass UnitMapper = new UnitLookupClass();
            // Assigned only once the TR-55 list is known to be present; in CMS projects it becomes
            // the reciprocal of the mapper's factor, and otherwise it is 1 so velocities stay
            // unchanged.
            double TR55_VELOCITY_CONVERSION;

            //get the class reference
            SCSTR_55_TOC SCSFlowPath = CurrSub.SCSTR55toc;
            // These nine reads of CurrSub.SCSTR55toc run before the presence check, so they also
            // happen for lines that carry no TR-55 data.
            SCSTR_55_TOC.SHEET_FLOW SheetFlowA = CurrSub.SCSTR55toc.SheetFlowpathA;
            SCSTR_55_TOC.SHEET_FLOW SheetFlowB = CurrSub.SCSTR55toc.SheetFlowpathB;
            SCSTR_55_TOC.SHEET_FLOW SheetFlowC = CurrSub.SCSTR55toc.SheetFlowpathC;
            SCSTR_55_TOC.SHALLOW_FLOW ShallowFlowA = CurrSub.SCSTR55toc.ShallowFlowpathA;
            SCSTR_55_TOC.SHALLOW_FLOW ShallowFlowB = CurrSub.SCSTR55toc.ShallowFlowpathB;
            SCSTR_55_TOC.SHALLOW_FLOW ShallowFlowC = CurrSub.SCSTR55toc.ShallowFlowpathC;
            SCSTR_55_TOC.CHANNEL_FLOW ChannelFlowA = CurrSub.SCSTR55toc.ChannelFlowpathA;
            SCSTR_55_TOC.CHANNEL_FLOW ChannelFlowB = CurrSub.SCSTR55toc.ChannelFlowpathB;
            SCSTR_55_TOC.CHANNEL_FLOW ChannelFlowC = CurrSub.SCSTR55toc.ChannelFlowpathC;

            //did we read in the TR-55 info
            if (CurrLine[STMInterop.LINE_FIELDS.TR55_M] == null)
            {
                // A line with no TR55_M entry leaves the subbasin's TR-55 data exactly as it was.
                return;
            }
            else  //TR-55 done, push the data into the SSA data object
            {
                if (Document.ProjectOptions.FlowUnit == FLOW_UNITS.CMS)
                {
                    TR55_VELOCITY_CONVERSION = 1 / UnitMapper.get_ConversionFactor(7, 2, 5);
                }
                else
                {
                    TR55_VELOCITY_CONVERSION = 1;
                }
                // The list has a fixed layout of 12 entries per segment, so it needs at least 36
                // entries or ElementAt throws. Within each segment, offsets 0–3 are sheet
                // roughness, length, intensity and slope; 4–6 are shallow length, slope and
                // surface; 7–11 are channel area, perimeter, slope, roughness and length. Segment
                // B starts at 12 and C at 24.
                List<string> TR55Values = (List<string>)CurrLine[STMInterop.LINE_FIELDS.TR55_M];

                //Its a sheet flow
                SheetFlowA.ManningsRoughness = TR55Values.ElementAt<string>(0).ToDoubleDef(0.0);
                // Every numeric field is read with 0.0 given as the fallback value.
                SheetFlowA.FlowLength = TR55Values.ElementAt<string>(1).ToDoubleDef(0.0);
                SheetFlowA.RainfallIntensity = TR55Values.ElementAt<string>(2).ToDoubleDef(0.0);
                SheetFlowA.Slope = TR55Values.ElementAt<string>(3).ToDoubleDef(0.0);

                //Its a Shallow flow
                ShallowFlowA.FlowLength = TR55Values.ElementAt<string>(4).ToDoubleDef(0.0);
                ShallowFlowA.Slope = TR55Values.ElementAt<string>(5).ToDoubleDef(0.0);

                // The match is case-insensitive because of ToUpper; any other text, including an
                // empty string, gives PAVED, while a null element throws.
                if (TR55Values.ElementAt<string>(6).ToUpper() == "UNPAVED")
                {
                    ShallowFlowA.SurfaceType = SURFACE_TYPE.UNPAVED;
                }
                else
                {
                    ShallowFlowA.SurfaceType = SURFACE_TYPE.PAVED;
                }
                // Velocity is recomputed from the slope just read, which is treated as a percent.
                // For example, Slope 4 gives sqrt(0.04) = 0.2, so paved gives 4.06564 and unpaved
                // gives 3.2269, each then multiplied by TR55_VELOCITY_CONVERSION.
                if (ShallowFlowA.SurfaceType == SURFACE_TYPE.PAVED)
                {
                    ShallowFlowA.Velocity = 20.3282 * Math.Pow(ShallowFlowA.Slope / 100.0, 0.5) * TR55_VELOCITY_CONVERSION;
                }
                else
                {
                    ShallowFlowA.Velocity = 16.1345 * Math.Pow(ShallowFlowA.Slope / 100.0, 0.5) * TR55_VELOCITY_CONVERSION;
                }

                //Its a Channel flow
                ChannelFlowA.XSectionArea = TR55Values.ElementAt<string>(7).ToDoubleDef(0.0);
                ChannelFlowA.WettedPerimeter = TR55Values.ElementAt<string>(8).ToDoubleDef(0.0);
                ChannelFlowA.ChannelSlope = TR55Values.ElementAt<string>(9).ToDoubleDef(0.0);
                ChannelFlowA.ManningsRoughness = TR55Values.ElementAt<string>(10).ToDoubleDef(0.0);
                ChannelFlowA.FlowLength = TR55Values.ElementAt<string>(11).ToDoubleDef(0.0);

                // Segment B repeats segment A's layout at an offset of 12.
                SheetFlowB.ManningsRoughness = TR55Values.ElementAt<string>(12).ToDoubleDef(0.0);
                SheetFlowB.FlowLength = TR55Values.ElementAt<string>(13).ToDoubleDef(0.0);
                SheetFlowB.RainfallIntensity = TR55Values.ElementAt<string>(14).ToDoubleDef(0.0);
                SheetFlowB.Slope = TR55Values.ElementAt<string>(15).ToDoubleDef(0.0);

                //Its a Shallow flow
                ShallowFlowB.FlowLength = TR55Values.ElementAt<string>(16).ToDoubleDef(0.0);
                ShallowFlowB.Slope = TR55Values.ElementAt<string>(17).ToDoubleDef(0.0);

                // Applies the same rule as segment A: only "UNPAVED", in any case, selects
                // UNPAVED.
                if (TR55Values.ElementAt<string>(18).ToUpper() == "UNPAVED")
                {
                    ShallowFlowB.SurfaceType = SURFACE_TYPE.UNPAVED;
                }
                else
                {
                    ShallowFlowB.SurfaceType = SURFACE_TYPE.PAVED;
                }
                // Uses the same slope-percent velocity formula as segment A, here applied to index
                // 17.
                if (ShallowFlowB.SurfaceType == SURFACE_TYPE.PAVED)
                {
                    ShallowFlowB.Velocity = 20.3282 * Math.Pow(ShallowFlowB.Slope / 100.0, 0.5) * TR55_VELOCITY_CONVERSION;
                }
                else
                {
                    ShallowFlowB.Velocity = 16.1345 * Math.Pow(ShallowFlowB.Slope / 100.0, 0.5) * TR55_VELOCITY_CONVERSION;
                }

                //Its a Channel flow
                ChannelFlowB.XSectionArea = TR55Values.ElementAt<string>(19).ToDoubleDef(0.0);
                ChannelFlowB.WettedPerimeter = TR55Values.ElementAt<string>(20).ToDoubleDef(0.0);
                ChannelFlowB.ChannelSlope = TR55Values.ElementAt<string>(21).ToDoubleDef(0.0);
                ChannelFlowB.ManningsRoughness = TR55Values.ElementAt<string>(22).ToDoubleDef(0.0);
                ChannelFlowB.FlowLength = TR55Values.ElementAt<string>(23).ToDoubleDef(0.0);

                //It's a Sheet flow
                SheetFlowC.ManningsRoughness = TR55Values.ElementAt<string>(24).ToDoubleDef(0.0);
                SheetFlowC.FlowLength = TR55Values.ElementAt<string>(25).ToDoubleDef(0.0);
                SheetFlowC.RainfallIntensity = TR55Values.ElementAt<string>(26).ToDoubleDef(0.0);
                SheetFlowC.Slope = TR55Values.ElementAt<string>(27).ToDoubleDef(0.0);

                //Its a Shallow flow
                ShallowFlowC.FlowLength = TR55Values.ElementAt<string>(28).ToDoubleDef(0.0);
                ShallowFlowC.Slope = TR55Values.ElementAt<string>(29).ToDoubleDef(0.0);

                // Applies the same surface-type rule to index 30.
                if (TR55Values.ElementAt<string>(30).ToUpper() == "UNPAVED")
                {
                    ShallowFlowC.SurfaceType = SURFACE_TYPE.UNPAVED;
                }
                else
                {
                    ShallowFlowC.SurfaceType = SURFACE_TYPE.PAVED;
                }
                // Applies the same velocity formula to ShallowFlowC.Slope, which was read from
                // index 29.
                if (ShallowFlowC.SurfaceType == SURFACE_TYPE.PAVED)
                {
                    ShallowFlowC.Velocity = 20.3282 * Math.Pow(ShallowFlowC.Slope / 100.0, 0.5) * TR55_VELOCITY_CONVERSION;
                }
                else
                {
                    ShallowFlowC.Velocity = 16.1345 * Math.Pow(ShallowFlowC.Slope / 100.0, 0.5) * TR55_VELOCITY_CONVERSION;
                }

                //Its a Channel flow
                ChannelFlowC.XSectionArea = TR55Values.ElementAt<string>(31).ToDoubleDef(0.0);
                ChannelFlowC.WettedPerimeter = TR55Values.ElementAt<string>(32).ToDoubleDef(0.0);
                ChannelFlowC.ChannelSlope = TR55Values.ElementAt<string>(33).ToDoubleDef(0.0);
                ChannelFlowC.ManningsRoughness = TR55Values.ElementAt<string>(34).ToDoubleDef(0.0);
                ChannelFlowC.FlowLength = TR55Values.ElementAt<string>(35).ToDoubleDef(0.0);

                // Writing each edited local back, and then the whole object to CurrSub.SCSTR55toc,
                // routes the changes through the property setters instead of relying on the locals
                // alone.
                SCSFlowPath.SheetFlowpathA = SheetFlowA;
                SCSFlowPath.SheetFlowpathB = SheetFlowB;
                SCSFlowPath.SheetFlowpathC = SheetFlowC;

                SCSFlowPath.ShallowFlowpathA = ShallowFlowA;
                SCSFlowPath.ShallowFlowpathB = ShallowFlowB;
                SCSFlowPath.ShallowFlowpathC = ShallowFlowC;

                SCSFlowPath.ChannelFlowpathA = ChannelFlowA;
                SCSFlowPath.ChannelFlowpathB = ChannelFlowB;
                SCSFlowPath.ChannelFlowpathC = ChannelFlowC;

                //push the changes back to the document
                CurrSub.SCSTR55toc = SCSFlowPath;

            }
        }

        /// <summary>
        /// Method to update the FAA data for a given subbasin
        /// </summary>
        /// <param name="Document"></param>
        /// <param name="CurrLine"></param>
        /// <param name="CurrSub"></param>
        private static void SetFAAData(SSADocument Document, Hashtable CurrLine, Subbasin CurrSub)
        {
            // This stays 0 whenever the FAA list has fewer than five entries.
            double CurrWidth = 0;
            SUBAREA SubArea = CurrSub.SubArea;

            //did we read in the FAA info
            if (CurrLine[STMInterop.LINE_FIELDS.FAA_M] == null)
            {
                // A line with no FAA_M entry leaves SubArea untouched.
                return;
            }
            else  //FAA done, push the data into the SSA data object
            {
                List<string> FAAValues = (List<string>)CurrLine[STMInterop.LINE_FIELDS.FAA_M];
                // For example, a 4-entry list gives width 0 and slope 0. A 5-entry list gives
                // width from index 4, with 1.0 as the parse fallback, and slope 0. Six or more
                // entries also read the slope from index 5.
                if (FAAValues.Count >= 5)
                    CurrWidth = FAAValues.ElementAt<string>(4).ToDoubleDef(1.0);

                // Both branches store CurrWidth as it is, so EquivalentWidth ends up equal to
                // CurrWidth.
                if (CurrWidth != 0)
                {
                    SubArea.EquivalentWidth = CurrWidth;
                }
                else
                {
                    SubArea.EquivalentWidth = 0;
                }
                SubArea.AverageSlope = FAAValues.Count > 5 ? FAAValues.ElementAt<string>(5).ToDoubleDef(0.0) : 0.0;

                // Assigning SubArea back through the CurrSub.SubArea setter stores the edits on
                // the subbasin.
                CurrSub.SubArea = SubArea;
            }
        }


        /// <summary>
        /// Logs a node once for each of the five XMLMap lookups that yields a Hashtable for GUID.
        /// Each entry pairs the trimmed INLET_ID, the part description and that Hashtable with the
        /// matching NODE_TYPE and the Isupdated flag. CurrPipeAtrributes must contain INLET_ID
        /// whenever any lookup succeeds, otherwise ToString throws.
        /// </summary>
        private void SetNodeLogInfo(string GUID, Hashtable CurrPipeAtrributes, bool Isupdated)
        {
            //all the dictionaries return HashTable  
            Hashtable HT = null;

            // HT is reused across all five lookups, and each TryGetValue sets it again before the
            // null check that follows.
            XMLMap.MapCivilToSSAJunction.TryGetValue(GUID, out HT);
            if (HT != null)
            {
                STMInteropLog.AddXMLMappedNode(CurrPipeAtrributes[STMInterop.LINE_FIELDS.INLET_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), HT,
                             NODE_TYPE.JUNCTION, Isupdated);

            }

            // The inlet lookup runs even when the junction lookup matched, so a GUID present in
            // several maps produces one log entry per map.
            XMLMap.MapCivilToSSAInlet.TryGetValue(GUID, out HT);
            if (HT != null)
            {
                STMInteropLog.AddXMLMappedNode(CurrPipeAtrributes[STMInterop.LINE_FIELDS.INLET_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), HT,
                             NODE_TYPE.INLET, Isupdated);

            }

            // A match here logs the node as OUTFALL, using the same INLET_ID and description as
            // the other checks.
            XMLMap.MapCivilToSSAOutfall.TryGetValue(GUID, out HT);
            if (HT != null)
            {
                STMInteropLog.AddXMLMappedNode(CurrPipeAtrributes[STMInterop.LINE_FIELDS.INLET_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), HT,
                             NODE_TYPE.OUTFALL, Isupdated);

            }

            // A match here logs the node as STORAGE.
            XMLMap.MapCivilToSSAStorage.TryGetValue(GUID, out HT);
            if (HT != null)
            {
                STMInteropLog.AddXMLMappedNode(CurrPipeAtrributes[STMInterop.LINE_FIELDS.INLET_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), HT,
                             NODE_TYPE.STORAGE, Isupdated);

            }

            // The flow-diversion map is checked last, so its entry, if any, is added after all the
            // others.
            XMLMap.MapCivilToSSAFlowDiversion.TryGetValue(GUID, out HT);
            if (HT != null)
            {
                STMInteropLog.AddXMLMappedNode(CurrPipeAtrributes[STMInterop.LINE_FIELDS.INLET_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), HT,
                             NODE_TYPE.FLOW_DIVERSION, Isupdated);

            }
        }
    }
}
