/*
 * Holds the project-wide analysis options and the default values given to new nodes, inlets, links
 * and subbasins. A new ProjectOptions first sets some fixed values and then overwrites most of
 * them from ProjectINI. The copy constructor instead takes every option from another instance.
 * Each of the four defaults structs pairs InitDefaults, which reads from ProjectINI, with
 * CopyProperties, which copies field by field from another instance of the same struct. Because
 * those structs are value types handed out by property getters, changing one means reading a copy,
 * editing it and assigning it back. The computed flags IsAnanlysisEPA, ISTOCApplicable,
 * IsIDFRequired and IsAnanlysisUK read nothing but the hydrology method.
 */
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using System;
using System.Collections.Generic;
using System.Xml.XPath;

namespace Autodesk.SOLLETRO.SSA.Data
{
    /// <summary>
    /// This forms the structure for node defaults
    /// </summary>
    public struct NODE_DEFAULTS
    {
        /// <summary>
        /// Elevation and depth defaults for a new node. A struct made with new holds 0 in all three
        /// fields until InitDefaults fills them from ProjectINI.NODE_DEFAULTS.
        /// </summary>
        public Double InvertElevation;
        public Double StrutureHeight;
        public Double SumpDepth;

        /// <summary>
        /// This method initializes defaults
        /// </summary>
        public void InitDefaults()
        {
            // The values are read from ProjectINI at call time and stored as doubles, so a later
            // change to ProjectINI does not reach a struct that was already filled.
            InvertElevation = ProjectINI.NODE_DEFAULTS.InvertElevation;
            StrutureHeight = ProjectINI.NODE_DEFAULTS.StrutureHeight;
            SumpDepth = ProjectINI.NODE_DEFAULTS.SumpDepth;
        }

        /// <summary>
        /// This method copies the node default properties
        /// </summary>
        /// <param name="NodeDefault"></param>
        public void CopyProperties(NODE_DEFAULTS NodeDefault)
        {
            // The struct holds only double fields, so this field-by-field copy ends in the same
            // state as assigning the whole struct.
            this.InvertElevation = NodeDefault.InvertElevation;
            this.StrutureHeight = NodeDefault.StrutureHeight;
            this.SumpDepth = NodeDefault.SumpDepth;
        }
    }


    /// <summary>
    /// This forms the structure for Links defaults
    /// </summary>
    public struct LINKS_DEFAULTS
    {
        /// <summary>
        /// Default diameter unit, length, pipe shape and Manning roughness for a new link.
        /// </summary>
        public DIAMETER_UNIT DiaUnit;
        public Double Length;
        public PIPE_SHAPE_TYPE GeometryType;
        public Double ManningRoughness;

        /// <summary>
        /// This method initializes links default
        /// </summary>
        public void InitDefaults()
        {
            // Each field is read separately from ProjectINI.LINKS_DEFAULTS. A field added to the
            // struct must also be added here and to CopyProperties, or it keeps its zero value in
            // new and copied options.
            DiaUnit = ProjectINI.LINKS_DEFAULTS.DiaUnit;
            Length = ProjectINI.LINKS_DEFAULTS.Length;
            GeometryType = ProjectINI.LINKS_DEFAULTS.GeometryType;
            ManningRoughness = ProjectINI.LINKS_DEFAULTS.ManningRoughness;
        }

        /// <summary>
        /// This methods copies Links default properties.
        /// </summary>
        /// <param name="LinkDefault"></param>
        public void CopyProperties(LINKS_DEFAULTS LinkDefault)
        {
            // Copies the same four fields that InitDefaults sets, in the same order.
            this.DiaUnit = LinkDefault.DiaUnit;
            this.Length = LinkDefault.Length;
            this.GeometryType = LinkDefault.GeometryType;
            this.ManningRoughness = LinkDefault.ManningRoughness;
        }
    }

    /// <summary>
    /// This forms the structure for Subbasin defaults
    /// </summary>
    public struct SUBBASIN_DEFAULTS
    {
        /// <summary>
        /// Defaults for a new subbasin: area and its unit, equivalent length and slope, the
        /// impervious and pervious values with their roughness and depression depths, and a curve
        /// number and runoff coefficient.
        /// </summary>
        public Double Area;
        public AREA_UNIT AreaUnit;
        public Double EquivalentLength;
        public Double AverageSlope;
        public Double ImperviousArea;
        public Double PerviousArea;
        public Double ImperviousRoughness;
        public Double PerviousRoughness;
        public Double ImperviousDepressionDepth;
        public Double PerviousDepressionDepth;
        public Double ImperviousNoDepression;
        public Double CurveNumber;
        public Double RunoffCoefficient;

        /// <summary>
        /// This method initializes defaults
        /// </summary>
        public void InitDefaults()
        {
            // All thirteen fields come from ProjectINI.SUBBASIN_DEFAULTS. AreaUnit is assigned out
            // of declaration order, which has no effect because each read is independent of the
            // others.
            Area = ProjectINI.SUBBASIN_DEFAULTS.Area;
            EquivalentLength = ProjectINI.SUBBASIN_DEFAULTS.EquivalentLength;
            AverageSlope = ProjectINI.SUBBASIN_DEFAULTS.AverageSlope;
            ImperviousArea = ProjectINI.SUBBASIN_DEFAULTS.ImperviousArea;
            PerviousArea = ProjectINI.SUBBASIN_DEFAULTS.PerviousArea;
            ImperviousRoughness = ProjectINI.SUBBASIN_DEFAULTS.ImperviousRoughness;
            PerviousRoughness = ProjectINI.SUBBASIN_DEFAULTS.PerviousRoughness;
            ImperviousDepressionDepth = ProjectINI.SUBBASIN_DEFAULTS.ImperviousDepressionDepth;
            PerviousDepressionDepth = ProjectINI.SUBBASIN_DEFAULTS.PerviousDepressionDepth;
            ImperviousNoDepression = ProjectINI.SUBBASIN_DEFAULTS.ImperviousNoDepression;
            AreaUnit = ProjectINI.SUBBASIN_DEFAULTS.AreaUnit;
            CurveNumber = ProjectINI.SUBBASIN_DEFAULTS.CurveNumber;
            RunoffCoefficient = ProjectINI.SUBBASIN_DEFAULTS.RunoffCoefficient;
        }

        /// <summary>
        /// This method copies the Subbasin defaults properties.
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public void CopyProperties(SUBBASIN_DEFAULTS ObjToCopy)
        {
            // Copies the same thirteen fields. CopyProjectOptions starts from new
            // SUBBASIN_DEFAULTS before calling this, so a field left out here would be 0 in a
            // copied ProjectOptions.
            this.Area = ObjToCopy.Area;
            this.EquivalentLength = ObjToCopy.EquivalentLength;
            this.AverageSlope = ObjToCopy.AverageSlope;
            this.ImperviousArea = ObjToCopy.ImperviousArea;
            this.PerviousArea = ObjToCopy.PerviousArea;
            this.ImperviousRoughness = ObjToCopy.ImperviousRoughness;
            this.PerviousRoughness = ObjToCopy.PerviousRoughness;
            this.ImperviousDepressionDepth = ObjToCopy.ImperviousDepressionDepth;
            this.PerviousDepressionDepth = ObjToCopy.PerviousDepressionDepth;
            this.ImperviousNoDepression = ObjToCopy.ImperviousNoDepression;
            this.AreaUnit = ObjToCopy.AreaUnit;
            this.CurveNumber = ObjToCopy.CurveNumber;
            this.RunoffCoefficient = ObjToCopy.RunoffCoefficient;
        }
    }

    /// <summary>
    /// This forms the structure for Inlet defaults
    /// </summary>
    public struct INLET_DEFAULTS
    {
        /// <summary>
        /// Defaults for a new inlet: the same elevation, height and sump values as NODE_DEFAULTS,
        /// plus GutterSpreadWarning.
        /// </summary>
        public Double InvertElevation;
        public Double GutterSpreadWarning;
        public Double StructureHeight;
        public Double SumpDepth;

        /// <summary>
        /// This methods initializes Inlet defaults
        /// </summary>
        public void InitDefaults()
        {
            // Read from ProjectINI.INLET_DEFAULTS rather than NODE_DEFAULTS, so inlets and plain
            // nodes can start with different elevations, heights and sump depths.
            InvertElevation = ProjectINI.INLET_DEFAULTS.InvertElevation;
            GutterSpreadWarning = ProjectINI.INLET_DEFAULTS.GutterSpreadWarning;
            StructureHeight = ProjectINI.INLET_DEFAULTS.StructureHeight;
            SumpDepth = ProjectINI.INLET_DEFAULTS.SumpDepth;
        }

        /// <summary>
        /// This methods copies Inlet properties.
        /// </summary>
        /// <param name="InletDefault"></param>
        public void CopyProperties(INLET_DEFAULTS InletDefault)
        {
            // Copies all four inlet fields, including GutterSpreadWarning, which NODE_DEFAULTS
            // lacks.
            this.InvertElevation = InletDefault.InvertElevation;
            this.GutterSpreadWarning = InletDefault.GutterSpreadWarning;
            this.StructureHeight = InletDefault.StructureHeight;
            this.SumpDepth = InletDefault.SumpDepth;
        }
    }

    /// <summary>
    /// This forms the structure for Id labels
    /// </summary>
    public struct ID_LABELS
    {
        /// <summary>
        /// Settings for one ID label series. ProjectOptions keeps one of these for each integer key
        /// in its IDLabelData dictionary.
        /// </summary>
        public string Prefix;
        public int Digit;
        public int Next;
        public int Increment;
        public string Suffix;

        /// <summary>
        /// This method initializes ID labels
        /// </summary>
        public void InitDefaults()
        {
            // Fixed values, not read from ProjectINI: an empty prefix and suffix, and 1 for Digit,
            // Next and Increment.
            Prefix = String.Empty;
            Digit = 1;
            Next = 1;
            Increment = 1;
            Suffix = String.Empty;
        }

        /// <summary>
        /// This method copies the ID label properties
        /// </summary>
        /// <param name="IdLabelDefault"></param>
        public void CopyProperties(ID_LABELS IdLabelDefault)
        {
            // Prefix and Suffix are immutable strings, so sharing the same references between two
            // copies cannot let either copy change the other.
            this.Prefix = IdLabelDefault.Prefix;
            this.Digit = IdLabelDefault.Digit;
            this.Next = IdLabelDefault.Next;
            this.Increment = IdLabelDefault.Increment;
            this.Suffix = IdLabelDefault.Suffix;
        }
    }

    /// <summary>
    /// This object holds project options/defaults
    /// </summary>
    public class ProjectOptions
    {
        #region _PrivateMemebers_

        //Options
        private HYDROLOGY_METHOD m_HydrologyMethod;
        /// <summary>
        /// The method selections for time of concentration, HEC-1, infiltration, routing, force
        /// main, TR-55 and exfiltration affect none of the computed flags. Those flags depend only
        /// on m_HydrologyMethod.
        /// </summary>
        private TOC_METHOD m_TimeofConc;
        private HEC1_UNIT_HYDROGRAPH m_HecUnitHydrograph;
        private HEC1_LOSS_METHOD m_LossMethod;
        private EPA_INFILTRATION_METHODS m_InfiltrationMethod;
        private LINK_ROUTING_METHODS m_FlowRouting;
        private FORCE_MAINEQ_TYPES m_ForceMainEquation;
        private SCSTR55_TOC_METHOD m_SCSTR55Method;
        private POND_EXFILTRATION m_Exfiltration;
        /// <summary>
        /// InitDefaults never assigns m_MinAllowableTOC, so a new instance holds 0 here until the
        /// property or the copy constructor sets it. m_DirectIntensity behaves the same way.
        /// </summary>
        private Double m_RetrunPeriod;
        private Double m_MinAllowableTOC;
        private Double m_StormDuration;
        private DEPTH_ELEVATION m_DepthElevation;
        private UNIT_SYSTEM m_UnitSystem;
        /// <summary>
        /// The two flow-unit settings are kept apart. InitDefaults starts both at CFS but then
        /// replaces only m_GlobalFlowUnit with ProjectINI.GlobalFlowUnit, so the two can differ on
        /// a new instance.
        /// </summary>
        private FLOW_UNITS m_GlobalFlowUnit;
        private FLOW_UNITS m_FlowUnit;
        /// <summary>
        /// InitDefaults never assigns this field, so it starts false on a new instance.
        /// </summary>
        private Boolean m_IsComputeWhileDigitizing;
        private Double m_MinConduitSlope;
        private Double m_AscendingLimb;
        private Double m_ResendingLimb;
        private Boolean m_IsAllowPonding;
        private Boolean m_IsSkipSteadyState;
        private Boolean m_IsIncInputInOutputInOutRep;
        private Boolean m_IsIncControlActionInOutRep;

        //Defaults
        private NODE_DEFAULTS m_NodeDefaults;
        /// <summary>
        /// These struct fields hold their values directly. The properties below return copies, so
        /// the only way to change a default on an instance is to assign a whole struct back through
        /// the setter.
        /// </summary>
        private INLET_DEFAULTS m_InletDefaults;
        private LINKS_DEFAULTS m_LinksDefaults;
        private SUBBASIN_DEFAULTS m_SubbasinDefaults;
        private Double m_DirectIntensity;
        private IDF_CURVE_TYPE m_IDFCurveType;

        //UK Options
        private UKOptions m_UKOptions;

        //ID labels
        private Dictionary<Int32, ID_LABELS> m_IDLabelData;
        #endregion

        /// <summary>
        /// This method provides project options
        /// </summary>
        public ProjectOptions()
        {
            // The new instance takes most values from ProjectINI, so it reflects whatever
            // ProjectINI holds when this constructor runs.
            InitDefaults();
        }

        /// <summary>
        /// This method copied exiting project option properties.
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public ProjectOptions(ProjectOptions ObjToCopy)
        {
            // InitDefaults is not called here, so every field comes from ObjToCopy. A null
            // ObjToCopy throws a NullReferenceException on the first property read in
            // CopyProjectOptions.
            CopyProjectOptions(ObjToCopy);
        }

        /// <summary>
        /// This returns if analysis is performed for EPA SWMM
        /// </summary>
        public Boolean IsAnanlysisEPA
        {
            get
            {
                // True only for EPA_SWMM. Every other hydrology method gives false.
                if (m_HydrologyMethod == HYDROLOGY_METHOD.EPA_SWMM)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// This returns if TOC is applicable
        /// </summary>
        public Boolean ISTOCApplicable
        {
            get
            {
                // UK_MOD_RATIONAL, HEC_1 and EPA_SWMM report false. Every other method, including
                // any value not listed, falls to default and reports true; for example, RATIONAL
                // gives true.
                switch (m_HydrologyMethod)
                {
                    case HYDROLOGY_METHOD.UK_MOD_RATIONAL:
                    case HYDROLOGY_METHOD.HEC_1:
                    case HYDROLOGY_METHOD.EPA_SWMM:
                        return false;
                    default:
                        return true;
                }

            }
        }

        /// <summary>
        /// This methos returns whether the IDF data is required or not.
        /// </summary>
        public Boolean IsIDFRequired
        {
            get
            {
                // Only RATIONAL, MODIFIED_RATIONAL and DEKALB return true. The methods grouped
                // with default return false, the same as any unlisted value, so listing a new
                // method there changes nothing unless it is moved into the group above.
                switch (m_HydrologyMethod)
                {
                    case HYDROLOGY_METHOD.RATIONAL:
                    case HYDROLOGY_METHOD.MODIFIED_RATIONAL:
                    case HYDROLOGY_METHOD.DEKALB:
                        return true;
                    case HYDROLOGY_METHOD.EPA_SWMM:
                    case HYDROLOGY_METHOD.SANTA_BARBARA:
                    case HYDROLOGY_METHOD.TR20:
                    case HYDROLOGY_METHOD.TR55M:
                    case HYDROLOGY_METHOD.HEC_1:
                    case HYDROLOGY_METHOD.UK_MOD_RATIONAL:
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// This returns if analysis is performed for UK rational
        /// </summary>
        public Boolean IsAnanlysisUK
        {
            get
            {
                // True only for UK_MOD_RATIONAL, which is also one of the three methods for which
                // ISTOCApplicable reports false.
                if (m_HydrologyMethod == HYDROLOGY_METHOD.UK_MOD_RATIONAL)
                    return true;
                return false;
            }
        }

        #region _Public Properties_

        #region _Options_

        /// <summary>
        /// This returns hydrology method
        /// </summary>
        public HYDROLOGY_METHOD HydrologyMethod
        {
            get
            {
                return m_HydrologyMethod;
            }
            set
            {
                // Setting this changes all four computed flags at once, because they read nothing
                // else. For example, switching from EPA_SWMM to RATIONAL turns IsAnanlysisEPA off
                // and turns both ISTOCApplicable and IsIDFRequired on.
                m_HydrologyMethod = value;
            }
        }

        /// <summary>
        /// This returns Time of concentration method
        /// </summary>
        public TOC_METHOD TimeofConc
        {
            get
            {
                return m_TimeofConc;
            }
            set
            {
                // A new instance gets this from ProjectINI.TimeofConc. The KIRPICH value set
                // earlier in InitDefaults does not survive.
                m_TimeofConc = value;
            }
        }

        /// <summary>
        /// This retursn HEC1 uttit hydrograph
        /// </summary>
        public HEC1_UNIT_HYDROGRAPH HecUnitHydrograph
        {
            get
            {
                return m_HecUnitHydrograph;
            }
            set
            {
                // A new instance ends with CLARK here, since InitDefaults assigns CLARK in both of
                // its blocks.
                m_HecUnitHydrograph = value;
            }
        }

        /// <summary>
        /// This returns HEC1 loss method
        /// </summary>
        public HEC1_LOSS_METHOD LossMethod
        {
            get
            {
                return m_LossMethod;
            }
            set
            {
                // A new instance ends with UNIFORM here: InitDefaults first sets EXPONENTIAL and
                // then assigns UNIFORM later in the same method.
                m_LossMethod = value;
            }
        }

        /// <summary>
        /// This returns Infiltration Method
        /// </summary>
        public EPA_INFILTRATION_METHODS InfiltrationMethod
        {
            get
            {
                return m_InfiltrationMethod;
            }
            set
            {
                // A new instance gets CURVE_NUMBER, set in both blocks of InitDefaults, rather
                // than a value read from ProjectINI.
                m_InfiltrationMethod = value;
            }
        }

        /// <summary>
        /// This returns Flow routing
        /// </summary>
        public LINK_ROUTING_METHODS FlowRouting
        {
            get
            {
                return m_FlowRouting;
            }
            set
            {
                // A new instance takes this from ProjectINI.FlowRouting. The DYNWAVE value set
                // first in InitDefaults is overwritten.
                m_FlowRouting = value;
            }
        }

        /// <summary>
        /// This returns Force main equation
        /// </summary>
        public FORCE_MAINEQ_TYPES ForceMainEquation
        {
            get
            {
                return m_ForceMainEquation;
            }
            set
            {
                m_ForceMainEquation = value;
            }
        }

        /// <summary>
        /// This returns SCS TR55 method
        /// </summary>
        public SCSTR55_TOC_METHOD SCSTR55Method
        {
            get
            {
                return m_SCSTR55Method;
            }
            set
            {
                // InitDefaults sets AVERAGE here and never overwrites it from ProjectINI.
                m_SCSTR55Method = value;
            }
        }

        /// <summary>
        /// This returns Exfiltration
        /// </summary>
        public POND_EXFILTRATION Exfiltration
        {
            get
            {
                return m_Exfiltration;
            }
            set
            {
                m_Exfiltration = value;
            }
        }

        /// <summary>
        /// This returns Return period.
        /// </summary>
        public Double RetrunPeriod
        {
            get
            {
                return m_RetrunPeriod;
            }
            set
            {
                m_RetrunPeriod = value;
            }
        }

        /// <summary>
        /// This return minimum allowable time of concetration.
        /// </summary>
        public Double MinAllowableTOC
        {
            get
            {
                return m_MinAllowableTOC;
            }
            set
            {
                m_MinAllowableTOC = value;
            }
        }

        /// <summary>
        /// This returns elevation and depth
        /// </summary>
        public DEPTH_ELEVATION DepthElevation
        {
            get
            {
                return m_DepthElevation;
            }
            set
            {
                m_DepthElevation = value;
            }
        }

        /// <summary>
        /// This returns unit system
        /// </summary>
        public UNIT_SYSTEM UnitSystem
        {
            get
            {
                return m_UnitSystem;
            }
            set
            {
                // InitDefaults sets US here and never overwrites it from ProjectINI.
                m_UnitSystem = value;
            }
        }

        /// <summary>
        /// This returns global flow unit
        /// </summary>
        public FLOW_UNITS GlobalFlowUnit
        {
            get
            {
                return m_GlobalFlowUnit;
            }
            set
            {
                m_GlobalFlowUnit = value;
            }
        }

        /// <summary>
        /// This return flow unit
        /// </summary>
        public FLOW_UNITS FlowUnit
        {
            get
            {
                return m_FlowUnit;
            }
            set
            {
                // This is not touched by the ProjectINI pass in InitDefaults, so a new instance
                // keeps CFS here whatever ProjectINI.GlobalFlowUnit holds.
                m_FlowUnit = value;
            }
        }

        /// <summary>
        /// This returns whether to compute while digitizing.
        /// </summary>
        public Boolean IsComputeWhileDigitizing
        {
            get
            {
                return m_IsComputeWhileDigitizing;
            }
            set
            {
                m_IsComputeWhileDigitizing = value;
            }
        }

        /// <summary>
        /// This returns Minimum conduit slope
        /// </summary>
        public Double MinConduitSlope
        {
            get
            {
                return m_MinConduitSlope;
            }
            set
            {
                m_MinConduitSlope = value;
            }
        }

        /// <summary>
        /// This returns ascending limp
        /// </summary>
        public Double AscendingLimb
        {
            get
            {
                return m_AscendingLimb;
            }
            set
            {
                m_AscendingLimb = value;
            }
        }

        /// <summary>
        /// This returns resending limb
        /// </summary>
        public Double ResendingLimb
        {
            get
            {
                return m_ResendingLimb;
            }
            set
            {
                m_ResendingLimb = value;
            }
        }

        /// <summary>
        /// This returns allowing ponding
        /// </summary>
        public Boolean IsAllowPonding
        {
            get
            {
                return m_IsAllowPonding;
            }
            set
            {
                m_IsAllowPonding = value;
            }
        }

        /// <summary>
        /// This returns skipping steady state
        /// </summary>
        public Boolean IsSkipSteadyState
        {
            get
            {
                return m_IsSkipSteadyState;
            }
            set
            {
                m_IsSkipSteadyState = value;
            }
        }

        /// <summary>
        /// This returns including inputs in input output
        /// </summary>
        public Boolean IsIncInputInOutputInOutRep
        {
            get
            {
                return m_IsIncInputInOutputInOutRep;
            }
            set
            {
                m_IsIncInputInOutputInOutRep = value;
            }
        }

        /// <summary>
        /// This returns including control action in in-out report
        /// </summary>
        public Boolean IsIncControlActionInOutRep
        {
            get
            {
                return m_IsIncControlActionInOutRep;
            }
            set
            {
                m_IsIncControlActionInOutRep = value;
            }
        }
        #endregion


        #region _Defaults_

        /// <summary>
        /// This return node defaults
        /// </summary>
        public NODE_DEFAULTS NodeDefaults
        {
            get
            {
                // Returns a copy of the struct. Calling InitDefaults or CopyProperties on the
                // returned value changes only that copy, not this instance.
                return m_NodeDefaults;
            }
            set
            {
                // Stores a copy of the given struct, so later edits to the caller's variable do
                // not reach this instance.
                m_NodeDefaults = value;
            }
        }

        /// <summary>
        /// This return inlet defaults
        /// </summary>
        public INLET_DEFAULTS InletDefaults
        {
            get
            {
                return m_InletDefaults;
            }
            set
            {
                m_InletDefaults = value;
            }
        }

        /// <summary>
        /// This retuns link defaults
        /// </summary>
        public LINKS_DEFAULTS LinksDefaults
        {
            get
            {
                return m_LinksDefaults;
            }
            set
            {
                m_LinksDefaults = value;
            }
        }

        /// <summary>
        /// This returns the defaults for Subbasins
        /// </summary>
        public SUBBASIN_DEFAULTS SubbasinDefaults
        {
            get
            {
                // Returns a copy, like the other defaults properties. To change one subbasin
                // default, read the struct, change the field and assign the struct back.
                return m_SubbasinDefaults;
            }
            set
            {
                m_SubbasinDefaults = value;
            }
        }

        /// <summary>
        /// This returns ID labels
        /// </summary>
        public Dictionary<Int32, ID_LABELS> IDLabelData
        {
            get
            {
                // Returns the dictionary itself, not a copy, so adding, removing or replacing
                // entries through this getter changes this instance directly.
                return m_IDLabelData;
            }
            set
            {
                // Stores the reference as given, so the dictionary is then shared with the caller.
                // If the value is null, constructing a copy later throws, because
                // CopyProjectOptions passes it to the Dictionary constructor.
                m_IDLabelData = value;
            }
        }

        /// <summary>
        /// This returns direct intensity
        /// </summary>
        public Double DirectIntensity
        {
            get
            {
                return m_DirectIntensity;
            }
            set
            {
                m_DirectIntensity = value;
            }
        }

        /// <summary>
        /// This returns IDF curve type
        /// </summary>
        public IDF_CURVE_TYPE IDFCurveType
        {
            get
            {
                return m_IDFCurveType;
            }
            set
            {
                m_IDFCurveType = value;
            }
        }
        #endregion

        /// <summary>
        /// This returns the object that holds the UK options
        /// </summary>
        public UKOptions UKOptions
        {
            get
            {
                // Returns the UKOptions object itself. CopyProjectOptions builds a new UKOptions
                // from it, so a copied ProjectOptions does not share this object.
                return m_UKOptions;
            }
            set
            {
                m_UKOptions = value;
            }
        }

        /// <summary>
        /// This returns StormDuration
        /// </summary>
        public Double StormDuration
        {
            get
            {
                return m_StormDuration;
            }
            set
            {
                // A new instance takes this from ProjectINI.StormDuration.
                m_StormDuration = value;
            }
        }
        #endregion

        #region _Methods_

        /// <summary>
        /// This method initializes default values
        /// </summary>
        private void InitDefaults()
        {
            // A new instance always gets its own UKOptions, whatever hydrology method is chosen.
            m_UKOptions = new UKOptions();
            ID_LABELS IDLabels = default(ID_LABELS);
            //######Options######
            m_HydrologyMethod = HYDROLOGY_METHOD.EPA_SWMM;
            // This first block sets fixed values. The block after it reassigns several of the same
            // fields from ProjectINI or from other constants, and for those fields the later value
            // is the one that remains.
            m_TimeofConc = TOC_METHOD.KIRPICH;
            m_HecUnitHydrograph = HEC1_UNIT_HYDROGRAPH.CLARK;
            m_LossMethod = HEC1_LOSS_METHOD.EXPONENTIAL;
            m_InfiltrationMethod = EPA_INFILTRATION_METHODS.CURVE_NUMBER;
            m_FlowRouting = LINK_ROUTING_METHODS.DYNWAVE;
            m_ForceMainEquation = FORCE_MAINEQ_TYPES.HAZEN_WILLIAMS;
            m_SCSTR55Method = SCSTR55_TOC_METHOD.AVERAGE;
            m_Exfiltration = POND_EXFILTRATION.CONST_FLOW;
            // Using new on a struct gives all-zero fields. The real default values come from the
            // InitDefaults calls at the end of this method.
            m_NodeDefaults = new NODE_DEFAULTS();
            m_InletDefaults = new INLET_DEFAULTS();
            m_LinksDefaults = new LINKS_DEFAULTS();
            m_SubbasinDefaults = new SUBBASIN_DEFAULTS();
            m_IDFCurveType = IDF_CURVE_TYPE.IDFDATA;
            m_DepthElevation = DEPTH_ELEVATION.DEPTH;
            // UnitSystem, FlowUnit and SCSTR55Method are set only in this block, so they keep
            // these fixed values whatever ProjectINI holds.
            m_UnitSystem = UNIT_SYSTEM.US;
            m_GlobalFlowUnit = FLOW_UNITS.CFS;
            m_FlowUnit = FLOW_UNITS.CFS;

            //#####Defaults######
            m_GlobalFlowUnit = ProjectINI.GlobalFlowUnit;
            // The infiltration method and the HEC-1 unit hydrograph are not read from ProjectINI.
            // They are assigned constants again here.
            m_InfiltrationMethod = EPA_INFILTRATION_METHODS.CURVE_NUMBER;
            m_FlowRouting = ProjectINI.FlowRouting;
            m_HydrologyMethod = ProjectINI.HydrologyMethod;
            m_TimeofConc = ProjectINI.TimeofConc;
            m_DepthElevation = ProjectINI.DepthElevation;
            m_IDFCurveType = ProjectINI.IDFCurveType;
            m_Exfiltration = ProjectINI.Exfiltration;
            m_HecUnitHydrograph = HEC1_UNIT_HYDROGRAPH.CLARK;
            // Replaces the EXPONENTIAL set above, so a new instance uses UNIFORM.
            m_LossMethod = HEC1_LOSS_METHOD.UNIFORM;
            m_ForceMainEquation = ProjectINI.ForceMainEquation;
            // Copies ProjectINI's entries into a new dictionary, so adding or removing labels on
            // this instance leaves ProjectINI's dictionary unchanged. ID_LABELS is a struct, so
            // each entry value is copied as well.
            m_IDLabelData = new Dictionary<int, ID_LABELS>(ProjectINI.IDLabelData);
            m_MinConduitSlope = ProjectINI.MinConduitSlope;
            m_StormDuration = ProjectINI.StormDuration;
            m_AscendingLimb = ProjectINI.AscendingLimb;
            m_ResendingLimb = ProjectINI.ResendingLimb;
            m_RetrunPeriod = ProjectINI.RetrunPeriod;
            m_IsAllowPonding = ProjectINI.IsAllowPonding;
            m_IsSkipSteadyState = ProjectINI.IsSkipSteadyState;
            m_IsIncInputInOutputInOutRep = ProjectINI.IsIncInputInOutputInOutRep;
            m_IsIncControlActionInOutRep = ProjectINI.IsIncControlActionInOutRep;

            // These calls act on the fields directly, so the structs are filled in place. Making
            // the same calls through NodeDefaults and the other properties would fill only
            // temporary copies and leave the fields at zero.
            m_NodeDefaults.InitDefaults();
            m_LinksDefaults.InitDefaults();
            m_SubbasinDefaults.InitDefaults();
            m_InletDefaults.InitDefaults();
            IDLabels.InitDefaults();
        }

        /// <summary>
        /// This methods copies the properties of project option.
        /// </summary>
        /// <param name="ObjToCopy"></param>
        private void CopyProjectOptions(ProjectOptions ObjToCopy)
        {
            //Copy UK Options
            m_UKOptions = new UKOptions(ObjToCopy.UKOptions);
            //######Options######
            this.m_GlobalFlowUnit = ObjToCopy.GlobalFlowUnit;
            // Enum, double and bool options are copied by value, so after this the two instances
            // can be changed independently. The dictionary, UKOptions and defaults structs are
            // handled separately below.
            this.m_InfiltrationMethod = ObjToCopy.InfiltrationMethod;
            this.m_FlowRouting = ObjToCopy.FlowRouting;
            this.m_HydrologyMethod = ObjToCopy.HydrologyMethod;
            this.m_TimeofConc = ObjToCopy.TimeofConc;
            this.m_DepthElevation = ObjToCopy.DepthElevation;
            this.m_IDFCurveType = ObjToCopy.IDFCurveType;
            this.m_Exfiltration = ObjToCopy.Exfiltration;
            this.m_HecUnitHydrograph = ObjToCopy.HecUnitHydrograph;
            this.m_LossMethod = ObjToCopy.LossMethod;
            this.m_ForceMainEquation = ObjToCopy.ForceMainEquation;
            // A new dictionary with the same keys and struct values, so adding or removing labels
            // on either instance does not affect the other. A null IDLabelData on the source
            // throws here.
            this.m_IDLabelData = new Dictionary<int, ID_LABELS>(ObjToCopy.IDLabelData);
            this.m_MinConduitSlope = ObjToCopy.MinConduitSlope;
            this.m_StormDuration = ObjToCopy.StormDuration;
            this.m_AscendingLimb = ObjToCopy.AscendingLimb;
            this.m_ResendingLimb = ObjToCopy.ResendingLimb;
            this.m_RetrunPeriod = ObjToCopy.RetrunPeriod;
            this.m_IsAllowPonding = ObjToCopy.IsAllowPonding;
            this.m_IsSkipSteadyState = ObjToCopy.IsSkipSteadyState;
            this.m_IsIncInputInOutputInOutRep = ObjToCopy.IsIncInputInOutputInOutRep;
            this.m_IsIncControlActionInOutRep = ObjToCopy.IsIncControlActionInOutRep;
            // UnitSystem and FlowUnit are copied from the source even though a new instance never
            // reads them from ProjectINI. A copy therefore keeps any value set on the source.
            this.m_UnitSystem = ObjToCopy.UnitSystem;
            this.m_FlowUnit = ObjToCopy.FlowUnit;
            this.m_SCSTR55Method = ObjToCopy.SCSTR55Method;
            // MinAllowableTOC, DirectIntensity and IsComputeWhileDigitizing are copied here.
            // InitDefaults leaves them at 0 or false, so a copy keeps whatever was set on the
            // source.
            this.m_MinAllowableTOC = ObjToCopy.MinAllowableTOC;
            this.m_DirectIntensity = ObjToCopy.DirectIntensity;
            this.m_IsComputeWhileDigitizing = ObjToCopy.IsComputeWhileDigitizing;

            //######Defaults#######
            this.m_NodeDefaults = new NODE_DEFAULTS();
            // Starting from new and then copying field by field gives the same result as assigning
            // ObjToCopy.NodeDefaults, because the getter already returns a copy. Any field that
            // CopyProperties leaves out would stay 0.
            this.m_NodeDefaults.CopyProperties(ObjToCopy.NodeDefaults);
            this.m_LinksDefaults = new LINKS_DEFAULTS();
            this.m_LinksDefaults.CopyProperties(ObjToCopy.LinksDefaults);
            this.m_SubbasinDefaults = new SUBBASIN_DEFAULTS();
            // The same pattern as for nodes and links. All thirteen subbasin fields come across
            // through CopyProperties.
            this.m_SubbasinDefaults.CopyProperties(ObjToCopy.SubbasinDefaults);
            this.m_InletDefaults = new INLET_DEFAULTS();
            this.m_InletDefaults.CopyProperties(ObjToCopy.InletDefaults);
            ID_LABELS IDLabels = default(ID_LABELS);
            IDLabels.CopyProperties(IDLabels);
        }

        #endregion
    }
}
