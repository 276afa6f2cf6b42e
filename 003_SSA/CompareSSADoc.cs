/*
 * Finds what changed between two SSA documents and stores the result in a change collection that
 * both public properties expose. The path-based Compare loads two SPF files into new SSADocument
 * objects and then calls the document-based Compare in COMPARE mode. That Compare puts each
 * document's nodes, control nodes, links and areas into per-document entity lists held in fields,
 * then creates a new ChangeDataCollection. COMPARE mode runs the added, deleted and modified
 * passes, and MERGE mode runs the new and same passes. GetModifiedElements pairs up entities found
 * in both documents, splits them by entity type, and CheckNodesForModification splits the nodes
 * further by node type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.IO;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    /// <summary>
    /// Represents a Compare tool instance
    /// </summary>
    public partial class CompareSSADoc : ICompareSSADoc
    {
        #region Public Properties
        /// <summary>
        /// Gets the List of all ChangedData Objects
        /// </summary>
        public List<ChangedData> UpdatedData
        {
            get
            {
                // Returns null until a document-based Compare gets past its argument checks,
                // because the constructor clears the field and only Compare assigns it.
                return m_UpdatedData;
            }
        }

        /// <summary>
        /// Gets the List of all ChangedData Objects
        /// </summary>
        public ChangeDataCollection ListUpdatedData
        {
            get
            {
                // Reads the same field as UpdatedData, so both properties always refer to one
                // result object.
                return m_UpdatedData;
            }
        }
        #endregion

        #region Public Methods
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises new instance of CompareSSADoc Class
        /// </summary>
        public CompareSSADoc()
        {
            // A null result lets callers tell that no comparison has run yet.
            m_UpdatedData = null;
            // The default mode stays in effect for document-based comparisons; only the path-based
            // Compare replaces it.
            m_ProjectMode = PROJECT_MODE.ELEVATION;
        }
        #endregion

        /// <summary>
        /// Compare the given Previous and Existing documents
        /// </summary>
        /// <param name="PreviousDocument">Previous Document - Document that is to be compared</param>
        /// <param name="ExistingDocument">Existing Document that is to be compared against the previous one</param>
        public void Compare(SSADocument PreviousDocument, SSADocument ExistingDocument, COMPARE_MODE Mode)
        {
            // Null input returns without touching any field, so UpdatedData still holds the result
            // of any earlier call.
            if (null == PreviousDocument || null == ExistingDocument)
            {
                return;
            }
            // Comparing an instance with itself is skipped, and the earlier result is kept.
            if (object.ReferenceEquals(PreviousDocument, ExistingDocument))
            {
                return;
            }
            // These checks only avoid assigning a reference the field already holds; afterwards
            // both fields always name the pair being compared.
            if (!object.ReferenceEquals(PreviousDocument, m_PreviousDocument))
            {
                m_PreviousDocument = PreviousDocument;
            }
            if (!object.ReferenceEquals(ExistingDocument, m_ExistingDocument))
            {
                m_ExistingDocument = ExistingDocument;
            }
            // New lists on each call keep entities from an earlier pair out of this comparison.
            // Each list is filled in the order nodes, control nodes, links, areas.
            m_PreviousDocEntities = new List<Entity>();
            m_ExistingDocEntities = new List<Entity>();
            m_PreviousDocEntities.AddRange(PreviousDocument.Nodes.Cast<Entity>());
            m_PreviousDocEntities.AddRange(PreviousDocument.ControlNodes.Cast<Entity>());
            m_PreviousDocEntities.AddRange(PreviousDocument.Links.Cast<Entity>());
            m_PreviousDocEntities.AddRange(PreviousDocument.Areas.Cast<Entity>());
            m_ExistingDocEntities.AddRange(ExistingDocument.Nodes.Cast<Entity>());
            m_ExistingDocEntities.AddRange(ExistingDocument.ControlNodes.Cast<Entity>());
            m_ExistingDocEntities.AddRange(ExistingDocument.Links.Cast<Entity>());
            m_ExistingDocEntities.AddRange(ExistingDocument.Areas.Cast<Entity>());
            // A fresh collection replaces the previous result before any mode-specific pass runs.
            // A mode other than COMPARE or MERGE leaves it empty.
            m_UpdatedData = new ChangeDataCollection();
            if (COMPARE_MODE.COMPARE == Mode)
            {
                // Additions, then deletions, then modifications; only the last pass takes the
                // documents as arguments, and the other two work from the entity-list fields.
                GetAddedElement();
                GetDeletedElement();
                GetModifiedElements(PreviousDocument, ExistingDocument);
            }
            else if (COMPARE_MODE.MERGE == Mode)
            {
                // MERGE mode runs the new-element and same-element passes instead of the three
                // COMPARE passes.
                GetNewElement();
                GetSameElements();
            }
        }

        /// <summary>
        /// Compares two SPF documents
        /// </summary>
        /// <param name="PreviousSpfPath">Full path of the Document that is to be compared</param>
        /// <param name="ExistingSpfPath">Full path of the document that is to be compared against the previous one</param>
        /// <param name="TempPath">Temporary Path where documents will be extracted</param>
        /// <param name="ProjectMode">Mode of the projects</param>
        public bool Compare(string PreviousSpfPath, string ExistingSpfPath, string TempPath, PROJECT_MODE ProjectMode)
        {
            SpfAccess objSpfAccess = null;
            try
            {
                // Only empty strings are rejected here. A null file path reaches File.Exists,
                // which returns false for null, so the method still returns false.
                if (string.Empty == PreviousSpfPath || string.Empty == ExistingSpfPath || string.Empty == TempPath)
                {
                    return false;
                }
                if (false == System.IO.File.Exists(PreviousSpfPath) || false == System.IO.File.Exists(ExistingSpfPath))
                {
                    return false;
                }
                // A missing temporary root is created instead of being treated as an error.
                if (false == System.IO.Directory.Exists(TempPath))
                {
                    System.IO.Directory.CreateDirectory(TempPath);
                }
                // The folder names are joined by plain concatenation, so TempPath must end with a
                // separator. For example, "Temp\\" gives "Temp\\PreviousDoc\\", but "Temp" would
                // give "TempPreviousDoc\\".
                string PreviousDocPath = TempPath + "PreviousDoc\\";
                string ExistingDocPath = TempPath + "ExistingDoc\\";
                // Any folder left from an earlier run is deleted recursively and then recreated,
                // so each comparison starts with empty folders.
                if (System.IO.Directory.Exists(PreviousDocPath))
                {
                    System.IO.Directory.Delete(PreviousDocPath, true);
                }
                System.IO.Directory.CreateDirectory(PreviousDocPath);
                if (System.IO.Directory.Exists(ExistingDocPath))
                {
                    System.IO.Directory.Delete(ExistingDocPath, true);
                }
                System.IO.Directory.CreateDirectory(ExistingDocPath);
                // A separate SpfAccess reads each file.
                objSpfAccess = new SpfAccess();
                m_PreviousDocument = new SSADocument();
                // Any read code other than SUCCESS returns false before the comparison, so
                // UpdatedData keeps its earlier value. m_PreviousDocument now holds the newly
                // created document.
                if (SPF_READ_ERROR_CODES.SUCCESS != objSpfAccess.ReadSpfFile(m_PreviousDocument, PreviousSpfPath))
                    return false;
                objSpfAccess = new SpfAccess();
                m_ExistingDocument = new SSADocument();
                if (SPF_READ_ERROR_CODES.SUCCESS != objSpfAccess.ReadSpfFile(m_ExistingDocument, ExistingSpfPath))
                    return false;
                // The project mode is stored only on this path, before the comparison runs.
                m_ProjectMode = ProjectMode;
                // Both documents are new, distinct instances, so the reference-equality early exit
                // in the other Compare cannot trigger here.
                this.Compare(m_PreviousDocument, m_ExistingDocument, COMPARE_MODE.COMPARE);
                objSpfAccess = null;
                // The temporary folders are removed only after a successful comparison.
                System.IO.Directory.Delete(PreviousDocPath, true);
                System.IO.Directory.Delete(ExistingDocPath, true);
                return true;
            }
            catch
            {
            }
            // Reached only after the empty catch has handled an exception; every exception, such
            // as an IO failure while creating or deleting folders, gives the same false result as
            // a bad argument.
            return false;
        }

        #region Private Methods
        /// <summary>
        /// searches for modified ssa entities between two documents
        /// </summary>
        /// <param name="PreviousDocument">First document</param>
        /// <param name="ExistingDocument">Second document</param>
        private void GetModifiedElements(SSADocument PreviousDocument, SSADocument ExistingDocument)
        {
            //Get Set of elements present in both documents
            IEnumerable<Entity> objEnumExistingNodes, objEnumPreviousNodes;
            // EntityComparer decides which entities count as the same in both documents. Intersect
            // returns distinct elements of its first sequence that have a match in the second. So
            // the existing set holds instances from the existing document, and the previous set
            // holds instances from the previous document.
            EntityComparer objComparer = new EntityComparer();
            // Intersect and the Where filters below are deferred, so the intersection runs again
            // each time one of the filtered sequences is enumerated.
            objEnumExistingNodes = m_ExistingDocEntities.Intersect(m_PreviousDocEntities, objComparer);
            objEnumPreviousNodes = m_PreviousDocEntities.Intersect(m_ExistingDocEntities, objComparer);

            #region Nodes
            //Filter the nodes
            IEnumerable<Entity> objEnumExistingNodesForCheck, objEnumPreviousNodesForCheck;
            // Despite the variable names, the intersected sets hold every entity type, and this
            // filter keeps only NODE entities.
            objEnumExistingNodesForCheck = objEnumExistingNodes.Where
            (
                delegate(Entity CurrEntity)
                {
                    return (CurrEntity.EntityType == ENTITY_TYPE.NODE);
                }
            );
            objEnumPreviousNodesForCheck = objEnumPreviousNodes.Where(
                delegate(Entity CurrEntity)
                {
                    return (CurrEntity.EntityType == ENTITY_TYPE.NODE);
                }
            );
            //Check nodes for any modification
            CheckNodesForModification(objEnumExistingNodesForCheck.Cast<Autodesk.SOLLETRO.Data.Node>(), objEnumPreviousNodesForCheck.Cast<Autodesk.SOLLETRO.Data.Node>());
            #endregion

            #region Control Nodes
            IEnumerable<Entity> ExistingControlNodesForCheck, PreviousControlNodesForCheck;
            // Control nodes are picked by EntityType CONTROL_NODE and cast to ControlNode. The
            // cast happens during enumeration and throws if an element is not a ControlNode.
            ExistingControlNodesForCheck = objEnumExistingNodes.Where
            (
                delegate(Entity CurrEntity)
                {
                    return (CurrEntity.EntityType == ENTITY_TYPE.CONTROL_NODE);
                }
            );
            PreviousControlNodesForCheck = objEnumPreviousNodes.Where(
                delegate(Entity CurrEntity)
                {
                    return (CurrEntity.EntityType == ENTITY_TYPE.CONTROL_NODE);
                }
            );
            //Check Control nodes for any modification
            CheckControlNodesForModification(ExistingControlNodesForCheck.Cast<Autodesk.SOLLETRO.Data.ControlNode>(), PreviousControlNodesForCheck.Cast<Autodesk.SOLLETRO.Data.ControlNode>());
            #endregion

            #region Links
            IEnumerable<Entity> ExistingLinksForCheck, PreviousLinksForCheck;
            // Links are picked by EntityType LINK and cast to SSALink when enumerated.
            ExistingLinksForCheck = objEnumExistingNodes.Where
            (
                delegate(Entity CurrEntity)
                {
                    return (CurrEntity.EntityType == ENTITY_TYPE.LINK);
                }
            );
            PreviousLinksForCheck = objEnumPreviousNodes.Where(
                delegate(Entity CurrEntity)
                {
                    return (CurrEntity.EntityType == ENTITY_TYPE.LINK);
                }
            );
            // Areas are in the entity lists but are not filtered or checked in this method; only
            // nodes, control nodes and links are passed on.
            CheckLinksForModification(ExistingLinksForCheck.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.SSALink>(), PreviousLinksForCheck.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links.SSALink>());
            #endregion
        }
        #endregion

        #region Private Methods: Node
        /// <summary>
        /// Check all the nodes present in both the documents for any modification
        /// </summary>
        /// <param name="ExistingDocListNodes">List of nodes from Existing Document</param>
        /// <param name="PreviousDocListNodes">List of nodes from Previous Document </param>
        private void CheckNodesForModification(IEnumerable<Autodesk.SOLLETRO.Data.Node> ExistingDocListNodes, IEnumerable<Autodesk.SOLLETRO.Data.Node> PreviousDocListNodes)
        {
            // Count() enumerates the whole deferred chain, including the intersection. Both input
            // sets come from the same comparer match, so an empty existing set means no node is
            // common to both documents.
            if (null == ExistingDocListNodes || ExistingDocListNodes.Count() == 0)
            {
                return;
            }

            IEnumerable<Autodesk.SOLLETRO.Data.Node> ExistingDocListJunctions, PreviousDocListJunctions;
            #region Junctions
            // Each node group is chosen by NodeType and cast to its concrete class. A node whose
            // NodeType matches but whose class does not throws InvalidCastException while the
            // check enumerates it.
            ExistingDocListJunctions = ExistingDocListNodes.Where
            (
                delegate(Autodesk.SOLLETRO.Data.Node CurrNode)
                {
                    return (CurrNode.NodeType == NODE_TYPE.JUNCTION);
                }
            );
            PreviousDocListJunctions = PreviousDocListNodes.Where
            (
                delegate(Autodesk.SOLLETRO.Data.Node CurrNode)
                {
                    return (CurrNode.NodeType == NODE_TYPE.JUNCTION);
                }
            );
            CheckJunctionsForModification(ExistingDocListJunctions.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Junction>(), PreviousDocListJunctions.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Junction>());
            #endregion

            // Flow diversions are the second group, matched on FLOW_DIVERSION and cast to
            // FlowDiversion.
            IEnumerable<Autodesk.SOLLETRO.Data.Node> ExistingDocListFlowDiv, PreviousDocListFlowDiv;
            #region Flow Diversion
            ExistingDocListFlowDiv = ExistingDocListNodes.Where
            (
                delegate(Autodesk.SOLLETRO.Data.Node CurrNode)
                {
                    return (CurrNode.NodeType == NODE_TYPE.FLOW_DIVERSION);
                }
            );
            PreviousDocListFlowDiv = PreviousDocListNodes.Where
            (
                delegate(Autodesk.SOLLETRO.Data.Node CurrNode)
                {
                    return (CurrNode.NodeType == NODE_TYPE.FLOW_DIVERSION);
                }
            );
            CheckFlowDiversionForModification(ExistingDocListFlowDiv.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FlowDiversion>(), PreviousDocListFlowDiv.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FlowDiversion>());
            #endregion

            IEnumerable<Autodesk.SOLLETRO.Data.Node> ExistingDocListInlets, PreviousDocListInlets;
            #region Inlets
            // Inlets are matched on INLET and cast to Inlet before being checked.
            ExistingDocListInlets = ExistingDocListNodes.Where
            (
                delegate(Autodesk.SOLLETRO.Data.Node CurrNode)
                {
                    return (CurrNode.NodeType == NODE_TYPE.INLET);
                }
            );
            PreviousDocListInlets = PreviousDocListNodes.Where
            (
                delegate(Autodesk.SOLLETRO.Data.Node CurrNode)
                {
                    return (CurrNode.NodeType == NODE_TYPE.INLET);
                }
            );
            CheckInletForModification(ExistingDocListInlets.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet>(), PreviousDocListInlets.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet>());
            #endregion

            IEnumerable<Autodesk.SOLLETRO.Data.Node> ExistingDocListOutfalls, PreviousDocListOutfalls;
            #region Outfalls
            // Outfalls are matched on OUTFALL and cast to Outfall.
            ExistingDocListOutfalls = ExistingDocListNodes.Where
            (
                delegate(Autodesk.SOLLETRO.Data.Node CurrNode)
                {
                    return (CurrNode.NodeType == NODE_TYPE.OUTFALL);
                }
            );
            PreviousDocListOutfalls = PreviousDocListNodes.Where
            (
                delegate(Autodesk.SOLLETRO.Data.Node CurrNode)
                {
                    return (CurrNode.NodeType == NODE_TYPE.OUTFALL);
                }
            );
            CheckOutfallForModification(ExistingDocListOutfalls.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Outfall>(), PreviousDocListOutfalls.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Outfall>());
            #endregion

            IEnumerable<Autodesk.SOLLETRO.Data.Node> ExistingDocListStorageNodes, PreviousDocListStorageNodes;
            #region Storage Node
            // Storage is the last of the five groups. Nodes with any NodeType other than junction,
            // flow diversion, inlet, outfall or storage are not checked here.
            ExistingDocListStorageNodes = ExistingDocListNodes.Where
            (
                delegate(Autodesk.SOLLETRO.Data.Node CurrNode)
                {
                    return (CurrNode.NodeType == NODE_TYPE.STORAGE);
                }
            );
            PreviousDocListStorageNodes = PreviousDocListNodes.Where
            (
                delegate(Autodesk.SOLLETRO.Data.Node CurrNode)
                {
                    return (CurrNode.NodeType == NODE_TYPE.STORAGE);
                }
            );
            CheckStorageNodeForModification(ExistingDocListStorageNodes.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.StorageNode>(), PreviousDocListStorageNodes.Cast<Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.StorageNode>());
            #endregion
        }
        #endregion
    }
}
