using System;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Others
{
    /// <summary>
    /// Class that holds the Storage data. The Storage data can be Depth Area
    /// or Depth Storage. In case of Depth Area the data is represented as the 
    /// Depth-Area "Curve" represented by Vertex Collection.
    /// In case of depth storage it is represented as either pipes, or chambers, or
    /// storage volume data.
    /// </summary>
    public class StorageCurve : Curve
    {
        #region Private Members
        /// <summary>
        /// Data of UnderGround Pipes
        /// </summary>
        private UNDERGROUND_PIPES_DATA  m_UnderGroundPipeData;

        /// <summary>
        /// Data of UnderGround Arch Pipes
        /// </summary>
        private UNDERGROUND_ARCH_PIPE_DATA m_UnderGroundArchPipeData;

        /// <summary>
        /// Data of Storage Chambers
        /// </summary>
        private STORAGE_CHAMBERS_DATA m_StorageChambersData;

        /// <summary>
        /// Data of storage Volume
        /// </summary>
        private STORAGE_VOLUME_DATA m_StorageVolumeData;

        /// <summary>
        /// Holds the Storage Pipe Type.
        /// </summary>
        private STORAGE_PIPE_TYPE m_StoragePipeType;

        /// <summary>
        /// Specifies whether the Storage data is
        /// Depth-Area Data or Depth-Storage data.
        /// </summary>
        private STORAGE_DATA_TYPE m_StorageDataType;
        #endregion Private Members

        #region Constructor
        /// <summary>
        /// Constructor of the StorageCurve class
        /// Inits the pipe data with the default values.
        /// </summary>
        public StorageCurve()
            : base()
        {
            // Curve() has run first. The volume data gets its own vertex store, while
            // StoragePipeType and the chambers Type are not set and keep their enums' zero values.
            m_StorageVolumeData.Data = new VertexIterator();
            // Depth-area is the default, so the vertices held by Curve are the storage data until
            // StorageDataType changes.
            m_StorageDataType = STORAGE_DATA_TYPE.DEPTH_VS_AREA;

            // By default this is one pipe of diameter 3.0 and length 300.0, with no stone fill and
            // no headers.
            m_UnderGroundPipeData.Barrels = 1;
            m_UnderGroundPipeData.Diameter = 3.0;
            m_UnderGroundPipeData.Length = 300.0;
            m_UnderGroundPipeData.DepthIncrement = 0.1;
            m_UnderGroundPipeData.StoneBase = 0.5;
            m_UnderGroundPipeData.AdditionalWidth = 1.0;
            m_UnderGroundPipeData.StoneCover = 0;
            m_UnderGroundPipeData.StoneVoids = 40.0;
            m_UnderGroundPipeData.IsIncludeHeaders = false;
            m_UnderGroundPipeData.IsStoneFill = false;

            // Arch pipe defaults mirror the pipe ones, with a 6.0 span and a 3.0 rise in place of
            // a diameter.
            m_UnderGroundArchPipeData.Barrels = 1;

            m_StorageChambersData.NumChambers = 1;
            m_UnderGroundArchPipeData.Span = 6.0;
            m_UnderGroundArchPipeData.Rise = 3.0;
            m_UnderGroundArchPipeData.Length = 300.0;
            m_UnderGroundArchPipeData.DepthIncrement = 0.1;
            m_UnderGroundArchPipeData.StoneBase = 0.5;
            m_UnderGroundArchPipeData.AdditionalWidth = 1.0;
            m_UnderGroundArchPipeData.StoneCover = 0;
            m_UnderGroundArchPipeData.StoneVoids = 40.0;
            m_UnderGroundArchPipeData.IsIncludeHeaders = false;
            m_UnderGroundArchPipeData.IsStoneFill = false;

            // Chambers share the stone values but default to a Length of 1.0, not 300.0.
            m_StorageChambersData.NumChambers = 1;
            m_StorageChambersData.StoneBase = 0.5;
            m_StorageChambersData.AdditionalWidth = 1.0;
            m_StorageChambersData.StoneCover = 0;
            m_StorageChambersData.StoneVoids = 40.0;
            m_StorageChambersData.IsStoneFill = false;
            m_StorageChambersData.Length = 1.0;
        }
        #endregion Constructor

        #region Public Properties / Methods
        /// <summary>
        /// Underground Pipe Data.
        /// </summary>
        public UNDERGROUND_PIPES_DATA UnderGroundPipeData
        {
            // Getters return a copy of the struct. A direct edit such as
            // UnderGroundPipeData.Barrels = 2 does not compile; read the struct, change the copy
            // and assign it back.
            get
            {
                return m_UnderGroundPipeData;
            }
            set
            {
                m_UnderGroundPipeData = value;
            }
        }

        /// <summary>
        /// Underground Arch Pipe Data.
        /// </summary>
        public UNDERGROUND_ARCH_PIPE_DATA UnderGroundArchPipeData
        {
            get
            {
                return m_UnderGroundArchPipeData;
            }
            set
            {
                m_UnderGroundArchPipeData = value;
            }
        }

        /// <summary>
        /// Storage Chambers Data.
        /// </summary>
        public STORAGE_CHAMBERS_DATA StorageChambersData
        {
            get
            {
                return m_StorageChambersData;
            }
            set
            {
                m_StorageChambersData = value;
            }
        }

        /// <summary>
        /// Storage Volume Data.
        /// </summary>
        public STORAGE_VOLUME_DATA StorageVolumeData
        {
            get
            {
                return m_StorageVolumeData;
            }
            set
            {
                m_StorageVolumeData = value;
            }
        }

        /// <summary>
        /// Property for Storage pipe type.
        /// </summary>
        public STORAGE_PIPE_TYPE StoragePipeType
        {
            get
            {
                return m_StoragePipeType;
            }
            set
            {
                m_StoragePipeType = value; 
            }
        }

        /// <summary>
        /// Property for Storage Data Type.
        /// </summary>
        public STORAGE_DATA_TYPE StorageDataType
        {
            get
            {
                return m_StorageDataType;
            }
            set
            {
                m_StorageDataType = value;
            }
        }
        #endregion
    }
}
