/*
 * Declares the COM-facing contracts for a document's data model, along with the enumerations that
 * go with them. A database holds a single document. The document supplies extents, labels and a
 * layer document, issues new handles, finds one node by a chosen criterion, and gathers entities
 * inside a rectangle. Every drawable entity interface repeats the shared IEntity property set and
 * then adds its own geometry: insert points, vertex lists, or end nodes for links and control
 * nodes. Each entity kind has a matching list-like collection interface. The enums fix the integer
 * codes used for search criteria, selection modes and entity, node, control-node, link and
 * document kinds.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// IAWADatabase interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface IAWADatabase
    {
        /// <summary>
        /// The database's only member is the document, which callers can both read and replace.
        /// </summary>
        SOLLETRODocument SOLLETRODoc { get; set; }
    }

    /// <summary>
    /// IAWADocument interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface IAWADocument
    {
        /// <summary>
        /// Because this interface is dispatch-based, COM clients can reach its members by name at
        /// run time rather than through a fixed vtable.
        /// </summary>
        Extents DocExtents { get; set; }
        Labels Labels { get; set; }
        LayerDocument LayerDoc { get; set; }
        /// <summary>
        /// IsVisible has only a getter, so visibility cannot be set through this contract.
        /// </summary>
        bool IsVisible { get; }
        /// <summary>
        /// One method serves every NODE_SEARCH_ON criterion by taking the search value as Object,
        /// so the value's runtime type has to suit the criterion that is passed.
        /// </summary>
        Node GetNode(NODE_SEARCH_ON SearchCriteria, Object SearchValue);
        /// <summary>
        /// The handle comes back as a long, which is the same type as EntityHandle on every entity
        /// interface.
        /// </summary>
        long GetNextHandle();
        /// <summary>
        /// The rectangle is passed as four doubles in the same left, top, right, bottom order that
        /// IRect uses. SelAlgo is a plain Int16, and SELECTION_ALGO below names the values 0 and 1,
        /// so a caller holding that enum must cast it here.
        /// </summary>
        Entities FindEntitiesInRect(double left,
                                    double top,
                                    double right,
                                    double bottom,
                                    Int16 SelAlgo);
        bool HasEntities();
    }

    /// <summary>
    /// IArea interface.
    /// </summary>
    /// 
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface IArea : IEntity
    {
        /// <summary>
        /// IArea redeclares every IEntity member, and that hides the base declarations.
        /// EntityHandle is get-only here, but IEntity still declares a setter, so an implementation
        /// must provide both.
        /// </summary>
        long EntityHandle { get; }
        string ACADHandle { get; set; }
        string ACADNWHandle { get; set; }
        Int32 ColorIndex { get; set; }
        long Layer { get; set; }
        Int32 LineType { get; set; }
        double LineWeight { get; set; }
        ENTITY_TYPE EntityType { get; set; }
        Int16 IconID { get; set; }
        string Label { get; set; }
        string Description { get; set; }
        bool IsSelected { get; set; }
        Int32 PatternStyle { get; set; }
        Int32 FillTransparency { get; set; }
        Int32 FillColor { get; set; }
        /// <summary>
        /// The outline is held as a replaceable VertexIterator. GetCentroid returns a point
        /// computed by the implementation, not a stored one.
        /// </summary>
        VertexIterator ListVertices { get; set; }
        double AreaMeasured { get; set; }
        Point3d GetCentroid();
        bool DisplayOutletLink { get; set; }
        Int32 OutletLinkColor { get; set; }
        double OutletLinkWidth { get; set; }
        Int32 OutletLinkStyle { get; set; }
    }
    
    /// <summary>
    /// IAreas interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface IAreas : IEnumerable<Area>
    {
        /// <summary>
        /// IAreas extends only IEnumerable&lt;Area&gt;, so these list-style members are declared
        /// here rather than inherited from IList, and foreach works through GetEnumerator.
        /// </summary>
        void Add(Area NewArea);
        void Clear();
        bool Contains(Area AreaToCheck);
        void CopyTo(Area[] ArrAreas, int AreaIndex);
        int Count { get; }
        int IndexOf(Area AreaToCheck);
        void Insert(int AreaIndex, Area NewArea);
        bool Remove(Area AreaToRemove);
        void RemoveAt(int AreaIndex);
        Area this[int AreaIndex] { get; set; }
    }

    /// <summary>
    /// ICADLayers Interface
    /// </summary>
    /// 
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICADLayers
    {
        /// <summary>
        /// Each getter delivers its value through the ref parameter. The bool return is separate
        /// from that value, so callers should check it before using the ref output.
        /// </summary>
        bool GetNameAt(long LayerID, ref string LayerName);
        bool GetIsVisibleAt(long LayerID, ref bool IsVisible);
        bool GetColorAt(long LayerID, ref Int32 ColorIndex);
        bool SetNameAt(long LayerID, string Name);
        bool SetIsVisibleAt(long LayerID, bool IsVisible);
        bool SetColorAt(long LayerID, Int32 ColorIndex);
        long GetNumLayers();
        /// <summary>
        /// The caller supplies the layer ID together with the name, visibility and color, rather
        /// than having one generated.
        /// </summary>
        bool AddLayer(long LayerID, string Name,
                      bool IsVisible, Int32 ColorIndex);
    }

    /// <summary>
    /// IControlNode interface.
    /// </summary>
    /// 
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IControlNode : INode, IEntity
    {
        /// <summary>
        /// INode already extends IEntity, so listing IEntity again adds nothing. The redeclarations
        /// below hide both bases' same-named members.
        /// </summary>
        long EntityHandle { get; }
        string ACADHandle { get; set; }
        string ACADNWHandle { get; set; }
        Int32 ColorIndex { get; set; }
        long Layer { get; set; }
        Int32 LineType { get; set; }
        double LineWeight { get; set; }
        ENTITY_TYPE EntityType { get; set; }
        Int16 IconID { get; set; }
        string Label { get; set; }
        string Description { get; set; }
        bool IsSelected { get; set; }
        Int32 PatternStyle { get; set; }
        Int32 FillTransparency { get; set; }
        Int32 FillColor { get; set; }

        /// <summary>
        /// Like a link, a control node has a from node, a to node and a vertex list, and it also
        /// carries an insert point like a node.
        /// </summary>
        Node FromNode { get; set; }
        Node ToNode { get; set; }
        VertexIterator ListVertices { get; set; }

        /// <summary>
        /// ComVisible(false) keeps IsFlapGate out of the COM view of this interface.
        /// InvertElevation stays visible here, while INode marks its own InvertElevation hidden.
        /// </summary>
        [ComVisible(false)]
        bool IsFlapGate { get; set; }
        Point3d InsertPoint { get; set; }
        CONTROL_NODE_TYPE ControlNodeType { get; set; }        
        double InvertElevation { get; set; }
        VertexIterator GetControlNodeVertices();
        Point3d GetControlNodeMidPoint();
    }

    /// <summary>
    /// IControlNodes interface.
    /// </summary>
    /// 
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IControlNodes : IEnumerable<ControlNode>
    {
        void Add(ControlNode NewNode);
        void Clear();
        bool Contains(ControlNode NodeToCheck);
        void CopyTo(ControlNode[] ArrNodes, int NodeIndex);
        int Count { get; }
        int IndexOf(ControlNode NodeToCheck);
        void Insert(int NodeIndex, ControlNode NewNode);
        bool Remove(ControlNode NodeToRemove);
        void RemoveAt(int NodeIndex);
        ControlNode this[int NodeIndex] { get; set; }
    }

    /// <summary>
    /// Entities interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEntities : IList<Entity>
    {
        /// <summary>
        /// IEntities extends IList&lt;Entity&gt;, so these redeclarations hide IList members with
        /// the same signatures. A single public method in an implementing class satisfies both
        /// declarations.
        /// </summary>
        void Add(Entity NewEntity);
        void Clear();
        bool Contains(Entity EntityToCheck);
        void CopyTo(Entity[] ArrEntitys, int EntityIndex);
        int Count { get; }
        int IndexOf(Entity EntityToCheck);
        void Insert(int EntityIndex, Entity NewEntity);
        bool Remove(Entity EntityToRemove);
        void RemoveAt(int EntityIndex);
        Entity this[int EntityIndex] { get; set; }
        /// <summary>
        /// These four methods return the typed collection interfaces declared in this file: nodes,
        /// control nodes, links and areas.
        /// </summary>
        Nodes GetNodes();
        ControlNodes GetControlNodes();
        Links GetLinks();
        Areas GetAreas();
    }

    /// <summary>
    /// IEntity interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface IEntity
    {
        /// <summary>
        /// The base contract gives every property a getter and a setter, including EntityHandle.
        /// The derived entity interfaces narrow EntityHandle to get-only.
        /// </summary>
        long EntityHandle { get; set; }
        string ACADHandle { get; set; }
        string ACADNWHandle { get; set; }
        Int32 ColorIndex { get; set; }
        long Layer { get; set; }
        Int32 LineType { get; set; }
        double LineWeight { get; set; }
        ENTITY_TYPE EntityType { get; set; }
        Int16 IconID { get; set; }
        string Label { get; set; }
        string Description { get; set; }
        bool IsSelected { get; set; }
        Int32 PatternStyle { get; set; }
        Int32 FillTransparency { get; set; }
        Int32 FillColor { get; set; }
    }

    /// <summary>
    /// ILabel interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface ILabel : IEntity
    {
        /// <summary>
        /// Beyond the shared entity properties, a label adds only InsertionPoint. That name differs
        /// from the InsertPoint used by nodes and control nodes.
        /// </summary>
        long EntityHandle { get; }
        string ACADHandle { get; set; }
        string ACADNWHandle { get; set; }
        Int32 ColorIndex { get; set; }
        long Layer { get; set; }
        Int32 LineType { get; set; }
        double LineWeight { get; set; }
        ENTITY_TYPE EntityType { get; set; }
        Int16 IconID { get; set; }
        string Label { get; set; }
        string Description { get; set; }
        bool IsSelected { get; set; }
        Int32 PatternStyle { get; set; }
        Int32 FillTransparency { get; set; }
        Int32 FillColor { get; set; }
        Point3d InsertionPoint { get; set; }
    }

    /// <summary>
    /// ILabels interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface ILabels : IList<Label>
    {
        void Add(Label NewLabel);
        void Clear();
        bool Contains(Label LabelToCheck);
        void CopyTo(Label[] ArrLabels, int LabelIndex);
        int Count { get; }
        int IndexOf(Label LabelToCheck);
        void Insert(int LabelIndex, Label NewLabel);
        bool Remove(Label LabelToRemove);
        void RemoveAt(int LabelIndex);
        Label this[int LabelIndex] { get; set; }
    }

    /// <summary>
    /// ILayer interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface ILayer
    {
        /// <summary>
        /// A layer's Handle is a long, the same type as the Layer property on entities.
        /// </summary>
        long Handle { get; set; }
        string Name { get; set; }
        Int32 ColorIndex { get; set; }
        Int32 LineType { get; set; }
        double LineWeight { get; set; }
    }

    /// <summary>
    /// ILayerDocument inerface
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

    public interface ILayerDocument
    {
        /// <summary>
        /// The legend lists are exposed as List&lt;Legend&gt; with setters, so callers can both
        /// swap a whole list and change its contents in place.
        /// </summary>
        List<Legend> NodeLegends { get; set; }
        List<Legend> ControlNodeLegends { get; set; }
        List<Legend> LinkLegend { get; set; }
        List<Legend> SubbasinLegend { get; set; }
        
        
    }
    
    /// <summary>
    /// ILayers interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILayers : IList<Layer>
    {
        /// <summary>
        /// Like IEntities, ILayers extends IList and redeclares the members that IList already
        /// defines.
        /// </summary>
        void Add(Layer NewLayer);
        void Clear();
        bool Contains(Layer LayerToCheck);
        void CopyTo(Layer[] ArrLayers, int LayerIndex);
        int Count { get; }
        int IndexOf(Layer LayerToCheck);
        void Insert(int LayerIndex, Layer NewLayer);
        bool Remove(Layer LayerToRemove);
        void RemoveAt(int LayerIndex);
        Layer this[int LayerIndex] { get; set; }
    }

    /// <summary>
    /// ILink interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface ILink : IEntity
    {
        /// <summary>
        /// ILink follows the same redeclaration pattern, then adds its end nodes, its link type and
        /// its vertices.
        /// </summary>
        long EntityHandle { get; }
        string ACADHandle { get; set; }
        string ACADNWHandle { get; set; }
        Int32 ColorIndex { get; set; }
        long Layer { get; set; }
        Int32 LineType { get; set; }
        double LineWeight { get; set; }
        ENTITY_TYPE EntityType { get; set; }
        Int16 IconID { get; set; }
        string Label { get; set; }
        string Description { get; set; }
        bool IsSelected { get; set; }
        Int32 PatternStyle { get; set; }
        Int32 FillTransparency { get; set; }
        Int32 FillColor { get; set; }
        Node FromNode { get; set; }
        Node ToNode { get; set; }
        LINK_TYPE LinkType { get; set; }
        /// <summary>
        /// The settable Vertices property and the GetLinkVertices method are separate members, and
        /// an implementation may back them differently.
        /// </summary>
        VertexIterator Vertices { get; set; }
        VertexIterator GetLinkVertices();
        Point3d GetLinkMidPoint();
    }

    /// <summary>
    /// ILinks interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface ILinks : IEnumerable<Link>
    {
        /// <summary>
        /// ILinks extends only IEnumerable&lt;Link&gt;, so it declares its list operations itself.
        /// </summary>
        void Add(Link NewLink);
        void Clear();
        bool Contains(Link LinkToCheck);
        void CopyTo(Link[] ArrLinks, int LinkIndex);
        int Count { get; }
        int IndexOf(Link LinkToCheck);
        void Insert(int LinkIndex, Link NewLink);
        bool Remove(Link LinkToRemove);
        void RemoveAt(int LinkIndex);
        Link this[int LinkIndex] { get; set; }
    }

    /// <summary>
    /// INode interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface INode : IEntity
    {
        /// <summary>
        /// INode redeclares the entity members with a get-only EntityHandle, then adds its insert
        /// point and node type.
        /// </summary>
        long EntityHandle { get; }
        string ACADHandle { get; set; }
        string ACADNWHandle { get; set; }
        Int32 ColorIndex { get; set; }
        long Layer { get; set; }
        Int32 LineType { get; set; }
        double LineWeight { get; set; }
        ENTITY_TYPE EntityType { get; set; }
        Int16 IconID { get; set; }
        string Label { get; set; }
        string Description { get; set; }
        bool IsSelected { get; set; }
        Int32 PatternStyle { get; set; }
        Int32 FillTransparency { get; set; }
        Int32 FillColor { get; set; }
        Point3d InsertPoint { get; set; }
        NODE_TYPE NodeType { get; set; }

        /// <summary>
        /// ConnectingLinks is an untyped ArrayList, so readers must cast its elements. Both this
        /// member and InvertElevation are hidden from COM.
        /// </summary>
        [ComVisible(false)]
        ArrayList ConnectingLinks { get; set; }
        [ComVisible(false)]
        double InvertElevation { get; set; }
    }

    /// <summary>
    /// INodes interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    
    public interface INodes : IEnumerable<Node>
    {
        /// <summary>
        /// INodes mirrors ILinks and IAreas: it extends IEnumerable and declares its own list
        /// members.
        /// </summary>
        void Add(Node NewNode);
        void Clear();
        bool Contains(Node NodeToCheck);
        void CopyTo(Node[] ArrNodes, int NodeIndex);
        int Count { get; }
        int IndexOf(Node NodeToCheck);
        void Insert(int NodeIndex, Node NewNode);
        bool Remove(Node NodeToRemove);
        void RemoveAt(int NodeIndex);
        Node this[int NodeIndex] { get; set; }
    }

    /// <summary>
    /// The values 0 and 1 are the only named selection modes. FindEntitiesInRect takes them as an
    /// Int16.
    /// </summary>
    public enum SELECTION_ALGO
    {
        SA_WINDOW = 0,
        SA_INTERSECTION = 1
    }

    /// <summary>
    /// The four search enums share codes 0 through 7 for the common entity fields, and their
    /// type-specific criteria start at 8.
    /// </summary>
    public enum CONTROL_NODE_SEARCH_ON
    {
        ON_ENTITY_HANDLE = 0,
        ON_ACAD_HANDLE = 1,
        ON_ACAD_NW_HANDLE = 2,
        ON_COLOR_INDEX = 3,
        ON_LAYER = 4,
        ON_ICON_ID = 5,
        ON_LABEL = 6,
        ON_DESCRIPTION = 7,
        ON_CONTROL_NODE_TYPE = 8,
        ON_LINK_INRECT = 9,
        ON_NODE_INSERT_POINT_INRECT = 10
    }

    public enum LINK_SEARCH_ON
    {
        ON_ENTITY_HANDLE = 0,
        ON_ACAD_HANDLE = 1,
        ON_ACAD_NW_HANDLE = 2,
        ON_COLOR_INDEX = 3,
        ON_LAYER = 4,
        ON_ICON_ID = 5,
        ON_LABEL = 6,
        ON_DESCRIPTION = 7,
        ON_LINK_TYPE = 8,
        ON_LINK_INRECT = 9
    }

    public enum AREA_SEARCH_ON
    {
        ON_ENTITY_HANDLE = 0,
        ON_ACAD_HANDLE = 1,
        ON_ACAD_NW_HANDLE = 2,
        ON_COLOR_INDEX = 3,
        ON_LAYER = 4,
        ON_ICON_ID = 5,
        ON_LABEL = 6,
        ON_DESCRIPTION = 7,
        ON_RECT_INAREA = 8
    }

    /// <summary>
    /// GetNode takes this enum. Code 9 searches by insert point in a rectangle, while
    /// CONTROL_NODE_SEARCH_ON gives the same member code 10.
    /// </summary>
    public enum NODE_SEARCH_ON
    {
        ON_ENTITY_HANDLE = 0,
        ON_ACAD_HANDLE = 1,
        ON_ACAD_NW_HANDLE = 2,
        ON_COLOR_INDEX = 3,
        ON_LAYER = 4,
        ON_ICON_ID = 5,
        ON_LABEL = 6,
        ON_DESCRIPTION = 7,
        ON_NODE_TYPE = 8,
        ON_NODE_INSERT_POINT_INRECT = 9
    }

    /// <summary>
    /// Every enum here assigns explicit numbers, so reordering members does not change their
    /// integer values.
    /// </summary>
    public enum DOC_TYPE
    {
        SOLLETRO_DOC = 0,
        GIS_DOC = 1,
        DWG_DOC = 2,
        IMG_DOC = 3
    }

    /// <summary>
    /// ENTITY_TYPE.Reservoir (4) and NODE_TYPE.RESERVOIR (6) belong to different enums and carry
    /// different numbers.
    /// </summary>
    public enum ENTITY_TYPE
    {
        NODE = 0,
        LINK = 1,
        AREA = 2,
        CONTROL_NODE = 3,
        Reservoir = 4
    }

    public enum CONTROL_NODE_TYPE
    {
        PUMP = 0,
        ORIFICE = 1,
        WEIR = 2,
        OUTLET = 3,
        VALVE = 4
    }

    /// <summary>
    /// CONVEYANCE_LINK is the only link kind declared.
    /// </summary>
    public enum LINK_TYPE
    {
        CONVEYANCE_LINK = 0
    }

    /// <summary>
    /// NODEPOSITION names the two ends of a connection as upstream (0) and downstream (1).
    /// </summary>
    public enum NODEPOSITION
    {
        UPSTREAM_NODE = 0,
        DOWNSTREAM_NODE = 1
    }

    /// <summary>
    /// NODE_TYPE numbers the node kinds 0 through 6, and INode.NodeType uses these values.
    /// </summary>
    public enum NODE_TYPE
    {
        JUNCTION = 0,
        OUTFALL = 1,
        STORAGE = 2,
        FLOW_DIVERSION = 3,
        INLET = 4,
        TANK = 5,
        RESERVOIR = 6
    }
}
