/*
 * Holds one analysis model on top of SOLLETRODocument. The base class supplies nodes, links,
 * control nodes, areas, layers, labels and the selection set, and this class adds the hydrology,
 * quality, climate, curve, pattern, option and report data. Each instance creates its own random
 * scratch folder under the system temp path when it is constructed and deletes that folder
 * recursively when it is finalized. GetNextID builds new element labels from the per-type
 * IDLabelData in ProjectOptions: GetElementCount seeds the number, GenerateLabel formats it, and
 * IsDuplicateID rejects labels already in use. The remaining helpers filter nodes by type, clone
 * single entities, reset simulation results and count all elements.
 */
using System;
using System.Collections.Generic;
using Autodesk.SOLLETRO.Data;
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data;
using System.IO;

namespace Autodesk.SOLLETRO.SSA.Data
{
    public class SSADocument : SOLLETRODocument
    {

        #region Private Member

        /// <summary>
        /// Relative all-users subfolder that AllUserPath appends to CommonApplicationData; its
        /// trailing backslash makes the combined path end in a separator.
        /// </summary>
        private const string CONST_SSA_ALL_USERS_FOLDER = @"Autodesk\SSA 2012\";
        /// <summary>
        /// Folder and file name that AllUserDatabasePath joins under AllUserPath to form the full
        /// database file path.
        /// </summary>
        private const string CONST_DATABASE = "Database";
        private const string CONST_DATABASE_NAME = "STORMSANITARY.MDB";        
        
        /// <summary>
        /// Model data owned by the document. Both constructors create every one of these objects
        /// except m_OutBinaryReader, so they start non-null, but the public setters accept any
        /// value, including null.
        /// </summary>
        private String m_Title;
        private AnalysisOption m_AnalysisOption;
        private Hydraulics.Nodes.Inflows m_Inflows;
        private Quality.Pollutants m_Pollutants;
        private Others.TimeSeriesList m_TimeSeriesList;
        private Hydrology.Aquifers m_Aquifers;
        private Others.Curves m_Curves;
        private Others.Patterns m_Patterns;
        private Hydrology.RainGages m_RainGages;
        private Hydrology.SnowPacks m_SnowPacks;
        private Hydraulics.Links.IrregularXSectList m_IrregularXSectList;
        private Climate.Climatology m_Climatology;
        private Quality.Treatments m_Treatments;
        /// <summary>
        /// Control rules are kept as one block of text. CountTotalElements counts this text as a
        /// single element whenever it is non-empty.
        /// </summary>
        private string m_ControlRules;
        private REPORT m_Report;
        private Hydrology.RDIIUnitHydroGraphs m_RDIIHydrographs;
        private Autodesk.SOLLETRO.SSA.Data.Quality.PollutantLandTypes m_PollutantLandTypes;
        private Autodesk.SOLLETRO.SSA.Data.Hydrology.DUHGraph m_DUHydroGraph;
        /// <summary>
        /// Exposed read-only through OutBinaryReader. Neither constructor assigns it, so it starts
        /// out null.
        /// </summary>
        private Autodesk.SOLLETRO.SSA.Data.Output.OutputBinaryReader m_OutBinaryReader;
        private Hydrology.IDFData m_IDFCurveData;
        private ProjectOptions m_ProjectOptions;
        private string m_BackDropFile;

        /// <summary>
        /// Starts false. The copy constructor does not carry it over, so a copy always starts
        /// false, and ClearAllResults leaves it unchanged.
        /// </summary>
        private bool m_IsAnalysisPerformed;        
        /// <summary>
        /// Per-instance scratch folder. The finalizer deletes whatever path this field holds at
        /// that moment, together with everything inside it.
        /// </summary>
        private string m_DocTempPath;
        private string m_OutputFilePath;
        private string m_FilePath;
        /// <summary>
        /// Both version strings change only through SetDocumentVersion; the properties expose them
        /// read-only.
        /// </summary>
        private string m_SPFVersion;
        private string m_BuildVersion;

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SSADocument()
        {
            this.m_Title = string.Empty;
            this.m_AnalysisOption = new AnalysisOption();
            this.m_ProjectOptions = new ProjectOptions();
            this.m_Pollutants = new Quality.Pollutants();
            this.m_TimeSeriesList = new Others.TimeSeriesList();
            this.m_Aquifers = new Hydrology.Aquifers();
            this.m_Curves = new Others.Curves();
            this.m_RainGages = new Hydrology.RainGages();
            this.m_Patterns = new Others.Patterns();
            this.m_SnowPacks = new Hydrology.SnowPacks();
            this.m_IrregularXSectList = new Hydraulics.Links.IrregularXSectList();
            this.m_Climatology = new Climate.Climatology();
            this.m_ControlRules = string.Empty;
            this.m_Report = new REPORT();
            this.m_RDIIHydrographs = new Hydrology.RDIIUnitHydroGraphs();
            this.m_Treatments = new Autodesk.SOLLETRO.SSA.Data.Quality.Treatments();
            this.m_Inflows = new Hydraulics.Nodes.Inflows();
            this.m_PollutantLandTypes = new Quality.PollutantLandTypes();
            this.m_DUHydroGraph = new Autodesk.SOLLETRO.SSA.Data.Hydrology.DUHGraph();
            this.m_IDFCurveData = new Autodesk.SOLLETRO.SSA.Data.Hydrology.IDFData();
            this.m_BackDropFile = string.Empty;
            m_OutputFilePath = string.Empty;
            m_FilePath = string.Empty;
            m_SPFVersion = string.Empty;
            m_BuildVersion = string.Empty;

            // Produces a path such as <temp>\sn\k3d9xq1a.2bz\ that ends in a backslash.
            // CreateDirectory also creates the intermediate "sn" folder when it does not exist
            // yet.
            this.m_DocTempPath = Path.Combine(Path.GetTempPath() , Path.Combine("sn", Path.GetRandomFileName())) + "\\";
            if (!Directory.Exists(m_DocTempPath))
            {
                Directory.CreateDirectory(m_DocTempPath);
            }
        }

        /// <summary>
        /// User Defined Constructor
        /// </summary>
        public SSADocument(SSADocument ObjToCopy) : base(ObjToCopy)
        {
            this.m_Title = ObjToCopy.Title;
            this.m_AnalysisOption = new AnalysisOption(ObjToCopy.AnalysisOption);
            this.m_ProjectOptions = new ProjectOptions(ObjToCopy.ProjectOptions);

            this.m_Pollutants = new Quality.Pollutants(ObjToCopy.Pollutants);
            this.m_TimeSeriesList = new Others.TimeSeriesList(ObjToCopy.TimeSeriesList);
            this.m_Aquifers = new Hydrology.Aquifers(ObjToCopy.Aquifers);
            this.m_Curves = new Others.Curves(ObjToCopy.Curves);
            this.m_RainGages = new Hydrology.RainGages(ObjToCopy.RainGages);
            this.m_Patterns = new Others.Patterns(ObjToCopy.Patterns);
            this.m_SnowPacks = new Hydrology.SnowPacks(ObjToCopy.SnowPacks);
            this.m_IrregularXSectList = new Hydraulics.Links.IrregularXSectList(ObjToCopy.IrregularXSectList);
            this.m_Climatology = new Climate.Climatology(ObjToCopy.Climatology);   
            this.m_RDIIHydrographs = new Hydrology.RDIIUnitHydroGraphs(ObjToCopy.RDIIHydrographs);
            this.m_Treatments = new Quality.Treatments(ObjToCopy.Treatments);
            this.m_Inflows = new Hydraulics.Nodes.Inflows(ObjToCopy.Inflows);
            this.m_PollutantLandTypes = new Quality.PollutantLandTypes(ObjToCopy.PollutantLandTypes);
            this.m_DUHydroGraph = new Hydrology.DUHGraph(ObjToCopy.DUHydroGraph);
            this.m_IDFCurveData = new Hydrology.IDFData(ObjToCopy.IDFCurveData);
            
            // Paths and rule text are shared by value, so the copy still points at the same output
            // and backdrop files as the source.
            this.m_ControlRules = ObjToCopy.ControlRules;
            this.m_BackDropFile = ObjToCopy.BackDropFile;            
            this.m_OutputFilePath = ObjToCopy.OutputFilePath;
            this.m_FilePath = ObjToCopy.FilePath;
            
            this.m_SPFVersion = ObjToCopy.SPFVersion;
            this.m_BuildVersion = ObjToCopy.BuildVersion;

            // The report settings go onto a fresh REPORT through CopyProperties instead of a copy
            // constructor, so the two documents never share a REPORT instance.
            this.m_Report = new REPORT();
            this.m_Report.CopyProperties(ObjToCopy.Report);
            // The copy gets its own new scratch folder instead of the source's path. Without this,
            // finalizing either document would delete the folder the other still uses. The
            // concatenation works because GetTempPath already ends with a separator.
            this.m_DocTempPath = Path.GetTempPath() + "sn\\" + Path.GetRandomFileName() + "\\";
            if (!Directory.Exists(m_DocTempPath))
            {
                Directory.CreateDirectory(m_DocTempPath);
            }
                        
        }

        /// <summary>
        /// Runs on the finalizer thread at a time the garbage collector chooses, and only when the
        /// folder still exists. IOException and UnauthorizedAccessException are swallowed so a
        /// locked or protected file cannot make the finalizer throw; any other exception type is
        /// not caught.
        /// </summary>
        ~SSADocument()
        {
            try
            {
                if (Directory.Exists(m_DocTempPath))
                {
                    Directory.Delete(m_DocTempPath, true);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            
        }
        #endregion

        #region Public Properties

        public string SPFVersion
        {
            get
            {
                return m_SPFVersion;
            }
        }

        public string BuildVersion
        {
            get
            {
                return m_BuildVersion;
            }
        }

        /// <summary>
        /// Recomputed on every read by CountTotalElements, so each read walks the counts of all
        /// collections again.
        /// </summary>
        public long ElementCount
        {
            get
            {
                return CountTotalElements();
            }
        }

        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        /// <summary>
        /// Set or Get the Output File with Path, where the Simulation Result is Stored.
        /// </summary>
        public string OutputFilePath
        {
            get
            {
                return m_OutputFilePath;
            }
            set
            {
                // The value is trimmed before it is stored. Assigning null throws a
                // NullReferenceException from Trim.
                m_OutputFilePath = value.Trim();
            }
        }

        public string DocTempPath
        {
            get
            {
                return m_DocTempPath;
            }
            // Replacing this path also changes which folder the finalizer deletes recursively, so
            // it should only ever point at a folder this document owns.
            set
            {
                m_DocTempPath = value;
            }
        }

        public bool IsAnalysisPerformed
        {
            get
            {
                return m_IsAnalysisPerformed;
            }
            set
            {
                m_IsAnalysisPerformed = value;
            }
        }

        public string BackDropFile
        {
            get
            {
                return m_BackDropFile;
            }
            set
            {
                m_BackDropFile = value;
            }
        }

        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }

        public AnalysisOption AnalysisOption
        {
            get
            {
                return this.m_AnalysisOption;
            }
            set
            {
                this.m_AnalysisOption = value;
            }
        }

        /// <summary>
        /// GetNextID and IsRaingageRequired read this object without a null check, so assigning
        /// null here makes them throw.
        /// </summary>
        public ProjectOptions ProjectOptions
        {
            get
            {
                return this.m_ProjectOptions;
            }
            set
            {
                this.m_ProjectOptions = value;
            }
        }

        public Quality.Pollutants Pollutants
        {
            get
            {
                return this.m_Pollutants;
            }
            set
            {
                this.m_Pollutants = value;
            }
        }

        public Others.TimeSeriesList TimeSeriesList
        {
            get
            {
                return this.m_TimeSeriesList;
            }
            set
            {
                this.m_TimeSeriesList = value;
            }
        }

        public Hydrology.Aquifers Aquifers
        {
            get
            {
                return this.m_Aquifers;
            }
            set
            {
                this.m_Aquifers = value;
            }
        }

        public Autodesk.SOLLETRO.SSA.Data.Others.Curves Curves
        {
            get
            {
                return this.m_Curves;
            }
            set
            {
                this.m_Curves = value;
            }
        }

        public Others.Patterns Patterns
        {
            get
            {
                return this.m_Patterns;
            }
            set
            {
                m_Patterns = value;
            }
        }

        public Hydrology.RainGages RainGages
        {
            get
            {
                return this.m_RainGages;
            }
            set
            {
                this.m_RainGages = value;
            }
        }

        public Hydrology.SnowPacks SnowPacks
        {
            get
            {
                return this.m_SnowPacks;
            }
            set
            {
                this.m_SnowPacks = value;
            }
        }

        public Hydraulics.Links.IrregularXSectList IrregularXSectList
        {
            get
            {
                return this.m_IrregularXSectList;
            }
            set
            {
                this.m_IrregularXSectList = value;
            }
        }

        public Climate.Climatology Climatology
        {
            get
            {
                return this.m_Climatology;
            }
            set
            {
                this.m_Climatology = value;
            }
        }
        public string ControlRules
        {
            get
            {
                return this.m_ControlRules;
            }
            set
            {
                this.m_ControlRules = value;
            }
        }

        public REPORT Report
        {
            get
            {
                return this.m_Report;
            }
            set
            {
                this.m_Report = value;
            }
        }
        
        public Hydrology.RDIIUnitHydroGraphs RDIIHydrographs
        {
            get
            {
                return this.m_RDIIHydrographs;
            }
            set
            {
                this.m_RDIIHydrographs = value;
            }
        }

        public Autodesk.SOLLETRO.SSA.Data.Quality.Treatments Treatments
        {
            get
            {
                return this.m_Treatments;
            }
            set
            {
                this.m_Treatments = value;
            }
        }

        public Hydraulics.Nodes.Inflows Inflows
        {
            get
            {
                return this.m_Inflows;
            }
            set
            {
                this.m_Inflows = value;
            }
        }

        public Autodesk.SOLLETRO.SSA.Data.Quality.PollutantLandTypes PollutantLandTypes
        {
            get
            {
                return this.m_PollutantLandTypes;
            }
            set
            {
                this.m_PollutantLandTypes = value;
            }
        }

        public Hydrology.DUHGraph DUHydroGraph
        {
            get
            {
                return this.m_DUHydroGraph;
            }
            set
            {
                this.m_DUHydroGraph = value;
            }
        }

        /// <summary>
        /// There is no setter, so code outside the class cannot replace the reader.
        /// </summary>
        public Output.OutputBinaryReader OutBinaryReader
        {
            get
            {
                return this.m_OutBinaryReader;
            }
        }

        public Hydrology.IDFData IDFCurveData
        {
            get
            {
                return this.m_IDFCurveData;
            }
            set
            {
                this.m_IDFCurveData = value;
            }
        }

        public static string AllUserPath
        {
            get
            {
                // Joins the machine-wide application data folder with the SSA subfolder, for
                // example C:\ProgramData\ followed by the constant's relative folder. The result
                // ends with a backslash.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CONST_SSA_ALL_USERS_FOLDER);
            }
        }

        public static string DatabaseConnectionString
        {
            get
            {
                // A Jet OLE DB 4.0 connection format string. The caller has to fill the {0}
                // placeholder with a database file path, for example AllUserDatabasePath, through
                // string.Format before opening a connection.
                return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password=<database-password>;";
            }
        }

        public static string AllUserDatabasePath
        {
            get
            {
                // Gives AllUserPath followed by Database\STORMSANITARY.MDB. It only builds the
                // path and does not check that the file exists.
                return Path.Combine(AllUserPath, Path.Combine(CONST_DATABASE, CONST_DATABASE_NAME));
            }
        }
        #endregion

        #region Public Methods


        /// <summary>
        /// Returns null when the document has no nodes at all, but an empty list when nodes exist
        /// and none of them are junctions. Cast throws InvalidCastException if a node tagged
        /// JUNCTION is not actually a Junction instance.
        /// </summary>
        public List<Hydraulics.Nodes.Junction> GetJunctions()
        {

            Nodes _nodeColl = this.Nodes;
            if (_nodeColl.Count > 0)
            {
                Nodes _matNodes = _nodeColl.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.JUNCTION);                
                return _matNodes.Cast<Hydraulics.Nodes.Junction>().ToList();
            }
            return null;
        }

        /// <summary>
        /// Duplicate the Entity supplied
        /// </summary>
        /// <param name="EntityToDUplicate">The entity                    to duplicate</param>
        /// <returns></returns>
        static public Entity Duplicate(Entity EntityToDUplicate)
        {
            // Picks a copy constructor in two steps: first by EntityType, then by the node,
            // control-node or conveyance sub-type. The `as` casts assume the type tags match the
            // runtime class; if they don't, a null reaches the copy constructor. Any entity type
            // or sub-type not listed falls out of the switch and returns null.
            switch (EntityToDUplicate.EntityType)
            {
                case ENTITY_TYPE.NODE:
                    switch ((EntityToDUplicate as Node).NodeType)
                    {
                        case NODE_TYPE.JUNCTION:
                            return new Hydraulics.Nodes.Junction((EntityToDUplicate as Hydraulics.Nodes.Junction));

                        case NODE_TYPE.OUTFALL:
                            return new Hydraulics.Nodes.Outfall((EntityToDUplicate as Hydraulics.Nodes.Outfall));

                        case NODE_TYPE.INLET:
                            return new Hydraulics.Nodes.Inlet((EntityToDUplicate as Hydraulics.Nodes.Inlet));

                        case NODE_TYPE.STORAGE:
                            return new Hydraulics.Nodes.StorageNode((EntityToDUplicate as Hydraulics.Nodes.StorageNode));

                        case NODE_TYPE.FLOW_DIVERSION:
                            return new Hydraulics.Nodes.FlowDiversion((EntityToDUplicate as Hydraulics.Nodes.FlowDiversion));
                    }
                    break;
                case ENTITY_TYPE.CONTROL_NODE:
                    switch ((EntityToDUplicate as ControlNode).ControlNodeType)
                    {
                        case CONTROL_NODE_TYPE.PUMP:
                            return new Hydraulics.ControlNodes.Pump((EntityToDUplicate as Hydraulics.ControlNodes.Pump));
                        case CONTROL_NODE_TYPE.WEIR:
                            return new Hydraulics.ControlNodes.Weir((EntityToDUplicate as Hydraulics.ControlNodes.Weir));
                        case CONTROL_NODE_TYPE.ORIFICE:
                            return new Hydraulics.ControlNodes.Orifice((EntityToDUplicate as Hydraulics.ControlNodes.Orifice));
                        case CONTROL_NODE_TYPE.OUTLET:
                            return new Hydraulics.ControlNodes.Outlet((EntityToDUplicate as Hydraulics.ControlNodes.Outlet));
                    }
                    break;

                case ENTITY_TYPE.LINK:
                    switch ((EntityToDUplicate as Hydraulics.Links.SSALink).Type)
                    {
                        case CONVEYANCE_TYPE.CULVERT:
                            return new Hydraulics.Links.Culvert((EntityToDUplicate as Hydraulics.Links.Culvert));
                        // Direct links have no subclass of their own, so they are copied as a
                        // plain SSALink.
                        case CONVEYANCE_TYPE.DIRECT:
                            return new Hydraulics.Links.SSALink((EntityToDUplicate as Hydraulics.Links.SSALink));
                        case CONVEYANCE_TYPE.OPEN_CHANNEL:
                            return new Hydraulics.Links.OpenChannel((EntityToDUplicate as Hydraulics.Links.OpenChannel));
                        case CONVEYANCE_TYPE.PIPE:
                            return new Hydraulics.Links.Pipe((EntityToDUplicate as Hydraulics.Links.Pipe));
                    }
                    break;
            }
            return null;
        }


        /// <summary>
        /// Follows the same null-versus-empty pattern as GetJunctions: null only when the document
        /// has no nodes, otherwise the storage nodes found by the node-type search.
        /// </summary>
        public List<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.StorageNode> GetStorageNodes()
        {
            Nodes _nodeColl = this.Nodes;
            if (_nodeColl.Count > 0)
            {
                Nodes _stoNodes = _nodeColl.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.STORAGE);                               
                return  (_stoNodes.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.StorageNode>()).ToList();                
            }
            return null;
        }

		public List<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet> GetInletNodes()
        {
            Nodes _nodeColl = this.Nodes;
            if (_nodeColl.Count > 0)
            {
                Nodes _inNodes = _nodeColl.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.INLET);                               
                return  (_inNodes.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet>()).ToList();                
            }
            return null;
        }


        public List<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FlowDiversion> GetFlowDiversionNodes()
        {
            Nodes _nodeColl = this.Nodes;
            if (_nodeColl.Count > 0)
            {
                Nodes  _stoNodes = _nodeColl.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.FLOW_DIVERSION);                               
                return (_stoNodes.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FlowDiversion>()).ToList();                
            }
            return null;
        }


        public List<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Outfall> GetOutfallNodes()
        {
            Nodes _nodeColl = this.Nodes;
            if (_nodeColl.Count > 0)
            {
                Nodes _outNodes = _nodeColl.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NODE_TYPE.OUTFALL);                                           
                return  (_outNodes.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Outfall>()).ToList();
            }
            return null;
        }

        /// <summary>
        /// Returns the search result, which may be empty, or null when the document holds no nodes.
        /// GetElementCount relies on this null to report zero.
        /// </summary>
        public Nodes GetNodes(NODE_TYPE NodeType)
        {
            Nodes _nodeColl = this.Nodes;
            if (_nodeColl.Count > 0)
            {
                Nodes _nodesToFind = _nodeColl.SearchNodes(NODE_SEARCH_ON.ON_NODE_TYPE, NodeType);
                return _nodesToFind;
            }
            return null;
        }

        /// <summary>
        /// Mirrors GetNodes for control nodes: null when the document has none, otherwise the
        /// collection matching the given control-node type.
        /// </summary>
        public ControlNodes GetControlNodes(CONTROL_NODE_TYPE NodeType)
        {
            ControlNodes _nodeColl = this.ControlNodes;
            if (_nodeColl.Count > 0)
            {
                ControlNodes _nodesToFind = _nodeColl.SearchNodes(CONTROL_NODE_SEARCH_ON.ON_CONTROL_NODE_TYPE, NodeType);
                return _nodesToFind;
            }
            return null;
        }

        /// <summary>
        /// Gets the Selected Element
        /// </summary>
        /// <returns></returns>
        public Entity GetSelectedElement()
        {
            // m_CurrSelSet comes from the base class. With several selected entities, only the
            // first one in the set's enumeration order is returned.
            if (this.m_CurrSelSet.Count == 0)
            {
                return null;
            }
            else
            {
                return this.m_CurrSelSet.ElementAt(0);
            }
        }

        /// <summary>
        /// Duplicate is ID
        /// </summary>
        /// <returns></returns>
        public bool IsDuplicateID(ELEMENT_TYPE ElementType, long EntityHandle, string NextLabelID)
        {
            // A match needs an equal label, compared case-sensitively with ==, on a different
            // entity handle. Because of this, checking an element against its own current label
            // gives false. GetNextID passes -1 as the handle so that every existing element is
            // compared. Element types with no case below, including CUSTOM_PIPE, drop to the final
            // return and are always reported as duplicates.
            try
            {
                switch (ElementType)
                {
                    case ELEMENT_TYPE.SUBBASIN:
                        if ((from area in this.Areas where ((area.Label == NextLabelID) && (area.EntityHandle != EntityHandle)) select area).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.JUNCTION:
                    case ELEMENT_TYPE.OUTFALL:
                    case ELEMENT_TYPE.FLOW_DIVERSION:
                    case ELEMENT_TYPE.INLET:
                    case ELEMENT_TYPE.STORAGE_NODE:
                        if ((from node in this.Nodes where ((node.Label == NextLabelID) && (node.EntityHandle != EntityHandle)) select node).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    // Breaks out of the switch to the final return true, so a custom-pipe label is
                    // always reported as taken.
                    case ELEMENT_TYPE.CUSTOM_PIPE:
                        break;

                    case ELEMENT_TYPE.CONVEYANCE_LINK:
                        if ((from link in this.Links where ((link.Label == NextLabelID) && (link.EntityHandle != EntityHandle)) select link).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.PUMP:
                    case ELEMENT_TYPE.WEIR:
                    case ELEMENT_TYPE.ORIFICE:
                    case ELEMENT_TYPE.OUTLET:
                        if ((from cnode in this.ControlNodes where ((cnode.Label == NextLabelID) && (cnode.EntityHandle != EntityHandle)) select cnode).Count() > 0)
                        {
                            return true;
                        }
                        return false;
                    // All curve-like element types, including control settings, search the whole
                    // Curves collection regardless of CurveType. A label used by a pump curve
                    // therefore also counts as taken for a storage curve.
                    case ELEMENT_TYPE.PUMP_CURVE:
                    case ELEMENT_TYPE.OUTFALL_TIDAL_CURVE:
                    case ELEMENT_TYPE.OUTLET_RATING_CURVE:
                    case ELEMENT_TYPE.FLOW_DIVERSION_CURVE:
                    case ELEMENT_TYPE.STORAGE_CURVE:
                    case ELEMENT_TYPE.CONTROL_SETTINGS:
                        if ((from curve in Curves where ((curve.Label == NextLabelID) && (curve.EntityHandle != EntityHandle)) select curve).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.GROUNDWATER_AQUIFER:
                        if ((from aq in this.Aquifers where ((aq.Label == NextLabelID) && (aq.EntityHandle != EntityHandle)) select aq).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.IRREGULAR_CROSS_SECTION:
                        if ((from irr in this.IrregularXSectList where ((irr.Label == NextLabelID) && (irr.EntityHandle != EntityHandle)) select irr).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.POLLUTANT:
                        if ((from po in this.Pollutants where ((po.Label == NextLabelID) && (po.EntityHandle != EntityHandle)) select po).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.POLLUTANT_LAND_TYPE:
                        if ((from pl in this.PollutantLandTypes where ((pl.Label == NextLabelID) && (pl.EntityHandle != EntityHandle)) select pl).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.RAIN_GAGE:
                        if ((from rg in this.RainGages where ((rg.Label == NextLabelID) && (rg.EntityHandle != EntityHandle)) select rg).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.RDII_UNIT_HYDROGRAPH:
                        if ((from rd in this.RDIIHydrographs where ((rd.Label == NextLabelID) && (rd.EntityHandle != EntityHandle)) select rd).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.SANITARY_TIME_PATTERN:
                        if ((from pt in this.Patterns where ((pt.Label == NextLabelID) && (pt.EntityHandle != EntityHandle)) select pt).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.SNOW_PACK:
                        if ((from sw in this.SnowPacks where ((sw.Label == NextLabelID) && (sw.EntityHandle != EntityHandle)) select sw).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                    case ELEMENT_TYPE.TIME_SERIES:
                        if ((from ts in this.TimeSeriesList where ((ts.Label == NextLabelID) && (ts.EntityHandle != EntityHandle)) select ts).Count() > 0)
                        {
                            return true;
                        }
                        return false;

                }
            }
            catch
            {
                throw;
            }
            return true;
        }        

        /// <summary>
        /// Get the Next ID to allocate to the Ent
        /// </summary>
        /// <param name="ElementType"></param>
        /// <returns></returns>
        public string GetNextID(ELEMENT_TYPE ElementType)
        {
            int _increment = 0;
            int _paddingWidth = 0;

            int _elementCount = 0;
            int _next = 0;
            string _nextLabelID = string.Empty;
            string _prefix = string.Empty;
            string _suffix = string.Empty;
            string _digit = string.Empty;

            try
            {
                // The current number of elements of this type seeds the numeric part of the label.
                // It is scaled by the increment further down.
                _elementCount = GetElementCount(ElementType);

                // Without any IDLabelData entries no label can be formed, and the method returns
                // an empty string.
                if (this.ProjectOptions.IDLabelData.Count > 0)
                {
                    // The settings entry is chosen by the enum value's hash code. The position of
                    // each entry in IDLabelData therefore has to line up with the ELEMENT_TYPE
                    // value it configures.
                    _prefix = this.ProjectOptions.IDLabelData[ElementType.GetHashCode()].Prefix;
                    _suffix = this.ProjectOptions.IDLabelData[ElementType.GetHashCode()].Suffix;
                    _digit = Convert.ToString(this.ProjectOptions.IDLabelData[ElementType.GetHashCode()].Digit);
                    _next = this.ProjectOptions.IDLabelData[ElementType.GetHashCode()].Next;
                    _increment = this.ProjectOptions.IDLabelData[ElementType.GetHashCode()].Increment;

                    // A zero increment yields an empty label. This also keeps the duplicate loop
                    // below from running forever, since adding zero would never change the
                    // candidate.
                    if (_increment == 0)
                    {
                        return string.Empty;
                    }

                    // Turns the digit-count setting into a string of padding zeros. For example,
                    // with Digit 3 and Next 1, "3".PadRight(3,'0') is "300", and Remove(0,1)
                    // leaves "00". GenerateLabel recomputes this padding for each candidate.
                    if (_digit.Trim().Length > 0)
                    {
                        _paddingWidth = Convert.ToInt32(_digit);
                        if (_digit.Length > Convert.ToString(_next).Length)
                        {
                            _digit = _digit.PadRight(_paddingWidth, '0').Remove(0, _next);
                        }
                        else
                        {
                            _digit = _digit.PadRight(_paddingWidth, '0').Remove(0, _digit.Length);
                        }

                    }

                    // With no existing elements the label is just Next, padded. For example,
                    // Prefix "J", Digit 3 and Next 1 give "J001", and no duplicate check is made
                    // on this path.
                    if (_elementCount == 0)
                    {
                        GenerateLabel(ElementType, _paddingWidth, _elementCount, _next, ref _nextLabelID, _prefix, _suffix, ref _digit);
                    }
                    else
                    {
                        // The count is scaled by the increment before the number is formed. For
                        // example, 5 junctions with increment 1, Next 1 and Digit 3 give 1+5=6, so
                        // "J006". With increment 10 the number would be 1+50=51, giving "J051".
                        _elementCount *= _increment;
                        GenerateLabel(ElementType, _paddingWidth, _elementCount, _next, ref _nextLabelID, _prefix, _suffix, ref _digit);

                        // Each collision moves the candidate on by one increment. For example, if
                        // "J006" is taken, the next try is "J007", and so on until IsDuplicateID
                        // finds no other element with that label.
                        while (IsDuplicateID(ElementType, -1, _nextLabelID))
                        {
                            _elementCount += _increment;
                            GenerateLabel(ElementType, _paddingWidth, _elementCount, _next, ref _nextLabelID, _prefix, _suffix, ref _digit);
                        }
                        return _nextLabelID;
                    }
                    return _nextLabelID;
                }
                return string.Empty;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The number is Next plus ElementCount. It is zero-padded only when ElementCount has fewer
        /// digits than the Digit setting and the setting's text is no longer than the number's
        /// text. The padding length is the Digit width minus the number's length. With width 3:
        /// number 6 becomes "006", number 10 becomes "010", and ElementCount 150 gets no padding,
        /// so the label uses "151". Digit is passed by ref and overwritten with the padding it
        /// used.
        /// </summary>
        private void GenerateLabel(ELEMENT_TYPE ElementType, int PaddingWidth, int ElementCount, int Next, ref string NextLabelID, string Prefix, string Suffix, ref string Digit)
        {
            if (ElementCount.ToString().Length < Convert.ToInt32(this.ProjectOptions.IDLabelData[ElementType.GetHashCode()].Digit))
            {
                if (Convert.ToString(this.ProjectOptions.IDLabelData[ElementType.GetHashCode()].Digit).Length <= Convert.ToString((Next + ElementCount)).Length)
                {
                    Digit = Digit.PadRight(PaddingWidth, '0').Remove(0, Convert.ToString((Next + ElementCount)).Length);
                    NextLabelID = Prefix + Digit + Convert.ToString((Next + ElementCount)) + Suffix;
                }
                else
                {
                    NextLabelID = Prefix + Convert.ToString((Next + ElementCount)) + Suffix;
                }
            }
            else
            {
                NextLabelID = Prefix + Convert.ToString((Next + ElementCount)) + Suffix;
            }

        }

        /// <summary>
        /// Counts the existing elements of one type to seed GetNextID. Curve types are counted by
        /// their CurveType, node and control-node kinds through GetNodes and GetControlNodes, and
        /// other kinds by their whole collection. A null collection, CUSTOM_PIPE and any unlisted
        /// type all give 0.
        /// </summary>
        private int GetElementCount(ELEMENT_TYPE ElementType)
        {
            switch (ElementType)
            {
                case ELEMENT_TYPE.CONTROL_SETTINGS:
                    {
                        if (this.Curves != null)
                        {
                            return Curves.GetCurveByType(CURVE_TYPE.CONTROL_SETTINGS).Count();
                        }
                        return 0;
                    }
                // Every link counts, whatever its conveyance type.
                case ELEMENT_TYPE.CONVEYANCE_LINK:
                    {
                        if (this.Links != null)
                        {
                            return Links.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.CUSTOM_PIPE:
                    break;
                case ELEMENT_TYPE.FLOW_DIVERSION:
                    {
                        // GetNodes runs its search twice here, once for the null test and once for
                        // the count. Its null result means the document holds no nodes at all.
                        if (GetNodes(NODE_TYPE.FLOW_DIVERSION) != null)
                        {
                            return GetNodes(NODE_TYPE.FLOW_DIVERSION).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.FLOW_DIVERSION_CURVE:
                    {
                        if (Curves != null)
                        {
                            return Curves.GetCurveByType(CURVE_TYPE.FLOW_DIVERSION).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.GROUNDWATER_AQUIFER:
                    {
                        if (this.Aquifers != null)
                        {
                            return this.Aquifers.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.INLET:
                    {
                        if (GetNodes(NODE_TYPE.INLET) != null)
                        {
                            return GetNodes(NODE_TYPE.INLET).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.IRREGULAR_CROSS_SECTION:
                    {
                        if (this.IrregularXSectList != null)
                        {
                            return this.IrregularXSectList.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.JUNCTION:
                    {
                        if (GetNodes(NODE_TYPE.JUNCTION) != null)
                        {
                            return GetNodes(NODE_TYPE.JUNCTION).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.ORIFICE:
                    {
                        if (GetControlNodes(CONTROL_NODE_TYPE.ORIFICE) != null)
                        {
                            return GetControlNodes(CONTROL_NODE_TYPE.ORIFICE).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.OUTFALL:
                    {
                        if (GetNodes(NODE_TYPE.OUTFALL) != null)
                        {
                            return GetNodes(NODE_TYPE.OUTFALL).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.OUTFALL_TIDAL_CURVE:
                    {
                        if (Curves != null)
                        {
                            return Curves.GetCurveByType(CURVE_TYPE.OUTFALL_TIDAL).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.OUTLET:
                    {
                        if (GetControlNodes(CONTROL_NODE_TYPE.OUTLET) != null)
                        {
                            return GetControlNodes(CONTROL_NODE_TYPE.OUTLET).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.OUTLET_RATING_CURVE:
                    {
                        if (Curves != null)
                        {
                            return Curves.GetCurveByType(CURVE_TYPE.OUTLET_RATING).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.POLLUTANT:
                    {
                        if (this.Pollutants != null)
                        {
                            return this.Pollutants.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.POLLUTANT_LAND_TYPE:
                    {
                        if (PollutantLandTypes != null)
                        {
                            return PollutantLandTypes.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.PUMP:
                    {
                        if (GetControlNodes(CONTROL_NODE_TYPE.PUMP) != null)
                        {
                            return GetControlNodes(CONTROL_NODE_TYPE.PUMP).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.PUMP_CURVE:
                    {
                        if (Curves != null)
                        {
                            // Pump curves are any curve whose type lies between PUMP_TYPE1 and
                            // PUMP_TYPE4 by enum value. The four pump curve types therefore have
                            // to stay contiguous and in that order within CURVE_TYPE.
                            return Curves.Count(c => c.CurveType >= CURVE_TYPE.PUMP_TYPE1 && c.CurveType <= CURVE_TYPE.PUMP_TYPE4);
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.RAIN_GAGE:
                    {
                        if (this.RainGages != null)
                        {
                            return this.RainGages.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.RDII_UNIT_HYDROGRAPH:
                    {
                        if (this.RDIIHydrographs != null)
                        {
                            return this.RDIIHydrographs.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.SANITARY_TIME_PATTERN:
                    {
                        if (Patterns != null)
                        {
                            return Patterns.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.SNOW_PACK:
                    {
                        if (this.SnowPacks != null)
                        {
                            return this.SnowPacks.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.STORAGE_CURVE:
                    {
                        if (Curves != null)
                        {
                            return Curves.GetCurveByType(CURVE_TYPE.STORAGE).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.STORAGE_NODE:
                    {
                        if (GetNodes(NODE_TYPE.STORAGE) != null)
                        {
                            return GetNodes(NODE_TYPE.STORAGE).Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.SUBBASIN:
                    {
                        if (this.Areas != null)
                        {
                            return this.Areas.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.TIME_SERIES:
                    {
                        if (TimeSeriesList != null)
                        {
                            return TimeSeriesList.Count();
                        }
                        return 0;
                    }
                case ELEMENT_TYPE.WEIR:
                    {
                        if (GetControlNodes(CONTROL_NODE_TYPE.WEIR) != null)
                        {
                            return GetControlNodes(CONTROL_NODE_TYPE.WEIR).Count();
                        }
                        return 0;
                    }
            }
            return 0;
        }
        /// <summary>
        /// Maps the chosen hydrology method to whether rain gage data is needed. Any method value
        /// not listed, including ones added to the enum later, takes the default branch and returns
        /// true.
        /// </summary>
        public bool IsRaingageRequired()
        {
            switch (m_ProjectOptions.HydrologyMethod)
            {
                case HYDROLOGY_METHOD.EPA_SWMM:
                case HYDROLOGY_METHOD.SANTA_BARBARA:
                case HYDROLOGY_METHOD.TR20:
                case HYDROLOGY_METHOD.TR55M:
                case HYDROLOGY_METHOD.HEC_1:
                    {
                        return true;
                    }
                case HYDROLOGY_METHOD.RATIONAL:
                case HYDROLOGY_METHOD.MODIFIED_RATIONAL:
                case HYDROLOGY_METHOD.DEKALB:
                case HYDROLOGY_METHOD.UK_MOD_RATIONAL:
                    {
                        return false;
                    }
                default:
                    {
                        return true;
                    }
            }
        }

        /// <summary>
        /// The build string defaults to empty, so a call with only the first argument also clears
        /// any build value set earlier.
        /// </summary>
        public void SetDocumentVersion(string spfVersion, string build = "")
        {

            m_SPFVersion = spfVersion;
            m_BuildVersion = build;
        }

        /// <summary>
        /// Resets simulation results by giving each node, link, non-pump control node and subbasin
        /// a fresh result object. Output paths and IsAnalysisPerformed are left unchanged.
        /// </summary>
        public void ClearAllResults()
        {
            ClearNodeResults();
            ClearLinkResults();
            ClearControlNodeResults();
            ClearSubbasinResults();
        }

        #endregion

        #region Private Methods

        private void ClearNodeResults()
        {
            // Returning early on a null or empty collection keeps the loop from dereferencing a
            // missing node list.
            if ((this.Nodes == null) || (this.Nodes.Count == 0))
            {
                return;
            }

            // The foreach casts each node to SSANode, so a node of any other class throws
            // InvalidCastException here.
            foreach (Hydraulics.Nodes.SSANode n in this.Nodes)
            {
                n.NodeResults = new Hydraulics.Nodes.NODE_RESULTS();
            }
        }

        private void ClearLinkResults()
        {
            if ((this.Links == null) || (this.Links.Count == 0))
            {
                return;
            }

            foreach (Hydraulics.Links.SSALink link in this.Links)
            {
                link.ConveyanceResults = new Hydraulics.Links.CONVEYANCE_RESULTS();
            }
        }

        private void ClearControlNodeResults()
        {
            if ((this.ControlNodes == null) || (this.ControlNodes.Count == 0))
            {
                return;
            }

            // Pumps are skipped and keep their results. Every other control node is cast to
            // SSARegulatorNode, so a non-pump control node of another class would throw
            // InvalidCastException.
            for (int itr = 0; itr < ControlNodes.Count; itr++)
            {
                if (ControlNodes[itr] is Hydraulics.ControlNodes.Pump)
                {
                }
                else
                    ((Hydraulics.ControlNodes.SSARegulatorNode)ControlNodes[itr]).OutputResults = new Hydraulics.ControlNodes.CONTROL_NODE_RESULTS();
            }
        }

        private void ClearSubbasinResults()
        {
            if ((this.Areas == null) || (this.Areas.Count == 0))
            {
                return;
            }

            // Each area is cast to Subbasin by the foreach, so areas of any other class throw
            // InvalidCastException.
            foreach (Hydrology.Subbasin _area in this.Areas)
            {
                _area.OutputResults = new Hydrology.SUBBASIN_RESULTS();
            }
        }

        /// <summary>
        /// Adds up the sizes of the inherited and document-level collections, skipping any that are
        /// null. Collections not listed here, such as the time series, irregular cross sections and
        /// IDF data, do not add to the total. The sum is accumulated in a long.
        /// </summary>
        private long CountTotalElements()
        {
            long ElementCount = 0;

            if (this.Nodes != null)
                ElementCount += this.Nodes.Count;

            if (this.Links != null)
                ElementCount += this.Links.Count;

            if (this.Layers != null)
                ElementCount += this.Layers.Count;

            if (this.ControlNodes != null)
                ElementCount += this.ControlNodes.Count;

            if (this.Areas != null)
                ElementCount += this.Areas.Count;

            if (this.Labels != null)
                ElementCount += this.Labels.Count;

            if (this.Pollutants != null)
                ElementCount += this.Pollutants.Count;

            if (this.Aquifers != null)
                ElementCount += this.Aquifers.Count;

            if (this.Curves != null)
                ElementCount += this.Curves.Count;

            if (this.Patterns != null)
                ElementCount += this.Patterns.Count;

            if (this.RainGages != null)
                ElementCount += this.RainGages.Count;

            if (this.SnowPacks != null)
                ElementCount += this.SnowPacks.Count;

            // The whole control rules text counts as one element, however many rules it contains.
            if (!string.IsNullOrEmpty(this.ControlRules))
                ElementCount += 1;

            if (this.RDIIHydrographs != null)
                ElementCount += this.RDIIHydrographs.Count;

            if (this.Treatments != null)
                ElementCount += this.Treatments.Count;

            if (this.Inflows != null)
                ElementCount += this.Inflows.Count;

            if (this.PollutantLandTypes != null)
                ElementCount += this.PollutantLandTypes.Count;

            return ElementCount;
        }

        #endregion
    }
}
