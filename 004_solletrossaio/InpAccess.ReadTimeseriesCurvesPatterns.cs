/*
 * Turns the lines of input-file sections into time series, curves, patterns and rain gages in the
 * given SSADocument. Each method splits every line on spaces and builds its objects. Each object
 * gets a handle from CurrDoc.GetNextHandle. The objects go into a temporary list that is appended
 * to the document's list only after the loop finishes. In the time series, curve and pattern
 * importers, consecutive lines that share a first token become one object, which is closed when
 * the token changes. ImportRaingages links gages by label to series already in
 * CurrDoc.TimeSeriesList, so ImportTimeSeries must run first for those links to resolve.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;



using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.IO.INP;

using CURVE_TYPE = Autodesk.SOLLETRO.SSA.Data.CURVE_TYPE;
using Node = Autodesk.SOLLETRO.Data.Node;
using PATTERN_TYPE = Autodesk.SOLLETRO.SSA.Data.PATTERN_TYPE;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// InpAccess class imports data from .inp file to current existing document.
    /// </summary>
    public partial class InpAccess
    {
        #region private methods

        /// <summary>
        /// Groups consecutive lines whose first token matches without regard to case into one
        /// TimeSeries, with each line adding one data point. Non-consecutive lines with the same
        /// name start a second series. A four-token line carries a date column. Any other non-empty
        /// line is read as name, time, value, so a line with fewer than three tokens makes an index
        /// read throw.
        /// </summary>
        private void ImportTimeSeries(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            TimeSeries CurrTimeSeries = null;
            TimeSeriesList TempTimeSeriesList = null;
            string[] delimiters = new string[] { " " };
            string[] CurrLineStringArray = null;
            string SeriesName = string.Empty;
            string CurrSeriesName = string.Empty;
            // Token count that marks a line as name, date, time, value.
            int TimeSeriesCount = 4;
            // Counts data lines processed so far; a non-zero value means a series is pending and
            // must be stored before a new one starts.
            int count = 0;
            double TsDateTime = 0.0;
            try
            {
                TempTimeSeriesList = new TimeSeriesList();
                foreach (var item in ListData)
                {
                    //Getting the string array from the existing string array.
                    CurrLineStringArray = item.Line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    if (CurrLineStringArray.Length > 0)
                    {
                        //Creates a new object if the parsing string is different or if it is the first time
                        if (CurrLineStringArray[0].ToUpper() != SeriesName.ToUpper())
                        {
                            // On the very first line there is no pending series, so nothing is
                            // stored.
                            if (count != 0)
                            {
                                TempTimeSeriesList.Add(CurrTimeSeries);
                            }
                            CurrTimeSeries = new TimeSeries();
                            CurrTimeSeries.Description = item.Description;
                            CurrTimeSeries.EntityHandle = CurrDoc.GetNextHandle();
                            // Later lines are compared against this name, case-insensitively.
                            SeriesName = CurrLineStringArray[0].ToString();
                        }
                        //Assign TimeSeries Values to corresponding class properties.
                        TIMESERIES_DATA CurrTSData = new TIMESERIES_DATA();

                        // Four tokens are read through TIMESERIES_PROPERTIES indices as label,
                        // date, time and value.
                        if (CurrLineStringArray.Length == TimeSeriesCount)
                        {
                            CurrTimeSeries.Label = Convert.ToString(CurrLineStringArray[(int)TIMESERIES_PROPERTIES.TIMESERIES_LABEL]);
                            // The invariant culture makes the date parse the same whatever the
                            // machine's regional settings.
                            CurrTSData.Date = Convert.ToDateTime(CurrLineStringArray[(int)TIMESERIES_PROPERTIES.TIMESERIES_DATE], System.Globalization.CultureInfo.InvariantCulture);
                            TimeSpan CurrTimeSpan = new TimeSpan();

                            // A time without a colon is taken as decimal hours, so "2.5" gives 2
                            // hours 30 minutes.
                            if (!CurrLineStringArray[2].Contains(":"))
                                CurrTimeSpan = TimeSpan.FromHours(CurrLineStringArray[(int)TIMESERIES_PROPERTIES.TIMESERIES_TIME].ToDoubleDef(0.0));
                            else
                            {
                                string[] splitTimeStrings = CurrLineStringArray[2].Split(':');
                                // Each part is converted to hours and summed: "1:30:36" gives 1 +
                                // 30/60 + 36/3600 = 1.51 hours. A time with any other number of
                                // colon parts leaves a zero TimeSpan.
                                if (splitTimeStrings.Length == 3)
                                {
                                    splitTimeStrings[2] = Convert.ToString(splitTimeStrings[2].ToDoubleDef(0.0) / 3600);
                                    splitTimeStrings[1] = Convert.ToString(splitTimeStrings[1].ToDoubleDef(0.0) / 60);
                                    TsDateTime = splitTimeStrings[0].ToDoubleDef(0.0) + splitTimeStrings[1].ToDoubleDef(0.0) + splitTimeStrings[2].ToDoubleDef(0.0);
                                    CurrTimeSpan = TimeSpan.FromHours(TsDateTime);
                                }
                                else if (splitTimeStrings.Length == 2)
                                {
                                    splitTimeStrings[0] = Convert.ToString(splitTimeStrings[0].ToDoubleDef(0.0));
                                    splitTimeStrings[1] = Convert.ToString(splitTimeStrings[1].ToDoubleDef(0.0) / 60);
                                    TsDateTime = splitTimeStrings[0].ToDoubleDef(0.0) + splitTimeStrings[1].ToDoubleDef(0.0);
                                    CurrTimeSpan = TimeSpan.FromHours(TsDateTime);
                                }
                            }
                            CurrTSData.Time = CurrTimeSpan;

                            CurrTSData.Value = CurrLineStringArray[(int)TIMESERIES_PROPERTIES.TIMESERIES_VALUE].ToDoubleDef(0.0);
                        }
                        else
                        {
                            // Three-token line: name, time, value. Date keeps its default because
                            // no date column is present.
                            CurrTimeSeries.Label = Convert.ToString(CurrLineStringArray[0]);

                            TimeSpan CurrTimeSpan = new TimeSpan();
                            // Same conversion of time text to hours as in the four-token branch,
                            // reading index 1 instead.
                            if (!CurrLineStringArray[1].Contains(":"))
                                CurrTimeSpan = TimeSpan.FromHours(CurrLineStringArray[1].ToDoubleDef(0.0));
                            else
                            {
                                string[] splitTimeStrings = CurrLineStringArray[1].Split(':');
                                if (splitTimeStrings.Length == 3)
                                {
                                    splitTimeStrings[2] = Convert.ToString(splitTimeStrings[2].ToDoubleDef(0.0) / 3600);
                                    splitTimeStrings[1] = Convert.ToString(splitTimeStrings[1].ToDoubleDef(0.0) / 60);
                                    TsDateTime = splitTimeStrings[0].ToDoubleDef(0.0) + splitTimeStrings[1].ToDoubleDef(0.0) + splitTimeStrings[2].ToDoubleDef(0.0);
                                    CurrTimeSpan = TimeSpan.FromHours(TsDateTime);
                                }
                                else if (splitTimeStrings.Length == 2)
                                {
                                    splitTimeStrings[0] = Convert.ToString(splitTimeStrings[0].ToDoubleDef(0.0));
                                    splitTimeStrings[1] = Convert.ToString(splitTimeStrings[1].ToDoubleDef(0.0) / 60);
                                    TsDateTime = splitTimeStrings[0].ToDoubleDef(0.0) + splitTimeStrings[1].ToDoubleDef(0.0);
                                    CurrTimeSpan = TimeSpan.FromHours(TsDateTime);
                                }
                            }
                            CurrTSData.Time = CurrTimeSpan;

                            CurrTSData.Value = CurrLineStringArray[2].ToDoubleDef(0.0);
                        }
                        // The point is added to whichever series is current, whether new or
                        // continued.
                        CurrTimeSeries.Data.Add(CurrTSData);
                        count++;
                    }
                }
                // The last series is never followed by a name change, so it is stored here; it is
                // still null if every line was empty.
                if (CurrTimeSeries != null)
                {
                    TempTimeSeriesList.Add(CurrTimeSeries);
                }
                if (TempTimeSeriesList.Count > 0)
                {
                    // The document list grows in one step, so a parse exception earlier leaves
                    // CurrDoc.TimeSeriesList without any of this section's series.
                    CurrDoc.TimeSeriesList.AddRange(TempTimeSeriesList);
                }
            }
            catch
            {
                // The rethrow passes the original exception to the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Groups consecutive lines whose first token matches exactly, case included, into one
        /// curve of x/y points. The curve's kind is taken from the type column of its first line,
        /// and storage curves get the StorageCurve subclass. A type token that is not a name in
        /// INPCURVE_TYPE makes Enum.Parse throw, and the exception reaches the caller.
        /// </summary>
        private void ImportCurves(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            Curve CurrCurve = null;
            string[] delimiters = new string[] { " " };
            string[] CurrLineStringArray = null;
            string CurvesName = string.Empty;
            Curves TempCurvesList = null;
            // Token count that marks a line as name, type, x, y.
            int CurveParametersCount = 4;

            Point3d tempPoint3d = null;
            VertexIterator tempIterator = null;
            // Here every list item is counted, empty lines included.
            int count = 0;
            int CurveType = 0;
            CURVE_TYPE Curvevalue = CURVE_TYPE.UNDEFINED;
            try
            {
                TempCurvesList = new Curves();
                foreach (var item in ListData)
                {
                    //Getting the string array from the existing string array.
                    CurrLineStringArray = item.Line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    if (CurrLineStringArray.Length > 0)
                    {
                        //Creates a new object if the parsing string is different or if it is the first time
                        if (CurrLineStringArray[0] != CurvesName)
                        {
                            //This condition checks if the count is greater than zero. if true adds the curve to 
                            //CurvesList
                            if (count != 0)
                            {
                                TempCurvesList.Add(CurrCurve);
                            }

                            // The upper-cased token is parsed as INPCURVE_TYPE. Its integer is
                            // then parsed back as CURVE_TYPE, so the two enums correspond by
                            // numeric value and not by name.
                            CurveType = (int)Enum.Parse(typeof(INPCURVE_TYPE), CurrLineStringArray[(int)CURVE_PROPERTIES.CURVE_TYPE].ToUpper());
                            Curvevalue = (CURVE_TYPE)Enum.Parse(typeof(CURVE_TYPE), CurveType.ToString());

                            //Creating a storage Type of Curve Object
                            if (Curvevalue == CURVE_TYPE.STORAGE)
                            {
                                // Storage curves need the StorageCurve subclass; every other type
                                // uses the base Curve.
                                CurrCurve = new StorageCurve();
                            }
                            else  //Creates an new Object of Curve
                            {
                                CurrCurve = new Curve();
                            }
                            CurrCurve.Description = item.Description;

                            CurrCurve.EntityHandle = CurrDoc.GetNextHandle();

                            //Assigning and Initializing values to iterators to add to Curve Class object
                            tempIterator = new VertexIterator();

                            //Getting the string for comparing which contents of the list to be added to the new Curve Object 
                            CurvesName = CurrLineStringArray[0].ToString();
                        }

                        tempPoint3d = new Point3d();
                        // Four-token lines also hold the type, which is parsed again and stored on
                        // the curve together with the point.
                        if (CurrLineStringArray.Length == CurveParametersCount)
                        {
                            //Assigning all the correponding values of the enumerator list to the current object
                            CurrCurve.Label = Convert.ToString(CurrLineStringArray[(int)CURVE_PROPERTIES.CURVE_NAME]);
                            CurveType = (int)Enum.Parse(typeof(INPCURVE_TYPE), CurrLineStringArray[(int)CURVE_PROPERTIES.CURVE_TYPE].ToUpper());
                            CurrCurve.CurveType = (CURVE_TYPE)Enum.Parse(typeof(CURVE_TYPE), CurveType.ToString());
                            tempPoint3d.XCoor = CurrLineStringArray[(int)CURVE_PROPERTIES.CURVE_X_COORDINATE].ToDoubleDef(0.0);
                            tempPoint3d.YCoor = CurrLineStringArray[(int)CURVE_PROPERTIES.CURVE_Y_COORDINATE].ToDoubleDef(0.0);
                            tempIterator.Add(tempPoint3d);
                        }
                        else
                        {
                            // Three-token continuation lines give name, x and y.
                            CurrCurve.Label = Convert.ToString(CurrLineStringArray[(int)CURVE_PROPERTIES.CURVE_NAME]);
                            tempPoint3d.XCoor = CurrLineStringArray[1].ToDoubleDef(0.0);
                            tempPoint3d.YCoor = CurrLineStringArray[2].ToDoubleDef(0.0);
                            tempIterator.Add(tempPoint3d);
                        }
                    }
                    // The curve holds a reference to its iterator, so assigning it on every line
                    // keeps CurveData in step with the points gathered so far.
                    CurrCurve.CurveData = tempIterator;
                    count++;
                }

                // Any non-empty input leaves a final curve that no name change has stored, so it
                // is added here.
                if (ListData.Count > 0)
                {
                    TempCurvesList.Add(CurrCurve);
                }
                //Checks if CurvesList count is greater than zero. if true. Adds CurvesList to the Source.Curves List 
                if (TempCurvesList.Count > 0)
                {
                    // The document list changes only after every line has parsed.
                    CurrDoc.Curves.AddRange(TempCurvesList);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Each pattern's first line holds name, type and multipliers, and lines that follow with
        /// the same name give more multipliers. For "P1 MONTHLY 1.0 1.1" then "P1 0.9 0.8", P1 gets
        /// type MONTHLY and multipliers 1.0, 1.1, 0.9, 0.8. An unknown type token makes Enum.Parse
        /// throw.
        /// </summary>
        private void ImportPatterns(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            Pattern CurrPatterns = null;
            PATTERN_TYPE ptype;
            Patterns TempPatternsList = null;
            string[] delimiters = new string[] { " " };
            string[] CurrLineStringArray = null;
            string PatternsName = string.Empty;
            int PropertiesCount = 0;
            int count = 0;
            int i = 0;
            try
            {
                TempPatternsList = new Patterns();
                foreach (var item in ListData)
                {
                    //Getting the string array from the existing string array.
                    CurrLineStringArray = item.Line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    if (CurrLineStringArray.Length > 0)
                    {
                        //Creates a new object if the parsing string is different or if it is the first time
                        if (CurrLineStringArray[0] != PatternsName)
                        {
                            if (count != 0)
                            {
                                TempPatternsList.Add(CurrPatterns);
                            }

                            CurrPatterns = new Pattern();
                            CurrPatterns.Description = item.Description;
                            CurrPatterns.EntityHandle = CurrDoc.GetNextHandle();
                            PatternsName = CurrLineStringArray[0].ToString();

                            // Only the opening line of a pattern is read for the type. Later lines
                            // carry values in that column, so they are not parsed for it.
                            CurrPatterns.Type = (PATTERN_TYPE)Enum.Parse(typeof(PATTERN_TYPE), CurrLineStringArray[(int)PATTERN_PROPERTIES.PROPERTY_TYPE].ToUpper());
                            // Records the opening line's token count so the check below can tell
                            // it apart from continuation lines.
                            PropertiesCount = CurrLineStringArray.Length;
                        }

                        //Getting the Pattern type and comparing with enumerator.
                        ptype = (PATTERN_TYPE)Enum.Parse(typeof(PATTERN_TYPE), CurrPatterns.Type.ToString().ToUpper());

                        // Only the opening line matches here, because PropertiesCount is reset to
                        // zero right after and no non-empty line has zero tokens.
                        if (CurrLineStringArray.Length == PropertiesCount)
                        {
                            CurrPatterns.Label = Convert.ToString(CurrLineStringArray[(int)PATTERN_PROPERTIES.PROPERTY_NAME]);
                            PropertiesCount = 0;

                            switch (ptype)
                            {
                                case PATTERN_TYPE.MONTHLY:
                                    // Multipliers start at index 2, after the name and type
                                    // columns.
                                    for (i = 2; i < CurrLineStringArray.Length; i++)
                                        CurrPatterns.MultiplierData.Add(CurrLineStringArray[i].ToDoubleDef(0.0));
                                    break;
                                case PATTERN_TYPE.DAILY:
                                    for (i = 2; i < CurrLineStringArray.Length; i++)
                                        CurrPatterns.MultiplierData.Add(CurrLineStringArray[i].ToDoubleDef(0.0));
                                    break;
                                case PATTERN_TYPE.HOURLY:
                                    for (i = 2; i < CurrLineStringArray.Length; i++)
                                        CurrPatterns.MultiplierData.Add(CurrLineStringArray[i].ToDoubleDef(0.0));
                                    break;
                                case PATTERN_TYPE.WEEKEND:
                                    for (i = 2; i < CurrLineStringArray.Length; i++)
                                        CurrPatterns.MultiplierData.Add(CurrLineStringArray[i].ToDoubleDef(0.0));
                                    break;
                                // Pattern types not listed here take no multipliers.
                                default:
                                    break;

                            }
                        }
                        else
                        {
                            CurrPatterns.Label = Convert.ToString(CurrLineStringArray[(int)PATTERN_PROPERTIES.PROPERTY_NAME]);
                            switch (ptype)
                            {
                                case PATTERN_TYPE.MONTHLY:
                                    // Continuation lines have no type column, so multipliers start
                                    // at index 1.
                                    for (i = 1; i < CurrLineStringArray.Length; i++)
                                        CurrPatterns.MultiplierData.Add(CurrLineStringArray[i].ToDoubleDef(0.0));
                                    break;
                                case PATTERN_TYPE.DAILY:
                                    for (i = 1; i < CurrLineStringArray.Length; i++)
                                        CurrPatterns.MultiplierData.Add(CurrLineStringArray[i].ToDoubleDef(0.0));
                                    break;
                                case PATTERN_TYPE.HOURLY:
                                    for (i = 1; i < CurrLineStringArray.Length; i++)
                                        CurrPatterns.MultiplierData.Add(CurrLineStringArray[i].ToDoubleDef(0.0));
                                    break;
                                case PATTERN_TYPE.WEEKEND:
                                    for (i = 1; i < CurrLineStringArray.Length; i++)
                                        CurrPatterns.MultiplierData.Add(CurrLineStringArray[i].ToDoubleDef(0.0));
                                    break;
                                default:
                                    break;
                            }
                        }
                        count++;
                    }
                }
                // The final pattern has no following name change, so it is stored after the loop.
                TempPatternsList.Add(CurrPatterns);
                if (TempPatternsList.Count > 0)
                {
                    CurrDoc.Patterns.AddRange(TempPatternsList);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds one rain gage per line, from label, data format, recording frequency, snow catch
        /// factor and data source. Source-specific tokens start at index 5: a file path, station id
        /// and units for an external file, or a series label for a time series. Lines too short to
        /// reach the data source column are skipped.
        /// </summary>
        private void ImportRaingages(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            RainGage CurrRainGages = null;
            RainGages TempRainGagesList = null;
            string[] delimiters = new string[] { " " };
            string[] CurrLineStringArray = null;
            double TsDateTime = 0.0;
            int datasource = 0;
            int j = 0;
            try
            {
                TempRainGagesList = new RainGages();
                foreach (var item in ListData)
                {
                    //Getting the string array from the existing string array.
                    CurrLineStringArray = item.Line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

                    // The DATASOURCE index must exist, or the line is ignored without error.
                    if (CurrLineStringArray.Length > (int)RAINGAGE_PROPERTIES.DATASOURCE)
                    {
                        CurrRainGages = new RainGage();
                        CurrRainGages.Description = item.Description;
                        CurrRainGages.EntityHandle = CurrDoc.GetNextHandle();

                        CurrRainGages.Label = Convert.ToString(CurrLineStringArray[(int)RAINGAGE_PROPERTIES.RAINGAGE_LABEL]);
                        // This token is not upper-cased, so its case must match a RAIN_DATA_FORMAT
                        // name exactly, or Enum.Parse throws.
                        CurrRainGages.RainDataType = (RAIN_DATA_FORMAT)Enum.Parse(typeof(RAIN_DATA_FORMAT), CurrLineStringArray[(int)RAINGAGE_PROPERTIES.TYPE]);
                        TimeSpan CurrTimeSpan = new TimeSpan();

                        // Frequency uses the same conversion to hours as time series times: "0:15"
                        // gives 0.25 hours, which is 15 minutes.
                        if (!CurrLineStringArray[2].Contains(":"))
                            CurrTimeSpan = TimeSpan.FromHours(CurrLineStringArray[(int)RAINGAGE_PROPERTIES.FREQUENCY].ToDoubleDef(0.0));
                        else
                        {
                            string[] splitTimeStrings = CurrLineStringArray[(byte)RAINGAGE_PROPERTIES.FREQUENCY].Split(':');
                            if (splitTimeStrings.Length == 3)
                            {
                                splitTimeStrings[2] = Convert.ToString(splitTimeStrings[2].ToDoubleDef(0.0) / 3600);
                                splitTimeStrings[1] = Convert.ToString(splitTimeStrings[1].ToDoubleDef(0.0) / 60);
                                TsDateTime = splitTimeStrings[0].ToDoubleDef(0.0) + splitTimeStrings[1].ToDoubleDef(0.0) + splitTimeStrings[2].ToDoubleDef(0.0);
                                CurrTimeSpan = TimeSpan.FromHours(TsDateTime);
                            }
                            else if (splitTimeStrings.Length == 2)
                            {
                                splitTimeStrings[0] = Convert.ToString(splitTimeStrings[0].ToDoubleDef(0.0));
                                splitTimeStrings[1] = Convert.ToString(splitTimeStrings[1].ToDoubleDef(0.0) / 60);
                                TsDateTime = splitTimeStrings[0].ToDoubleDef(0.0) + splitTimeStrings[1].ToDoubleDef(0.0);
                                CurrTimeSpan = TimeSpan.FromHours(TsDateTime);
                            }
                        }
                        CurrRainGages.RecordFrequency = CurrTimeSpan;

                        CurrRainGages.SnowCorrectionFactor = CurrLineStringArray[(int)RAINGAGE_PROPERTIES.SNOWCATCH].ToDoubleDef(0.0);
                        // As with curve types, INP_RAINDATA_SOURCE maps to RAIN_DATA_SOURCE
                        // through the shared integer value.
                        datasource = (int)Enum.Parse(typeof(INP_RAINDATA_SOURCE), CurrLineStringArray[(byte)RAINGAGE_PROPERTIES.DATASOURCE].ToUpper());
                        CurrRainGages.DataSourceType = (RAIN_DATA_SOURCE)Enum.Parse(typeof(RAIN_DATA_SOURCE), datasource.ToString());

                        if (CurrRainGages.DataSourceType == RAIN_DATA_SOURCE.EXTERNAL_FILE)
                        {
                            // Splitting on spaces breaks a quoted path apart, so tokens are
                            // rejoined with single spaces until one ends in a quote. From tokens
                            // "C:\My, Rain.dat", STA1, IN the path is "C:\My Rain.dat" with its
                            // quotes kept, and then STA1 and IN follow. Runs of spaces inside the
                            // path come back as one space.
                            for (j = 5; j < CurrLineStringArray.Length; j++)
                            {
                                if (j > 5)
                                    CurrRainGages.ExternalFilePath += " ";
                                CurrRainGages.ExternalFilePath += Convert.ToString(CurrLineStringArray[j]);
                                // An unquoted path ends at its first token. A lone quote token at
                                // index 5 does not close itself, because of the length check.
                                if (!CurrLineStringArray[5].StartsWith("\"") || ((j > 5 || CurrLineStringArray[j].Length > 1) && CurrLineStringArray[j].EndsWith("\"")))
                                {
                                    // Moving j past the path before breaking leaves it on the
                                    // station id. If no closing quote is found, j ends at the
                                    // array length and the station and units are not read.
                                    j++;
                                    break;
                                }
                            }
                            if (j < CurrLineStringArray.Length)
                                CurrRainGages.StationId = Convert.ToString(CurrLineStringArray[j]);

                            if (j + 1 < CurrLineStringArray.Length)
                            {
                                // Units are set only when the token is exactly a defined
                                // RAIN_UNITS name; otherwise RainUnits keeps its value.
                                if (Enum.IsDefined(typeof(RAIN_UNITS), CurrLineStringArray[j + 1]))
                                    CurrRainGages.RainUnits = (RAIN_UNITS)Enum.Parse(typeof(RAIN_UNITS), CurrLineStringArray[j + 1]);
                            }

                        }
                        else if (CurrRainGages.DataSourceType == RAIN_DATA_SOURCE.TIMESERIES)
                        {
                            // The series is found by label among series already in the document,
                            // which is why time series have to be imported first.
                            TimeSeries TempTimeSeries = CurrDoc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, Convert.ToString(CurrLineStringArray[5]));
                            if (TempTimeSeries != null)
                            {
                                CurrRainGages.TimeSeriesHandle = TempTimeSeries.EntityHandle;
                            }
                            else
                            {
                                // -1 marks a gage whose named series was not found.
                                CurrRainGages.TimeSeriesHandle = -1;
                            }
                        }
                        TempRainGagesList.Add(CurrRainGages);
                    }
                }
                if (TempRainGagesList.Count > 0)
                {
                    // Gages reach the document only after every line has parsed.
                    CurrDoc.RainGages.AddRange(TempRainGagesList);
                }
            }
            catch
            {
                throw;
            }


        }

        #endregion
    }
}
