/*
 * Saves a document as a solution archive and writes a project summary to an INI-style file. It
 * also loads pipe-delimited result text files back into the document's nodes, links, control nodes
 * and subbasins. On the load path, OpenSolution checks its arguments, calls ClearAllResults,
 * extracts the archive into DocTempPath and then calls LoadResultsToDocument on that same folder.
 * That method runs four loaders, and each one reads fixed file names, skips header rows, matches
 * the first field of each record to an element label, and maps columns chosen by element type into
 * a result structure. On the write path, WriteProjectSummary writes the PROJECT DETAILS section
 * first, then the project defaults, then one section per element kind holding a Count key and
 * 0-based index keys. The only state the methods share is the separator array; each write helper
 * opens its own IniFile on the same path.
 */
namespace Autodesk.SOLLETRO.SSA.IO
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;

    using ICSharpCode.SharpZipLib.Zip;
    using Autodesk.SOLLETRO.Data;
    using Autodesk.SOLLETRO.SSA.Data;
    using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
    using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
    using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
    using Autodesk.SOLLETRO.SSA.Data.Hydrology;
    using Autodesk.SOLLETRO.SSA.IO.Properties;

    using Autodesk.SOLLETRO.Utils;

    /// <summary>
    /// Provides methods to save and load solutions
    /// </summary>
    [ComVisible(false)]
    public class SolutionAccess
    {
        #region Constants

        /// <summary>
        /// Delimiter used to split every result record into fields. The node, link and control node
        /// loaders split with RemoveEmptyEntries and the subbasin loader splits with None, so the
        /// two kinds of loader count columns differently when a record has blank fields.
        /// </summary>
        private string[] m_ArrSeperators = new string[] { "|" };

        /// <summary>
        /// file name of the controller data file within the zip
        /// </summary>
        public const string RELOAD_INI_FILE_NAME = "ReloadKey.ini";

        /// <summary>
        /// A String describing the ID
        /// </summary>
        private const string STRING_ID = "ID";

        #region INI_Keys

        #region INI_Sections

        /// <summary>
        /// Junctions
        /// </summary>
        public const string INI_JUNCTIONS = "JUNCTIONS";
        /// <summary>
        /// Outfalls
        /// </summary>
        public const string INI_OUTFALLS = "OUTFALLS";
        /// <summary>
        /// Project results Data
        /// </summary>
        public const string INI_PROJECTDETAILS = "PROJECT DETAILS";
        /// <summary>
        /// Project Option Details
        /// </summary>
        public const string INI_PROJECTDEFAULTS = "PROJECT DEFAULTS";
        /// <summary>
        /// Storage Node
        /// </summary>
        public const string INI_STORAGES = "STORAGES";
        /// <summary>
        /// Flow diversions
        /// </summary>
        public const string INI_DIVIDERS = "DIVIDERS";
        /// <summary>
        /// Inlet's 
        /// </summary>
        public const string INI_INLET = "INLET";
        /// <summary>
        /// Channels and pipes
        /// </summary>
        public const string INI_CONDUITS = "CONDUITS";
        /// <summary>
        /// Pumps
        /// </summary>
        public const string INI_PUMPS = "PUMPS";
        /// <summary>
        /// Orifices
        /// </summary>
        public const string INI_ORIFICES = "ORIFICES";
        /// <summary>
        /// Weirs
        /// </summary>
        public const string INI_WEIRS = "WEIRS";
        /// <summary>
        /// Outlets
        /// </summary>
        public const string INI_OUTLETS = "OUTLETS";
        /// <summary>
        /// Raingages
        /// </summary>
        public const string INI_RAINGAGES = "RAINGAGES";
        /// <summary>
        /// Subbasins
        /// </summary>
        public const string INI_SUBCATCHMENTS = "SUBCATCHMENTS";
        #endregion
        /// <summary>
        /// Count
        /// </summary>
        public const string INI_KEY_Count = "Count";

        /// <summary>
        /// Link Routing Method
        /// </summary>
        public const string INI_KEY_LINKROUTINGMETHOD = "Link routing Method";
        /// <summary>
        /// Number of elements
        /// </summary>
        public const string INI_KEY_NUMBEROFELEMENTS = "Number of Elements";
        /// <summary>
        /// Pond Exfiltration Method
        /// </summary>
        public const string INI_KEY_PONDEXFILTRATIONMETHOD = "Pond Exfiltration Method";
        /// <summary>
        /// SPF Version Number
        /// </summary>
        public const string INI_KEY_SPFVERSIONNUMBER = "SPF Version number";
        /// <summary>
        /// Units system
        /// </summary>
        public const string INI_KEY_UNITSYSTEM = "Units System";
        /// <summary>
        /// Element Specification method
        /// </summary>
        public const string INI_KEY_ELMENTSPECIFICATIONS = "Element Specifications";
        /// <summary>
        /// Subbasin hydrograph method
        /// </summary>
        public const string INI_KEY_SUBBASINHYDROGRAPHMETHOD = "Subbasin Hydrograph Method";
        /// <summary>
        /// Time of concentration method
        /// </summary>
        public const string INI_KEY_TIMEOFCONCMETHOD = "Time of Concentration Method";
        /// <summary>
        /// Infiltration method
        /// </summary>
        public const string INI_KEY_INFILTRATIONMETHOD = "Infiltration Method";
        /// <summary>
        /// 0
        /// </summary>
        public const string INI_VALUE_0 = "0";
        /// <summary>
        /// NULL
        /// </summary>
        public const string INI_VALUE_NULL = "NULL";
        #endregion

        #region File Names

        /// <summary>
        /// Junctions
        /// </summary>
        public const string FILENAME_JUNCTIONS = "Junctions.txt";
        /// <summary>
        /// Outfalls
        /// </summary>
        public const string FILENAME_OUTFALLS = "Outfalls.txt";
        /// <summary>
        /// Inlets
        /// </summary>
        public const string FILENAME_INLETS = "Inlets.txt";
        /// <summary>
        /// Flow Diversions
        /// </summary>
        public const string FILENAME_FLOWDIVERSIONS = "Flow Diversions.txt";
        /// <summary>
        /// Detension ponds
        /// </summary>
        public const string FILENAME_STORAGENODES = "Detention Ponds.txt";
        /// <summary>
        /// Channels and pipes
        /// </summary>
        public const string FILENAME_PIPES_N_CHANNELS = "Channel and Pipe Links.txt";
        /// <summary>
        /// Cross Sections
        /// </summary>
        public const string FILENAME_XSECTIONS = "XSections.txt";
        /// <summary>
        /// Orifices
        /// </summary>
        public const string FILENAME_ORIFICES = "Orifices.txt";
        /// <summary>
        /// Weirs
        /// </summary>
        public const string FILENAME_WEIRS = "Weirs.txt";
        /// <summary>
        /// Outlets
        /// </summary>
        public const string FILENAME_OUTLETS = "Outlets.txt";
        /// <summary>
        /// Subbasin
        /// </summary>
        public const string FILENAME_SUBBASINS = "Subbasins.txt";
        #endregion

        #endregion

        #region ISolutionAccess Members

        /// <summary>
        /// makes a solution from the given document and stores in the directory specified
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="targetFileName">full path and file name of the Target Solution File</param>
        /// <returns>A String. Retrieves the full path of the final Solution file</returns>
        public string MakeSolution(Autodesk.SOLLETRO.SSA.Data.SSADocument document, string targetFileName)
        {
            string sTargetDir = string.Empty;

            // A null document gives an empty string instead of an exception; callers of this
            // method detect failure of any kind by checking for the empty return value.
            if (document == null)
            {
                return string.Empty;
            }

            // A blank or whitespace-only name falls back to a fixed name in the document's
            // temporary folder. For example, with DocTempPath "C:\Temp\Doc1" the archive becomes
            // "C:\Temp\Doc1\Untitled.sol".
            if (string.IsNullOrEmpty(targetFileName.Trim()))
            {
                targetFileName = Path.Combine(document.DocTempPath, "Untitled.sol");
            }

            sTargetDir = Path.GetDirectoryName(targetFileName);

            // The target directory is not created here; if it is missing, the method stops before
            // any archive work starts and returns an empty string.
            if (!Directory.Exists(sTargetDir))
            {
                return string.Empty;
            }

            Compression _CompressionHelper = new Compression();

            // The archive itself is built by Compression.MakeSolution. Any error code other than
            // SUCCESS becomes an empty string, so the caller only ever receives the path when that
            // call reported success.
            ZIP_WRITE_ERROR_CODES eError = _CompressionHelper.MakeSolution(document, targetFileName, true);

            if (eError != ZIP_WRITE_ERROR_CODES.SUCCESS)
            {
                return string.Empty;
            }

            return targetFileName;
        }

        /// <summary>
        /// Writes the project summary.
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="fileName">The file name.</param>
        /// <returns>A Boolean. Retrieves True if project summary is written into an external text file; 
        /// otherwise False.</returns>
        public bool WriteProjectSummary(Autodesk.SOLLETRO.SSA.Data.SSADocument document, string fileName)
        {
            // Both arguments must be present; otherwise nothing is written and false is returned.
            if (document == null || string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            try
            {
                // Each write helper below builds its own IniFile on the same path, so all sections
                // end up in one file and no handle is passed between the methods.
                IniFile _IniFile = new IniFile(fileName);

                // The PROJECT DETAILS section holds the element count and the version text taken
                // straight from the document.
                _IniFile.IniWriteValue(INI_PROJECTDETAILS, INI_KEY_NUMBEROFELEMENTS, document.ElementCount.ToString());

                _IniFile.IniWriteValue(INI_PROJECTDETAILS, INI_KEY_SPFVERSIONNUMBER, document.SPFVersion);

                // Order of sections in the file: details first, then PROJECT DEFAULTS from the
                // options, then the per-element sections written by WriteProjectData.
                this.WriteProjectOptions(document.ProjectOptions, fileName);

                this.WriteProjectData(document, fileName);

                // True is returned whenever the calls above finish without an exception; the
                // boolean results of the two helpers are not examined here.
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes Project settings information to the given file name.
        /// </summary>
        /// <param name="options">An Instance of <see cref="T:ProjectOption"/> class, 
        /// Whose contents need to be written to disk</param>
        /// <param name="fileName">The file name.</param>
        /// <returns>A Boolean. Retrieves True if project options has been written into an 
        /// external text file; otherwise False.</returns>
        private bool WriteProjectOptions(Data.ProjectOptions options, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            try
            {
                IniFile _IniFile = new IniFile(fileName);

                // Each option is written under PROJECT DEFAULTS as the text its ToString call
                // produces.
                _IniFile.IniWriteValue(INI_PROJECTDEFAULTS, INI_KEY_UNITSYSTEM, options.UnitSystem.ToString());

                _IniFile.IniWriteValue(INI_PROJECTDEFAULTS, INI_KEY_ELMENTSPECIFICATIONS, options.DepthElevation.ToString());

                _IniFile.IniWriteValue(INI_PROJECTDEFAULTS, INI_KEY_SUBBASINHYDROGRAPHMETHOD, options.HydrologyMethod.ToString());

                // Exactly one of the time-of-concentration and infiltration keys gets a real value
                // and the other gets "NULL". EPA_SWMM keeps the infiltration method; every other
                // hydrology method keeps the time-of-concentration method.
                switch (options.HydrologyMethod)
                {
                    case HYDROLOGY_METHOD.EPA_SWMM:
                        _IniFile.IniWriteValue(INI_PROJECTDEFAULTS, INI_KEY_TIMEOFCONCMETHOD, INI_VALUE_NULL);
                        _IniFile.IniWriteValue(INI_PROJECTDEFAULTS, INI_KEY_INFILTRATIONMETHOD, options.InfiltrationMethod.ToString());
                        break;
                    default:
                        _IniFile.IniWriteValue(INI_PROJECTDEFAULTS, INI_KEY_TIMEOFCONCMETHOD, options.TimeofConc.ToString());
                        _IniFile.IniWriteValue(INI_PROJECTDEFAULTS, INI_KEY_INFILTRATIONMETHOD, INI_VALUE_NULL);
                        break;
                }

                // Routing and exfiltration settings are written the same way whatever hydrology
                // method is chosen.
                _IniFile.IniWriteValue(INI_PROJECTDEFAULTS, INI_KEY_LINKROUTINGMETHOD, options.FlowRouting.ToString());

                _IniFile.IniWriteValue(INI_PROJECTDEFAULTS, INI_KEY_PONDEXFILTRATIONMETHOD, options.Exfiltration.ToString());

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes Project data to the text file specified.
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="fileName">The target filename to which project data needs to be written into</param>
        /// <returns>A Boolean. Retrieves True if contents are successfully written 
        /// to the text file specified; otherwise False.</returns>
        private bool WriteProjectData(SSADocument document, string fileName)
        {
            // Both checks return false before any file access, so a failed guard leaves the file
            // untouched.
            if (document == null)
            {
                return false;
            }
            else if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            try
            {
                IniFile _IniFile = new IniFile(fileName);

                // Every element section follows the same layout: a Count key, then one key per
                // element named by its 0-based position, holding its entity handle. For example,
                // two rain gages with handles 1A and 2B give Count=2, 0=1A and 1=2B.
                if (document.RainGages != null)
                {
                    _IniFile.IniWriteValue(INI_RAINGAGES, INI_KEY_Count, document.RainGages.Count.ToString());

                    int iCount = 0;

                    foreach (RainGage _TempRaingage in document.RainGages)
                    {
                        _IniFile.IniWriteValue(INI_RAINGAGES, iCount.ToString(), _TempRaingage.EntityHandle.ToString());

                        ++iCount;
                    }
                }
                else
                {
                    // A null collection is recorded as a count of "0" with no index keys, which
                    // reads the same as an empty collection.
                    _IniFile.IniWriteValue(INI_RAINGAGES, INI_KEY_Count, INI_VALUE_0);
                }

                // Subcatchment entries come from the document's Areas collection and use the same
                // Count and index-key layout.
                if (document.Areas != null)
                {
                    _IniFile.IniWriteValue(INI_SUBCATCHMENTS, INI_KEY_Count, document.Areas.Count.ToString());

                    int iCount = 0;

                    foreach (Area _TempSubbasin in document.Areas)
                    {
                        _IniFile.IniWriteValue(INI_SUBCATCHMENTS, iCount.ToString(), _TempSubbasin.EntityHandle.ToString());

                        ++iCount;
                    }
                }
                else
                {
                    _IniFile.IniWriteValue(INI_SUBCATCHMENTS, INI_KEY_Count, INI_VALUE_0);
                }

                // Node sections are written between subcatchments and conduits; a false result
                // from WriteNodes returns false before the conduit and control node sections are
                // written.
                if (!this.WriteNodes(document, fileName))
                {
                    return false;
                }

                // Every link in the document is listed under CONDUITS, whatever its link type,
                // using its position as the key.
                if (document.Links != null)
                {
                    _IniFile.IniWriteValue(INI_CONDUITS, INI_KEY_Count, document.Links.Count.ToString());

                    int iCount = 0;

                    foreach (Link _TempLink in document.Links)
                    {
                        _IniFile.IniWriteValue(INI_CONDUITS, iCount.ToString(), _TempLink.EntityHandle.ToString());

                        ++iCount;
                    }
                }
                else
                {
                    _IniFile.IniWriteValue(INI_CONDUITS, INI_KEY_Count, INI_VALUE_0);
                }

                // Control node sections are written last, after conduits.
                if (!this.WriteControlNodes(document, fileName))
                {
                    return false;
                }

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves the nodes to the text file specified.
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="fileName">The filename.</param>
        /// <returns>Retrieves True if the nodes are succesfully written to the text file specified; 
        /// otherwise False.</returns>
        private bool WriteNodes(SSADocument document, string fileName)
        {
            if (document == null)
            {
                return false;
            }
            else if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            try
            {
                // Five node groups are written one after another, each fetched by type through
                // GetNodes. A null group becomes a count of "0"; otherwise Count is followed by
                // 0-based index keys holding entity handles.
                IniFile _IniFile = new IniFile(fileName);

                // Junctions first; the same variable is reused for each later node type.
                Nodes _TempNodes = document.GetNodes(NODE_TYPE.JUNCTION);
                if (_TempNodes != null)
                {
                    _IniFile.IniWriteValue(INI_JUNCTIONS, INI_KEY_Count, _TempNodes.Count.ToString());

                    int iCount = 0;

                    foreach (Node _Node in _TempNodes)
                    {
                        _IniFile.IniWriteValue(INI_JUNCTIONS, iCount.ToString(), _Node.EntityHandle.ToString());

                        iCount++;
                    }
                }
                else
                {
                    _IniFile.IniWriteValue(INI_JUNCTIONS, INI_KEY_Count, INI_VALUE_0);
                }

                // Outfalls use the same layout under the OUTFALLS section.
                _TempNodes = document.GetNodes(NODE_TYPE.OUTFALL);
                if (_TempNodes != null)
                {
                    _IniFile.IniWriteValue(INI_OUTFALLS, INI_KEY_Count, _TempNodes.Count.ToString());

                    int iCount = 0;

                    foreach (Node _Node in _TempNodes)
                    {
                        _IniFile.IniWriteValue(INI_OUTFALLS, iCount.ToString(), _Node.EntityHandle.ToString());

                        iCount++;
                    }
                }
                else
                {
                    _IniFile.IniWriteValue(INI_OUTFALLS, INI_KEY_Count, INI_VALUE_0);
                }

                // Storage nodes go to the STORAGES section.
                _TempNodes = document.GetNodes(NODE_TYPE.STORAGE);
                if (_TempNodes != null)
                {
                    _IniFile.IniWriteValue(INI_STORAGES, INI_KEY_Count, _TempNodes.Count.ToString());

                    int iCount = 0;

                    foreach (Node _Node in _TempNodes)
                    {
                        _IniFile.IniWriteValue(INI_STORAGES, iCount.ToString(), _Node.EntityHandle.ToString());

                        iCount++;
                    }
                }
                else
                {
                    _IniFile.IniWriteValue(INI_STORAGES, INI_KEY_Count, INI_VALUE_0);
                }

                // Flow diversion nodes go to the DIVIDERS section.
                _TempNodes = document.GetNodes(NODE_TYPE.FLOW_DIVERSION);
                if (_TempNodes != null)
                {
                    _IniFile.IniWriteValue(INI_DIVIDERS, INI_KEY_Count, _TempNodes.Count.ToString());

                    int iCount = 0;

                    foreach (Node _Node in _TempNodes)
                    {
                        _IniFile.IniWriteValue(INI_DIVIDERS, iCount.ToString(), _Node.EntityHandle.ToString());

                        iCount++;
                    }
                }
                else
                {
                    _IniFile.IniWriteValue(INI_DIVIDERS, INI_KEY_Count, INI_VALUE_0);
                }

                // Inlets go to the INLET section; the index restarts at 0 for every section.
                _TempNodes = document.GetNodes(NODE_TYPE.INLET);
                if (_TempNodes != null)
                {
                    _IniFile.IniWriteValue(INI_INLET, INI_KEY_Count, _TempNodes.Count.ToString());

                    int iCount = 0;

                    foreach (Node _Node in _TempNodes)
                    {
                        _IniFile.IniWriteValue(INI_INLET, iCount.ToString(), _Node.EntityHandle.ToString());

                        iCount++;
                    }
                }
                else
                {
                    _IniFile.IniWriteValue(INI_INLET, INI_KEY_Count, INI_VALUE_0);
                }
            }
            catch
            {
                throw;
            }

            // Reached only after all five node sections have been written.
            return true;
        }

        /// <summary>
        /// Saves the control nodes to the text file specified.
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="fileName">The target filename to which control nodes needs to be written into.</param>
        /// <returns>A Boolean. Retrieves True if the control nodes are 
        /// successfully written into the specified text file; otherwise False.</returns>
        private bool WriteControlNodes(SSADocument document, string fileName)
        {
            if (document == null)
            {
                return false;
            }
            else if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            try
            {
                // Pumps, orifices, weirs and outlets are written in that order, each fetched by
                // type through GetControlNodes and written with the Count plus 0-based index
                // layout.
                IniFile _IniFile = new IniFile(fileName);

                ControlNodes _TempCntNodes = document.GetControlNodes(CONTROL_NODE_TYPE.PUMP);

                if (_TempCntNodes != null)
                {
                    _IniFile.IniWriteValue(INI_PUMPS, INI_KEY_Count, _TempCntNodes.Count.ToString());

                    int iCount = 0;

                    foreach (ControlNode _CntNode in _TempCntNodes)
                    {
                        _IniFile.IniWriteValue(INI_PUMPS, iCount.ToString(), _CntNode.EntityHandle.ToString());

                        ++iCount;
                    }
                }
                else
                {
                    // A null group of control nodes is written as a count of "0" so the section
                    // still exists.
                    _IniFile.IniWriteValue(INI_PUMPS, INI_KEY_Count, INI_VALUE_0);
                }

                // Orifices use the ORIFICES section.
                _TempCntNodes = document.GetControlNodes(CONTROL_NODE_TYPE.ORIFICE);

                if (_TempCntNodes != null)
                {
                    _IniFile.IniWriteValue(INI_ORIFICES, INI_KEY_Count, _TempCntNodes.Count.ToString());

                    int iCount = 0;

                    foreach (ControlNode _CntNode in _TempCntNodes)
                    {
                        _IniFile.IniWriteValue(INI_ORIFICES, iCount.ToString(), _CntNode.EntityHandle.ToString());

                        ++iCount;
                    }
                }
                else
                {
                    _IniFile.IniWriteValue(INI_ORIFICES, INI_KEY_Count, INI_VALUE_0);
                }

                // Weirs use the WEIRS section.
                _TempCntNodes = document.GetControlNodes(CONTROL_NODE_TYPE.WEIR);

                if (_TempCntNodes != null)
                {
                    _IniFile.IniWriteValue(INI_WEIRS, INI_KEY_Count, _TempCntNodes.Count.ToString());

                    int iCount = 0;

                    foreach (ControlNode _CntNode in _TempCntNodes)
                    {
                        _IniFile.IniWriteValue(INI_WEIRS, iCount.ToString(), _CntNode.EntityHandle.ToString());

                        ++iCount;
                    }
                }
                else
                {
                    _IniFile.IniWriteValue(INI_WEIRS, INI_KEY_Count, INI_VALUE_0);
                }

                // Outlets use the OUTLETS section.
                _TempCntNodes = document.GetControlNodes(CONTROL_NODE_TYPE.OUTLET);

                if (_TempCntNodes != null)
                {
                    _IniFile.IniWriteValue(INI_OUTLETS, INI_KEY_Count, _TempCntNodes.Count.ToString());

                    int iCount = 0;

                    foreach (ControlNode _CntNode in _TempCntNodes)
                    {
                        _IniFile.IniWriteValue(INI_OUTLETS, iCount.ToString(), _CntNode.EntityHandle.ToString());

                        ++iCount;
                    }
                }
                else
                {
                    _IniFile.IniWriteValue(INI_OUTLETS, INI_KEY_Count, INI_VALUE_0);
                }

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the results to document converted document with the results data of the model executed with <see cref="T:SWMMGateway"/>
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="folderPath">Path of where the results would be stored</param>
        /// <returns>A Boolean. Retrieves True if results are successfully loaded to the 
        /// specified secenario document; otherwise False.</returns>
        public bool LoadResultsToDocument(SSADocument document, string folderPath)
        {
            // Both arguments are checked once here; the four loaders below do not check the
            // document for null themselves.
            if (document == null || string.IsNullOrEmpty(folderPath))
            {
                return false;
            }

            // The compound assignment &= on a bool evaluates its right side every time, so all
            // four loaders run even when an earlier one returns false. The combined result is true
            // only if every loader returned true. An exception from any loader still ends the
            // sequence.
            bool bResult = this.LoadSSANodeResults(document, folderPath);

            bResult &= this.LoadSSALinkResults(document, folderPath);

            bResult &= this.LoadControlNodeResults(document, folderPath);

            bResult &= this.LoadSubbasinResults(document, folderPath);

            return bResult;
        }

        /// <summary>
        /// Loads the SSA node results.
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="folderPath">The folder file path.</param>
        /// <returns>A Boolean. Retrieves True if results are loaded to the specified 
        /// SSA document; otherwise False.</returns>
        public bool LoadSSANodeResults(SSADocument document, string folderPath)
        {
            // Five result files are expected for nodes, all in the same folder and with fixed
            // names.
            List<string> _FilePaths = new List<string>();

            List<string> _RecordsCollection = new List<string>();

            string sPath;

            _FilePaths.Add(Path.Combine(folderPath, FILENAME_JUNCTIONS));
            _FilePaths.Add(Path.Combine(folderPath, FILENAME_OUTFALLS));
            _FilePaths.Add(Path.Combine(folderPath, FILENAME_FLOWDIVERSIONS));
            _FilePaths.Add(Path.Combine(folderPath, FILENAME_INLETS));
            _FilePaths.Add(Path.Combine(folderPath, FILENAME_STORAGENODES));

            // With no nodes there is nothing to fill, so true is returned before the files are
            // checked; missing files do not matter in that case.
            if (document.Nodes == null || document.Nodes.Count == 0)
            {
                return true;
            }

            // All five files must exist before any is read. One missing file returns false and
            // leaves every node's results untouched.
            foreach (string _Path in _FilePaths)
            {
                sPath = _Path;

                if (!File.Exists(sPath))
                {
                    return false;
                }
            }

            string[] tempRecord = null;

            SSANode _TempNode = null;

            foreach (string _Path in _FilePaths)
            {
                sPath = _Path;

                // An empty file is skipped, and so is a path that vanished after the check,
                // because GetRecordsFromFile returns an empty list for a missing file.
                _RecordsCollection = this.GetRecordsFromFile(sPath);

                if (_RecordsCollection.Count == 0)
                {
                    continue;
                }

                try
                {
                    foreach (string _Record in _RecordsCollection)
                    {
                        // Rows whose text starts with "ID", ignoring case, are taken as column
                        // headers and skipped.
                        if (_Record.Trim().StartsWith(STRING_ID, StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }

                        // Empty fields are removed, so blank columns shift later indexes left. For
                        // example, "J1||5.0" splits into ["J1", "5.0"], and "5.0" then sits at
                        // index 1.
                        tempRecord = _Record.Split(m_ArrSeperators, StringSplitOptions.RemoveEmptyEntries);

                        // A record without a label in its first field cannot be matched and is
                        // skipped.
                        if (tempRecord.Length == 0 || string.IsNullOrEmpty(tempRecord[0].Trim()))
                        {
                            continue;
                        }

                        // The first node whose label equals the record's first field is used,
                        // comparing with current-culture rules and ignoring case. Later nodes with
                        // the same label are never matched. The result is cast to SSANode.
                        _TempNode = (SSANode)document.Nodes.FirstOrDefault(tempNode => tempNode.Label.Equals(tempRecord[0].Trim(), StringComparison.CurrentCultureIgnoreCase));

                        if (_TempNode == null)
                        {
                            // Records for labels that are not in the document are ignored without
                            // error.
                            continue;
                        }

                        // The result is chosen by the node's own type, not by the file it came
                        // from. A label found in several files keeps the values from the last file
                        // in the list order above.
                        _TempNode.NodeResults = this.GetNodeResult(tempRecord, _TempNode.NodeType);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while parsing, including a failed cast, is rethrown as an
                    // IOException. Its message has the path of the file being read appended, and
                    // the original exception is kept as the inner exception.
                    throw new IOException(string.Format("{0}{1}{2}", ex.Message, Environment.NewLine, sPath), ex);
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the node result.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <param name="nodeType">Type of the node.</param>
        /// <returns>An Object.</returns>
        private NODE_RESULTS GetNodeResult(string[] record, NODE_TYPE nodeType)
        {
            // -1 marks a column as absent; only indexes set by the switch are read.
            int iFloodOverFlow = -1, iWaterDepth = -1, iWaterElev = -1, iPeaInflow = -1, iFloodVolume = -1, iTotalFloodTime = -1;

            NODE_RESULTS _TempNodeResults = new NODE_RESULTS();

            // Column 0 holds the label, and each node type reads its values from its own fixed
            // column positions.
            switch (nodeType)
            {
                case NODE_TYPE.JUNCTION:
                    iFloodOverFlow = 18;
                    iWaterDepth = 5;
                    iWaterElev = 6;
                    iPeaInflow = 10;
                    iFloodVolume = 8;
                    iTotalFloodTime = 9;
                    break;
                case NODE_TYPE.FLOW_DIVERSION:
                    iFloodOverFlow = 15;
                    iWaterDepth = 5;
                    iWaterElev = 6;
                    iPeaInflow = 10;
                    iFloodVolume = 8;
                    iTotalFloodTime = 9;
                    break;
                // Inlets use a different layout from the other node types: peak inflow is at
                // column 1 and depth and elevation sit further right.
                case NODE_TYPE.INLET:
                    iFloodOverFlow = 6;
                    iWaterDepth = 8;
                    iWaterElev = 12;
                    iPeaInflow = 1;
                    iFloodVolume = 10;
                    iTotalFloodTime = 11;
                    break;
                case NODE_TYPE.OUTFALL:
                    iFloodOverFlow = 12;
                    iWaterDepth = 5;
                    iWaterElev = 6;
                    iPeaInflow = 10;
                    iFloodVolume = 8;
                    iTotalFloodTime = 9;
                    break;
                case NODE_TYPE.STORAGE:
                    iFloodOverFlow = 19;
                    iWaterDepth = 5;
                    iWaterElev = 6;
                    iPeaInflow = 11;
                    iFloodVolume = 8;
                    iTotalFloodTime = 9;
                    break;
                // An unlisted node type gets a NODE_RESULTS with no fields set from the record.
                default:
                    return _TempNodeResults;
            }

            // Each value is read only if the record has enough fields. For example, a junction
            // record with 12 fields has no column 18, so MaxFloodedOverFlow keeps its default
            // while columns 5 to 10 are still read.
            if (iFloodOverFlow > -1 && iFloodOverFlow <= record.Length - 1)
            {
                _TempNodeResults.MaxFloodedOverFlow = record[iFloodOverFlow].ToDoubleDef(0.0);
            }

            if (iWaterDepth > -1 && iWaterDepth <= record.Length - 1)
            {
                _TempNodeResults.MaxWaterDepth = record[iWaterDepth].ToDoubleDef(0.0);
            }

            if (iWaterElev > -1 && iWaterElev <= record.Length - 1)
            {
                _TempNodeResults.MaxWaterElevation = record[iWaterElev].ToDoubleDef(0.0);
            }

            if (iPeaInflow > -1 && iPeaInflow <= record.Length - 1)
            {
                _TempNodeResults.PeakInflow = record[iPeaInflow].ToDoubleDef(0.0);
            }

            if (iFloodVolume > -1 && iFloodVolume <= record.Length - 1)
            {
                _TempNodeResults.TotalFloodedVolume = record[iFloodVolume].ToDoubleDef(0.0);
            }

            if (iTotalFloodTime > -1 && iTotalFloodTime <= record.Length - 1)
            {
                // The flooded-time field is read as a whole number of minutes. For example, "90"
                // becomes a TimeSpan of 1 hour 30 minutes.
                _TempNodeResults.TotalTimeFlooded = new TimeSpan(0, record[iTotalFloodTime].ToIntDef(0), 0);
            }

            return _TempNodeResults;
        }

        /// <summary>
        /// Loads the SSA link results.
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="folderPath">The folder file path.</param>
        /// <returns>A Boolean. Retrieves True if SSA link results are loaded to the specified 
        /// SSA document; otherwise False.</returns>
        public bool LoadSSALinkResults(SSADocument document, string folderPath)
        {
            // Link results come from two files that are parsed with the same column map.
            List<string> _FilePaths = new List<string>();

            List<string> _RecordsCollection = new List<string>();

            string sPath;

            _FilePaths.Add(Path.Combine(folderPath, FILENAME_PIPES_N_CHANNELS));
            _FilePaths.Add(Path.Combine(folderPath, FILENAME_XSECTIONS));

            // Without links nothing can be matched, so true is returned before the files are
            // checked.
            if (document.Links == null || document.Links.Count == 0)
            {
                return true;
            }

            foreach (string _Path in _FilePaths)
            {
                sPath = _Path;

                // Both link files must exist; otherwise false is returned before any link is
                // changed.
                if (!File.Exists(sPath))
                {
                    return false;
                }
            }

            string[] tempRecord = null;

            SSALink _TempLink = null;

            foreach (string _Path in _FilePaths)
            {
                sPath = _Path;

                _RecordsCollection = this.GetRecordsFromFile(sPath);

                if (_RecordsCollection.Count == 0)
                {
                    continue;
                }

                try
                {
                    foreach (string _Record in _RecordsCollection)
                    {
                        if (_Record.Trim().StartsWith(STRING_ID, StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }

                        tempRecord = _Record.Split(m_ArrSeperators, StringSplitOptions.RemoveEmptyEntries);

                        if (tempRecord.Length == 0 || string.IsNullOrEmpty(tempRecord[0].Trim()))
                        {
                            continue;
                        }

                        // The first link with a matching label, ignoring case, is used, and the
                        // match is cast to SSALink.
                        _TempLink = (SSALink)document.Links.FirstOrDefault(tempLink => tempLink.Label.Equals(tempRecord[0].Trim(), StringComparison.CurrentCultureIgnoreCase));

                        if (_TempLink == null)
                        {
                            continue;
                        }

                        // A link labelled in both files is matched twice, and the assignment from
                        // XSections, the later file, replaces the one from the pipe file.
                        _TempLink.ConveyanceResults = this.GetLinkResult(tempRecord, _TempLink.LinkType);
                    }
                }
                catch (Exception ex)
                {
                    // Parsing errors are wrapped in an IOException with the current file path
                    // added to the message.
                    throw new IOException(string.Format("{0}{1}{2}", ex.Message, Environment.NewLine, sPath), ex);
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the link result.
        /// </summary>
        /// <param name="record">The record containing the attributes to be read.</param>
        /// <param name="linkType">Type of the link.</param>
        /// <returns>An Object.</returns>
        private CONVEYANCE_RESULTS GetLinkResult(string[] record, LINK_TYPE linkType)
        {
            // -1 marks a column that is not read.
            int iMaxVelocity = -1, iMaxDesignFlowRatio = -1, iMaxTotalDepthRatio = -1, iSurchargeTime = -1;

            CONVEYANCE_RESULTS _TempLinkResults = new CONVEYANCE_RESULTS();

            // Only conveyance links have a column map; any other link type gets a
            // CONVEYANCE_RESULTS with no fields set from the record.
            switch (linkType)
            {
                case LINK_TYPE.CONVEYANCE_LINK:
                    iMaxVelocity = 8;
                    iMaxDesignFlowRatio = 12;
                    iMaxTotalDepthRatio = 13;
                    iSurchargeTime = 14;
                    break;
                default:
                    return _TempLinkResults;
            }

            if (iMaxDesignFlowRatio > -1 && iMaxDesignFlowRatio <= record.Length - 1)
            {
                _TempLinkResults.MaxDesignFlowRatio = record[iMaxDesignFlowRatio].ToDoubleDef(0.0);
            }

            if (iMaxTotalDepthRatio > -1 && iMaxTotalDepthRatio <= record.Length - 1)
            {
                _TempLinkResults.MaxTotalDepthRatio = record[iMaxTotalDepthRatio].ToDoubleDef(0.0);
            }

            if (iMaxVelocity > -1 && iMaxVelocity <= record.Length - 1)
            {
                _TempLinkResults.MaxVelocityAttained = record[iMaxVelocity].ToDoubleDef(0.0);
            }

            if (iSurchargeTime > -1 && iSurchargeTime <= record.Length - 1)
            {
                // Surcharge time is stored as a plain integer, not converted to a TimeSpan as the
                // node and control node times are.
                _TempLinkResults.TotalTimeSurcharged = record[iSurchargeTime].ToIntDef(0);
            }

            return _TempLinkResults;
        }

        /// <summary>
        /// Loads the Control node results.
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="folderPath">The folder path.</param>
        /// <returns>A Boolean. Retrieves True if Control node results are loaded to the specified 
        /// document; otherwise False. </returns>
        public bool LoadControlNodeResults(SSADocument document, string folderPath)
        {
            // Control node results are read from the outlet, orifice and weir files, in that
            // order.
            List<string> _FilePaths = new List<string>();
            List<string> _RecordsCollection = new List<string>();
            string sPath;

            _FilePaths.Add(Path.Combine(folderPath, FILENAME_OUTLETS));
            _FilePaths.Add(Path.Combine(folderPath, FILENAME_ORIFICES));
            _FilePaths.Add(Path.Combine(folderPath, FILENAME_WEIRS));

            // With no control nodes, true is returned before the files are checked.
            if (document.ControlNodes == null || document.ControlNodes.Count == 0)
            {
                return true;
            }

            foreach (string _Path in _FilePaths)
            {
                sPath = _Path;

                // All three files must be present before any record is applied.
                if (!File.Exists(sPath))
                {
                    return false;
                }
            }

            string[] tempRecord = null;

            SSARegulatorNode _TempControlNode = null;

            foreach (string _Path in _FilePaths)
            {
                sPath = _Path; _RecordsCollection = this.GetRecordsFromFile(sPath);

                if (_RecordsCollection.Count == 0)
                {
                    continue;
                }

                try
                {
                    foreach (string _Record in _RecordsCollection)
                    {
                        // Rows starting with "ID", ignoring case, are treated as headers.
                        if (_Record.StartsWith(STRING_ID, StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }

                        tempRecord = _Record.Split(m_ArrSeperators, StringSplitOptions.RemoveEmptyEntries);

                        if (tempRecord.Length == 0 || string.IsNullOrEmpty(tempRecord[0].Trim()))
                        {
                            continue;
                        }

                        // The first control node with a matching label, ignoring case, is used,
                        // and the match is cast to SSARegulatorNode.
                        _TempControlNode = (SSARegulatorNode)document.ControlNodes.FirstOrDefault(tempControlNode => tempControlNode.Label.Equals(tempRecord[0].Trim(), StringComparison.CurrentCultureIgnoreCase));

                        if (_TempControlNode == null)
                        {
                            continue;
                        }

                        // Columns are chosen by the control node's own type, so a record in any of
                        // the three files is read the same way.
                        _TempControlNode.OutputResults = this.GetControlNodeResult(tempRecord, _TempControlNode.ControlNodeType);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are rethrown as IOException with the file path appended to the
                    // message.
                    throw new IOException(string.Format("{0}{1}{2}", ex.Message, Environment.NewLine, sPath), ex);
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the control node result.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <param name="nodeType">Type of the node.</param>
        /// <returns>whose attributes are retrieved from the text file specifed.</returns>
        private CONTROL_NODE_RESULTS GetControlNodeResult(string[] record, CONTROL_NODE_TYPE nodeType)
        {
            // The starting indexes match every case below: peak flow at column 4 and time of
            // maximum at column 5.
            int iPeakFlow = 4, iTimeOfMaxOccop = 5;
            CONTROL_NODE_RESULTS _TempConNodeResults = new CONTROL_NODE_RESULTS();

            // The four listed types share one layout; any other type returns a
            // CONTROL_NODE_RESULTS with no fields set from the record.
            switch (nodeType)
            {
                case CONTROL_NODE_TYPE.ORIFICE:
                    iPeakFlow = 4;
                    iTimeOfMaxOccop = 5;
                    break;
                case CONTROL_NODE_TYPE.PUMP:
                    iPeakFlow = 4;
                    iTimeOfMaxOccop = 5;
                    break;
                case CONTROL_NODE_TYPE.OUTLET:
                    iPeakFlow = 4;
                    iTimeOfMaxOccop = 5;
                    break;
                case CONTROL_NODE_TYPE.WEIR:
                    iPeakFlow = 4;
                    iTimeOfMaxOccop = 5;
                    break;
                default:
                    return _TempConNodeResults;
            }

            if (iPeakFlow > -1 && iPeakFlow <= record.Length - 1)
            {
                _TempConNodeResults.PeakFlow = record[iPeakFlow].ToDoubleDef(0.0);
            }

            if (iTimeOfMaxOccop > -1 && iTimeOfMaxOccop <= record.Length - 1)
            {
                // Time of maximum is read as whole minutes. For example, "45" becomes 45 minutes.
                _TempConNodeResults.TimeOfMaxOccurance = new TimeSpan(0, record[iTimeOfMaxOccop].ToIntDef(0), 0);
            }

            return _TempConNodeResults;
        }

        /// <summary>
        /// Loads the subbasin results.
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="folderPath">The folder file path.</param>
        /// <returns>A Boolean. Retrieves True if subbasin results are loaded to the specified file; 
        /// otherwise False.</returns>
        public bool LoadSubbasinResults(SSADocument document, string folderPath)
        {
            string sPath = string.Empty;

            List<string> _RecordsCollection = new List<string>();

            sPath = Path.Combine(folderPath, FILENAME_SUBBASINS);

            // With no subbasins, true is returned even when the file is missing; otherwise the
            // file is required.
            if (document.Areas == null || document.Areas.Count == 0)
            {
                return true;
            }
            else if (!File.Exists(sPath))
            {
                return false;
            }

            _RecordsCollection = this.GetRecordsFromFile(sPath);

            // An existing but empty file counts as success.
            if (_RecordsCollection.Count == 0)
            {
                return true;
            }

            string[] tempRecord = null;

            Subbasin _TempSubbasin = null;

            try
            {
                foreach (string _Record in _RecordsCollection)
                {
                    if (_Record.Trim().StartsWith(STRING_ID, StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }

                    // Empty fields are kept here, so a blank column still takes its slot and the
                    // indexes in GetSubbasinResult count it. For example, "S1||2.5" gives ["S1",
                    // "", "2.5"].
                    tempRecord = _Record.Split(m_ArrSeperators, StringSplitOptions.None);

                    if (tempRecord.Length == 0 || string.IsNullOrEmpty(tempRecord[0].Trim()))
                    {
                        continue;
                    }

                    // The first area with a matching label, ignoring case, is used, and the match
                    // is cast to Subbasin.
                    _TempSubbasin = (Subbasin)document.Areas.FirstOrDefault(tempSubbasin => tempSubbasin.Label.Equals(tempRecord[0].Trim(), StringComparison.CurrentCultureIgnoreCase));

                    if (_TempSubbasin == null)
                    {
                        continue;
                    }

                    // Columns are chosen from the project-wide options, so every subbasin record
                    // in the file is read with the same column map.
                    _TempSubbasin.OutputResults = this.GetSubbasinResult(document, tempRecord);
                }
            }
            catch (Exception ex)
            {
                // Any parsing error is rethrown as IOException with the subbasin file path
                // appended.
                throw new IOException(string.Format("{0}{1}{2}", ex.Message, Environment.NewLine, sPath), ex);
            }

            return true;
        }

        /// <summary>
        /// Gets the subbasin result.
        /// </summary>
        /// <param name="document">An Instance of SSADocument containing the objects</param>
        /// <param name="record">An String Array containing the record to be read</param>
        /// <returns>An Instance of SUBBASIN_RESULTS. Whose results are displayed</returns>
        private SUBBASIN_RESULTS GetSubbasinResult(SSADocument document, string[] record)
        {
            int iPeakRunOff = -1, iTotalRunOff = -1, iRainfallInt = -1, iTotalPrecip = -1, iTotalInfil = -1, iTimeOfConc = -1, iAccprecip = -1;

            SUBBASIN_RESULTS _SubbasinResult = new SUBBASIN_RESULTS();

            // The column map depends on the project's hydrology method and, for some methods, on
            // its time-of-concentration method. -1 means the value is not read.
            switch (document.ProjectOptions.HydrologyMethod)
            {
                case HYDROLOGY_METHOD.EPA_SWMM:
                    iPeakRunOff = 11;
                    iTotalRunOff = 10;
                    iTotalPrecip = 6;
                    iTimeOfConc = 13;
                    iTotalInfil = 9;
                    iRainfallInt = -1;
                    iAccprecip = -1;
                    break;
                // These three methods share one map, which is then chosen by time-of-concentration
                // method.
                case HYDROLOGY_METHOD.TR20:     // Fall Thru
                case HYDROLOGY_METHOD.SCS_TYPE_1_STORM:     // Fall Thru
                case HYDROLOGY_METHOD.SCS_TYPE_1A_STORM:

                    // A time-of-concentration method not listed here leaves every index at -1, so
                    // the result returns with no fields set from the record.
                    switch (document.ProjectOptions.TimeofConc)
                    {
                        case TOC_METHOD.FAA:
                        case TOC_METHOD.COMBINED_EQUATION_METHOD:
                        case TOC_METHOD.TR55:
                        case TOC_METHOD.USER_DEFINED:
                        case TOC_METHOD.MORGALI_METHOD:
                        case TOC_METHOD.KIRPICH:
                        case TOC_METHOD.HAYFORD_METHOD:
                            iPeakRunOff = 7;
                            iTotalRunOff = 6;
                            iRainfallInt = 10;
                            iTotalPrecip = 5;
                            iAccprecip = 5;
                            iTimeOfConc = 9;
                            iTotalInfil = -1;
                            break;
                        // This method shifts time of concentration and rainfall intensity one
                        // column right, to 10 and 11, compared with the group above.
                        case TOC_METHOD.EXTERNAL_VELOCITY_METHOD:
                            iPeakRunOff = 7;
                            iTotalRunOff = 6;
                            iRainfallInt = 11;
                            iTotalPrecip = 5;
                            iAccprecip = 5;
                            iTimeOfConc = 10;
                            iTotalInfil = -1;
                            break;
                    }

                    break;
                // The three external hydrology methods share one map in which precipitation and
                // accumulated precipitation both come from column 6.
                case HYDROLOGY_METHOD.EXTERNAL_HYDROLOGY_RTK:     // Fall Thru
                case HYDROLOGY_METHOD.EXTERNAL_HYDROLOGY_RT_DELAY:     // Fall Thru
                case HYDROLOGY_METHOD.EXTERNAL_HYDROLOGY_TRAVEL_TIME:
                    iPeakRunOff = 8;
                    iTotalRunOff = 7;
                    iAccprecip = 6;
                    iTotalPrecip = 6;
                    iTotalInfil = -1;
                    iRainfallInt = -1;
                    iTimeOfConc = 10;
                    break;
                // This method uses the same map as the external velocity case above.
                case HYDROLOGY_METHOD.NRCS_TR55_MSE3:
                    iPeakRunOff = 7;
                    iTotalRunOff = 6;
                    iTotalPrecip = 5;
                    iTimeOfConc = 10;
                    iTotalInfil = -1;
                    iRainfallInt = 11;
                    iAccprecip = 5;
                    break;
                // No hydrology method means no subbasin values are read.
                case HYDROLOGY_METHOD.NONE:
                    return _SubbasinResult;
                default:
                    return _SubbasinResult;
            }

            // Each value is read only when the record has that column. For example, with
            // NRCS_TR55_MSE3 a record of 11 fields (indexes 0 to 10) gives runoff, precipitation
            // and time of concentration, but no rainfall intensity, which needs index 11.
            if (iPeakRunOff > -1 && record.Length - 1 >= iPeakRunOff)
            {
                _SubbasinResult.PeakRunOff = record[iPeakRunOff].ToDoubleDef(0.0);
            }

            if (iTotalRunOff > -1 && record.Length - 1 >= iTotalRunOff)
            {
                _SubbasinResult.TotalRunOff = record[iTotalRunOff].ToDoubleDef(0.0);
            }

            if (iRainfallInt > -1 && record.Length - 1 >= iRainfallInt)
            {
                _SubbasinResult.RainfallIntensity = record[iRainfallInt].ToDoubleDef(0.0);
            }

            if (iTotalPrecip > -1 && record.Length - 1 >= iTotalPrecip)
            {
                _SubbasinResult.TotalPrecipitation = record[iTotalPrecip].ToDoubleDef(0.0);
            }

            if (iTotalInfil > -1 && record.Length - 1 >= iTotalInfil)
            {
                _SubbasinResult.TotalInfiltration = record[iTotalInfil].ToDoubleDef(0.0);
            }

            if (iTimeOfConc > -1 && record.Length - 1 >= iTimeOfConc)
            {
                // Time of concentration is clock text parsed by GetTimeSpan, not a minute count as
                // in the node files.
                _SubbasinResult.TimeOfConcentration = this.GetTimeSpan(record[iTimeOfConc]);
            }

            // For every method that sets it, accumulated precipitation shares its column with
            // total precipitation, so both fields receive the same number.
            if (iAccprecip > -1 && record.Length - 1 >= iAccprecip)
            {
                _SubbasinResult.AccumulatedPrecipitation = record[iAccprecip].ToDoubleDef(0.0);
            }

            return _SubbasinResult;
        }

        /// <summary>
        /// Opens the solution specified
        /// </summary>
        /// <param name="document">An instance of <see cref="T:SSADocument"/></param>
        /// <param name="sourceFileName">The name of the source file.</param>
        /// <exception cref="ArgumentException">Argument not given for file name</exception>
        /// <exception cref="FileNotFoundException">File not found</exception>
        /// <exception cref="InvalidOperationException">Unknown Error</exception>
        /// <exception cref="DirectoryNotFoundException">Directory path invalid</exception>
        /// <exception cref="SecurityException">Invalid solution file or read access denied</exception>
        public void OpenSolution(SSADocument document, string sourceFileName)
        {
            // Argument problems are reported by throwing here, unlike MakeSolution, which returns
            // an empty string.
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            if (string.IsNullOrEmpty(sourceFileName.Trim()))
            {
                throw new ArgumentNullException("sourceFileName");
            }

            // The file must pass IOUtils.IsValidFile; otherwise a SecurityException is thrown
            // before the document is touched.
            if (!IOUtils.IsValidFile(sourceFileName, false))
            {
                throw new SecurityException("Invalid solution file or read access denied");
            }

            // Results are cleared before extraction, so this has already happened when any of the
            // extraction errors below is thrown.
            document.ClearAllResults();

            Compression _CompressionHelper = new Compression();

            // Each extraction error code maps to its own exception type. The message texts come
            // from resources and are filled with a line break and the source file name.
            switch (_CompressionHelper.ExtractSolution(sourceFileName, document.DocTempPath))
            {
                case ZIP_READ_ERROR_CODES.SUCCESS:
                    break;
                case ZIP_READ_ERROR_CODES.FILE_NOT_PRESENT:
                    throw new FileNotFoundException("File not found", sourceFileName);
                case ZIP_READ_ERROR_CODES.WRONG_EXTRACT_PATH:
                    throw new DirectoryNotFoundException(string.Format(Resources.PathNotFound, Environment.NewLine, sourceFileName));
                case ZIP_READ_ERROR_CODES.ZIP_INVALID:
                    throw new ZipException(string.Format(Resources.InvalidZipFile, Environment.NewLine, sourceFileName));
                // UNHANDLED_EXCEPTION and any code not listed share one InvalidOperationException.
                case ZIP_READ_ERROR_CODES.UNHANDLED_EXCEPTION:  // Fall Thru
                default:
                    throw new InvalidOperationException(string.Format(Resources.UnknownErrorOccured, sourceFileName));
            }

            // Results are read from the folder the archive was just extracted into. The boolean
            // result is not used, so a group whose files are missing is left as ClearAllResults
            // left it.
            this.LoadResultsToDocument(document, document.DocTempPath);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Gets the time span.
        /// </summary>
        /// <param name="value">The string containing the time span in hh:mm:ss format </param>
        /// <returns>The Instance of <see cref="TimeSpan"/> object</returns>
        private TimeSpan GetTimeSpan(string value)
        {
            // Null or empty text gives TimeSpan.Zero.
            if (string.IsNullOrEmpty(value))
            {
                return TimeSpan.Zero;
            }

            // The value is either "hh:mm:ss" or a day count, a space and "hh:mm:ss"; spaces
            // separate those parts, and only the first two tokens are used.
            string[] tempValArr = value.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            int iDateSeg = -1;

            if (tempValArr.Length == 1)
            {
                iDateSeg = 0;
            }
            else
            {
                iDateSeg = 1;
            }
            // Time parts are split on the time separator of the current UI culture, so the file's
            // time text must use that culture's separator.
            string[] tempDateSegArr = tempValArr[iDateSeg].Split(CultureInfo.CurrentUICulture.DateTimeFormat.TimeSeparator.ToCharArray());
            int iDaysAdd = 0;

            if (iDateSeg == 0)
            {
                iDaysAdd = 0;
            }
            else
            {
                // With two tokens, the first one is the day count.
                iDaysAdd = tempValArr[0].ToIntDef(0);
            }

            // For example, "2 03:15:00" gives 2 days, 3 hours, 15 minutes and 0 seconds, and
            // "00:45:30" gives 45 minutes 30 seconds.
            TimeSpan _TempTimeSpan = new TimeSpan(iDaysAdd, tempDateSegArr[0].ToIntDef(0), tempDateSegArr[1].ToIntDef(0), tempDateSegArr[2].ToIntDef(0));
            return _TempTimeSpan;
        }

        /// <summary>
        /// Gets the records from file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>An Instance of List</returns>
        private List<string> GetRecordsFromFile(string fileName)
        {
            List<string> _RecordsCollection = new List<string>();

            // A missing or blank file name gives an empty list, which every loader treats as a
            // file with nothing to apply.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return _RecordsCollection;
            }

            // All lines are read at once with Encoding.Default; each line is one record, headers
            // included.
            _RecordsCollection.AddRange(File.ReadAllLines(fileName, Encoding.Default));

            return _RecordsCollection;
        }

        #endregion
    }
}
