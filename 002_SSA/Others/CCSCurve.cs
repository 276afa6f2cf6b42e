using System;
using System.Linq;
using System.Text;

using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Others
{
    /// <summary>
    /// CCS Curve Class
    /// </summary>
    public class CCSCurve : Curve
    {
        /// <summary>
        /// These six values extend Curve. The copy constructor lists each one, so a field added
        /// here must be added there too, or copies lose it.
        /// </summary>
        private double m_Length;                        // Length
        private double m_Slope;                         // Slope
        private double m_MaxElevation;                  // MaxElevation Obtained after calculation
        private double m_LeftManningRougness;           // Left Manning Roughness
        private double m_RightManningRougness;          // Right Manning Roughness
        private double m_ChannelManningRougness;        // Channel Manning Roughness

        // ==================================================================
        // Constructors 
        // ==================================================================
        public CCSCurve()
        {
            // Curve() has already run and given the curve a new vertex store; this only zeroes the
            // six local values.
            InitDefaults();
        }

        /// <summary>
        /// base(ObjToCopy) copies the shared Curve fields, and the six doubles below are copied by
        /// value.
        /// </summary>
        public CCSCurve(CCSCurve ObjToCopy)
            : base(ObjToCopy)
        {
            m_Length = ObjToCopy.Length;
            m_Slope = ObjToCopy.Slope;
            m_MaxElevation = ObjToCopy.MaxElevation;
            m_LeftManningRougness = ObjToCopy.LeftManningRougness;
            m_RightManningRougness = ObjToCopy.RightManningRougness;
            m_ChannelManningRougness = ObjToCopy.ChannelManningRougness;
        }

        // ==================================================================
        // Public Methods 
        // ==================================================================

        /// <summary>
        /// Length of Curve 1
        /// </summary>
        public double Length
        {
            set { m_Length = value; }
            get { return m_Length; }
        }

        /// <summary>
        /// Slope of Curve 1
        /// </summary>
        public double Slope
        {
            set { m_Slope = value; }
            get { return m_Slope; }
        }

        /// <summary>
        /// Max Elevation of Curve 1
        /// </summary>
        public double MaxElevation
        {
            set { m_MaxElevation = value; }
            get { return m_MaxElevation; }
        }

        /// <summary>
        /// Left Manning Roughness of Curve 1
        /// </summary>
        public double LeftManningRougness
        {
            set { m_LeftManningRougness = value; }
            get { return m_LeftManningRougness; }
        }

        /// <summary>
        /// Right Manning Roughness of Curve 1
        /// </summary>
        public double RightManningRougness
        {
            set { m_RightManningRougness = value; }
            get { return m_RightManningRougness; }
        }

        /// <summary>
        /// Channel Manning Roughness of Curve 1
        /// </summary>
        public double ChannelManningRougness
        {
            set { m_ChannelManningRougness = value; }
            get { return m_ChannelManningRougness; }
        }

        // ==================================================================
        // Private Members 
        // ==================================================================

        /// <summary>
        /// initializes class members
        /// </summary>
        private void InitDefaults()
        {
            // local copies of member layer properties
            m_Length = 0.0;
            m_Slope = 0.0;
            m_MaxElevation = 0.0;
            m_LeftManningRougness = 0.0;
            m_RightManningRougness = 0.0;
            m_ChannelManningRougness = 0.0;
        }

        // ==================================================================
        // Public Non-Property Members 
        // ==================================================================

        /// <summary>
        /// Imports user defined UnitHydrograph data 
        /// </summary>
        public void ImportUserDefinedUHData(ref VertexIterator CurrVertexIterator, string FilePath)
        {
            string[] CSVSeperator = { "\t" };
            string[] UHSeperator = { " " };
            string[] Values = null;
            
            // Create a new vertex
            Point3d CurrVertex = null;

            // A missing file returns quietly with the iterator unchanged. A read or parse failure
            // propagates, and vertices already added stay in the iterator.
            try
            {
                // check for file existence before we load it
                if (!System.IO.File.Exists(FilePath))
                    return;

                // read the file line by line using the system default encoding,
                // values on a line are separated by spaces
                using (System.IO.StreamReader CurrReader = new System.IO.StreamReader(FilePath, System.Text.Encoding.Default))
                {
                    // An empty file gives null here. It is turned into an empty string, so the
                    // loop starts, skips it and then ends.
                    string Line = (CurrReader.ReadLine() ?? string.Empty).Trim();

                    while (Line != null)
                    {

                        if (Line != string.Empty)
                        {
                            // Runs of spaces count as one separator; tabs do not separate values.
                            Values = Line.Split(UHSeperator, StringSplitOptions.RemoveEmptyEntries);

                            // Lines with any other count of values are skipped, which drops the
                            // title line that SaveUserDefinedUHData writes.
                            if (Values.Length == 2)
                            {
                                // Create a new vertex
                                CurrVertex = new Point3d();

                                // Values are parsed with the current culture, the same one
                                // SaveUserDefinedUHData formats them with, and a non-numeric value
                                // throws. For example, "0.5 2.25" adds the vertex (0.5, 2.25).
                                CurrVertex.XCoor = Convert.ToDouble(Values[0]);
                                CurrVertex.YCoor = Convert.ToDouble(Values[1]);

                                // Add tp Curve
                                CurrVertexIterator.Add(CurrVertex);
                            }
                        }

                        // ?. yields null at end of file, which ends the loop.
                        Line = CurrReader.ReadLine()?.Trim();

                    } // end of file
                }
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// Save user defined hydrograph data
        /// </summary>
        public void SaveUserDefinedUHData(Curve UserDefinedCurve, string FilePath)
        {
            System.IO.StreamWriter fStream = null;
            System.Text.StringBuilder UHData = null;

            // X is written as is. Y gets three to four decimals, so 2.5 becomes " 2.500" and
            // 1.23456 becomes " 1.2346".
            string WellSpacedFormat = " {0, 0:0.000#}";
            string WellSpacedFormatL = " {0}";

            // Creates the file at FilePath or overwrites it.
            try
            {
                // now open save file
                fStream = new System.IO.StreamWriter(FilePath);
                UHData = new System.Text.StringBuilder();

                // The layout is a blank line, the title line, then one "X Y" line per point, such
                // as " 0.5 2.500".
                UHData.AppendLine();
                UHData.Append("Autodesk® Storm and Sanitary Analysis Stand-Alone 2012 Beta Curve Data");
                UHData.AppendLine();

                // An empty curve writes only the blank line and the title.
                if (UserDefinedCurve.CurveData.Count > 0)
                {
                    foreach (Point3d currPoint in UserDefinedCurve.CurveData)
                    {
                        UHData.AppendLine();
                        UHData.AppendFormat(WellSpacedFormatL, currPoint.XCoor);
                        UHData.AppendFormat(WellSpacedFormat, currPoint.YCoor);
                    }
                }

                // now write out the whole thing
                if (UHData.Length > 0)
                {
                    fStream.WriteLine(UHData);
                    fStream.Close();
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
