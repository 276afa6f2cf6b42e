using System;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links
{
    /// <summary>
    /// Irregular cross section (transect) of an open channel: station/elevation points,
    /// bank stations and roughness.
    /// </summary>
    public class IrregularXSect : SOLLETROObject, ICloneable
    {
        private string m_Description;
        private VertexIterator m_Data;
        private double m_LeftRoughness;
        private double m_RightRoughness;
        private double m_ChannelRoughness;
        /// <summary>
        /// The bank stations are on the same axis as the XCoor values of Data.
        /// </summary>
        private double m_LeftStation;
        private double m_RightStation;
        private double m_StationsModifier;
        private double m_ElevationsModifier;

        /// <summary>
        /// Default constructor
        /// </summary>
        public IrregularXSect()
        {
            InitDefaults();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public IrregularXSect(IrregularXSect ObjToCopy)
            : base(ObjToCopy)
        {
            this.m_Description = ObjToCopy.Description;
            // A new VertexIterator is built from the source's, so the copy never holds the
            // source's VertexIterator instance itself.
            this.m_Data = new VertexIterator(ObjToCopy.Data);
            this.m_LeftRoughness = ObjToCopy.LeftRoughness;
            this.m_RightRoughness = ObjToCopy.RightRoughness;
            this.m_ChannelRoughness = ObjToCopy.ChannelRoughness;
            this.m_LeftStation = ObjToCopy.LeftStation;
            this.m_RightStation = ObjToCopy.RightStation;
            this.m_StationsModifier = ObjToCopy.StationsModifier;
            this.m_ElevationsModifier = ObjToCopy.ElevationsModifier;
        }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// Gets or sets the station (XCoor) and elevation (YCoor) points of the cross section
        /// </summary>
        public VertexIterator Data
        {
            // The setter stores the given iterator itself and accepts null. Only the copy
            // constructor builds a separate instance.
            get { return m_Data; }
            set { m_Data = value; }
        }

        /// <summary>
        /// Gets or sets the Manning's roughness of the left overbank
        /// </summary>
        public double LeftRoughness
        {
            get { return m_LeftRoughness; }
            set { m_LeftRoughness = value; }
        }

        /// <summary>
        /// Gets or sets the Manning's roughness of the right overbank
        /// </summary>
        public double RightRoughness
        {
            get { return m_RightRoughness; }
            set { m_RightRoughness = value; }
        }

        /// <summary>
        /// Gets or sets the Manning's roughness of the main channel
        /// </summary>
        public double ChannelRoughness
        {
            get { return m_ChannelRoughness; }
            set { m_ChannelRoughness = value; }
        }

        /// <summary>
        /// Gets or sets the station of the left bank
        /// </summary>
        public double LeftStation
        {
            get { return m_LeftStation; }
            set { m_LeftStation = value; }
        }

        /// <summary>
        /// Gets or sets the station of the right bank
        /// </summary>
        public double RightStation
        {
            get { return m_RightStation; }
            set { m_RightStation = value; }
        }

        /// <summary>
        /// Gets or sets the factor by which the stations are multiplied
        /// </summary>
        public double StationsModifier
        {
            get { return m_StationsModifier; }
            set { m_StationsModifier = value; }
        }

        /// <summary>
        /// Gets or sets the value added to the elevations
        /// </summary>
        public double ElevationsModifier
        {
            get { return m_ElevationsModifier; }
            set { m_ElevationsModifier = value; }
        }

        /// <summary>
        /// Every numeric value starts at 0.0, both modifiers included. Data starts as a new
        /// VertexIterator, not null.
        /// </summary>
        private void InitDefaults()
        {
            m_Description = string.Empty;
            m_Data = new VertexIterator();
            m_LeftRoughness = 0.0;
            m_RightRoughness = 0.0;
            m_ChannelRoughness = 0.0;
            m_LeftStation = 0.0;
            m_RightStation = 0.0;
            m_StationsModifier = 0.0;
            m_ElevationsModifier = 0.0;
        }

        #region ICloneable Members

        /// <summary>
        /// Clone goes through the copy constructor, so it builds a new VertexIterator the same way.
        /// Callers get an object and must cast it back to IrregularXSect.
        /// </summary>
        public object Clone()
        {
            return new IrregularXSect(this);
        }

        #endregion
    }
}
