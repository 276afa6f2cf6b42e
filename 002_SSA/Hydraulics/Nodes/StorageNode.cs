/*
 * Describes a storage node. StorageNode extends SSANode with a storage type, an evaporation loss,
 * exfiltration settings, a storage curve handle and functional storage values, and derives two
 * depths from the node's elevations. The two structs group parameters and set their own values
 * through InitDefaults. Every constructor leaves NodeType set to STORAGE. The parameterless and
 * SSANode-based constructors share InitDefaults, while the copy constructor copies each storage
 * field from the source.
 */
using System;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
    /// <summary>
    /// Value type, so reading StorageFuncProprties returns a copy. To change one member, get the
    /// struct, edit it and set it back. A plain new instance is all zeros, so Cofficient is 1.0
    /// only after InitDefaults.
    /// </summary>
    public struct STORAGE_FUNCTIONAL_PROPS
    {
        public double ConstantArea;
        public double Cofficient;
        public double Exponent;

        public void InitDefaults()
        {
            this.ConstantArea = 0.0;
            this.Cofficient = 1.0;
            this.Exponent = 0.0;
        }
    }

    /// <summary>
    /// Unlike the functional props, InitDefaults here gives the same all-zero values that a plain
    /// new instance already has.
    /// </summary>
    public struct EXFILTRATION_RATE
    {
        public double MaxExfiltrationRate;
        public double MinExfiltrationRate;
        public double DecayConstant;
       
        public void InitDefaults()
        {
            this.MaxExfiltrationRate = 0.0;
            this.MinExfiltrationRate = 0.0;
            this.DecayConstant = 0.0;
        }
    }

    public class StorageNode : SSANode
    {
        #region Private Members
        private STORAGENODE_TYPE m_StorageType;
        private double m_EvaporationLoss;
        private EXFILTRATION_TYPE m_ExfiltrationType;
        private EXFILTRATION_RATE m_ExfiltrationRate;
        private double m_ExfilrationAboveElevation;        
        private Int64 m_StorageCurveHandle;
        private STORAGE_FUNCTIONAL_PROPS m_StorageFuncProprties;        
        #endregion

        #region Constructor

        public StorageNode()            
        {
            //if you modify this constructor, be sure to modify the other constructor (the one taking a ssanode as input) as well.
            InitDefaults();            
        }

        /// <summary>
        /// Copies every storage field from another storage node; the struct fields arrive as
        /// independent copies. IconID and NodeType are set after the base constructor runs, so the
        /// result is marked as storage whatever the base copy left in them.
        /// </summary>
        public StorageNode(StorageNode ObjToCopy) : base(ObjToCopy)
        {          
            this.m_StorageType = ObjToCopy.StorageType;
            this.m_EvaporationLoss = ObjToCopy.EvaporationLoss;
            this.m_ExfiltrationType = ObjToCopy.ExfiltrationType;
            this.m_ExfiltrationRate = ObjToCopy.ExfiltrationRate;
            this.m_ExfilrationAboveElevation = ObjToCopy.ExfilrationAboveElevation;
            this.m_StorageCurveHandle = ObjToCopy.StorageCurveHandle;
            this.m_StorageFuncProprties = ObjToCopy.StorageFuncProprties;

            this.IconID = ObjToCopy.IconID;
            this.NodeType = Autodesk.SOLLETRO.Data.NODE_TYPE.STORAGE;
        }        
        
        /// <summary>
        /// Turns a generic node into a storage node. The base constructor takes the SSANode data,
        /// then InitDefaults resets every storage field and overwrites NodeType and IconID, so no
        /// storage settings carry over.
        /// </summary>
        public StorageNode(SSANode ObjToCopy)
            : base(ObjToCopy)
        {
            InitDefaults();
        } 

        #endregion

        #region Getters / Setters

        public STORAGENODE_TYPE StorageType
        {
            get { return m_StorageType; }
            set { m_StorageType = value; }
        }

        public double EvaporationLoss
        {
            get { return m_EvaporationLoss; }
            set { m_EvaporationLoss = value; }
        }

        public EXFILTRATION_TYPE ExfiltrationType
        {
            get { return m_ExfiltrationType; }
            set { m_ExfiltrationType = value; }
        }

        public double ExfilrationAboveElevation
        {
            get { return m_ExfilrationAboveElevation; }
            set { m_ExfilrationAboveElevation = value; }
        }

        public Int64 StorageCurveHandle
        {
            get { return m_StorageCurveHandle; }
            set { m_StorageCurveHandle = value; }
        }

        public STORAGE_FUNCTIONAL_PROPS StorageFuncProprties
        {
            get { return m_StorageFuncProprties; }
            set { m_StorageFuncProprties = value; }
        }

        public EXFILTRATION_RATE ExfiltrationRate
        {
            get { return m_ExfiltrationRate; }
            set { m_ExfiltrationRate = value; }
        }      

        /// <summary>
        /// Rim minus invert, e.g. rim 105.0 and invert 100.0 give 5.0. Nothing prevents a negative
        /// result if rim lies below invert.
        /// </summary>
        public double MaxDepth
        {
            get { return this.RimElevation - this.InvertElevation; }
        }

        /// <summary>
        /// Initial water surface above invert, e.g. IntialWSEL 102.5 with invert 100.0 gives 2.5.
        /// </summary>
        public double InitialDepth
        {
            get { return this.IntialWSEL - this.InvertElevation; }
        }

        #endregion

        #region Private Methods
        private void InitDefaults()
        {
            this.m_StorageType = STORAGENODE_TYPE.FUNCTIONAL;
            this.m_EvaporationLoss = 0;
            this.m_ExfiltrationType = EXFILTRATION_TYPE.NO_EXFILTRATION;
            this.m_ExfiltrationRate = new EXFILTRATION_RATE();
            this.m_ExfilrationAboveElevation = 0.0;            
            // Starts at -1 rather than the 0 a default Int64 would hold.
            this.m_StorageCurveHandle = -1;
            this.m_StorageFuncProprties = new STORAGE_FUNCTIONAL_PROPS();
            this.NodeType = Autodesk.SOLLETRO.Data.NODE_TYPE.STORAGE;
            this.IconID = (short)228;

            // Called on the fields themselves, so the defaults land in place; the new() calls
            // above only zero them first.
            m_ExfiltrationRate.InitDefaults();
            m_StorageFuncProprties.InitDefaults();
        }

        #endregion
    }
}
