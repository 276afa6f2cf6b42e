/*
 * Holds one recorded difference between a previous and an existing version of a document entity.
 * The record keeps a status and the kind of comparable entity, along with its label and handle. It
 * also keeps the changed attribute type with its before and after text values, and references to
 * both object versions. Every property is a get/set over a private field whose setter returns
 * early when the new value equals the current one. The static GetComparableEntityType turns a
 * document Entity into the comparable category stored in EntityType, looking at the node or
 * control-node subtype where there is one.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM, so COM callers reach
    /// these members only through IChangedData.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SSA.ChangedData")]
    public class ChangedData:
        IChangedData
        
    {
        /********************* MEMBER VARIABLES ************************/
        private STATUS_TYPE m_Status;
        private COMPARABLE_ENTITY_TYPE m_EntityType;            // Any comparable Object (see ENTITY_TYPE)
        private string m_EntityLabel;
        private long m_EntityHandle;
        private short m_AttributeType;              // Type of Data that has changed. -1 if a new Object
        private string m_InitialValue;              // Value of DocData attribute in previousData / empty if a new Object
        private string m_FinalValue;                // Value of DocData attribute in existingData / empty if an Object with a value is being removed
        private SOLLETROObject m_PreviousObject;
        private SOLLETROObject m_ExistingObject;
        /********************* CONSTRUCTORS ***************************/
        public ChangedData()
        {
            // m_EntityType is not assigned here, so it keeps the enum's zero default value; both
            // object references start null, so code reading PreviousObject or ExistingObject must
            // allow for null.
            m_Status = STATUS_TYPE.SAME_ID;
            m_EntityLabel = string.Empty;
            m_EntityHandle = -1;
            m_AttributeType = -1;
            m_InitialValue = string.Empty;
            m_FinalValue = string.Empty;
            m_PreviousObject = null;
            m_ExistingObject = null;
        }
        /********************* PROPERTIES ***************************/
        public COMPARABLE_ENTITY_TYPE EntityType
        {
            get { return m_EntityType; }
            set
            {
                // Skips the store when the value is unchanged; since nothing else happens in the
                // setter, the result is the same as a plain assignment.
                if (m_EntityType == value)
                    return;
                m_EntityType = value;
            }
        }
        public string EntityLabel
        {
            get { return m_EntityLabel; }
            set
            {
                if (m_EntityLabel == value)
                    return;
                m_EntityLabel = value;
            }
        }
        public long EntityHandle
        {
            get { return m_EntityHandle; }
            set
            {
                if (m_EntityHandle == value)
                    return;
                m_EntityHandle = value;
            }
        }
        public short AttributeType
        {
            get { return m_AttributeType; }
            set
            {
                if (m_AttributeType == value)
                    return;
                m_AttributeType = value;
            }
        }
        public string InitialValue
        {
            get { return m_InitialValue; }
            set
            {
                // String == compares contents, so assigning an equal but distinct string instance
                // keeps the current one.
                if (m_InitialValue == value)
                    return;
                m_InitialValue = value;
            }
        }
        public string FinalValue
        {
            get { return m_FinalValue; }
            set
            {
                if (m_FinalValue == value)
                    return;
                m_FinalValue = value;
            }
        }
        public SOLLETROObject PreviousObject
        {
            get { return m_PreviousObject; }
            set
            {
                // Casting both sides to object forces a reference comparison, so any == overload
                // on SOLLETROObject is bypassed and an equal but distinct object still replaces
                // the stored one.
                if ((object)m_PreviousObject == (object)value)
                    return;
                m_PreviousObject = value;
            }
        }
        public SOLLETROObject ExistingObject
        {
            get { return m_ExistingObject; }
            set
            {
                if ((object)m_ExistingObject == (object)value)
                    return;
                m_ExistingObject = value;
            }
        }
        public STATUS_TYPE Status
        {
            get { return m_Status; }
            set
            {
                if (m_Status == value)
                    return;
                m_Status = value;
            }
        }


        /// <summary>
        /// Maps AREA to SUBBASIN and LINK to CONVEYANCE_LINK, and resolves nodes and control nodes
        /// by their subtype; a null argument throws on the first property access.
        /// </summary>
        public static COMPARABLE_ENTITY_TYPE GetComparableEntityType(Entity DocEntity)
        {
            switch (DocEntity.EntityType)
            {
                case ENTITY_TYPE.AREA:
                    return COMPARABLE_ENTITY_TYPE.SUBBASIN;
                case ENTITY_TYPE.LINK:
                    return COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK;
                case ENTITY_TYPE.NODE:
                    // The as cast yields null when an entity reports NODE but is not a Node, and
                    // reading NodeType then throws NullReferenceException; a Node whose NodeType
                    // is STORAGE returns STORAGE.
                    switch ((DocEntity as Node).NodeType)
                    {
                        case NODE_TYPE.JUNCTION:
                            return COMPARABLE_ENTITY_TYPE.JUNCTION;
                        case NODE_TYPE.FLOW_DIVERSION:
                            return COMPARABLE_ENTITY_TYPE.FLOWDIVERSION;
                        case NODE_TYPE.INLET:
                            return COMPARABLE_ENTITY_TYPE.INLET;
                        case NODE_TYPE.OUTFALL:
                            return COMPARABLE_ENTITY_TYPE.OUTFALL;
                        case NODE_TYPE.STORAGE:
                            return COMPARABLE_ENTITY_TYPE.STORAGE;
                        // Any node subtype not listed above is reported as JUNCTION.
                        default:
                            return COMPARABLE_ENTITY_TYPE.JUNCTION;
                    }
                case ENTITY_TYPE.CONTROL_NODE:
                    // The entity must be a ControlNode for the same reason as above; a control
                    // node of type WEIR returns WEIR.
                    switch ((DocEntity as ControlNode).ControlNodeType)
                    {
                        case CONTROL_NODE_TYPE.ORIFICE:
                            return COMPARABLE_ENTITY_TYPE.ORIFICE;
                        case CONTROL_NODE_TYPE.OUTLET:
                            return COMPARABLE_ENTITY_TYPE.OUTLET;
                        case CONTROL_NODE_TYPE.PUMP:
                            return COMPARABLE_ENTITY_TYPE.PUMP;
                        case CONTROL_NODE_TYPE.WEIR:
                            return COMPARABLE_ENTITY_TYPE.WEIR;
                        default:
                            // Unlisted control-node subtypes are reported as ORIFICE.
                            return COMPARABLE_ENTITY_TYPE.ORIFICE;
                    }
                default:
                    // Any other entity type is reported as JUNCTION, the same fallback used for
                    // unlisted node subtypes.
                    return COMPARABLE_ENTITY_TYPE.JUNCTION;
            }
        }
    }
}
