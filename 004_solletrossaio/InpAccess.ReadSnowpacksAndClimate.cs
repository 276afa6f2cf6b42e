/*
 * Parses the pre-collected lines of several input sections into the document model: snow packs,
 * irregular cross sections, evaporation, and temperature lines that also carry wind speed, snow
 * melt and ADC values. Every method splits each line on spaces, drops empty tokens, and dispatches
 * on the leading tokens. Grouped sections build one object at a time, add it when the next group
 * starts, and add the last one after the loop. Climate values are read from CurrDoc.Climatology,
 * filled, and assigned back. Subbasin and time series labels become entity handles only when the
 * label is found in the document, and every parse failure is rethrown to the caller.
 */
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Climate;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.IO.INP;
using Autodesk.SOLLETRO.Utils;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;

 

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class InpAccess
    {
        #region Read Snow Pack section and load into Snow Pack Collection

        /// <summary>
        /// Builds SnowPack objects from the snow pack section and appends them to
        /// CurrDoc.SnowPacks. Consecutive lines sharing a first-token label form one snow pack, and
        /// the second token selects which part of it the line fills (PLOWABLE, IMPERVIOUS, PERVIOUS
        /// or REMOVAL).
        /// </summary>
        private void ImportSnowpacks(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
             
            SnowPack Snowpack = null;
            SnowPacks Snowpacks = null;
            // A single-space delimiter with RemoveEmptyEntries collapses runs of spaces, so "SP1
            // PLOWABLE   0.001" yields the three tokens "SP1", "PLOWABLE" and "0.001".
            string[] delimiter = new string[] { " " };
            string[] data = null;
            string PrevLabel = string.Empty;
            string label = string.Empty;
            // Counts the non-empty lines processed so far; a nonzero value means a SnowPack is
            // already being built and must be stored before a new one replaces it.
            int Countercheck = 0;
            
            try
            {
              
                Snowpacks = new SnowPacks();
                foreach (SECTION_PARAMETERS Line in ListData)
                {
                    data = Line.Line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (data.Length > 0)
                    {
                        // A label change starts a new snow pack, so lines for one label must be
                        // contiguous; if a label reappears after a different one, a second
                        // SnowPack with the same label is created.
                        if (data[0] != PrevLabel)
                        {
                            if (Countercheck != 0)
                            {
                                Snowpacks.Add(Snowpack);
                            }
                            Snowpack = new SnowPack();
                            Snowpack.Description = Line.Description;
                            // Each new snow pack takes the next document handle, so handles follow
                            // the order in which labels first appear.
                            Snowpack.EntityHandle = CurrDoc.GetNextHandle();
                            PrevLabel = data[0].ToString();
                        }

                        // The keyword comparison upper-cases both sides, so "plowable" and
                        // "PLOWABLE" match alike.
                        if (data[1].ToString().ToUpper() == INP_SNOWPACK_PARAM.PLOWABLE.ToString().ToUpper())
                        {
                            // The parameter set is copied to a local, filled, and assigned back on
                            // the last line of the block; that final assignment is what stores the
                            // values on the snow pack, so it must stay if fields are added.
                            SNOWPACKPARAMS PlowableParams = Snowpack.PlowableParameters;
                            Snowpack.Label = data[0].ToString();
                            PlowableParams.Melting_Coeff = data[SNOWPACK_PROPERTIES.MELTING_COEFFICIENT.GetHashCode()].ToDoubleDef(0);
                            PlowableParams.Max_Melting_Coeff = data[SNOWPACK_PROPERTIES.MAX_MELT_COEFFICIENT.GetHashCode()].ToDoubleDef(0);
                            PlowableParams.Base_Temp = data[SNOWPACK_PROPERTIES.BASE_TEMPRATURE.GetHashCode()].ToDoubleDef(0);
                            PlowableParams.Free_Water_Capacity = data[SNOWPACK_PROPERTIES.FREE_WATER_CAPACITY.GetHashCode()].ToDoubleDef(0);
                            PlowableParams.Initial_Snow_Depth = data[SNOWPACK_PROPERTIES.INITIAL_SNOW_DEPTH.GetHashCode()].ToDoubleDef(0);
                            PlowableParams.Initial_Free_Water = data[SNOWPACK_PROPERTIES.INITIAL_FREE_WATER.GetHashCode()].ToDoubleDef(0);
                            PlowableParams.Full_Cover_Depth = data[SNOWPACK_PROPERTIES.COVER_DEPTH.GetHashCode()].ToDoubleDef(0);
                            // Only the PLOWABLE line supplies the plowable impervious area; the
                            // IMPERVIOUS and PERVIOUS lines leave it untouched.
                            Snowpack.Impervious_Plowable_Area = data[SNOWPACK_PROPERTIES.PLOWABLE_IMPERVIOUS_AREA.GetHashCode()].ToDoubleDef(0);
                            Snowpack.PlowableParameters = PlowableParams;
                        }
                        else if (data[1].ToString().ToUpper() == INP_SNOWPACK_PARAM.IMPERVIOUS.ToString().ToUpper())
                        {
                            SNOWPACKPARAMS ImperviousParams = Snowpack.ImperviousParameters;
                            Snowpack.Label = data[0].ToString();
                            ImperviousParams.Melting_Coeff = data[SNOWPACK_PROPERTIES.MELTING_COEFFICIENT.GetHashCode()].ToDoubleDef(0);
                            ImperviousParams.Max_Melting_Coeff = data[SNOWPACK_PROPERTIES.MAX_MELT_COEFFICIENT.GetHashCode()].ToDoubleDef(0);
                            ImperviousParams.Base_Temp = data[SNOWPACK_PROPERTIES.BASE_TEMPRATURE.GetHashCode()].ToDoubleDef(0);
                            ImperviousParams.Free_Water_Capacity = data[SNOWPACK_PROPERTIES.FREE_WATER_CAPACITY.GetHashCode()].ToDoubleDef(0);
                            ImperviousParams.Initial_Snow_Depth = data[SNOWPACK_PROPERTIES.INITIAL_SNOW_DEPTH.GetHashCode()].ToDoubleDef(0);
                            ImperviousParams.Initial_Free_Water = data[SNOWPACK_PROPERTIES.INITIAL_FREE_WATER.GetHashCode()].ToDoubleDef(0);
                            ImperviousParams.Full_Cover_Depth = data[SNOWPACK_PROPERTIES.COVER_DEPTH.GetHashCode()].ToDoubleDef(0);

                            Snowpack.ImperviousParameters = ImperviousParams;
                        }
                        else if (data[1].ToString().ToUpper() == INP_SNOWPACK_PARAM.PERVIOUS.ToString().ToUpper())
                        {
                            SNOWPACKPARAMS PerviousParams = Snowpack.PerviousParameters;
                            Snowpack.Label = data[0].ToString();
                            PerviousParams.Melting_Coeff = data[SNOWPACK_PROPERTIES.MELTING_COEFFICIENT.GetHashCode()].ToDoubleDef(0);
                            PerviousParams.Max_Melting_Coeff = data[SNOWPACK_PROPERTIES.MAX_MELT_COEFFICIENT.GetHashCode()].ToDoubleDef(0);
                            PerviousParams.Base_Temp = data[SNOWPACK_PROPERTIES.BASE_TEMPRATURE.GetHashCode()].ToDoubleDef(0);
                            PerviousParams.Free_Water_Capacity = data[SNOWPACK_PROPERTIES.FREE_WATER_CAPACITY.GetHashCode()].ToDoubleDef(0);
                            PerviousParams.Initial_Snow_Depth = data[SNOWPACK_PROPERTIES.INITIAL_SNOW_DEPTH.GetHashCode()].ToDoubleDef(0);
                            PerviousParams.Initial_Free_Water = data[SNOWPACK_PROPERTIES.INITIAL_FREE_WATER.GetHashCode()].ToDoubleDef(0);
                            PerviousParams.Full_Cover_Depth = data[SNOWPACK_PROPERTIES.COVER_DEPTH.GetHashCode()].ToDoubleDef(0);
                            Snowpack.PerviousParameters = PerviousParams;
                        }
                        else if (data[1].ToString().ToUpper() == INP_SNOWPACK_PARAM.REMOVAL.ToString().ToUpper())
                        {                            
                            // REMOVAL values sit at fixed token positions 2 to 7 after the label
                            // and keyword, not at enum-based indexes like the other line kinds.
                            Snowpack.SnowRemovalDepth = data[2].ToDoubleDef(0);
                            Snowpack.TransferWaterShed = data[3].ToDoubleDef(0);
                            Snowpack.TransferImpervious = data[4].ToDoubleDef(0);
                            Snowpack.TransferPervious = data[5].ToDoubleDef(0);
                            Snowpack.ConvertedMelt = data[6].ToDoubleDef(0);
                            Snowpack.AnotherSubbasin = data[7].ToDoubleDef(0);

                            // A ninth token is an optional subbasin label; with exactly eight
                            // tokens no subbasin is linked.
                            if (data.Length == 9)
                            {
                                 label = System.Convert.ToString(data[8]);
                                 // The label is resolved only against subbasins already in the
                                 // document; if none matches, SubbasinHandle keeps whatever value
                                 // it had.
                                 if (CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, label) != null)
                                {
                                    Snowpack.SubbasinHandle = (CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, label)).EntityHandle;
                                }
                            }
                            

                        }
                        // Incremented after any non-empty line, so from the second distinct label
                        // onward the pending snow pack is added before being replaced.
                        Countercheck++;
                    }
                }
                // The final group has no following label change to trigger its add, so it is
                // stored here after the loop.
                Snowpacks.Add(Snowpack);
                if (Snowpacks.Count > 0)
                {
                    // The local collection is appended to the document in one AddRange, keeping
                    // the line order.
                    CurrDoc.SnowPacks.AddRange(Snowpacks);

                }
            }
            
            catch
            {
                // Rethrowing keeps the original exception and stack trace for the caller.
                throw;
            }
           
        }

        #endregion

        #region Read Snow Pack section and set SubbasinHandle of existing Snow Packs

        /// <summary>
        /// Walks snow pack lines again and links existing snow packs, found by label in
        /// CurrDoc.SnowPacks, to the subbasin named on their REMOVAL line. This lets the subbasin
        /// label be resolved against whatever subbasins exist in the document when this runs.
        /// </summary>
        private void SetSubbasinHandle(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            SnowPack Snowpack = null;
            string[] delimiter = new string[] { " " };
            string PrevLabel = string.Empty;
            string[] data = null;
            string label = string.Empty;
            try
            {
                foreach (SECTION_PARAMETERS Line in ListData)
                {
                    data = Line.Line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (data.Length > 0)
                    {
                        // The snow pack lookup happens once per label change rather than once per
                        // line, and the result is reused for the following lines with the same
                        // label.
                        if(data[0]!=PrevLabel)
                        {
                            PrevLabel = data[0];
                            Snowpack = CurrDoc.SnowPacks.GetSnowpack(SNOWPACK_SEARCH_ON.ON_LABEL, PrevLabel);
                        }
                        // Only REMOVAL lines carry a subbasin label; all other line kinds are
                        // skipped here.
                        if (data[1].ToString().ToUpper() == INP_SNOWPACK_PARAM.REMOVAL.ToString().ToUpper())
                        {

                            // Exactly nine tokens means the optional subbasin label is present at
                            // index 8.
                            if (data.Length == 9)
                            {
                                label = System.Convert.ToString(data[8]);
                                if (CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, label) != null)
                                {
                                    Snowpack.SubbasinHandle = (CurrDoc.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, label)).EntityHandle;
                                }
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

        #region Read Irregular cross section data and load into Irregular cross section Collection

        /// <summary>
        /// Builds irregular cross sections from keyword lines: NC starts a section with its
        /// roughness values, X1 adds label, bank stations and modifiers, and GR lines add
        /// coordinate pairs. Finished sections are appended to CurrDoc.IrregularXSectList.
        /// </summary>
        private void ImportIrregularXSections(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {

            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.IrregularXSect IrrXsect = null;
            Point3d XYCoord = null;
            Autodesk.SOLLETRO.VertexIterator PointList = null;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.IrregularXSectList IrrXsectlst = null;
            string[] delimiter = new string[] { " " };
            string[] data = null;
            string label = string.Empty;
            // Countercheck counts NC lines, so a nonzero value means a previous section exists and
            // must be stored; counter walks the GR tokens.
            int Countercheck = 0, counter = 0;
           
            try
            {
                IrrXsectlst = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.IrregularXSectList();
                
                foreach (SECTION_PARAMETERS Line in ListData)
                {

                    data = Line.Line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (data.Length > 0)
                    {
                        // Each NC line closes the section being built and begins a new one, so X1
                        // and GR lines apply to the most recent NC.
                        if (data[0].ToUpper() == "NC".ToUpper())
                        {
                            if (Countercheck != 0)
                            {
                                IrrXsectlst.Add(IrrXsect);
                            }
                            IrrXsect = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.IrregularXSect();
                            IrrXsect.Description = Line.Description;
                            IrrXsect.EntityHandle = CurrDoc.GetNextHandle();
                            // A fresh point list per section keeps GR points from spilling into
                            // the next section.
                            PointList = new VertexIterator();
                            // Roughness token positions come from the INP.IRR_XROUGHNESS enum
                            // values.
                            IrrXsect.LeftRoughness = data[INP.IRR_XROUGHNESS.LEFTBANK_ROUGHNESS.GetHashCode()].ToDoubleDef(0);
                            IrrXsect.RightRoughness = data[INP.IRR_XROUGHNESS.RIGHTBANK_ROUGHNESS.GetHashCode()].ToDoubleDef(0);
                            IrrXsect.ChannelRoughness = data[INP.IRR_XROUGHNESS.CHANNEL_ROUGHNESS.GetHashCode()].ToDoubleDef(0);
                            Countercheck++;
                        }
                        else if (data[0].ToUpper() == "X1".ToUpper())
                        {

                            // The X1 label becomes the cross section's label; station positions
                            // come from the INP.IRR_BANKSTATION_MODIFIER enum values.
                            label = System.Convert.ToString(data[INP.IRR_BANKSTATION_MODIFIER.LABEL.GetHashCode()]);
                            IrrXsect.Label = System.Convert.ToString(data[INP.IRR_BANKSTATION_MODIFIER.LABEL.GetHashCode()]);
                            IrrXsect.LeftStation = data[INP.IRR_BANKSTATION_MODIFIER.LEFTBANK_STATION.GetHashCode()].ToDoubleDef(0);
                            IrrXsect.RightStation = data[INP.IRR_BANKSTATION_MODIFIER.RIGHTBANK_STATION.GetHashCode()].ToDoubleDef(0);
                            IrrXsect.StationsModifier = data[INP.IRR_BANKSTATION_MODIFIER.STATION_MULTIPLIER.GetHashCode()].ToDoubleDef(0);
                            IrrXsect.ElevationsModifier = data[INP.IRR_BANKSTATION_MODIFIER.OVERBANK_FLOWFACTOR.GetHashCode()].ToDoubleDef(0);

                        }

                        else if (data[0].ToUpper() == "GR".ToUpper())
                        {
                            // GR tokens after the keyword are read in pairs, the first value of
                            // each pair as Y and the second as X; for "GR 10 0 8 5" there are five
                            // tokens, giving points (Y=10, X=0) and (Y=8, X=5), and the loop stops
                            // at counter 5. An unpaired trailing value is ignored.
                            counter = 1;
                            while (counter < data.Length - 1)
                            {
                                XYCoord = new Point3d();
                                XYCoord.YCoor = data[counter].ToDoubleDef(0);
                                XYCoord.XCoor = data[counter + 1].ToDoubleDef(0);
                                PointList.Add(XYCoord);
                                counter = counter + 2;
                            }
                        }
                        // Data is reassigned after every non-empty line, including NC and X1
                        // lines, so the section is set to the current point list whichever line
                        // kind comes last.
                        IrrXsect.Data = PointList;

                    }

                }
                // The last section has no following NC to trigger its add, so it is stored after
                // the loop.
                IrrXsectlst.Add(IrrXsect);

                if (IrrXsectlst.Count > 0)
                {
                    CurrDoc.IrregularXSectList.AddRange(IrrXsectlst);


                }
            }
            catch
            {
                throw;
            }

        }

        #endregion

        #region Read Evaporation section and load into Evaporation data

        /// <summary>
        /// Reads evaporation lines into CurrDoc.Climatology.EvaporationData. The first token picks
        /// the evaporation type, which decides whether the rest is a constant, a time series label
        /// or twelve monthly values.
        /// </summary>
        private void ImportEvaporations(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            string[] delimiter = new string[] { " " };
            string[] data = null;
            string label = string.Empty;
            string TSLabel;
            int EvaType = 0;
            try
            {
                foreach (SECTION_PARAMETERS Line in ListData)
                {
                    data = Line.Line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (data.Length > 0)
                    {
                        // The current evaporation data is fetched on every line and stored back at
                        // the end, so when several lines are given, the last line's type wins.
                        EVAPORATION Evaporation = CurrDoc.Climatology.EvaporationData;
                        #region InsertEvaporation

                        // The type token is upper-cased and parsed by name; an unknown name makes
                        // Enum.Parse throw, and the exception reaches the caller through the
                        // rethrow.
                        EvaType = (int)Enum.Parse(typeof(INP_EVAPORATION_TYPE), data[INP.EVAPORATION_PROPERTIES.EVAPORATION_TYPE.GetHashCode()].ToUpper());
                        // The input enum is mapped to the data enum through its integer value as a
                        // string, so both enums must give matching members the same numeric
                        // values.
                        Evaporation.Type = (Autodesk.SOLLETRO.SSA.Data.EVAPORATION_TYPE)Enum.Parse(typeof(Autodesk.SOLLETRO.SSA.Data.EVAPORATION_TYPE), EvaType.ToString());

                        if (Evaporation.Type.ToString() == Autodesk.SOLLETRO.SSA.Data.EVAPORATION_TYPE.CONSTANT.ToString())
                        {
                            // A CONSTANT line holds one value at the EVAPORATION_VALUE position.
                            Evaporation.ConstantValue = data[INP.EVAPORATION_PROPERTIES.EVAPORATION_VALUE.GetHashCode()].ToDoubleDef(0);
                        }                        
                        else if (Evaporation.Type.ToString() == Autodesk.SOLLETRO.SSA.Data.EVAPORATION_TYPE.TIME_SERIES.ToString())
                        {
                            // A TIME_SERIES line names a time series at the same position; the
                            // handle is set only if that label already exists in
                            // CurrDoc.TimeSeriesList.
                            TSLabel = System.Convert.ToString(data[INP.EVAPORATION_PROPERTIES.EVAPORATION_VALUE.GetHashCode()]);
                            if (CurrDoc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, TSLabel) != null)
                            {
                                Evaporation.TimeSeriesHandle = (CurrDoc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, TSLabel)).EntityHandle;
                            }
                        }
                        else if (Evaporation.Type.ToString() == Autodesk.SOLLETRO.SSA.Data.EVAPORATION_TYPE.MONTHLY_AVERAGES.ToString() || (Evaporation.Type.ToString() == Autodesk.SOLLETRO.SSA.Data.EVAPORATION_TYPE.EXTERNAL_CLIMATE_FILE.ToString() && data.Length > INP_MONTH.DEC.GetHashCode()))
                        {
                            // Reached for MONTHLY_AVERAGES, and for EXTERNAL_CLIMATE_FILE only
                            // when the line has more tokens than the DEC index. Month positions
                            // come straight from INP_MONTH values, because token 0 is the type
                            // keyword.
                            MONTHLY_DATA MonthlyData = CurrDoc.Climatology.MonthlyData;
                            MonthlyData.JanData = data[INP_MONTH.JAN.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.FebData = data[INP_MONTH.FEB.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.MarData = data[INP_MONTH.MARCH.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.AprData = data[INP_MONTH.APRIL.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.MayData = data[INP_MONTH.MAY.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.JunData = data[INP_MONTH.JUNE.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.JulData = data[INP_MONTH.JULY.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.AugData = data[INP_MONTH.AUG.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.SepData = data[INP_MONTH.SEPT.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.OctData = data[INP_MONTH.OCT.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.NovData = data[INP_MONTH.NOV.GetHashCode()].ToDoubleDef(0);
                            MonthlyData.DecData = data[INP_MONTH.DEC.GetHashCode()].ToDoubleDef(0);
                            Evaporation.MonthlyAverages = MonthlyData;
                        }
                        #endregion InsertEvaporation

                        CurrDoc.Climatology.EvaporationData = Evaporation;


                    }

                }

            }
            catch
            {
                throw;

            }
        }

        #endregion

        #region Read Temperature section with Wind Speed, Snow Melt and ADC values and load into Climatology data

        /// <summary>
        /// Reads the temperature section, whose lines start with WINDSPEED, SNOWMELT, ADC, or a
        /// temperature type name. Each keyword updates its own part of CurrDoc.Climatology, and any
        /// other line is treated as a temperature definition.
        /// </summary>
        private void ImportTemperatures(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            string[] delimiter = new string[] { " " };
            string[] data = null;
            string label = string.Empty;
            string TSLable = string.Empty;
            // Marks whether the current line matched one of the keyword forms; unmatched lines
            // fall through to the temperature parse.
            bool istrue = false;

            int tempType = 0;
            int wspeedtype = 0;
            int countercheck = 0;
            int counter = 0;
            // counter and adccounter are not reset between lines, so several ADC lines of the same
            // kind keep filling the next array positions.
            int adccounter = 0;
            int icount = 0;
            try
            {
                foreach (SECTION_PARAMETERS Line in ListData)
                {
                    data = Line.Line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (data.Length > 0)
                    {
                        istrue = false;
                        // Keyword checks are independent ifs, not an else chain; a line can match
                        // only one because each compares the same first token.
                        if (data[0].ToUpper() == "WINDSPEED".ToUpper())
                        {
                            WIND_SPEED WindSpeedData = CurrDoc.Climatology.WindSpeedData;
                            // The wind speed type is the second token, mapped to the data enum
                            // through its integer value like the other type parses.
                            wspeedtype = (int)Enum.Parse(typeof(INP_WINDSPEED_TYPE), data[1].ToUpper());
                            WindSpeedData.WindSpeedType = (Autodesk.SOLLETRO.SSA.Data.WIND_SPEED_TYPE)Enum.Parse(typeof(Autodesk.SOLLETRO.SSA.Data.WIND_SPEED_TYPE), wspeedtype.ToString());
                            if (WindSpeedData.WindSpeedType.ToString() == Autodesk.SOLLETRO.SSA.Data.WIND_SPEED_TYPE.EXTERNAL_CLIMATE_FILE.ToString())
                            {
                                icount = 1;
                                // The file name is rebuilt from every token after WINDSPEED,
                                // concatenated with no separator.
                                WindSpeedData.ExternalClimaticFile = string.Empty;
                                while (icount < data.Length)
                                {
                                    WindSpeedData.ExternalClimaticFile = WindSpeedData.ExternalClimaticFile + data[icount].ToString();
                                    icount++;
                                }
                            }
                            else if (WindSpeedData.WindSpeedType.ToString() == Autodesk.SOLLETRO.SSA.Data.WIND_SPEED_TYPE.MONTHLY_AVERAGES.ToString())
                            {
                                MONTHLY_DATA MonthlyData = CurrDoc.Climatology.MonthlyData;
                                // Month indexes are shifted by one because token 0 is WINDSPEED
                                // and token 1 the type, one more leading token than in evaporation
                                // lines.
                                MonthlyData.JanData = data[INP_MONTH.JAN.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.FebData = data[INP_MONTH.FEB.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.MarData = data[INP_MONTH.MARCH.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.AprData = data[INP_MONTH.APRIL.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.MayData = data[INP_MONTH.MAY.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.JunData = data[INP_MONTH.JUNE.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.JulData = data[INP_MONTH.JULY.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.AugData = data[INP_MONTH.AUG.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.SepData = data[INP_MONTH.SEPT.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.OctData = data[INP_MONTH.OCT.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.NovData = data[INP_MONTH.NOV.GetHashCode() + 1].ToDoubleDef(0);
                                MonthlyData.DecData = data[INP_MONTH.DEC.GetHashCode() + 1].ToDoubleDef(0);
                                WindSpeedData.MonthlyAverages = MonthlyData;
                            }
                            CurrDoc.Climatology.WindSpeedData = WindSpeedData;
                            istrue = true;
                        }
                        if (data[0].ToUpper() == "SNOWMELT".ToUpper())
                        {
                            SNOW_MELT SnowMeltData = CurrDoc.Climatology.SnowMeltData;
                            // SNOWMELT values are read at fixed positions 1 to 6; a missing token
                            // throws and an unparsable one becomes 0.
                            SnowMeltData.RainSnowTemp = data[1].ToDoubleDef(0);
                            SnowMeltData.ATIWeight = data[2].ToDoubleDef(0);
                            SnowMeltData.NativeMeltRatio = data[3].ToDoubleDef(0);
                            SnowMeltData.ElevAboveMSL = data[4].ToDoubleDef(0);
                            SnowMeltData.Latitue = data[5].ToDoubleDef(0);
                            SnowMeltData.LongituteCorrection = data[6].ToDoubleDef(0);
                            CurrDoc.Climatology.SnowMeltData = SnowMeltData;
                            istrue = true;
                        }
                        if (data[0].ToUpper() == "ADC".ToUpper())
                        {
                            // The second token chooses which ADC array receives the values that
                            // start at token 2.
                            if (data[1].ToString().ToUpper() == "IMPERVIOUS".ToUpper())
                            {
                                icount = 2;
                                while (icount < data.Length)
                                {
                                    // Values go to the next free position: two IMPERVIOUS lines
                                    // with five values each fill positions 0 to 4 and then 5 to 9.
                                    CurrDoc.Climatology.ImperviousADCData.SetValue(data[icount].ToDoubleDef(0), counter);
                                    counter++;
                                    icount++;
                                }
                            }
                            else if (data[1].ToString().ToUpper() == "PERVIOUS".ToUpper())
                            {
                                icount = 2;
                                while (icount < data.Length)
                                {
                                    CurrDoc.Climatology.PerviousADCData.SetValue(data[icount].ToDoubleDef(0), adccounter);
                                    adccounter++;
                                    icount++;
                                }
                            }
                            istrue = true;
                        }

                        // A line that matched no keyword must start with a temperature type name;
                        // otherwise Enum.Parse throws.
                        if (!istrue)
                        {
                            TEMPRATURE Temperature = CurrDoc.Climatology.TempratureData;
                            tempType = (int)Enum.Parse(typeof(INP_TEMPRATURE_TYPE), data[0].ToUpper());
                            Temperature.Type = (Autodesk.SOLLETRO.SSA.Data.TEMPRATURE_TYPE)Enum.Parse(typeof(Autodesk.SOLLETRO.SSA.Data.TEMPRATURE_TYPE), tempType.ToString());
                            if (Temperature.Type.ToString() == Autodesk.SOLLETRO.SSA.Data.TEMPRATURE_TYPE.TIME_SERIES.ToString())
                            {
                                // A time series temperature links by label, and the handle is set
                                // only when that time series is already in the document.
                                TSLable = System.Convert.ToString(data[1]);
                                if (CurrDoc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, TSLable) != null)
                                {
                                    Temperature.TimeSeriesHandle = (CurrDoc.TimeSeriesList.GetTimeSeries(TIMESERIES_SEARCH_ON.ON_LABEL, TSLable)).EntityHandle;
                                }

                            }
                            else if (Temperature.Type.ToString() == Autodesk.SOLLETRO.SSA.Data.TEMPRATURE_TYPE.EXTERNAL_CLIMATE_FILE.ToString())
                            {
                                icount = 1;
                                while (icount < data.Length)
                                {
                                    // Tokens after the type are appended with a single space
                                    // between them and none before the first, so the tokens "clim"
                                    // and "2.dat" add "clim 2.dat".
                                    Temperature.ExternalClimateFile = Temperature.ExternalClimateFile + (icount > 1 ? " " : "") + data[icount].ToString();
                                    icount++;
                                }

                            }
                            // Storing the temperature data back is what applies the changes made
                            // above to the document.
                            CurrDoc.Climatology.TempratureData = Temperature;

                        }
                        istrue = true;

                    }

                    countercheck++;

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
