/*
 * Moves six groups of settings between SSA.ini and the shared ProjectINI state: each Import method
 * copies one section from the file into ProjectINI, and the matching Write method puts the same
 * fields back under the same keys. Every method builds its own IniFile on m_IniFilePath and first
 * checks that the file exists, so a missing file leaves ProjectINI unchanged on import and is
 * never created on write. Enum settings are stored by member name and read back by upper-casing
 * the text and matching it against the member names. Label settings are keyed by the element
 * type's integer value through m_LabelKeys.
 */
using System;
using System.IO;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// The importers and writers of the [Labels], [Defaults], [DefIDFequa], [Curb &amp; Gutter],
    /// [RAINFALL DESIGNER] and [UK_HYDROLOGY] sections of SSA.ini (keys as in INI_SECTION_TAGS)
    /// </summary>
    public partial class IniAccess
    {
        #region private data
        /// <summary>
        /// The [Labels] key of each ELEMENT_TYPE, indexed by its value; the key holds the prefix and
        /// "_Suffix", "_Digits" and "_Increment" are appended for the other label settings
        /// </summary>
        private static readonly string[] m_LabelKeys = new string[] {
                "Rain Gage", "Subbasin", "Junction", "Outfall", "Flow Diversion", "Inlet", "Storage Node",
                "Conveyance Link", "Pump", "Orifice", "Weir", "Outlet", "Storage Curve", "Flow Diversion Curve",
                "Outfall Tidal Curve", "Pump Curve", "Outlet Rating Curve", "Custom Pipe Geometry",
                "Control Settings", "Time Series", "Sanitary Time Pattern", "Irregular Cross Section",
                "RDII Unit Hydrograph", "Pollutant", "Pollutant Land Type", "Groundwater Aquifer",
                "Snow Pack", "Control Rule", "Climatology"
            };
        #endregion

        #region private import methods
        /// <summary>
        /// Reads the ID label settings of each element type into ProjectINI.IDLabelData
        /// </summary>
        private void ImportLabels()
        {
            IniFile objIniFile = null;
            ID_LABELS objLabel;
            // The section name is taken from INI_FILE_SECTIONS.LABELS through
            // StringEnum.GetStringValue, and WriteLabels resolves it the same way, so reader and
            // writer always address one section.
            string strSection = StringEnum.GetStringValue(INI_FILE_SECTIONS.LABELS);
            try
            {
                // Without the file nothing is read and every IDLabelData entry keeps its current
                // value; no exception is raised for a missing file.
                if (File.Exists(m_IniFilePath))
                {
                    // A fresh IniFile per method means no reader or writer object is shared
                    // between the calls of this class.
                    objIniFile = new IniFile(m_IniFilePath);
                    // i is both the index into m_LabelKeys and the key stored in IDLabelData, so
                    // entry i describes the element type whose value is i; all 29 names are read
                    // on every call, whether or not they appear in the file.
                    for (int i = 0; i < m_LabelKeys.Length; i++)
                    {
                        // A new ID_LABELS per type keeps entries from sharing an object;
                        // InitDefaults supplies whatever this loop does not overwrite.
                        objLabel = new ID_LABELS();
                        objLabel.InitDefaults();
                        // For i = 5 the keys read are "Inlet", "Inlet_Suffix", "Inlet_Digits" and
                        // "Inlet_Increment"; Prefix and Suffix take the read text as it is,
                        // replacing the InitDefaults values.
                        objLabel.Prefix = objIniFile.IniReadValue(strSection, m_LabelKeys[i]);
                        objLabel.Suffix = objIniFile.IniReadValue(strSection, m_LabelKeys[i] + "_Suffix");
                        // Digit and Increment go through ToIntDef with 1 as the default argument,
                        // so they too replace what InitDefaults set.
                        objLabel.Digit = objIniFile.IniReadValue(strSection, m_LabelKeys[i] + "_Digits").ToIntDef(1);
                        objLabel.Increment = objIniFile.IniReadValue(strSection, m_LabelKeys[i] + "_Increment").ToIntDef(1);
                        // Assigning by index replaces any earlier entry for this type, so a second
                        // import leaves the file's values rather than a mix of old and new.
                        ProjectINI.IDLabelData[i] = objLabel;
                    }
                }
            }
            catch
            {
                // The bare throw rethrows the same exception with its stack trace, so the caller
                // sees the IniFile or ProjectINI failure directly.
                throw;
            }
        }

        /// <summary>
        /// Reads the default IDF curve type
        /// </summary>
        private void ImportDefIDFData()
        {
            IniFile objIniFile = null;
            string strValue = string.Empty;
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    objIniFile = new IniFile(m_IniFilePath);
                    strValue = objIniFile.IniReadValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEF_IDFEQUA), "IDFEqua");
                    // An empty value is skipped so the current IDFCurveType stays as it was.
                    if (strValue.Length > 0)
                    {
                        // Enum.IsDefined with a string matches member names case-sensitively,
                        // which is why the text is upper-cased first: a stored "Method1" would
                        // become "METHOD1" and match only a member with that upper-case name. An
                        // unknown name is ignored and the current value kept, instead of reaching
                        // Enum.Parse, which would throw ArgumentException.
                        if (Enum.IsDefined(typeof(IDF_CURVE_TYPE), strValue.ToUpper()) == true)
                        {
                            // Parse runs only after IsDefined has confirmed the name, so it cannot
                            // fail on an unknown name here.
                            ProjectINI.IDFCurveType = (IDF_CURVE_TYPE)Enum.Parse(typeof(IDF_CURVE_TYPE), strValue.ToUpper());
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
        /// Reads the default roadway, gutter, grate, curb and median ditch properties of inlets
        /// </summary>
        private void ImportCurbAndGutterData()
        {
            IniFile objIniFile = null;
            string strSection = StringEnum.GetStringValue(INI_FILE_SECTIONS.CURB_AND_GUTTER);
            string strValue = string.Empty;
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    objIniFile = new IniFile(m_IniFilePath);
                    ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.RoadwaySlope = objIniFile.IniReadValue(strSection, "LONGITUDINAL_SLOPE").ToDoubleDef(0.01);
                    ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.RodwayCrossSlope = objIniFile.IniReadValue(strSection, "PAVE_CROSS_SLOPE").ToDoubleDef(0.02);
                    ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.ManningRoughness = objIniFile.IniReadValue(strSection, "MAN_ROUGHNESS").ToDoubleDef(0.016);
                    ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterCrossSlope = objIniFile.IniReadValue(strSection, "GUTTER_CROSS_SLOPE").ToDoubleDef(0.062);
                    ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterWidth = objIniFile.IniReadValue(strSection, "GUTTER_WIDTH").ToDoubleDef(2);
                    ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterDepression = objIniFile.IniReadValue(strSection, "GUTTER_DEPRESSION").ToDoubleDef(0.167);
                    // GRATE_TYPE is an enum name and gets the same upper-case and IsDefined check
                    // as the IDF curve type, so an unknown name leaves GrateType unchanged.
                    strValue = objIniFile.IniReadValue(strSection, "GRATE_TYPE");
                    if (strValue.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(GRATE_TYPE), strValue.ToUpper()) == true)
                        {
                            ProjectINI.GRATEPROPERTIES.GrateType = (GRATE_TYPE)Enum.Parse(typeof(GRATE_TYPE), strValue.ToUpper());
                        }
                    }
                    // GRATE_WIDTH is stored in GrateWidthDia, and WriteCurbAndGutterData writes
                    // GRATE_WIDTH back from that same field.
                    ProjectINI.GRATEPROPERTIES.GrateLength = objIniFile.IniReadValue(strSection, "GRATE_LENGTH").ToDoubleDef(3);
                    ProjectINI.GRATEPROPERTIES.GrateWidthDia = objIniFile.IniReadValue(strSection, "GRATE_WIDTH").ToDoubleDef(2);
                    // curb openings and slotted drains share one set of defaults: the curb keys are read
                    ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.OpeningLength = objIniFile.IniReadValue(strSection, "CURB_LENGTH").ToDoubleDef(2);
                    ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.OpeningHeight = objIniFile.IniReadValue(strSection, "CURB_HEIGHT").ToDoubleDef(0.146);
                    ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.CloggingFactor = objIniFile.IniReadValue(strSection, "CURB_CLOGGING_FACTOR").ToIntDef(0);
                    // The grate clogging factor lives on INLET_PHYSICAL_PROPERTIES, not on
                    // GRATEPROPERTIES, and the writer reads it from there too.
                    ProjectINI.INLET_PHYSICAL_PROPERTIES.GrateCloggingFactor = objIniFile.IniReadValue(strSection, "GRATE_CLOGGING_FACTOR").ToDoubleDef(0);
                    // The CHANNEL_* keys fill the median ditch defaults; both side slopes share
                    // the default 4 and the roughness shares 0.016 with the gutter.
                    ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.ChannelSlope = objIniFile.IniReadValue(strSection, "CHANNEL_SLOPE").ToDoubleDef(0.01);
                    ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.ChannelBottomWidth = objIniFile.IniReadValue(strSection, "CHANNEL_WIDTH").ToDoubleDef(2);
                    ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.LeftSideSlope = objIniFile.IniReadValue(strSection, "CHANNEL_LEFT_SLOPE").ToDoubleDef(4);
                    ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.RightSideSlope = objIniFile.IniReadValue(strSection, "CHANNEL_RIGHT_SLOPE").ToDoubleDef(4);
                    ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.ManningRoughness = objIniFile.IniReadValue(strSection, "CHANNEL_ROUGHNESS").ToDoubleDef(0.016);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the rainfall designer settings
        /// </summary>
        private void ImportRainFallDesigner()
        {
            IniFile objIniFile = null;
            string strSection = StringEnum.GetStringValue(INI_FILE_SECTIONS.RAINFALL_DESIGNER);
            string strValue = string.Empty;
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    objIniFile = new IniFile(m_IniFilePath);
                    // RAINFALL_TYPE and, further down, RAINFALL_PERIOD are enum names checked as
                    // in ImportDefIDFData; the fields between them are taken as the file holds
                    // them.
                    strValue = objIniFile.IniReadValue(strSection, "RAINFALL_TYPE");
                    if (strValue.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(RAINFALL_TYPE), strValue.ToUpper()) == true)
                        {
                            ProjectINI.RAINFALL_DESIGNER_DATA.RainfallType = (RAINFALL_TYPE)Enum.Parse(typeof(RAINFALL_TYPE), strValue.ToUpper());
                        }
                    }
                    // State is kept as the raw string, with no check against any list.
                    ProjectINI.RAINFALL_DESIGNER_DATA.State = objIniFile.IniReadValue(strSection, "RAINFALL_STATES");
                    // County is an integer read through ToIntDef with default 0, and
                    // WriteRainfallDesigner writes it back with Convert.ToString.
                    ProjectINI.RAINFALL_DESIGNER_DATA.County = objIniFile.IniReadValue(strSection, "RAINFALL_COUNTY").ToIntDef(0);
                    strValue = objIniFile.IniReadValue(strSection, "RAINFALL_PERIOD");
                    if (strValue.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(RETURN_PERIOD), strValue.ToUpper()) == true)
                        {
                            ProjectINI.RAINFALL_DESIGNER_DATA.ReturnPeriod = (RETURN_PERIOD)Enum.Parse(typeof(RETURN_PERIOD), strValue.ToUpper());
                        }
                    }
                    // UnitIntensity is likewise an integer with default 0.
                    ProjectINI.RAINFALL_DESIGNER_DATA.UnitIntensity = objIniFile.IniReadValue(strSection, "RAINFALL_INTENSITY").ToIntDef(0);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the UK design storm properties
        /// </summary>
        private void ImportUKHydrology()
        {
            IniFile objIniFile = null;
            string strSection = StringEnum.GetStringValue(INI_FILE_SECTIONS.UK_HYDROLOGY);
            string strValue = string.Empty;
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    objIniFile = new IniFile(m_IniFilePath);
                    // Geographical_Location is matched against UK_GEO_LOCATION with the same
                    // upper-case and IsDefined check as the other enum keys.
                    strValue = objIniFile.IniReadValue(strSection, "Geographical_Location");
                    if (strValue.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(UK_GEO_LOCATION), strValue.ToUpper()) == true)
                        {
                            ProjectINI.GeographicalLoction = (UK_GEO_LOCATION)Enum.Parse(typeof(UK_GEO_LOCATION), strValue.ToUpper());
                        }
                    }
                    // Postal code and town are stored as raw strings.
                    ProjectINI.PostalCode = objIniFile.IniReadValue(strSection, "Postal_Code");
                    ProjectINI.Town = objIniFile.IniReadValue(strSection, "Towns");
                    ProjectINI.SAAR = objIniFile.IniReadValue(strSection, "SAAR").ToDoubleDef(820);
                    ProjectINI.WRAP = objIniFile.IniReadValue(strSection, "WRAP").ToDoubleDef(4);
                    ProjectINI.HourIntensity = objIniFile.IniReadValue(strSection, "M5_60").ToDoubleDef(14.5);
                    ProjectINI.RRatio = objIniFile.IniReadValue(strSection, "r_Ratio").ToDoubleDef(0.23);
                    ProjectINI.TimeOfEntry = objIniFile.IniReadValue(strSection, "Time_Of_Entry").ToDoubleDef(5);
                    ProjectINI.VolRunoffCoeff = objIniFile.IniReadValue(strSection, "Volumetric_Runoff_Coeff").ToDoubleDef(0.75);
                    ProjectINI.MaxRainfallRate = objIniFile.IniReadValue(strSection, "Max_Rainfall_Rate").ToDoubleDef(200);
                    ProjectINI.SandRoughness = objIniFile.IniReadValue(strSection, "Equivalent_Sand_Roughness").ToDoubleDef(0.6);
                    ProjectINI.ImperviousArea = objIniFile.IniReadValue(strSection, "Percentage_Impervious_Area").ToDoubleDef(75);
                    // Rainfall_Profile follows the same enum check, so an unknown profile name
                    // keeps the current RainfallProfile.
                    strValue = objIniFile.IniReadValue(strSection, "Rainfall_Profile");
                    if (strValue.Length > 0)
                    {
                        if (Enum.IsDefined(typeof(UK_RAINFALL_PROFILE), strValue.ToUpper()) == true)
                        {
                            ProjectINI.RainfallProfile = (UK_RAINFALL_PROFILE)Enum.Parse(typeof(UK_RAINFALL_PROFILE), strValue.ToUpper());
                        }
                    }
                    // Only the exact text "1" sets IsARF; "0", "true", " 1" or an absent value all
                    // give false. WriteUKHydrology writes "1" or "0", so the flag reads back the
                    // same.
                    ProjectINI.IsARF = (objIniFile.IniReadValue(strSection, "Areal_Reduction_Factor") == "1" ? true : false);
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region private write methods
        /// <summary>
        /// Writes the ID label settings of ProjectINI.IDLabelData
        /// </summary>
        private void WriteLabels()
        {
            string strSection = StringEnum.GetStringValue(INI_FILE_SECTIONS.LABELS);
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    IniFile myIni = new IniFile(m_IniFilePath);
                    // Iterates only the keys present in IDLabelData, so types with no entry are
                    // not written and their existing lines in the file stay as they were.
                    foreach (int intType in ProjectINI.IDLabelData.Keys)
                    {
                        // A key outside 0 to 28 has no name in m_LabelKeys and is skipped instead
                        // of raising IndexOutOfRangeException.
                        if (intType < 0 || intType >= m_LabelKeys.Length)
                        {
                            continue;
                        }
                        // Four keys per type mirror the four that ImportLabels reads; type 0
                        // writes "Rain Gage", "Rain Gage_Suffix", "Rain Gage_Digits" and "Rain
                        // Gage_Increment".
                        myIni.IniWriteValue(strSection, m_LabelKeys[intType], ProjectINI.IDLabelData[intType].Prefix);
                        myIni.IniWriteValue(strSection, m_LabelKeys[intType] + "_Suffix", ProjectINI.IDLabelData[intType].Suffix);
                        // Digit and Increment are written as text with Convert.ToString so
                        // ImportLabels can parse them back with ToIntDef.
                        myIni.IniWriteValue(strSection, m_LabelKeys[intType] + "_Digits", Convert.ToString(ProjectINI.IDLabelData[intType].Digit));
                        myIni.IniWriteValue(strSection, m_LabelKeys[intType] + "_Increment", Convert.ToString(ProjectINI.IDLabelData[intType].Increment));
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the rainfall designer settings
        /// </summary>
        private void WriteRainfallDesigner()
        {
            // Writes the five keys ImportRainFallDesigner reads; the file at m_IniFilePath must
            // already exist, since nothing is written otherwise.
            string strSection = StringEnum.GetStringValue(INI_FILE_SECTIONS.RAINFALL_DESIGNER);
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    IniFile myIni = new IniFile(m_IniFilePath);
                    // Enum values are written with ToString, giving the member name; the import
                    // upper-cases what it reads, so the value reads back when the member names are
                    // upper-case.
                    myIni.IniWriteValue(strSection, "RAINFALL_TYPE", ProjectINI.RAINFALL_DESIGNER_DATA.RainfallType.ToString());
                    myIni.IniWriteValue(strSection, "RAINFALL_STATES", ProjectINI.RAINFALL_DESIGNER_DATA.State);
                    myIni.IniWriteValue(strSection, "RAINFALL_COUNTY", Convert.ToString(ProjectINI.RAINFALL_DESIGNER_DATA.County));
                    myIni.IniWriteValue(strSection, "RAINFALL_PERIOD", ProjectINI.RAINFALL_DESIGNER_DATA.ReturnPeriod.ToString());
                    myIni.IniWriteValue(strSection, "RAINFALL_INTENSITY", Convert.ToString(ProjectINI.RAINFALL_DESIGNER_DATA.UnitIntensity));
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the UK design storm properties
        /// </summary>
        private void WriteUKHydrology()
        {
            string strSection = StringEnum.GetStringValue(INI_FILE_SECTIONS.UK_HYDROLOGY);
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    IniFile myIni = new IniFile(m_IniFilePath);
                    // Each key here is the one ImportUKHydrology reads, so renaming a key means
                    // changing both methods.
                    myIni.IniWriteValue(strSection, "Geographical_Location", ProjectINI.GeographicalLoction.ToString());
                    myIni.IniWriteValue(strSection, "Postal_Code", ProjectINI.PostalCode);
                    myIni.IniWriteValue(strSection, "Towns", ProjectINI.Town);
                    // Convert.ToString formats each double with the current culture's number
                    // format.
                    myIni.IniWriteValue(strSection, "SAAR", Convert.ToString(ProjectINI.SAAR));
                    myIni.IniWriteValue(strSection, "WRAP", Convert.ToString(ProjectINI.WRAP));
                    myIni.IniWriteValue(strSection, "M5_60", Convert.ToString(ProjectINI.HourIntensity));
                    myIni.IniWriteValue(strSection, "r_Ratio", Convert.ToString(ProjectINI.RRatio));
                    myIni.IniWriteValue(strSection, "Time_Of_Entry", Convert.ToString(ProjectINI.TimeOfEntry));
                    myIni.IniWriteValue(strSection, "Volumetric_Runoff_Coeff", Convert.ToString(ProjectINI.VolRunoffCoeff));
                    myIni.IniWriteValue(strSection, "Max_Rainfall_Rate", Convert.ToString(ProjectINI.MaxRainfallRate));
                    myIni.IniWriteValue(strSection, "Equivalent_Sand_Roughness", Convert.ToString(ProjectINI.SandRoughness));
                    myIni.IniWriteValue(strSection, "Percentage_Impervious_Area", Convert.ToString(ProjectINI.ImperviousArea));
                    myIni.IniWriteValue(strSection, "Rainfall_Profile", ProjectINI.RainfallProfile.ToString());
                    // IsARF becomes "1" or "0", the two forms the import tells apart by comparing
                    // with "1".
                    myIni.IniWriteValue(strSection, "Areal_Reduction_Factor", ProjectINI.IsARF ? "1" : "0");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the default roadway, gutter, grate, curb and median ditch properties of inlets
        /// </summary>
        private void WriteCurbAndGutterData()
        {
            string strSection = StringEnum.GetStringValue(INI_FILE_SECTIONS.CURB_AND_GUTTER);
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    IniFile myIni = new IniFile(m_IniFilePath);
                    // Every key ImportCurbAndGutterData reads is written here from the same field
                    // it fills.
                    myIni.IniWriteValue(strSection, "LONGITUDINAL_SLOPE", Convert.ToString(ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.RoadwaySlope));
                    myIni.IniWriteValue(strSection, "PAVE_CROSS_SLOPE", Convert.ToString(ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.RodwayCrossSlope));
                    myIni.IniWriteValue(strSection, "MAN_ROUGHNESS", Convert.ToString(ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.ManningRoughness));
                    myIni.IniWriteValue(strSection, "GUTTER_CROSS_SLOPE", Convert.ToString(ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterCrossSlope));
                    myIni.IniWriteValue(strSection, "GUTTER_WIDTH", Convert.ToString(ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterWidth));
                    myIni.IniWriteValue(strSection, "GUTTER_DEPRESSION", Convert.ToString(ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterDepression));
                    // The grate type is written by member name, the form the import matches after
                    // upper-casing.
                    myIni.IniWriteValue(strSection, "GRATE_TYPE", ProjectINI.GRATEPROPERTIES.GrateType.ToString());
                    myIni.IniWriteValue(strSection, "GRATE_LENGTH", Convert.ToString(ProjectINI.GRATEPROPERTIES.GrateLength));
                    myIni.IniWriteValue(strSection, "GRATE_WIDTH", Convert.ToString(ProjectINI.GRATEPROPERTIES.GrateWidthDia));
                    myIni.IniWriteValue(strSection, "CURB_LENGTH", Convert.ToString(ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.OpeningLength));
                    myIni.IniWriteValue(strSection, "CURB_HEIGHT", Convert.ToString(ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.OpeningHeight));
                    // The slotted drain keys receive the same OpeningLength and OpeningHeight as
                    // the curb keys because one object holds both sets of defaults;
                    // ImportCurbAndGutterData reads only the curb keys back.
                    myIni.IniWriteValue(strSection, "SLOTTED_DRAIN_LENGTH", Convert.ToString(ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.OpeningLength));
                    myIni.IniWriteValue(strSection, "SLOTTED_DRAIN_HEIGHT", Convert.ToString(ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.OpeningHeight));
                    myIni.IniWriteValue(strSection, "GRATE_CLOGGING_FACTOR", Convert.ToString(ProjectINI.INLET_PHYSICAL_PROPERTIES.GrateCloggingFactor));
                    myIni.IniWriteValue(strSection, "CURB_CLOGGING_FACTOR", Convert.ToString(ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.CloggingFactor));
                    // Likewise the curb and slotted clogging keys both get the single
                    // CloggingFactor value.
                    myIni.IniWriteValue(strSection, "SLOTTED_CLOGGING_FACTOR", Convert.ToString(ProjectINI.CURB_SLOTTED_DRAIN_PROERTIES.CloggingFactor));
                    myIni.IniWriteValue(strSection, "CHANNEL_SLOPE", Convert.ToString(ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.ChannelSlope));
                    myIni.IniWriteValue(strSection, "CHANNEL_WIDTH", Convert.ToString(ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.ChannelBottomWidth));
                    myIni.IniWriteValue(strSection, "CHANNEL_LEFT_SLOPE", Convert.ToString(ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.LeftSideSlope));
                    myIni.IniWriteValue(strSection, "CHANNEL_RIGHT_SLOPE", Convert.ToString(ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.RightSideSlope));
                    myIni.IniWriteValue(strSection, "CHANNEL_ROUGHNESS", Convert.ToString(ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.ManningRoughness));
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the default IDF curve type
        /// </summary>
        private void WriteDefIDFData()
        {
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    IniFile myIni = new IniFile(m_IniFilePath);
                    // Writes the IDF curve type by member name, the form ImportDefIDFData matches
                    // after upper-casing.
                    myIni.IniWriteValue(StringEnum.GetStringValue(INI_FILE_SECTIONS.DEF_IDFEQUA), "IDFEqua", ProjectINI.IDFCurveType.ToString());
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the project defaults that ImportDefaults reads
        /// </summary>
        private void WriteDefaults()
        {
            string strSection = StringEnum.GetStringValue(INI_FILE_SECTIONS.DEFAULTS);
            try
            {
                if (File.Exists(m_IniFilePath))
                {
                    IniFile myIni = new IniFile(m_IniFilePath);
                    // Enum defaults such as FLOW_UNITS are written with ToString and numeric ones
                    // with Convert.ToString, so each key holds a member name or a number as text.
                    myIni.IniWriteValue(strSection, "FLOW_UNITS", ProjectINI.FlowUnit.ToString());
                    myIni.IniWriteValue(strSection, "Subbasin_Method", ProjectINI.HydrologyMethod.ToString());
                    myIni.IniWriteValue(strSection, "Time_of_Conc", ProjectINI.TimeofConc.ToString());
                    myIni.IniWriteValue(strSection, "MINIMUM_ALLOWABLE_TOC", Convert.ToString(ProjectINI.MinAllowableTOC));
                    myIni.IniWriteValue(strSection, "STORM_DURATION", Convert.ToString(ProjectINI.StormDuration));
                    myIni.IniWriteValue(strSection, "DEPTH_ELEVATION", ProjectINI.DepthElevation.ToString());
                    // FEET_INCH holds the diameter unit of the link defaults and AREA_UNIT the
                    // area unit of the subbasin defaults, both taken from nested defaults objects
                    // on ProjectINI.
                    myIni.IniWriteValue(strSection, "FEET_INCH", ProjectINI.LINKS_DEFAULTS.DiaUnit.ToString());
                    myIni.IniWriteValue(strSection, "AREA_UNIT", ProjectINI.SUBBASIN_DEFAULTS.AreaUnit.ToString());
                    myIni.IniWriteValue(strSection, "POND_EXFILTRATION", ProjectINI.Exfiltration.ToString());
                    myIni.IniWriteValue(strSection, "FORCE_MAIN_EQUATION", ProjectINI.ForceMainEquation.ToString());
                    myIni.IniWriteValue(strSection, "ASCENDING_LIMB", Convert.ToString(ProjectINI.AscendingLimb));
                    myIni.IniWriteValue(strSection, "RESCEDING_LIMB", Convert.ToString(ProjectINI.ResendingLimb));
                    myIni.IniWriteValue(strSection, "Gutter_Spread_Warning", Convert.ToString(ProjectINI.INLET_DEFAULTS.GutterSpreadWarning));
                    myIni.IniWriteValue(strSection, "GLOBAL_FLOW_UNITS", ProjectINI.GlobalFlowUnit.ToString());
                    // This flag comes from GeneralOptions rather than ProjectINI and is written as
                    // the text TRUE or FALSE, not as 1 or 0 like the areal reduction flag.
                    myIni.IniWriteValue(strSection, "AUTO_START_LAST_PROJECT", GeneralOptions.IsAutoOpenLastProject ? "TRUE" : "FALSE");
                    myIni.IniWriteValue(strSection, "SUBCATCH_AREA", Convert.ToString(ProjectINI.SUBBASIN_DEFAULTS.Area));
                    myIni.IniWriteValue(strSection, "SUBCATCH_WIDTH", Convert.ToString(ProjectINI.SUBBASIN_DEFAULTS.EquivalentLength));
                    myIni.IniWriteValue(strSection, "SUBCATCH_SLOPE", Convert.ToString(ProjectINI.SUBBASIN_DEFAULTS.AverageSlope));
                    myIni.IniWriteValue(strSection, "SUBCATCH_IMPERV", Convert.ToString(ProjectINI.SUBBASIN_DEFAULTS.ImperviousArea));
                    myIni.IniWriteValue(strSection, "SUBCATCH_IMPERV_N", Convert.ToString(ProjectINI.SUBBASIN_DEFAULTS.ImperviousRoughness));
                    myIni.IniWriteValue(strSection, "SUBCATCH_PERV_N", Convert.ToString(ProjectINI.SUBBASIN_DEFAULTS.PerviousRoughness));
                    myIni.IniWriteValue(strSection, "SUBCATCH_IMPERV_DS", Convert.ToString(ProjectINI.SUBBASIN_DEFAULTS.ImperviousDepressionDepth));
                    myIni.IniWriteValue(strSection, "SUBCATCH_PERV_DS", Convert.ToString(ProjectINI.SUBBASIN_DEFAULTS.PerviousDepressionDepth));
                    myIni.IniWriteValue(strSection, "SUBCATCH_PCTZERO", Convert.ToString(ProjectINI.SUBBASIN_DEFAULTS.ImperviousNoDepression));
                    myIni.IniWriteValue(strSection, "NODE_INVERT", Convert.ToString(ProjectINI.NODE_DEFAULTS.InvertElevation));
                    myIni.IniWriteValue(strSection, "INLET_NODE_INVERT", Convert.ToString(ProjectINI.INLET_DEFAULTS.InvertElevation));
                    myIni.IniWriteValue(strSection, "NODE_DEPTH", Convert.ToString(ProjectINI.NODE_DEFAULTS.StrutureHeight));
                    myIni.IniWriteValue(strSection, "INLET_STUCTURE_HEIGHT", Convert.ToString(ProjectINI.INLET_DEFAULTS.StructureHeight));
                    myIni.IniWriteValue(strSection, "NODE_SUMP_DEPTH", Convert.ToString(ProjectINI.NODE_DEFAULTS.SumpDepth));
                    myIni.IniWriteValue(strSection, "INLET_SUMP_DEPTH", Convert.ToString(ProjectINI.INLET_DEFAULTS.SumpDepth));
                    myIni.IniWriteValue(strSection, "CONDUIT_LENGTH", Convert.ToString(ProjectINI.LINKS_DEFAULTS.Length));
                    myIni.IniWriteValue(strSection, "CONDUIT_SHAPE", ProjectINI.LINKS_DEFAULTS.GeometryType.ToString());
                    myIni.IniWriteValue(strSection, "CONDUIT_ROUGHNESS", Convert.ToString(ProjectINI.LINKS_DEFAULTS.ManningRoughness));
                    myIni.IniWriteValue(strSection, "INFILTRATION", ProjectINI.InfiltrationMethod.ToString());
                    myIni.IniWriteValue(strSection, "ROUTING_MODEL", ProjectINI.FlowRouting.ToString());
                    // The INFIL_PARAM keys are shared by all infiltration methods and their
                    // meaning depends on the INFILTRATION value written just above: curve number
                    // writes two, Green-Ampt three and Horton five. Keys a method does not write
                    // keep whatever the file held before, and any other method writes none of
                    // them.
                    if (ProjectINI.InfiltrationMethod == EPA_INFILTRATION_METHODS.CURVE_NUMBER)
                    {
                        // For curve number, PARAM1 is the drying time and PARAM2 the conductivity.
                        myIni.IniWriteValue(strSection, "INFIL_PARAM1", Convert.ToString(ProjectINI.CURVE_NUMBER_INFIL.DryingTime));
                        myIni.IniWriteValue(strSection, "INFIL_PARAM2", Convert.ToString(ProjectINI.CURVE_NUMBER_INFIL.Conductivity));
                    }
                    else if (ProjectINI.InfiltrationMethod == EPA_INFILTRATION_METHODS.GREEN_AMPT)
                    {
                        // For Green-Ampt, PARAM1 to PARAM3 are suction head, conductivity and
                        // initial deficit, in that order.
                        myIni.IniWriteValue(strSection, "INFIL_PARAM1", Convert.ToString(ProjectINI.GREEN_AMPT_INFIL.SuctionHead));
                        myIni.IniWriteValue(strSection, "INFIL_PARAM2", Convert.ToString(ProjectINI.GREEN_AMPT_INFIL.Conductivity));
                        myIni.IniWriteValue(strSection, "INFIL_PARAM3", Convert.ToString(ProjectINI.GREEN_AMPT_INFIL.InitialDeficit));
                    }
                    else if (ProjectINI.InfiltrationMethod == EPA_INFILTRATION_METHODS.HORTON)
                    {
                        // For Horton, PARAM1 to PARAM5 are the maximum and minimum infiltration
                        // rates, the decay constant, the drying time and the maximum volume, in
                        // that order.
                        myIni.IniWriteValue(strSection, "INFIL_PARAM1", Convert.ToString(ProjectINI.HORTON_INFIL.MaxInfilRate));
                        myIni.IniWriteValue(strSection, "INFIL_PARAM2", Convert.ToString(ProjectINI.HORTON_INFIL.MinInfilRate));
                        myIni.IniWriteValue(strSection, "INFIL_PARAM3", Convert.ToString(ProjectINI.HORTON_INFIL.DecayConstant));
                        myIni.IniWriteValue(strSection, "INFIL_PARAM4", Convert.ToString(ProjectINI.HORTON_INFIL.DryingTime));
                        myIni.IniWriteValue(strSection, "INFIL_PARAM5", Convert.ToString(ProjectINI.HORTON_INFIL.MaxVolume));
                    }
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
