namespace Autodesk.SOLLETRO.Data 
{
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a collection of enities in a project which may contain both clones and real objects.
    /// For class objects to be color coded initially, first convert to Areas.
    /// For establishing topology, first convert to Nodes and Links.
    /// Other entities are ignored in these operations.
    /// </summary>
    [ProgId("SOLLETRO.Entities")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Entities : List<Entity>, IEntities
    {
        /// <summary>
        /// Gets the collection of Nodes stored in the Entities collection.
        /// </summary>
        /// <returns>Nodes collection.</returns>
        public Nodes GetNodes()
        {
            // Each Get method filters on EntityType and then casts, keeping list order. Entities
            // of any other type are skipped. The returned collection shares references with this
            // list.
            Nodes objNodes = new Nodes();

            // Get all the Nodes in the set
            IEnumerable<Entity> objQueNodeResult =
                from Entity CurEntity in this where CurEntity.EntityType == ENTITY_TYPE.NODE select CurEntity;
            // Cast relies on EntityType matching the runtime type. An entity marked NODE that is
            // not a Node throws InvalidCastException while AddRange enumerates the query.
            objNodes.AddRange(objQueNodeResult.Cast<Node>());
            return objNodes;
        }

        /// <summary>
        /// Gets the collection of Control Nodes stored in the Entities collection.
        /// </summary>
        /// <returns>Control Nodes collection.</returns>
        public ControlNodes GetControlNodes()
        {
            ControlNodes objControlNodes = new ControlNodes();

            // Get all the ControlNodes in the set
            IEnumerable<Entity> objQueControlNodeResult =
                from Entity CurEntity in this where CurEntity.EntityType == ENTITY_TYPE.CONTROL_NODE select CurEntity;
            objControlNodes.AddRange(objQueControlNodeResult.Cast<ControlNode>());
            return objControlNodes;
        }

        /// <summary>
        /// Gets the collection of Links stored in the Entities collection.
        /// </summary>
        /// <returns>Links collection.</returns>
        public Links GetLinks()
        {
            Links objLinks = new Links();

            // Get all the Links in the set
            IEnumerable<Entity> objQueLinkResult =
                from Entity CurEntity in this where CurEntity.EntityType == ENTITY_TYPE.LINK select CurEntity; 
            objLinks.AddRange(objQueLinkResult.Cast<Link>());
            return objLinks;
        }

        /// <summary>
        /// Gets the collection of Areas stored in the Entities collection.
        /// </summary>
        /// <returns>Areas collection.</returns>
        public Areas GetAreas()
        {
            Areas objAreas = new Areas();

            // Get all the Areas in the set
            IEnumerable<Entity> objQueAreaResult =
                from Entity CurEntity in this where CurEntity.EntityType == ENTITY_TYPE.AREA select CurEntity;
            // The new Areas has ActiveDocument null and holds the same Area objects as this list.
            objAreas.AddRange(objQueAreaResult.Cast<Area>());
            return objAreas;
        }
    };
}
