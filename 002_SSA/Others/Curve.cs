using System;

using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Others
{
    /// <summary>
    /// Reference class to other SSA Obj Types
    /// </summary>
    public class Curve : SOLLETROObject, ICloneable
    {
        private string m_Description;                   // Curve description text
        private CURVE_TYPE m_Type;                      // Curve type: STORAGE
        private VertexIterator m_Data;                  // SInce data gets referenced make sure it is stored as a new object
        private double m_InitialData;                   // Initial data value

        // ==================================================================
        // Constructors 
        // ==================================================================
        public Curve()
        {
            InitDefaults();
        }

        public Curve(Curve ObjToCopy)
            : base(ObjToCopy)
        {
            m_Description = ObjToCopy.Description;
            m_Type = ObjToCopy.CurveType;
            m_InitialData = ObjToCopy.InitialData;

            // Copy the curve vertices into a new iterator
            m_Data = new VertexIterator(ObjToCopy.m_Data);
        }

        // ==================================================================
        // Properties
        // ==================================================================

        /// <summary>
        /// gets or sets the curve's description
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// get or sets the curve type
        /// </summary>
        public CURVE_TYPE CurveType
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// gets or sets the curve's data
        /// </summary>
        public VertexIterator CurveData
        {
            // The setter stores the given iterator itself. Callers that need a separate copy pass
            // a new VertexIterator, as Clone does.
            get { return m_Data; }
            set { m_Data = value; }
        }

        public double InitialData
        {
            set { m_InitialData = value; }
            get { return m_InitialData; }
        }

        // ==================================================================
        // Private Members 
        // ==================================================================

        /// <summary>
        /// initializes class members
        /// </summary>
        private void InitDefaults()
        {
            // local copies of member layer properties
            m_Description = string.Empty;
            // A new curve is a storage curve until CurveType is set.
            m_Type = CURVE_TYPE.STORAGE;
            m_Data = new VertexIterator();
            m_InitialData = 0.0;
        }

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone keeps the runtime type, so a CCSCurve or StorageCurve clones as itself
        /// with its own value fields copied.
        /// </summary>
        public object Clone()
        {
            Curve cPtr = (Curve)this.MemberwiseClone();

            //make sure to copy all of the properties
            cPtr.CopyProperties(this);
            // This is set after CopyProperties, so the clone ends up with the source handle
            // whatever CopyProperties assigned.
            cPtr.EntityHandle = EntityHandle;

            cPtr.Description = this.Description;
            cPtr.CurveType = this.CurveType;
            cPtr.InitialData = this.InitialData;
            // MemberwiseClone left the clone holding this curve's iterator, so a new
            // VertexIterator is put in its place.
            cPtr.CurveData = new VertexIterator(m_Data); 

            return cPtr;
        }
        
        #endregion
    }
}
