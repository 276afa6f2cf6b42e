/*
 * Converts the parsed sections held in m_AINPData into model data on an SSADocument.
 * ConvertToSSAEntities is the driver: for each section that has an entry, it calls that section's
 * import routine in a fixed order, and each routine writes its results into the document. The
 * storm routines here split each stored line into fields and fill the document's single-storm and
 * batch-run options. Imports that run later can overwrite values set by earlier ones, so the call
 * order decides which values remain. Any exception from an import goes back to the caller
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class AINPAccess
    {
        /// <summary>
        /// This method is used to convert AINP model elements to SSA's model elements
        /// </summary>
        private bool ConvertToSSAEntities(Autodesk.SOLLETRO.SSA.Data.SSADocument Document)
        {
            // A null or empty section table means nothing was parsed, so the method reports
            // failure by returning false without touching the document.
            if (m_AINPData == null || m_AINPData.Count <= 0)
                return false;

            // One IDFData instance serves all three IDF-related imports below; each of them
            // receives the document by reference and an empty string.
            var IDFObject = new Autodesk.SOLLETRO.SSA.Data.Hydrology.IDFData();
            var InletObject = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet();
            try
            {
                // Each section is imported only when the table holds an entry for it, so sections
                // absent from the input leave the document's existing values as they are.
                if (m_AINPData[AINP.AINP_SECTIONS.VERSION] != null)
                {
                    ImportVersion(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.IDFDATA] != null)
                {
                    // The IDF table is imported only when its section has at least two lines; a
                    // section with just one line is skipped. The IDE and IDEQUA2 sections below
                    // need only one line.
                    if (((List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.IDFDATA]).Count() > 1)
                    {
                        IDFObject.ImportIDFData(ref Document, string.Empty);
                    }

                }
                if (m_AINPData[AINP.AINP_SECTIONS.IDEDATA] != null)
                {
                    if (((List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.IDEDATA]).Count() > 0)
                    {
                        IDFObject.ImportIDEData(ref Document, string.Empty);
                    }

                }
                if (m_AINPData[AINP.AINP_SECTIONS.IDEQUA2] != null)
                {
                    if (((List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.IDEQUA2]).Count() > 0)
                    {
                        IDFObject.ImportIDEQUA2(ref Document, string.Empty);
                    }

                }                
                // The inlet sections are imported one after another so that each routine reads its
                // own section of m_AINPData and writes its own part of the document.
                if (m_AINPData[AINP.AINP_SECTIONS.INLET] != null)
                {
                    ImportInlet(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.CALTRANS] != null)
                {
                    ImportCaltransData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.GRATE] != null)
                {
                    ImportGrateAndCurbData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.GUTTER] != null)
                {
                    ImportRoadwayGutterData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.MEDIANINLET] != null)
                {
                    ImportMedianInletData(Document);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.INL_CURVES] != null)
                {
                    ImportInletCurveData(Document);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.CUTOFF_CURVE] != null)
                {
                    ImportCutOffInletData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.FDOT] != null)
                {
                    ImportFDOTInletData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.COEFFICIENT_DIVIDER] != null)
                {
                    ImportDividerCoffData(Document);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.DEPTHVSVOLUME] != null)
                {
                    ImportDepthVsVolumeData(Document);
                }

                
                if (m_AINPData[AINP.AINP_SECTIONS.ZOOMCOORDINATES] != null)
                {
                    ImportZoomCoordinateData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.EXFILTRATION] != null)
                {
                    ImportExfiltrationData(Document);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.CCS_CURVES] != null)
                {
                    ImportCCSCurveData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.CCS_PROPS_HEC1] != null)
                {
                    ImportCCSCurvePropsData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.ACURVENUMBER] != null)
                {
                    ImportACurveNumberData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.ARUNOFFCOEFF] != null)
                {
                    ImportRunoffCoeffData(Document);
                }
                // UK hydrology options are written into the document's UKOptions object and not
                // into the document itself.
                if (null != m_AINPData[AINP.AINP_SECTIONS.UK_HYDROLOGY_OPTIONS])
                {
                    ImportUKHydrologyOptions(Document.ProjectOptions.UKOptions);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.APPLY_COMPUTED_DIAMETER] != null)
                {
                    ImportAppliedCompDiameterData(Document);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.FLOW_CONTROL_DEVICE] != null)
                {
                    ImportFlowControlDeviceData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.AVAILABLE_PIPE_SIZES_OPTIONS] != null)
                {
                    ImportAvailablePipeSizingOptions(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.SIZING_SURCHARGING_OPTIONS] != null)
                {
                    ImportSizingSurchargingOptions(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.GRAINFALLDESIGNER] != null)
                {
                    ImportRainfallDesignerData(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.DIMENSIONLESSUH] != null)
                {
                    ImportDUHydrographData(Document);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.PIPESTORAGE] != null)
                {
                    ImportPipeStorageData(Document);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.ADDITIONALOPTION] != null)
                {
                    ImportAdditionalOptions(Document);
                }

                // The EPA, rational and UK single-storm sections all use one routine, and the
                // storm type chooses how it reads the columns. Each call replaces
                // SingleStormOptions, so if several of these sections are present, the last one
                // imported (UK, then rational, then EPA) is the one that stays.
                if (m_AINPData[AINP.AINP_SECTIONS.EPA_SINGLE_STORM_ANALYSIS] != null)
                {
                    ImportSingleStormData(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.EPA_SINGLE_STORM_ANALYSIS], AINP.STORM_TYPE.EPA);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.RATIONAL_SINGLE_STORM_ANALYSIS] != null)
                {
                    ImportSingleStormData(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.RATIONAL_SINGLE_STORM_ANALYSIS], AINP.STORM_TYPE.RATIONAL);

                }
                if (m_AINPData[AINP.AINP_SECTIONS.UK_SINGLE_STORM_ANALYSIS] != null)
                {
                    ImportSingleStormData(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.UK_SINGLE_STORM_ANALYSIS], AINP.STORM_TYPE.UK);

                }
                // The multiple-storm import runs after the single-storm imports and sets
                // IsBatchRun to true. When this section is present, that value replaces the batch
                // flag read from any single-storm line.
                if (m_AINPData[AINP.AINP_SECTIONS.MULTIPLE_STORM_ANALYSIS] != null)
                {
                    ImportBatchRunData(Document);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.HEC1_CURVES] != null)
                {
                    ImportHEC1CurveData(Document);
                }

                // Sheet, shallow concentrated and channel flow each come in three subarea
                // sections, A, B and C. The section key is passed on so the shared routine can
                // tell which subarea it is filling.
                if (m_AINPData[AINP.AINP_SECTIONS.SHEETFLOWSUBAREAA] != null)
                {
                    ImportSheetFlow(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.SHEETFLOWSUBAREAA], AINP.AINP_SECTIONS.SHEETFLOWSUBAREAA);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.SHEETFLOWSUBAREAB] != null)
                {
                    ImportSheetFlow(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.SHEETFLOWSUBAREAB], AINP.AINP_SECTIONS.SHEETFLOWSUBAREAB);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.SHEETFLOWSUBAREAC] != null)
                {
                    ImportSheetFlow(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.SHEETFLOWSUBAREAC], AINP.AINP_SECTIONS.SHEETFLOWSUBAREAC);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAA] != null)
                {
                    ImportShallowFlow(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAA], AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAA);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAB] != null)
                {
                    ImportShallowFlow(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAB], AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAB);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAC] != null)
                {
                    ImportShallowFlow(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAC], AINP.AINP_SECTIONS.SHALLOWCONCFLOWSUBAREAC);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAA] != null)
                {
                    ImportChannelFlow(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAA], AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAA);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAB] != null)
                {
                    ImportChannelFlow(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAB], AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAB);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAC] != null)
                {
                    ImportChannelFlow(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAC], AINP.AINP_SECTIONS.CHANNELFLOWSUBAREAC);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.PERCENTAGEAREA] != null)
                {
                    ImportPercentageArea(Document);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.TOCANDCN] != null)
                {
                    ImportTOCandCN(Document);
                }

                // The HEC-1 subarea and loss sections are tagged PRIMARY or SECONDARY, and the
                // channel sections MAIN, SECOND or THIRD, so that one routine per kind can fill
                // the right slot.
                if (m_AINPData[AINP.AINP_SECTIONS.KINEMATIC_HEC1_SUBAREAA] != null)
                {                   
                    ImportKinematicSubarea(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.KINEMATIC_HEC1_SUBAREAA], Autodesk.SOLLETRO.SSA.Data.HEC1_SUBAREA_KEY.PRIMARY);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.KINEMATIC_HEC1_SUBAREAB] != null)
                {
                    ImportKinematicSubarea(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.KINEMATIC_HEC1_SUBAREAB], Autodesk.SOLLETRO.SSA.Data.HEC1_SUBAREA_KEY.SECONDARY);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.PRIMARY_LOSS_HEC1] != null)
                {
                    ImportHEC1Loss(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.PRIMARY_LOSS_HEC1], Autodesk.SOLLETRO.SSA.Data.HEC1_SUBAREA_KEY.PRIMARY);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.SECONDRY_LOSS_HEC1] != null)
                {
                   ImportHEC1Loss(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.SECONDRY_LOSS_HEC1], Autodesk.SOLLETRO.SSA.Data.HEC1_SUBAREA_KEY.SECONDARY);
                }

                if (m_AINPData[AINP.AINP_SECTIONS.MAIN_CHANNEL_HEC1] != null)
                {
                    ImportChannelRunoff(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.MAIN_CHANNEL_HEC1], Autodesk.SOLLETRO.SSA.Data.HEC1_CHANNEL_KEY.MAIN);
                }
                
                if (m_AINPData[AINP.AINP_SECTIONS.SECOND_CHANNEL_HEC1] != null)
                {
                    ImportChannelRunoff(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.SECOND_CHANNEL_HEC1], Autodesk.SOLLETRO.SSA.Data.HEC1_CHANNEL_KEY.SECOND);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.THIRD_CHANNEL_HEC1] != null)
                {
                    ImportChannelRunoff(Document, (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.THIRD_CHANNEL_HEC1], Autodesk.SOLLETRO.SSA.Data.HEC1_CHANNEL_KEY.THIRD);
                }
              
                if (m_AINPData[AINP.AINP_SECTIONS.DIMENSIONLESS_HEC1] != null)
                {
                    ImportDimensionlessHEC1(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.SNYDER_HEC1] != null)
                {
                    ImportSnyderHEC1(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.USER_DEFINED_HEC1] != null)
                {
                    ImportUserDefindUHHEC1(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.PHYSICAL_HEC1] != null)
                {
                    ImportHEC1PhysicalProps(Document);
                }
                // Clark HEC-1 data is imported only when the hydrology method is already HEC_1 at
                // this point in the sequence; otherwise the section is ignored.
                if (m_AINPData[AINP.AINP_SECTIONS.CLARK_HEC1] != null)
                {
                    if (Document.ProjectOptions.HydrologyMethod == Autodesk.SOLLETRO.SSA.Data.HYDROLOGY_METHOD.HEC_1)
                    {
                       ImportClarkHEC1(Document);
                    }                       
                }
                if (m_AINPData[AINP.AINP_SECTIONS.PAPADAKISKAZAN] != null)
                {
                    ImportPapadakisKazan(Document);
                }
                if (m_AINPData[AINP.AINP_SECTIONS.HARRISCOUNTY] != null)
                {
                    ImportHarrisCounty(Document);
                }
                
            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace, so a failing
                // import stops the remaining imports and the caller sees that exception instead of
                // a false result.
                throw;
            }
            // True means every section that was present was imported without an exception.
            return true;
        }
        /// <summary>
        /// Method to import IDE Data
        /// </summary>
        private void ImportIDEData(Autodesk.SOLLETRO.SSA.Data.SSADocument Document)
        {
            // Each line is split by SpiltEx with no argument, so the separator is whatever that
            // method uses by default.
            var Delimeters = new String[] { " " };
            string[] strData = null;
            Autodesk.SOLLETRO.SSA.Data.Hydrology.IDFData IDFObject = null;
            try
            {
                int key;
                Autodesk.SOLLETRO.SSA.Data.Hydrology.BDE_VALUES values;

                // The section entry must exist. A missing entry casts to null, and foreach over
                // null throws NullReferenceException, which the catch rethrows.
                foreach (var Line in (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.IDEDATA])
                {

                    strData = (from field in Line.Line.SpiltEx()
                               select field).ToArray();
                    // The IDFData object is created when the first line is read, so an empty
                    // section leaves it null and null is assigned to IDFCurveData.
                    if (IDFObject == null)
                        IDFObject = new Autodesk.SOLLETRO.SSA.Data.Hydrology.IDFData();

                    if (strData.Length > 0)
                    {
                        values = new Autodesk.SOLLETRO.SSA.Data.Hydrology.BDE_VALUES();
                        // Every line sets Label again, so the label from the last line with fields
                        // is the one kept.
                        IDFObject.Label = strData[(int)AINP.AINP_IDEDATA_PROP.LABEL].ToString();
                        // The return period is parsed with Convert.ToInt32, which throws on text
                        // that is not an integer. The B, D and E coefficients instead fall back to
                        // 0 when they cannot be parsed.
                        key = Convert.ToInt32(strData[(int)AINP.AINP_IDEDATA_PROP.RETURN_PERIOD].ToString());
                        values.B_Value = strData[(int)AINP.AINP_IDEDATA_PROP.B].ToString().ToDoubleDef(0);
                        values.D_Value = strData[(int)AINP.AINP_IDEDATA_PROP.D].ToString().ToDoubleDef(0);
                        values.E_Value = strData[(int)AINP.AINP_IDEDATA_PROP.E].ToString().ToDoubleDef(0);
                        // Each return period becomes one key in BDEData, holding the B, D and E
                        // coefficients from that line.
                        IDFObject.BDEData.Add(key, values);
                    }
                }
                // The filled IDF object replaces the document's curve data as a whole and is not
                // merged into it.
                Document.IDFCurveData = IDFObject;               
            }
            catch
            {
                throw;
            }
        }


        private void ImportBatchRunData(Autodesk.SOLLETRO.SSA.Data.SSADocument Document)
        {
            var Delimeters = new String[] { " " };
            string[] strData = null;
            try
            {
                Autodesk.SOLLETRO.SSA.Data.SINGLE_STROM_OPTIONS singleStorm;

                Autodesk.SOLLETRO.SSA.Data.MULTIPLE_STROM_OPTIONS multipleStrom;

                // The batch options are read from the document, changed in place and then assigned
                // back once all lines are processed.
                Autodesk.SOLLETRO.SSA.Data.BATCH_ANALYSIS_OPTIONS batchStormOption = Document.AnalysisOption.BatchRunOptions;
                // When this section is present, batch running is switched on before any line is
                // read, even if every line is skipped.
                batchStormOption.IsBatchRun = true;
                foreach (var Line in (List<SECTION_PARAMETERS>)m_AINPData[AINP.AINP_SECTIONS.MULTIPLE_STORM_ANALYSIS])
                {

                    // The fields are positional. Column 0 holds the storm, 1 the description, 2
                    // the output file, 3 the enabled flag and 4 the output storm. A line that is
                    // not empty must have at least five fields, or IndexOutOfRangeException is
                    // thrown and rethrown.
                    strData = (from field in Line.Line.SpiltEx(' ')
                               select field).ToArray();
                    if (strData.Length > 0)
                    {
                        multipleStrom = new Autodesk.SOLLETRO.SSA.Data.MULTIPLE_STROM_OPTIONS();
                        singleStorm = new Autodesk.SOLLETRO.SSA.Data.SINGLE_STROM_OPTIONS();


                        // When the document needs rain gages, column 0 is a time-series label. A
                        // label that matches no series leaves TimeSeriesHandle at its default.
                        // Otherwise column 0 is an integer return period, with 0 if it cannot be
                        // parsed.
                        if (Document.IsRaingageRequired())
                        {
                            var timeseries = Document.TimeSeriesList.GetTimeSeries(Autodesk.SOLLETRO.SSA.Data.TIMESERIES_SEARCH_ON.ON_LABEL, strData[0].Trim());
                            if (timeseries != null)
                            {
                                singleStorm.TimeSeriesHandle = timeseries.EntityHandle;
                            }
                        }
                        else
                        {
                            singleStorm.ReturnPeriod = strData[0].ToIntDef(0);
                        }

                        // Trim('"') strips the quotes around the description and file name, so
                        // "Design" is stored as Design.
                        singleStorm.Description = strData[1].Trim().Trim('"'); ;
                        multipleStrom.StormOptions = singleStorm;
                        multipleStrom.OutputFileName = strData[2].Trim().Trim('"');
                        // A negative flag enables the storm: -1 gives true, while 0 or 1 gives
                        // false.
                        multipleStrom.IsEnabled = (strData[3].ToIntDef(0) < 0 ? true : false);

                        // The storm goes into one of three lists: the rain-gage list when gages
                        // are required, otherwise the UK list for the UK modified rational method,
                        // and otherwise the IDF list. Each list is created when its first storm is
                        // added.
                        if (Document.IsRaingageRequired())
                        {
                            if (batchStormOption.RaingageMultipleStormOptions!=null)
                            {
                                batchStormOption.RaingageMultipleStormOptions.Add(multipleStrom);
                            }
                            else
                            {
                                batchStormOption.RaingageMultipleStormOptions = new List<Autodesk.SOLLETRO.SSA.Data.MULTIPLE_STROM_OPTIONS>();
                                batchStormOption.RaingageMultipleStormOptions.Add(multipleStrom);
                            }
                            
                        }
                        else
                        {
                            if (Document.ProjectOptions.HydrologyMethod == Autodesk.SOLLETRO.SSA.Data.HYDROLOGY_METHOD.UK_MOD_RATIONAL)
                            {
                                if (batchStormOption.UKMultipleStormOptions != null)
                                {
                                    batchStormOption.UKMultipleStormOptions.Add(multipleStrom);
                                }
                                else
                                {
                                    batchStormOption.UKMultipleStormOptions = new List<Autodesk.SOLLETRO.SSA.Data.MULTIPLE_STROM_OPTIONS>();
                                    batchStormOption.UKMultipleStormOptions.Add(multipleStrom);
                                }
                                
                            }
                            else
                            {
                                if (batchStormOption.IDFMultipleStormOptions != null)
                                {
                                    batchStormOption.IDFMultipleStormOptions.Add(multipleStrom);
                                }
                                else
                                {
                                    batchStormOption.IDFMultipleStormOptions = new List<Autodesk.SOLLETRO.SSA.Data.MULTIPLE_STROM_OPTIONS>();
                                    batchStormOption.IDFMultipleStormOptions.Add(multipleStrom);
                                }
                                
                            }
                        }

                        // The output storm is read again for every line, so the value from the
                        // last line wins. Without rain gages an unparseable value becomes return
                        // period 1.
                        if (Document.IsRaingageRequired())
                        {
                            var timeseries = Document.TimeSeriesList.GetTimeSeries(Autodesk.SOLLETRO.SSA.Data.TIMESERIES_SEARCH_ON.ON_LABEL, strData[4].Trim());
                            if (timeseries != null)
                            {
                                batchStormOption.OutputTimeSeriesHandle = timeseries.EntityHandle;
                            }
                        }
                        else
                        {
                            batchStormOption.OutputReturnPeriod = strData[4].ToIntDef(1);
                        }
                    }
                }
                // The options object, now holding every parsed storm and the last output setting,
                // is stored back on the document.
                Document.AnalysisOption.BatchRunOptions = batchStormOption;
            }
            catch
            {
                throw;
            }
        }

        private void ImportSingleStormData(Autodesk.SOLLETRO.SSA.Data.SSADocument Document, List<SECTION_PARAMETERS> LstData, AINP.STORM_TYPE StormType)
        {
            var Delimeters = new String[] { " " };
            string[] strData = null;
            // One SINGLE_STROM_OPTIONS object is shared by all lines of the section, so each later
            // line overwrites the fields set by earlier ones.
            var singleStorm = new Autodesk.SOLLETRO.SSA.Data.SINGLE_STROM_OPTIONS();
            try
            {
                Autodesk.SOLLETRO.SSA.Data.BATCH_ANALYSIS_OPTIONS BatchStormOption;

                foreach (var Line in LstData)
                {

                    // Column 1 is always the description. For EPA, column 0 is a time-series
                    // label, column 2 the raingage flag and column 3 the batch flag. For the other
                    // types, column 0 is the return period and column 2 the batch flag.
                    strData = (from field in Line.Line.SpiltEx(' ')
                               select field).ToArray();

                    if (strData.Length > 0)
                    {
                        // The batch options are read from the document again on each line, so each
                        // assignment at the end of the loop builds on the latest stored state.
                        BatchStormOption = Document.AnalysisOption.BatchRunOptions;

                        if (StormType == AINP.STORM_TYPE.EPA)
                        {
                            // The EPA storm is matched to a time series by its label. When no
                            // series matches, TimeSeriesHandle keeps its earlier value.
                            var timeseries = Document.TimeSeriesList.GetTimeSeries(Autodesk.SOLLETRO.SSA.Data.TIMESERIES_SEARCH_ON.ON_LABEL, strData[0].Trim());
                            if (timeseries != null)
                            {
                                singleStorm.TimeSeriesHandle = timeseries.EntityHandle;
                            }

                            // The two EPA flags use different signs. Raingages are assigned only
                            // for a negative value, while batch run is on only for a positive
                            // value. For example, fields Storm1, "Desc", -1, 1 give true for both,
                            // and -1, 0 give assigned raingages with no batch run.
                            singleStorm.IsAssignedRaingages = (strData[2].ToIntDef(0) < 0 ? true : false);

                            BatchStormOption.IsBatchRun = (strData[3].ToIntDef(0) > 0 ? true : false); ;
                        }
                        else
                        {
                            // For rational and UK storms, fields 5, "Design", 1 give return period
                            // 5, description Design and batch run on. A non-numeric return period
                            // becomes 0.
                            singleStorm.ReturnPeriod = strData[0].ToIntDef(0);
                            BatchStormOption.IsBatchRun = (strData[2].ToIntDef(0) > 0 ? true : false);
                        }
                        singleStorm.Description = strData[1].Trim().Trim('"');

                        // The shared storm object is attached to the batch options, which are then
                        // stored back on the document, so the document reflects the last line of
                        // the section.
                        BatchStormOption.SingleStormOptions = singleStorm;
                        Document.AnalysisOption.BatchRunOptions = BatchStormOption;
                    }
                }
            }
            catch
            {
                // Errors such as a line with too few columns are rethrown, and
                // ConvertToSSAEntities passes them on in turn.
                throw;
            }
        }
       

      

    }
}
