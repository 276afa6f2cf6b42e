using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using System;


namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes
{
    /// <summary>
    /// This object holds pump entity properties.
    /// </summary>
    public class Pump : ControlNode
    {
        #region _Private Members_

        /// <summary>
        /// Pump defaults come from InitDefaults. The copy constructor takes these fields from the
        /// source instead.
        /// </summary>
        private PUMP_INTIAL_STATUS m_IntialStatus;
        private PUMP_MODE m_Mode;
        private Boolean m_IsOperationalControl;
        private Double m_StartupDepth;
        private Double m_ShutoffDepth;
        private long m_PumpCurveHandle;
        #endregion

        /// <summary>
        /// This method provides Pump properties
        /// </summary>
        public Pump()
        {
            InitDefaults();
        }

        /// <summary>
        /// This method copies the pump object
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public Pump(Pump ObjToCopy) : base(ObjToCopy)
        {
            // This constructor does not call InitDefaults, so every pump field has to be copied
            // here. A field added later but left out would keep its C# type default, not the pump
            // default.
            this.m_IntialStatus = ObjToCopy.IntialStatus;
            this.m_Mode = ObjToCopy.Mode;
            this.m_IsOperationalControl = ObjToCopy.IsOperationalControl;
            this.m_StartupDepth = ObjToCopy.StartupDepth;
            this.m_ShutoffDepth = ObjToCopy.ShutoffDepth;
            this.m_PumpCurveHandle = ObjToCopy.PumpCurveHandle;
            // The icon comes from the source pump, so a changed icon survives the copy. The node
            // type is then forced to PUMP, whatever the base copy set.
            base.IconID = ObjToCopy.IconID;
            base.ControlNodeType = CONTROL_NODE_TYPE.PUMP;
        }

        /// <summary>
        /// This initializes Pump object with default value
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public Pump(SSARegulatorNode ObjToCopy) : base(ObjToCopy)
        {
            // InitDefaults runs after the base copy. A regulator node turned into a pump keeps the
            // base data, but every pump setting, the node type and the icon are reset to the pump
            // defaults.
            InitDefaults();
        }

        #region _Public Properties_

        /// <summary>
        /// This returns the pump intial status
        /// </summary>
        public PUMP_INTIAL_STATUS IntialStatus
        {
            get
            {
                return m_IntialStatus;
            }
            set
            {
                m_IntialStatus = value;
            }
        }

        /// <summary>
        /// This returns the pump mode.
        /// </summary>
        public PUMP_MODE Mode
        {
            get
            {
                return m_Mode;
            }
            set
            {
                m_Mode = value;
            }
        }

        /// <summary>
        /// This returns whether the pump has operational control
        /// </summary>
        public Boolean IsOperationalControl
        {
            get
            {
                return m_IsOperationalControl;
            }
            set
            {
                m_IsOperationalControl = value;
            }
        }

        /// <summary>
        /// This retuns the startup depth
        /// </summary>
        public Double StartupDepth
        {
            get
            {
                return m_StartupDepth;
            }
            set
            {
                m_StartupDepth = value;
            }
        }

        /// <summary>
        /// This returns the pump shut off depth
        /// </summary>
        public Double ShutoffDepth
        {
            get
            {
                return m_ShutoffDepth;
            }
            set
            {
                m_ShutoffDepth = value;
            }
        }

        /// <summary>
        /// This returns the pumpp curve handle
        /// </summary>
        public long PumpCurveHandle
        {
            get
            {
                return m_PumpCurveHandle;
            }
            set
            {
                m_PumpCurveHandle = value;
            }

        }
        #endregion

        #region _Methods_

        /// <summary>
        /// This methods initializes default values/
        /// </summary>
        private void InitDefaults()
        {
            m_IntialStatus = PUMP_INTIAL_STATUS.ON;
            m_Mode = PUMP_MODE.DESIGN;
            m_IsOperationalControl = false;
            m_StartupDepth = 0;
            m_ShutoffDepth = 0;
            // A new pump starts with curve handle -1, not 0.
            m_PumpCurveHandle = -1;
            base.ControlNodeType = CONTROL_NODE_TYPE.PUMP;
            base.IconID = 227/*Pump Icon*/;
        }
        #endregion
    }
}
