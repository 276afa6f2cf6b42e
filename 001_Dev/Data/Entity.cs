/*
 * Holds the drawing attributes shared by every drawn element, on top of the handle and label that
 * come from SOLLETROObject. Each attribute is a plain field behind a get/set property with no
 * checks, so any value is stored as given. The copy constructor first chains to SOLLETROObject's
 * copy, then copies every field declared here. Node's copy constructor relies on this, while
 * Node.CopyProperties reaches only the handle and label.
 */
using System;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// Base of every drawn element of a document (node, link, control node, area, label)
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class Entity : SOLLETROObject, IEntity
    {
        private string m_ACADHandle;
        private string m_ACADNWHandle;
        private Int32 m_ColorIndex;
        private long m_Layer;
        private Int32 m_LineType;
        private double m_LineWeight;
        private ENTITY_TYPE m_EntityType;
        private Int16 m_IconID;
        private string m_Description;
        private bool m_IsSelected;
        private Int32 m_PatternStyle;
        private Int32 m_FillTransparency;
        private Int32 m_FillColor;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Entity()
        {
            // Only the three strings need setting here; the numeric fields start at zero and
            // IsSelected starts at false.
            m_ACADHandle = string.Empty;
            m_ACADNWHandle = string.Empty;
            m_Description = string.Empty;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="ObjToCopy">The object from which to copy</param>
        public Entity(Entity ObjToCopy)
            : base(ObjToCopy)
        {
            m_ACADHandle = ObjToCopy.m_ACADHandle;
            m_ACADNWHandle = ObjToCopy.m_ACADNWHandle;
            m_ColorIndex = ObjToCopy.m_ColorIndex;
            m_Layer = ObjToCopy.m_Layer;
            m_LineType = ObjToCopy.m_LineType;
            m_LineWeight = ObjToCopy.m_LineWeight;
            m_EntityType = ObjToCopy.m_EntityType;
            m_IconID = ObjToCopy.m_IconID;
            m_Description = ObjToCopy.m_Description;
            // IsSelected is copied too, so a copy of a selected entity starts out selected.
            m_IsSelected = ObjToCopy.m_IsSelected;
            m_PatternStyle = ObjToCopy.m_PatternStyle;
            m_FillTransparency = ObjToCopy.m_FillTransparency;
            m_FillColor = ObjToCopy.m_FillColor;
        }

        /// <summary>
        /// Nodes.SearchNodes matches this by exact, case-sensitive string equality against the
        /// search value's ToString().
        /// </summary>
        public string ACADHandle
        {
            get { return m_ACADHandle; }
            set { m_ACADHandle = value; }
        }

        public string ACADNWHandle
        {
            get { return m_ACADNWHandle; }
            set { m_ACADNWHandle = value; }
        }

        /// <summary>
        /// SearchNodes converts the search value with Convert.ToInt32 before comparing, so for
        /// example the string "3" matches a colour index of 3.
        /// </summary>
        public Int32 ColorIndex
        {
            get { return m_ColorIndex; }
            set { m_ColorIndex = value; }
        }

        /// <summary>
        /// SearchNodes compares this against Convert.ToInt64 of the search value.
        /// </summary>
        public long Layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        public Int32 LineType
        {
            get { return m_LineType; }
            set { m_LineType = value; }
        }

        public double LineWeight
        {
            get { return m_LineWeight; }
            set { m_LineWeight = value; }
        }

        /// <summary>
        /// Node's default constructor sets this to ENTITY_TYPE.NODE; Entity's own constructor
        /// leaves it at its default.
        /// </summary>
        public ENTITY_TYPE EntityType
        {
            get { return m_EntityType; }
            set { m_EntityType = value; }
        }

        /// <summary>
        /// SearchNodes widens this Int16 so it can compare it with Convert.ToInt64 of the search
        /// value.
        /// </summary>
        public Int16 IconID
        {
            get { return m_IconID; }
            set { m_IconID = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public bool IsSelected
        {
            get { return m_IsSelected; }
            set { m_IsSelected = value; }
        }

        public Int32 PatternStyle
        {
            get { return m_PatternStyle; }
            set { m_PatternStyle = value; }
        }

        public Int32 FillTransparency
        {
            get { return m_FillTransparency; }
            set { m_FillTransparency = value; }
        }

        public Int32 FillColor
        {
            get { return m_FillColor; }
            set { m_FillColor = value; }
        }
    }
}
