/*
 * Turns an SSADocument's outlet control nodes, evaporation settings, temperature-related climate
 * settings and rain gages into fixed-width text sections of an INP file, written through a
 * StreamWriter the caller supplies. Each writer builds its text in a StringBuilder. When it has
 * data, it first calls WriteSectionTag with the section name, then writes the builder followed by
 * a blank line. The outlet, evaporation and rain gage writers also add header rows, chosen by the
 * shared m_WritingMode field, and a ";;" dashed rule. Curve and time series handles are written as
 * labels looked up in the document's lists, and exceptions are rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.ElementUtils;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Climate;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Directory = System.IO.Directory;
using File = System.IO.File;
using FileStream = System.IO.FileStream;
using FileInfo = System.IO.FileInfo;
using Path = System.IO.Path;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// This class is responsible for write and read INP file.
    /// </summary>    
    public partial class InpAccess
    {   
        #region Private Methods

        #region WriteOutletData
        /// <summary>
        /// Writing OUTLET details in MSM_Inp file
        /// </summary >
        /// <param name="CurrDoc">SSA Domain document passed by the user.</param>
        /// <param name="InpStreamWriter">INP File info. </param>
        /// <returns>Void</returns>
        private void WriteOutlets(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            SOLLETRO.Data.ControlNodes currOutlets = null;
            SSANode fromNode = null;
            SSANode toNode = null;
            string SectionDescription = string.Empty;
            // Starts as ";;", like the header rows, so the padded dashed rule begins with the same
            // marker.
            string strline = ";;";
            StringBuilder sb;
            // strFormat has seven columns for the first header row and strFormat1 has eight for
            // the second, because the second row splits the 21-wide "Qcoeff/" column into two
            // 10-wide columns (10 + 1 + 10 = 21). The 18-wide name column matches the data rows'
            // two leading spaces plus their 16-wide label.
            string strFormat = "{0, -18} {1,-16} {2,-16} {3,-10} {4,-10} {5,-21} {6,-4}";
            string strFormat1 = "{0, -18} {1,-16} {2,-16} {3, -10} {4,-10} {5,-10} {6,-10} {7,-4}";
            // The string arrays bind to AppendFormat's params object[], so each element fills one
            // placeholder. The plain rows are used in DEFAULT mode and the Res_ rows in
            // INPUT_DETAIL mode.
            string[] InputDisplayArg = new string[] { ";;", "Inlet", "Outlet", "Outflow", "Discharge", "Qcoeff/", "Flap"};
            string[] InputDisplayArg1 = new string[] { ";;Name", "Node", "Node", "Height", "Curve", "Qtable.", "Qexpon", "Gate"};
            string[] ResultsDisplayArg = new string[] { ";;", "Res_Inlet", "Res_Outlet", "Res_Outflow", "Res_Discharge.", "Res_Qcoeff/", "Res_Flap"};
            string[] ResultsDisplayArg1 = new string[] { ";;Res_Name", "Res_Node", "Res_Node", "Res_Height", "Res_Curve", "Res_Qtable", "Res_Qexpon", "Res_Gate"};

            try
            {
                sb = new StringBuilder();              
                // SearchNodes is asked for control nodes whose type is OUTLET. When none come
                // back, the method writes nothing at all, not even the section tag.
                currOutlets = CurrDoc.ControlNodes.SearchNodes(CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE, CONTROL_NODE_TYPE.OUTLET);
                if (currOutlets != null && currOutlets.Count > 0)
                {
                    WriteSectionTag(INP.INP_SECTIONS.OUTLETS.ToString(), InpStreamWriter, SectionDescription);
                    // With a mode other than DEFAULT or INPUT_DETAIL, no header rows are added. sb
                    // is then empty, the PadRight below gets width 0, and the rule stays just
                    // ";;".
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            sb.AppendFormat(strFormat, InputDisplayArg);
                            sb.AppendLine();
                            sb.AppendFormat(strFormat1, InputDisplayArg1);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            sb.AppendFormat(strFormat, ResultsDisplayArg);
                            sb.AppendLine();
                            sb.AppendFormat(strFormat1, ResultsDisplayArg1);
                            break;
                    }
                    sb.AppendLine();
                    // In DEFAULT mode each header row is 101 characters, so half the builder's
                    // length makes the rule about one row wide. With two-character line breaks,
                    // for example, the length is 206 and the rule is padded to 103 characters.
                    strline = strline.PadRight(sb.Length / 2, '-');
                    sb.Append(strline);
                    sb.AppendLine();
                    foreach (ControlNode aco in currOutlets)
                    {
                        // The hard cast throws InvalidCastException for a node that is not an
                        // Outlet. The test below skips null entries and outlets whose end nodes
                        // are not SSANode, leaving them out of the section silently.
                        Outlet currOutlet = (Outlet)aco;
                        fromNode = currOutlet.FromNode as SSANode;
                        toNode = currOutlet.ToNode as SSANode;
                        if (currOutlet != null && fromNode != null && toNode != null)
                        {
                            if (currOutlet.Description.Length != 0)
                            {
                                // Every line of a multi-line description gets a leading ";", so
                                // "a\nb" becomes ";a" and ";b" on separate lines above the
                                // outlet's row.
                                sb.Append(";" + currOutlet.Description.Replace("\n", "\n;"));
                                sb.AppendLine();
                            }
                            sb.AppendFormat("  {0,-16}", currOutlet.Label);
                            sb.AppendFormat(" {0,-16} {1,-16}", fromNode.Label, toNode.Label);
                            // The height column is the outlet's invert relative to its inlet
                            // node's invert, e.g. 101.5 - 100.0 gives 1.5. It reads FromNode
                            // directly rather than the cast fromNode.
                            sb.AppendFormat(" {0,-10}", currOutlet.InvertElevation - currOutlet.FromNode.InvertElevation);
                            // The curve type column combines reference and type. Any pairing not
                            // matched by the first three tests, including HEAD_DIFFERENTIAL with
                            // DISCHARGE_FUNCTION, is written as FUNCTIONAL/HEAD.
                            if (currOutlet.Reference == OUTLET_REFERENCE.DEPTH_ABOVE_INLET && currOutlet.Type == OUTLET_TYPE.RATING_CURVE_TABLE)
                            {
                                sb.AppendFormat(" {0,-10}", "TABULAR/DEPTH");
                            }
                            else if (currOutlet.Reference == OUTLET_REFERENCE.HEAD_DIFFERENTIAL && currOutlet.Type == OUTLET_TYPE.RATING_CURVE_TABLE)
                            {
                                sb.AppendFormat(" {0,-10}", "TABULAR/HEAD");
                            }
                            else if (currOutlet.Reference == OUTLET_REFERENCE.DEPTH_ABOVE_INLET && currOutlet.Type == OUTLET_TYPE.DISCHARGE_FUNCTION)
                            {
                                sb.AppendFormat(" {0,-10}", "FUNCTIONAL/DEPTH");
                            }
                            else
                            {
                                sb.AppendFormat(" {0,-10}", "FUNCTIONAL/HEAD");

                            }
                            // A rating-curve outlet fills the 21-wide "Qcoeff/" slot with one
                            // 20-wide label. A discharge-function outlet fills it with a 10-wide
                            // coefficient and a 10-wide exponent, matching the split "Qtable." and
                            // "Qexpon" header.
                            if (currOutlet.Type == OUTLET_TYPE.RATING_CURVE_TABLE)
                            {
                                // A handle of zero or less adds no curve column, so the flap gate
                                // value then follows the curve type directly.
                                if (currOutlet.RatingCurveHandle > 0)
                                {
                                    // The handle is resolved to a label through GetLabelDef over
                                    // the document's curves, with string.Empty passed as the
                                    // fallback.
                                    sb.AppendFormat(" {0,-20}", CurrDoc.Curves.Cast<SOLLETROObject>().GetLabelDef(currOutlet.RatingCurveHandle, string.Empty));
                                }
                            }
                            else if (currOutlet.Type == OUTLET_TYPE.DISCHARGE_FUNCTION)
                            {
                                // The coefficient and exponent columns are added only when
                                // DischargeProps reports a hash code other than -1. Otherwise the
                                // flap gate value follows the curve type directly.
                                if(!(currOutlet.DischargeProps.GetHashCode().Equals(-1)))
                                {
                                    sb.AppendFormat(" {0,-10}", Convert.ToString(currOutlet.DischargeProps.Cofficent));
                                    sb.AppendFormat(" {0,-10}", Convert.ToString(currOutlet.DischargeProps.Exponent));
                                }
                            }
                            // IsFlapGate is written as YES or NO in the last column of the row.
                            sb.AppendFormat(" {0,-4}", currOutlet.IsFlapGate ? "YES" : "NO");
                            sb.AppendLine();
                        }
                    }
                    // WriteLine writes sb.ToString(). Because sb already ends with a line break,
                    // the section is followed by one empty line, and WriteLine("") then adds
                    // another.
                    InpStreamWriter.WriteLine(sb);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                // A bare throw keeps the original stack trace, so callers see the same exception
                // they would see without the try block.
                throw;
            }
        }
        #endregion WriteOutletData

        #region WriteLossData
       /// <summary>
        /// Writes Evaporation data
        /// </summary>
        /// <param name="CurrDoc">Current Domain document</param>
        /// <param name="InpStreamWriter">File to be written</param>
        private void WriteEvaporation(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            Climatology SSAClimate = null;
            string SectionDescription = string.Empty;
            string strline = ";;";
            StringBuilder sb;
            // The evaporation section has a single header row: a 14-wide type column followed by a
            // parameter column.
            const string strFormat = "{0, -14} {1,-10}";
            string[] InputDisplayArg = new string[] { ";;Type", "Parameters" };
            string[] ResultsDisplayArg = new string[] { ";;Res_Type", "Res_Parameters" };

            try
            {
                sb = new StringBuilder();
                SSAClimate = CurrDoc.Climatology;
                // The tag, header and data row are written only when EvaporationData's hash code
                // is not -1. The lines after this block run either way, so a skipped section still
                // leaves a line break and blank lines in the file.
                if (!SSAClimate.EvaporationData.GetHashCode().Equals(-1))
                {
                    WriteSectionTag(INP.INP_SECTIONS.EVAPORATION.ToString(), InpStreamWriter, SectionDescription);
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            sb.AppendFormat(strFormat, InputDisplayArg);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            sb.AppendFormat(strFormat, ResultsDisplayArg);
                            break;
                    }
                    sb.AppendLine();
                    // With only one header row in sb, padding to the full length makes the rule as
                    // wide as that row plus its line break. In DEFAULT mode the row is 14 + 1 + 10
                    // = 25 characters.
                    strline = strline.PadRight(sb.Length, '-');
                    sb.Append(strline);
                    sb.AppendLine();
                    // The type is mapped through its integer value. The EVAPORATION_TYPE name is
                    // parsed back to the enum and cast to int, and that number is parsed as
                    // INP_EVAPORATION_TYPE, whose name is written. The two enums therefore must
                    // share numeric values; a number with no matching INP_EVAPORATION_TYPE member
                    // is written as the number itself.
                    sb.AppendFormat("  {0,-14}", Enum.Parse(typeof(INP.INP_EVAPORATION_TYPE), ((int)Enum.Parse(typeof(EVAPORATION_TYPE), SSAClimate.EvaporationData.Type.ToString())).ToString()).ToString());
                    // After the type, each case writes its parameters: one constant, a time series
                    // label, or twelve monthly values. Any other type value leaves the row with
                    // just the type name.
                    switch ((int)SSAClimate.EvaporationData.Type)
                    {
                        case (int)EVAPORATION_TYPE.CONSTANT:
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.ConstantValue);
                            break;
                        case (int)EVAPORATION_TYPE.TIME_SERIES:
                            // Without a positive time series handle, the row carries the type name
                            // alone.
                            if (SSAClimate.EvaporationData.TimeSeriesHandle > 0)
                            {
                                sb.AppendFormat(" {0, -6}", CurrDoc.TimeSeriesList.Cast<SOLLETROObject>().GetLabelDef(SSAClimate.EvaporationData.TimeSeriesHandle, string.Empty));
                            }
                            break;
                        case (int)EVAPORATION_TYPE.MONTHLY_AVERAGES:
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.JanData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.FebData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.MarData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.AprData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.MayData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.JunData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.JulData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.AugData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.SepData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.OctData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.NovData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.DecData);
                            break;
                        // The external-file case writes the same twelve monthly values as the
                        // monthly-averages case, January through December.
                        case (int)EVAPORATION_TYPE.EXTERNAL_CLIMATE_FILE:
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.JanData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.FebData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.MarData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.AprData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.MayData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.JunData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.JulData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.AugData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.SepData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.OctData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.NovData);
                            sb.AppendFormat(" {0, -6}", SSAClimate.EvaporationData.MonthlyAverages.DecData);
                            break;
                    }
                }
                sb.AppendLine();
                InpStreamWriter.WriteLine(sb);
                InpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes temprature climatology data.
        /// </summary>
        /// <param name="CurrDoc">Current Domain document</param>
        /// <param name="InpStreamWriter">File to be written</param>
        private void WriteTemprature(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            Climatology SSAClimate = null;
            string SectionDescription = string.Empty;
            string[] strdtemp = new string[] { "-" };
            StringBuilder sb;
            int i = 0;
            int j = 0;

            try
            {
                sb = new StringBuilder();
                SSAClimate = CurrDoc.Climatology;
                TEMPRATURE currTemprature = new TEMPRATURE();
                // The section is written only when TempratureData is not equal, by its Equals, to
                // a newly constructed TEMPRATURE. The wind speed, snowmelt and ADC lines sit
                // inside this test, so they are dropped along with the temperature lines, and no
                // blank lines are written either.
                if (!SSAClimate.TempratureData.Equals(currTemprature))
                {
                    WriteSectionTag(INP.INP_SECTIONS.TEMPERATURE.ToString(), InpStreamWriter, SectionDescription);
                    // A TIMESERIES line appears only for a positive handle, with its label
                    // resolved from the document's time series list.
                    if (SSAClimate.TempratureData.TimeSeriesHandle > 0)
                    {
                        sb.AppendFormat("  {0,-13} {1,1}", "TIMESERIES", CurrDoc.TimeSeriesList.Cast<SOLLETROObject>().GetLabelDef(SSAClimate.TempratureData.TimeSeriesHandle, string.Empty));
                        sb.AppendLine();
                    }
                    {
                        // This bare block runs whether or not the time series line was written, so
                        // a FILE line can follow a TIMESERIES line. The path is written only when
                        // it is non-null and non-empty.
                        if (SSAClimate.TempratureData.ExternalClimateFile != null && SSAClimate.TempratureData.ExternalClimateFile.Length != 0)
                        {
                            sb.AppendFormat("  {0,-11}", "FILE");
                            sb.AppendFormat(" {0,1}", SSAClimate.TempratureData.ExternalClimateFile.ToString());
                            sb.AppendLine();
                        }

                        // A WINDSPEED line is written only for monthly averages or an external
                        // climate file. Any other wind speed type adds no WINDSPEED line.
                        if (SSAClimate.WindSpeedData.WindSpeedType == WIND_SPEED_TYPE.MONTHLY_AVERAGES)
                        {
                            sb.AppendFormat("  {0,-11}", "WINDSPEED");
                            sb.AppendFormat(" {0,-11}", "MONTHLY");
                            // January gets an 11-wide column and the later months 4-wide columns.
                            // Widths are minimums, so a longer value is written in full and pushes
                            // the following values right.
                            sb.AppendFormat(" {0,-11}", SSAClimate.WindSpeedData.MonthlyAverages.JanData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.FebData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.MarData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.AprData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.MayData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.JunData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.JulData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.AugData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.SepData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.OctData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.NovData);
                            sb.AppendFormat(" {0,-4}", SSAClimate.WindSpeedData.MonthlyAverages.DecData);
                            sb.AppendLine();
                        }
                        else if (SSAClimate.WindSpeedData.WindSpeedType == WIND_SPEED_TYPE.EXTERNAL_CLIMATE_FILE)
                        {
                            sb.AppendFormat("  {0,-11}", "WINDSPEED");
                            sb.AppendFormat(" {0, 1}", SSAClimate.WindSpeedData.ExternalClimaticFile);
                            sb.AppendLine();                            
                        }
                    }
                    {
                        // Inside the section the SNOWMELT line is always written, with six values
                        // in fixed order: RainSnowTemp, ATIWeight, NativeMeltRatio, ElevAboveMSL,
                        // Latitue and LongituteCorrection.
                        sb.AppendFormat("  {0,-23}", "SNOWMELT");
                        sb.AppendFormat(" {0, -3}", Convert.ToString(SSAClimate.SnowMeltData.RainSnowTemp));
                        sb.AppendFormat(" {0, -4}", Convert.ToString(SSAClimate.SnowMeltData.ATIWeight));
                        sb.AppendFormat(" {0, -4}", Convert.ToString(SSAClimate.SnowMeltData.NativeMeltRatio));
                        sb.AppendFormat(" {0, -4}", Convert.ToString(SSAClimate.SnowMeltData.ElevAboveMSL));
                        sb.AppendFormat(" {0, -4}", Convert.ToString(SSAClimate.SnowMeltData.Latitue));
                        sb.AppendFormat(" {0, -4}", Convert.ToString(SSAClimate.SnowMeltData.LongituteCorrection));
                        sb.AppendLine();
                    }

                    // Each ADC line lists every stored value in index order after its surface
                    // keyword. A null or empty collection writes no line for that surface.
                    if (SSAClimate.ImperviousADCData != null && SSAClimate.ImperviousADCData.Count() > 0)  
                    {
                        sb.AppendFormat("  {0,-11}", "ADC");
                        sb.AppendFormat(" {0, -11}", "IMPERVIOUS");
                        for (i = 0; i < SSAClimate.ImperviousADCData.Count(); i++)
                        {
                            sb.AppendFormat(" {0, -4}", Convert.ToString(SSAClimate.ImperviousADCData[i]));
                        }
                        sb.AppendLine();
                    }

                    if (SSAClimate.PerviousADCData != null && SSAClimate.PerviousADCData.Count() > 0) 
                    {
                        sb.AppendFormat("  {0,-11}", "ADC");
                        sb.AppendFormat(" {0, -11}", "PERVIOUS");
                        for (j = 0; j < SSAClimate.PerviousADCData.Count(); j++)
                        {
                            sb.AppendFormat(" {0, -4}", Convert.ToString(SSAClimate.PerviousADCData[j]));
                        }
                        sb.AppendLine();
                    }
                    // The built text, which ends in a line break, is followed by two blank lines.
                    InpStreamWriter.WriteLine(sb);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }
         }
        #endregion WriteLossData

        #region WriteHydrologyData
        #region WriteRaingageData
       /// <summary>
        /// Writing Rain Gage details in MSM_Inp file
        /// </summary>
        /// <param name="CurrDoc">Current Domain document</param>
        /// <param name="InpStreamWriter">File to be written</param>
        /// <returns>None</returns>
        private void WriteRaingage(SSADocument CurrDoc, StreamWriter InpStreamWriter)
        {
            List<RainGage> currRaingages = null;
            RainGage raingageelement = null;
            string SectionDescription = string.Empty;
            string strline = ";;";
            StringBuilder sb = null;
            double dblFreq = 0;
            string[] strFreq = null;
            TimeSpan tsFreq;
            int i = 0;
            int j = 0;
            // One eight-column format serves both header rows. As in the outlet section, the
            // dashed rule is padded to half the builder's length.
            string strraingageFormat = "{0, -18} {1,-9} {2,-6} {3,-6} {4,-10} {5,-16} {6,-10} {7,-5}";
            string[] InputDisplayArg = new string[] { ";;", "Rain", "Recd.", "Snow", "Data", "Source", "Station", "Rain"};
            string[] InputDisplayArg1 = new string[] { ";;Name", "Type", "Freq.", "Catch", "Source", "Name", "ID", "Units"};
            string[] ResultsDisplayArg = new string[] { ";;", "Res_Rain", "Res_Recd.", "Res_Snow", "Res_Data", "Res_Source", "Res_Station", "Res_Rain" };
            string[] ResultsDisplayArg1 = new string[] { ";;Res_Name", "Res_Type", "Res_Freq.", "Res_Catch", "Res_Source", "Res_Name", "Res_ID", "Res_Units" };
            try
            {
                sb = new StringBuilder();                               
                // A null or empty RainGages list writes nothing, not even the section tag.
                if (CurrDoc.RainGages != null && CurrDoc.RainGages.Count() > 0)
                {
                    WriteSectionTag(INP.INP_SECTIONS.RAINGAGES.ToString(), InpStreamWriter, SectionDescription);
                    switch (m_WritingMode)
                    {
                        case INP.WRITING_MODE.DEFAULT:
                            sb.AppendFormat(strraingageFormat, InputDisplayArg);
                            sb.AppendLine();
                            sb.AppendFormat(strraingageFormat, InputDisplayArg1);
                            break;
                        case INP.WRITING_MODE.INPUT_DETAIL:
                            sb.AppendFormat(strraingageFormat, ResultsDisplayArg);
                            sb.AppendLine();
                            sb.AppendFormat(strraingageFormat, ResultsDisplayArg1);
                            break;
                    }
                    sb.AppendLine();
                    strline = strline.PadRight(sb.Length / 2, '-');
                    sb.Append(strline);
                    sb.AppendLine();
                    // Gages are read by index, and Count() is evaluated again on each pass.
                    for (i = 0; i < CurrDoc.RainGages.Count(); i++)
                    {
                        raingageelement = (CurrDoc.RainGages)[i];
                        if (raingageelement.Description.Length > 0)
                        {
                            sb.Append(";" + raingageelement.Description.Replace("\n", "\n;"));
                            sb.AppendLine();
                        }
                        // Degree signs are removed from the label before it is padded to 16
                        // characters.
                        sb.AppendFormat("  {0, -16}", raingageelement.Label.Replace("°", ""));
                        sb.AppendFormat(" {0, -10}", raingageelement.RainDataType);
                        // Record frequency is written as hours:minutes from TotalHours. For 1.25
                        // hours the text "1.25" splits into "1" and "25". The fraction 0.25 hours
                        // becomes 15 minutes, giving "1:15". Whole hours use a two-digit hour, so
                        // 2 hours gives "02:00", while fractional values keep the hour unpadded.
                        dblFreq = raingageelement.RecordFrequency.TotalHours;


                        // InvariantCulture makes the decimal separator a period whatever the
                        // current culture, which the split on '.' depends on.
                        if (dblFreq.ToString(CultureInfo.InvariantCulture).Contains('.'))
                        {
                            strFreq = dblFreq.ToString(CultureInfo.InvariantCulture).Split('.');
                            if (strFreq[1].Length > 2)
                            {
                                tsFreq = TimeSpan.FromHours(Convert.ToDouble("0." + strFreq[1], CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                tsFreq = TimeSpan.FromHours(Convert.ToDouble("0." + strFreq[1], CultureInfo.InvariantCulture));
                            }
                            // Only the minutes component of the fraction is kept; any seconds in
                            // tsFreq are not written.
                            sb.AppendFormat(" {0, -6}", strFreq[0].ToString() + ":" + tsFreq.Minutes.ToString("00"));
                        }
                        else
                        {
                            sb.AppendFormat(" {0, -6}", dblFreq.ToString("00") + ":00");
                        }

                        sb.AppendFormat(" {0, -6}", Convert.ToString(raingageelement.SnowCorrectionFactor));
                        // EXTERNAL_FILE is written as "FILE"; every other source type is written
                        // by its enum name.
                        if (raingageelement.DataSourceType == RAIN_DATA_SOURCE.EXTERNAL_FILE)
                        {
                            sb.AppendFormat(" {0, -10}", "FILE");
                        }
                        else
                        {
                            sb.AppendFormat(" {0, -10}", Convert.ToString(raingageelement.DataSourceType));
                        }

                        // The source name column holds a time series label when the source is
                        // TIMESERIES and the handle is positive, or the external path when that is
                        // set. Otherwise no column is added.
                        if (raingageelement.DataSourceType == RAIN_DATA_SOURCE.TIMESERIES)
                        {
                            if (raingageelement.TimeSeriesHandle > 0)
                            {
                                sb.AppendFormat(" {0, 1}", CurrDoc.TimeSeriesList.Cast<SOLLETROObject>().GetLabelDef(raingageelement.TimeSeriesHandle, string.Empty));
                            }
                        }
                        else if (raingageelement.DataSourceType == RAIN_DATA_SOURCE.EXTERNAL_FILE)
                        {
                            if (raingageelement.ExternalFilePath != null)
                            {
                                sb.AppendFormat(" {0, 1}", raingageelement.ExternalFilePath);
                            }
                        }
                        // A station id of "*" becomes a blank 10-wide column, so the units column
                        // that may follow keeps its place.
                        if (raingageelement.StationId != "*")
                        {
                            sb.AppendFormat(" {0, -10}", Convert.ToString(raingageelement.StationId));
                        }
                        else
                        {
                            sb.AppendFormat(" {0, -10}", string.Empty);
                        }
                        // Rain units are appended only for external-file gages, as the last column
                        // of the row.
                        if (raingageelement.DataSourceType == RAIN_DATA_SOURCE.EXTERNAL_FILE)
                        {
                            sb.AppendFormat(" {0, -5}", raingageelement.RainUnits);
                        }
                        sb.AppendLine();
                    }
                    InpStreamWriter.WriteLine(sb);
                    InpStreamWriter.WriteLine("");
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion WriteRaingageData
        #endregion WriteHydrologyData
        #endregion Private Methods
    }
}
