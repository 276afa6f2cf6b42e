namespace Autodesk.SOLLETRO.Data 
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Class representing Label objects in a project and provides the methods and properties for
    /// manipulating the label objects
    /// </summary>
    [ProgId("SOLLETRO.Label")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Label : Entity, ILabel, ICloneable
    {
        #region Member Variables...

        private Point3d m_insertionPoint;
        private Font m_FontSetting; 
        #endregion

        #region Constructors...

        /// <summary>
        /// Default constructor for Label class.
        /// </summary>
        public Label()
        {
            m_insertionPoint = new Point3d();
            // New labels start with 8-point Arial.
            m_FontSetting = new Font("Arial",8.0f);
        }

        /// <summary>
        /// Constructor for Label class that creates a label from an existing one.
        /// </summary>
        /// <param name="ObjToCopy">Label objet to copoy from.</param>
        public Label(Label ObjToCopy) : base(ObjToCopy)
        {
            // Only XCoor and YCoor are copied. Any other coordinate keeps the value a freshly
            // constructed Point3d has.
            m_insertionPoint = new Point3d();
            m_insertionPoint.XCoor = ObjToCopy.InsertionPoint.XCoor;
            m_insertionPoint.YCoor = ObjToCopy.InsertionPoint.YCoor;
            // The Font reference is shared, not copied, so disposing it through one label affects
            // the other.
            m_FontSetting = ObjToCopy.FontSetting;
        }     

        #endregion

        #region Properties for the Label class...

        /// <summary>
        /// Gets or sets the insertion point for the label's text.
        /// </summary>
        public Point3d InsertionPoint
        {
            get
            {
                return m_insertionPoint;
            }

            set
            {
                m_insertionPoint = value;
            }
        }

        /// <summary>
        /// Gets or sets the font/text formatting to be used for the label's text. 
        /// </summary>
        public Font FontSetting
        {
            get
            {
                return m_FontSetting;
            }
            set
            {
                m_FontSetting = value;
            }
        }       

        #endregion

        #region ICLoneable Methods...

        /// <summary>
        /// Invokes a bitwise copy to create a new Label from the current one.
        /// </summary>
        /// <returns>The newly created label.</returns>
        public object Clone()
        {
            // MemberwiseClone does not run the copy constructor. Reference-type fields, including
            // m_FontSetting and those of Entity, end up shared between the original and the clone.
            return this.MemberwiseClone();
        }
        #endregion
    };
}
