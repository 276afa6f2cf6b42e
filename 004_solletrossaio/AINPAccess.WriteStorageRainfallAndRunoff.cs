/*
 * Writes several sections of a text input file: pipe storage, exfiltration, depth versus volume,
 * rainfall designer, curve numbers, runoff coefficients, and time of concentration. Every method
 * follows the same steps. It writes its section tag straight to the writer, then builds the
 * header, a dashed separator and one fixed-width data row per qualifying object in a single
 * StringBuilder, and finally writes that builder and a blank line. Header lines begin with ";;"
 * and data rows begin with two spaces. Nothing is shared between the methods except the document
 * they read and the StreamWriter they append to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using System.IO;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class AINPAccess
    {        
        /// <summary>
        /// Writes one row per storage shape set on each storage curve, so a single curve can yield
        /// up to three rows: circular pipe, arch pipe and chambers. Each shape is written only when
        /// its data object's hash code is not -1.
        /// </summary>
        private void WritePipeStorage(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string OutString = string.Empty;
            string StaticHeaderInfo = string.Empty;
            string EmptyHeaderRow = ";;";
            System.Text.StringBuilder OutLine = null;
            #region StaticHeaderInfo
            // The first header row has 9 cells and the second has 16, so the two rows are laid out
            // with different column widths. The data rows below use widths close to those of the
            // second row.
            string StaticHeaderColumns = "{0, -29} {1, -6} {2, -9} {3, -36} {4, -6} {5, -11} {6, -6} {7, -6} {8, 1}";
            string DynamicHeaderColumns = "{0, -9} {1, -10} {2, -8} {3, -6} {4, -9} {5, -10} {6, -7} {7, -7} {8, -9} {9, -11}"
                            + "{10, -6} {11, -6} {12, -6} {13, -6} {14, -9} {15, 1}";
            string[] StaticHeaderRow1 = { ";;", "Pipe", "Diameter", "Depth", "Stone", "Additional", "Stone", "Stone", "Stone" };
            string[] StaticHeaderRow2 = { ";;ID", "Pipe Type", "Barrels", "Slope", "/Rise", "Increment", "Length", "Header", "Span", "Base"
                            , "Width","Fill", "Cover", "Voids", "Chambers", "Type"};
            #endregion
            try
            {
                OutLine = new System.Text.StringBuilder();
                // The section tag goes to the writer at once. The rest is held in OutLine until
                // the end, so an exception in the loop leaves the tag in the file without the rows
                // after it.
                WriteSectionTag(Autodesk.SOLLETRO.SSA.IO.AINP.AINP_SECTIONS.PIPESTORAGE.ToString(), AInpStreamWriter);
                OutLine.AppendFormat(StaticHeaderColumns, StaticHeaderRow1);
                OutLine.AppendLine();
                OutLine.AppendFormat(DynamicHeaderColumns, StaticHeaderRow2);
                OutLine.AppendLine();
                EmptyHeaderRow = EmptyHeaderRow.PadRight(OutLine.Length / 2, '-');
                OutLine.Append(EmptyHeaderRow);
                OutLine.AppendLine();
                // foreach casts each returned curve to StorageCurve, so an element of another type
                // throws InvalidCastException.
                foreach (StorageCurve CurrCrv in CurrDoc.Curves.GetCurveByType(CURVE_TYPE.STORAGE))
                {
                    // Circular pipe row: the Diameter/Rise column holds the diameter, and the Span
                    // column is fixed at "0".
                    if (CurrCrv.UnderGroundPipeData.GetHashCode() != -1)
                    {
                        OutLine.AppendFormat("  {0, -9}", (CurrCrv as Autodesk.SOLLETRO.Data.SOLLETROObject).Label);
                        OutLine.AppendFormat(" {0, -10}", STORAGE_PIPE_TYPE.CIRCULAR.ToString());
                        OutLine.AppendFormat(" {0, -8}", Convert.ToString(CurrCrv.UnderGroundPipeData.Barrels));          
                        // The slope column is not taken from the data. Circular and arch rows
                        // always carry "0.02" here.
                        OutLine.AppendFormat(" {0, -6}", "0.02");
                        OutLine.AppendFormat(" {0, -9}", Convert.ToString(CurrCrv.UnderGroundPipeData.Diameter));
                        OutLine.AppendFormat(" {0, -10}", Convert.ToString(CurrCrv.UnderGroundPipeData.DepthIncrement));
                        OutLine.AppendFormat(" {0, -7}", Convert.ToString(CurrCrv.UnderGroundPipeData.Length));
                        OutLine.AppendFormat(" {0, -7}", CurrCrv.UnderGroundPipeData.IsIncludeHeaders ? "YES" : "NO");
                        OutLine.AppendFormat(" {0, -9}", "0");
                        OutLine.AppendFormat(" {0, -11}", Convert.ToString(CurrCrv.UnderGroundPipeData. StoneBase));
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString(CurrCrv.UnderGroundPipeData.AdditionalWidth));
                        OutLine.AppendFormat("  {0, -6}", CurrCrv.UnderGroundPipeData.IsStoneFill ? "YES" : "NO");
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString(CurrCrv.UnderGroundPipeData.StoneCover));
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString(CurrCrv.UnderGroundPipeData.StoneVoids));
                        // Circular and arch rows always report one chamber and the type "NONE".
                        // Only the chambers row fills these two columns from data.
                        OutLine.AppendFormat(" {0, -9}", Convert.ToString("1"));
                        OutLine.AppendFormat(" {0, 1}", Convert.ToString("NONE"));
                        OutLine.AppendLine();
                     }
                    // Arch pipe row: Rise goes in the Diameter/Rise column and Span gets its own
                    // column. The other columns match the circular row.
                    if (CurrCrv.UnderGroundArchPipeData.GetHashCode() != -1)
                    {
                        OutLine.AppendFormat("  {0, -9}", (CurrCrv as Autodesk.SOLLETRO.Data.SOLLETROObject).Label);
                        OutLine.AppendFormat(" {0, -10}", STORAGE_PIPE_TYPE.ARC.ToString());
                        OutLine.AppendFormat(" {0, -8}", Convert.ToString(CurrCrv.UnderGroundArchPipeData.Barrels));
                        OutLine.AppendFormat(" {0, -6}", "0.02");
                        OutLine.AppendFormat(" {0, -9}", Convert.ToString(CurrCrv.UnderGroundArchPipeData.Rise));
                        OutLine.AppendFormat(" {0, -10}", Convert.ToString(CurrCrv.UnderGroundArchPipeData.DepthIncrement));
                        OutLine.AppendFormat(" {0, -7}", Convert.ToString(CurrCrv.UnderGroundArchPipeData.Length));
                        OutLine.AppendFormat(" {0, -7}", CurrCrv.UnderGroundArchPipeData.IsIncludeHeaders ? "YES" : "NO");
                        OutLine.AppendFormat(" {0, -9}", Convert.ToString(CurrCrv.UnderGroundArchPipeData.Span));
                        OutLine.AppendFormat(" {0, -11}", Convert.ToString(CurrCrv.UnderGroundArchPipeData.StoneBase));
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString(CurrCrv.UnderGroundArchPipeData.AdditionalWidth));
                        OutLine.AppendFormat("  {0, -6}", CurrCrv.UnderGroundArchPipeData.IsStoneFill ? "YES" : "NO");
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString(CurrCrv.UnderGroundArchPipeData.StoneCover));
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString(CurrCrv.UnderGroundArchPipeData.StoneVoids));
                        OutLine.AppendFormat(" {0, -9}", Convert.ToString("1"));
                        OutLine.AppendFormat(" {0, 1}", Convert.ToString("NONE"));
                        OutLine.AppendLine();
                    }
                    // The chambers row has no barrels, slope, diameter or depth increment, so it
                    // writes "0" in each of them. Its header flag is always "NO".
                    if (CurrCrv.StorageChambersData.GetHashCode() != -1)
                    {
                        OutLine.AppendFormat("  {0, -9}", (CurrCrv as Autodesk.SOLLETRO.Data.SOLLETROObject).Label);
                        OutLine.AppendFormat(" {0, -10}", STORAGE_PIPE_TYPE.CHAMBERS.ToString());
                        OutLine.AppendFormat(" {0, -8}", Convert.ToString("0"));
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString("0"));
                        OutLine.AppendFormat(" {0, -9}", Convert.ToString("0"));
                        OutLine.AppendFormat(" {0, -10}", Convert.ToString("0"));
                        OutLine.AppendFormat(" {0, -7}", Convert.ToString(CurrCrv.StorageChambersData.Length));
                        OutLine.AppendFormat(" {0, -7}", "NO");
                        OutLine.AppendFormat(" {0, -9}", "0");
                        OutLine.AppendFormat(" {0, -11}", Convert.ToString(CurrCrv.StorageChambersData.StoneBase));
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString(CurrCrv.StorageChambersData.AdditionalWidth));
                        OutLine.AppendFormat("  {0, -6}", CurrCrv.StorageChambersData.IsStoneFill ? "YES" : "NO");
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString(CurrCrv.StorageChambersData.StoneCover));
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString(CurrCrv.StorageChambersData.StoneVoids));
                        // NumChambers and Type fill the last two columns, which the pipe rows
                        // leave at "1" and "NONE".
                        OutLine.AppendFormat(" {0, -9}", Convert.ToString(CurrCrv.StorageChambersData.NumChambers));
                        OutLine.AppendFormat(" {0, 1}", Convert.ToString(CurrCrv.StorageChambersData.Type));
                        OutLine.AppendLine();
                   }
                   }
                // The header, separator and all rows go out in one write, followed by a blank line
                // that ends the section.
                AInpStreamWriter.WriteLine(OutLine);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                // Rethrows the caught exception unchanged, with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Writes one exfiltration row per storage node whose ExfiltrationRate hash code is not -1.
        /// The row holds the node's label, the exfiltration mode, the depth, and the maximum rate,
        /// minimum rate and decay constant in columns A, B and C.
        /// </summary>
        private void WriteExfiltration(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            Autodesk.SOLLETRO.Data.Nodes StoreNodes = null;
            string OutString = string.Empty;
            string TempString = string.Empty;
            string EmptyHeaderRow = ";;";
            string ExfiltrationType = string.Empty;
            System.Text.StringBuilder OutLine = null;
            string StaticHeaderColumns = "{0, -12} {1, -16} {2, -10} {3, -10} {4, -10} {5, 1}";
            string[] StaticHeaderRow = { ";;Name", "Type", "Depth", "A", "B", "C" };
            try
            {
                // Only nodes of type STORAGE are fetched. The foreach then casts each one to
                // StorageNode.
                StoreNodes = CurrDoc.Nodes.SearchNodes(Autodesk.SOLLETRO.Data.NODE_SEARCH_ON.ON_NODE_TYPE, Autodesk.SOLLETRO.Data.NODE_TYPE.STORAGE);
                OutLine = new System.Text.StringBuilder();
                WriteSectionTag(Autodesk.SOLLETRO.SSA.IO.AINP.AINP_SECTIONS.EXFILTRATION.ToString(), AInpStreamWriter);
                OutLine.AppendFormat(StaticHeaderColumns, StaticHeaderRow);
                OutLine.AppendLine();
                // Unlike the pipe storage section, the dash line here matches the full length of
                // the single header row plus its line break.
                EmptyHeaderRow = EmptyHeaderRow.PadRight(OutLine.Length, '-');
                OutLine.Append(EmptyHeaderRow);
                OutLine.AppendLine();
                foreach (StorageNode CurrSNode in StoreNodes)
                {
                    if (CurrSNode.ExfiltrationRate.GetHashCode() != -1)
                    {
                        OutLine.AppendFormat("  {0, -12}", (CurrSNode as Autodesk.SOLLETRO.Data.SOLLETROObject).Label);
                        // Maps the node's enum to the keywords written in the file:
                        // ABOVE_ELEVATION is written as "ABOVE_DEPTH", AT_ALL_ELEVATIONS as
                        // "ABOVE_ALL", and NO_EXFILTRATION unchanged.
                        if (CurrSNode.ExfiltrationType == EXFILTRATION_TYPE.ABOVE_ELEVATION)
                        {
                            ExfiltrationType = "ABOVE_DEPTH";
                        }
                        else if (CurrSNode.ExfiltrationType == EXFILTRATION_TYPE.AT_ALL_ELEVATIONS)
                        {
                            ExfiltrationType = "ABOVE_ALL";
                        }
                        else if (CurrSNode.ExfiltrationType == EXFILTRATION_TYPE.NO_EXFILTRATION)
                        {
                            ExfiltrationType = "NO_EXFILTRATION";
                        }
                        OutLine.AppendFormat(" {0, -16}", ExfiltrationType);
                        // The Depth column is filled from ExfilrationAboveElevation.
                        OutLine.AppendFormat(" {0, -10}", Convert.ToString(CurrSNode.ExfilrationAboveElevation));
                        // Column A takes the maximum rate and column B the minimum rate, in that
                        // order.
                        OutLine.AppendFormat(" {0, -10}", Convert.ToString(CurrSNode.ExfiltrationRate. MaxExfiltrationRate));
                        OutLine.AppendFormat(" {0, -10}", Convert.ToString(CurrSNode.ExfiltrationRate. MinExfiltrationRate));
                        OutLine.AppendFormat(" {0, 1}",Convert.ToString(CurrSNode.ExfiltrationRate.DecayConstant));
                        OutLine.AppendLine();
                     }
                }
                AInpStreamWriter.WriteLine(OutLine);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Writes each storage curve's depth–volume table, one line per data point, for curves
        /// whose StorageVolumeData hash code is not -1.
        /// </summary>
        private void WriteDepthVsVolume(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            List<Curve> Curves = null;
            string OutString = string.Empty;
            string TempString = string.Empty;
            string EmptyHeaderRow = ";;";
            System.Text.StringBuilder OutLine = null;
            int i=0;
            // The header names a Tab Index column, but no row below writes a value for it.
            string StaticHeaderColumns = "{0, -18} {1, -10} {2, -8} {3, -13} {4, -8} {5, 1} ";
            string[] StaticHeaderRow = { ";;Name", "Area", "Depth", "Volume", "Type", "Tab Index" };
            try
            {
                Curves = CurrDoc.Curves.GetCurveByType(CURVE_TYPE.STORAGE);
                OutLine = new System.Text.StringBuilder();
                WriteSectionTag(Autodesk.SOLLETRO.SSA.IO.AINP.AINP_SECTIONS.DEPTHVSVOLUME.ToString(), AInpStreamWriter);
                OutLine.AppendFormat(StaticHeaderColumns, StaticHeaderRow);
                OutLine.AppendLine();
                EmptyHeaderRow = EmptyHeaderRow.PadRight(OutLine.Length, '-');
                OutLine.Append(EmptyHeaderRow);
                OutLine.AppendLine();
                foreach (StorageCurve CurrCrv in Curves)
                {
                    if (CurrCrv.StorageVolumeData.GetHashCode() != -1)
                    {
                        // The label is repeated on every point's line, so the lines of one curve
                        // can be grouped by that first token.
                        for (i = 0; i < CurrCrv.StorageVolumeData.Data.Count(); i++)                       
                        {
                            OutLine.AppendFormat("  {0, -16}", (CurrCrv as Autodesk.SOLLETRO.Data.SOLLETROObject).Label);
                            if (i == 0) // the first row of a curve holds its area and type; the reader takes 3 tokens as a further row
                                OutLine.AppendFormat("  {0, -10}", Convert.ToString(CurrCrv.StorageVolumeData.IntialArea));
                            // XCoor is written as the depth and YCoor as the volume.
                            OutLine.AppendFormat("  {0, -8}", Convert.ToString(CurrCrv.StorageVolumeData.Data[i].XCoor));
                            OutLine.AppendFormat("  {0, -13}", Convert.ToString(CurrCrv.StorageVolumeData.Data[i].YCoor));
                            // The data type is written only on the first line. For a three-point
                            // curve this gives "label area depth volume type", then two lines of
                            // "label depth volume".
                            if (i == 0)
                                OutLine.AppendFormat("  {0, -8}", Convert.ToString(CurrCrv.StorageDataType));
                            OutLine.AppendLine();

                        }
                    }
                }
                AInpStreamWriter.WriteLine(OutLine);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes one rainfall designer row per time series that has a non-empty rainfall State.
        /// County/state and unit intensity text come from the time series' own methods, which
        /// append directly into the shared builder.
        /// </summary>
        private void WriteRainFallDesigner(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string OutString = string.Empty;
            string StaticHeaderInfo = string.Empty;
            string EmptyHeaderRow = ";;";
            System.Text.StringBuilder OutLine = null;
            #region StaticHeaderInfo
            string StaticHeaderColumns = "{0, -12} {1, -13} {2, -22} {3, -21} {4, -8} {5, -6} {6, -10} {7, -11} {8, -19} {9, -8} {10, -14} ";
            string[] StaticHeaderRow = {";;  ID", "TYPE", "STATE", "COUNTY", "RET.PER", "DEPTH", "INTERVAL", "SERIES", "INTENSITY", "DAY", "STORMDURATION" };
            #endregion
            RAINFALL_DESIGNER_DATA RainTableOut;
            try
            {
                OutLine = new System.Text.StringBuilder();
                WriteSectionTag(Autodesk.SOLLETRO.SSA.IO.AINP.AINP_SECTIONS.GRAINFALLDESIGNER.ToString(), AInpStreamWriter);
                OutLine.AppendFormat(StaticHeaderColumns, StaticHeaderRow);
                OutLine.AppendLine();
                EmptyHeaderRow = EmptyHeaderRow.PadRight(OutLine.Length, '-');
                OutLine.Append(EmptyHeaderRow);
                OutLine.AppendLine();

                foreach (TimeSeries CurrTimeseries in CurrDoc.TimeSeriesList)
                {
                    // Time series without a State are skipped entirely, so they produce no row.
                    if (!string.IsNullOrEmpty(CurrTimeseries.RainfallData.State))
                    {
                        OutLine.AppendFormat("  {0, -12}", (CurrTimeseries as Autodesk.SOLLETRO.Data.SOLLETROObject).Label);
                        // The rainfall type enum is written by name in lower case.
                        OutLine.AppendFormat(" {0, -13}", Convert.ToString(CurrTimeseries.RainfallData.RainfallType).ToLower());
                        RainTableOut = new RAINFALL_DESIGNER_DATA();
                        RainTableOut = CurrTimeseries.RainfallData;
                        // SetCountyState receives OutLine by ref and adds the county and state
                        // columns itself. That is why this call must sit between the type column
                        // and the return period column.
                        CurrTimeseries.SetCountyState(CurrDoc, RainTableOut.State, RainTableOut.County.ToString(), ref OutLine);//ref is used as the result should be shown in the file.
                        // Round-trips the return period through its name to get the enum's
                        // integer. Text that is neither a RETURN_PERIOD name nor a number makes
                        // Enum.Parse throw ArgumentException.
                        int ReturnPeriodValue = (int)Enum.Parse(typeof(RETURN_PERIOD), CurrTimeseries.RainfallData.ReturnPeriod.ToString());
                        // Turns the enum into a number of years, so TWENTY_FIVE_YEAR is written as
                        // 25. A value not listed keeps its underlying enum integer.
                        switch (ReturnPeriodValue)
                        {
                            case ((int)RETURN_PERIOD.ONE_YEAR): ReturnPeriodValue = 1;
                                break;
                            case ((int)RETURN_PERIOD.TWO_YEAR): ReturnPeriodValue = 2;
                                break;
                            case ((int)RETURN_PERIOD.FIVE_YEAR): ReturnPeriodValue = 5;
                                break;
                            case ((int)RETURN_PERIOD.TEN_YEAR): ReturnPeriodValue = 10;
                                break;
                            case ((int)RETURN_PERIOD.TWENTY_FIVE_YEAR): ReturnPeriodValue = 25;
                                break;
                            case ((int)RETURN_PERIOD.FIFITY_YEAR): ReturnPeriodValue = 50;
                                break;
                            case ((int)RETURN_PERIOD.HUNDRED_YEAR): ReturnPeriodValue = 100;
                                break;
                        }
                        OutLine.AppendFormat(" {0, -8}", Convert.ToString(ReturnPeriodValue));
                        OutLine.AppendFormat(" {0, -6}", Convert.ToString(CurrTimeseries.RainfallData.RainfallDepth));
                        // The interval is written as two-digit hours, minutes and seconds. For
                        // example, hour 0, minute 15 and second 0 become "00:15:00".
                        OutLine.AppendFormat(" {0, -10}", CurrTimeseries.RainfallData.DataInterval.Hour.ToString("00") + ":"
                                                        + CurrTimeseries.RainfallData.DataInterval.Minute.ToString("00") + ":"
                                                        + CurrTimeseries.RainfallData.DataInterval.Second.ToString("00"));

                        // Only STANDARD_RAINFALL and USER_DEFINED get a Series value. Any other
                        // type writes nothing in this column, which shifts the columns after it.
                        if (CurrTimeseries.Type == TIMESERIES_TYPE.STANDARD_RAINFALL)
                        {
                            OutLine.AppendFormat(" {0, -11}", "Standard");
                        }
                        else if (CurrTimeseries.Type == TIMESERIES_TYPE.USER_DEFINED)
                        {
                            OutLine.AppendFormat(" {0, -11}", "userDefined");
                        }
                        // SetUnitIntensity appends the Intensity column through the same ref
                        // builder, between Series and Day.
                        CurrTimeseries.SetUnitIntensity(CurrDoc, Convert.ToString(CurrTimeseries.RainfallData.UnitIntensity), ref OutLine);//ref is used as the result should be shown in the file.
                        OutLine.AppendFormat(" {0, -8}", Convert.ToString(CurrTimeseries.RainfallData.StormDays));
                        // Storm duration is written as hours and minutes only, for example
                        // "06:00".
                        OutLine.AppendFormat(" {0, -14}", CurrTimeseries.RainfallData.StormDuration.Hour.ToString("00") + ":"
                                                        + CurrTimeseries.RainfallData.StormDuration.Minute.ToString("00"));
                        OutLine.AppendLine();
                      
                    }
                }
                AInpStreamWriter.WriteLine(OutLine);
                AInpStreamWriter.WriteLine();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// For each subbasin, writes one comment line and one data row per curve number entry. The
        /// comment line carries the entry's description, or ";-" when it is empty.
        /// </summary>
        private void WriteACurveNumber(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string OutString = string.Empty;
            string TempString = string.Empty;
            string EmptyHeaderRow = ";;";
            string CurveNumberDescription = string.Empty;
            System.Text.StringBuilder OutLine = null;
            int i;
            string StaticHeaderColumns = "{0, -19} {1, -22} {2, -13} {3, -17} {4, -14} {5, -7} {6, -7} ";
            string[] StaticHeaderRow = { ";;Name", "Area", "Soil Group", "Curve Number", "Description", "Row", "Column" };
            try
            {
                OutLine = new System.Text.StringBuilder();
                WriteSectionTag(Autodesk.SOLLETRO.SSA.IO.AINP.AINP_SECTIONS.ACURVENUMBER.ToString(), AInpStreamWriter);
                OutLine.AppendFormat(StaticHeaderColumns, StaticHeaderRow);
                OutLine.AppendLine();
                EmptyHeaderRow = EmptyHeaderRow.PadRight(OutLine.Length, '-');
                OutLine.Append(EmptyHeaderRow);
                OutLine.AppendLine();
                foreach (Subbasin CurrSubbasin in CurrDoc.Areas)
                {

                    // Subbasins with a null or empty CurveNumber list produce no lines.
                    if ((CurrSubbasin.CurveNumber!=null)&&(CurrSubbasin.CurveNumber.Count() > 0))
                    {
                        for (i = 0; CurrSubbasin.CurveNumber.Count() > i; i++)
                        {
                            if (CurrSubbasin.CurveNumber[i].Description.Length > 0)
                            {
                                // Spaces become '±' so the description is a single whitespace-free
                                // token in both the comment line and the data row. For example,
                                // "Open space" is written as "Open±space".
                                CurveNumberDescription = CurrSubbasin.CurveNumber[i].Description.Replace(' ', '±');
                                OutLine.AppendFormat("{0, 1}", ";" + CurveNumberDescription);
                                OutLine.AppendLine();
                            }
                            else
                            {
                                // The leading line feed puts an empty line before the ";-" marker.
                                OutLine.AppendFormat("{0, 1}", "\n;-");
                                OutLine.AppendLine();
                            }
                            OutLine.AppendFormat("  {0, -17}", (CurrSubbasin as Autodesk.SOLLETRO.Data.SOLLETROObject).Label);
                            OutLine.AppendFormat(" {0, -22}", Convert.ToString(CurrSubbasin.CurveNumber[i].Area));
                            if (!string.IsNullOrEmpty(CurrSubbasin.CurveNumber[i].SoilGroup))
                            {
                                OutLine.AppendFormat(" {0, -13}", Convert.ToString(CurrSubbasin.CurveNumber[i].SoilGroup));
                            }
                            else
                            {
                                // A missing soil group is written as "-" so the row keeps the same
                                // number of tokens.
                                OutLine.AppendFormat(" {0, -13}", "-");
                            }
                            OutLine.AppendFormat(" {0, -17}", Convert.ToString(CurrSubbasin.CurveNumber[i].CurveNumber));
                            // Uses the same test as the comment line above. Because of that,
                            // CurveNumberDescription here always holds the converted description
                            // of this same entry, not one left over from an earlier entry.
                            if (CurrSubbasin.CurveNumber[i].Description.Length!=0)
                            {
                                OutLine.AppendFormat(" {0, -14}", Convert.ToString(CurveNumberDescription));
                            }
                            else
                            {
                                OutLine.AppendFormat(" {0, -14}", "-");
                            }
                            // Row and Column end the line. Column is padded to 8 although its
                            // header is 7 wide.
                            OutLine.AppendFormat(" {0, -7}", Convert.ToString(CurrSubbasin.CurveNumber[i].Row));
                            OutLine.AppendFormat(" {0, -8}", Convert.ToString(CurrSubbasin.CurveNumber[i].Column));
                            OutLine.AppendLine();
                        }
                    }
                }
                AInpStreamWriter.WriteLine(OutLine);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same layout as the curve number section, but with runoff coefficients. A null
        /// description is handled like an empty one, giving a ";-" comment line and "-" in the
        /// Description column.
        /// </summary>
        private void WriteARunoffCoefficient(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string OutString = string.Empty;
            string TempString = string.Empty;
            string EmptyHeaderRow = ";;";
            System.Text.StringBuilder OutLine = null;
            string CurveNumberDescription = string.Empty;
            int i;
            string StaticHeaderColumns = "{0, -19} {1, -22} {2, -13} {3, -17} {4, -14} {5, -7} {6, -7}";
            string[] StaticHeaderRow = { ";;Name", "Area", "Soil Group", "Runoff Coeff", "Description", "Row", "Column" };
            try
            {
                OutLine = new System.Text.StringBuilder();
                WriteSectionTag(Autodesk.SOLLETRO.SSA.IO.AINP.AINP_SECTIONS.ARUNOFFCOEFF.ToString(), AInpStreamWriter);
                OutLine.AppendFormat(StaticHeaderColumns, StaticHeaderRow);
                OutLine.AppendLine();
                EmptyHeaderRow = EmptyHeaderRow.PadRight(OutLine.Length, '-');
                OutLine.Append(EmptyHeaderRow);
                OutLine.AppendLine();
                foreach (Subbasin CurrSubbasin in CurrDoc.Areas)
                {
                    if ((CurrSubbasin.RunoffCoefficient != null) && (CurrSubbasin.RunoffCoefficient.Count() > 0))
                    {
                         for (i = 0; CurrSubbasin.RunoffCoefficient.Count() > i; i++)
                        {
                            // The null check comes first, because reading Length on a null
                            // description would throw.
                            if (CurrSubbasin.RunoffCoefficient[i].Description != null)
                            {
                                if (CurrSubbasin.RunoffCoefficient[i].Description.Length > 0)
                                {
                                    // Spaces in the description are replaced with '±' so it stays
                                    // one token. The result is kept for the data row below.
                                    CurveNumberDescription = CurrSubbasin.RunoffCoefficient[i].Description.Replace(' ', '±');
                                    OutLine.AppendFormat("{0, 1}", ";" + CurveNumberDescription);
                                    OutLine.AppendLine();
                                }
                                else
                                {
                                    OutLine.AppendFormat("{0, 1}", "\n;-");
                                    OutLine.AppendLine();
                                }
                            }
                            else
                            {
                                OutLine.AppendFormat("{0, 1}", "\n;-");
                                OutLine.AppendLine();

                                }
                            // Adds an empty line between the comment line and the data row, which
                            // the curve number section does not do.
                            OutLine.AppendLine();
                            OutLine.AppendFormat("  {0, -17}", (CurrSubbasin as Autodesk.SOLLETRO.Data.SOLLETROObject).Label);
                            OutLine.AppendFormat(" {0, -22}", Convert.ToString(CurrSubbasin.RunoffCoefficient[i].Area));
                            if (!string.IsNullOrEmpty(CurrSubbasin.RunoffCoefficient[i].SoilGroup))
                            {
                                OutLine.AppendFormat(" {0, -13}", Convert.ToString(CurrSubbasin.RunoffCoefficient[i].SoilGroup));
                            }
                            else
                            {
                                OutLine.AppendFormat(" {0, -13}", "-");
                            }
                            OutLine.AppendFormat(" {0, -17}", Convert.ToString(CurrSubbasin.RunoffCoefficient[i].RunoffCoefficient));
                            // This repeats the null and length tests from above, so
                            // CurveNumberDescription is used only when it was set from this
                            // entry's description.
                            if (CurrSubbasin.RunoffCoefficient[i].Description != null)
                            {
                                if (CurrSubbasin.RunoffCoefficient[i].Description.Length != 0)
                                {
                                    OutLine.AppendFormat(" {0, -14}", CurveNumberDescription);
                                }
                                else
                                {
                                    OutLine.AppendFormat(" {0, -14}", "-");
                                }
                            }
                            else
                            {
                                OutLine.AppendFormat(" {0, -14}", "-");
                            }
                            OutLine.AppendFormat(" {0, -7}", Convert.ToString(CurrSubbasin.RunoffCoefficient[i].Row));
                            OutLine.AppendFormat(" {0, -8}", Convert.ToString(CurrSubbasin.RunoffCoefficient[i].Column));
                            OutLine.AppendLine();

                        }
                    }
                }
                AInpStreamWriter.WriteLine(OutLine);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Writes a time of concentration and weighted value row for each subbasin whose SubArea
        /// differs from a freshly constructed SUBAREA.
        /// </summary>
        private void WriteTOCandCN(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string OutString = string.Empty;
            string TempString = string.Empty;
            string EmptyHeaderRow = ";;";
            System.Text.StringBuilder OutLine = null;
            string StaticHeaderColumns = "{0, -19} {1, -14} {2, -20} {3, -20} {4, -25}";
            string[] StaticHeaderRow = { ";;Name", "TOC", "Wt.CurveNumber", "Wt.RunoffCoeff", "MultipleUserDefTOCOption" };
            try
            {
                OutLine = new System.Text.StringBuilder();
                WriteSectionTag(Autodesk.SOLLETRO.SSA.IO.AINP.AINP_SECTIONS.TOCANDCN.ToString(), AInpStreamWriter);
                OutLine.AppendFormat(StaticHeaderColumns, StaticHeaderRow);
                OutLine.AppendLine();
                EmptyHeaderRow = EmptyHeaderRow.PadRight(OutLine.Length, '-');
                OutLine.Append(EmptyHeaderRow);
                OutLine.AppendLine();
                // A default SUBAREA is the reference value. A subbasin whose SubArea equals it is
                // treated as having nothing to write.
                SUBAREA SubArea=new SUBAREA();
                foreach (Subbasin CurrSubbasin in CurrDoc.Areas)
                {   
                    // Equals compares against that default instance. Subbasins that match it are
                    // left out of the section.
                    if (!(CurrSubbasin.SubArea.Equals(SubArea)))
                    {
                        OutLine.AppendFormat("  {0, -17}", (CurrSubbasin as Autodesk.SOLLETRO.Data.SOLLETROObject).Label);
                        OutLine.AppendFormat(" {0, -14}", Convert.ToString(CurrSubbasin.TimeofConc));
                        OutLine.AppendFormat(" {0, -20}", Convert.ToString(CurrSubbasin.SubArea.WhtCurveNumber));
                        OutLine.AppendFormat(" {0, -20}", Convert.ToString(CurrSubbasin.SubArea.WhtRunoffCoeff));
                        // The last column is "-1" when the time of concentration is user-defined
                        // and "0" otherwise.
                        if (CurrSubbasin.IsUserDefinedTOC == true)
                        {
                            OutLine.AppendFormat(" {0, -14}", "-1");
                        }
                        else
                        {
                            OutLine.AppendFormat(" {0, -14}", "0");
                        }
                        OutLine.AppendLine();
                    }

                }
                // The whole section, with header, separator and rows, is written in one call and
                // closed with a blank line.
                AInpStreamWriter.WriteLine(OutLine);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }
    }
}
