/*
 * Declares small value-type records for imported network elements (subbasins, junctions, inlets,
 * bypass links, per-link time-of-concentration methods, conveyance links, mapped links, control
 * nodes, nodes and headwalls), plus part of the STMInterop class that holds label tables for a
 * line-based text format. Each record has a reset method that fills its fields with empty strings,
 * false, a fresh Hashtable or a fixed enum value. A struct's default value leaves its strings and
 * tables null, so the reset method must run before fields are compared or filled. The LINE_FIELDS
 * and PROJECT_FIELDS enums match, by position, the labels in LineData and ProjectData.
 */
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.STMInterop.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    /// <summary>
    /// Pairs an element ID with the ID of the node it connects to, plus a flag that starts false
    /// after a reset.
    /// </summary>
    internal struct SubbassinInfo
    {
        public string ID;
        public string ConnectedNode;
        public bool IsUpdated;

        /// <summary>
        /// Callers must use this exact spelling, InitDefailt. It sets both strings to empty rather
        /// than null, so later string comparisons never see null.
        /// </summary>
        public void InitDefailt()
        {
            this.ID = string.Empty;
            this.ConnectedNode = string.Empty;
            this.IsUpdated = false;
        }
    }
    /// <summary>
    /// Holds two type labels as plain strings. InitDefault clears both to empty and the flag to
    /// false.
    /// </summary>
    internal struct JunctionInfo
    {
        public string ID;
        public string LogSTMType;
        public string LogImportType;
        public bool IsUpdated;

        public void InitDefault()
        {
            this.ID = string.Empty;
            this.LogImportType = string.Empty;
            this.LogSTMType = string.Empty;
            this.IsUpdated = false;
        }
    }
    /// <summary>
    /// The two sag flags are separate booleans, so an inlet can have either, both or neither set. A
    /// reset clears both.
    /// </summary>
    internal struct InletInfo
    {
        public string ID;
        public string STMNodeType;
        public string LogImportType;
        public bool IsMedian_Sag;
        public bool IsCapture_Sag;
        public bool IsUpdated;

        public void InitDefault()
        {
            this.ID = string.Empty;
            this.STMNodeType = string.Empty;
            this.LogImportType = string.Empty;
            this.IsMedian_Sag = false;
            this.IsCapture_Sag = false;
            this.IsUpdated = false;
        }
    }
    /// <summary>
    /// Ties a link ID to a node ID and a section string. A reset sets all three to empty strings.
    /// </summary>
    internal struct AddedBypassLink
    {
        public string ID;
        public string NodeID;
        public string Section;

        public void InitDefault()
        {
            this.ID = string.Empty;
            this.NodeID = string.Empty;
            this.Section = string.Empty;
        }
    }
    /// <summary>
    /// Keeps a link's method both as an enum and as display text. InitDefault sets them together to
    /// USER_DEFINED, so code that changes one should also change the other, or the two will
    /// disagree.
    /// </summary>
    internal struct LinkTOCMethod
    {
        public string LinkID;
        public TOC_METHOD CurrLinkTOCMethod;
        public string StrCurrLinkTOCMethod;

        public void InitDefault()
        {
            this.LinkID = string.Empty;
            this.CurrLinkTOCMethod = TOC_METHOD.USER_DEFINED;
            // Wraps the resource text in literal double-quote characters. For a resource text X,
            // the field holds "X" with the quotes included.
            this.StrCurrLinkTOCMethod = string.Format("\"{0}\"", Autodesk.SOLLETRO.SSA.STMInterop.Properties.Resources.rsTOCMethodUser);
        }
    }
    
    /// <summary>
    /// The reset method here is spelled Initdefault with a lowercase d. It clears the ID and the
    /// IsUpdate flag.
    /// </summary>
    internal struct ConveynceLinkInfo
    {
        public string ID;
        public bool IsUpdate;

        public void Initdefault()
        {
            this.ID = string.Empty;
            this.IsUpdate = false;
        }
    }
    /// <summary>
    /// This record and the two after it have the same shape and differ only in the enum type of
    /// Type. Hashtable is a reference type, so copying one of these structs copies only the table
    /// reference, and every copy shares one table.
    /// </summary>
    internal struct XMLMappedLinkInfo
    {
        public string ID;
        public string Description;
        public Hashtable LinkAtributes;
        public CONVEYANCE_TYPE Type;
        public bool IsUpdate;
        
        public void InitDefault()
        {
            this.ID = string.Empty;
            this.Description = string.Empty;
            // Each reset assigns a new table. This drops the old entries for this copy, while
            // earlier copies of the struct still point at the old table.
            this.LinkAtributes = new Hashtable();
            this.Type = CONVEYANCE_TYPE.OPEN_CHANNEL;
            this.IsUpdate = false;
        }
    }
    internal struct XMLMappedControlNodeInfo
    {
        public string ID;
        public string Description;
        public Hashtable LinkAtributes;
        public CONTROL_NODE_TYPE Type;
        public bool IsUpdate;

        public void InitDefault()
        {
            this.ID = string.Empty;
            this.Description = string.Empty;
            this.LinkAtributes = new Hashtable();
            // The default control-node type after a reset is ORIFICE.
            this.Type = CONTROL_NODE_TYPE.ORIFICE;
            this.IsUpdate = false;
        }
    }
    internal struct XMLMappedNodeInfo
    {
        public string ID;
        public string Description;
        public Hashtable LinkAtributes;
        public NODE_TYPE Type;
        public bool IsUpdate;

        public void InitDefault()
        {
            this.ID = string.Empty;
            this.Description = string.Empty;
            this.LinkAtributes = new Hashtable();
            // The default node type after a reset is STORAGE.
            this.Type = NODE_TYPE.STORAGE;
            this.IsUpdate = false;
        }
    }
    /// <summary>
    /// Holds an ID, an attribute table and a flag. It is reset in the same way as the mapped
    /// records above.
    /// </summary>
    internal struct HeadWallNodeInfo
    {
        public string ID;
        public Hashtable LinkAtributes;
        public bool IsUpdate;

        public void InitDefault()
        {
            this.ID = string.Empty;
            this.LinkAtributes = new Hashtable();
            this.IsUpdate = false;
        }
    }
    /// <summary>
    /// Has the same layout and reset behaviour as HeadWallNodeInfo, with its own separate table.
    /// </summary>
    internal struct HeadWallLinkInfo
    {
        public string ID;
        public Hashtable LinkAtributes;
        public bool IsUpdate;

        public void InitDefault()
        {
            this.ID = string.Empty;
            this.LinkAtributes = new Hashtable();
            this.IsUpdate = false;
        }
    }
    
    public partial class STMInterop
    {

        
        /// <summary>
        /// Entry i is the label for PROJECT_FIELDS value i. The 34 entries cover PROJECT_TITLE (0)
        /// through CURB_OPENING (33), so USERID_1 to USERID_4 (34 to 37) have no label here. Entry
        /// 0 is a title line with no " =" suffix.
        /// </summary>
        public readonly string[] ProjectData = new string[34] {
            "Hydraflow Storm Sewers 2008",//0
            "Project Name =",
            "SI Units?",
            "Total No. Lines =",
            "Starting HGL =",
            "Return Period Index =",
            "Min Cover =",//6
            "Zero Min Cover at outfalls =",
            "Design Vel =",
            "Min Slope =",
            "Max Slope =",
            "Min Pipe Size =",
            "Max Pipe Size =",
            "Default Pipe n-value =",
            "Omit 21-inch pipes =",
            "Omit 27-inch pipes =",
            "Omit 33-inch pipes =",
            "Design Alignment =",
            "Allow smaller downstream pipe sizes =",
            "N-Value of Inlets =",
            "Grate Design Depth =",
            "Composite C1 =",
            "Composite C2 =",
            "Composite C3 =",
            "Min. Starting Depth =",
            "Accumulate Known Qs =",
            "Use Inlet Captured Flows in System =",
            "Auto Compute Junct. Loss Coeff. =",
            "Supress Pipe Travel Time =",
            "Minimum Tc used to calc Intensity",
            "Check for Inlet Control? =",
            "Correct for EGL discrepancy =",
            "Using HDS-5 Method? =",
            "Curb Opening =",
        };
        /// <summary>
        /// Entry i is the label for LINE_FIELDS value i across 58 entries, running from LINE_NO (0)
        /// to IDF_POLY (57). The entries "User", "TR55", "FAA", "FHA" and "Poly" carry no " ="
        /// suffix, unlike the rest.
        /// </summary>
        public readonly string[] LineData = new string[58]
        {
            "Line No. =",//0
            "Line ID =",
            "Downstream Line No. =",
            "X,Y Coord Dn =",
            "X,Y Coord Up =",
            "Deflection Angle =",
            "Bearing =",
            "Known Q =",
            "Sub Drainage Area 1 =",
            "Sub Drainage Area 2 =",
            "Sub Drainage Area 3 =",
            "Drainage Area =",
            "Runoff Coeff. =",
            "Inlet Time =",
            "Line Length =",
            "Invert Elev Dn =",
            "Line Slope =",
            "Invert Elev Up =",
            "Rise =",
            "Span =",
            "No. Barrels =",
            "N-Value =",
            "Line Type =",
            "Line Part ID =",
            "Line Part Description =",
            "Junction Loss Coeff =",
            "Ground / Rim Elev Dn =",
            "Ground / Rim Elev Up =",
            "Junction Type =",
            "Junction Part ID =",
            "Junction Part Description =",
            "User def. Sta =",
            "User",
            "TR55",
            "FAA",
            "HGL Down =",
            "HGL Up =",
            "HGL Junct =",
            "Downstream Inlet No. =",
            "Inlet Length =",
            "Inlet throat height =",
            "Grate Opening Area =",
            "Grate Width =",
            "Grate Length =",
            "Known Capacity =",
            "Gutter Width =",
            "Gutter Slope =",
            "Inlet Cross Slope Sw =",
            "Inlet Cross Slope Sx =",
            "Inlet Sag =",
            "Inlet ID =",
            "Local Inlet Depression =",
            "Gutter N-Value =",
            "Structure Shape =",
            "Structure Length =",
            "Structure Width =",
            "FHA",
            "Poly",
        };

        /// <summary>
        /// Numbering starts at 0 and rises by one per member, so the casted value indexes LineData.
        /// For example, (int)LINE_FIELDS.RISE is 18, which gives "Rise =". IDF_CURVE (58) through
        /// Y_CORD_UP (62) lie past the last LineData index, 57.
        /// </summary>
        public enum LINE_FIELDS
        {
            LINE_NO = 0, LINE_ID, DOWNSTREAM_LINE_NO, X_Y_CORD_DN, X_Y_CORD_UP, DEFLECTION_ANGLE, BEARING, KNOWN_Q, SUB_DRAINAGE_AREA_1, SUB_DRAINAGE_AREA_2, SUB_DRAINAGE_AREA_3, DRAINAGE_AREA,
            RUNOFF_COEFF, INLET_TIME, LINE_LENGTH, INVERT_ELEV_DN, LINE_SLOPE, INVERT_ELEV_UP, RISE, SPAN, NO_BARRELS, N_VALUE, LINE_TYPE, LINE_PART_ID, LINE_PART_DESC, JUNCTION_LOSS_COEFF,
            GROUND_RIM_ELEV_DN, GROUND_RIM_ELEV_UP, JUNCTION_TYPE, JUNCTION_PART_ID, JUNCTION_PART_DESC, USER_DEF_STA, USER, TR55_M, FAA_M, HGL_DOWN, HGL_UP, HGL_JUNCT,
            DOWNSTREAM_INLET_NO, INLET_LENGTH, INLET_THROAT_HEIGHT, GRATE_OPENING_AREA, HYF_GRATE_WIDTH, HYF_GRATE_LENGTH, KNOWN_CAPACITY, HYF_GUTTER_WIDTH, GUTTER_SLOPE, INLET_CROSS_SLOPE_SW,
            INLET_CROSS_SLOPE_SX, INLET_SAG, INLET_ID, LOCAL_INLET_DEPRESSION, GUTTER_N_VALUE, STRUCTURE_SHAPE, STRUCTURE_LENGTH, STRUCTURE_WIDTH, IDF_FHA, IDF_POLY, IDF_CURVE, X_CORD_DN, X_CORD_UP, Y_CORD_DN,
            Y_CORD_UP
        };
        /// <summary>
        /// The casted value indexes ProjectData. For example, MIN_COVER is 6, which gives "Min
        /// Cover =" and matches the //6 marker in that array.
        /// </summary>
        public enum PROJECT_FIELDS
        {
            PROJECT_TITLE = 0,
            PROJECT_NAME,
            SI_UNITS,
            TOTAL_NO_LINES,
            STARTING_HGL,
            HYD_RETURN_PERIOD,
            MIN_COVER,
            ZERO_MIN_COVER_AT_OUTFALLS,
            DESIGN_VEL,
            MIN_SLOPE,
            MAX_SLOPE,
            MIN_PIPE_SIZE,
            MAX_PIPE_SIZE,
            DEFAULT_PIPE_N_VALUE,
            OMIT_21_INCH_PIPES,
            OMIT_27_INCH_PIPES,
            OMIT_33_INCH_PIPES,
            DESIGN_ALIGNMENT,
            ALLOW_SMALLER_DOWNSTREAM_PIPE_SIZES,
            NVALUE_OF_INLETS,
            GRATE_DESIGN_DEPTH,
            COMPOSITE_C1,
            COMPOSITE_C2,
            COMPOSITE_C3,
            MIN_STARTING_DEPTH,
            ACCUMULATE_KNOWN_QS,
            USE_INLET_CAPTURED_FLOWS_IN_SYSTEM,
            AUTO_COMPUTEJUNCTLOSS_COEFF,
            SUPRESS_PIPE_TRAVEL_TIME,
            MINIMUM_TC_USED_TO_CALC_INTENSITY,
            CHECK_FOR_INLET_CONTROL,
            CORRECT_FOR_EGL_DISCREPANCY,
            USING_HDS_5_METHOD,
            CURB_OPENING,
            USERID_1,
            USERID_2,
            USERID_3,
            USERID_4
        }
        
        double MISSING = -10000000000;
        double ROUGHNESS_VALUE = 0.015;

        /// <summary>
        /// Holds one Hashtable per entry and starts empty on each new STMInterop instance.
        /// </summary>
        public List<Hashtable> LineCollection = new List<Hashtable>();
        /// <summary>
        /// The class-wide default here is KIRPICH, unlike the USER_DEFINED default set by
        /// LinkTOCMethod.InitDefault for single links.
        /// </summary>
        public TOC_METHOD TocMethod = TOC_METHOD.KIRPICH;
        public IDF_CURVE_TYPE IDFType = IDF_CURVE_TYPE.IDFDATA;

        /// <summary>
        /// Starts at 0 for each instance.
        /// </summary>
        public int TotalLinks = 0;
        
        /// <summary>
        /// The elements are structs, so the list indexer returns a copy. To change a stored entry,
        /// read it, modify the copy and assign it back to the same index.
        /// </summary>
        private List<AddedBypassLink> m_ListAddedBypassLinks = new List<AddedBypassLink>();
    }
}
