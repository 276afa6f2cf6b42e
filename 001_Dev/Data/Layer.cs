using System;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// A class which represents a layer
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.Layer")]
    public class Layer : ILayer, ICloneable
    {
        /// <summary>
        /// All fields are value types or an immutable string, so the shallow copy made by Clone
        /// shares nothing mutable with the source layer.
        /// </summary>
        private long m_Handle;
        private string m_Name;
        private int m_ColorIndex;
        private int m_LineType;
        private double m_LineWeight;

        /// <summary>
        /// Gets or sets Layer Handle
        /// </summary>
        /// <returns>Layer Handle</returns>
        public long Handle
        {
            get { return m_Handle; }
            set { m_Handle = value; }
        }

        /// <summary>
        /// Gets or sets Layer Name
        /// </summary>
        /// <returns>Layer Name</returns>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Gets or sets Color Index
        /// </summary>
        /// <returns>Color Index</returns>
        public int ColorIndex
        {
            get { return m_ColorIndex; }
            set { m_ColorIndex = value; }
        }

        /// <summary>
        /// Gets or sets Line Type
        /// </summary>
        /// <returns>Line Type</returns>
        public int LineType
        {
            get { return m_LineType; }
            set { m_LineType = value; }
        }

        /// <summary>
        /// Gets or sets Line Weight
        /// </summary>
        /// <returns>Line Weight</returns>
        public double LineWeight
        {
            get { return m_LineWeight; }
            set { m_LineWeight = value; }
        }

        /// <summary>
        /// Clones this instsance
        /// </summary>
        /// <returns>Shallow copy of the instance</returns>
        public object Clone()
        {
            // A change to the clone's Name, ColorIndex, LineType or LineWeight never affects the
            // source layer.
            return this.MemberwiseClone();
        }

    }
}
