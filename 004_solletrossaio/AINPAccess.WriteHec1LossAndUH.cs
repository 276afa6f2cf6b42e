/*
 * Writes the HEC-1 related sections of the input file from an SSADocument: kinematic subarea B
 * data, loss parameters for a primary or secondary subarea, SCS TR-55 percentage areas, HEC-1
 * curves, dimensionless lag times and Snyder parameters. The section writers write a section tag
 * straight to the stream through WriteSectionTag. Each then builds a commented header in a
 * StringBuilder: lines starting with ";;" followed by a dash rule. Next it appends one fixed-width
 * row per qualifying subbasin or curve and writes the builder in one call. The loss writer picks
 * its header layout from ProjectOptions.LossMethod and hands each row to a per-method helper.
 * Every method rethrows exceptions unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.IO
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class AINPAccess
    {
        #region "Writing New AInp "

        /// <summary>
        /// Writes one row for each subbasin whose LstHec1Subarea is non-null, non-empty and has a
        /// SECONDARY entry. The row gives that entry's flow length, slope, roughness, contributing
        /// area and an in-use marker. Subbasins without that entry add no row, but the tag, header
        /// and rule are still written.
        /// </summary>
        private void WriteKinematicSubareaB(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSemiColon = string.Empty;
            string strSmicolonLine = string.Empty;
            string strSmicolonString = ";;";
            StringBuilder sbr = null;
            int IntSemolonKey = 0;

            string strAinpKinematicFormatSmicolonLine = "{0, -16} {1, -46} {2, -15} {3, 1}";
            string strAinpKinematicFormat = "{0, -16} {1, -16} {2, -15} {3, -17} {4, -15} {5, 1}";

            string[] strNameSemolon1 = { ";;", "Flow", "Percentage", "Has" };
            string[] strNameSemolon2 ={ ";;Name", "Length", "Slope", "Roughness", "Area", "Subarea B"};
            Subbasin subbasin;

            try
            {
                // Header and rows are collected here and written after the loop; the tag is
                // written to the stream first so it comes before them. An exception during the
                // loop leaves the tag in the stream without its body.
                sbr = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.KINEMATIC_HEC1_SUBAREAB.ToString(), AInpStreamWriter);
                sbr.AppendFormat(strAinpKinematicFormatSmicolonLine, strNameSemolon1);
                sbr.AppendLine();
                sbr.AppendFormat(strAinpKinematicFormat, strNameSemolon2);
                sbr.AppendLine();
                // Halving the length of the two header lines gives a rule of about their average
                // width. Worked numbers: the lines are 83 and 93 characters, so with two-character
                // Windows line breaks the builder holds 180 characters and the rule is ";;" padded
                // with dashes to 90. With one-character line breaks it is 178, so the rule is 89.
                strSmicolonString = strSmicolonString.PadRight(sbr.Length / 2, '-');
                sbr.Append(strSmicolonString);
                sbr.AppendLine();
                // Every element of Areas must be a Subbasin; the explicit cast throws
                // InvalidCastException for any other Area type.
                foreach (Area area in CurrDoc.Areas)
                {
                    subbasin = (Subbasin)area;


                    if (subbasin.LstHec1Subarea != null && subbasin.LstHec1Subarea.Count > 0)
                    {
                        if (subbasin.LstHec1Subarea.ContainsKey(HEC1_SUBAREA_KEY.SECONDARY))
                        {
                            // Every data column is two spaces plus a left-aligned field, so the
                            // label occupies 18 characters, matching the 16-wide ";;Name" column
                            // plus its separator.
                            sbr.AppendFormat("  {0, -16}", subbasin.Label);
                            sbr.AppendFormat("  {0, -16}", subbasin.LstHec1Subarea[HEC1_SUBAREA_KEY.SECONDARY].FlowLength.ToString());
                            sbr.AppendFormat("  {0, -15}", subbasin.LstHec1Subarea[HEC1_SUBAREA_KEY.SECONDARY].AverageSlope.ToString());
                            sbr.AppendFormat("  {0, -17}", subbasin.LstHec1Subarea[HEC1_SUBAREA_KEY.SECONDARY].ManningsRoughness.ToString());
                            sbr.AppendFormat("  {0, -15}", subbasin.LstHec1Subarea[HEC1_SUBAREA_KEY.SECONDARY].ContributingArea.ToString());

                            // The last column is left blank when the secondary subarea is in use
                            // and holds "0" when it is not.
                            if (subbasin.LstHec1Subarea[HEC1_SUBAREA_KEY.SECONDARY].IsSubareaInUse)
                            {
                                sbr.AppendFormat("  {0, 1}", string.Empty);
                            }
                            else
                            {
                                sbr.AppendFormat("  {0, 1}", "0");
                            }
                            sbr.AppendLine();
                        }
                    }

                }
                // The builder already ends with a line break, so this WriteLine and the empty one
                // after it leave blank lines before the next section.
                AInpStreamWriter.WriteLine(sbr);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the loss section for the subarea key passed in. PRIMARY and SECONDARY each get
        /// their own section tag; any other key gets no tag but still gets the header and the rows
        /// for that key.
        /// </summary>
        private void WriteHec1PrimaryLoss(SSADocument CurrDoc, HEC1_SUBAREA_KEY HecSubareaLoss, StreamWriter AInpStreamWriter)
        {
            StringBuilder newStringbuilder = null;
            try
            {
                newStringbuilder = new StringBuilder();

                #region section tag

                if (HecSubareaLoss == HEC1_SUBAREA_KEY.PRIMARY)
                {
                    WriteSectionTag(AINP.AINP_SECTIONS.PRIMARY_LOSS_HEC1.ToString(), AInpStreamWriter);
                }
                if (HecSubareaLoss == HEC1_SUBAREA_KEY.SECONDARY)
                {
                    WriteSectionTag(AINP.AINP_SECTIONS.SECONDRY_LOSS_HEC1.ToString(), AInpStreamWriter);
                }

                #endregion section tag

                #region "Hec1 Loss Header Tag"

                string strSemiColon = string.Empty;
                string strAinpLineFormat = string.Empty;
                string strAinpFormat = string.Empty;
                string[] nameSemolon1 = new string[] { };
                string[] nameSemolon2 = new string[] { };

                // Exponential, Green & Ampt and Holtan share a six-column layout; SCS curve number
                // and uniform share a four-column one. In the six-column first header line the
                // 32-wide fourth column spans the fourth and fifth columns of the second line (16
                // + 1 + 15). Both "Impervious" and "Area" therefore start at character 86.
                switch (CurrDoc.ProjectOptions.LossMethod)
                {
                    // Exponential Loss Method
                    case HEC1_LOSS_METHOD.EXPONENTIAL:
                        strSemiColon = ";;";
                        strAinpLineFormat = "{0, -18} {1, -16} {2, -16} {3, -32} {4, 1}";
                        strAinpFormat = "{0, -18} {1, -16} {2, -16} {3, -16} {4, -15} {5, 1}";
                        nameSemolon1 = new string[] { ";;", "Initial Loss", "Initial Rain", "Rain Loss", "Impervious" };
                        nameSemolon2 = new string[] { ";;Name", "Coeff.", "Loss", "RateA", "Exponent", "Area" };
                        newStringbuilder.AppendFormat(strAinpLineFormat, nameSemolon1);
                        newStringbuilder.AppendLine();
                        newStringbuilder.AppendFormat(strAinpFormat, nameSemolon2);
                        newStringbuilder.AppendLine();
                        // Worked numbers for the exponential header: the lines are 96 and 90
                        // characters, so with two-character line breaks the length is 190 and the
                        // rule is padded to 95.
                        strSemiColon = strSemiColon.PadRight(newStringbuilder.Length / 2, '-');
                        newStringbuilder.Append(strSemiColon);
                        newStringbuilder.AppendLine();
                        break;

                    // Green & Ampt Loss Method
                    case HEC1_LOSS_METHOD.GREEN_AMPT:
                        strSemiColon = ";;";
                        strAinpLineFormat = "{0, -18} {1, -16} {2, -16} {3, -32} {4, 1}";
                        strAinpFormat = "{0, -18} {1, -16} {2, -16} {3, -16} {4, -15} {5, 1}";
                        nameSemolon1 = new string[] { ";;", "Initial", "Initial", "Suction", "Impervious" };
                        nameSemolon2 = new string[] { ";;Name", "Loss", "Deficit", "Head", "Conductivity", "Area" };
                        newStringbuilder.AppendFormat(strAinpLineFormat, nameSemolon1);
                        newStringbuilder.AppendLine();
                        newStringbuilder.AppendFormat(strAinpFormat, nameSemolon2);
                        newStringbuilder.AppendLine();
                        strSemiColon = strSemiColon.PadRight(newStringbuilder.Length / 2, '-');
                        newStringbuilder.Append(strSemiColon);
                        newStringbuilder.AppendLine();
                        break;

                    // Holton Loss Method
                    case HEC1_LOSS_METHOD.HOLTAN:
                        strSemiColon = ";;";
                        strAinpLineFormat = "{0, -18} {1, -16} {2, -16} {3, -32} {4, 1}";
                        strAinpFormat = "{0, -18} {1, -16} {2, -16} {3, -16} {4, -15} {5, 1}";
                        nameSemolon1 = new string[] { ";;", "Loss", "Infiltration", "Initial", "Impervious" };
                        nameSemolon2 = new string[] { ";;Name", "Rate", "Rate", "Storage", "Exponent", "Area" };
                        newStringbuilder.AppendFormat(strAinpLineFormat, nameSemolon1);
                        newStringbuilder.AppendLine();
                        newStringbuilder.AppendFormat(strAinpFormat, nameSemolon2);
                        newStringbuilder.AppendLine();
                        strSemiColon = strSemiColon.PadRight(newStringbuilder.Length / 2, '-');
                        newStringbuilder.Append(strSemiColon);
                        newStringbuilder.AppendLine();
                        break;

                    // SCS Curve Number Loss Method
                    case HEC1_LOSS_METHOD.SCS_CURVE_NUMBER:
                        strSemiColon = ";;";
                        strAinpLineFormat = "{0, -18} {1, -16} {2, -16} {3, 1}";
                        strAinpFormat = "{0, -18} {1, -16} {2, -16} {3, 1}";
                        nameSemolon1 = new string[] { ";;", "Curve", "Initial", "Impervious" };
                        nameSemolon2 = new string[] { ";;Name", "Number", "Abstraction", "Area" };
                        newStringbuilder.AppendFormat(strAinpLineFormat, nameSemolon1);
                        newStringbuilder.AppendLine();
                        newStringbuilder.AppendFormat(strAinpFormat, nameSemolon2);
                        newStringbuilder.AppendLine();
                        // Worked numbers for the SCS header: the lines are 63 and 57 characters,
                        // so with two-character line breaks the length is 124 and the rule is
                        // padded to 62.
                        strSemiColon = strSemiColon.PadRight(newStringbuilder.Length / 2, '-');
                        newStringbuilder.Append(strSemiColon);
                        newStringbuilder.AppendLine();
                        break;

                    // Uniform Loss Method
                    case HEC1_LOSS_METHOD.UNIFORM:
                        strSemiColon = ";;";
                        strAinpLineFormat = "{0, -18} {1, -16} {2, -16} {3, 1}";
                        strAinpFormat = "{0, -18} {1, -16} {2, -16} {3, 1}";
                        nameSemolon1 = new string[] { ";;", "Initial", "Uniform", "Impervious" };
                        nameSemolon2 = new string[] { ";;Name", "Loss", "Loss", "Area" };
                        newStringbuilder.AppendFormat(strAinpLineFormat, nameSemolon1);
                        newStringbuilder.AppendLine();
                        newStringbuilder.AppendFormat(strAinpFormat, nameSemolon2);
                        newStringbuilder.AppendLine();
                        strSemiColon = strSemiColon.PadRight(newStringbuilder.Length / 2, '-');
                        newStringbuilder.Append(strSemiColon);
                        newStringbuilder.AppendLine();
                        break;

                    // Any other loss method returns here after the section tag has already been
                    // written, with no header, rows or trailing blank line.
                    default: return;
                }

                #endregion "Hec1 Loss Header Tag"

                // Rows come only from subbasins whose LstHec1Subarea is non-null, non-empty and
                // contains the requested key. This switch tests the same LossMethod as the header
                // switch, so every row matches the header layout. Each element of Areas is cast to
                // Subbasin by the foreach, which throws for any other type.
                foreach (Subbasin subbasin in CurrDoc.Areas)
                {
                    if (subbasin.LstHec1Subarea != null)
                    {
                        if (subbasin.LstHec1Subarea.Count > 0)
                        {
                            if (subbasin.LstHec1Subarea.ContainsKey(HecSubareaLoss))
                            {
                                switch (CurrDoc.ProjectOptions.LossMethod)
                                {
                                    // Exponential Loss Method
                                    case HEC1_LOSS_METHOD.EXPONENTIAL:
                                        WriteExponentialHec1Loss(subbasin, HecSubareaLoss, ref newStringbuilder);
                                        break;

                                    // Green & Ampt Loss Method
                                    case HEC1_LOSS_METHOD.GREEN_AMPT:
                                        WriteGreenAmptHec1Loss(subbasin, HecSubareaLoss, ref newStringbuilder);
                                        break;

                                    // Holton Loss Method
                                    case HEC1_LOSS_METHOD.HOLTAN:
                                        WriteHoltanHec1Loss(subbasin, HecSubareaLoss, ref newStringbuilder);
                                        break;

                                    // SCS Curve Number Loss Method
                                    case HEC1_LOSS_METHOD.SCS_CURVE_NUMBER:
                                        WriteSCSCurveNumberHec1Loss(subbasin, HecSubareaLoss, ref newStringbuilder);
                                        break;

                                    // Uniform Loss Method
                                    case HEC1_LOSS_METHOD.UNIFORM:
                                        WriteUniformHec1Loss(subbasin, HecSubareaLoss, ref newStringbuilder);
                                        break;
                                }
                            }
                        }
                    }
                }

                // The builder ends with a line break, so together with the empty WriteLine this
                // leaves blank lines after the last row.
                AInpStreamWriter.WriteLine(newStringbuilder);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Appends one exponential-loss row: the label in 18 characters, then four parameters each
        /// in a space plus a 16- or 15-wide field, then the impervious percentage unpadded. The
        /// caller has already checked that the key exists; nothing here checks it again. The
        /// builder is passed by ref but only appended to.
        /// </summary>
        private void WriteExponentialHec1Loss(Subbasin CurrSubbasin, HEC1_SUBAREA_KEY Hec1SubareaKey, ref StringBuilder NewStringBuilder)
        {
            try
            {
                // AppendFormat without a format provider uses the current culture, so decimal
                // separators in the numeric columns follow the machine's culture settings.
                NewStringBuilder.AppendFormat("  {0, -16}", CurrSubbasin.Label);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.ExponentialLoss.InitialLossCoeff);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.ExponentialLoss.InitialRainfallLoss);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.ExponentialLoss.RainLossRate);
                NewStringBuilder.AppendFormat(" {0, -15}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.ExponentialLoss.Exponent);
                NewStringBuilder.AppendFormat(" {0, 1}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.PercentImperviousArea);
                NewStringBuilder.AppendLine();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Appends one Green &amp; Ampt row in the same six-column layout: initial loss, initial
        /// deficit, suction head and conductivity, then the impervious percentage. It relies on the
        /// caller having confirmed the key is present.
        /// </summary>
        private void WriteGreenAmptHec1Loss(Subbasin CurrSubbasin, HEC1_SUBAREA_KEY Hec1SubareaKey, ref StringBuilder NewStringBuilder)
        {
            try
            {
                NewStringBuilder.AppendFormat("  {0, -16}", CurrSubbasin.Label);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.GreenAmptLoss.InitialLoss);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.GreenAmptLoss.InitialDeficit);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.GreenAmptLoss.SuctionHead);
                NewStringBuilder.AppendFormat(" {0, -15}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.GreenAmptLoss.Conductivity);
                NewStringBuilder.AppendFormat(" {0, 1}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.PercentImperviousArea);
                NewStringBuilder.AppendLine();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Appends one Holtan row in the six-column layout: loss rate, infiltration rate, initial
        /// storage and exponent, then the impervious percentage, matching the Holtan header written
        /// by the caller.
        /// </summary>
        private void WriteHoltanHec1Loss(Subbasin CurrSubbasin, HEC1_SUBAREA_KEY Hec1SubareaKey, ref StringBuilder NewStringBuilder)
        {
            try
            {
                NewStringBuilder.AppendFormat("  {0, -16}", CurrSubbasin.Label);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.HoltanLoss.LossRate);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.HoltanLoss.InfiltrationRate);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.HoltanLoss.InitialStorage);
                NewStringBuilder.AppendFormat(" {0, -15}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.HoltanLoss.Exponent);
                NewStringBuilder.AppendFormat(" {0, 1}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.PercentImperviousArea);
                NewStringBuilder.AppendLine();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Appends one SCS curve number row with only curve number, initial abstraction and
        /// impervious percentage, matching the four-column header. The last value is written
        /// without padding.
        /// </summary>
        private void WriteSCSCurveNumberHec1Loss(Subbasin CurrSubbasin, HEC1_SUBAREA_KEY Hec1SubareaKey, ref StringBuilder NewStringBuilder)
        {
            try
            {
                NewStringBuilder.AppendFormat("  {0, -16}", CurrSubbasin.Label);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.CurveNumberLoss.CurveNumber);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.CurveNumberLoss.InitialAbstraction);
                NewStringBuilder.AppendFormat(" {0, 1}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.PercentImperviousArea);
                NewStringBuilder.AppendLine();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Appends one uniform-loss row: initial loss, uniform loss and impervious percentage, in
        /// the same four-column layout as the SCS row.
        /// </summary>
        private void WriteUniformHec1Loss(Subbasin CurrSubbasin, HEC1_SUBAREA_KEY Hec1SubareaKey, ref StringBuilder NewStringBuilder)
        {
            try
            {
                NewStringBuilder.AppendFormat("  {0, -16}", CurrSubbasin.Label);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.UniformLoss.InitialLoss);
                NewStringBuilder.AppendFormat(" {0, -16}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.UniformLoss.UniformLoss);
                NewStringBuilder.AppendFormat(" {0, 1}", CurrSubbasin.LstHec1Subarea[Hec1SubareaKey].HEC1LossMethod.PercentImperviousArea);
                NewStringBuilder.AppendLine();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the A, B and C percentage areas from each subbasin's SCSTR55toc. The header, rule
        /// and rows are written only when at least one subbasin qualifies.
        /// </summary>
        private void WritePercentageArea(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSemiColon = string.Empty;
            string strSmicolonLine = string.Empty;
            string strSmicolonString = ";;";
            StringBuilder sbr = null;
            bool IsPercentageArea = false;

            string strAinpKinematicFormatSmicolonLine = "{0, -18} {1, -15} {2, -16} {3, -16}";
            string[] strNameSemolon1 = { ";;", "AREA_A", "AREA_B", "AREA_C" };

            try
            {
                sbr = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.PERCENTAGEAREA.ToString(), AInpStreamWriter);
                sbr.AppendFormat(strAinpKinematicFormatSmicolonLine, strNameSemolon1);
                sbr.AppendLine();
                // With a single header line the full length is used, not half. Worked numbers: the
                // line is 68 characters, plus a two-character line break gives 70, so the rule is
                // 70 characters wide, or 69 with a one-character break.
                strSmicolonString = strSmicolonString.PadRight(sbr.Length, '-');
                sbr.Append(strSmicolonString);
                sbr.AppendLine();
                // Each subbasin's SCSTR55toc is compared through Equals with this newly
                // constructed instance. Only those that compare unequal get a row, so the result
                // depends on how SCSTR_55_TOC defines Equals.
                SCSTR_55_TOC EmptySCS55 = new SCSTR_55_TOC();
                foreach (Subbasin subbasin in CurrDoc.Areas)
                {
                    if (!subbasin.SCSTR55toc.Equals(EmptySCS55))
                    {
                        sbr.AppendFormat("  {0, -16}", Convert.ToString(subbasin.Label));
                        sbr.AppendFormat(" {0, -15}", Convert.ToString(subbasin.SCSTR55toc.PercentageAreaA));
                        sbr.AppendFormat(" {0, -16}", Convert.ToString(subbasin.SCSTR55toc.PercentageAreaB));
                        sbr.AppendFormat(" {0, -16}", Convert.ToString(subbasin.SCSTR55toc.PercentageAreaC));
                        sbr.AppendLine();
                        IsPercentageArea = true;
                    }
                }

                // When no subbasin qualified, the header and rule are discarded. The section tag
                // written earlier stays in the stream with nothing after it.
                if (IsPercentageArea)
                {
                    AInpStreamWriter.WriteLine(sbr);
                    AInpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes every curve of the three HEC-1 curve types, one row per data point, in the order
        /// they appear in CurrDoc.Curves.
        /// </summary>
        private void WriteHec1Curve(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSemiColon = string.Empty;
            string strSmicolonLine = string.Empty;
            string strSmicolonString = ";;";
            StringBuilder sbr = null;
            int Inttemp = 0;

            string strAinpKinematicFormatSmicolonLine = "{0, -18} {1, -10} {2, -10} {3, -10}";
            string[] strNameSemolon1 = { ";;Name", "Type", "X-Value", "Y-Value" };

            try
            {
                sbr = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.HEC1_CURVES.ToString(), AInpStreamWriter);
                sbr.AppendFormat(strAinpKinematicFormatSmicolonLine, strNameSemolon1);
                sbr.AppendLine();
                // Worked numbers: the single header line is 51 characters, plus a two-character
                // line break gives a 53-character rule.
                strSmicolonString = strSmicolonString.PadRight(sbr.Length, '-');
                sbr.Append(strSmicolonString);
                sbr.AppendLine();
                foreach (Curve curve in CurrDoc.Curves.Where(c => c.CurveType == CURVE_TYPE.HEC1_TIME_AREA || c.CurveType == CURVE_TYPE.HEC1_UNIT_HYDROGRAPH || c.CurveType == CURVE_TYPE.HEC1_MARICOPA_COUNTY))
                {
                    sbr.AppendFormat("  {0, -16}", curve.Label);
                    // The type column holds the string StringEnum associates with the CurveType
                    // value, not the enum name.
                    sbr.AppendFormat(" {0, -10}", StringEnum.GetStringValue(curve.CurveType));
                    if (curve.CurveData != null)
                    {
                        // Only the first point's row carries the type. Worked example: a curve
                        // with three points writes "label type x0 y0", then two rows of the label,
                        // a blank 10-wide type column, and the x and y values.
                        for (Inttemp = 0; Inttemp < curve.CurveData.Count(); Inttemp++)
                        {
                            if (Inttemp != 0)
                            {
                                sbr.AppendFormat("  {0, -16}", curve.Label);
                                sbr.AppendFormat(" {0, -10}", "");
                            }
                            sbr.AppendFormat(" {0, -10}", curve.CurveData[Inttemp].XCoor);
                            sbr.AppendFormat(" {0, -10}", curve.CurveData[Inttemp].YCoor);
                            sbr.AppendLine();
                        }
                    }
                }
                AInpStreamWriter.WriteLine(sbr);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the SCS dimensionless lag time for each subbasin whose HEC1 data differs from a
        /// default HEC1 instance.
        /// </summary>
        private void WriteDimensionlessHec1(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSemiColon = string.Empty;
            string strSmicolonLine = string.Empty;
            string strSmicolonString = ";;";
            StringBuilder sbr = null;

            string strAinpKinematicFormatSmicolonLine = "{0, -18} {1, -5}";
            string[] strNameSemolon1 = { ";;", "Lag" };
            string[] strNameSemolon2 = { ";;Name", "Time" };

            try
            {
                sbr = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.DIMENSIONLESS_HEC1.ToString(), AInpStreamWriter);
                sbr.AppendFormat(strAinpKinematicFormatSmicolonLine, strNameSemolon1);
                sbr.AppendLine();
                sbr.AppendFormat(strAinpKinematicFormatSmicolonLine, strNameSemolon2);
                sbr.AppendLine();
                // Worked numbers: both header lines are 24 characters, so with two-character line
                // breaks the length is 52 and the rule is padded to 26.
                strSmicolonString = strSmicolonString.PadRight(sbr.Length / 2, '-');
                sbr.Append(strSmicolonString);
                sbr.AppendLine();
                HEC1 hec1Empty = new HEC1();
                foreach (Subbasin subbasin in CurrDoc.Areas)
                {
                    // The comparison uses HEC1's Equals against a freshly constructed instance, so
                    // only subbasins whose HEC1 data differs from it by that definition get a row.
                    if (!subbasin.HEC1.Equals(hec1Empty))
                    {
                        sbr.AppendFormat("  {0, -16}", subbasin.Label);
                        sbr.AppendFormat(" {0, -5}", subbasin.HEC1.SCSDimensionless.LagTime.ToString());
                        sbr.AppendLine();
                    }
                }
                AInpStreamWriter.WriteLine(sbr);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes Snyder parameters for each subbasin whose Snyder data differs from a default
        /// SNYDER instance: lag, peaking coefficient, time-area curve label and a flag.
        /// </summary>
        private void WriteSnyderHec1(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strSemiColon = string.Empty;
            string strSmicolonLine = string.Empty;
            string strSmicolonString = ";;";
            StringBuilder sbr = null;
            int Inttemp = 0;

            string strAinpKinematicFormatSmicolonLine = "{0, -18} {1, -16} {2, -16} {3, -13} {4, -10}";
            string[] strNameSemolon1 = { ";;", "Lag", "Peaking", "Time Area", "HAS Time" };
            string[] strNameSemolon2 = { ";;Name", "Time", "Coeff.", "Curve", "Area Curve" };
            SNYDER snyderEmpty;
            try
            {
                sbr = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.SNYDER_HEC1.ToString(), AInpStreamWriter);
                sbr.AppendFormat(strAinpKinematicFormatSmicolonLine, strNameSemolon1);
                sbr.AppendLine();
                sbr.AppendFormat(strAinpKinematicFormatSmicolonLine, strNameSemolon2);
                sbr.AppendLine();
                // Worked numbers: both header lines are 77 characters, so with two-character line
                // breaks the length is 158 and the rule is padded to 79.
                strSmicolonString = strSmicolonString.PadRight(sbr.Length / 2, '-');
                sbr.Append(strSmicolonString);
                sbr.AppendLine();

                snyderEmpty = new SNYDER();

                foreach (Subbasin subbasin in CurrDoc.Areas)
                {
                    if (!subbasin.HEC1.Snyder.Equals(snyderEmpty))
                    {
                        sbr.AppendFormat("  {0, -16}", subbasin.Label);
                        sbr.AppendFormat(" {0, -16}", subbasin.HEC1.Snyder.StandardLag.ToString());
                        sbr.AppendFormat(" {0, -16}", subbasin.HEC1.Snyder.PeakingCoeff.ToString());
                        // The curve label is looked up by entity handle only when the handle is
                        // positive. Otherwise the column is left out entirely rather than blanked,
                        // so the flag follows the peaking coefficient directly.
                        if (subbasin.HEC1.Snyder.TimeAreaCurveHandle > 0)
                        {
                            sbr.AppendFormat(" {0, -13}", CurrDoc.Curves.GetCurve(CURVE_SEARCH_ON.ON_ENTITY_HANDLE, subbasin.HEC1.Snyder.TimeAreaCurveHandle).Label);
                        }
                        // The flag is written as "1" when IsTimeAreaCurve is true and "0"
                        // otherwise.
                        sbr.AppendFormat(" {0, -10}", subbasin.HEC1.Snyder.IsTimeAreaCurve == true ? "1" : "0");
                        sbr.AppendLine();
                    }
                }
                AInpStreamWriter.WriteLine(sbr);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
