/*
 * Writes the hydrology part of a sectioned text input file: an options block, three tables of
 * rainfall-intensity data, and three sheet-flow tables listed by subbasin. Each method first has
 * WriteSectionTag write the tag. It then builds the section in a StringBuilder: header rows, a
 * rule of ";;" and dashes whose length comes from the header text, and one row per record. The
 * text goes to the shared StreamWriter, followed by a blank line. Two fields are shared:
 * m_SectionWritingMode decides whether the flow-unit option appears, and m_TempPath is passed to
 * the IDF data object once its table is written. Exceptions are rethrown unchanged, so a failure
 * can leave a section tag in the stream without its body.
 */
#region "Using Directives"

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using SOLLETROData = Autodesk.SOLLETRO.Data;

#endregion"

namespace Autodesk.SOLLETRO.SSA.IO
{
    #region "AInp Access Class"
    public partial class AINPAccess
    {
        #region "Private Functions"
        #region "Hydrology "Additional Options","
        /// <summary>
        /// Builds the options block as one "tag value" row per setting, in a fixed order. Some rows
        /// are skipped or left empty depending on the project options. The block is written in one
        /// go at the end, so only the tag reaches the stream if a conversion fails part-way.
        /// </summary>
        private void WriteAddtionalOption(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // A leading space, then the tag left-aligned in 27 columns, one space, and the value.
            // The width of 1 is only a minimum, so long values are never cut. For example, the
            // 13-character tag RETURN_PERIOD is followed by 14 padding spaces before the
            // separating space.
            const string WHITE_SPACE = " {0,-27} {1,1}";
            string strDepthElevation = string.Empty;
            string strOption = string.Empty;
            StringBuilder sbAdditionalOptionData;
            // Despite its name, this holds the integer value of the SCS-TR55 method, which is used
            // below to map it onto the file's own enum.
            int intDepthElevation = 0;
            try
            {

                sbAdditionalOptionData = new StringBuilder();

                //Write Section Name "Additional Options"
                WriteSectionTag(AINP.AINP_SECTIONS.ADDITIONALOPTION.ToString(), AInpStreamWriter);

                //Update Hydrology Method             
                if (CurrDoc.ProjectOptions.HydrologyMethod == HYDROLOGY_METHOD.HEC_1)
                {
                    // Enum member names cannot contain a hyphen, so HEC_1 is written with its
                    // hyphenated spelling as a literal. Every other method is written under its
                    // enum name.
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.SUBBASIN_HYDROGRAPH_METHOD.ToString(), "HEC-1");
                }
                else
                {
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.SUBBASIN_HYDROGRAPH_METHOD.ToString(), CurrDoc.ProjectOptions.HydrologyMethod.ToString());
                }
                // Every option row ends with a line break, and all rows reach the stream together
                // at the end.
                sbAdditionalOptionData.AppendLine();

                //Write Time of Concenetration
                sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.TIME_OF_CONCENTRATION.ToString(), Convert.ToString(CurrDoc.ProjectOptions.TimeofConc));
                sbAdditionalOptionData.AppendLine();
                sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.MINIMUM_ALLOWABLE_TOC.ToString(), Convert.ToString(CurrDoc.ProjectOptions.MinAllowableTOC));
                sbAdditionalOptionData.AppendLine();
                // The storm duration row is left out only when the value converts to an empty
                // string. Otherwise it is written as-is.
                if (Convert.ToString(CurrDoc.ProjectOptions.StormDuration).Length > 0)
                {
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.STORM_DURATION_INDEX.ToString(), Convert.ToString(CurrDoc.ProjectOptions.StormDuration));
                    sbAdditionalOptionData.AppendLine();
                }
                sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.RETURN_PERIOD.ToString(), Convert.ToString(CurrDoc.ProjectOptions.RetrunPeriod));
                sbAdditionalOptionData.AppendLine();
                // Same rule as the storm duration row: the direct intensity row is omitted only
                // when its string form is empty.
                if (Convert.ToString(CurrDoc.ProjectOptions.DirectIntensity).Length > 0)
                {
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.DIRECT_INTENSITY.ToString(), Convert.ToString(CurrDoc.ProjectOptions.DirectIntensity));
                    sbAdditionalOptionData.AppendLine();
                }
                sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.IDFCURVE_TYPE.ToString(), Convert.ToString(CurrDoc.ProjectOptions.IDFCurveType));
                sbAdditionalOptionData.AppendLine();

                //Update SCS-TR55 method
                if (Enum.IsDefined(typeof(SCSTR55_TOC_METHOD), CurrDoc.ProjectOptions.SCSTR55Method))
                {
                    // The two enums are matched by underlying number, not by name. The method's
                    // name is parsed back to its integer, and that integer, as text, is parsed
                    // into AINP_SCSTR55_TOC_METHOD. A method whose value is 2 is written as
                    // whichever AINP member has value 2. If no member does, Enum.Parse still
                    // succeeds and the row shows the digits.
                    intDepthElevation = (int)Enum.Parse(typeof(SCSTR55_TOC_METHOD), CurrDoc.ProjectOptions.SCSTR55Method.ToString());
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.SCS_TR55_METHOD.ToString(), ((AINP.AINP_SCSTR55_TOC_METHOD)Enum.Parse(typeof(AINP.AINP_SCSTR55_TOC_METHOD), intDepthElevation.ToString())).ToString());
                    sbAdditionalOptionData.AppendLine();
                }

                //Update Depth or Elevation
                if (CurrDoc.ProjectOptions.DepthElevation == DEPTH_ELEVATION.ELEVATION)
                {
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.DEPTH_ELEVATION_INDEX.ToString(), "Elev.");
                }
                else
                {
                    strDepthElevation = CurrDoc.ProjectOptions.DepthElevation.ToString().ToLower();
                    // Capitalises by replacing the first character with its upper-case form. A
                    // member named DEPTH would become "depth" and then "Depth".
                    strDepthElevation = strDepthElevation.Replace(strDepthElevation.Substring(0, 1), strDepthElevation.Substring(0, 1).ToUpper());
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.DEPTH_ELEVATION_INDEX.ToString(), Convert.ToString(strDepthElevation));
                }
                sbAdditionalOptionData.AppendLine();

                //Update Diameter Unit 
                sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.DIAMETER_UNIT_INDEX.ToString(), Convert.ToString(CurrDoc.ProjectOptions.LinksDefaults.DiaUnit.ToString().ToLower()));
                sbAdditionalOptionData.AppendLine();

                //Update Area Unit 
                if (CurrDoc.ProjectOptions.SubbasinDefaults.AreaUnit == AREA_UNIT.AC)
                {
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.AREA_UNIT_INDEX.ToString(), "ac");
                }
                else if (CurrDoc.ProjectOptions.SubbasinDefaults.AreaUnit == AREA_UNIT.HA)
                {
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.AREA_UNIT_INDEX.ToString(), "ha");
                }
                else if (CurrDoc.ProjectOptions.SubbasinDefaults.AreaUnit == AREA_UNIT.SQ_FT)
                {
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.AREA_UNIT_INDEX.ToString(), "sq.ft");
                }
                else if (CurrDoc.ProjectOptions.SubbasinDefaults.AreaUnit == AREA_UNIT.SQ_M)
                {
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.AREA_UNIT_INDEX.ToString(), "sq.m");
                }
                sbAdditionalOptionData.AppendLine();

                //Write Exfiltration
                sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.POND_EXFILTRATION.ToString(), Convert.ToString(CurrDoc.ProjectOptions.Exfiltration));
                sbAdditionalOptionData.AppendLine();

                //Write ascendinglimb
                sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.ASCENDING_LIMB.ToString(), Convert.ToString(CurrDoc.ProjectOptions.AscendingLimb));
                sbAdditionalOptionData.AppendLine();

                //Write rescendinglimb
                sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.RESCEDING_LIMB.ToString(), Convert.ToString(CurrDoc.ProjectOptions.ResendingLimb));
                sbAdditionalOptionData.AppendLine();

                //Write Unit Hydrograph
                sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.UNIT_HYDROGRAPH_METHOD.ToString(), Convert.ToString(CurrDoc.ProjectOptions.HecUnitHydrograph));
                sbAdditionalOptionData.AppendLine();

                //LossMethod
                sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.LOSS_METHOD.ToString(), Convert.ToString(CurrDoc.ProjectOptions.LossMethod));
                sbAdditionalOptionData.AppendLine();
                
                //Update FlowUnit 
                if (m_SectionWritingMode != AINP.SECTION_WRITING_MODE.SIMULATION)
                {
                    sbAdditionalOptionData.AppendFormat(WHITE_SPACE, AINP.AINP_ADDITIONAL_OPTION_TAGS.GLOBAL_FLOW_UNITS.ToString(), Convert.ToString(CurrDoc.ProjectOptions.GlobalFlowUnit));
                }
                sbAdditionalOptionData.AppendLine();

                // The block already ends with a line break, so this WriteLine and the empty one
                // after it leave blank lines between this section and the next.
                AInpStreamWriter.WriteLine(sbAdditionalOptionData);
                AInpStreamWriter.WriteLine("");

            }
            catch
            {
                // A bare throw keeps the original stack trace. Nothing is cleaned up, and the
                // partly built block is dropped.
                throw;
            }
        }
        #endregion

        #region "Writing IDE Data"
        /// <summary>
        /// Writes the B/D/E coefficient table: a header row, a rule, then one row per BDEData
        /// entry. Each row holds the IDF label, the entry key under the return-period column, and
        /// its B, D and E values. After the text is written, UpdateBDEData is called with the
        /// document and m_TempPath, but only when there is at least one entry.
        /// </summary>
        private void WriteIDEDATA(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strBDEData = string.Empty;
            string strOption = string.Empty;
            string strSpace = ";;";
            StringBuilder sbIDEData = null;
            // Header widths of 10 + 1 + 10 + 1 + 9 + 1 + 10 + 1 + 1, plus a trailing space, give a
            // 45-character header row.
            string WHITE_SPACE = "{0, -10} {1,-10} {2,-9} {3,-10} {4,1} ";
            string[] Data = { ";;Name", "Retrun Prd", "B", "D", "E" };
            try
            {
                sbIDEData = new StringBuilder();

                //Write Section Name "IDEData"
                WriteSectionTag(AINP.AINP_SECTIONS.IDEDATA.ToString(), AInpStreamWriter);

                // The string array is passed as the params object array, so its five elements fill
                // placeholders 0 to 4.
                sbIDEData.AppendFormat(WHITE_SPACE, Data);
                sbIDEData.AppendLine();

                // The rule is ";;" padded with dashes to the builder's current length, which is
                // the header row plus its line break. With a two-character break that is 47
                // characters.
                strSpace = strSpace.PadRight(sbIDEData.Length, '-');
                sbIDEData.Append(strSpace);

                sbIDEData.AppendLine();
                IDFData objData = CurrDoc.IDFCurveData;
                // A null or empty entry set leaves the table with only its header and rule.
                if (objData.BDEData != null && objData.BDEData.Count() > 0)
                {
                    foreach (var BDEData in objData.BDEData)
                    {
                        // Every row repeats the single label of the IDF data. Rows follow the
                        // enumeration order of BDEData.
                        sbIDEData.AppendFormat("  {0,-8}", objData.Label);
                        sbIDEData.AppendFormat(" {0,-10}", Convert.ToString(BDEData.Key));
                        sbIDEData.AppendFormat(" {0,-9}", Convert.ToString(BDEData.Value.B_Value));
                        sbIDEData.AppendFormat(" {0, -10}", Convert.ToString(BDEData.Value.D_Value));
                        sbIDEData.AppendFormat(" {0, 1}", Convert.ToString(BDEData.Value.E_Value));
                        sbIDEData.AppendLine();
                    }
                }

                AInpStreamWriter.WriteLine(sbIDEData);
                AInpStreamWriter.WriteLine("");
                // The update runs only after the section text has gone to the stream, so a failure
                // here comes after the table is already written.
                if (objData.BDEData.Count() > 0) objData.UpdateBDEData(CurrDoc, m_TempPath);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Same shape as WriteIDEDATA, but over PolynomialData with four coefficients, A to D, per
        /// row. UpdatePolynominalData is called afterwards when there is at least one entry.
        /// </summary>
        private void WriteIDEQUA2(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strBDEData = string.Empty;
            string strOption = string.Empty;
            string strSpace = ";;";
            StringBuilder sbIDEQUA2 = null;
            // Column widths of 9 + 1 + 12 + 1 + 10 + 1 + 10 + 1 + 10 + 1 + 1, plus a trailing
            // space, make a 58-character header row.
            string WHITE_SPACE = "{0, -9} {1,-12} {2,-10} {3,-10} {4, -10} {5, 1} ";
            string[] Data = { ";;Name", "Retrun Prd", "A", "B", "C", "D" };
            try
            {
                sbIDEQUA2 = new StringBuilder();

                //Write Section Name "IDEQUA2"
                WriteSectionTag(AINP.AINP_SECTIONS.IDEQUA2.ToString(), AInpStreamWriter);

                sbIDEQUA2.AppendFormat(WHITE_SPACE, Data);
                sbIDEQUA2.AppendLine();

                // The rule length is the header row plus its line break, for example 60 characters
                // with a two-character break.
                strSpace = strSpace.PadRight(sbIDEQUA2.Length, '-');
                sbIDEQUA2.Append(strSpace);

                sbIDEQUA2.AppendLine();
                IDFData objData = CurrDoc.IDFCurveData;
                // With no polynomial entries, only the header and rule are written.
                if (objData.PolynomialData != null && objData.PolynomialData.Count() > 0)
                {
                    foreach (var BDEData in objData.PolynomialData)
                    {
                        sbIDEQUA2.AppendFormat("  {0,-8}", objData.Label);
                        // The key fills the return-period column, padded to 12 to match the header
                        // width there.
                        sbIDEQUA2.AppendFormat(" {0,-12}", Convert.ToString(BDEData.Key));
                        sbIDEQUA2.AppendFormat(" {0,-10}", Convert.ToString(BDEData.Value.A_Value));
                        sbIDEQUA2.AppendFormat(" {0,-10}", Convert.ToString(BDEData.Value.B_Value));
                        sbIDEQUA2.AppendFormat(" {0, -10}", Convert.ToString(BDEData.Value.C_Value));
                        sbIDEQUA2.AppendFormat(" {0, 1}", Convert.ToString(BDEData.Value.D_Value));
                        sbIDEQUA2.AppendLine();
                    }
                }
                AInpStreamWriter.WriteLine(sbIDEQUA2);
                AInpStreamWriter.WriteLine("");
                // The polynomial update follows the written table and is skipped when there are no
                // entries.
                if (objData.PolynomialData.Count() > 0) objData.UpdatePolynominalData(CurrDoc, m_TempPath);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the intensity table: two header rows naming one column per storm duration, a
        /// rule, then one row per return period listing its intensity values. After writing,
        /// UpdateDatabase receives the document and m_TempPath when there is at least one row.
        /// </summary>
        private void WriteIDFDATA(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strRainDuration = string.Empty;
            string strOption = string.Empty;
            string strSpace = ";;";
            StringBuilder sbIDEData = null;
            List<double> IDurationInt = new List<double>();
            List<double> IDurationValues = new List<double>();
            string WHITE_SPACE = "{0, -12}";
            int intIndex = 0;

            try
            {
                sbIDEData = new StringBuilder();

                //Write Section Name "IDFData"
                WriteSectionTag(AINP.AINP_SECTIONS.IDFDATA.ToString(), AInpStreamWriter);

                sbIDEData.AppendFormat(WHITE_SPACE, ";;Name");

                IDFData objIDF = CurrDoc.IDFCurveData;
                // Both header rows are built only when IDF data is present. They share the
                // StormDurationList order, so column N of each row refers to the same duration.
                if (objIDF != null)
                {
                    sbIDEData.AppendFormat(" {0, -10}", "Return Prd");
                    foreach (int intTime in objIDF.StormDurationList)
                    {
                        // Durations are labelled in minutes, so 15 becomes "15-min".
                        sbIDEData.AppendFormat(" {0, -10}", (Convert.ToString(intTime) + "-min"));
                    }
                    sbIDEData.AppendLine();

                    sbIDEData.AppendFormat(WHITE_SPACE, "RAINDURATION");
                    // The second header row repeats the durations as bare numbers, after a leading
                    // 0 under the return-period column.
                    sbIDEData.AppendFormat(" {0, -10}", "0");
                    foreach (int intTime in objIDF.StormDurationList)
                    {
                        sbIDEData.AppendFormat(" {0, -10}", Convert.ToString(intTime));
                    }
                    sbIDEData.AppendLine();
                }

                // Half the builder length is used because it now holds two header rows of equal
                // width. With durations 5 and 10, each row is 45 characters plus a line break.
                // With a two-character break that is 94 in all, so the rule is ";;" and 45 dashes,
                // 47 characters.
                strSpace = strSpace.PadRight(sbIDEData.Length / 2, '-');
                sbIDEData.Append(strSpace);

                sbIDEData.AppendLine();

                // Each key is a return period, and its list holds the intensities for that period.
                foreach (KeyValuePair<int, List<double>> keyValue in objIDF.IDFCurveData)
                {
                    sbIDEData.AppendFormat("  {0,-12}", objIDF.Label);
                    sbIDEData.AppendFormat(" {0, -10}", Convert.ToString(keyValue.Key));
                    intIndex = 0;
                    // Every value in the list is written in list order, one column each. The count
                    // is not checked against the number of durations in the header.
                    while (intIndex < keyValue.Value.Count<double>())
                    {
                        sbIDEData.AppendFormat(" {0, -10}", Convert.ToString(keyValue.Value.ElementAt<double>(intIndex)));
                        intIndex++;
                    }
                    sbIDEData.AppendLine();
                }

                AInpStreamWriter.WriteLine(sbIDEData);
                AInpStreamWriter.WriteLine("");
                // The database update runs after the table text is in the stream, and only when at
                // least one return period was written.
                if (objIDF.IDFCurveData.Count() > 0) objIDF.UpdateDatabase(CurrDoc, m_TempPath);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region  Export THIS

        /// <summary>
        /// Writes the sheet-flow table for the A flow path of each subbasin: two header rows, a
        /// rule, then a row per qualifying subbasin. Each row holds roughness, flow length, slope
        /// and rainfall intensity, followed by two fixed "None" columns.
        /// </summary>
        private void WriteSheetflowSubareaA(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strRainDuration = string.Empty;
            string strOption = string.Empty;
            string strSpace = ";;";
            StringBuilder sbSAData = null;
            // The first header row has six columns and the second five, built from different
            // widths: 105 and 101 characters.
            string WHITE_SPACE = "{0, -18} {1,-17} {2,-23} {3,-10} {4,-22} {5,-10}";
            string WHITE_SPACE1 = "{0, -18} {1,-17} {2,-13} {3,-9} {4,-40}";
            string[] Data1 = { ";;", "Mannings", "Flow", "2yr-24", "States", "County" };
            string[] Data2 = { ";;Name", "Roughness", "Length", "Slope", "Rainfall" };
            try
            {
                sbSAData = new StringBuilder();

                //Write Section Name "SheetFlow Subarea A"
                WriteSectionTag(AINP.AINP_SECTIONS.SHEETFLOWSUBAREAA.ToString(), AInpStreamWriter);

                sbSAData.AppendFormat(WHITE_SPACE, Data1);
                sbSAData.AppendLine();

                sbSAData.AppendFormat(WHITE_SPACE1, Data2);
                sbSAData.AppendLine();

                // The rule uses half of both header rows plus their line breaks. With
                // two-character breaks, (105 + 2 + 101 + 2) / 2 = 105, so the rule is as wide as
                // the first header row. Integer division drops any odd half.
                strSpace = strSpace.PadRight(sbSAData.Length / 2, '-');
                sbSAData.Append(strSpace);

                sbSAData.AppendLine();

                foreach (Subbasin objSubbase in CurrDoc.Areas)
                {
                    // A subbasin gets a row only when neither its SCS-TR55 data nor its A flow
                    // path returns -1 from GetHashCode. Other subbasins are skipped, leaving no
                    // trace in the table.
                    if (objSubbase.SCSTR55toc.GetHashCode() != -1 && objSubbase.SCSTR55toc.SheetFlowpathA.GetHashCode() != -1)
                    {
                        sbSAData.AppendFormat("  {0,-16}", objSubbase.Label);
                        // A field that IsEqual reports as 0 is written as "*" instead of a number.
                        // The same rule applies to each of the four measured fields.
                        if (objSubbase.SCSTR55toc.SheetFlowpathA.ManningsRoughness.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-17}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-17}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathA.ManningsRoughness));
                        }

                        if (objSubbase.SCSTR55toc.SheetFlowpathA.FlowLength.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-13}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathA.FlowLength));
                        }

                        if (objSubbase.SCSTR55toc.SheetFlowpathA.Slope.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-9}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathA.Slope));
                        }

                        if (objSubbase.SCSTR55toc.SheetFlowpathA.RainfallIntensity.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-9}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathA.RainfallIntensity));
                        }
                        // The state and county columns carry the literal "None" on every row.
                        sbSAData.AppendFormat(" {0,-22}", "None");
                        sbSAData.AppendFormat(" {0,-10}", "None");
                        sbSAData.AppendLine();
                    }
                }
                // Nothing reaches the stream until every subbasin row has been built.
                AInpStreamWriter.WriteLine(sbSAData);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same table as WriteSheetflowSubareaA, read from SheetFlowpathB and written under its own
        /// section tag. A subbasin can appear in both tables.
        /// </summary>
        private void WriteSheetflowSubareaB(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strRainDuration = string.Empty;
            string strOption = string.Empty;
            string strSpace = ";;";
            StringBuilder sbSAData = null;
            string WHITE_SPACE = "{0, -18} {1,-17} {2,-23} {3,-10} {4,-22} {5,-10}";
            string WHITE_SPACE1 = "{0, -18} {1,-17} {2,-13} {3,-9} {4,-40}";
            string[] Data1 = { ";;", "Mannings", "Flow", "2yr-24", "States", "County" };
            string[] Data2 = { ";;Name", "Roughness", "Length", "Slope", "Rainfall" };

            try
            {

                sbSAData = new StringBuilder();

                //Write Section Name "SheetFlow Subarea B"
                WriteSectionTag(AINP.AINP_SECTIONS.SHEETFLOWSUBAREAB.ToString(), AInpStreamWriter);

                sbSAData.AppendFormat(WHITE_SPACE, Data1);
                sbSAData.AppendLine();

                sbSAData.AppendFormat(WHITE_SPACE1, Data2);
                sbSAData.AppendLine();

                strSpace = strSpace.PadRight(sbSAData.Length / 2, '-');
                sbSAData.Append(strSpace);

                sbSAData.AppendLine();

                foreach (Subbasin objSubbase in CurrDoc.Areas)
                {
                    // Here the B flow path's hash code decides whether the subbasin gets a row.
                    if (objSubbase.SCSTR55toc.GetHashCode() != -1 && objSubbase.SCSTR55toc.SheetFlowpathB.GetHashCode() != -1)
                    {
                        sbSAData.AppendFormat("  {0,-16}", objSubbase.Label);

                        // A zero roughness, length, slope or intensity is written as "*", as in
                        // the A table.
                        if (objSubbase.SCSTR55toc.SheetFlowpathB.ManningsRoughness.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-17}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-17}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathB.ManningsRoughness));
                        }

                        if (objSubbase.SCSTR55toc.SheetFlowpathB.FlowLength.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-13}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathB.FlowLength));
                        }

                        if (objSubbase.SCSTR55toc.SheetFlowpathB.Slope.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-9}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathB.Slope));
                        }

                        if (objSubbase.SCSTR55toc.SheetFlowpathB.RainfallIntensity.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-9}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathB.RainfallIntensity));
                        }
                        sbSAData.AppendFormat(" {0,-22}", "None");
                        sbSAData.AppendFormat(" {0,-10}", "None");
                        sbSAData.AppendLine();
                    }
                }
                AInpStreamWriter.WriteLine(sbSAData);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same table as WriteSheetflowSubareaA, read from SheetFlowpathC and written under the C
        /// section tag.
        /// </summary>
        private void WriteSheetflowSubareaC(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strRainDuration = string.Empty;
            string strOption = string.Empty;
            string strSpace = ";;";
            StringBuilder sbSAData = null;
            string WHITE_SPACE = "{0, -18} {1,-17} {2,-23} {3,-10} {4,-22} {5,-10}";
            string WHITE_SPACE1 = "{0, -18} {1,-17} {2,-13} {3,-9} {4,-40}";
            string[] Data1 = { ";;", "Mannings", "Flow", "2yr-24", "States", "County" };
            string[] Data2 = { ";;Name", "Roughness", "Length", "Slope", "Rainfall" };
            try
            {
                sbSAData = new StringBuilder();

                //Write Section Name "SheetFlow Subarea C"
                WriteSectionTag(AINP.AINP_SECTIONS.SHEETFLOWSUBAREAC.ToString(), AInpStreamWriter);

                sbSAData.AppendFormat(WHITE_SPACE, Data1);
                sbSAData.AppendLine();

                sbSAData.AppendFormat(WHITE_SPACE1, Data2);
                sbSAData.AppendLine();

                strSpace = strSpace.PadRight(sbSAData.Length / 2, '-');
                sbSAData.Append(strSpace);

                sbSAData.AppendLine();

                foreach (Subbasin objSubbase in CurrDoc.Areas)
                {
                    // Here the C flow path's hash code decides whether the subbasin gets a row.
                    if (objSubbase.SCSTR55toc.GetHashCode() != -1 && objSubbase.SCSTR55toc.SheetFlowpathC.GetHashCode() != -1)
                    {
                        sbSAData.AppendFormat("  {0,-16}", objSubbase.Label);
                        if (objSubbase.SCSTR55toc.SheetFlowpathC.ManningsRoughness.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-17}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-17}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathC.ManningsRoughness));
                        }

                        if (objSubbase.SCSTR55toc.SheetFlowpathC.FlowLength.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-13}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-13}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathC.FlowLength));
                        }

                        if (objSubbase.SCSTR55toc.SheetFlowpathC.Slope.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-9}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathC.Slope));
                        }

                        if (objSubbase.SCSTR55toc.SheetFlowpathC.RainfallIntensity.IsEqual(0))
                        {
                            sbSAData.AppendFormat(" {0,-9}", "*");
                        }
                        else
                        {
                            sbSAData.AppendFormat(" {0,-9}", Convert.ToString(objSubbase.SCSTR55toc.SheetFlowpathC.RainfallIntensity));
                        }
                        // The state and county columns are fixed to "None" here as well.
                        sbSAData.AppendFormat(" {0,-22}", "None");
                        sbSAData.AppendFormat(" {0,-10}", "None");
                        sbSAData.AppendLine();
                    }
                }
                AInpStreamWriter.WriteLine(sbSAData);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }



        #endregion
        #endregion
    }

    #endregion
}
