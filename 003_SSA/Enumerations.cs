using System.Collections.Generic;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    /// <summary>
    /// Mode of comparison
    /// </summary>
    public enum COMPARE_MODE
    {
        /// <summary>
        /// COMPARE is 0 and MERGE is 1, so an unset field holds COMPARE.
        /// </summary>
        COMPARE,
        MERGE,
    }

    /// <summary>
    /// Mode of the project
    /// </summary>
    public enum PROJECT_MODE
    {
        /// <summary>
        /// DEPTH is 0 and ELEVATION is 1, so default(PROJECT_MODE) is DEPTH.
        /// </summary>
        DEPTH,
        ELEVATION,
    }

    /// <summary>
    /// List of the Junction's attributes
    /// </summary>
    public enum JUNCTION_ATTRIBUTES
    {
        /// <summary>
        /// Numbers follow declaration order from 0, so INVERT_ELEVATION is 0 and INSERTION_POINT is
        /// 4. Inserting or reordering a member shifts every later number.
        /// </summary>
        INVERT_ELEVATION,
        RIM_ELEVATION,
        MAX_DEPTH,
        DESCRIPTION,
        INSERTION_POINT
    }

    /// <summary>
    /// List of the Storage's attributes
    /// </summary>
    public enum STORAGE_ATTRIBUTES
    {
        /// <summary>
        /// The same name can have a different number in each list. DESCRIPTION is 4 here but 3 for
        /// junctions, so a bare number only names an attribute together with its list.
        /// </summary>
        INVERT_ELEVATION,
        MAX_ELEVATION,
        MAX_DEPTH,
        TYPE,
        DESCRIPTION,
        INSERTION_POINT
    }

    /// <summary>
    /// List of the Outfall's attributes
    /// </summary>
    public enum OUTFALL_ATTRIBUTES
    {
        /// <summary>
        /// TYPE is last here (5), after INSERTION_POINT (4).
        /// </summary>
        INVERT_ELEVATION,
        WATER_SURFACE_ELEVATION,
        WATER_DEPTH,
        DESCRIPTION,
        INSERTION_POINT,
        TYPE
    }

    /// <summary>
    /// List of the Divider's attributes
    /// </summary>
    public enum FLOW_DIVERSION_ATTRIBUTES
    {
        INVERT_ELEVATION,
        RIM_ELEVATION,
        MAX_DEPTH,
        TYPE,
        DIVERTED_LINK,
        DESCRIPTION,
        INSERTION_POINT
    }

    /// <summary>
    /// List of the Inlet's attributes
    /// </summary>
    public enum INLET_ATTRIBUTES
    {
        INVERT_ELEVATION,
        RIM_ELEVATION,
        MAX_DEPTH,
        TYPE,
        DESCRIPTION,
        MANUFACTURER,
        PART_NUMBER,
        BYPASS_LINK,
        UPSTREAM_ROADWAY_LINK,
        LOCATION,
        INSERTION_POINT
    }

    /// <summary>
    /// List of the Weir's attributes
    /// </summary>
    public enum WEIR_ATTRIBUTES
    {
        /// <summary>
        /// FROM_NODE and TO_NODE are 0 and 1 here, but 6 and 7 in LINKS_ATTRIBUTES.
        /// </summary>
        FROM_NODE,
        TO_NODE,
        DESCRIPTION,
        CREST_ELEVATION,
        CREST_INLET_OFFSET,
        TYPE,
        SHAPE_TYPE,
        SHAPE_PROPERTIES,
    }

    /// <summary>
    /// List of the Orifice's attributes
    /// </summary>
    public enum ORIFICE_ATTRIBUTES
    {
        FROM_NODE,
        TO_NODE,
        DESCRIPTION,
        CREST_ELEVATION,
        CREST_HEIGHT,
        TYPE,
        Shape_TYPE,
        SHAPE_PROPERTIES,
    }

    /// <summary>
    /// List of the Pump's attributes
    /// </summary>
    public enum PUMP_ATTRIBUTES
    {
        FROM_NODE,
        TO_NODE,
        DESCRIPTION,
        TYPE
    }

    /// <summary>
    /// List of the Outlet's attributes
    /// </summary>
    public enum OUTLET_ATTRIBUTES
    {
        FROM_NODE,
        TO_NODE,
        DESCRIPTION,
        INVERT_ELEVATION
    }

    /// <summary>
    /// List of the Conveyance Link's attributes
    /// </summary>
    public enum LINKS_ATTRIBUTES
    {
        LENGTH,
        DESCRIPTION,
        INLET_INVERT_ELEVATION,
        OUTLET_INVERT_ELEVATION,
        INLET_INVERT_OFFSET,
        OUTLET_INVERT_OFFSET,
        FROM_NODE,
        TO_NODE,
        ROUGHNESS,
        TYPE,
        SHAPE_TYPE,
        SHAPE_PROPERTIES
    }
}
