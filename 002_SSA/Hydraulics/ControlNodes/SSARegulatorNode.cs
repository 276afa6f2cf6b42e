using System;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes
{
    /// <summary>
    /// Semantics: Base class define all the properties common to various ControlNodes in SSA SWMM
    /// </summary>
    public class SSARegulatorNode:ControlNode
    {

        #region Class Members
        private CONTROL_NODE_RESULTS m_OutputResults;    //Control node output results.

        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor. Initialize the class members with their default values.
        /// </summary>
        public SSARegulatorNode()
        {   
            // Implicitly runs the ControlNode default constructor first.
            this.m_OutputResults = new CONTROL_NODE_RESULTS();
        }

        /// <summary>
        /// Copy Constructor. 
        /// </summary>
        /// <param name="ObjToCopy">Object for designated Type to create a copy.</param>
        public SSARegulatorNode(SSARegulatorNode ObjToCopy):base(ObjToCopy)
        {
            // Takes the source's results by plain assignment. A copied node is not reset to empty
            // results.
            this.m_OutputResults = ObjToCopy.OutputResults;
        }


        #endregion

        #region Class Properties
        public CONTROL_NODE_RESULTS OutputResults
        {
            get { return this.m_OutputResults; }
            set { this.m_OutputResults = value; }
        }
        #endregion

    }
}
