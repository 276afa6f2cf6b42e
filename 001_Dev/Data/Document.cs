using System;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// Base of every document: whether it is shown and whether its entities can be selected
    /// </summary>
    public abstract class Document
    {
        /// <summary>
        /// Read by SOLLETRODocument.GetEntitiesInRect: while false, every rectangle search returns
        /// null, so nothing can be selected.
        /// </summary>
        protected bool m_IsSelectable;
        protected bool m_IsVisible;

        /// <summary>
        /// Default constructor: a visible, selectable document
        /// </summary>
        protected Document()
        {
            // A new document starts visible and selectable; the fields are protected, so only
            // derived classes can change them.
            m_IsSelectable = true;
            m_IsVisible = true;
        }

        /// <summary>
        /// Gets true if the document is shown
        /// </summary>
        public bool IsVisible
        {
            get { return m_IsVisible; }
        }
    }

    /// <summary>
    /// A database holding one document
    /// </summary>
    public class SOLLETRODatabase : IAWADatabase
    {
        /// <summary>
        /// Null until assigned through SOLLETRODoc.
        /// </summary>
        protected SOLLETRODocument m_SOLLETRODoc;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SOLLETRODatabase()
        {
            m_SOLLETRODoc = null;
        }

        /// <summary>
        /// Gets or sets the document of the database
        /// </summary>
        public SOLLETRODocument SOLLETRODoc
        {
            get { return m_SOLLETRODoc; }
            set { m_SOLLETRODoc = value; }
        }
    }
}
