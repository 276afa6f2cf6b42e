using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.SOLLETRO.SSA.Data
{
    /// <summary>
    /// Properties of selected pipe size 
    /// </summary>
    public struct PIPE_SIZES_OPTIONS
    {
        /// <summary>
        /// Index of selected Pipe Size
        /// </summary>
        public int Index;
        /// <summary>
        /// Diameter of selected pipe sizes
        /// </summary>
        public double Diameter;
        /// <summary>
        /// Whether selected Pipe Size has been used or not.
        /// </summary>
        public bool IsUsed;

        /// <summary>
        /// Inits the defaults.
        /// </summary>
        public void InitDefaults()
        {
            // Same values as default(PIPE_SIZES_OPTIONS), so it can reset an instance already in
            // use.
            this.Index = 0;
            this.Diameter = 0;
            this.IsUsed = false;
        }

        /// <summary>
        /// copy the provided PIPE_SIZES_OPTIONS
        /// </summary>
        /// <param name="PipeSizeOption">provided PIPE_SIZES_OPTIONS object to copy</param>
        public void CopyProperties(PIPE_SIZES_OPTIONS PipeSizeOption)
        {
            // This is a struct, so the method changes only the instance it runs on. Called on an
            // element read through a List indexer, it alters a temporary copy and the list keeps
            // its old value.
            this.Index = PipeSizeOption.Index;
            this.Diameter = PipeSizeOption.Diameter;
            this.IsUsed = PipeSizeOption.IsUsed;
        }
    }



    /// <summary>
    /// Pipe Size Option dialog settings and predefined Settings
    /// </summary>
    public class UKOptions
    {
        #region Local Data Members

        /// <summary>
        /// Return Period at Nodes.
        /// </summary>
        private int m_SurchargingReturnPeriod;

        /// <summary>
        /// TopNode Handle
        /// </summary>
        private long m_TopNodeHandle;

        /// <summary>
        ///  Whether "Pipe Sizing" check is selected or not.
        /// </summary>
        private bool m_IsPipeSizing;

        /// <summary>
        /// Depth of Node to get Checked
        /// </summary>
        private int m_SizingMaxDepth;

        /// <summary>
        /// Minimum Velocity of Node
        /// </summary>
        private double m_SizingMinVelocity;

        /// <summary>
        /// Whether user wants to resize all the pipes.
        /// </summary>
        private bool m_IsResizeAllPipes;

        /// <summary>
        /// List of available pipe sizes
        /// </summary>
        private List<PIPE_SIZES_OPTIONS> m_AvailablePipeSizeOptions;

        /// <summary>
        ///Whether Maximum Pressure at Nodes or not.
        /// </summary>
        private bool m_IsSurchargingAnalysis;

        /// <summary>
        /// Pipe Sizing Return Period.
        /// </summary>
        private int m_SizingReturnPeriod;

        /// <summary>
        /// Backing field for GeographicalLoction; the name is spelt the same as the property that
        /// exposes it.
        /// </summary>
        private UK_GEO_LOCATION m_GeographicalLoction;

        /// <summary>
        /// Postal Code
        /// </summary>
        private string m_PostalCode;

        /// <summary>
        /// Town or City
        /// </summary>
        private string m_Town;

        /// <summary>
        /// SAAR Value
        /// </summary>
        private double m_SAAR;

        /// <summary>
        /// WRAP Value
        /// </summary>
        private double m_WRAP;

        /// <summary>
        /// 1H Storm Intensity
        /// </summary>
        private double m_HourIntensity;

        /// <summary>
        /// Ratio Index
        /// </summary>
        private double m_rRatio;

        /// <summary>
        /// Time of Entry.
        /// </summary>
        private double m_TimeOfEntry;

        /// <summary>
        /// Volumetric Surface
        /// </summary>
        private double m_VolRunoffCoeff;

        /// <summary>
        /// Maximum Rainfall Rate
        /// </summary>
        private double m_MaxRainfallRate;

        /// <summary>
        /// Sand Roughness
        /// </summary>
        private double m_SandRoughness;

        /// <summary>
        /// Impervious Area
        /// </summary>
        private double m_ImperviousArea;

        /// <summary>
        /// Type of Rainfall Profile
        /// </summary>
        private UK_RAINFALL_PROFILE m_RainfallProfile;

        /// <summary>
        /// Whether ARF button is checked or not
        /// </summary>
        private bool m_IsARF;

        /// <summary>
        /// Whether 'SAAR' field has been selected or not.
        /// </summary>
        private bool m_IsSAAR;

        /// <summary>
        /// Whether 'WRAP' field has been selected or not.
        /// </summary>
        private bool m_IsWRAP;

        /// <summary>
        /// Whether 'M5_60' field has been selected or not.
        /// </summary>
        private bool m_IsM5_60;

        /// <summary>
        /// Whether 'R' radio button has been selected or not.
        /// </summary>
        private bool m_IsRRatio;

        /// <summary>
        /// Whether 'Postal Code' radio button has been selected or not.
        /// </summary>
        private bool m_IsPostalCode;

        /// <summary>
        /// Whether 'Town or City' radio button has been selected or not.
        /// </summary>
        private bool m_IsTownCity;

        /// <summary>
        /// Whether 'Pick from Map' radio button has been selected or not.
        /// </summary>
        private bool m_IsPickFromMap;
        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public UKOptions()
        {
            // Starting values are read from ProjectINI when the object is built; value-type fields
            // do not follow later changes there.
            InitDefaults();    
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="ObjToCopy">Object to copy.</param>
        public UKOptions(UKOptions ObjToCopy)
        {
            // This constructor does not call InitDefaults, so any field added to the class must
            // also be copied here or copies keep its type default. The list is rebuilt, and
            // because PIPE_SIZES_OPTIONS is a struct the copy holds its own element values, so
            // edits on either side stay separate. A null source list throws ArgumentNullException.
            m_AvailablePipeSizeOptions = new List<PIPE_SIZES_OPTIONS>(ObjToCopy.AvailablePipeSizeOptions);
            this.m_RainfallProfile = ObjToCopy.RainfallProfile;
            this.m_GeographicalLoction = ObjToCopy.GeographicalLoction;
            this.m_SizingMaxDepth = ObjToCopy.SizingMaxDepth;
            this.m_SurchargingReturnPeriod = ObjToCopy.SurchargingReturnPeriod;
            this.m_SizingReturnPeriod = ObjToCopy.SizingReturnPeriod;
            this.m_TopNodeHandle = ObjToCopy.TopNodeHandle;
            this.m_SizingMinVelocity = ObjToCopy.SizingMinVelocity;
            this.m_SAAR = ObjToCopy.SAAR;
            this.m_WRAP = ObjToCopy.WRAP;
            this.m_HourIntensity = ObjToCopy.HourIntensity;
            this.m_rRatio = ObjToCopy.RRatio;
            this.m_TimeOfEntry = ObjToCopy.TimeOfEntry;
            this.m_VolRunoffCoeff = ObjToCopy.VolRunoffCoeff;
            this.m_MaxRainfallRate = ObjToCopy.MaxRainfallRate;
            this.m_SandRoughness = ObjToCopy.SandRoughness;
            this.m_ImperviousArea = ObjToCopy.ImperviousArea;
            this.m_IsPipeSizing = ObjToCopy.IsPipeSizing;
            this.m_IsResizeAllPipes = ObjToCopy.IsResizeAllPipes;
            this.m_IsSurchargingAnalysis = ObjToCopy.IsSurchargingAnalysis;
            this.m_IsARF = ObjToCopy.IsARF;
            // Strings are immutable, so sharing these references between source and copy is
            // enough.
            this.m_PostalCode = ObjToCopy.PostalCode;
            this.m_Town = ObjToCopy.Town;
            this.m_IsSAAR = ObjToCopy.IsSAAR;
            this.m_IsWRAP = ObjToCopy.IsWRAP;
            this.m_IsM5_60 = ObjToCopy.IsM5_60;
            this.m_IsRRatio = ObjToCopy.IsRRatio;
            this.m_IsPostalCode = ObjToCopy.IsPostalCode;
            this.m_IsTownCity = ObjToCopy.IsTownCity;
            this.m_IsPickFromMap = ObjToCopy.IsPickFromMap;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Whether 'M5_60' field has been selected or not.
        /// </summary>
        public bool IsM5_60
        {
            get { return m_IsM5_60; }
            set { m_IsM5_60 = value; }
        }
        /// <summary>
        ///Whether 'WRAP' field has been selected or not. 
        /// </summary>
        public bool IsWRAP
        {
            get { return m_IsWRAP; }
            set { m_IsWRAP = value; }
        }
        /// <summary>
        /// Whether 'SAAR' field has been selected or not.
        /// </summary>
        public bool IsSAAR
        {
            get { return m_IsSAAR; }
            set { m_IsSAAR = value; }
        }
        /// <summary>
        /// Whether 'Town or City' radio button has been selected or not.
        /// </summary>
        public bool IsTownCity
        {
            get { return m_IsTownCity; }
            set { m_IsTownCity = value; }
        }
        /// <summary>
        /// Whether 'R' radio button has been selected or not.
        /// </summary>
        public bool IsRRatio
        {
            get { return m_IsRRatio; }
            set { m_IsRRatio = value; }
        }
        /// <summary>
        /// Whether 'Postal Code' radio button has been selected or not.
        /// </summary>
        public bool IsPostalCode
        {
            get { return m_IsPostalCode; }
            set { m_IsPostalCode = value; }
        }
        /// <summary>
        /// Whether 'Pick from Map' radio button has been selected or not.
        /// </summary>
        public bool IsPickFromMap
        {
            get { return m_IsPickFromMap; }
            set { m_IsPickFromMap = value; }
        }

        /// <summary>
        /// Return Period at Nodes
        /// </summary>
        public int SurchargingReturnPeriod
        {
            get { return m_SurchargingReturnPeriod; }
            set { m_SurchargingReturnPeriod = value; }
        }
        /// <summary>
        /// TopNode Handle
        /// </summary>
        public long TopNodeHandle
        {
            get { return m_TopNodeHandle; }
            set { m_TopNodeHandle = value; }
        }
        /// <summary>
        ///Whether "Pipe Sizing" check is selected or not.
        /// </summary>
        public bool IsPipeSizing
        {
            get { return m_IsPipeSizing; }
            set { m_IsPipeSizing = value; }
        }
        /// <summary>
        /// Depth of Node to get Checked
        /// </summary>
        public int SizingMaxDepth
        {
            get { return m_SizingMaxDepth; }
            set { m_SizingMaxDepth = value; }
        }
        /// <summary>
        /// Minimum Velocity of Node
        /// </summary>
        public double SizingMinVelocity
        {
            get { return m_SizingMinVelocity; }
            set { m_SizingMinVelocity = value; }
        }
        /// <summary>
        /// Whether user wants to resize all the pipes.
        /// </summary>
        public bool IsResizeAllPipes
        {
            get { return m_IsResizeAllPipes; }
            set { m_IsResizeAllPipes = value; }
        }

        /// <summary>
        /// List of available pipe sizes
        /// </summary>
        public List<PIPE_SIZES_OPTIONS> AvailablePipeSizeOptions
        {
            // Returns the stored list itself, so callers that add, remove or replace elements
            // change this object's pipe sizes directly.
            get { return m_AvailablePipeSizeOptions; }
            // Any list is accepted, including null; a copy later constructed from this object then
            // throws.
            set { m_AvailablePipeSizeOptions = value; }
        }
        /// <summary>
        ///Whether Maximum Pressure at Nodes or not.
        /// </summary>
        public bool IsSurchargingAnalysis
        {
            get { return m_IsSurchargingAnalysis; }
            set { m_IsSurchargingAnalysis = value; }
        }
        /// <summary>
        /// Pipe Sizing Return Period.
        /// </summary>
        public int SizingReturnPeriod
        {
            get { return m_SizingReturnPeriod; }
            set { m_SizingReturnPeriod = value; }
        }
        /// <summary>
        /// UK Rainfall Geographical Location
        /// </summary>
        public UK_GEO_LOCATION GeographicalLoction
        {
            get { return m_GeographicalLoction; }
            set { m_GeographicalLoction = value; }
        }
        /// <summary>
        /// Postal Code
        /// </summary>
        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }
        /// <summary>
        /// Town or City
        /// </summary>
        public string Town
        {
            get { return m_Town; }
            set { m_Town = value; }
        }
        /// <summary>
        /// SAAR Value
        /// </summary>
        public double SAAR
        {
            get { return m_SAAR; }
            set { m_SAAR = value; }
        }
        /// <summary>
        /// WRAP Value
        /// </summary>
        public double WRAP
        {
            get { return m_WRAP; }
            set { m_WRAP = value; }
        }
        /// <summary>
        /// 1H Storm Intensity
        /// </summary>
        public double HourIntensity
        {
            get { return m_HourIntensity; }
            set { m_HourIntensity = value; }
        }
        /// <summary>
        /// Ratio Index
        /// </summary>
        public double RRatio
        {
            get { return m_rRatio; }
            set { m_rRatio = value; }
        }
        /// <summary>
        /// Time of Entry.
        /// </summary>
        public double TimeOfEntry
        {
            get { return m_TimeOfEntry; }
            set { m_TimeOfEntry = value; }
        }
        /// <summary>
        /// Volumetric Surface
        /// </summary>
        public double VolRunoffCoeff
        {
            get { return m_VolRunoffCoeff; }
            set { m_VolRunoffCoeff = value; }
        }
        /// <summary>
        /// Maximum Rainfall Rate
        /// </summary>
        public double MaxRainfallRate
        {
            get { return m_MaxRainfallRate; }
            set { m_MaxRainfallRate = value; }
        }
        /// <summary>
        /// Sand Roughness
        /// </summary>
        public double SandRoughness
        {
            get { return m_SandRoughness; }
            set { m_SandRoughness = value; }
        }
        /// <summary>
        /// Impervious Area
        /// </summary>
        public double ImperviousArea
        {
            get { return m_ImperviousArea; }
            set { m_ImperviousArea = value; }
        }
        /// <summary>
        /// Type of Rainfall Profile
        /// </summary>
        public UK_RAINFALL_PROFILE RainfallProfile
        {
            get { return m_RainfallProfile; }
            set { m_RainfallProfile = value; }
        }
        /// <summary>
        /// Whether ARF button is checked or not
        /// </summary>
        public bool IsARF
        {
            get { return m_IsARF; }
            set { m_IsARF = value; }
        }
        #endregion
        /// <summary>
        /// Provides the Predefined Settings.
        /// </summary>
        private void InitDefaults()
        {
            
            // The list returned by ProjectINI is stored without copying here, whereas the copy
            // constructor builds a new list.
            m_AvailablePipeSizeOptions = ProjectINI.AvailablePipeSizeOptions; 
            m_RainfallProfile = ProjectINI.RainfallProfile;
            m_GeographicalLoction = ProjectINI.GeographicalLoction;
            m_SizingMaxDepth = ProjectINI.SizingMaxDepth;
            m_SurchargingReturnPeriod = ProjectINI.SurchargingReturnPeriod;
            // Set from a literal rather than read from ProjectINI, so project settings never
            // change this starting value.
            m_SizingReturnPeriod = 2;
            // -1 means no top node chosen yet.
            m_TopNodeHandle = -1;
            m_SizingMinVelocity = ProjectINI.SizingMinVelocity;
            m_SAAR = ProjectINI.SAAR;
            m_WRAP = ProjectINI.WRAP;
            m_HourIntensity = ProjectINI.HourIntensity;
            m_rRatio = ProjectINI.RRatio;
            m_TimeOfEntry = ProjectINI.TimeOfEntry;
            m_VolRunoffCoeff = ProjectINI.VolRunoffCoeff;
            m_MaxRainfallRate = ProjectINI.MaxRainfallRate;
            m_SandRoughness = ProjectINI.SandRoughness;
            m_ImperviousArea = ProjectINI.ImperviousArea;
            m_IsPipeSizing = ProjectINI.IsPipeSizing;
            // Resizing every pipe is always off in a new object and must be switched on
            // explicitly.
            m_IsResizeAllPipes = false;
            m_IsSurchargingAnalysis = ProjectINI.IsSurchargingAnalysis;
            m_IsARF = ProjectINI.IsARF;
            // The field-selection flags all start cleared, and none of them is read from
            // ProjectINI.
            m_IsSAAR = false;
            m_IsWRAP = false;
            m_IsM5_60 = false;
            m_IsRRatio = false;
            m_IsPostalCode = false;
            m_IsTownCity = false;
            // Picking from the map is the starting location source, with postal code and town
            // cleared. The setters do not enforce that only one of these three is true, so a
            // caller setting one must clear the others.
            m_IsPickFromMap = true;
            // Postal code and town text are still loaded from ProjectINI although neither of their
            // options starts selected.
            m_PostalCode = ProjectINI.PostalCode;
            m_Town = ProjectINI.Town;
        }
    }
}
