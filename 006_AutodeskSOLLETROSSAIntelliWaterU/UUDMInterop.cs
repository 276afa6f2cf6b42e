/*
 * Imports a wastewater network from a Topobase document, reached over Oracle or SQLite, into a new
 * SSA hydraulic model. ImportTopobaseDB runs a fixed sequence: connect, resolve feature class IDs,
 * choose the unit system, load the type-mapping tables, size the progress bar, read point features
 * into nodes and control nodes, read sections into links, read drain areas, then close. Shared
 * fields carry state between these steps: class IDs, feature classes, domain tables and a
 * FID-to-node map that the section pass needs to attach links. A failing feature is logged to a
 * temp file and skipped, and the import goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;

using Autodesk;
using Autodesk.SOLLETRO.SSA;
using Autodesk.SOLLETRO.SSA.XMLMapping;

using Point = Topobase.Graphic.Point;
using LineString = Topobase.Graphic.LineString;
using LinePoint = Topobase.Graphic.LinePoint;
using TopoPoint = Topobase.Graphic.Point;

using Topobase.Utilities;
using Topobase.Data;
using Topobase.Data.Sys;
using Topobase.Data.Provider;
using Topobase.Data.Util;
using Topobase.Data.DAL;
using Topobase.Data.DAL.Queries;
using Topobase.Data.DAL.Queries.Support;
using Topobase.Data.UnitSupport;
using Topobase.Config;
using Topobase.Graphic;

using Topobase.Modules.WasteWater.API;
using Topobase.Modules.Common.API;

using Attribute = Topobase.Data.Attribute;

namespace Autodesk.SOLLETRO.SSA.UUDMInterop
{
    public partial class UUDMInterop
    {
        public UIntPtr HKEY_CURRENT_USER = (UIntPtr)0x80000001;
        public UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr)0x80000002;

        // Some constants
        private const double DEF_PIPE_DIAM = 1.5;
        /// <summary>
        /// Fallback dimensions for the shape setters when a section lacks the attribute. They are
        /// used as they are, without ConvertLengthValue, so they count directly in the model's
        /// length unit, feet or meters.
        /// </summary>
        private const double DEF_RECTANGLE_HEIGHT = 1.0;
        private const double DEF_RECTANGLE_WIDTH = 1.0;
        private const double DEF_LEFT_RIGHT_SIDE_SLOPE = 1.0;
        private const double DEF_EXPONENT = 1.0;

        public const int KEY_QUERY_VALUE = 0x1;
        public const int KEY_READ = 0x20019;
        public const int KEY_WOW64_64KEY = 0x100;
        public const int KEY_WOW64_32KEY = 0x200;

        #region Progress Bar
        /// <summary>
        /// Progress-bar message IDs sent to m_hMainWindow. CalculateStatistics sends PBM_SETRANGE,
        /// and both UpdateProgressBar overloads send PBM_STEPIT.
        /// </summary>
        public const uint PBM_SETRANGE = 0x401;
        public const uint PBM_SETPOS = 0x402;
        public const uint PBM_DELTAPOS = 0x403;
        public const uint PBM_SETSTEP = 0x404;
        public const uint PBM_STEPIT = 0x405;

        /// <summary>
        /// Direct user32 import. SendMessage waits until the target window has handled the message,
        /// so each progress step runs in step with the thread that owns the bar.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        #endregion
        // Work variables
        private SSADatabase m_SSADb;
        /// <summary>
        /// Receives every progress message. It starts as a zero handle and only SetMainWindow
        /// replaces it, so the caller has to set it before ImportTopobaseDB for the range and the
        /// steps to reach a real bar.
        /// </summary>
        private IntPtr m_hMainWindow = new IntPtr();
        /// <summary>
        /// System-level connection, opened first in both Connect branches. The document connection
        /// is built on it, and Close shuts the document connection before this one.
        /// </summary>
        private SysConnection m_SysConn;
        /// <summary>
        /// Document connection that the class lookups, domain tables and feature readers all query.
        /// Close sets it to null after closing it.
        /// </summary>
        private TBConnection m_TbConn;
        /// <summary>
        /// Job that was selected before ConnectOracle switched to the requested job, or -1 when
        /// there is nothing to restore. ImportTopobaseDB resets it to -1 on each run, and Close
        /// reads it to switch back.
        /// </summary>
        private long m_LastSelectedJobID;

        /// <summary>
        /// Numeric F_CLASS_ID values that ReadClassId looks up by class name in TB_DICTIONARY. Each
        /// point reader filters the shared point class on F_CLASS_ID_ATTR with one of these. A name
        /// with no dictionary row leaves its field at zero.
        /// </summary>
        private struct FEATURE_CLASS_TYPE
        {
            public long ManholeId;
            public long IntermediatePointId;
            public long FittingId;
            public long PumpId;
            public long DischargeId;
            public long OutfallId;
            public long SubDrainAreaId;
            public long SectionId;
        };
        private FEATURE_CLASS_TYPE m_FeatureClassType;

        // Section line geometry in List
        private Dictionary<long, List<LineString>> m_ListSectionLineGeom;

        // The domain entries for editing domains
        private DomainEntries m_ProfileValues = null;
        /// <summary>
        /// Domain tables that turn a feature's type ID into a display name. Each reader loads its
        /// own table just before its loop. The name is upper-cased before it is looked up in the
        /// XMLMap tables.
        /// </summary>
        private DomainEntries m_BoundaryConditionValues = null;
        private DomainEntries m_DischargeTypeValues = null;
        private DomainEntries m_OutfallTypeValues = null;

        /// <summary>
        /// Assigned by CalculateStatistics, so that method has to run before ReadPointData and
        /// ReadSectionData, which read these fields.
        /// </summary>
        private FeatureClass m_PointClass;
        private FeatureClass m_LineClass;
        private FeatureClass m_SectionClass;
        private FeatureClass m_AreaClass;

        /// <summary>
        /// SSA document held by the database that the latest ImportTopobaseDB call created. It is
        /// null before any import has run.
        /// </summary>
        public Autodesk.SOLLETRO.SSA.Data.SSADocument CurrentDocument
        {
            get
            {
                if (m_SSADb != null)
                {
                    return m_SSADb.SSADoc;
                }
                else
                    return null;
            }
        }
        
        // IPRM Mapping variables
        private XMLMapping.XMLMapping XMLMap;

        /// <summary>
        /// Error log path in the temp folder. It is set at the start of ImportTopobaseDB, so a
        /// LogException call made before that finds it null, and that write fails silently.
        /// </summary>
        private string m_LogFilePath;
        /// <summary>
        /// Maps each Topobase FID to the junction or outfall node built for it. The manhole,
        /// intermediate-point and fitting readers fill it, and ReadSectionData reads it. A section
        /// becomes a link only when both of its end FIDs are found here. Control nodes are never
        /// added.
        /// </summary>
        private Dictionary<long, SSANode> m_MapNodes;

        /// <summary>
        /// Stores the handle only. Nothing is sent until CalculateStatistics sets the range.
        /// </summary>
        public void SetMainWindow(IntPtr hWnd)
        {
            m_hMainWindow = hWnd;
        }

        /// <summary>
        /// Counts the features the import will step through and sets the bar's range to match. It
        /// also assigns m_PointClass, m_LineClass, m_SectionClass and m_AreaClass. It needs
        /// m_FeatureClassType, which ReadClassId fills, to build its filters.
        /// </summary>
        public void CalculateStatistics()
        {
            Int32 TotalCount = 0;

            // Add the features from different feature classes
            m_PointClass = m_TbConn.FeatureClasses["WW_POINT"];
            // Counts only the six point class IDs that the point readers import. Each of those
            // readers steps the bar once per feature, before its skip checks, so skipped features
            // still add to the progress.
            TotalCount += (int)m_PointClass.GetFeatureCount("F_CLASS_ID_ATTR IN (" + m_FeatureClassType.ManholeId.ToString() + "," +
                                                                                    m_FeatureClassType.OutfallId.ToString() + "," +
                                                                                    m_FeatureClassType.IntermediatePointId.ToString() + "," +
                                                                                    m_FeatureClassType.FittingId.ToString() + "," +
                                                                                    m_FeatureClassType.PumpId.ToString() + "," +
                                                                                    m_FeatureClassType.DischargeId.ToString() + ")");
            
            // Line features carrying the section class ID are counted in addition to the section
            // features counted below.
            m_LineClass = m_TbConn.FeatureClasses["WW_LINE"];
            TotalCount += (int)m_LineClass.GetFeatureCount("F_CLASS_ID_ATTR = " + m_FeatureClassType.SectionId.ToString());

            // The section class is fetched by its numeric ID, not by table name. ReadSectionData
            // steps once for each feature of this class.
            m_SectionClass = m_TbConn.FeatureClasses[m_FeatureClassType.SectionId];
            TotalCount += (int)m_SectionClass.GetFeatureCount();

            m_AreaClass = m_TbConn.FeatureClasses["WW_SUB_DRAIN_AREA"];
            TotalCount += (int)m_AreaClass.GetFeatureCount();

            // PBM_SETRANGE carries the minimum in the low word of lParam and the maximum in the
            // high word, hence the shift by 16 with a minimum of 0. For example, a total of 250
            // gives 250 << 16 = 16384000.
            IntPtr lParam = new IntPtr(TotalCount << 16);
            SendMessage(m_hMainWindow, PBM_SETRANGE, new IntPtr(0), lParam);
        }

        /// <summary>
        /// Sends PBM_STEPIT NumStep times, and each message moves the bar by the control's step
        /// increment. A zero or negative count sends nothing.
        /// </summary>
        private void UpdateProgressBar(Int64 NumStep)
        {
            Int64 i = 0;

            while (i < NumStep)
            {
                SendMessage(m_hMainWindow, PBM_STEPIT, new IntPtr(0), new IntPtr(0));
                i++;
            }
        }

        /// <summary>
        /// Single step, called once per feature at the top of each reader loop.
        /// </summary>
        private void UpdateProgressBar()
        {
            SendMessage(m_hMainWindow, PBM_STEPIT, new IntPtr(0), new IntPtr(0));
        }


        /// <summary>
        /// Returns the mapping-definition path stored in HKLM, or an empty string when the IPRM key
        /// cannot be opened under either location tried.
        /// </summary>
        public string GetIPRMMappingDefinitionFile()
        {
            // Store the IPRMMappingDefiniton location
            string MapDefFile = string.Empty;

            // Get the registry key under HKLM/SOFTWARE/Autodesk/SSA/R6.0/IPRM
            Microsoft.Win32.RegistryKey IPRMRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software" + "\\" + "Autodesk" + "\\" + "SSA" + "\\" + "R6.0" + "\\" + "IPRM");
            // Second try under WOW6432Node, the registry view where 32-bit registrations are kept
            // on 64-bit Windows.
            if (ReferenceEquals(null, IPRMRegKey))
                IPRMRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software" + "\\" + "WOW6432Node" + "\\" + "Autodesk" + "\\" + "SSA" + "\\" + "R6.0" + "\\" + "IPRM");

            // If not null, then get the mapping definition xml file location from the registry
            if (ReferenceEquals(null, IPRMRegKey) == false)
            {
                // If the key exists but has no MappingDefinitionLocation value, GetValue returns
                // null and ToString throws. ReadMappingDefinitions catches that.
                MapDefFile = IPRMRegKey.GetValue("MappingDefinitionLocation").ToString();
            }

            return MapDefFile;
        }

        /// <summary>
        /// Loads the IPRM-to-SSA type tables into XMLMap. The node, control-node and link readers
        /// call Contains on those tables without a null check, so the catch makes sure XMLMap is
        /// not left null after a failure.
        /// </summary>
        private void ReadMappingDefinitions()
        {
            string MapDefFile = "";

            try
            {
                // Make sure to get the MapDefFile file path from registry
                MapDefFile = GetIPRMMappingDefinitionFile();

                // Load the mapping definitions
                XMLMap = new XMLMapping.XMLMapping();
                XMLMap.LoadMappingDefinitions(MapDefFile);
            }
            catch (Exception ex)
            {
                LogException(ex.Message + ex.StackTrace);
                // XMLMap is still null here only when the failure came before the assignment above
                // and no earlier call had set it. If LoadMappingDefinitions itself failed, the
                // object created above is kept.
                if (XMLMap == null)
                    XMLMap = new XMLMapping.XMLMapping();
            }
        }

        /// <summary>
        /// Runs one full import into a new SSADatabase. It returns false only when Connect fails.
        /// Later failures are logged, and the method still returns true with whatever was read.
        /// DbType must be "Oracle" or "SQLite", and for SQLite only SafeConnString is used. A JobID
        /// of -1 means no Topobase user is selected and no job is switched.
        /// </summary>
        public bool ImportTopobaseDB(string DbType, string SafeConnString, string Password, string DGUID, long JobID, string TbUserName)
        {
            ProductInfo.SetCurrentlyRunningProduct(Topobase.Config.Product.Solution2008);

            // Each call gets a new database, so CurrentDocument points to the latest import and
            // earlier results are not merged into it.
            m_SSADb = new SSADatabase();

            m_LastSelectedJobID = -1;

            // Initialize Log File
            m_LogFilePath = System.IO.Path.GetTempPath();
            // LogException opens this file in append mode, so messages from successive runs pile
            // up in the same file. The begin and end markers separate the runs.
            m_LogFilePath += @"\" + "SSA Error Log.txt";
            LogException("Topobase Import Begin");

            // Cleared for each run: Dictionary.Add throws on a FID that is already present, so
            // leftovers from an earlier import would cause every matching node to be dropped.
            m_MapNodes = new Dictionary<long, SSANode>();

            if (Connect(DbType, SafeConnString, Password, DGUID, JobID, TbUserName) == false)
                return false;

            // Order matters here. Class IDs feed the filters in CalculateStatistics and in the
            // readers. The unit system must be set before any ConvertLengthValue call. XMLMap must
            // exist before the readers query it. CalculateStatistics assigns the feature classes
            // the readers use.
            ReadClassId();
            ReadUnitSystem();
            ReadMappingDefinitions();
            CalculateStatistics();
            
            // Points are read first: sections need m_MapNodes, and control nodes look up their end
            // nodes in the document that ReadPointData fills.
            ReadPointData();
            ReadSectionData();
            ReadDrainAreaData();

            // Switches back to any job that ConnectOracle changed, then releases both connections.
            Close();

            LogException("Topobase Import End");
            return true;
        }

        /// <summary>
        /// Sets an open channel's cross-section from DIMENSION_1 and DIMENSION_2. The raw attribute
        /// values are read and converted to the model length unit, and a missing dimension falls
        /// back to 1.0. The typed Dimension properties serve only as presence checks.
        /// </summary>
        private void SetOpenChannelShape(Section Section, Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.OpenChannel NewOpenChannel, OPEN_CHANNEL_SHAPE_TYPE OpenChannelShape)
        {
            double Dim1;
            double Dim2;

            if (Section.Dimension1.HasValue && Section.Dimension1.HasValue)
            {
                Dim1 = Section.Feature.Attributes["DIMENSION_1"].GetValue();
                Dim1 = ConvertLengthValue(Dim1);
            }
            else
            {
                Dim1 = DEF_RECTANGLE_WIDTH;
            }

            if (Section.Dimension2.HasValue && Section.Dimension2.HasValue)
            {
                Dim2 = Section.Feature.Attributes["DIMENSION_2"].GetValue();
                Dim2 = ConvertLengthValue(Dim2);
            }
            else
            {
                Dim2 = DEF_RECTANGLE_HEIGHT;
            }

            #region sub_func
            // Parameters per shape: rectangular, triangular and parabolic take {Dim1, Dim2},
            // trapezoidal adds left and right side slopes of 1.0, and power adds an exponent of
            // 1.0. For example, a trapezoid with dimensions 3 and 1.2 gets {3, 1.2, 1, 1}.
            switch (OpenChannelShape)
            {
                case OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR:
                    NewOpenChannel.SetShape(OpenChannelShape, new double[2] { Dim1, Dim2 });
                    break;
                case OPEN_CHANNEL_SHAPE_TYPE.TRAPEZOIDAL:
                    NewOpenChannel.SetShape(OpenChannelShape, new double[4] { Dim1, Dim2, DEF_LEFT_RIGHT_SIDE_SLOPE, DEF_LEFT_RIGHT_SIDE_SLOPE });
                    break;
                case OPEN_CHANNEL_SHAPE_TYPE.POWER:
                    NewOpenChannel.SetShape(OpenChannelShape, new double[3] { Dim1, Dim2, DEF_EXPONENT });
                    break;
                case OPEN_CHANNEL_SHAPE_TYPE.TRIANGULAR:
                case OPEN_CHANNEL_SHAPE_TYPE.PARABOLIC:
                    NewOpenChannel.SetShape(OpenChannelShape, new double[2] { Dim1, Dim2 });
                    break;
                default:
                    // Any other shape is redone as rectangular. The recursion stops after one call
                    // because RECTANGULAR has its own case.
                    SetOpenChannelShape(Section, NewOpenChannel, OPEN_CHANNEL_SHAPE_TYPE.RECTANGULAR);
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Sets a culvert's cross-section. Circular culverts are sized by one diameter with its own
        /// fallback chain, and the other listed shapes by two dimensions that default to 1.0 when
        /// missing.
        /// </summary>
        private void SetCulvertShape(Section Section, Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Culvert NewCulvert, CULVERT_SHAPE_TYPE CulvertShape)
        {
            double Dim1;
            double Dim2;

            if (Section.Dimension1.HasValue && Section.Dimension1.HasValue)
            {
                Dim1 = Section.Feature.Attributes["DIMENSION_1"].GetValue();
                Dim1 = ConvertLengthValue(Dim1);
            }
            else
            {
                Dim1 = DEF_RECTANGLE_WIDTH;
            }

            if (Section.Dimension2.HasValue && Section.Dimension2.HasValue)
            {
                Dim2 = Section.Feature.Attributes["DIMENSION_2"].GetValue();
                Dim2 = ConvertLengthValue(Dim2);
            }
            else
            {
                Dim2 = DEF_RECTANGLE_HEIGHT;
            }

            #region sub_func
            switch (CulvertShape)
            {
                case CULVERT_SHAPE_TYPE.CIRCULAR:
                    // Diameter priority: DIMENSION_1, then DIAMETER_INSIDE, then DIAMETER_OUTSIDE
                    // minus THICKNESS, then 1.5. Each value is converted separately before the
                    // subtraction, so an outside diameter of 0.60 with a thickness of 0.05 gives
                    // 0.55.
                    if (Section.Dimension1.HasValue && Section.Dimension1.HasValue)//DIMENSION_1
                        NewCulvert.SetShape(CulvertShape, new double[1] { ConvertLengthValue(Section.Feature.Attributes["DIMENSION_1"].GetValue()) });
                    else if (Section.DiameterInside.HasValue && Section.DiameterInside.HasValue == true)//DIAMETER_INSIDE
                        NewCulvert.SetShape(CulvertShape, new double[1] { ConvertLengthValue(Section.Feature.Attributes["DIAMETER_INSIDE"].GetValue()) });
                    else if (Section.Thickness.HasValue && Section.Thickness.HasValue == true && Section.DiameterOutside.HasValue && Section.DiameterOutside.HasValue == true)//THICKNESS and DIAMETER_OUTSIDE
                        NewCulvert.SetShape(CulvertShape, new double[1] { ConvertLengthValue(Section.Feature.Attributes["DIAMETER_OUTSIDE"].GetValue()) - ConvertLengthValue(Section.Feature.Attributes["THICKNESS"].GetValue()) });
                    else
                        NewCulvert.SetShape(CulvertShape, new double[1] { DEF_PIPE_DIAM });
                    break;
                // These five shapes take {Dim1, Dim2}.
                case CULVERT_SHAPE_TYPE.BOX:
                case CULVERT_SHAPE_TYPE.TRAPEZIODAL:
                case CULVERT_SHAPE_TYPE.MODIFIED_BASKET_HAND:
                case CULVERT_SHAPE_TYPE.SEMI_CIRCULAR_ARCH:
                case CULVERT_SHAPE_TYPE.SEMI_CIRCULAR_INVERTED:
                    NewCulvert.SetShape(CulvertShape, new double[2] { Dim1, Dim2 });
                    break;
                default:
                    // Unlisted culvert shapes are redone as circular, which ends the recursion
                    // after one call.
                    SetCulvertShape(Section, NewCulvert, CULVERT_SHAPE_TYPE.CIRCULAR);
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Sets a pipe's cross-section. The four circular variants get one diameter from a fallback
        /// chain, and the other shapes get one to three parameters built from DIMENSION_1 and
        /// DIMENSION_2. Each of those defaults to 1.0 when missing.
        /// </summary>
        private void SetPipeShape(Section Section, Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe Link, PIPE_SHAPE_TYPE PipeShape)
        {
            double Dim1;
            double Dim2;

            if (Section.Dimension1.HasValue && Section.Dimension1.HasValue)
            {
                Dim1 = ConvertLengthValue(Section.Feature.Attributes["DIMENSION_1"].GetValue());
            }
            else
            {
                Dim1 = DEF_RECTANGLE_WIDTH;
            }

            if (Section.Dimension2.HasValue && Section.Dimension2.HasValue)
            {
                Dim2 = ConvertLengthValue(Section.Feature.Attributes["DIMENSION_2"].GetValue());
            }
            else
            {
                Dim2 = DEF_RECTANGLE_HEIGHT;
            }

            #region sub_func
            switch (PipeShape)
            {
                case PIPE_SHAPE_TYPE.CIRCULAR:
                case PIPE_SHAPE_TYPE.CIRCULAR_ALT:
                case PIPE_SHAPE_TYPE.CIRCULAR_CUT:
                case PIPE_SHAPE_TYPE.CIRCULAR_OBLONG:
                    // Same diameter priority as in SetCulvertShape: DIMENSION_1, then inside
                    // diameter, then outside diameter minus thickness, then 1.5.
                    if (Section.Dimension1.HasValue && Section.Dimension1.HasValue)//DIMENSION_1
                        Link.SetShape(PipeShape, new double[1] { ConvertLengthValue(Section.Feature.Attributes["DIMENSION_1"].GetValue()) });
                    else if (Section.DiameterInside.HasValue && Section.DiameterInside.HasValue == true)//DIAMETER_INSIDE
                        Link.SetShape(PipeShape, new double[1] { ConvertLengthValue(Section.Feature.Attributes["DIAMETER_INSIDE"].GetValue()) });
                    else if (Section.DiameterOutside.HasValue && Section.DiameterOutside.HasValue == true && Section.Thickness.HasValue && Section.Thickness.HasValue == true)//DIAMETER_OUTSIDE and THICKNESS
                        Link.SetShape(PipeShape, new double[1] { ConvertLengthValue(Section.Feature.Attributes["DIAMETER_OUTSIDE"].GetValue()) - ConvertLengthValue(Section.Feature.Attributes["THICKNESS"].GetValue()) });
                    else
                        Link.SetShape(PipeShape, new double[1] { DEF_PIPE_DIAM });
                    break;
                // These shapes are sized by Dim1 alone.
                case PIPE_SHAPE_TYPE.BASKET_HANDLE:
                case PIPE_SHAPE_TYPE.ARCH_BIN_TOP:
                case PIPE_SHAPE_TYPE.ARCH_TOP:
                case PIPE_SHAPE_TYPE.ARCH_TOP_INVERTED:
                case PIPE_SHAPE_TYPE.EGG:
                case PIPE_SHAPE_TYPE.HORSE_SHOE:
                case PIPE_SHAPE_TYPE.MODIFIED_BASKET_HANDLE:
                    Link.SetShape(PipeShape, new double[1] { Dim1 });
                    break;
                // The third parameter is half of Dim2, so Dim1 2.0 and Dim2 1.2 give {2.0, 1.2,
                // 0.6}.
                case PIPE_SHAPE_TYPE.HORSE_SHOE_ELLIPTICAL:
                    Link.SetShape(PipeShape, new double[3] { Dim1, Dim2, Dim2/2 });
                    break;
                // The third parameter repeats Dim2, so 2.0 and 1.2 give {2.0, 1.2, 1.2}.
                case PIPE_SHAPE_TYPE.HORSE_SHOE_SEMI_BOTTOM:
                    Link.SetShape(PipeShape, new double[3] { Dim1, Dim2, Dim2});
                    break;
                // The rectangular family takes {Dim1, Dim2}.
                case PIPE_SHAPE_TYPE.RECTANGLE_BOX:
                case PIPE_SHAPE_TYPE.RECTANGULAR:
                case PIPE_SHAPE_TYPE.RECTANGLE_SEMI_WIDE_BOTTOM:
                case PIPE_SHAPE_TYPE.RECTANGLE_SEMI_NARROW_BOTTOM:
                case PIPE_SHAPE_TYPE.RECTANGLE_SEMI_NARROW_TOP:
                    Link.SetShape(PipeShape, new double[2] { Dim1, Dim2 });
                    break;
                default:
                    // Unlisted pipe shapes are redone as circular, and the recursion stops there.
                    SetPipeShape(Section, Link, PIPE_SHAPE_TYPE.CIRCULAR);
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Dispatches on an exact, case-sensitive match of the database type name. Any other value
        /// is logged and refused before any connection is opened.
        /// </summary>
        private bool Connect(string ConnIdentifier, string SafeConnString, string Password, string DGUID, long JobID, string TbUserName)
        {
            Topobase.Data.Provider.ConnectionIdentifier.Oracle oracleSysConnIdentifier = null;
            Topobase.Data.Provider.ConnectionIdentifier.Oracle tbConnIdentifier = null;

            if (ConnIdentifier.CompareTo("Oracle") == 0)
            {
                return ConnectOracle(SafeConnString, Password, DGUID, JobID, TbUserName);
            }
            else if (ConnIdentifier.CompareTo("SQLite") == 0)
            {
                return ConnectSQLite(SafeConnString);
            }
            else
            {
                LogException("Error: Database type is not specified");
                return false;
            }
        }

        /// <summary>
        /// Opens the Oracle system connection and, when a job is requested, selects the Topobase
        /// user. It then finds the document's row in TB_DOCUMENT by DGUID and opens the document
        /// connection with that row's user name and password. Each failure path logs the error,
        /// calls Close and returns false, and most of them also show a message box. On success both
        /// connections stay open for the readers.
        /// </summary>
        private bool ConnectOracle(string SafeConnString, string Password, string DGUID, long JobID, string TbUserName)
        {
            Topobase.Data.Provider.ConnectionIdentifier.Oracle oracleSysConnIdentifier = null;
            Topobase.Data.Provider.ConnectionIdentifier.Oracle tbConnIdentifier = null;
            try
            {
                oracleSysConnIdentifier = Topobase.Data.Provider.ConnectionIdentifier.
                   Create<Topobase.Data.Provider.ConnectionIdentifier.Oracle>();

                oracleSysConnIdentifier.SafeConnectionString = SafeConnString;
                // The password arrives encrypted and is decrypted only into the connection
                // identifier.
                oracleSysConnIdentifier.Password = Topobase.Data.Util.Cryptography.Decrypt(Password);

                //The engineed connection with a user of SYS
                m_SysConn = new SysConnection(oracleSysConnIdentifier);

                try
                {
                    //Subsquently, a connection with a user of SYS will be established which is used as the Docment construction
                    m_SysConn.Open();
                }
                catch (Exception ex_ora)
                {
                    System.Windows.Forms.MessageBox.Show("Error in Sys Connection.\n" + ex_ora.Message);
                    LogException(ex_ora.Message + ex_ora.StackTrace);
                    Close();

                    return false;
                }

                // A user is selected only when a job is requested, using the password stored for
                // that user in TB_USER, which GetTopobaseUserPassword reads over the system
                // connection.
                if (JobID != -1)
                {
                    string Personal_Password = GetTopobaseUserPassword(TbUserName);

                    try
                    {
                        m_SysConn.SetSelectedUser(TbUserName, Personal_Password);
                        m_SysConn.LoadMetaTables();
                    }
                    catch (Exception ex_tb)
                    {
                        System.Windows.Forms.MessageBox.Show("Error in selecting topobase user.\n" + ex_tb.Message);
                        LogException(ex_tb.Message + ex_tb.StackTrace);
                        Close();
                        return false;
                    }
                }

                // TB_DOCUMENT is read through the system connection. Its row for DGUID holds the
                // document's own user name and encrypted password.
                DBTable dbTable = new DBTable(m_SysConn, "TB_DOCUMENT");
                if (dbTable == null)
                    return false;

                // An unknown DGUID ends the connect with a logged and displayed error.
                Row row = dbTable.GetRow(DGUID);
                if (row == null)
                {
                    LogException("Error: Specified document not found");
                    System.Windows.Forms.MessageBox.Show("Error: Specified document not found");
                    Close();
                    return false;
                }

                tbConnIdentifier = Topobase.Data.Provider.ConnectionIdentifier.
                    Create<Topobase.Data.Provider.ConnectionIdentifier.Oracle>();

                tbConnIdentifier.UserName = row.Attributes["USERNAME"].ValueString;
                tbConnIdentifier.Password = Topobase.Data.Util.Cryptography.Decrypt(row.Attributes["PASSWORD"].ValueString);

                // The document connection depends on m_SysConn, which is why Close shuts this one
                // first.
                m_TbConn = new TBConnection(tbConnIdentifier, m_SysConn);
                TBConnectionState State = m_TbConn.Open();

                if (State != TBConnectionState.Opened)
                {
                    LogException("Error in connecting " + tbConnIdentifier.UserName + " document");
                    System.Windows.Forms.MessageBox.Show("Error in connecting " + tbConnIdentifier.UserName + " document");
                    Close();
                    return false;
                }

                // pick the job 
                if (JobID != -1 && m_TbConn.Jobs != null)
                {
                    // save current job
                    if (m_TbConn.Jobs.Selected != null)
                    {
                        // Remembered so that Close can switch back to the previously selected job
                        // after the import.
                        m_LastSelectedJobID = m_TbConn.Jobs.Selected.ID;
                    }
                    // move to the selected job
                    m_TbConn.Jobs.Selected = m_TbConn.Jobs[JobID];
                }
                return true;
                }

                catch (Exception exTop)
                {
                    LogException(exTop.Message + exTop.StackTrace);
                    Close();
                    return false;
                }
            }

        /// <summary>
        /// Uses the local system connection from LocalSysConnectionManager instead of credentials,
        /// then opens the SQLite document named by SafeConnString. No user or job is selected, so
        /// m_LastSelectedJobID stays -1 and Close has no job to restore.
        /// </summary>
        private bool ConnectSQLite(string SafeConnString)
        {
            Topobase.Data.Provider.ConnectionIdentifier.SQLite liteTbConnIdentifier = null;

            try
            {
                m_SysConn = new SysConnection(Topobase.Loader.Sys.LocalSysConnectionManager.
                    Instance.LocalSysConnectionIdentifier);

                try
                {
                    m_SysConn.Open();
                }
                catch (Exception ex_ora)
                {
                    System.Windows.Forms.MessageBox.Show("Error in Sys Connection.\n" + ex_ora.Message);
                    LogException(ex_ora.Message + ex_ora.StackTrace);
                    return false ;
                }


                liteTbConnIdentifier = Topobase.Data.Provider.ConnectionIdentifier.Create<Topobase.
                    Data.Provider.ConnectionIdentifier.SQLite>();

                liteTbConnIdentifier.SafeConnectionString = SafeConnString;

                m_TbConn = new TBConnection(liteTbConnIdentifier, m_SysConn);
                TBConnectionState State = m_TbConn.Open();
                if (State != TBConnectionState.Opened)
                {
                    LogException("Error in connecting " + SafeConnString + " document");
                    System.Windows.Forms.MessageBox.Show("Error in connecting sqlite document");
                    return false;
                }

                return true;
            }
            
            catch (Exception ex)
            {
                LogException(ex.Message + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Switches back to the saved job when m_LastSelectedJobID is set, then closes the document
        /// connection before the system connection and sets each closed field to null. A connection
        /// object that exists but is not open is neither closed nor cleared.
        /// </summary>
        private void Close()
        {
            if (m_TbConn != null && m_TbConn.IsOpen == true)
            {
                // in case of export job, reset the original selected job
                if (m_LastSelectedJobID != -1 && m_TbConn.Jobs != null)
                {
                    m_TbConn.Jobs.Selected = m_TbConn.Jobs[m_LastSelectedJobID];
                }
                

                m_TbConn.Close();
                m_TbConn = null;
            }

            if (m_SysConn != null && m_SysConn.IsOpen == true)
            {
                m_SysConn.Close();
                m_SysConn = null;
            }
        }

        /// <summary>
        /// Checks only the document connection, not the system connection.
        /// </summary>
        private bool IsConnected()
        {
            if (m_TbConn != null && m_TbConn.IsOpen == true)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Looks up the user's encrypted password in TB_USER over the system connection and
        /// decrypts it. With no matching row, the user name itself is returned. With several rows,
        /// the last one read wins.
        /// </summary>
        private string GetTopobaseUserPassword(string TbUserName)
        {
            QTable table = new QTable("TB_USER");
            QField passwordField = new QField("PASSWORD");
            QField userNameField = new QField("USERNAME");

            Query query = new Query();
            string password = TbUserName;
            ((query.Select(passwordField)).From(table)).Where(userNameField == TbUserName);
            foreach (Record record in query.Execute(m_SysConn))
            {
                password = record.GetString(0);
                password = Topobase.Data.Util.Cryptography.Decrypt(password);
            }

            return password;
        }


        /// <summary>
        /// Resolves each wastewater class name to its F_CLASS_ID through the document connection
        /// and stores it in m_FeatureClassType. Each lookup keeps the last row returned. A name
        /// with no row leaves its ID at zero, so its later filter matches only features whose class
        /// attribute is zero.
        /// </summary>
        private void ReadClassId()
        {
            //Get Manhole class id
            QTable table = new QTable("TB_DICTIONARY");
            QField classIdField = new QField("F_CLASS_ID");
            QField classNameField = new QField("F_CLASS_NAME");

            Query query = new Query();
            ((query.Select(classIdField)).From(table)).Where(classNameField == "WW_MANHOLE");
            foreach (Record record in query.Execute(m_TbConn))
            {
                m_FeatureClassType.ManholeId = Int64.Parse(record.GetString(0));
            }

            //Get Pump class id
            ((query.Select(classIdField)).From(table)).Where(classNameField == "WW_PUMP");
            // The same Query object is given a new Select, From and Where for each class name and
            // run again.
            foreach (Record record in query.Execute(m_TbConn))
            {
                m_FeatureClassType.PumpId = Int64.Parse(record.GetString(0));
            }

            //Get Discharge class id
            ((query.Select(classIdField)).From(table)).Where(classNameField == "WW_DISCHARGE");
            foreach (Record record in query.Execute(m_TbConn))
            {
                m_FeatureClassType.DischargeId = Int64.Parse(record.GetString(0));
            }

            //Get Outfall class id
            ((query.Select(classIdField)).From(table)).Where(classNameField == "WW_OUTFALL");
            foreach (Record record in query.Execute(m_TbConn))
            {
                m_FeatureClassType.OutfallId = Int64.Parse(record.GetString(0));
            }

            ((query.Select(classIdField)).From(table)).Where(classNameField == "WW_SUB_DRAIN_AREA");
            foreach (Record record in query.Execute(m_TbConn))
            {
                m_FeatureClassType.SubDrainAreaId = Int64.Parse(record.GetString(0));
            }

            ((query.Select(classIdField)).From(table)).Where(classNameField == "WW_SECTION");
            foreach (Record record in query.Execute(m_TbConn))
            {
                m_FeatureClassType.SectionId = Int64.Parse(record.GetString(0));
            }

            //Get intermediate point class id
            ((query.Select(classIdField)).From(table)).Where(classNameField == "WW_INTERMEDIATE_POINT");
            foreach (Record record in query.Execute(m_TbConn))
            {
                m_FeatureClassType.IntermediatePointId = Int64.Parse(record.GetString(0));
            }

            //Get fitting class id
            ((query.Select(classIdField)).From(table)).Where(classNameField == "WW_FITTING");
            foreach (Record record in query.Execute(m_TbConn))
            {
                m_FeatureClassType.FittingId = Int64.Parse(record.GetString(0));
            }
        }

        /// <summary>
        /// Picks the SSA unit system from the document's default length unit. Any of the listed
        /// metric units gives METRIC with CMS flow and HA area, and every other unit gives US with
        /// CFS and AC. ConvertLengthValue, ConvertAreaValue and ConvertFlowValue branch on the
        /// UnitSystem set here, so this must run before any reader.
        /// </summary>
        private void ReadUnitSystem()
        {
            // The subbasin defaults are read into a local, edited in the switch, and assigned back
            // to the project options after it.
            SUBBASIN_DEFAULTS SBDefaults = m_SSADb.SSADoc.ProjectOptions.SubbasinDefaults;

            switch (m_TbConn.DefaultDocumentSettings.UnitSettings.LengthUnit)
            {
                case MeasuringUnit.Meter:
                case MeasuringUnit.Centimeter:
                case MeasuringUnit.Kilometer:
                case MeasuringUnit.Millimeter:
                case MeasuringUnit.Decimeter:
                case MeasuringUnit.Decimillimeter:
                    m_SSADb.SSADoc.ProjectOptions.UnitSystem = UNIT_SYSTEM.METRIC;
                    m_SSADb.SSADoc.ProjectOptions.FlowUnit = FLOW_UNITS.CMS;
                    m_SSADb.SSADoc.ProjectOptions.GlobalFlowUnit = FLOW_UNITS.CMS;
                    SBDefaults.AreaUnit = AREA_UNIT.HA;
                    break;
                default:
                    m_SSADb.SSADoc.ProjectOptions.UnitSystem = UNIT_SYSTEM.US;
                    m_SSADb.SSADoc.ProjectOptions.FlowUnit = FLOW_UNITS.CFS;
                    m_SSADb.SSADoc.ProjectOptions.GlobalFlowUnit = FLOW_UNITS.CFS;
                    SBDefaults.AreaUnit = AREA_UNIT.AC;
                    break;
            }

            m_SSADb.SSADoc.ProjectOptions.SubbasinDefaults = SBDefaults;

            //depth notation will be use for both import and export
            m_SSADb.SSADoc.ProjectOptions.DepthElevation = DEPTH_ELEVATION.ELEVATION;
        }

        /// <summary>
        /// Converts a length from Topobase's internal unit to feet for US models and to meters for
        /// metric ones. Attribute values read with GetValue go through here, while the typed
        /// properties only test whether a value is present.
        /// </summary>
        private double ConvertLengthValue(double Value)
        {
            double retVal = Value;

            if (m_SSADb.SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.US)
            {
                retVal = Conversion.FromInternalUnit(Value, MeasuringUnit.Foot);
            }
            else
            {
                retVal = Conversion.FromInternalUnit(Value, MeasuringUnit.Meter);
            }

            return retVal;
        }

        /// <summary>
        /// Area conversion, to Acre for US models and to Ha otherwise.
        /// </summary>
        private double ConvertAreaValue(double Value)
        {
            double retVal = Value;

            if (m_SSADb.SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.US)
            {
                retVal = Conversion.FromInternalUnit(Value, MeasuringUnit.Acre);
            }
            else
            {
                retVal = Conversion.FromInternalUnit(Value, MeasuringUnit.Ha);
            }

            return retVal;
        }

        /// <summary>
        /// Flow values are treated as metric. Metric models keep them as they are, and US models
        /// scale them by 35.314667, so 2.0 becomes 70.629334.
        /// </summary>
        private double ConvertFlowValue(double Value)
        {
            double retVal = Value;
            if (m_SSADb.SSADoc.ProjectOptions.UnitSystem == UNIT_SYSTEM.US)//FROM SI to US
            {
                retVal = Value * 35.314667;
            }
            return retVal;
        }

        /// <summary>
        /// Turns each manhole into an SSA node. A manhole with a free outfall becomes the node type
        /// mapped from its boundary condition, or an Outfall when no mapping applies, and every
        /// other manhole becomes a Junction. Each node is registered in m_MapNodes by FID and
        /// appended to ListNodes, which ReadPointData later adds to the document. A failing feature
        /// is logged with its FID and skipped. A failure outside the loop body ends the whole
        /// manhole pass.
        /// </summary>
        private void ReadManholes(FeatureClass PointClass, Nodes ListNodes)
        {
            
            SSANode NewNode = null;
            Point3d InsertionPoint;
            FeatureList ManHoles;
            Topobase.Modules.WasteWater.API.Manhole Mhole = null;
            string BoundaryConditionName;
            HydFreeOutfall FreeOutfall;

            try
            {
                ManHoles = PointClass.GetFeatures("F_CLASS_ID_ATTR = " + m_FeatureClassType.ManholeId.ToString());

                // Loaded once before the loop because every free outfall needs its boundary
                // condition name.
                m_BoundaryConditionValues = m_TbConn.Domains["WW_BOUNDARY_CONDITION_TBD"].Entries;
                string ExceptionMessage;

                foreach (Feature pumpCol in ManHoles)
                {
                    UpdateProgressBar();
                    try
                    {
                        // Features without geometry are skipped because the insertion point comes
                        // from the point coordinates.
                        if (pumpCol == null || pumpCol.Geometry == null)
                            continue;

                        NewNode = null;
                        
                        InsertionPoint = new Point3d();
                        // Only X and Y are taken from the geometry. Elevations come from
                        // attributes.
                        InsertionPoint.XCoor = ((Point)pumpCol.Geometry).X;
                        InsertionPoint.YCoor = ((Point)pumpCol.Geometry).Y;

                        UtilityFeatureClass featureClassUtil = UtilityFeatureClassFactory.GetInstance(pumpCol);
                        if (null == featureClassUtil)
                            continue;

                        // The wrapper gives access to related records such as HydFreeOutfalls. Raw
                        // attribute values are still read through Mhole.Feature.
                        Mhole = new Topobase.Modules.WasteWater.API.Manhole(featureClassUtil.GetUtilityFeature(pumpCol) as UtilityPoint);

                        if (Mhole == null)
                            continue;

                        // Only the first free outfall record of a manhole is used.
                        if (Mhole.HydFreeOutfalls != null && Mhole.HydFreeOutfalls.Count > 0)
                        {
                            FreeOutfall = Mhole.HydFreeOutfalls[0];

                            if (FreeOutfall.BoundaryConditionID.HasValue && FreeOutfall.BoundaryConditionID.HasValue == true)
                            {
                                // The boundary condition ID is resolved to its name and
                                // upper-cased to match the keys of m_MapIPRMManholeToSSAType. The
                                // matching entry is duplicated as the template for the new node.
                                BoundaryConditionName = m_BoundaryConditionValues[FreeOutfall.BoundaryConditionID.Value].ToString().ToUpper();

                                if (XMLMap.m_MapIPRMManholeToSSAType.Contains(BoundaryConditionName) == true)
                                {
                                    NewNode = (SSANode)SSADocument.Duplicate(XMLMap.m_MapIPRMManholeToSSAType[BoundaryConditionName] as Entity);
                                }
                            }


                            // With a free outfall but no usable mapping, the node becomes an
                            // Outfall rather than a Junction.
                            if (NewNode == null)
                                NewNode = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Outfall();

                            // Only outfall nodes get a water elevation: the constant water level
                            // plus the bottom elevation when there is one. A level of 1.2 on a
                            // bottom of 98.0 gives 99.2.
                            if (NewNode.NodeType == NODE_TYPE.OUTFALL)
                            {
                                if (FreeOutfall.ConstantWaterLevel.HasValue)
                                {
                                    ((Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Outfall)NewNode).WaterElevation = ConvertLengthValue(FreeOutfall.Feature.Attributes["CONSTANT_WATER_LEVEL"].GetValue());
                                    if (Mhole.BottomElevation.HasValue)
                                    {
                                        ((Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Outfall)NewNode).WaterElevation += ConvertLengthValue(Mhole.Feature.Attributes["BOTTOM_ELEVATION"].GetValue());
                                    }
                                }
                            }
                        }

                        // Manholes without a free outfall record become plain junctions.
                        if (NewNode == null)
                            NewNode = new Junction();

                        NewNode.InsertPoint = InsertionPoint;
                        NewNode.ACADHandle = "";
                        NewNode.ACADNWHandle = "";
                        NewNode.EntityHandle = Mhole.FID;
                        NewNode.EntityType = ENTITY_TYPE.NODE;
                        // The label replaces each space in the name with a non-breaking space
                        // (char 160) and appends the FID in braces, so "MH 12" with FID 345
                        // becomes MH, a non-breaking space, then 12{345}. GetNodeFromNameNumber
                        // rebuilds this pattern to find nodes.
                        NewNode.Label = Mhole.NameNumber.Replace(' ', (char)160) + "{" + Mhole.FID.ToString() + "}";
                        NewNode.Description = Mhole.Narrative ?? string.Empty;

                        // DEPTH first sets the rim, and BOTTOM_ELEVATION is then added to it.
                        // Depth 2.5 on a bottom of 100.0 gives an invert of 100.0 and a rim of
                        // 102.5. Without a bottom elevation, the rim stays equal to the depth.
                        if (Mhole.Depth.HasValue)
                        {
                            NewNode.RimElevation = ConvertLengthValue(Mhole.Feature.Attributes["DEPTH"].GetValue());
                        }
                        if (Mhole.BottomElevation.HasValue)
                        {
                            NewNode.InvertElevation = ConvertLengthValue(Mhole.Feature.Attributes["BOTTOM_ELEVATION"].GetValue());
                            NewNode.RimElevation += NewNode.InvertElevation;
                        }
                        NewNode.IntialWSEL = NewNode.InvertElevation;

                        // Junctions get the rim as their surcharge elevation. Outfalls and mapped
                        // types keep their own.
                        if (NewNode.NodeType == NODE_TYPE.JUNCTION)
                        {
                            ((Junction)NewNode).SurchargeElevation = NewNode.RimElevation;
                        }

                        // Add throws on a FID seen before. The catch then logs it, and the node is
                        // not added to ListNodes either.
                        m_MapNodes.Add(NewNode.EntityHandle, NewNode);
                        ListNodes.Add(NewNode);
                    }
                    catch (Exception ex)
                    {
                        ExceptionMessage = string.Empty;
                        
                        if (Mhole != null)
                            ExceptionMessage = "Manhole FID:" + Mhole.FID.ToString() + "\n";

                        ExceptionMessage = ExceptionMessage + ex.Message + ex.StackTrace;
                        LogException(ExceptionMessage);
                    }

                }//foreach
            }
            catch (Exception exTop)
            {
                // Reached only for failures outside the per-feature try, such as a missing domain
                // or a failed class query. Nodes already in ListNodes stay there.
                LogException(exTop.Message + exTop.StackTrace);
            }
        }

        /// <summary>
        /// Imports intermediate points as junctions, but only those CheckOrphanNode reports as
        /// NODE_CONNECTED_TO_SECTION. Orphan and soft-connected points are dropped. The invert
        /// comes from BOTTOM_ELEVATION. The rim comes from the first marker's ground elevation or,
        /// when there are no markers, from the feature's Z attribute.
        /// </summary>
        private void ReadIntermediatePoints(FeatureClass PointClass, Nodes ListNodes)
        {
            SSANode NewNode = null;
            Point3d InsertionPoint;
            FeatureList Points;
            Topobase.Modules.WasteWater.API.IntermediatePoint Intermediate = null;
            Topobase.Modules.WasteWater.API.Marker Mark = null;
            string ExceptionMessage;

            try
            {
                Points = PointClass.GetFeatures("F_CLASS_ID_ATTR = " + m_FeatureClassType.IntermediatePointId.ToString());

                foreach (Feature Intersec in Points)
                {
                    UpdateProgressBar();
                    try
                    {
                        if (Intersec == null || Intersec.Geometry == null)
                            continue;

                        NewNode = null;
                        
                        InsertionPoint = new Point3d();
                        InsertionPoint.XCoor = ((Point)Intersec.Geometry).X;
                        InsertionPoint.YCoor = ((Point)Intersec.Geometry).Y;

                        UtilityFeatureClass featureClassUtil = UtilityFeatureClassFactory.GetInstance(Intersec);
                        if (null == featureClassUtil)
                            continue;

                        Intermediate = new Topobase.Modules.WasteWater.API.IntermediatePoint(featureClassUtil.GetUtilityFeature(Intersec) as UtilityPoint);

                        if (Intermediate == null)
                            continue;

                        //Skip intermediate node not attached to any section
                        if( CheckOrphanNode(Intermediate) != NODE_CONNECTION.NODE_CONNECTED_TO_SECTION)
                            continue;

                        NewNode = new Junction();

                        // Without BOTTOM_ELEVATION the new junction keeps its default invert.
                        if (Intermediate.BottomElevation.HasValue && Intermediate.BottomElevation.HasValue)
                        {
                            NewNode.InvertElevation = ConvertLengthValue(Intermediate.Feature.Attributes["BOTTOM_ELEVATION"].GetValue());
                        }
                        if (Intermediate.Markers != null && Intermediate.Markers.Count > 0)
                        {
                            Mark = Intermediate.Markers[0];

                            if (Mark.GroundElevation.HasValue && Mark.GroundElevation.HasValue)
                            {
                                NewNode.RimElevation = ConvertLengthValue(Mark.Feature.Attributes["GROUND_ELEVATION"].GetValue());
                            }
                        }
                        else
                        {
                            // The Z attribute is read only when the point has no markers. Its
                            // ValueDouble is used as stored, and a missing Z leaves the rim unset.
                            Attribute zCoordinate;
                            zCoordinate = Intersec.Attributes.Get("Z");
                            
                            if (zCoordinate != null)
                            {
                                NewNode.RimElevation = zCoordinate.ValueDouble;
                            }
                        }

                        NewNode.InsertPoint = InsertionPoint;
                        NewNode.ACADHandle = "";
                        NewNode.ACADNWHandle = "";
                        NewNode.EntityHandle = Intermediate.FID;
                        NewNode.EntityType = ENTITY_TYPE.NODE;
                        NewNode.Label = Intermediate.NameNumber.Replace(' ', (char)160) + "{" + Intermediate.FID.ToString() + "}";
                        NewNode.Description = Intermediate.Narrative ?? string.Empty;

                        // As for manhole junctions, the initial water level equals the invert and
                        // the surcharge elevation equals the rim.
                        NewNode.IntialWSEL = NewNode.InvertElevation;
                        ((Junction)NewNode).SurchargeElevation = NewNode.RimElevation;

                        m_MapNodes.Add(NewNode.EntityHandle, NewNode);
                        ListNodes.Add(NewNode);
                    }
                    catch (Exception ex)
                    {
                        ExceptionMessage = string.Empty;
                        
                        if (Intermediate != null)
                            ExceptionMessage = "Intermediate Point FID:" + Intermediate.FID.ToString() + "\n";

                        ExceptionMessage = ExceptionMessage + ex.Message + ex.StackTrace;
                        LogException(ExceptionMessage);
                    }


                }//foreach
            }
            catch (Exception exTop)
            {
                LogException(exTop.Message + exTop.StackTrace);
            }
        }

        /// <summary>
        /// Same conversion as ReadIntermediatePoints, applied to fitting features. No connectivity
        /// check is made, so every fitting with geometry and a utility class becomes a junction.
        /// </summary>
        private void ReadFittings(FeatureClass PointClass, Nodes ListNodes)
        {
            SSANode NewNode = null;
            Point3d InsertionPoint;
            FeatureList Points;
            Topobase.Modules.WasteWater.API.Fitting Fitting = null;
            Topobase.Modules.WasteWater.API.Marker Mark = null;
            string ExceptionMessage;

            try
            {
                Points = PointClass.GetFeatures("F_CLASS_ID_ATTR = " + m_FeatureClassType.FittingId.ToString());

                foreach (Feature FittingCol in Points)
                {
                    UpdateProgressBar();
                    try
                    {
                        if (FittingCol == null || FittingCol.Geometry == null)
                            continue;

                        NewNode = null;

                        InsertionPoint = new Point3d();
                        InsertionPoint.XCoor = ((Point)FittingCol.Geometry).X;
                        InsertionPoint.YCoor = ((Point)FittingCol.Geometry).Y;
                        
                        UtilityFeatureClass featureClassUtil = UtilityFeatureClassFactory.GetInstance(FittingCol);
                        if (null == featureClassUtil)
                            continue;

                        Fitting = new Topobase.Modules.WasteWater.API.Fitting(featureClassUtil.GetUtilityFeature(FittingCol) as UtilityPoint);

                        if (Fitting == null)
                            continue;
                               
                        // Fittings always become junctions, because no type mapping is consulted
                        // for them.
                        NewNode = new Junction();

                        if (Fitting.BottomElevation.HasValue && Fitting.BottomElevation.HasValue)
                        {
                            NewNode.InvertElevation = ConvertLengthValue(Fitting.Feature.Attributes["BOTTOM_ELEVATION"].GetValue());
                        }
                        if (Fitting.Markers != null && Fitting.Markers.Count > 0)
                        {
                            Mark = Fitting.Markers[0];

                            if (Mark.GroundElevation.HasValue && Mark.GroundElevation.HasValue)
                            {
                                NewNode.RimElevation = ConvertLengthValue(Mark.Feature.Attributes["GROUND_ELEVATION"].GetValue());
                            }
                        }
                        else
                        {
                            Attribute zCoordinate;
                            zCoordinate = FittingCol.Attributes.Get("Z");

                            if (zCoordinate != null)
                            {
                                NewNode.RimElevation = zCoordinate.ValueDouble;
                            }
                        }

                        NewNode.InsertPoint = InsertionPoint;
                        NewNode.ACADHandle = "";
                        NewNode.ACADNWHandle = "";
                        NewNode.EntityHandle = Fitting.FID;
                        NewNode.EntityType = ENTITY_TYPE.NODE;
                        NewNode.Label = Fitting.NameNumber.Replace(' ', (char)160) + "{" + Fitting.FID.ToString() + "}";
                        NewNode.Description = Fitting.Narrative ?? string.Empty;

                        NewNode.IntialWSEL = NewNode.InvertElevation;
                        ((Junction)NewNode).SurchargeElevation = NewNode.RimElevation;

                        m_MapNodes.Add(NewNode.EntityHandle, NewNode);
                        ListNodes.Add(NewNode);
                    }
                    catch (Exception ex)
                    {
                        ExceptionMessage = string.Empty;

                        if (Fitting != null)
                            ExceptionMessage = "Fitting FID:" + Fitting.FID.ToString() + "\n";

                        ExceptionMessage = ExceptionMessage + ex.Message + ex.StackTrace;
                        LogException(ExceptionMessage);
                    }

                }//foreach
            }
            catch (Exception exTop)
            {
                LogException(exTop.Message + exTop.StackTrace);
            }
     
        }

        /// <summary>
        /// Classifies a node by its section lists. No sections at all gives NODE_ORPHAN. A section
        /// that appears in only one of the two lists gives NODE_CONNECTED_TO_SECTION. When every
        /// input is also an output and every output also an input, the result is
        /// NODE_SOFT_CONNECTED_TO_SECTION. A point whose only section is both input and output is
        /// soft-connected, while a point with input A and output B is connected.
        /// </summary>
        public NODE_CONNECTION CheckOrphanNode(Topobase.Modules.WasteWater.API.NodeFeature NodeToCheck)
        {
            if (NodeToCheck.InputSections.Count() == 0 && NodeToCheck.OutputSections.Count() == 0)
                return NODE_CONNECTION.NODE_ORPHAN;

            // One input section missing from the outputs is enough. The second loop checks the
            // other direction.
            foreach (Section Input in NodeToCheck.InputSections)
            {
                if (NodeToCheck.OutputSections.Contains(Input) == false)
                    return NODE_CONNECTION.NODE_CONNECTED_TO_SECTION;
            }

            foreach (Section Ouput in NodeToCheck.OutputSections)
            {
                if (NodeToCheck.InputSections.Contains(Ouput) == false)
                    return NODE_CONNECTION.NODE_CONNECTED_TO_SECTION;
            }

            return NODE_CONNECTION.NODE_SOFT_CONNECTED_TO_SECTION;
        }

        /// <summary>
        /// Converts outfall features into regulator control nodes placed between two existing
        /// nodes. The end nodes come from the first HydOutfall record: by FID when both FIDs are
        /// set, by label otherwise. ReadPointData must therefore have added the junctions to the
        /// document first, and an outfall whose ends are not found is skipped. The node type comes
        /// from the outfall type mapping and defaults to an Outlet.
        /// </summary>
        private void ReadOutfalls(FeatureClass PointClass, ControlNodes ListCtrlNodes)
        {
            // includes hyd_outfall and hyd_free_outfall
            SSARegulatorNode NewCtrlNode;
            Point3d InsertionPoint;
            FeatureList Outfalls;
            Topobase.Modules.WasteWater.API.Outfall Outfall_Node = null;
            Node FromNode;
            Node ToNode;
            string OutfallTypeName;
            double DischargeCoefficient = 0.0;
            bool DischargeCoeffFound = false;

            string ExceptionMessage;

            try
            {
                Outfalls = PointClass.GetFeatures("F_CLASS_ID_ATTR = " + m_FeatureClassType.OutfallId.ToString());

                m_OutfallTypeValues = m_TbConn.Domains["WW_OUTFALL_TYPE_TBD"].Entries;

                foreach (Feature OutfallCol in Outfalls)
                {
                    UpdateProgressBar();
                    try
                    {
                        if (OutfallCol == null || OutfallCol.Geometry == null)
                            continue;

                        UtilityFeatureClass featureClassUtil = UtilityFeatureClassFactory.GetInstance(OutfallCol);
                        if (null == featureClassUtil)
                            continue;

                        // Reset for each feature so that a coefficient found for the previous
                        // outfall is not applied to this one. DischargeCoefficient is used only
                        // while the flag is set.
                        DischargeCoeffFound = false;
                        Outfall_Node = new Topobase.Modules.WasteWater.API.Outfall(featureClassUtil.GetUtilityFeature(OutfallCol) as UtilityPoint);

                        // Outfalls without a hydraulic record are skipped, because every later
                        // step reads HydOutfalls[0].
                        if (Outfall_Node == null || Outfall_Node.HydOutfalls == null || Outfall_Node.HydOutfalls.Count == 0)
                            continue;

                        if (Outfall_Node.HydOutfalls[0].InputManholeFID.HasValue && Outfall_Node.HydOutfalls[0].InputManholeFID.HasValue
                            && Outfall_Node.HydOutfalls[0].OutputManholeFID.HasValue && Outfall_Node.HydOutfalls[0].OutputManholeFID.HasValue)
                        {
                            // GetNode searches the document by entity handle, which the node
                            // readers set to the Topobase FID. The lookup therefore finds only
                            // nodes that ReadPointData has already added to the document.
                            FromNode = (SSANode)m_SSADb.SOLLETRODoc.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, Outfall_Node.HydOutfalls[0].InputManholeFID);
                            ToNode = (SSANode)m_SSADb.SOLLETRODoc.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, Outfall_Node.HydOutfalls[0].OutputManholeFID);
                        }
                        else
                        {
                            // Fallback by name: the manhole name is turned into the label pattern
                            // that the node readers build.
                            FromNode = GetNodeFromNameNumber(Outfall_Node.HydOutfalls[0].InputManhole);
                            ToNode = GetNodeFromNameNumber(Outfall_Node.HydOutfalls[0].OutputManhole);
                        }

                        if (FromNode == null || ToNode == null)
                            continue;

                        NewCtrlNode = null;
                        InsertionPoint = new Point3d();

                        InsertionPoint.XCoor = ((Point)OutfallCol.Geometry).X;
                        InsertionPoint.YCoor = ((Point)OutfallCol.Geometry).Y;

                        // With a type ID, the upper-cased domain name selects a template in
                        // m_MapIPRMOutfallToSSAType. Unmapped names and missing IDs both give an
                        // Outlet.
                        if (Outfall_Node.OutfallTypeID.HasValue && Outfall_Node.OutfallTypeID.HasValue)
                        {
                            OutfallTypeName = m_OutfallTypeValues[Outfall_Node.OutfallTypeID.Value].ToString().ToUpper();
                            if( XMLMap.m_MapIPRMOutfallToSSAType.Contains(OutfallTypeName) == true )
                            {
                                NewCtrlNode = (SSARegulatorNode)SSADocument.Duplicate(XMLMap.m_MapIPRMOutfallToSSAType[OutfallTypeName] as Entity);
                            }
                            else
                            {
                                NewCtrlNode = new Outlet();
                            }
                           
                        }
                        else
                        {
                            NewCtrlNode = new Outlet();
                        }

                        // Covers a Duplicate that returns null.
                        if (NewCtrlNode == null)
                            NewCtrlNode = new Outlet();

                        NewCtrlNode.InsertPoint = InsertionPoint;
                        NewCtrlNode.ACADHandle = "";
                        NewCtrlNode.ACADNWHandle = "";
                        NewCtrlNode.EntityHandle = Outfall_Node.FID;
                        NewCtrlNode.Label = Outfall_Node.NameNumber.Replace(' ', (char)160) + "{" + Outfall_Node.FID.ToString() + "}";
                        NewCtrlNode.Description = Outfall_Node.Narrative ?? string.Empty;
                        NewCtrlNode.FromNode = FromNode;
                        NewCtrlNode.ToNode = ToNode;

                        // Invert priority: the outfall's own bottom elevation, then the hydraulic
                        // record's DEPTH added to the upstream node's invert, then the outfall's
                        // DEPTH added to it. A depth of 0.8 over a from-node invert of 95.0 gives
                        // 95.8. With none of the three, the invert is left as created.
                        if (Outfall_Node.BottomElevation.HasValue && Outfall_Node.BottomElevation.HasValue)
                        {
                            NewCtrlNode.InvertElevation = ConvertLengthValue(Outfall_Node.Feature.Attributes["BOTTOM_ELEVATION"].GetValue());
                        }
                        else if (Outfall_Node.HydOutfalls[0].Depth.HasValue && Outfall_Node.HydOutfalls[0].Depth.HasValue)
                        {
                            NewCtrlNode.InvertElevation = ConvertLengthValue(Outfall_Node.HydOutfalls[0].Feature.Attributes["DEPTH"].GetValue()) + FromNode.InvertElevation;
                        }
                        else if (Outfall_Node.Depth.HasValue && Outfall_Node.Depth.HasValue)
                        {
                            NewCtrlNode.InvertElevation = ConvertLengthValue(Outfall_Node.Feature.Attributes["DEPTH"].GetValue()) + FromNode.InvertElevation;
                        }
                        // Weirs and orifices take the computed invert as their crest elevation.
                        if (NewCtrlNode is Weir) ((Weir)NewCtrlNode).CrestInvertElevation = NewCtrlNode.InvertElevation;
                        if (NewCtrlNode is Orifice) ((Orifice)NewCtrlNode).CrestElevation = NewCtrlNode.InvertElevation;

                        // The hydraulic record's coefficient takes precedence over the outfall's
                        // own. With neither, the node keeps the coefficient it was created with.
                        if (Outfall_Node.HydOutfalls[0].DischargeCoefficient.HasValue && Outfall_Node.HydOutfalls[0].DischargeCoefficient.HasValue)
                        {
                            DischargeCoefficient = Outfall_Node.HydOutfalls[0].DischargeCoefficient.Value;
                            DischargeCoeffFound = true;
                        }
                        else if (Outfall_Node.OutfallCoefficient.HasValue && Outfall_Node.OutfallCoefficient.HasValue)
                        {
                            DischargeCoefficient = Outfall_Node.OutfallCoefficient.Value;
                            DischargeCoeffFound = true;
                        }
                        
                        if (DischargeCoeffFound == true)
                        {
                            // Each type stores the coefficient in a different member. For an
                            // outlet, the discharge properties are read, edited and assigned back.
                            // Other control node types get no coefficient.
                            switch (NewCtrlNode.ControlNodeType)
                            {
                                case CONTROL_NODE_TYPE.OUTLET:
                                    OUTLET_DISCHARGE_PROPERTIES PumpDischargeSetting = ((Outlet)NewCtrlNode).DischargeProps;
                                    PumpDischargeSetting.Cofficent = DischargeCoefficient;
                                    ((Outlet)NewCtrlNode).DischargeProps = PumpDischargeSetting;
                                    break;

                                case CONTROL_NODE_TYPE.WEIR:
                                    ((Weir)NewCtrlNode).DischargeCofficent = DischargeCoefficient;
                                    break;

                                case CONTROL_NODE_TYPE.ORIFICE:
                                    ((Orifice)NewCtrlNode).Cofficent = DischargeCoefficient;
                                    break;
                            }
                        }

                        // Control nodes are not entered in m_MapNodes, so ReadSectionData never
                        // attaches links to them.
                        ListCtrlNodes.Add(NewCtrlNode);
                    }
                    catch (Exception ex)
                    {
                        ExceptionMessage = string.Empty;

                        if (Outfall_Node != null)
                            ExceptionMessage = "Outfall FID:" + Outfall_Node.FID.ToString() + "\n";

                        ExceptionMessage = ExceptionMessage + ex.Message + ex.StackTrace;
                        LogException(ExceptionMessage);
                    }

                }//foreach
            }
            catch (Exception exTop)
            {
                LogException(exTop.Message + exTop.StackTrace);
            }
        }

        /// <summary>
        /// Creates a Pump control node for each pump feature that has a hydraulic pump record whose
        /// input and output manholes resolve to imported nodes. It uses the same FID-then-label
        /// lookup as ReadOutfalls. Only position, identity, label and end nodes are set; this
        /// method reads no hydraulic values.
        /// </summary>
        private void ReadPumps(FeatureClass PointClass, ControlNodes ListCtrlNodes)
        {
            // includes hyd_pump
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Pump NewCtrlPump;
            Point3d InsertionPoint;
            FeatureList Pumps;
            Node FromNode;
            Node ToNode;
            Topobase.Modules.WasteWater.API.Pump Pump = null;

            string ExceptionMessage;

            try
            {
                Pumps = PointClass.GetFeatures("F_CLASS_ID_ATTR = " + m_FeatureClassType.PumpId.ToString());

                foreach (Feature pumpCol in Pumps)
                {
                    UpdateProgressBar();
                    try
                    {
                        if (pumpCol == null || pumpCol.Geometry == null)
                            continue;

                        UtilityFeatureClass featureClassUtil = UtilityFeatureClassFactory.GetInstance(pumpCol);
                        if (null == featureClassUtil)
                            continue;

                        Pump = new Topobase.Modules.WasteWater.API.Pump(featureClassUtil.GetUtilityFeature(pumpCol) as UtilityPoint);

                        // Pumps without a hydraulic record are skipped, because the end nodes are
                        // read from HydPumps[0].
                        if (Pump == null || Pump.HydPumps == null || Pump.HydPumps.Count == 0 )
                            continue;

                        if (Pump.HydPumps[0].InputManholeFID.HasValue && Pump.HydPumps[0].InputManholeFID.HasValue
                            && Pump.HydPumps[0].OutputManholeFID.HasValue && Pump.HydPumps[0].OutputManholeFID.HasValue)
                        {
                            FromNode = (SSANode)m_SSADb.SOLLETRODoc.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, Pump.HydPumps[0].InputManholeFID);
                            ToNode = (SSANode)m_SSADb.SOLLETRODoc.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, Pump.HydPumps[0].OutputManholeFID);
                        }
                        else
                        {
                            FromNode = GetNodeFromNameNumber(Pump.HydPumps[0].InputManhole);
                            ToNode = GetNodeFromNameNumber(Pump.HydPumps[0].OutputManhole);
                        }

                        // A pump whose ends cannot both be resolved is dropped rather than left
                        // half connected.
                        if (FromNode == null || ToNode == null)
                            continue;

                        InsertionPoint = new Point3d();

                        InsertionPoint.XCoor = ((Point)pumpCol.Geometry).X;
                        InsertionPoint.YCoor = ((Point)pumpCol.Geometry).Y;

                        NewCtrlPump = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes.Pump();

                        NewCtrlPump.InsertPoint = InsertionPoint;
                        NewCtrlPump.ACADHandle = "";
                        NewCtrlPump.ACADNWHandle = "";
                        NewCtrlPump.EntityHandle = Pump.FID;
                        // Entity and control node types are set explicitly here. ReadOutfalls and
                        // ReadDischarge leave them to the created or duplicated object.
                        NewCtrlPump.EntityType = ENTITY_TYPE.CONTROL_NODE;
                        NewCtrlPump.ControlNodeType = CONTROL_NODE_TYPE.PUMP;
                        NewCtrlPump.Label = Pump.NameNumber.Replace(' ', (char)160) + "{" + Pump.FID.ToString() + "}";
                        NewCtrlPump.Description = Pump.Narrative ?? string.Empty;
                        NewCtrlPump.FromNode = FromNode;
                        NewCtrlPump.ToNode = ToNode;

                        ListCtrlNodes.Add(NewCtrlPump);
                    }
                    catch (Exception ex)
                    {
                        ExceptionMessage = string.Empty;

                        if (Pump != null)
                            ExceptionMessage = "Pump FID:" + Pump.FID.ToString() + "\n";

                        ExceptionMessage = ExceptionMessage + ex.Message + ex.StackTrace;
                        LogException(ExceptionMessage);
                    }

                }//foreach
            }
            catch (Exception exTop)
            {
                LogException(exTop.Message + exTop.StackTrace);
            }
        }

        /// <summary>
        /// Converts discharge features into weirs, orifices or outlets placed between two imported
        /// nodes. The type comes from the discharge type mapping and defaults to a Weir. Threshold
        /// elevations and lengths size a weir or orifice opening, and the first hydraulic record's
        /// overall coefficient sets the node's coefficient.
        /// </summary>
        private void ReadDischarge(FeatureClass PointClass, ControlNodes ListCtrlNodes)
        {
            // hyd_discharge
            SSARegulatorNode NewCtrlNode;
            Point3d InsertionPoint;
            FeatureList Discharges;
            Topobase.Modules.WasteWater.API.Discharge Discharg = null;
            Node FromNode;
            Node ToNode;
            string DischargeType;
            double ThresholdLength = 1.0;
            double ThresholdWidth = 1.0;
            string ExceptionMessage;

            try
            {
                Discharges = PointClass.GetFeatures("F_CLASS_ID_ATTR = " + m_FeatureClassType.DischargeId.ToString());

                m_DischargeTypeValues = m_TbConn.Domains["WW_DISCHARGE_TYPE_TBD"].Entries;

                foreach (Feature DischargeCol in Discharges)
                {
                    UpdateProgressBar();
                    try
                    {
                        if (DischargeCol == null || DischargeCol.Geometry == null)
                            continue;

                        UtilityFeatureClass featureClassUtil = UtilityFeatureClassFactory.GetInstance(DischargeCol);
                        if (null == featureClassUtil)
                            continue;
                        
                        // Both opening dimensions go back to 1.0 for each feature, so values from
                        // the previous discharge never carry over.
                        ThresholdLength = 1.0;
                        ThresholdWidth = 1.0;

                        Discharg = new Topobase.Modules.WasteWater.API.Discharge(featureClassUtil.GetUtilityFeature(DischargeCol) as UtilityPoint);

                        if (Discharg == null || Discharg.HydDischarges == null || Discharg.HydDischarges.Count == 0)
                            continue;

                        if (Discharg.HydDischarges[0].InputManholeFID.HasValue && Discharg.HydDischarges[0].InputManholeFID.HasValue
                            && Discharg.HydDischarges[0].OutputManholeFID.HasValue && Discharg.HydDischarges[0].OutputManholeFID.HasValue)
                        {
                            FromNode = (SSANode)m_SSADb.SOLLETRODoc.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, Discharg.HydDischarges[0].InputManholeFID);
                            ToNode = (SSANode)m_SSADb.SOLLETRODoc.GetNode(NODE_SEARCH_ON.ON_ENTITY_HANDLE, Discharg.HydDischarges[0].OutputManholeFID);
                        }
                        else
                        {
                            FromNode = GetNodeFromNameNumber(Discharg.HydDischarges[0].InputManhole);
                            ToNode = GetNodeFromNameNumber(Discharg.HydDischarges[0].OutputManhole);
                        }

                        if (FromNode == null || ToNode == null)
                            continue;

                        InsertionPoint = new Point3d();

                        InsertionPoint.XCoor = ((Point)DischargeCol.Geometry).X;
                        InsertionPoint.YCoor = ((Point)DischargeCol.Geometry).Y;

                        // The upper-cased discharge type name selects a template in
                        // m_MapIPRMDischargeToSSAType. Unmapped names and missing type IDs give a
                        // Weir.
                        if (Discharg.DischargeTypeID.HasValue && Discharg.DischargeTypeID.HasValue)
                        {
                            DischargeType = m_DischargeTypeValues[Discharg.DischargeTypeID.Value].ToString().ToUpper();
                            if (XMLMap.m_MapIPRMDischargeToSSAType.Contains(DischargeType) == true)
                            {
                                NewCtrlNode = (SSARegulatorNode)SSADocument.Duplicate(XMLMap.m_MapIPRMDischargeToSSAType[DischargeType] as Entity);
                            }
                            else
                            {
                                NewCtrlNode = new Weir();
                            }
                        }
                        else
                        {
                            NewCtrlNode = new Weir();
                        }

                        if (NewCtrlNode == null)
                            NewCtrlNode = new Weir();

                        NewCtrlNode.InsertPoint = InsertionPoint;
                        NewCtrlNode.ACADHandle = "";
                        NewCtrlNode.ACADNWHandle = "";
                        NewCtrlNode.EntityHandle = Discharg.FID;
                        NewCtrlNode.Label = Discharg.NameNumber.Replace(' ', (char)160) + "{" + Discharg.FID.ToString() + "}";
                        NewCtrlNode.Description = Discharg.Narrative ?? string.Empty;
                        NewCtrlNode.FromNode = FromNode;
                        NewCtrlNode.ToNode = ToNode;

                        // The invert is set only from BOTTOM_ELEVATION. Otherwise the node keeps
                        // the invert it was created with.
                        if (Discharg.BottomElevation.HasValue)
                        {
                            NewCtrlNode.InvertElevation = ConvertLengthValue(Discharg.Feature.Attributes["BOTTOM_ELEVATION"].GetValue());
                        }

                        // The minimum threshold elevation becomes the crest. ThresholdWidth is the
                        // maximum minus the minimum threshold, forced to 1.0 when zero or
                        // negative: min 101.2 and max 101.7 give 0.5, while max 101.0 gives 1.0.
                        // Without a minimum threshold, ThresholdWidth stays 1.0.
                        if (NewCtrlNode.ControlNodeType == CONTROL_NODE_TYPE.WEIR)
                        {
                            if (Discharg.MinThresholdElevation.HasValue)
                            {
                                ((Weir)NewCtrlNode).CrestInvertElevation = ConvertLengthValue(Discharg.Feature.Attributes["MIN_THRESHOLD_ELEVATION"].GetValue());
                                if (Discharg.MaxThresholdElevation.HasValue && Discharg.MaxThresholdElevation.HasValue)
                                {
                                    ThresholdWidth = ConvertLengthValue( Discharg.Feature.Attributes["MAX_THRESHOLD_ELEVATION"].GetValue()) - ConvertLengthValue( Discharg.Feature.Attributes["MIN_THRESHOLD_ELEVATION"].GetValue()) ;
                                    if (ThresholdWidth <= 0.0)
                                    {
                                        ThresholdWidth = 1.0;
                                    }
                                }
                            }

                            // ThresholdLength takes LENGTH_THRESHOLD, else WIDTH_OPENING, else
                            // stays 1.0. SetShape then keeps the weir's existing type and changes
                            // only its two dimensions.
                            if (Discharg.LengthThreshold.HasValue && Discharg.LengthThreshold.HasValue)
                            {
                                ThresholdLength = ConvertLengthValue( Discharg.Feature.Attributes["LENGTH_THRESHOLD"].GetValue());
                            }
                            else if (Discharg.WidthOpening.HasValue && Discharg.WidthOpening.HasValue)
                            {
                                ThresholdLength = ConvertLengthValue(Discharg.Feature.Attributes["WIDTH_OPENING"].GetValue());
                            }

                            ((Weir)NewCtrlNode).SetShape(((Weir)NewCtrlNode).Type, new double[2] { ThresholdWidth, ThresholdLength });

                            // Only the first hydraulic record's coefficient is used. Without it,
                            // the weir keeps the coefficient it was created with.
                            if (Discharg.HydDischarges[0].OverallCoefficient.HasValue && Discharg.HydDischarges[0].OverallCoefficient.HasValue)
                            {
                                ((Weir)NewCtrlNode).DischargeCofficent = Discharg.HydDischarges[0].OverallCoefficient.Value;
                            }
                        }
                        else if (NewCtrlNode.ControlNodeType == CONTROL_NODE_TYPE.ORIFICE)
                        {
                            // Mirrors the weir branch, with CrestElevation and ShapeType in place
                            // of CrestInvertElevation and Type.
                            if (Discharg.MinThresholdElevation.HasValue)
                            {
                                ((Orifice)NewCtrlNode).CrestElevation = ConvertLengthValue(Discharg.Feature.Attributes["MIN_THRESHOLD_ELEVATION"].GetValue());
                                if (Discharg.MaxThresholdElevation.HasValue && Discharg.MaxThresholdElevation.HasValue)
                                {
                                    ThresholdWidth = ConvertLengthValue(Discharg.Feature.Attributes["MAX_THRESHOLD_ELEVATION"].GetValue()) - ConvertLengthValue(Discharg.Feature.Attributes["MIN_THRESHOLD_ELEVATION"].GetValue());
                                    if (ThresholdWidth <= 0.0)
                                    {
                                        ThresholdWidth = 1.0;
                                    }
                                }
                            }

                            if (Discharg.LengthThreshold.HasValue && Discharg.LengthThreshold.HasValue)
                            {
                                ThresholdLength = ConvertLengthValue(Discharg.Feature.Attributes["LENGTH_THRESHOLD"].GetValue());
                            }
                            else if (Discharg.WidthOpening.HasValue && Discharg.WidthOpening.HasValue)
                            {
                                ThresholdLength = ConvertLengthValue(Discharg.Feature.Attributes["WIDTH_OPENING"].GetValue());
                            }

                            ((Orifice)NewCtrlNode).SetShape(((Orifice)NewCtrlNode).ShapeType, new double[2] { ThresholdWidth, ThresholdLength });

                            if (Discharg.HydDischarges[0].OverallCoefficient.HasValue && Discharg.HydDischarges[0].OverallCoefficient.HasValue)
                            {
                                ((Orifice)NewCtrlNode).Cofficent = Discharg.HydDischarges[0].OverallCoefficient.Value;
                            }
                        }
                        else if (NewCtrlNode.ControlNodeType == CONTROL_NODE_TYPE.OUTLET)
                        {
                            // Outlets take only the coefficient. The discharge properties are
                            // read, edited and assigned back.
                            if (Discharg.HydDischarges[0].OverallCoefficient.HasValue && Discharg.HydDischarges[0].OverallCoefficient.HasValue)
                            {
                                OUTLET_DISCHARGE_PROPERTIES OutletProp = ((Outlet)NewCtrlNode).DischargeProps;
                                OutletProp.Cofficent = Discharg.HydDischarges[0].OverallCoefficient.Value;
                                ((Outlet)NewCtrlNode).DischargeProps = OutletProp;
                            }
                        }

                        ListCtrlNodes.Add(NewCtrlNode);
                    }
                    catch (Exception ex)
                    {
                        ExceptionMessage = string.Empty;

                        if (Discharg != null)
                            ExceptionMessage = "Discharge FID:" + Discharg.FID.ToString() + "\n";

                        ExceptionMessage = ExceptionMessage + ex.Message + ex.StackTrace;
                        LogException(ExceptionMessage);
                    }

                }//foreach
            }
            catch (Exception exTop)
            {
                LogException(exTop.Message + exTop.StackTrace);
            }
        }

        /// <summary>
        /// Finds the first document node whose label is the name, with spaces turned into
        /// non-breaking spaces, followed by that node's own FID in braces, which is the pattern the
        /// node readers build. It returns null when no node matches. A null name makes Replace
        /// throw, and the calling reader's per-feature catch logs that feature.
        /// </summary>
        private Node GetNodeFromNameNumber(string NameMumber)
        {
            
            Node NewNode = null;
            string SearchValue =NameMumber.Replace(' ', (char)160) ;
            IEnumerable<Node> Nodes;

            // Each node's own EntityHandle goes into the comparison, so the caller does not need
            // the FID. If two nodes share a name, the first in document order is returned.
            Nodes = m_SSADb.SOLLETRODoc.Nodes.Where(nd => nd.Label == SearchValue + "{" + nd.EntityHandle.ToString() + "}");

            if (Nodes.Count() > 0)
                NewNode = Nodes.ElementAt(0);

            return NewNode;
        }

       /// <summary>
       /// Reads every point feature in a fixed order. Manholes, intermediate points and fittings
       /// collect into ListNodes, which is added to the document before outfalls, pumps and
       /// discharges are read, because those look up their end nodes in the document. Control nodes
       /// are added at the end. If an exception escapes the readers, the catch adds whatever the
       /// two lists hold at that point.
       /// </summary>
       private void ReadPointData()
        {
            // almost all the node objects are either node or control node inherited
            Nodes ListNodes = null;
            ControlNodes ListCtrlNodes = null;

            try
            {
                ListNodes = new Nodes();
                ListCtrlNodes = new ControlNodes();

                #region Manhole
                // Without a point class nothing is imported, not even control nodes.
                if (m_PointClass == null)
                    return;

                ReadManholes(m_PointClass, ListNodes);

                #endregion

                #region Intermediate Point

                ReadIntermediatePoints(m_PointClass, ListNodes);

                #endregion

                #region Fitting

                // The AddRange that follows must come after the last node reader and before
                // ReadOutfalls.
                ReadFittings(m_PointClass, ListNodes);
                    // after having read the fitting list
                    m_SSADb.SOLLETRODoc.Nodes.AddRange(ListNodes);
                #endregion

                #region Outfall

                // Outfalls, pumps and discharges all append to ListCtrlNodes, which reaches the
                // document only after ReadDischarge.
                ReadOutfalls(m_PointClass, ListCtrlNodes);

                #endregion

                #region Pump

                ReadPumps(m_PointClass, ListCtrlNodes);

                #endregion

                #region Discharge

                ReadDischarge(m_PointClass, ListCtrlNodes);
                    // after having read the discharge list
                    m_SSADb.SOLLETRODoc.ControlNodes.AddRange(ListCtrlNodes);

                #endregion
            }
            catch(Exception ex)
            {
                LogException(ex.Message + ex.StackTrace);
                m_SSADb.SOLLETRODoc.Nodes.AddRange(ListNodes);
                m_SSADb.SOLLETRODoc.ControlNodes.AddRange(ListCtrlNodes);
            }
        }

        /// <summary>
        /// Fills a link's inlet and outlet inverts, length and Manning roughness from section
        /// attributes, each with its own fallback chain. The properties are read from the link,
        /// edited and written back at the end, so any value no chain reaches keeps the link's
        /// current setting.
        /// </summary>
        private void SetLinkPhysicalProperties(SSALink Link, Section Section)
        {
            CONVEYANCE_PHYSICAL_PROPERTIES LinkPhysicalProps = Link.PhysicalProps;

            // Inlet invert: INPUT_Z, then INPUT_STEP, then START_Z, then the upstream node's
            // invert, then 0.0. With no such attributes and a from-node invert of 97.3, the result
            // is 97.3.
            if (Section.InputZ.HasValue && Section.InputZ.HasValue)
            {
                LinkPhysicalProps.InletInvertElevation = ConvertLengthValue(Section.Feature.Attributes["INPUT_Z"].GetValue());
            }
            else if (Section.InputStep.HasValue && Section.InputStep.HasValue)
            {
                LinkPhysicalProps.InletInvertElevation = ConvertLengthValue(Section.Feature.Attributes["INPUT_STEP"].GetValue());
            }
            else if (Section.StartZ.HasValue && Section.StartZ.HasValue)
            {
                LinkPhysicalProps.InletInvertElevation = ConvertLengthValue(Section.Feature.Attributes["START_Z"].GetValue());
            }
            else
            {
                if (Link.FromNode != null )
                {
                    LinkPhysicalProps.InletInvertElevation = Link.FromNode.InvertElevation;
                }
                else
                {
                    LinkPhysicalProps.InletInvertElevation = 0.0;
                }
            }

            // Length: PIPE_LENGTH, then TOTAL_LENGTH, then DISTANCE. With none of them, the link
            // keeps its existing length.
            if (Section.PipeLength.HasValue && Section.PipeLength.HasValue)
            {
                LinkPhysicalProps.Length = ConvertLengthValue(Section.Feature.Attributes["PIPE_LENGTH"].GetValue());
            }
            else if (Section.TotalLength.HasValue && Section.TotalLength.HasValue)
            {
                LinkPhysicalProps.Length = ConvertLengthValue(Section.Feature.Attributes["TOTAL_LENGTH"].GetValue());
            }
            else if (Section.Distance.HasValue && Section.Distance.HasValue)
            {
                LinkPhysicalProps.Length = ConvertLengthValue(Section.Feature.Attributes["DISTANCE"].GetValue());
            }

            // Roughness is copied without unit conversion.
            if (Section.HydraulicFriction.HasValue && Section.HydraulicFriction.HasValue)
            {
                LinkPhysicalProps.ManningRoughness = Section.Feature.Attributes["HYDRAULIC_FRICTION"].GetValue();
            }

            // Outlet invert: OUTPUT_Z, then FALL_HEIGHT, then END_Z, then the downstream node's
            // invert. There is no 0.0 fallback here, so without a to-node the value stays as it
            // was.
            if (Section.OutputZ.HasValue && Section.OutputZ.HasValue)
            {
                LinkPhysicalProps.OutletInvertElevation = ConvertLengthValue(Section.Feature.Attributes["OUTPUT_Z"].GetValue());
            }
            else if (Section.FallHeight.HasValue && Section.FallHeight.HasValue)
            {
                LinkPhysicalProps.OutletInvertElevation = ConvertLengthValue(Section.Feature.Attributes["FALL_HEIGHT"].GetValue());
            }
            else if (Section.EndZ.HasValue && Section.EndZ.HasValue)
            {
                LinkPhysicalProps.OutletInvertElevation = ConvertLengthValue(Section.Feature.Attributes["END_Z"].GetValue());
            }
            else
            {
                if (Link.ToNode != null)
                {
                    LinkPhysicalProps.OutletInvertElevation = Link.ToNode.InvertElevation;
                }
            }

            Link.PhysicalProps = LinkPhysicalProps;
        }

        /// <summary>
        /// Sets only the maximum flow, converted with ConvertFlowValue. Without MAX_FLOW, the flow
        /// properties are written back unchanged.
        /// </summary>
        private void SetLinkFlowProperties(SSALink Link, Section Section)
        {
            CONVEYANCE_FLOW_PROPERTIES LinkFlowProps = Link.FlowProps;

            if (Section.MaxFlow.HasValue && Section.MaxFlow.HasValue)
            {
                LinkFlowProps.MaxFlow = ConvertFlowValue(Section.Feature.Attributes["MAX_FLOW"].GetValue());
            }

            Link.FlowProps = LinkFlowProps;
        }

        /// <summary>
        /// Inserts each point of LineGeom into Vertices, at the front when AtStart is true and at
        /// the end otherwise, keeping the segment's point order. For vertices [C, D] and segment
        /// [A, B] at the start, A goes to index 0 and B to index 1, giving [A, B, C, D]. Z is
        /// copied along with X and Y.
        /// </summary>
        private void InserLineSegment(IVertexIterator Vertices, LineString LineGeom, bool AtStart)
        {
            // LineGeom: vertices
            Point3d Vertex;
            Int32 Index;

            if (AtStart == true)
            {
                Index = 0;
            }
            else
            {
                Index = Vertices.Count();
            }

            foreach (LinePoint LineSegment in LineGeom)
            {
                Vertex = new Point3d(LineSegment.X, LineSegment.Y, LineSegment.Z);
                Vertices.Insert(Index, Vertex);
                Index++;
            }
        }

        /// <summary>
        /// Rebuilds a link's polyline by joining the line pieces stored for its section into one
        /// chain. The first piece starts the chain. Any piece that begins where the chain ends is
        /// appended, and any piece that ends where the chain starts is prepended, with the shared
        /// point dropped; the scan restarts after each join. Pieces that never touch the chain stay
        /// in the list. Points match only on exact X, Y and Z equality. ListLineGeom is modified in
        /// place.
        /// </summary>
        private void SetLinkGeometry(SSALink Link, List<LineString> ListLineGeom)
        {
            // LineGeom: vertices
            LineString Geom;
            Int32 ListIndex = 0;

            // The vertex list is replaced even when there are no pieces, which leaves the link
            // with no vertices.
            Link.Vertices = new VertexIterator();

            if (ListLineGeom.Count() <= 0)
            {
                return;
            }
            
            Geom = ListLineGeom.ElementAt(0);
            ListLineGeom.RemoveAt(0);
            InserLineSegment(Link.Vertices, Geom, true);

            // With pieces P1 (0,0)-(1,0), P2 (2,0)-(3,0) and P3 (1,0)-(2,0): P1 starts the chain.
            // P2 touches neither end, so the index moves on to P3, which starts at (1,0) and is
            // appended. The scan restarts, and P2 now starts at the chain's end (2,0), giving
            // (0,0),(1,0),(2,0),(3,0).
            while (ListLineGeom.Count() > 0 && ListLineGeom.Count() > ListIndex)
            {
                Geom = ListLineGeom.ElementAt(ListIndex);

                // Empty pieces are removed without advancing the index, so the next piece moves
                // into this slot.
                if (Geom == null || Geom.Count() <= 0)
                {
                    ListLineGeom.RemoveAt(ListIndex);
                    continue;
                }

                // Link.Vertices.Last() == Vertex_First
                if (Link.Vertices.ElementAt(Link.Vertices.Count() - 1).XCoor == Geom.ElementAt(0).X
                    && Link.Vertices.ElementAt(Link.Vertices.Count() - 1).YCoor == Geom.ElementAt(0).Y
                    && Link.Vertices.ElementAt(Link.Vertices.Count() - 1).ZCoor == Geom.ElementAt(0).Z)
                {
                    // The piece's first point repeats the chain's last vertex, so it is removed
                    // before the append.
                    Geom.RemoveAt(0);
                    InserLineSegment(Link.Vertices, Geom, false);
                    ListLineGeom.RemoveAt(ListIndex);
                    // Start from the first line again
                    ListIndex = 0;
                }
                // Link.Vertices.First() == Vertex_End
                else if (Link.Vertices.ElementAt(0).XCoor == Geom.ElementAt(Geom.Count() - 1).X
                            && Link.Vertices.ElementAt(0).YCoor == Geom.ElementAt(Geom.Count() - 1).Y
                            && Link.Vertices.ElementAt(0).ZCoor == Geom.ElementAt(Geom.Count() - 1).Z)
                {
                    // The piece's last point repeats the chain's first vertex, so it is removed
                    // before the prepend.
                    Geom.RemoveAt(Geom.Count() - 1);
                    InserLineSegment(Link.Vertices, Geom, true);
                    ListLineGeom.RemoveAt(ListIndex);
                    // Start from the first line again
                    ListIndex = 0;
                }
                else
                {
                    ListIndex++;
                }

            }

            // Remove the route that has the same xy coords as FROM/TO
            if (Link.Vertices.Count() >= 2)
            {
                // End vertices whose X and Y equal the from-node or to-node position are dropped,
                // because they repeat the node location. This runs only when at least two vertices
                // exist.
                if (Link.Vertices.ElementAt(0).XCoor == Link.FromNode.InsertPoint.XCoor
                    && Link.Vertices.ElementAt(0).YCoor == Link.FromNode.InsertPoint.YCoor)
                {
                    Link.Vertices.RemoveAt(0);
                }

                if (Link.Vertices.ElementAt(Link.Vertices.Count() - 1).XCoor == Link.ToNode.InsertPoint.XCoor
                    && Link.Vertices.ElementAt(Link.Vertices.Count() - 1).YCoor == Link.ToNode.InsertPoint.YCoor)
                {
                    Link.Vertices.RemoveAt(Link.Vertices.Count() - 1);
                }
            }

        }

        /// <summary>
        /// Picks the link type from the section's profile. The profile ID's upper-cased domain name
        /// selects a template in m_MapIPRMSectionToSSAType; the template is duplicated and shaped
        /// by the matching setter, using its own shape type. Without a profile or a mapping, the
        /// link is a circular Pipe. Exceptions are logged, and the link built so far, which may be
        /// null, is returned.
        /// </summary>
        private SSALink CreateLinkFromProfile(Section Section)
        {
            string ProfileName;
            SSALink NewLink = null;

            try
            {
                if (Section.ProfileID.HasValue && Section.ProfileID.HasValue == true)
                {
                    ProfileName = m_ProfileValues[Section.ProfileID.Value].ToString().ToUpper();
                    if (XMLMap.m_MapIPRMSectionToSSAType.Contains(ProfileName) == true)
                    {
                        NewLink = (SSALink)SSADocument.Duplicate(XMLMap.m_MapIPRMSectionToSSAType[ProfileName] as Entity);

                        // The null-conditional lets a null duplicate fall through to the default
                        // below. A conveyance type with no case here keeps the template's shape.
                        switch (NewLink?.Type)
                        {
                            case CONVEYANCE_TYPE.CULVERT:
                                SetCulvertShape(Section, (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Culvert)NewLink, ((Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Culvert)NewLink).ShapeType);
                                break;
                            case CONVEYANCE_TYPE.OPEN_CHANNEL:
                                SetOpenChannelShape(Section, (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.OpenChannel)NewLink, ((Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.OpenChannel)NewLink).ShapeType);
                                break;
                            case CONVEYANCE_TYPE.PIPE:
                                SetPipeShape(Section, (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe)NewLink, ((Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe)NewLink).ShapeType);
                                break;
                        }
                    }
                }
                // Reached both when no mapping applied and when Duplicate gave null.
                if (NewLink == null)
                {
                    NewLink = new Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe();
                    SetPipeShape(Section, (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.Pipe)NewLink, PIPE_SHAPE_TYPE.CIRCULAR);
                }

            }
            catch (Exception ex)
            {
                LogException(ex.Message + ex.StackTrace);
            }

            return NewLink;
        }

        /// <summary>
        /// Turns each section feature into a link between two nodes found in m_MapNodes, then adds
        /// all links to the document at once. A section is skipped when an end manhole is missing
        /// or was not imported as a node. Line geometry, keyed by section FID in
        /// m_ListSectionLineGeom, gives a link its vertices, and each entry is removed once used.
        /// </summary>
        private void ReadSectionData()
        {
            Topobase.Modules.WasteWater.API.Section Section = null;
            IEnumerable<Feature> SectionList;
            
            SSALink NewLink;
            Links ListLinks=null;

            try
            {
                ListLinks = new Links();
                // Called before the loop. The geometry lookup further down reads
                // m_ListSectionLineGeom only after this call.
                ReadLineGeometry();

                if (m_SectionClass == null)
                    return;

                SectionList = m_SectionClass.GetFeatures();

                // Loaded here so that CreateLinkFromProfile can resolve profile names inside the
                // loop.
                m_ProfileValues = m_TbConn.Domains["WW_PROFILE_TBD"].Entries;
                string ExceptionMessage;
                List<LineString> ListLineGeometry;
                SSANode FromNode;
                SSANode ToNode;

                foreach (Feature col in SectionList)
                {
                    UpdateProgressBar();
                    try
                    {
                        if (col == null)
                            continue;

                        Section = new Topobase.Modules.WasteWater.API.Section(col);
                        ToNode = null;
                        FromNode = null;

                        // Both ends are needed, because the property fallbacks and the end-vertex
                        // trimming read FromNode and ToNode.
                        if (Section.StartManhole == null || Section.EndManhole == null)
                            continue;

                        // The start manhole becomes FromNode and the end manhole ToNode. Either
                        // FID missing from the map skips the section.
                        if (m_MapNodes.TryGetValue(Section.StartManhole.FID, out FromNode) == false)
                            continue;

                        if (m_MapNodes.TryGetValue(Section.EndManhole.FID, out ToNode) == false)
                            continue;


                        NewLink = CreateLinkFromProfile(Section);

                        // The FID becomes the entity handle before the geometry lookup, which uses
                        // it as the key.
                        NewLink.EntityHandle = Section.FID;
                        NewLink.Label = Section.NameNumber.Replace(' ', (char)160) + "{" + Section.FID.ToString() + "}";
                        NewLink.Description = Section.Narrative ?? string.Empty;

                        NewLink.FromNode = FromNode;
                        NewLink.ToNode = ToNode;

                        // End nodes are assigned first because the invert fallbacks read FromNode
                        // and ToNode.
                        SetLinkPhysicalProperties(NewLink, Section);
                        SetLinkFlowProperties(NewLink, Section);

                        if (m_ListSectionLineGeom.TryGetValue(NewLink.EntityHandle, out ListLineGeometry) == true)
                        {
                            SetLinkGeometry(NewLink, ListLineGeometry);
                            // Each geometry list serves one link and is dropped after it has been
                            // joined.
                            m_ListSectionLineGeom.Remove(NewLink.EntityHandle);
                        }

                        ListLinks.Add(NewLink);
                    }
                    catch (Exception ex)
                    {
                        ExceptionMessage = string.Empty;

                        if (Section != null)
                            ExceptionMessage = "Section FID:" + Section.FID.ToString() + "\n";

                        ExceptionMessage = ExceptionMessage + ex.Message + ex.StackTrace;
                        LogException(ExceptionMessage);
                    }
                }

                // Links reach the document only after the loop. If the loop itself fails, the
                // catch adds those collected so far.
                m_SSADb.SOLLETRODoc.Links.AddRange(ListLinks);
            }
            catch (Exception exTop)
            {
                LogException(exTop.Message + exTop.StackTrace);
                m_SSADb.SOLLETRODoc.Links.AddRange(ListLinks);
            }
        }

        /// <summary>
        /// Appends one timestamped line to m_LogFilePath, opening and closing the file for each
        /// message. Any failure, such as a null path, is swallowed so that logging never stops the
        /// import.
        /// </summary>
        private void LogException(string ErrorMessage)
        {
            try
            {
                StreamWriter LogFile = new StreamWriter(m_LogFilePath, true);
                LogFile.WriteLine(DateTime.Now.ToString() + " " + ErrorMessage);
                LogFile.Flush();
                LogFile.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
