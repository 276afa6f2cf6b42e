using System;
using System.Collections.Generic;
using Autodesk.SOLLETRO.Data;
using System.Collections;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    /// <summary>
    /// Comparer for the main entities (junction, link, outfall, storage, divider and weir)
    /// </summary>
    public class EntityComparer : IEqualityComparer<Entity>
    {
        /// <summary>
        /// Overrides with a specific function to compare to entity. Solves the outfall issue: An outfall do not have upstream/downstream direction so if an outfall connected to a link changes 
        /// his position in the link (before first junction to be after to the last one) it is not the same outfall.
        /// </summary>
        /// <param name="Entity1">Entity 1</param>
        /// <param name="Entity2">Entity 2</param>
        /// <returns>true if same Entity</returns>
        public bool Equals(Entity Entity1, Entity Entity2)
        {
            // The switch follows Entity1's type only. Entity2 must then have the same entity type.
            // Labels are compared with ==, which is ordinal and case-sensitive.
            switch (Entity1.EntityType)
            {
                case ENTITY_TYPE.NODE:
                    // The casts depend on every ENTITY_TYPE.NODE entity being a Node. The same
                    // holds for the control node and link cases.
                    if (Entity2.EntityType == ENTITY_TYPE.NODE &&
                       ((Node)Entity1).NodeType == ((Node)Entity2).NodeType &&
                       Entity1.Label == Entity2.Label)
                        return true;
                    break;

                case ENTITY_TYPE.CONTROL_NODE:
                    if (Entity2.EntityType == ENTITY_TYPE.CONTROL_NODE &&
                       ((ControlNode)Entity1).ControlNodeType == ((ControlNode)Entity2).ControlNodeType &&
                       Entity1.Label == Entity2.Label)
                        return true;
                    break;

                case ENTITY_TYPE.LINK:
                    if (Entity2.EntityType == ENTITY_TYPE.LINK &&
                       ((Link)Entity1).LinkType == ((Link)Entity2).LinkType &&
                       Entity1.Label == Entity2.Label)
                        return true;
                    break;

                // Areas match on label alone, because no subtype is compared.
                case ENTITY_TYPE.AREA:
                    if (Entity2.EntityType == ENTITY_TYPE.AREA)
                        if (Entity1.Label == Entity2.Label)
                            return true;
                    break;
            }

            // An entity type not listed in the switch is never equal to anything, not even to
            // itself.
            return false;
        }

        /// <summary>
        /// Overrides with a specific function to set hashcode. Solves the outfall issue: An outfall do not have upstream/downstream direction so if an outfall connected to a link changes 
        /// his position in the link (before first junction to be after to the last one) it is not the same outfall.
        /// </summary>
        /// <param name="obj">entity</param>
        /// <returns>returns the hashcode</returns>
        public int GetHashCode(Entity obj)
        {
            // Subtype is left out of the hash. Equal entities still always hash alike, because
            // Equals also requires equal label and entity type. A null Label throws.
            return obj.Label.GetHashCode() ^ obj.EntityType.GetHashCode();
        }
    }

    /// <summary>
    /// Comparer for the other entities (Curve, Time Serie, Aquifer, Pattern, Rain gage, Snow Pack, Irregular CrossSection, RDII Hydrograph and Pollutant Land Type)
    /// </summary>
    public class ObjectComparer : IEqualityComparer<SOLLETROObject>
    {
        /// <summary>
        /// Only labels are compared, so objects of different kinds with the same label count as
        /// equal. Callers must compare within one kind.
        /// </summary>
        public bool Equals(SOLLETROObject Object1, SOLLETROObject Object2)
        {
            return (Object1.Label == Object2.Label);
        }

        public int GetHashCode(SOLLETROObject obj)
        {
            return obj.Label.GetHashCode();
        }
    }

    /// <summary>
    /// Compare a type following an EntityType
    /// </summary>
    public enum COMPARABLE_ENTITY_TYPE
    {
        /// <summary>
        /// Junction
        /// </summary>
        JUNCTION,
        /// <summary>
        /// Storage
        /// </summary>
        STORAGE,
        /// <summary>
        /// Inlet
        /// </summary>
        INLET,
        /// <summary>
        /// Flow Diversion
        /// </summary>
        FLOWDIVERSION,
        /// <summary>
        /// Outfall
        /// </summary>
        OUTFALL,
        /// <summary>
        /// Link (Conveyance)
        /// </summary>
        CONVEYANCE_LINK,
        /// <summary>
        /// Pump
        /// </summary>
        PUMP,
        /// <summary>
        /// Orifice
        /// </summary>
        ORIFICE,
        /// <summary>
        /// Weir
        /// </summary>
        WEIR,
        /// <summary>
        /// Outlet
        /// </summary>
        OUTLET,
        /// <summary>
        /// SubBasin
        /// </summary>
        SUBBASIN,
        /// <summary>
        /// Curve (cf. SOLLETROObjectType)
        /// </summary>
        CURVE,
        /// <summary>
        /// Pollutant (cf. SOLLETROObjectType)
        /// </summary>
        POLLUTANT,
        /// <summary>
        /// TimeSeries (cf. SOLLETROObjectType)
        /// </summary>
        TIME_SERIES,
        /// <summary>
        /// Aquifer (cf. SOLLETROObjectType)
        /// </summary>
        AQUIFER,
        /// <summary>
        /// Pattern (cf. SOLLETROObjectType)
        /// </summary>
        PATTERN,
        /// <summary>
        /// Rain Gauge (cf. SOLLETROObjectType)
        /// </summary>
        RAIN_GAGE,
        /// <summary>
        /// Snow Pack (cf. SOLLETROObjectType)
        /// </summary>
        SNOW_PACK,
        /// <summary>
        /// Irregular XSection (cf. SOLLETROObjectType)
        /// </summary>
        IRREGULAR_XSECTION,
        /// <summary>
        /// RDII Hydrograph (cf. SOLLETROObjectType)
        /// </summary>
        RDII_HYDROGRAPH,
        /// <summary>
        /// Pollutant Land Type (cf. SOLLETROObjectType)
        /// </summary>
        POLLUTANT_LAND_TYPE
    }
}
