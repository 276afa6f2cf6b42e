/*
 * Binds the base database to a new SSADocument at construction and exposes that document through a
 * typed property.
 */
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
 

namespace Autodesk.SOLLETRO.SSA.Data
{
    public class SSADatabase : SOLLETRODatabase
    {
        #region Constructor
        /// <summary>
        /// SSADatabase Constructor
        /// </summary>
        public SSADatabase()
        {
            base.m_SOLLETRODoc = new SSADocument();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The getter casts with as, so it returns null if the base document was replaced by one
        /// that is not an SSADocument.
        /// </summary>
        public SSADocument SSADoc
        {
            get { return base.SOLLETRODoc as SSADocument; }
            set { base.SOLLETRODoc = value; }
        }
        #endregion 
    }
}
