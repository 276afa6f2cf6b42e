using System;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// Base of every object of a document: a handle and a label
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SOLLETROObject
    {
        /// <summary>
        /// Starts at 0 and an empty label, so Label is non-null until a caller assigns null through
        /// the setter.
        /// </summary>
        private long m_EntityHandle;
        private string m_Label;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SOLLETROObject()
        {
            m_EntityHandle = 0;
            m_Label = string.Empty;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy">The object from which to copy</param>
        public SOLLETROObject(SOLLETROObject ObjToCopy)
        {
            // CopyProperties reads ObjToCopy's fields directly, so a null argument throws
            // NullReferenceException.
            CopyProperties(ObjToCopy);
        }

        /// <summary>
        /// Gets or sets the handle of the object
        /// </summary>
        public long EntityHandle
        {
            get { return m_EntityHandle; }
            set { m_EntityHandle = value; }
        }

        /// <summary>
        /// Gets or sets the label of the object
        /// </summary>
        public string Label
        {
            get { return m_Label; }
            set { m_Label = value; }
        }

        /// <summary>
        /// Copies the handle and label of another object
        /// </summary>
        /// <param name="ObjToCopy">The object from which to copy</param>
        public void CopyProperties(SOLLETROObject ObjToCopy)
        {
            // The label string is shared rather than copied, which strings' immutability makes
            // harmless.
            m_EntityHandle = ObjToCopy.m_EntityHandle;
            m_Label = ObjToCopy.m_Label;
        }
    }
}
