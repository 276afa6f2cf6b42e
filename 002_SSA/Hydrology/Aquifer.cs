/*
 * Stores the soil and groundwater parameters of one aquifer as twelve double values, each exposed
 * through a plain get/set property with no range checks. The default constructor zeroes every
 * value, and the copy constructor and Clone each produce a separate copy. The copy constructor
 * passes base-class state to the base copy constructor. Clone instead starts from a new default
 * object, calls CopyProperties and then sets EntityHandle explicitly, so the clone keeps the
 * source's handle.
 */
using System;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    //Represents the soil aquifer data.
    public class Aquifer : SOLLETROObject, ICloneable
    {
        /// <summary>
        /// Backing fields for the properties below; none is validated, so negative or out-of-range
        /// values are stored as given.
        /// </summary>
        private Double m_Porosity;
        private Double m_WiltingPoint;
        private Double m_FieldCapacity;
        private Double m_Conductivity;
        private Double m_ConductivitySlope;
        private Double m_TensionSlope;
        private Double m_UpperEvapoFraction;
        private Double m_LowerEvapDepth;
        private Double m_LowerGWLoss;
        private Double m_BottomElevation;
        private Double m_WaterTableElev;
        private Double m_UnsaturatedMoisture;

        #region Constructors
        //Initialize variables to default values.
        public Aquifer()
        {
            // Every parameter starts at 0.0 until a caller sets it.
            InitDefaults();
        }
        //constructor to clone values from existing object
        public Aquifer(Aquifer ObjToCopy)
            : base(ObjToCopy)
        {
            // Base state is copied first by the base constructor. The twelve fields are then read
            // through the source's public properties, which return the stored values unchanged.
            this.m_Porosity = ObjToCopy.Porosity;
            this.m_WiltingPoint = ObjToCopy.WiltingPoint;
            this.m_FieldCapacity = ObjToCopy.FieldCapacity;
            this.m_Conductivity = ObjToCopy.Conductivity;
            this.m_ConductivitySlope = ObjToCopy.ConductivitySlope;
            this.m_TensionSlope = ObjToCopy.TensionSlope;
            this.m_UpperEvapoFraction = ObjToCopy.UpperEvaporationFraction;
            this.m_LowerEvapDepth = ObjToCopy.LowerEvapDepth;
            this.m_LowerGWLoss = ObjToCopy.LowerGWLoss;
            this.m_BottomElevation = ObjToCopy.BottomElevation;
            this.m_WaterTableElev = ObjToCopy.WaterTableElev;
            this.m_UnsaturatedMoisture = ObjToCopy.UnsaturatedMoisture;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Porosity for each layer
        /// </summary>
        public Double Porosity
        {
            // Per-layer soil values such as porosity, wilting point and field capacity are plain
            // doubles; nothing here enforces any ordering between them.
            get { return this.m_Porosity; }
            set { this.m_Porosity = value; }
        }

        /// <summary>
        /// Wilting point for each layer
        /// </summary>
        public Double WiltingPoint
        {
            get { return this.m_WiltingPoint; }
            set { this.m_WiltingPoint = value; }
        }


        /// <summary>
        /// Filed capacity for each layer
        /// </summary>
        public Double FieldCapacity
        {
            get { return this.m_FieldCapacity; }
            set { this.m_FieldCapacity = value; }
        }
        /// <summary>
        /// Conductivity for each layer
        /// </summary>
        public Double Conductivity
        {
            get { return this.m_Conductivity; }
            set { this.m_Conductivity = value; }
        }

        /// <summary>
        /// Conductivity slope for each layer
        /// </summary>
        public Double ConductivitySlope
        {
            get { return this.m_ConductivitySlope; }
            set { this.m_ConductivitySlope = value; }
        }

        /// <summary>
        /// Tension slope for each layer
        /// </summary>
        public Double TensionSlope
        {
            get { return this.m_TensionSlope; }
            set { this.m_TensionSlope = value; }
        }

        /// <summary>
        /// Upper evaporation fraction
        /// </summary>
        public Double UpperEvaporationFraction
        {
            get { return this.m_UpperEvapoFraction; }
            set { this.m_UpperEvapoFraction = value; }
        }
        /// <summary>
        /// Lower evaporation depth
        /// </summary>
        public Double LowerEvapDepth
        {
            get { return this.m_LowerEvapDepth; }
            set { this.m_LowerEvapDepth = value; }
        }

        /// <summary>
        /// Lower groundwater loss
        /// </summary>
        public Double LowerGWLoss
        {
            get { return this.m_LowerGWLoss; }
            set { this.m_LowerGWLoss = value; }
        }

        /// <summary>
        /// Bottom elevation
        /// </summary>
        public Double BottomElevation
        {
            get { return this.m_BottomElevation; }
            set { this.m_BottomElevation = value; }
        }

        /// <summary>
        /// Water Table elevation
        /// </summary>
        public Double WaterTableElev
        {
            get { return this.m_WaterTableElev; }
            set { this.m_WaterTableElev = value; }
        }
        /// <summary>
        /// UnsaturatedMoisture
        /// </summary>
        public Double UnsaturatedMoisture
        {
            get { return this.m_UnsaturatedMoisture; }
            set { this.m_UnsaturatedMoisture = value; }
        }


        #endregion

        #region Private functions

        /// <summary>
        /// Called only by the default constructor. Clone depends on it indirectly because it starts
        /// from new Aquifer() before overwriting every field.
        /// </summary>
        private void InitDefaults()
        {
            this.m_Porosity = 0.0;
            this.m_WiltingPoint = 0.0;
            this.m_FieldCapacity = 0.0;
            this.m_Conductivity = 0.0;
            this.m_ConductivitySlope = 0.0;
            this.m_TensionSlope = 0.0;
            this.m_UpperEvapoFraction = 0.0;
            this.m_LowerEvapDepth = 0.0;
            this.m_LowerGWLoss = 0.0;
            this.m_BottomElevation = 0.0;
            this.m_WaterTableElev = 0.0;
            this.m_UnsaturatedMoisture = 0.0;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns the new Aquifer typed as object, so callers cast it back; the copied doubles are
        /// value types and are independent of the source afterwards.
        /// </summary>
        public object Clone()
        {
            Aquifer aq = new Aquifer();

            // Base-class properties are copied first, and EntityHandle is then assigned directly.
            // Both objects therefore carry one handle, so Aquifers.GetAquifer by handle and the
            // handle check in Aquifers.IsDuplicateID treat them as the same entity.
            aq.CopyProperties(this);
            aq.EntityHandle = this.EntityHandle;

            // Values are read from the backing fields rather than the properties; because the
            // getters only return those fields, the result is the same.
            aq.Porosity = this.m_Porosity;
            aq.WiltingPoint = this.m_WiltingPoint;
            aq.FieldCapacity = this.m_FieldCapacity;
            aq.Conductivity = this.m_Conductivity;
            aq.ConductivitySlope = this.m_ConductivitySlope;
            aq.TensionSlope = this.m_TensionSlope;
            aq.UpperEvaporationFraction = this.m_UpperEvapoFraction;
            aq.LowerEvapDepth = this.m_LowerEvapDepth;
            aq.LowerGWLoss = this.m_LowerGWLoss;
            aq.BottomElevation = this.m_BottomElevation;
            aq.WaterTableElev = this.m_WaterTableElev;
            aq.UnsaturatedMoisture = this.m_UnsaturatedMoisture;
            return aq;
        }

        #endregion
    }
}
