/*
 * Imports an STM project file into an SSADocument and prepares the log of how imported parts were
 * mapped. Each ImportSTMFile overload sets the thread culture, loads the mapping definitions into
 * XMLMap and copies their capture curves into the document, then hands the file to Read.
 * ReadProjectData handles the project header records and ReadLineData handles one line record at a
 * time. ReadLineData builds one Hashtable per pipe line in LinkData and stores IDF rainfall tables
 * in IDFDataTable, and both stay on the instance for later steps. XMLMap must be loaded before
 * ReadCaptureCurves or either log helper runs, because it starts null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.Utils;
using Node = Autodesk.SOLLETRO.Data.Node;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    public partial class STMInterop
    {
        #region Variables

        /// <summary>
        /// Set only by the four-argument ImportSTMFile; CurrentDocument reads the document through
        /// it.
        /// </summary>
        private SSADatabase m_SSADb;

        /// <summary>
        /// The record for the pipe line currently being parsed, keyed by LINE_FIELDS values.
        /// ReadLineData replaces it on every LINE_NO record and then fills it from the records that
        /// follow.
        /// </summary>
        public Hashtable LinkData;
        /// <summary>
        /// Holds the most recent IDF block only, because each IDF_POLY or IDF_FHA record replaces
        /// the whole table. It has two entries: the header rows under IDF_POLY or IDF_FHA, and the
        /// curve rows under IDF_CURVE.
        /// </summary>
        public Hashtable IDFDataTable;
        /// <summary>
        /// Null until ReadMappingDefinitions runs, and ReadCaptureCurves and both log helpers
        /// dereference it.
        /// </summary>
        private XMLMapping.XMLMapping XMLMap = null;

        /// <summary>
        /// Filled from the COMPOSITE_C1, C2 and C3 project records and kept for later use; each
        /// falls back to 0.
        /// </summary>
        public double RunoffCoeff1 = 0.0;
        public double RunoffCoeff2 = 0.0;
        public double RunoffCoeff3 = 0.0;
        public double POffsetX = 0.0;
        public double POffsetY = 0.0;

        #endregion

        #region Properties

        /// <summary>
        /// current db.
        /// </summary>
        public SSADocument CurrentDocument
        {
            // Returns null until the four-argument ImportSTMFile has created m_SSADb, and it is
            // not affected by the three-argument overload.
            get { return null != m_SSADb ? m_SSADb.SSADoc : null; }
        }

        #endregion

        #region Init CaptureCurves

        /// <summary>
        /// Initialize the Capture Curves
        /// </summary>
        private void ReadCaptureCurves(SSADocument CurrDoc)
        {
            // Keys of the capture curve map are curve labels, so the lookup below matches on label
            // rather than handle.
            foreach(string CurveID in this.XMLMap.m_MapCaptureCurve.Keys)
            {
                // A curve is added only when no curve with that label exists yet, so importing
                // again into the same document does not duplicate capture curves.
                if(null == CurrDoc.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, CurveID))
                {
                    // A null entry in the map is skipped.
                    Curve oTempCurve = (Curve)this.XMLMap.m_MapCaptureCurve[CurveID];

                    if(null != oTempCurve)
                    {
                        // The mapped curve is copied and gets a fresh handle from the document, so
                        // the document owns a separate object with its own handle.
                        Curve oCaptureCurve = new Curve(oTempCurve);
                        oCaptureCurve.EntityHandle = CurrDoc.GetNextHandle();
                        CurrDoc.Curves.Add(oCaptureCurve);
                    }
                } 
            }
        }

        #endregion

        #region Read the STM File

        /// <summary>
        /// Read the STM file into the document
        /// </summary>
        public bool ImportSTMFile(string STMFilePath, SSADocument CurrDoc, bool IsUpdateDoc)
        {
            // The culture is set before any parsing, so the numeric text read from the file is
            // interpreted under that culture.
            Data.Utils.SetThreadCulture(System.Threading.Thread.CurrentThread);

            // Mapping must be loaded first because ReadCaptureCurves reads XMLMap.
            ReadMappingDefinitions();

            // The capture curves are added before the existence check, so a missing STM file still
            // leaves them in the document while the method returns false.
            ReadCaptureCurves(CurrDoc);

            if (!File.Exists(STMFilePath)) return false;

            // The copy is written to a fixed file name in the document's temp folder and
            // overwritten on every import. Read is still given the source path, not this copy.
            string STMTempFile = CurrDoc.DocTempPath + "STMProjectFile.stm";

            CopySTMFile(STMFilePath, STMTempFile);

            bool returnValue = Read(CurrDoc, STMFilePath, IsUpdateDoc);

            return returnValue;
        }

        /// <summary>
        /// Works on m_SSADb.SSADoc instead of the caller's document unless IsUpdateDoc is true, in
        /// which case CurrDoc becomes that document. It also records the drawing path as the
        /// backdrop file, and it makes no temp copy of the STM file.
        /// </summary>
        public bool ImportSTMFile(string STMFilePath, string DrawingFilePath, SSADocument CurrDoc, bool IsUpdateDoc)
        {
            // A new database is created on every call, replacing any earlier one, so
            // CurrentDocument changes with each import.
            m_SSADb = new SSADatabase();

            if(IsUpdateDoc)
            {
                m_SSADb.SSADoc = CurrDoc;
            }

            Data.Utils.SetThreadCulture(System.Threading.Thread.CurrentThread);

            ReadMappingDefinitions();

            ReadCaptureCurves(m_SSADb.SSADoc);

            if (!File.Exists(STMFilePath)) return false;

            // The backdrop path is set only once the STM file is known to exist.
            m_SSADb.SSADoc.BackDropFile = DrawingFilePath;

            bool returnValue = Read(m_SSADb.SSADoc, STMFilePath, IsUpdateDoc);

            return returnValue;
        }

        /// <summary>
        /// Converts an STM junction type code into a resource string. Each known code has its own
        /// string, and any unknown code gets the manhole string.
        /// </summary>
        private string GetSTMNodeType(int NodeType)
        {
            switch (NodeType)
            {
                case (int)STMNODE_TYPE.MANHOLE:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsManhole;
                case (int)STMNODE_TYPE.CURB_INLET:
                    return global::Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsCurbInlet;
                case (int)STMNODE_TYPE.GRATE_INLET:
                    return global::Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsGrateInlet;
                case (int)STMNODE_TYPE.COMBINATION_INLET:
                    return global::Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsCombinationInlet;
                case (int)STMNODE_TYPE.GENERIC_INLET:
                    return global::Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsGenericInlet;
                case (int)STMNODE_TYPE.OPEN_HEADWALL:
                    return global::Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsOpenHeadwall;
                case (int)STMNODE_TYPE.NO_JUNCTION:
                    return global::Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsNoJunction;
                case (int)STMNODE_TYPE.DROP_CURB_INLET:
                    return global::Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsDropCurbInlet;
                case (int)STMNODE_TYPE.DROP_GRATE_INLET:
                    return global::Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsDropGrateInlet;
                default:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsManhole;
            }
        }

        /// <summary>
        /// Gives the node type name written to the import log. Several STM codes share a name here:
        /// manhole, open headwall, no junction and unknown codes all log as a junction, curb and
        /// drop curb both log as a curb opening inlet, and combination and generic both log as a
        /// combination inlet.
        /// </summary>
        private string GetLogImportNodeType(int NodeType)
        {
            switch (NodeType)
            {
                case (int)STMNODE_TYPE.MANHOLE:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsJunction;
                case (int)STMNODE_TYPE.CURB_INLET:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsCurbOpeningInlet;
                case (int)STMNODE_TYPE.GRATE_INLET:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsGrateInlet;
                case (int)STMNODE_TYPE.COMBINATION_INLET:
                case (int)STMNODE_TYPE.GENERIC_INLET:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsCombinationInlet;
                case (int)STMNODE_TYPE.OPEN_HEADWALL:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsJunction;
                case (int)STMNODE_TYPE.NO_JUNCTION:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsJunction;
                case (int)STMNODE_TYPE.DROP_CURB_INLET:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsCurbOpeningInlet;
                // A drop grate inlet is logged as a median ditch inlet, not as a grate inlet.
                case (int)STMNODE_TYPE.DROP_GRATE_INLET:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsMedianDitchInlet;
                default:
                    return Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsJunction;
            }
        }

        /// <summary>
        /// Create a copy of the STM File
        /// </summary>
        private void CopySTMFile(string STMSourcePath, string STMDestinationPath)
        {
            // The third argument is true, so an existing copy at the destination is overwritten
            // instead of raising an IOException.
            File.Copy(STMSourcePath, STMDestinationPath, true);
        }

        /// <summary>
        /// Tries to Retrive the Civil 3D Mapping Definition Xml File
        /// </summary>
        private string GetCivilMappingDefinitionFile()
        {
            // Stays empty when neither registry key exists, and that empty path is what
            // LoadMappingDefinitions then receives.
            string STMMappingFile = string.Empty;
            // The path is read from HKEY_LOCAL_MACHINE, first from the native view of the key.
            Microsoft.Win32.RegistryKey locations = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Autodesk\SSA\R6.0\Civil");

            if (object.ReferenceEquals(null, locations))
            {
                // The fallback opens the WOW6432Node path, where values written by a 32-bit
                // installer appear on 64-bit Windows.
                locations = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\WOW6432Node\Autodesk\SSA\R6.0\Civil");
            }

            if (!object.ReferenceEquals(null, locations))
            {
                STMMappingFile = locations.GetValue("MappingDefinitionLocation").ToString();
            }


            return STMMappingFile;
        }

        /// <summary>
        /// Create a instance of class for the Mapping Definitions
        /// </summary>
        private void ReadMappingDefinitions()
        {
            string XMLMappingFile = "";
            try
            {
                XMLMappingFile = GetCivilMappingDefinitionFile();
                // A new XMLMapping replaces any earlier one on each import, so the mapping file is
                // reloaded every time.
                XMLMap = new XMLMapping.XMLMapping();
                // The load result is recorded in the import log so that it can report whether the
                // mapping file was found.
                STMInteropLog.IsCivilMappingFileFound = XMLMap.LoadMappingDefinitions(XMLMappingFile);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Read the Project Parameters
        /// </summary>
        private void ReadProjectData(SSADocument Document, string currentLine, bool IsUpdateDoc)
        {
            // Handles one project header line of the form key,value. The key's position in the
            // ProjectData array is compared against the PROJECT_FIELDS values, so the order of
            // that array must match the enum.
            char[] Delimiter = { ',' };
            string[] fields = null;
            // RemoveEmptyEntries drops empty fields, so "a,,b" yields two fields and the value is
            // still at index 1.
            fields = currentLine.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 1) return;
            // Quotes become spaces and are then trimmed away, so "\"Key\"" is looked up as Key.
            string value = fields[0].Replace('"', ' ');
            int RecordType = Array.IndexOf(this.ProjectData, value.Trim());
            if(0 > RecordType)
            {
                // A second lookup is tried with '=' removed, so a key written as "Key=" still
                // matches Key. If both lookups miss, RecordType is -1 and the default case ignores
                // the line.
                value = value.Replace('=', ' ');
                RecordType = Array.IndexOf(this.ProjectData, value.Trim());
            }

            switch (RecordType)
            {
                case (int)PROJECT_FIELDS.PROJECT_TITLE:
                    break;
                case (int)PROJECT_FIELDS.SI_UNITS:
                    LINKS_DEFAULTS LinkDefaults = Document.ProjectOptions.LinksDefaults;
                    SUBBASIN_DEFAULTS SubBasinDefaults = Document.ProjectOptions.SubbasinDefaults;

                    // Only the exact text #FALSE# selects US units (cfs, feet, square feet). Any
                    // other value selects metric units (cms, millimetres, square metres).
                    if (fields[1].Trim() == "#FALSE#")
                    {
                        // IP
                        Document.ProjectOptions.FlowUnit = FLOW_UNITS.CFS;
                        Document.ProjectOptions.GlobalFlowUnit = FLOW_UNITS.CFS;
                        Document.ProjectOptions.UnitSystem = UNIT_SYSTEM.US;
                        LinkDefaults.DiaUnit = DIAMETER_UNIT.FT;
                        SubBasinDefaults.AreaUnit = AREA_UNIT.SQ_FT;
                    }
                    else
                    {
                        // SI
                        Document.ProjectOptions.FlowUnit = FLOW_UNITS.CMS;
                        Document.ProjectOptions.GlobalFlowUnit = FLOW_UNITS.CMS;
                        Document.ProjectOptions.UnitSystem = UNIT_SYSTEM.METRIC;
                        LinkDefaults.DiaUnit = DIAMETER_UNIT.MM;
                        SubBasinDefaults.AreaUnit = AREA_UNIT.SQ_M;
                    }

                    // The updated link and subbasin defaults, together with the hydrology method
                    // TR55M and the time of concentration method CFM_TR21, are written back only
                    // for a new document. An update keeps the existing document's methods.
                    if (!IsUpdateDoc)
                    {
                        Document.ProjectOptions.LinksDefaults = LinkDefaults;
                        Document.ProjectOptions.SubbasinDefaults = SubBasinDefaults;
                        Document.ProjectOptions.HydrologyMethod = HYDROLOGY_METHOD.TR55M;
                        Document.ProjectOptions.TimeofConc = TOC_METHOD.CFM_TR21;
                    }
                    break;
                case (int)PROJECT_FIELDS.HYD_RETURN_PERIOD:
                    // The same return period text is stored twice: once as a double on the project
                    // options and once as an int on the single storm options. Both use 2 as the
                    // fallback.
                    Document.ProjectOptions.RetrunPeriod = fields[1].Trim().ToDoubleDef(2);
                    BATCH_ANALYSIS_OPTIONS BatchRunOptions = Document.AnalysisOption.BatchRunOptions;
                    // The nested options are fetched, changed and then assigned back level by
                    // level, from the single storm options through the batch options to the
                    // analysis options.
                    SINGLE_STROM_OPTIONS  SingleStormOptions = Document.AnalysisOption.BatchRunOptions.SingleStormOptions;
                    SingleStormOptions.ReturnPeriod = fields[1].Trim().ToIntDef(2);
                    BatchRunOptions.SingleStormOptions = SingleStormOptions;
                    Document.AnalysisOption.BatchRunOptions = BatchRunOptions;
                    break;
                case (int)PROJECT_FIELDS.MIN_SLOPE:
                    Document.ProjectOptions.MinConduitSlope = fields[1].Trim().ToDoubleDef(0);
                    break;
                case (int)PROJECT_FIELDS.COMPOSITE_C1:
                    RunoffCoeff1 = fields[1].Trim().ToDoubleDef(0);
                    break;
                case (int)PROJECT_FIELDS.COMPOSITE_C2:
                    RunoffCoeff2 = fields[1].Trim().ToDoubleDef(0);
                    break;
                case (int)PROJECT_FIELDS.COMPOSITE_C3:
                    RunoffCoeff3 = fields[1].Trim().ToDoubleDef(0);
                    break;
                case (int)PROJECT_FIELDS.MINIMUM_TC_USED_TO_CALC_INTENSITY:
                    // A missing or unreadable value falls back to 5 for the minimum time of
                    // concentration.
                    Document.ProjectOptions.MinAllowableTOC = fields[1].Trim().ToDoubleDef(5);
                    break;
                case (int)PROJECT_FIELDS.TOTAL_NO_LINES:
                    // Stored in TotalLinks, the number of line records the file declares.
                    TotalLinks = fields[1].Trim().ToIntDef(0);
                    break;
                case (int)PROJECT_FIELDS.USERID_1:
                    
                    break;
                case (int)PROJECT_FIELDS.USERID_2:
                    
                    break;
                case (int)PROJECT_FIELDS.USERID_3:
                    
                    break;
                case (int)PROJECT_FIELDS.USERID_4:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Read through each line to get the Pipe Conduit and Structure Parameters
        /// </summary>
        private void ReadLineData(SSADocument Document, string CurrentLine, StreamReader STMFileReader)
        {
            // Handles one record of a line block. Every record except LINE_NO adds to the LinkData
            // opened by the most recent LINE_NO, so each block must start with LINE_NO.
            // Hashtable.Add throws on a duplicate key, so each stored record type may appear only
            // once per block.
            char[] Delimiter = { ',' };
            string[] fields = null;
            string[] TR55_M_fields = null;

            // SpiltEx keeps empty fields, unlike the split in ReadProjectData, so field positions
            // stay fixed.
            fields = CurrentLine.SpiltEx(',').ToArray();



            string value = fields[0].Replace('"', ' ');
            int RecordType = Array.IndexOf(this.LineData, value.Trim());
            switch (RecordType)
            {
                case (int)LINE_FIELDS.LINE_NO:
                    // A LINE_NO record starts a new record table and adds it to LineCollection
                    // right away, so later records in the block fill the entry already held by the
                    // collection.
                    LinkData = new Hashtable();
                    LinkData.Add(LINE_FIELDS.LINE_NO, fields[1].Trim());
                    LineCollection.Add(LinkData);
                    break;
                case (int)LINE_FIELDS.LINE_ID:
                    LinkData.Add(LINE_FIELDS.LINE_ID, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.DOWNSTREAM_LINE_NO:
                    LinkData.Add(LINE_FIELDS.DOWNSTREAM_LINE_NO, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.X_Y_CORD_DN:
                    // One coordinate record is split into separate X and Y keys, using fields 1
                    // and 2.
                    LinkData.Add(LINE_FIELDS.X_CORD_DN, fields[1].Trim());
                    LinkData.Add(LINE_FIELDS.Y_CORD_DN, fields[2].Trim());
                    break;
                case (int)LINE_FIELDS.X_Y_CORD_UP:
                    LinkData.Add(LINE_FIELDS.X_CORD_UP, fields[1].Trim());
                    LinkData.Add(LINE_FIELDS.Y_CORD_UP, fields[2].Trim());
                    break;
                // Deflection angle, line slope, downstream rim, user station, junction loss, grate
                // opening area, junction HGL and structure shape are matched but not stored, so
                // those lines are skipped.
                case (int)LINE_FIELDS.DEFLECTION_ANGLE:
                    break;
                case (int)LINE_FIELDS.KNOWN_Q:
                    LinkData.Add(LINE_FIELDS.KNOWN_Q, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.SUB_DRAINAGE_AREA_1:
                    LinkData.Add(LINE_FIELDS.SUB_DRAINAGE_AREA_1, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.SUB_DRAINAGE_AREA_2:
                    LinkData.Add(LINE_FIELDS.SUB_DRAINAGE_AREA_2, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.SUB_DRAINAGE_AREA_3:
                    LinkData.Add(LINE_FIELDS.SUB_DRAINAGE_AREA_3, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.DRAINAGE_AREA:
                    LinkData.Add(LINE_FIELDS.DRAINAGE_AREA, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.RUNOFF_COEFF:
                    LinkData.Add(LINE_FIELDS.RUNOFF_COEFF, fields[1].Trim()); 
                    break;
                case (int)LINE_FIELDS.INLET_TIME:
                    LinkData.Add(LINE_FIELDS.INLET_TIME, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.LINE_LENGTH:
                    LinkData.Add(LINE_FIELDS.LINE_LENGTH, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.INVERT_ELEV_DN:
                    LinkData.Add(LINE_FIELDS.INVERT_ELEV_DN, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.LINE_SLOPE:
                    break;
                case (int)LINE_FIELDS.INVERT_ELEV_UP:
                    LinkData.Add(LINE_FIELDS.INVERT_ELEV_UP, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.RISE:
                    LinkData.Add(LINE_FIELDS.RISE, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.SPAN:
                    LinkData.Add(LINE_FIELDS.SPAN, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.NO_BARRELS:
                    LinkData.Add(LINE_FIELDS.NO_BARRELS, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.N_VALUE:
                    LinkData.Add(LINE_FIELDS.N_VALUE, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.LINE_TYPE:
                    LinkData.Add(LINE_FIELDS.LINE_TYPE, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.LINE_PART_ID:
                    LinkData.Add(LINE_FIELDS.LINE_PART_ID, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.LINE_PART_DESC:
                    LinkData.Add(LINE_FIELDS.LINE_PART_DESC, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.GROUND_RIM_ELEV_DN:
                    break;
                case (int)LINE_FIELDS.GROUND_RIM_ELEV_UP:
                    LinkData.Add(LINE_FIELDS.GROUND_RIM_ELEV_UP, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.JUNCTION_TYPE:
                    // Only the text before the first ':' is kept. For example, a value of "a:b"
                    // stores "a", and a value without ':' is stored whole. Both branches do the
                    // same thing.
                    string[] NodeTypeTokens = fields[1].SpiltEx(':').ToArray();

                    if (NodeTypeTokens.Length > 1)
                    {
                        LinkData.Add(LINE_FIELDS.JUNCTION_TYPE, NodeTypeTokens[0].Trim());
                    }
                    else
                    {
                        LinkData.Add(LINE_FIELDS.JUNCTION_TYPE, NodeTypeTokens[0].Trim());
                    }
                    
                    break;
                case (int)LINE_FIELDS.JUNCTION_PART_ID:
                    LinkData.Add(LINE_FIELDS.JUNCTION_PART_ID, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.JUNCTION_PART_DESC:
                    LinkData.Add(LINE_FIELDS.JUNCTION_PART_DESC, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.USER_DEF_STA:
                    break;
                case (int)LINE_FIELDS.JUNCTION_LOSS_COEFF:
                    break;
                case (int)LINE_FIELDS.USER:
                    // Stores the record key itself (fields[0]), not a value, so only the record's
                    // presence is kept.
                    LinkData.Add(LINE_FIELDS.USER, fields[0].Trim());
                    break;
                case (int)LINE_FIELDS.TR55_M:
                    List<string> Input_MList = new List<string>();
                    // The TR55 parameters follow on separate lines that are read directly from the
                    // stream. Each line that has at most one field after quotes are removed is
                    // collected. The first line with two or more fields ends the loop, and that
                    // line has then been read from the stream without being parsed here.
                    string TR55_M_Param = STMFileReader.ReadLine().Trim();
                    TR55_M_Param = TR55_M_Param.Replace('"', ' ');
                    TR55_M_Param = TR55_M_Param.Trim();
                    TR55_M_fields = TR55_M_Param.SpiltEx(',').ToArray();

                    while (TR55_M_fields.Length <= 1)
                    {
                        Input_MList.Add(TR55_M_Param);
                        TR55_M_Param = STMFileReader.ReadLine().Trim();
                        TR55_M_Param = TR55_M_Param.Replace('"', ' ');
                        TR55_M_Param = TR55_M_Param.Trim();
                        TR55_M_fields = TR55_M_Param.SpiltEx(',').ToArray();
                    }
                    LinkData.Add(LINE_FIELDS.TR55_M, Input_MList);
                    // TocMethod accumulates across lines. A TR55 block after an FAA block or a
                    // combined setting gives CFM_TR21, and otherwise it gives TR55. For example,
                    // TR55 followed by FAA ends as CFM_TR21.
                    if(this.TocMethod == TOC_METHOD.FAA || this.TocMethod == TOC_METHOD.CFM_TR21)
                    {
                        this.TocMethod = TOC_METHOD.CFM_TR21;
                    }
                    else
                    {
                        this.TocMethod = TOC_METHOD.TR55;
                    }
                    break;
                case (int)LINE_FIELDS.FAA_M:
                    List<string> Input_FAAList = new List<string>();
                    // Reads FAA parameters the same way as the TR55 block above, storing the
                    // collected lines under FAA_M.
                    string TR55_FAA_Param = STMFileReader.ReadLine().Trim();
                    TR55_FAA_Param = TR55_FAA_Param.Replace('"', ' ');
                    TR55_FAA_Param = TR55_FAA_Param.Trim();
                    TR55_M_fields = TR55_FAA_Param.SpiltEx(',').ToArray();
                    while (TR55_M_fields.Length <= 1)
                    {
                        Input_FAAList.Add(TR55_FAA_Param);
                        TR55_FAA_Param = STMFileReader.ReadLine().Trim();
                        TR55_FAA_Param = TR55_FAA_Param.Replace('"', ' ');
                        TR55_FAA_Param = TR55_FAA_Param.Trim();
                        TR55_M_fields = TR55_FAA_Param.SpiltEx(',').ToArray();
                    }
                    LinkData.Add(LINE_FIELDS.FAA_M, Input_FAAList);
                    // This mirrors the TR55 case: FAA after TR55 or the combined setting keeps
                    // CFM_TR21, and otherwise the method becomes FAA.
                    if (this.TocMethod == TOC_METHOD.TR55 || this.TocMethod == TOC_METHOD.CFM_TR21)
                    {
                        this.TocMethod = TOC_METHOD.CFM_TR21;
                    }
                    else
                    {
                        this.TocMethod = TOC_METHOD.FAA;
                    }
                    break;
                case (int)LINE_FIELDS.DOWNSTREAM_INLET_NO:
                    LinkData.Add(LINE_FIELDS.DOWNSTREAM_INLET_NO, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.INLET_LENGTH:
                    LinkData.Add(LINE_FIELDS.INLET_LENGTH, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.INLET_THROAT_HEIGHT:
                    LinkData.Add(LINE_FIELDS.INLET_THROAT_HEIGHT, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.GRATE_OPENING_AREA:
                    break;
                case (int)LINE_FIELDS.HYF_GRATE_WIDTH:
                    LinkData.Add(LINE_FIELDS.HYF_GRATE_WIDTH, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.HYF_GRATE_LENGTH:
                    LinkData.Add(LINE_FIELDS.HYF_GRATE_LENGTH, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.KNOWN_CAPACITY:
                    LinkData.Add(LINE_FIELDS.KNOWN_CAPACITY, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.HYF_GUTTER_WIDTH:
                    LinkData.Add(LINE_FIELDS.HYF_GUTTER_WIDTH, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.HGL_JUNCT:
                    break;
                case (int)LINE_FIELDS.INLET_CROSS_SLOPE_SW:
                    LinkData.Add(LINE_FIELDS.INLET_CROSS_SLOPE_SW, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.GUTTER_SLOPE:
                    LinkData.Add(LINE_FIELDS.GUTTER_SLOPE, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.INLET_CROSS_SLOPE_SX:
                    LinkData.Add(LINE_FIELDS.INLET_CROSS_SLOPE_SX, fields[1].Trim());
                    
                    break;
                case (int)LINE_FIELDS.INLET_SAG:
                    LinkData.Add(LINE_FIELDS.INLET_SAG, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.INLET_ID:
                    LinkData.Add(LINE_FIELDS.INLET_ID, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.LOCAL_INLET_DEPRESSION:
                    LinkData.Add(LINE_FIELDS.LOCAL_INLET_DEPRESSION, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.GUTTER_N_VALUE:
                    LinkData.Add(LINE_FIELDS.GUTTER_N_VALUE, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.STRUCTURE_SHAPE:
                    break;
                case (int)LINE_FIELDS.STRUCTURE_LENGTH:
                    LinkData.Add(LINE_FIELDS.STRUCTURE_LENGTH, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.STRUCTURE_WIDTH:
                    LinkData.Add(LINE_FIELDS.STRUCTURE_WIDTH, fields[1].Trim());
                    break;
                case (int)LINE_FIELDS.IDF_POLY:
                    IDFDataTable = new Hashtable();
                    List<string> IDFHParam = new List<string>();
                    List<string> IDFIList = new List<string>();

                    // The IDF block is read directly from the stream in two parts, and each row's
                    // fields are added to a flat list. For example, two rows of 7 values each give
                    // a 14-entry header list.
                    string IDFParams = STMFileReader.ReadLine().Trim();
                    IDFParams = IDFParams.Replace('"', ' ');
                    IDFParams = IDFParams.Trim();
                    TR55_M_fields = IDFParams.SpiltEx(',').ToArray();

                    // Rows with at least 7 fields form the header list. The first row with fewer
                    // fields moves on to the curve rows without being read again.
                    while (TR55_M_fields.Length >= 7)
                    {
                        for (int i = 0; i < TR55_M_fields.Length; i++)
                        {
                            IDFHParam.Add(TR55_M_fields[i]);
                        }

                        IDFParams = STMFileReader.ReadLine().Trim();
                        IDFParams = IDFParams.Replace('"', ' ');
                        IDFParams = IDFParams.Trim();
                        TR55_M_fields = IDFParams.SpiltEx(',').ToArray();
                    }

                    IDFDataTable.Add(LINE_FIELDS.IDF_POLY, IDFHParam);


                    // Rows with at least 4 fields form the curve list. The first row with fewer
                    // than 4 fields ends the block and has already been read from the stream.
                    while (TR55_M_fields.Length >= 4)
                    {
                        for (int i = 0; i < TR55_M_fields.Length; i++)
                        {
                            IDFIList.Add(TR55_M_fields[i]);
                        }

                        IDFParams = STMFileReader.ReadLine().Trim();
                        IDFParams = IDFParams.Replace('"', ' ');
                        IDFParams = IDFParams.Trim();
                        TR55_M_fields = IDFParams.SpiltEx(',').ToArray();
                    }

                    IDFDataTable.Add(LINE_FIELDS.IDF_CURVE, IDFIList);
                    // A polynomial IDF block sets the curve type to IDEQUA2, and an FHA block
                    // (below) sets IDEDATA. Whichever block came last decides the type.
                    IDFType = IDF_CURVE_TYPE.IDEQUA2;
                    break;
                case (int)LINE_FIELDS.IDF_FHA:
                    // The FHA block is parsed the same way as the polynomial block, except that
                    // its header rows are stored under IDF_FHA.
                    IDFDataTable = new Hashtable();
                    List<string> IDFFAAParam = new List<string>();
                    IDFIList = new List<string>();

                    string IDFFAAParams = STMFileReader.ReadLine().Trim();
                    IDFFAAParams = IDFFAAParams.Replace('"', ' ');
                    IDFFAAParams = IDFFAAParams.Trim();
                    TR55_M_fields = IDFFAAParams.SpiltEx(',').ToArray();

                    while (TR55_M_fields.Length >= 7)
                    {
                        for (int i = 0; i < TR55_M_fields.Length; i++)
                        {
                            IDFFAAParam.Add(TR55_M_fields[i]);
                        }

                        IDFFAAParams = STMFileReader.ReadLine().Trim();
                        IDFFAAParams = IDFFAAParams.Replace('"', ' ');
                        IDFFAAParams = IDFFAAParams.Trim();
                        TR55_M_fields = IDFFAAParams.SpiltEx(',').ToArray();
                    }

                    IDFDataTable.Add(LINE_FIELDS.IDF_FHA, IDFFAAParam);


                    while (TR55_M_fields.Length >= 4)
                    {
                        for (int i = 0; i < TR55_M_fields.Length; i++)
                        {
                            IDFIList.Add(TR55_M_fields[i]);
                        }

                        IDFFAAParams = STMFileReader.ReadLine().Trim();
                        IDFFAAParams = IDFFAAParams.Replace('"', ' ');
                        IDFFAAParams = IDFFAAParams.Trim();
                        TR55_M_fields = IDFFAAParams.SpiltEx(',').ToArray();
                    }

                    IDFDataTable.Add(LINE_FIELDS.IDF_CURVE, IDFIList);
                    IDFType = IDF_CURVE_TYPE.IDEDATA;
                    break;
            }
        }

        /// <summary>
        /// Finds the mapped SSA conveyance for a part GUID and logs it against the line's LINE_ID.
        /// The pipe, open channel and culvert maps are searched in that order and the first match
        /// wins. A GUID found in none of them is not logged. The attributes must contain LINE_ID.
        /// </summary>
        private void SetLinkLogInfo(string GUID, Hashtable CurrPipeAtrributes, bool IsUpdated)
        {
            Hashtable PipeProperty = null;

            // A miss leaves PipeProperty null, which is what moves the search on to the next map.
            XMLMap.MapCivilToSSAPipe.TryGetValue(GUID, out PipeProperty);

            if (null != PipeProperty)
            {
                STMInteropLog.AddXMLMappedLink(CurrPipeAtrributes[LINE_FIELDS.LINE_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), PipeProperty, CONVEYANCE_TYPE.PIPE, IsUpdated);
            }
            else
            {
                XMLMap.MapCivilToSSAOpenChannel.TryGetValue(GUID, out PipeProperty);

                if (null != PipeProperty)
                {
                    STMInteropLog.AddXMLMappedLink(CurrPipeAtrributes[LINE_FIELDS.LINE_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), PipeProperty, CONVEYANCE_TYPE.OPEN_CHANNEL, IsUpdated);
                }
                else
                {
                    XMLMap.MapCivilToSSACulvert.TryGetValue(GUID, out PipeProperty);

                    if (null != PipeProperty)
                    {
                        STMInteropLog.AddXMLMappedLink(CurrPipeAtrributes[LINE_FIELDS.LINE_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), PipeProperty, CONVEYANCE_TYPE.CULVERT, IsUpdated);
                    }
                }
            }
        }

        /// <summary>
        /// Works like SetLinkLogInfo for control nodes, searching the weir, orifice, outlet and
        /// pump maps in that order and logging the first match against the line's LINE_ID.
        /// </summary>
        private void SetControlNodeLogInfo(string GUID, Hashtable CurrPipeAtrributes, bool IsUpdated)
        {
            Hashtable ControlNodeProperty = null;

            XMLMap.MapCivilToSSAWeir.TryGetValue(GUID, out ControlNodeProperty);

            if (null != ControlNodeProperty)
            {
                STMInteropLog.AddXMLMappedControlNode(CurrPipeAtrributes[LINE_FIELDS.LINE_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), ControlNodeProperty, CONTROL_NODE_TYPE.WEIR, IsUpdated);
            }
            else
            {
                XMLMap.MapCivilToSSAOrifice.TryGetValue(GUID, out ControlNodeProperty);

                if (null != ControlNodeProperty)
                {
                    STMInteropLog.AddXMLMappedControlNode(CurrPipeAtrributes[LINE_FIELDS.LINE_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), ControlNodeProperty, CONTROL_NODE_TYPE.ORIFICE, IsUpdated);
                }
                else
                {
                    XMLMap.MapCivilToSSAOutlet.TryGetValue(GUID, out ControlNodeProperty);

                    if (null != ControlNodeProperty)
                    {
                        STMInteropLog.AddXMLMappedControlNode(CurrPipeAtrributes[LINE_FIELDS.LINE_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), ControlNodeProperty, CONTROL_NODE_TYPE.OUTLET, IsUpdated);
                    }
                    else
                    {
                        XMLMap.MapCivilToSSAPump.TryGetValue(GUID, out ControlNodeProperty);

                        if (null != ControlNodeProperty)
                        {
                            STMInteropLog.AddXMLMappedControlNode(CurrPipeAtrributes[LINE_FIELDS.LINE_ID].ToString().Trim(), XMLMap.GetPartDescription(GUID), ControlNodeProperty, CONTROL_NODE_TYPE.PUMP, IsUpdated);
                        }
                    }
                }
            }
        } 

        /// <summary>
        /// Deletes the downstream node of the given link from the document's node collection. The
        /// link itself is left in place.
        /// </summary>
        private void RemoveNodeAtOutfall(SSADocument Document, Entity Link)
        {
            Node DsNode = ElementUtils.ElementUtils.GetNodeByPosition(Link, NODEPOSITION.DOWNSTREAM_NODE);
            Document.Nodes.Remove(DsNode);
        }

        #endregion
    }
}
