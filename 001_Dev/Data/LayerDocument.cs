/*
 * Plain data holders for legends and annotations that describe how layer values are shown.
 * LegendData pairs a numeric value with an integer colour. Legend groups those entries with a
 * title, a unit and a visibility flag. LayerDocument keeps one list of legends each for nodes,
 * control nodes, links and subbasins. AnnotationData carries a text value, colour, offsets and
 * spacing, and nothing else in this file refers to it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Autodesk.SOLLETRO.Data
{
    /// <summary>
    /// One legend entry. Both fields start at zero and are stored exactly as set, with no range
    /// checks.
    /// </summary>
    public class LegendData
    {
        private double m_Value;
        private int m_Color;

        public double Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        public int Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public LegendData()
        {
            m_Value = 0.0;
            m_Color = 0;
        }
    }

    /// <summary>
    /// A titled, unit-labelled set of legend entries. It starts hidden, with an empty title, an
    /// empty unit and an empty entry list.
    /// </summary>
    public class Legend
    {
        private List<LegendData> m_Data; // description and rendering color of each legend
        private bool m_IsVisible; // whether the legend is visible or invisible
        private string m_Title; // title of the legend
        private string m_Unit; // unit for legend values

        public List<LegendData> Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public bool IsVisible
        {
            get { return m_IsVisible; }
            set { m_IsVisible = value; }
        }

        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        public Legend()
        {
            // The entry list always exists after construction, but the Data setter accepts any
            // list, including null.
            m_Data = new List<LegendData>();
            m_Data.Clear();
            m_IsVisible = false;
            m_Title = "";
            m_Unit = "";
        }
    }

    /// <summary>
    /// Text annotation settings. Colour, offsets and spacing are plain integers stored as given and
    /// all start at zero.
    /// </summary>
    public class AnnotationData
    {
        private string m_Value;
        private int m_Color;
        private int m_XOffset;
        private int m_YOffset;
        private int m_VerticalSpacing;

        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        public int Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
        public int XOffset
        {
            get { return m_XOffset; }
            set { m_XOffset = value; }
        }
        public int YOffset
        {
            get { return m_YOffset; }
            set { m_YOffset = value; }
        }
        public int VerticalSpacing
        {
            get { return m_VerticalSpacing; }
            set { m_VerticalSpacing = value; }
        }
        public AnnotationData()
        {
            m_Value = "";
            m_Color = 0;
            m_XOffset = 0;
            m_YOffset = 0;
            m_VerticalSpacing = 0;
        }
    }
    /// <summary>
    /// Holds the four legend lists that SOLLETRODocument keeps in LayerDoc. The copy constructor
    /// there shares one instance between the source and the copy instead of copying it.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("SOLLETRO.LayerDocument")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class LayerDocument : ILayerDocument
    {
        private List<Legend> m_NodeLegends;
        private List<Legend> m_ControlNodeLegends;    
        private List<Legend> m_LinkLegend;
        private List<Legend> m_SubbasinLegend;

        public List<Legend> NodeLegends
        {
            get { return m_NodeLegends; }
            set { m_NodeLegends = value; }
        }
        public List<Legend> ControlNodeLegends
        {
            get { return m_ControlNodeLegends; }
            set { m_ControlNodeLegends = value; }
        }
        public List<Legend> LinkLegend
        {
            get { return m_LinkLegend; }
            set { m_LinkLegend = value; }
        }
        public List<Legend> SubbasinLegend
        {
            get { return m_SubbasinLegend; }
            set { m_SubbasinLegend = value; }
        }
        public LayerDocument()
        {
            // Each list starts empty. The setters replace a list wholesale, so a caller can also
            // swap in a shared list or null.
            m_NodeLegends = new List<Legend>();
            m_NodeLegends.Clear();           
            m_LinkLegend = new List<Legend>();
            m_LinkLegend.Clear();
            m_ControlNodeLegends = new List<Legend>();
            m_ControlNodeLegends.Clear();
            m_SubbasinLegend = new List<Legend>();
            m_SubbasinLegend.Clear();
        }
    }
}
