using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.Utils;
using System.Windows.Forms;
using UnitMapperLib;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    /// <summary>
    /// In GetConnectedNode, UP selects a link's FromNode and DOWN selects its ToNode.
    /// </summary>
    public enum NodePOS { UP = 0, DOWN = 1 }
    /// <summary>
    /// Pairs an exported entity with its number. A lookup that finds no entry yields the default,
    /// so LinkNo is 0.
    /// </summary>
    internal struct LinkInfo
    {
        public Entity ObjLink;
        public int LinkNo;
    }

    internal struct OutfallNetWorkInfo
    {
        public string Network;
        public string OutfallID;
    }

    public enum WRITE_ERROR_CODES
    {
        SUCCESS = 0,
        INVALID_DIRECTORY = 1,
        UNHANDLED_EXCEPTION = 2,
        EMPTY_DOCUMENT = 3
    }

    /// <summary>
    /// Junction Type codes of a Hydraflow Storm Sewers line
    /// </summary>
    public enum STMNODE_TYPE
    {
        MANHOLE = 0,
        CURB_INLET = 1,
        GRATE_INLET = 2,
        COMBINATION_INLET = 3,
        GENERIC_INLET = 4,
        OPEN_HEADWALL = 5,
        /// <summary>
        /// GetJunctionType returns this code, as the literal 6, for every culvert.
        /// </summary>
        NO_JUNCTION = 6,
        DROP_CURB_INLET = 7,
        DROP_GRATE_INLET = 8
    }

    /// <summary>
    /// Junction Type codes written for inlets, the same codes the importer reads back
    /// </summary>
    public enum INLETJUNCTYPE
    {
        /// <summary>
        /// Each member aliases an STMNODE_TYPE value, so casting to int gives that junction code
        /// directly. MANHOLE, OPEN_HEADWALL, NO_JUNCTION and DROP_CURB_INLET have no alias here.
        /// </summary>
        GUTTER = STMNODE_TYPE.CURB_INLET,
        SURFACE = STMNODE_TYPE.GRATE_INLET,
        INLINE = STMNODE_TYPE.COMBINATION_INLET,
        BEND = STMNODE_TYPE.GENERIC_INLET,
        SAG = STMNODE_TYPE.DROP_GRATE_INLET
    }

}
