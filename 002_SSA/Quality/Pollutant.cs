/*
 * Describes one water-quality pollutant: its mass unit, its rain, groundwater and IIConcentration
 * values, a decay coefficient, a snow-only flag, and an optional co-pollutant given by handle and
 * fraction. A new instance gets its starting values from InitDefaults. The copy constructor and
 * Clone both produce independent objects that also carry the SOLLETROObject base data, and Clone
 * keeps the source's EntityHandle.
 */
using System;

using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Quality
{
    public class Pollutant : SOLLETROObject, ICloneable
    {
        #region Members

        private MASS_UNITS m_MassUnit;
        private double m_RainConcentration;
        private double m_GWConcentration;
        private double m_IIConcentration;
        private double m_DecayCoefficient;
        private bool m_SnowOnly;
        private long m_CoPollutantHandle;
        private double m_CoFraction;
        private string m_Description;

        #endregion


        /// <summary>
        /// Every field is set through InitDefaults, so a new pollutant has zero concentrations,
        /// SnowOnly false and a co-pollutant handle of -1.
        /// </summary>
        public Pollutant()
        {
            InitDefaults();
        }

        /// <summary>
        /// The SOLLETROObject copy constructor supplies the base data, and the fields here are read
        /// through the source's public properties.
        /// </summary>
        public Pollutant(Pollutant ObjToCopy)
            : base(ObjToCopy)
        {
            m_MassUnit = ObjToCopy.MassUnit;
            m_RainConcentration = ObjToCopy.RainConcentration;
            m_GWConcentration = ObjToCopy.GWConcentration;
            m_IIConcentration = ObjToCopy.IIConcentration;
            m_DecayCoefficient = ObjToCopy.DecayCoefficient;
            m_SnowOnly = ObjToCopy.SnowOnly;
            m_CoPollutantHandle = ObjToCopy.CoPollutantHandle;
            m_CoFraction = ObjToCopy.CoFraction;
            m_Description = ObjToCopy.Description;
        }

        public string Description 
        {
            get { return m_Description; }
            set { m_Description = value; } 
        }

        public MASS_UNITS MassUnit
        {
            get { return m_MassUnit; }
            set { m_MassUnit = value; }
        }

        public double RainConcentration
        {
            get { return m_RainConcentration; }
            set { m_RainConcentration = value; }
        }

        public double GWConcentration
        {
            get { return m_GWConcentration; }
            set { m_GWConcentration = value; }
        }


        public double IIConcentration
        {
            get { return m_IIConcentration; }
            set { m_IIConcentration = value; }
        }

        public double DecayCoefficient
        {
            get { return m_DecayCoefficient; }
            set { m_DecayCoefficient = value; }
        }

        public bool SnowOnly
        {
            get { return m_SnowOnly; }
            set { m_SnowOnly = value; }
        }

        public long CoPollutantHandle
        {
            get { return m_CoPollutantHandle; }
            set { m_CoPollutantHandle = value; }
        }

        public double CoFraction
        {
            get { return m_CoFraction; }
            set { m_CoFraction = value; }
        }

        private void InitDefaults()
        {
            m_MassUnit = MASS_UNITS.MG_BY_L;
            m_RainConcentration = 0.0;
            m_GWConcentration = 0.0;
            m_IIConcentration = 0.0;
            m_DecayCoefficient = 0.0;
            m_SnowOnly = false;
            // The co-pollutant handle starts at -1, and CoFraction stays 0 alongside it.
            m_CoPollutantHandle = -1;
            m_CoFraction = 0.0;
            m_Description = string.Empty;

        }





        #region ICloneable Members

        /// <summary>
        /// Starts from a default-initialized pollutant, then applies the base CopyProperties and
        /// sets EntityHandle explicitly, so the clone keeps the source's handle. The pollutant
        /// fields are then written straight to the clone's backing fields. The result is typed
        /// object, so callers cast it back to Pollutant.
        /// </summary>
        public object Clone()
        {
            Pollutant CloneObj = new Pollutant();
            CloneObj.CopyProperties(this);
            CloneObj.EntityHandle = this.EntityHandle;
            CloneObj.m_Description = this.Description;
            CloneObj.m_MassUnit = this.MassUnit;
            CloneObj.m_RainConcentration = this.RainConcentration;
            CloneObj.m_GWConcentration = this.GWConcentration;
            CloneObj.m_IIConcentration = this.IIConcentration;
            CloneObj.m_DecayCoefficient = this.DecayCoefficient;
            CloneObj.m_SnowOnly = this.SnowOnly;
            CloneObj.m_CoPollutantHandle = this.CoPollutantHandle;
            CloneObj.m_CoFraction = this.CoFraction;
            return CloneObj;
        }

        #endregion
    }
}
