// Stand-in for the enums of the UnitMapper COM type library (UnitMapperLib), which can't be had here.
// Every code is a short, as the COM interface takes them. Systems are 2 and 3; quantities and units are
// numbered from 4 up, so UnitLookupClass can tell a system from a unit. The numbers
// 7 (length), 2 (SI), 3 (customary), 5 (foot) and 9 (inch) are the ones the callers write as literals.
namespace UnitMapperLib
{
    /// <summary>
    /// Quantities (UnitLookup's first or second argument).
    /// </summary>
    public enum UNIT_TYPE : short
    {
        UNIT_LENGTH = 7,
        AREA_UNITS = 10,
        UNIT_FLOWS = 20
    }

    /// <summary>
    /// Area units.
    /// </summary>
    public enum AREA_UNITS : short
    {
        SQUAREMETERS = 11,
        SQUAREFEET = 12,
        HECTARES = 13,
        ACRES = 14
    }

    /// <summary>
    /// Quantities and units for the (quantity, from, to) form.
    /// </summary>
    public enum ManageUnits : short
    {
        UM_MILLIMETER = 6,
        UM_DISTANCE = 7,
        UM_INCH = 9
    }

    /// <summary>
    /// Quantities for the (quantity, from system, to system) form.
    /// </summary>
    public enum UNIT_ID : short
    {
        LINEAR_DIMENSIONS = 7
    }

    /// <summary>
    /// Unit systems for the (quantity, from system, to system) form.
    /// </summary>
    public enum UNIT_SYSTEM_TYPE : short
    {
        METRIC = 2,
        US = 3
    }
}
