using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Others;

namespace Autodesk.SOLLETRO.SSA.XMLMapping
{
    /// <summary>
    /// Reads a mapping definition file which maps Civil 3D parts (STM import/export) and
    /// IPRM / Topobase domain entries (UUDM import) to SSA element templates.
    /// Layout of the file:
    /// <code>
    /// &lt;MappingDefinitions&gt;
    ///   &lt;Civil&gt;
    ///     &lt;Part ID="part id" Description="text" SSAType="Pipe" SHAPE="CIRCULAR" ss_name="CIRCULAR"/&gt;
    ///     &lt;CaptureCurve ID="curve id" Description="text"&gt;&lt;Point X="flow" Y="captured"/&gt;...&lt;/CaptureCurve&gt;
    ///   &lt;/Civil&gt;
    ///   &lt;IPRM&gt;
    ///     &lt;Manhole|Outfall|Discharge|Section Name="domain entry" SSAType="Outfall" TYPE="FREE"/&gt;
    ///   &lt;/IPRM&gt;
    /// &lt;/MappingDefinitions&gt;
    /// </code>
    /// SSAType is one of Pipe, OpenChannel, Culvert, Weir, Orifice, Outlet, Pump, Junction, Inlet,
    /// Outfall, Storage, FlowDiversion; the other attributes are named after the members of the
    /// matching XML_SSA_*_ATTRIBUTE enum.
    /// </summary>
    public class XMLMapping
    {
        #region Variables

        /// <summary>
        /// Civil 3D part id to SSA element template (Entity)
        /// </summary>
        public Hashtable m_MapCivilToSSAType;

        /// <summary>
        /// Inlet template (Entity) to the id (label) of its capture curve
        /// </summary>
        public Hashtable m_MapInletToCaptureCurve;

        /// <summary>
        /// Capture curve id to Curve
        /// </summary>
        public Hashtable m_MapCaptureCurve;

        /// <summary>
        /// IPRM manhole boundary condition (upper case) to SSA node template
        /// </summary>
        public Hashtable m_MapIPRMManholeToSSAType;

        /// <summary>
        /// IPRM outfall type (upper case) to SSA control node template
        /// </summary>
        public Hashtable m_MapIPRMOutfallToSSAType;

        /// <summary>
        /// IPRM discharge type (upper case) to SSA control node template
        /// </summary>
        public Hashtable m_MapIPRMDischargeToSSAType;

        /// <summary>
        /// IPRM section profile (upper case) to SSA link template
        /// </summary>
        public Hashtable m_MapIPRMSectionToSSAType;

        /// <summary>
        /// Civil 3D part id to part description
        /// </summary>
        private Hashtable m_MapPartDescription;

        /// <summary>
        /// Civil 3D part ids in the order of the file
        /// </summary>
        private List<string> m_ListCivilPartID;

        /// <summary>
        /// SSAType to (Civil 3D part id to attribute table keyed by XML_SSA_*_ATTRIBUTE members)
        /// </summary>
        private Dictionary<string, Dictionary<string, Hashtable>> m_MapCivilToSSA;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates empty maps
        /// </summary>
        public XMLMapping()
        {
            m_MapCivilToSSAType = new Hashtable();
            m_MapInletToCaptureCurve = new Hashtable();
            m_MapCaptureCurve = new Hashtable();
            m_MapIPRMManholeToSSAType = new Hashtable();
            m_MapIPRMOutfallToSSAType = new Hashtable();
            m_MapIPRMDischargeToSSAType = new Hashtable();
            m_MapIPRMSectionToSSAType = new Hashtable();
            m_MapPartDescription = new Hashtable();
            m_ListCivilPartID = new List<string>();
            m_MapCivilToSSA = new Dictionary<string, Dictionary<string, Hashtable>>();

            foreach (string SSAType in new string[] { "Pipe", "OpenChannel", "Culvert", "Weir", "Orifice", "Outlet",
                "Pump", "Junction", "Inlet", "Outfall", "Storage", "FlowDiversion" })
            {
                m_MapCivilToSSA.Add(SSAType, new Dictionary<string, Hashtable>());
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Civil 3D part id to pipe attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAPipe
        {
            // This returns the live table, so changes by a caller show in the mapping.
            get { return m_MapCivilToSSA["Pipe"]; }
        }

        /// <summary>
        /// Civil 3D part id to open channel attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAOpenChannel
        {
            get { return m_MapCivilToSSA["OpenChannel"]; }
        }

        /// <summary>
        /// Civil 3D part id to culvert attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSACulvert
        {
            get { return m_MapCivilToSSA["Culvert"]; }
        }

        /// <summary>
        /// Civil 3D part id to weir attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAWeir
        {
            get { return m_MapCivilToSSA["Weir"]; }
        }

        /// <summary>
        /// Civil 3D part id to orifice attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAOrifice
        {
            get { return m_MapCivilToSSA["Orifice"]; }
        }

        /// <summary>
        /// Civil 3D part id to outlet attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAOutlet
        {
            get { return m_MapCivilToSSA["Outlet"]; }
        }

        /// <summary>
        /// Civil 3D part id to pump attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAPump
        {
            get { return m_MapCivilToSSA["Pump"]; }
        }

        /// <summary>
        /// Civil 3D part id to junction attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAJunction
        {
            get { return m_MapCivilToSSA["Junction"]; }
        }

        /// <summary>
        /// Civil 3D part id to inlet attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAInlet
        {
            get { return m_MapCivilToSSA["Inlet"]; }
        }

        /// <summary>
        /// Civil 3D part id to outfall attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAOutfall
        {
            get { return m_MapCivilToSSA["Outfall"]; }
        }

        /// <summary>
        /// Civil 3D part id to storage node attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAStorage
        {
            get { return m_MapCivilToSSA["Storage"]; }
        }

        /// <summary>
        /// Civil 3D part id to flow diversion attributes
        /// </summary>
        public Dictionary<string, Hashtable> MapCivilToSSAFlowDiversion
        {
            get { return m_MapCivilToSSA["FlowDiversion"]; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the mapping definition file into the maps
        /// </summary>
        /// <param name="MappingFile">path of the mapping definition file</param>
        /// <returns>false when the file does not exist</returns>
        public bool LoadMappingDefinitions(string MappingFile)
        {
            if (!File.Exists(MappingFile))
            {
                return false;
            }

            XmlDocument MappingDoc = new XmlDocument();
            // Only a missing file returns false. A malformed file throws XmlException from Load.
            // Loading again adds to the existing maps and appends the ids to the list once more.
            MappingDoc.Load(MappingFile);

            foreach (XmlElement CurrPart in MappingDoc.SelectNodes("/MappingDefinitions/Civil/Part"))
            {
                string PartID = CurrPart.GetAttribute("ID");
                string SSAType = CurrPart.GetAttribute("SSAType");

                m_MapCivilToSSAType[PartID] = CreateTemplate(CurrPart);
                m_MapPartDescription[PartID] = CurrPart.GetAttribute("Description");
                m_MapCivilToSSA[SSAType][PartID] = ReadAttributes(CurrPart, SSAType);
                // The list keeps file order and is the order GetMatchingGUID tries parts, so the
                // first matching part in the file wins. A duplicate ID is listed twice, but both
                // entries point to the last template stored for it.
                m_ListCivilPartID.Add(PartID);
            }

            // Curves are matched to inlets by label only, so a CaptureCurve may come before or
            // after the parts that name it.
            foreach (XmlElement CurrCurveElem in MappingDoc.SelectNodes("/MappingDefinitions/Civil/CaptureCurve"))
            {
                Curve CaptureCurve = new Curve();
                // an .inp label holds no space: a non-breaking one, as the importers give element names
                CaptureCurve.Label = CurrCurveElem.GetAttribute("ID").Replace(' ', (char)160);
                CaptureCurve.Description = CurrCurveElem.GetAttribute("Description");
                CaptureCurve.CurveType = CURVE_TYPE.INLET;

                foreach (XmlElement CurrPoint in CurrCurveElem.SelectNodes("Point"))
                {
                    // XmlConvert reads with invariant format, so "0.5" parses the same under any
                    // culture. A missing or non-numeric X or Y throws FormatException. Z is always
                    // 0.
                    CaptureCurve.CurveData.Add(new Point3d(XmlConvert.ToDouble(CurrPoint.GetAttribute("X")),
                        XmlConvert.ToDouble(CurrPoint.GetAttribute("Y")), 0.0));
                }

                // A later curve with the same converted ID replaces the earlier one.
                m_MapCaptureCurve[CaptureCurve.Label] = CaptureCurve;
            }

            foreach (XmlElement CurrMap in MappingDoc.SelectNodes("/MappingDefinitions/IPRM/*"))
            {
                // The key is upper-cased with the current culture, so lookups into the IPRM maps
                // must upper-case the same way. A missing Name yields an empty key.
                string IPRMName = CurrMap.GetAttribute("Name").ToUpper();
                // a type that names no SSA element is left unmapped: the import gives it its default element
                Entity Template = CreateTemplate(CurrMap);
                if (Template == null)
                    continue;

                // Elements other than these four are skipped without error.
                switch (CurrMap.Name)
                {
                    case "Manhole":
                        m_MapIPRMManholeToSSAType[IPRMName] = Template;
                        break;
                    case "Outfall":
                        m_MapIPRMOutfallToSSAType[IPRMName] = Template;
                        break;
                    case "Discharge":
                        m_MapIPRMDischargeToSSAType[IPRMName] = Template;
                        break;
                    case "Section":
                        m_MapIPRMSectionToSSAType[IPRMName] = Template;
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the description of a Civil 3D part
        /// </summary>
        /// <param name="PartID">Civil 3D part id</param>
        /// <returns>the description, or an empty string for an unknown part</returns>
        public string GetPartDescription(string PartID)
        {
            // Hashtable.Contains throws ArgumentNullException on a null key, so null is tested
            // first.
            if (PartID != null && m_MapPartDescription.Contains(PartID))
            {
                return m_MapPartDescription[PartID].ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Finds the Civil 3D part whose template matches the element: the default part when it matches,
        /// else the first matching part of the file, else the default part.
        /// </summary>
        /// <param name="CurrEntity">SSA element</param>
        /// <param name="DefaultGUID">part id read with the element</param>
        /// <param name="CurrDoc">document of the element (for inlet capture curves)</param>
        /// <returns>the part id</returns>
        public string GetMatchingGUID(Entity CurrEntity, string DefaultGUID, SSADocument CurrDoc)
        {
            // The null check is needed because Hashtable.Contains throws on a null key. The
            // default part wins only if its template still matches the element.
            if (DefaultGUID != null && m_MapCivilToSSAType.Contains(DefaultGUID) &&
                IsMatching(m_MapCivilToSSAType[DefaultGUID] as Entity, CurrEntity, CurrDoc))
            {
                return DefaultGUID;
            }

            foreach (string PartID in m_ListCivilPartID)
            {
                if (IsMatching(m_MapCivilToSSAType[PartID] as Entity, CurrEntity, CurrDoc))
                {
                    return PartID;
                }
            }

            // This is reached when nothing matches. The caller then gets back its own id, which
            // may be null or not in the file.
            return DefaultGUID;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the SSA element template described by a mapping element
        /// </summary>
        private Entity CreateTemplate(XmlElement MapElement)
        {
            switch (MapElement.GetAttribute("SSAType"))
            {
                case "Pipe":
                    Pipe NewPipe = new Pipe();
                    // Without SHAPE, the template keeps the Pipe default shape and matches only
                    // pipes of that shape.
                    if (MapElement.HasAttribute("SHAPE"))
                        NewPipe.SetShape(GetEnum<PIPE_SHAPE_TYPE>(MapElement, "SHAPE"));
                    return NewPipe;

                case "OpenChannel":
                    OpenChannel NewChannel = new OpenChannel();
                    if (MapElement.HasAttribute("SHAPE"))
                        NewChannel.SetShape(GetEnum<OPEN_CHANNEL_SHAPE_TYPE>(MapElement, "SHAPE"));
                    return NewChannel;

                case "Culvert":
                    Culvert NewCulvert = new Culvert();
                    if (MapElement.HasAttribute("SHAPE"))
                        NewCulvert.SetShape(GetEnum<CULVERT_SHAPE_TYPE>(MapElement, "SHAPE"));
                    if (MapElement.HasAttribute("CODE"))
                        NewCulvert.CulvertCode = XmlConvert.ToInt32(MapElement.GetAttribute("CODE"));
                    return NewCulvert;

                case "Weir":
                    Weir NewWeir = new Weir();
                    if (MapElement.HasAttribute("TYPE"))
                        NewWeir.Type = GetEnum<WEIR_TYPE>(MapElement, "TYPE");
                    // the shape goes with the type (as the .inp reader sets it), sized as the default weir's
                    NewWeir.SetShape(NewWeir.Type, new double[] { 1, 1, 1, 1 });
                    return NewWeir;

                case "Orifice":
                    Orifice NewOrifice = new Orifice();
                    if (MapElement.HasAttribute("TYPE"))
                        NewOrifice.Type = GetEnum<ORIFICE_TYPE>(MapElement, "TYPE");
                    return NewOrifice;

                case "Outlet":
                    Outlet NewOutlet = new Outlet();
                    if (MapElement.HasAttribute("TYPE"))
                        NewOutlet.Type = GetEnum<OUTLET_TYPE>(MapElement, "TYPE");
                    return NewOutlet;

                case "Pump":
                    return new Pump();

                case "Junction":
                    return new Junction();

                case "Inlet":
                    Inlet NewInlet = new Inlet();
                    if (MapElement.HasAttribute("MANUFACTURER"))
                        NewInlet.Manufacturer = GetEnum<INLET_MANUFACTURE>(MapElement, "MANUFACTURER");
                    if (MapElement.HasAttribute("TYPE"))
                        NewInlet.Type = GetEnum<INLET_TYPE>(MapElement, "TYPE");
                    if (MapElement.HasAttribute("ss_location"))
                        NewInlet.Location = GetEnum<INLET_LOCATION>(MapElement, "ss_location");
                    if (MapElement.HasAttribute("CAPTURE_CURVE"))
                        m_MapInletToCaptureCurve[NewInlet] = MapElement.GetAttribute("CAPTURE_CURVE").Replace(' ', (char)160);
                    return NewInlet;

                case "Outfall":
                    Outfall NewOutfall = new Outfall();
                    if (MapElement.HasAttribute("TYPE"))
                        NewOutfall.OutfallType = GetEnum<OUTFALL_TYPE>(MapElement, "TYPE");
                    return NewOutfall;

                case "Storage":
                    StorageNode NewStorage = new StorageNode();
                    if (MapElement.HasAttribute("TYPE"))
                        NewStorage.StorageType = GetEnum<STORAGENODE_TYPE>(MapElement, "TYPE");
                    return NewStorage;

                case "FlowDiversion":
                    FlowDiversion NewDiversion = new FlowDiversion();
                    if (MapElement.HasAttribute("TYPE"))
                        NewDiversion.FlowDiversionType = GetEnum<DIVIDER_TYPE>(MapElement, "TYPE");
                    return NewDiversion;
            }

            // Null is returned for a missing or unlisted SSAType.
            return null;
        }

        /// <summary>
        /// Reads the attributes of a mapping element that are members of the XML_SSA_*_ATTRIBUTE enum
        /// of its SSA type into a table keyed by the enum member
        /// </summary>
        private Hashtable ReadAttributes(XmlElement MapElement, string SSAType)
        {
            Hashtable Attributes = new Hashtable();
            Type AttributeEnum = null;

            switch (SSAType)
            {
                case "Pipe": AttributeEnum = typeof(XML_SSA_PIPE_ATTRIBUTE); break;
                case "OpenChannel": AttributeEnum = typeof(XML_SSA_OPEN_CHANNEL_ATTRIBUTE); break;
                case "Culvert": AttributeEnum = typeof(XML_SSA_CULVERT_ATTRIBUTE); break;
                case "Weir": AttributeEnum = typeof(XML_SSA_WEIR_ATTRIBUTE); break;
                case "Orifice": AttributeEnum = typeof(XML_SSA_ORIFICE_ATTRIBUTE); break;
                case "Pump": AttributeEnum = typeof(XML_SSA_PUMP_ATTRIBUTE); break;
                case "Inlet": AttributeEnum = typeof(XML_SSA_INLET_ATTRIBUTE); break;
                case "Outfall": AttributeEnum = typeof(XML_SSA_OUTFALL_ATTRIBUTE); break;
                case "Storage": AttributeEnum = typeof(XML_SSA_STORAGE_ATTRIBUTE); break;
                case "FlowDiversion": AttributeEnum = typeof(XML_SSA_FLOW_DIVERSION_ATTRIBUTE); break;
            }

            if (AttributeEnum != null)
            {
                foreach (XmlAttribute CurrAttribute in MapElement.Attributes)
                {
                    if (Enum.IsDefined(AttributeEnum, CurrAttribute.Name))
                    {
                        // The key is the boxed enum member, not the attribute name, so readers
                        // must index the table with the enum value. Names are matched
                        // case-sensitively, and attributes outside the enum (ID, Description,
                        // SSAType) are dropped. Outlet and Junction have no enum, so their table
                        // is always empty.
                        Attributes[Enum.Parse(AttributeEnum, CurrAttribute.Name)] = CurrAttribute.Value;
                    }
                }
            }

            return Attributes;
        }

        /// <summary>
        /// Parses an attribute of a mapping element as a member of an SSA enum
        /// </summary>
        private static T GetEnum<T>(XmlElement MapElement, string AttributeName)
        {
            // The parse ignores case, so "circular" works. An empty or unknown name throws
            // ArgumentException. A numeric string is accepted by Enum.Parse even if no member has
            // that value.
            return (T)Enum.Parse(typeof(T), MapElement.GetAttribute(AttributeName), true);
        }

        /// <summary>
        /// Tells whether an SSA element has the type and shape of a template
        /// </summary>
        private bool IsMatching(Entity Template, Entity CurrEntity, SSADocument CurrDoc)
        {
            // Types must be equal exactly, and CurrEntity must not be null. A null template, such
            // as one for an unknown SSAType, never matches.
            if (Template == null || Template.GetType() != CurrEntity.GetType())
            {
                return false;
            }

            // Only the type fields set by CreateTemplate are compared. Pump and Junction fall
            // through to true, so any pump or junction matches the first template of its type.
            if (CurrEntity is Pipe)
                return (CurrEntity as Pipe).ShapeType == (Template as Pipe).ShapeType;
            if (CurrEntity is OpenChannel)
                return (CurrEntity as OpenChannel).ShapeType == (Template as OpenChannel).ShapeType;
            if (CurrEntity is Culvert)
                return (CurrEntity as Culvert).ShapeType == (Template as Culvert).ShapeType;
            if (CurrEntity is Weir)
                return (CurrEntity as Weir).Type == (Template as Weir).Type;
            if (CurrEntity is Orifice)
                return (CurrEntity as Orifice).Type == (Template as Orifice).Type;
            if (CurrEntity is Outlet)
                return (CurrEntity as Outlet).Type == (Template as Outlet).Type;
            if (CurrEntity is Outfall)
                return (CurrEntity as Outfall).OutfallType == (Template as Outfall).OutfallType;
            if (CurrEntity is StorageNode)
                return (CurrEntity as StorageNode).StorageType == (Template as StorageNode).StorageType;
            if (CurrEntity is FlowDiversion)
                return (CurrEntity as FlowDiversion).FlowDiversionType == (Template as FlowDiversion).FlowDiversionType;
            if (CurrEntity is Inlet)
            {
                Inlet CurrInlet = CurrEntity as Inlet;
                Inlet TemplateInlet = Template as Inlet;

                if (CurrInlet.Manufacturer != TemplateInlet.Manufacturer || CurrInlet.Type != TemplateInlet.Type ||
                    CurrInlet.Location != TemplateInlet.Location)
                {
                    return false;
                }

                // The capture curve is compared only when the template names one, and CurrDoc is
                // used only on this path. A template without a curve matches inlets with any curve
                // or none.
                if (m_MapInletToCaptureCurve.Contains(TemplateInlet))
                {
                    Curve CaptureCurve = CurrDoc.Curves.GetCurve(CURVE_SEARCH_ON.ON_ENTITY_HANDLE, CurrInlet.CurveHandle);
                    // No curve found under the handle means no match. Labels compare with their
                    // non-breaking spaces, as both sides were stored that way.
                    return CaptureCurve != null && CaptureCurve.Label == m_MapInletToCaptureCurve[TemplateInlet].ToString();
                }
            }

            return true;
        }

        #endregion
    }
}
