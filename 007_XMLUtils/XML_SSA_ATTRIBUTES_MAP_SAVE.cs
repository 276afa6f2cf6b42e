/*
 * Declares one enum for each element kind (pipe, culvert, inlet and so on), each a fixed set of
 * attribute names; every member takes an implicit int value from its position, starting at 0, so
 * the same name carries different numbers in different enums.
 */
namespace Autodesk.SOLLETRO.SSA.XMLMapping
{
    public enum XML_SSA_PIPE_ATTRIBUTE
    {
        SHAPE,
        ss_name
    }

    /// <summary>
    /// Members count from SHAPE = 0, so ss_name is 4 here but 1 in the pipe enum; inserting a
    /// member shifts every later value.
    /// </summary>
    public enum XML_SSA_CULVERT_ATTRIBUTE
    {
        SHAPE,
        TYPE,
        ENTRANCE,
        CODE,
        ss_name,
        ss_rise,
        ss_span
    }

    public enum XML_SSA_OPEN_CHANNEL_ATTRIBUTE
    {
        SHAPE,
        ss_name
    }

    /// <summary>
    /// Counting from MANUFACTURER = 0 gives MAX_CUTOFF_FLOW = 22 and ss_name = 24.
    /// </summary>
    public enum XML_SSA_INLET_ATTRIBUTE
    {
        MANUFACTURER,
        CUSTOM,
        PART_NUMBER,
        TYPE,
        COMB_INLET_TYPE,
        CURB_OPENING_GRATE_TYPE,
        GRATE_TYPE,
        STRUCTURE_LENGTH,
        STRUCTURE_WIDTH,
        GRATE_LENGTH,
        GRATE_WIDTH,
        GRATE_DIAMETER,
        GRATE_AREA_OPENING,
        CURB_OPENING_LENGTH,
        CURB_OPENING_HEIGHT,
        CURB_OPENING_CLOGGING_FACTOR,
        SLOTTED_DRAIN_LENGTH,
        SLOTTED_DRAIN_WIDTH,
        SLOTTED_DRAIN_CLOGGING_FACTOR,
        OPENING_AREA,
        WEIR_PERIMETER,
        CAPTURE_CURVE,
        MAX_CUTOFF_FLOW,
        ss_subType,
        ss_name,
        ss_location
    }

    public enum XML_SSA_PUMP_ATTRIBUTE
    {
        TYPE,
        ss_name
    }

    public enum XML_SSA_ORIFICE_ATTRIBUTE
    {
        TYPE,
        ss_name
    }

    public enum XML_SSA_WEIR_ATTRIBUTE
    {
        TYPE,
        ss_name
    }

    public enum XML_SSA_STORAGE_ATTRIBUTE
    {
        TYPE,
        ss_name
    }

    public enum XML_SSA_OUTFALL_ATTRIBUTE
    {
        TYPE,
        ss_name
    }

    /// <summary>
    /// ToString on a member returns its exact declared name, such as "ss_name", with its case kept.
    /// </summary>
    public enum XML_SSA_FLOW_DIVERSION_ATTRIBUTE
    {
        TYPE,
        ss_name
    }
}
