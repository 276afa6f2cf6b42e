/*
 * Writes the storage, pollutant, land use, buildup, washoff and treatment sections of the .inp
 * text from the data held in an SSADocument. Each method follows the same path: it writes the
 * section tag straight to the stream through WriteSectionTag, then builds the rest of the section
 * in a StringBuilder. That buffer gets one or two header rows chosen by the shared m_WritingMode
 * field, a dashed separator sized from the header text, and one fixed-width row per item. The
 * buffer is then written in one call followed by a blank line. Storage, pollutant and land use
 * sections are skipped entirely when their collection is empty, while buildup, washoff and
 * treatment always write their tag and header. Items that refer to other objects by handle get
 * their labels through GetLabelDef on the matching document collection.
 */
using System;
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Quality;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.ElementUtils;
using System.IO;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// InpAccess class implment IO functionality for SWMM5 .inp file.
    /// </summary>
    /// <remarks> Creation time: 7/06/2011 </remarks>
    public partial class InpAccess
    {
        #region Private Method

        /// <summary>
        /// Writes the Storage nodes.
        /// </summary>
        /// <remarks> Creation time: 19/07/2011 </remarks>
        private void WriteStorageNode(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            Nodes pColStorageNodes = null;
            string CommentString = string.Empty;
            string lineBreaker = ";;";
            System.Text.StringBuilder sbInfo = null;
            // header for data
            String[] sTitle ={ ";;", "Invert", "Max.", "Init.", "Shape", "Shape", "Ponded", "Evap." };
            // Eight column widths, one per entry in each title array; a title longer than its
            // width is written in full and pushes the later columns right.
            string sStorageDefaultFormatHeader = "{0, -18} {1,-8} {2,-8} {3,-8} {4,-10} {5,-26} {6,-8} {7,-5} ";
            String[] sTitle1 ={ ";;Name", "Elev.", "Depth", "Depth", "Curve", "Parameters", "Area", "Frac." };
            // INPUT_DETAIL mode prints these "Res_" prefixed titles instead of the plain ones; any
            // other mode prints no header rows at all.
            String[] sResTitle ={ ";;", "Res_Invert", "Res_Max.", "Res_Shape", "Res_Shape", "Res_Ponded", "Res_Evap.", "Res_Inlet" };
            String[] sResTitle1 ={ ";;Res_Name", "Res_Elev.", "Res_Depth", "Res_Depth", "Res_Curve", "Res_Parameters", "Res_Area", "Res_Frac." };
            try
            {
                // Only nodes whose node type is STORAGE are gathered; all other node types are
                // written by other sections.
                pColStorageNodes = CurrDoc.Nodes.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.STORAGE);
                // A null or empty result writes nothing, not even the section tag, so the file has
                // no STORAGE section in that case.
                if (pColStorageNodes != null && pColStorageNodes.Count > 0)
                {
                    sbInfo = new System.Text.StringBuilder();
                    // The tag goes to the stream at once, while everything after it is buffered;
                    // an exception in the loop below leaves the tag on the stream without its
                    // rows.
                    WriteSectionTag(INP.INP_SECTIONS.STORAGE.ToString(), InpStreamWriter, CommentString);
                    //Print Storage title
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            sbInfo.AppendFormat(sStorageDefaultFormatHeader, sTitle);
                            sbInfo.AppendLine();
                            sbInfo.AppendFormat(sStorageDefaultFormatHeader, sTitle1);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            sbInfo.AppendFormat(sStorageDefaultFormatHeader, sResTitle);
                            sbInfo.AppendLine();
                            sbInfo.AppendFormat(sStorageDefaultFormatHeader, sResTitle1);
                            break;
                        default:
                            break;
                    }
                    sbInfo.AppendLine();
                    // The separator is half the buffered header length, because the buffer holds
                    // two header rows. In DEFAULT mode every title fits its width, so each row is
                    // 99 characters; with a two-character line break the buffer is 202 long, and
                    // padding to 101 gives ";;" plus 99 dashes. With no header rows the length is
                    // 0, and PadRight leaves ";;" unchanged.
                    lineBreaker = lineBreaker.PadRight(sbInfo.Length / 2, '-');
                    sbInfo.Append(lineBreaker);
                    sbInfo.AppendLine();
                    foreach (StorageNode pStorageNode in pColStorageNodes)
                    {
                        // A non-empty description is written as comment lines above the node's
                        // row.
                        if (pStorageNode.Description.Length > 0)
                        {
                            // Replacing each "\n" with "\n;" makes every line of a multi-line
                            // description start with ';'. For example, "a\nb" becomes ";a\n;b".
                            sbInfo.Append(";" + pStorageNode.Description.Replace("\n", "\n;"));
                            sbInfo.AppendLine();
                        }
                        // Two leading spaces plus a 16-wide field give the same 18 characters as
                        // the header's name column.
                        sbInfo.AppendFormat("  {0, -16}", pStorageNode.Label);
                        sbInfo.AppendFormat(" {0, -8}", Convert.ToString(pStorageNode.InvertElevation));
                        sbInfo.AppendFormat(" {0, -8}", Convert.ToString(pStorageNode.MaxDepth));
                        sbInfo.AppendFormat(" {0, -8}", Convert.ToString(pStorageNode.InitialDepth));
                        // Curve-based storage is written as TABULAR followed by a curve label;
                        // every other storage type falls to the FUNCTIONAL branch.
                        if (pStorageNode.StorageType == STORAGENODE_TYPE.STORAGE_CURVE)
                        {
                            sbInfo.AppendFormat(" {0, -10}", "TABULAR");
                            // This checks whether the document holds any curve of the STORAGE type
                            // at all, not this node's own curve. When none exists, the row ends
                            // after "TABULAR", with no curve label, ponded area or evaporation.
                            if (CurrDoc.Curves.GetCurveByType(CURVE_TYPE.STORAGE) != null)
                            {
                                // The node's curve handle is turned into a label by searching the
                                // document's curves, with an empty string as the second argument.
                                sbInfo.AppendFormat(" {0, -28}", CurrDoc.Curves.Cast<SOLLETROObject>().GetLabelDef(pStorageNode.StorageCurveHandle, string.Empty));
                                sbInfo.AppendFormat("  {0, -8}", Convert.ToString(pStorageNode.PondedArea.ToString()));
                                sbInfo.AppendFormat("  {0, -5}", Convert.ToString(pStorageNode.EvaporationLoss.ToString()));
                            }
                        }
                        else
                        {
                            // The functional form writes three values (coefficient, exponent,
                            // constant area), each 8 wide, in the space the header gives to "Shape
                            // Parameters".
                            sbInfo.AppendFormat(" {0, -10}", "FUNCTIONAL");
                            sbInfo.AppendFormat(" {0, -8}", Convert.ToString(pStorageNode.StorageFuncProprties.Cofficient));
                            sbInfo.AppendFormat(" {0, -8}", Convert.ToString(pStorageNode.StorageFuncProprties.Exponent));
                            sbInfo.AppendFormat(" {0, -8}", Convert.ToString(pStorageNode.StorageFuncProprties.ConstantArea));
                            sbInfo.AppendFormat(" {0, -8}", Convert.ToString(pStorageNode.PondedArea.ToString()));
                            sbInfo.AppendFormat(" {0, -5}", Convert.ToString(pStorageNode.EvaporationLoss.ToString()));
                        }
                        sbInfo.AppendLine();
                    }
                    // The StringBuilder is written through its text. It already ends with a line
                    // break, so WriteLine adds one more, and the WriteLine("") after it leaves
                    // another blank line before the next section.
                    InpStreamWriter.WriteLine(sbInfo);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                // The bare throw passes any exception to the caller with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Writes the Pollutants.
        /// </summary>
        /// <remarks> Creation time: 20/07/2011 </remarks>
        private void WritePollutant(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string CommentString = string.Empty;
            string lineBreaker = ";;";
            string sCoPollutant = string.Empty;
            System.Text.StringBuilder sbInfo = null;
            //Write Pollutants
            // header for data
            string sPollutantHeaderDefaultFormat = "{0, -18} {1,-6} {2,-10} {3,-10} {4,-10} {5,-10} {6,-6}";
            // The second header row has eight titles and needs this eight-placeholder format. The
            // seven-title first row uses the seven-placeholder format above, because formatting
            // seven values with an index {7} would raise a FormatException.
            string sPollutantHeaderDefaultFormat1 = "{0, -18} {1,-6} {2,-10} {3,-10} {4,-10} {5,-10} {6,-6} {7, -12}";
            string[] sTitle = { ";;", "Mass", "Rain", "GW", "I&I", "Decay", "Snow" };
            string[] sTitle1 = { ";;Name", "Units", "Conc.", "Conc.", "Conc.", "Coeff.", "Only", "Co-Pollutant" };
            string[] sResTitle = { ";;", "Res_Mass", "Res_Rain", "Res_GW", "Res_I&I", "Res_Decay", "Res_Snow" };
            string[] sResTitle1 = { ";;Res_Name", "Res_Units", "Res_Conc.", "Res_Conc.", "Res_Conc.", "Res_Coeff.", "Res_Only", "Res_Co-Pollutant" };
            try
            {
                // Count() walks the whole collection; a null or empty pollutant list writes no
                // POLLUTANTS section.
                if (CurrDoc.Pollutants != null && CurrDoc.Pollutants.Count() > 0)
                {
                    sbInfo = new System.Text.StringBuilder();
                    WriteSectionTag(INP.INP_SECTIONS.POLLUTANTS.ToString(), InpStreamWriter, CommentString);
                    //Print Pollutant title
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            sbInfo.AppendFormat(sPollutantHeaderDefaultFormat, sTitle);
                            sbInfo.AppendLine();
                            sbInfo.AppendFormat(sPollutantHeaderDefaultFormat1, sTitle1);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            sbInfo.AppendFormat(sPollutantHeaderDefaultFormat, sResTitle);
                            sbInfo.AppendLine();
                            sbInfo.AppendFormat(sPollutantHeaderDefaultFormat1, sResTitle1);
                            break;
                        default:
                            break;
                    }
                    sbInfo.AppendLine();
                    // Half the buffered length is used because there are two header rows, so the
                    // separator roughly matches the width of one of them.
                    lineBreaker = lineBreaker.PadRight(sbInfo.Length / 2, '-');
                    sbInfo.Append(lineBreaker);
                    sbInfo.AppendLine();
                    foreach (Pollutant pPollutant in CurrDoc.Pollutants)
                    {
                        // Multi-line descriptions become ';' comment lines, as in the storage
                        // section.
                        if (pPollutant.Description.Length > 0)
                        {
                            sbInfo.Append(";" + pPollutant.Description.Replace("\n", "\n;"));
                            sbInfo.AppendLine();
                        }
                        sbInfo.AppendFormat("  {0, -16}", pPollutant.Label);
                        // Three mass units map to text codes. For a value outside these three, no
                        // units field is appended, so the later values on that row shift one
                        // column left.
                        if (pPollutant.MassUnit == MASS_UNITS.MG_BY_L)
                        {
                            sbInfo.AppendFormat(" {0, -6}", "MG/L");
                        }
                        else if (pPollutant.MassUnit == MASS_UNITS.UG_BY_L)
                        {
                            sbInfo.AppendFormat(" {0, -6}", "UG/L");
                        }
                        else if (pPollutant.MassUnit == MASS_UNITS.UserDefined)
                        {
                            sbInfo.AppendFormat(" {0, -6}", "#/L");
                        }
                        sbInfo.AppendFormat(" {0, -10}", Convert.ToString(pPollutant.RainConcentration));
                        sbInfo.AppendFormat(" {0, -10}", Convert.ToString(pPollutant.GWConcentration));
                        sbInfo.AppendFormat(" {0, -10}", Convert.ToString(pPollutant.IIConcentration));
                        sbInfo.AppendFormat(" {0, -10}", Convert.ToString(pPollutant.DecayCoefficient));
                        // The boolean is written as YES or NO.
                        sbInfo.AppendFormat(" {0, -6}", pPollutant.SnowOnly ? "YES" : "NO");
                        // The co-pollutant field is only added for a positive handle; otherwise
                        // the row ends after the snow flag.
                        if (pPollutant.CoPollutantHandle > 0)
                        {
                            // sCoPollutant is reassigned here before each use, so a label from an
                            // earlier pollutant never carries over.
                            sCoPollutant = CurrDoc.Pollutants.Cast<SOLLETROObject>().GetLabelDef(pPollutant.CoPollutantHandle, string.Empty);
                            // The label and CoFraction are joined by one space into a single
                            // 12-wide field. For example, a co-pollutant labelled "TSS" with
                            // fraction 0.5 writes "TSS 0.5".
                            sbInfo.AppendFormat(" {0, -12}", sCoPollutant + " " + pPollutant.CoFraction);
                        }
                        sbInfo.AppendLine();
                    }

                    InpStreamWriter.WriteLine(sbInfo);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the LandUse.
        /// </summary>
        /// <remarks> Creation time: 20/07/2011 </remarks>
        private void WriteLanduses(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string CommentString = string.Empty;
            string lineBreaker = ";;";
            System.Text.StringBuilder sbInfo = null;
            //Write Landuses
            // header for data
            string sLanduseHeaderDefaultFormat = "{0, -18} {1,-10} {2,-10} {3,-7}";
            string[] sTitle = { ";;", "Cleaning", "Fraction", "Last" };
            string[] sTitle1 = { ";;Name", "Interval", "Available", "Cleaned" };
            string[] sResTitle = { ";;", "Res_Cleaning", "Res_Fraction", "Res_Last" };
            string[] sResTitle1 = { ";;Res_Name", "Res_Interval", "Res_Available", "Res_Cleaned" };
            try
            {
                // A null or empty land use collection skips the LANDUSES section completely.
                if (CurrDoc.PollutantLandTypes != null && CurrDoc.PollutantLandTypes.Count() > 0)
                {
                    sbInfo = new System.Text.StringBuilder();
                    WriteSectionTag(INP.INP_SECTIONS.LANDUSES.ToString(), InpStreamWriter, CommentString);
                    //Print Landuse title
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            sbInfo.AppendFormat(sLanduseHeaderDefaultFormat, sTitle);
                            sbInfo.AppendLine();
                            sbInfo.AppendFormat(sLanduseHeaderDefaultFormat, sTitle1);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            sbInfo.AppendFormat(sLanduseHeaderDefaultFormat, sResTitle);
                            sbInfo.AppendLine();
                            sbInfo.AppendFormat(sLanduseHeaderDefaultFormat, sResTitle1);
                            break;
                        default:
                            break;
                    }
                    sbInfo.AppendLine();
                    lineBreaker = lineBreaker.PadRight(sbInfo.Length / 2, '-');
                    sbInfo.Append(lineBreaker);
                    sbInfo.AppendLine();
                    foreach (PollutantLandType pLanduse in CurrDoc.PollutantLandTypes)
                    {
                        if (pLanduse.Description.Length > 0)
                        {
                            sbInfo.Append(";" + pLanduse.Description.Replace("\n", "\n;"));
                            sbInfo.AppendLine();
                        }
                        sbInfo.AppendFormat("  {0, -16}", pLanduse.Label);
                        // Only the Days member of the sweeping interval is written, so the column
                        // carries a whole number of days.
                        sbInfo.AppendFormat(" {0, -10}", Convert.ToString(pLanduse.SweepingInterval.Days));
                        // Availability is written as stored, with no conversion.
                        sbInfo.AppendFormat(" {0, -10}", Convert.ToString(pLanduse.Availability));
                        // As with the interval, only the Days member of LastSwept is written.
                        sbInfo.AppendFormat(" {0, -7}", Convert.ToString(pLanduse.LastSwept.Days));
                        sbInfo.AppendLine();
                    }
                    InpStreamWriter.WriteLine(sbInfo);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the Buildup.
        /// </summary>
        /// <remarks> Creation time: 20/07/2011 </remarks>
        private void WriteBuildup(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string CommentString = string.Empty;
            string lineBreaker = ";;";
            System.Text.StringBuilder sbInfo = null;
            int iPollutantCount = 0;
            //Write Buildup
            // header for data
            string sBuildupHeaderDefaultFormat = "{0, -18} {1,-16} {2,-10} {3,-8} {4,-8} {5,-8} {6,-10}";
            string[] sTitle = { ";;LandUse", "Pollutant", "Function", "Coeff1", "Coeff2", "Coeff3", "Normalizer" };
            string[] sResTitle = { ";;Res_LandUse", "Res_Pollutant", "Res_Function", "Res_Coeff1", "Res_Coeff2", "Res_Coeff3", "Res_Normalizer" };
            try
            {
                //Build up.
                sbInfo = new System.Text.StringBuilder();
                // Unlike the storage, pollutant and land use writers, this tag and the header are
                // written even when no land use has any pollutant definitions.
                WriteSectionTag(INP.INP_SECTIONS.BUILDUP.ToString(), InpStreamWriter, CommentString);
                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        sbInfo.AppendFormat(sBuildupHeaderDefaultFormat, sTitle);
                        sbInfo.AppendLine();
                        break;
                    case INP.WRITING_MODE.INPUT_DETAIL:
                        sbInfo.AppendFormat(sBuildupHeaderDefaultFormat, sResTitle);
                        sbInfo.AppendLine();
                        break;
                    default:
                        break;
                }
                // There is only one header row, so the separator uses the full buffered length. In
                // DEFAULT mode the row is 84 characters; with a two-character line break the
                // buffer is 86, giving ";;" plus 84 dashes.
                lineBreaker = lineBreaker.PadRight(sbInfo.Length, '-');
                sbInfo.Append(lineBreaker);
                sbInfo.AppendLine();
                // Buildup rows come from each land use's pollutant definitions, one row per
                // definition. A land use whose list is null adds no rows.
                foreach (PollutantLandType pLanduse in CurrDoc.PollutantLandTypes)
                {
                    if (pLanduse.LstPollutantDefinations != null)
                    {
                        // The index loop calls Count() on every pass and reads each definition by
                        // position.
                        for (iPollutantCount = 0; iPollutantCount < pLanduse.LstPollutantDefinations.Count(); iPollutantCount++)
                        {
                            // The land use's own handle is looked up in the land use collection to
                            // get its label, with "*" passed as the second argument. A handle of 0
                            // or less writes "*" directly.
                            if (pLanduse.EntityHandle > 0)
                            {
                                sbInfo.AppendFormat("  {0, -14}", CurrDoc.PollutantLandTypes.Cast<SOLLETROObject>().GetLabelDef(pLanduse.EntityHandle, "*"));
                            }
                            else
                            {
                                sbInfo.AppendFormat(" {0, -16}", "*");
                            }

                            // A handle of 0 writes "*" directly; any other value is looked up
                            // among the document's pollutants.
                            if (pLanduse.LstPollutantDefinations[iPollutantCount].PollutantHandle != 0)
                            {
                                sbInfo.AppendFormat(" {0, -16}", CurrDoc.Pollutants.Cast<SOLLETROObject>().GetLabelDef(pLanduse.LstPollutantDefinations[iPollutantCount].PollutantHandle, "*"));
                            }
                            else
                            {
                                sbInfo.AppendFormat(" {0, -16}", "*");
                            }
                            // Three function types map to the short codes EXP, POW and SAT. Any
                            // other value is written as its enum name.
                            if (pLanduse.LstPollutantDefinations[iPollutantCount].BuildUpData.FunctionType == BUILDUP_FUNCTION_TYPE.EXPONENTIAL)
                            {
                                sbInfo.AppendFormat(" {0, -10}", "EXP");
                            }
                            else if (pLanduse.LstPollutantDefinations[iPollutantCount].BuildUpData.FunctionType == BUILDUP_FUNCTION_TYPE.POWER)
                            {
                                sbInfo.AppendFormat(" {0, -10}", "POW");
                            }
                            else if (pLanduse.LstPollutantDefinations[iPollutantCount].BuildUpData.FunctionType == BUILDUP_FUNCTION_TYPE.SATURATION)
                            {
                                sbInfo.AppendFormat(" {0, -10}", "SAT");
                            }
                            else
                            {
                                sbInfo.AppendFormat(" {0, -10}", pLanduse.LstPollutantDefinations[iPollutantCount].BuildUpData.FunctionType.ToString());
                            }
                            // MaxBuildUp, RateConstant and PowerConstant fill the Coeff1, Coeff2
                            // and Coeff3 columns, in that order.
                            sbInfo.AppendFormat(" {0, -8}", Convert.ToString(pLanduse.LstPollutantDefinations[iPollutantCount].BuildUpData.MaxBuildUp));
                            sbInfo.AppendFormat(" {0, -8}", Convert.ToString(pLanduse.LstPollutantDefinations[iPollutantCount].BuildUpData.RateConstant));
                            sbInfo.AppendFormat(" {0, -8}", Convert.ToString(pLanduse.LstPollutantDefinations[iPollutantCount].BuildUpData.PowerConstant));
                            // The normalizer is written as AREA or CURB. Any other normalizer
                            // value leaves the column empty.
                            if (pLanduse.LstPollutantDefinations[iPollutantCount].BuildUpData.NormalizerType == BUILDUP_NORMALIZER_TYPE.LAND_AREA)
                            {
                                sbInfo.AppendFormat(" {0, -6}", "AREA");
                            }
                            else if (pLanduse.LstPollutantDefinations[iPollutantCount].BuildUpData.NormalizerType == BUILDUP_NORMALIZER_TYPE.CURB_LENGTH)
                            {
                                sbInfo.AppendFormat(" {0, -6}", "CURB");
                            }
                            sbInfo.AppendLine();
                        }
                    }
                }
                // The whole section, including the rows for every land use, goes to the stream in
                // one write, followed by a blank line.
                InpStreamWriter.WriteLine(sbInfo);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the Washoff.
        /// </summary>
        /// <remarks> Creation time: 21/07/2011 </remarks>
        private void WriteWashoff(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string CommentString = string.Empty;
            string lineBreaker = ";;";
            System.Text.StringBuilder sbInfo = null;
            int iPollutantCount = 0;
            //Write Washoff
            // header for data
            string sWashoffHeaderDefaultFormat = "{0, -64} {1,-8} {2,-6}";
            string sWashoffHeaderDefaultFormat1 = "{0, -18} {1,-16} {2,-10} {3,-8} {4,-8} {5,-8} {6,-6}";
            string[] sTitle = { ";;", "Clean.", "BMP" };
            string[] sTitle1 = { ";;LandUse", "Pollutant", "Function", "Coeff1", "Coeff2", "Effic.", "Effic." };
            string[] sResTitle = { ";;", "Res_Clean.", "Res_BMP" };
            string[] sResTitle1 = { ";;Res_LandUse", "Res_Pollutant", "Res_Function", "Res_Coeff1", "Res_Coeff2", "Res_Effic.", "Res_Effic." };
            try
            {
                //Washing
                sbInfo = new System.Text.StringBuilder();
                // The tag and both header rows are written unconditionally, as in the buildup
                // section.
                WriteSectionTag(INP.INP_SECTIONS.WASHOFF.ToString(), InpStreamWriter, CommentString);
                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        sbInfo.AppendFormat(sWashoffHeaderDefaultFormat, sTitle);
                        sbInfo.AppendLine();
                        sbInfo.AppendFormat(sWashoffHeaderDefaultFormat1, sTitle1);
                        break;
                    case INP.WRITING_MODE.INPUT_DETAIL:
                        sbInfo.AppendFormat(sWashoffHeaderDefaultFormat, sResTitle);
                        sbInfo.AppendLine();
                        sbInfo.AppendFormat(sWashoffHeaderDefaultFormat1, sResTitle1);
                        break;
                    default:
                        break;
                }
                sbInfo.AppendLine();
                // There are two header rows here, so the separator is half the buffered length, as
                // in the storage and pollutant sections.
                lineBreaker = lineBreaker.PadRight(sbInfo.Length / 2, '-');
                sbInfo.Append(lineBreaker);
                sbInfo.AppendLine();
                // This uses the same traversal as the buildup writer: one row per pollutant
                // definition of each land use, drawing on the definition's washoff data.
                foreach (PollutantLandType pLanduse in CurrDoc.PollutantLandTypes)
                {
                    if (pLanduse.LstPollutantDefinations != null)
                    {
                        for (iPollutantCount = 0; iPollutantCount < pLanduse.LstPollutantDefinations.Count(); iPollutantCount++)
                        {
                            if (pLanduse.EntityHandle > 0)
                            {
                                sbInfo.AppendFormat("  {0, -16}", CurrDoc.PollutantLandTypes.Cast<SOLLETROObject>().GetLabelDef(pLanduse.EntityHandle, "*"));
                            }
                            else
                            {
                                sbInfo.AppendFormat(" {0, -16}", "*");
                            }
                            // Only a positive pollutant handle is looked up; zero or negative
                            // writes "*".
                            if (pLanduse.LstPollutantDefinations[iPollutantCount].PollutantHandle > 0)
                            {
                                sbInfo.AppendFormat(" {0, -16}", CurrDoc.Pollutants.Cast<SOLLETROObject>().GetLabelDef(pLanduse.LstPollutantDefinations[iPollutantCount].PollutantHandle, "*"));
                            }
                            else
                            {
                                sbInfo.AppendFormat(" {0, -16}", "*");
                            }
                            // Washoff function types map to EXP, RC and EMC. Anything else is
                            // written as its enum name.
                            if (pLanduse.LstPollutantDefinations[iPollutantCount].WashOffData.FunctionType == WASHOFF_FUNCTION_TYPE.EXPONENTIAL)
                            {
                                sbInfo.AppendFormat(" {0, -10}", "EXP");
                            }
                            else if (pLanduse.LstPollutantDefinations[iPollutantCount].WashOffData.FunctionType == WASHOFF_FUNCTION_TYPE.RATING_CURVE)
                            {
                                sbInfo.AppendFormat(" {0, -10}", "RC");
                            }
                            else if (pLanduse.LstPollutantDefinations[iPollutantCount].WashOffData.FunctionType == WASHOFF_FUNCTION_TYPE.EVENT_MEAN)
                            {
                                sbInfo.AppendFormat(" {0, -10}", "EMC");
                            }
                            else
                            {
                                sbInfo.AppendFormat(" {0, -10}", pLanduse.LstPollutantDefinations[iPollutantCount].WashOffData.FunctionType.ToString());
                            }
                            // The coefficients and efficiencies are written with ToString
                            // directly. The order C1, C2, cleaning efficiency, BMP efficiency
                            // matches the Coeff1, Coeff2 and two Effic. header columns.
                            sbInfo.AppendFormat(" {0, -8}", pLanduse.LstPollutantDefinations[iPollutantCount].WashOffData.C1Cofficent.ToString());
                            sbInfo.AppendFormat(" {0, -8}", pLanduse.LstPollutantDefinations[iPollutantCount].WashOffData.C2Cofficent.ToString());
                            sbInfo.AppendFormat(" {0, -8}", pLanduse.LstPollutantDefinations[iPollutantCount].WashOffData.CleaningEfficency.ToString());
                            sbInfo.AppendFormat(" {0, -6}", pLanduse.LstPollutantDefinations[iPollutantCount].WashOffData.BMPEfficency.ToString());
                            sbInfo.AppendLine();
                        }
                    }
                }
                InpStreamWriter.WriteLine(sbInfo);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Writes the Treatment.
        /// </summary>
        /// <remarks> Creation time: 21/07/2011 </remarks>
        private void WriteTreatment(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            string CommentString = string.Empty;
            string lineBreaker = ";;";
            System.Text.StringBuilder sbInfo = null;
            int iPollutantCount = 0;
            //Write Treatment
            // header for data
            string sTreatmentHeaderDefaultFormat = "{0, -17} {1,-15} {2,1}";
            string[] sTitle = { ";;Node", "Pollutant", "Function" };
            string[] sResTitle = { ";;Res_Node", "Res_Pollutant", "Res_Function" };
            try
            {
                //Print Treatment title
                sbInfo = new System.Text.StringBuilder();
                // The tag and header are written even when the document has no treatments.
                WriteSectionTag(INP.INP_SECTIONS.TREATMENT.ToString(), InpStreamWriter, CommentString);
                switch (m_WritingMode)
                {
                    case INP.WRITING_MODE.DEFAULT:
                        sbInfo.AppendFormat(sTreatmentHeaderDefaultFormat, sTitle);
                        sbInfo.AppendLine();
                        break;
                    case INP.WRITING_MODE.INPUT_DETAIL:
                        sbInfo.AppendFormat(sTreatmentHeaderDefaultFormat, sResTitle);
                        sbInfo.AppendLine();
                        break;
                    default:
                        break;
                }
                // The single header row means the separator spans the full buffered length.
                lineBreaker = lineBreaker.PadRight(sbInfo.Length, '-');
                sbInfo.Append(lineBreaker);
                sbInfo.AppendLine();
                // Each treatment belongs to one node and may hold several entries. Each entry
                // becomes its own row, with the node label repeated.
                foreach (Treatment pTreatment in CurrDoc.Treatments)
                {
                    if (pTreatment.LstTreatmentData != null && pTreatment.LstTreatmentData.Count() > 0)
                    {
                        for (iPollutantCount = 0; iPollutantCount < pTreatment.LstTreatmentData.Count(); iPollutantCount++)
                        {
                            if (pTreatment.NodeHandle > 0)
                            {
                                // The node handle is resolved against all of the document's nodes,
                                // not only storage nodes. A handle of 0 or less writes "*".
                                sbInfo.AppendFormat("  {0, -15}", CurrDoc.Nodes.Cast<SOLLETROObject>().GetLabelDef(pTreatment.NodeHandle, "*"));
                            }
                            else
                            {
                                sbInfo.AppendFormat("  {0, -15}", "*");
                            }

                            // The pollutant column follows the same rule as the node: a positive
                            // handle is looked up, and anything else writes "*".
                            if (pTreatment.LstTreatmentData[iPollutantCount].PollutantHandle > 0)
                            {
                                sbInfo.AppendFormat(" {0, -15}", CurrDoc.Pollutants.Cast<SOLLETROObject>().GetLabelDef(pTreatment.LstTreatmentData[iPollutantCount].PollutantHandle, "*"));
                            }
                            else
                            {
                                sbInfo.AppendFormat(" {0, -15}", "*");
                            }
                            // The treatment expression is written exactly as stored, as the last
                            // field on the row.
                            sbInfo.AppendFormat(" {0, 1}", pTreatment.LstTreatmentData[iPollutantCount].Expression);
                            sbInfo.AppendLine();
                        }
                    }
                }
                // All treatment rows are written at once, followed by a blank line that separates
                // this section from the next.
                InpStreamWriter.WriteLine(sbInfo);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
        #endregion Private Method


    }
}
