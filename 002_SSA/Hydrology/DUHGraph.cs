/*
 * Holds a hydrograph type, description, peak rate factor and a list of four-value points, and
 * moves that data between text files and an OLE DB database. ImportUnitHydrographData and
 * SaveUnitHydrographData read and write a plain text layout: an optional "UDPRF" line carries the
 * peak rate factor and each numeric line carries one point. ImportUHDataFromDatabase maps the
 * integer part of the peak rate factor to a column of the DUH table and appends that column's
 * values to a caller's list. All three methods act on the DUHGraph passed in, not on the instance
 * they are called on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data.OleDb;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{

    /// <summary>
    /// This structure holds both x and y axis point
    /// </summary>
    public struct DH_POINTS
    {
        /// <summary>
        /// One row of hydrograph data. The file import fills the fields from left to right, so a
        /// row with fewer values leaves the rest at 0.0.
        /// </summary>
        public Double APoint;  //can be tp or t/tb ratio
        public Double BPoint; //can be u value or q/qp ratio
        public Double CPoint; 
        public Double DPoint;

        public void InitDefaults()
        {
            this.APoint = 0.0;
            this.BPoint = 0.0;
            this.CPoint = 0.0;
            this.DPoint = 0.0;
        }
    }

    public class DUHGraph: SOLLETROObject
    {
        private DUH_TYPE m_Type;
        private String m_Description;
        private Double m_PeakRateFactor;
        private List<DH_POINTS> m_DHPoints;

        #region constructor
        /// <summary>
        ///  Default constructor to initialize all variables.
        /// </summary>
        public DUHGraph()
        {
            DH_POINTS lv_pnt = new DH_POINTS();
            this.m_Type = DUH_TYPE.USER_DEFINED; 
            this.m_Description = String.Empty;
            this.m_PeakRateFactor = 0.0;
            this.m_DHPoints = new List<DH_POINTS>();
            lv_pnt.InitDefaults(); 
        }
        /// <summary>
        /// A copy cosntructor.
        /// Copies the properties of specified instance and its data memebers.
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public DUHGraph(DUHGraph ObjToCopy)
            : base(ObjToCopy)
        {
            this.m_Type = ObjToCopy.Type;
            this.m_Description = ObjToCopy.Description;
            this.m_PeakRateFactor = ObjToCopy.PeakRateFactor;
            // The point list is copied into a new List, and because DH_POINTS is a struct each
            // point is copied by value, so later edits to one graph's points do not affect the
            // other.
            this.m_DHPoints = new List<DH_POINTS>(ObjToCopy.DHPoints); 
        }
        #endregion

        #region Properties
        /// <summary>
        /// Type of DUH graph being used.
        /// </summary>
        public DUH_TYPE Type
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }
        /// <summary>
        /// Description for DUH graph
        /// </summary>
        public string Description
        {
            get { return this.m_Description; }
            set { this.m_Description = value; }
        }
        /// <summary>
        /// Peak rate factor with respect to infiltration added.
        /// </summary>
        public double PeakRateFactor
        {
            get { return this.m_PeakRateFactor; }
            set { this.m_PeakRateFactor = value; }
        }

        /// <summary>
        /// x and y axis points.
        /// </summary>
        public List<DH_POINTS> DHPoints
        {
            get { return this.m_DHPoints; }
            set { this.m_DHPoints = value; }
        }

        #endregion

        #region Funcitons
        /// <summary>
        /// Appends to DUHGraph.DHPoints without clearing it, so importing twice duplicates the
        /// points. A missing file returns without changing anything.
        /// </summary>
        public void ImportUnitHydrographData(ref DUHGraph DUHGraph, string FilePath)
        {
            StreamReader lv_strReader = null;
            String lv_strLine;
            String[] lv_strSpace = { " " };
            String[] lv_strTab = { "\t", " " };
            String[] lv_strDUH = null;
            DH_POINTS lv_DHPnt; 

            try
            {
                //If file not exists in the specified path
                //then return
                if (File.Exists(FilePath) == false)
                {
                    return;
                }
                lv_strReader = new StreamReader(FilePath, System.Text.Encoding.Default);
                lv_strLine = lv_strReader.ReadLine().Trim();

                while (lv_strLine != null)
                {
                    if (lv_strLine != string.Empty)
                    {
                        // Lines are first split on spaces. A line of exactly two tokens whose
                        // first token is "UDPRF" sets the peak rate factor, so "UDPRF 1.2" gives
                        // 1.2.
                        lv_strDUH = lv_strLine.Split(lv_strSpace,StringSplitOptions.RemoveEmptyEntries); 
                        if (lv_strDUH.Length == 2)
                        {
                            if (lv_strDUH[0] == "UDPRF")
                            {
                                DUHGraph.PeakRateFactor = Convert.ToDouble(lv_strDUH[1]);
                            }
                        }
                    }

                    // A line is treated as a point only when its first character is a digit '0' to
                    // '9' (character codes 48 to 57). Blank lines, the UDPRF line and lines
                    // starting with '-', '.' or text are passed over and the next line is read.
                    if (lv_strLine == string.Empty || (Convert.ToUInt32(lv_strLine[0]) < 48 || Convert.ToUInt32(lv_strLine[0]) > 57))
                    {
                        lv_strLine = lv_strReader.ReadLine()?.Trim();
                    }
                    else
                    {
                        // Tab and space both separate values here. For example, "0.5\t1.2 0.8"
                        // gives APoint 0.5, BPoint 1.2, CPoint 0.8 and DPoint 0.0. DPoint is set
                        // only when exactly four values are present.
                        lv_strDUH = lv_strLine.Split(lv_strTab,StringSplitOptions.RemoveEmptyEntries);
                        if (lv_strDUH.Length > 0)
                        {
                            lv_DHPnt = new DH_POINTS(); 
                            if (lv_strDUH.Length >= 1)
                            {
                                lv_DHPnt.APoint = Convert.ToDouble(lv_strDUH[0]);
                            }
                            if (lv_strDUH.Length >= 2)
                            {
                                lv_DHPnt.BPoint = Convert.ToDouble(lv_strDUH[1]);
                            }
                            if (lv_strDUH.Length >= 3)
                            {
                                lv_DHPnt.CPoint = Convert.ToDouble(lv_strDUH[2]);
                            }
                            if (lv_strDUH.Length == 4)
                            {
                                lv_DHPnt.DPoint = Convert.ToDouble(lv_strDUH[3]);
                            }
                            DUHGraph.DHPoints.Add(lv_DHPnt); 
                            // The next line is read only after a point is stored. ReadLine returns
                            // null at end of file, and the null-conditional Trim keeps that null,
                            // which ends the loop.
                            lv_strLine = lv_strReader.ReadLine()?.Trim();
                        }
                    }
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                if (lv_strReader != null)
                {
                    lv_strReader.Close();
                }
            }

        }

        /// <summary>
        /// Writes nothing, and leaves any existing file as it is, when the peak rate factor is 0
        /// and there are no points; otherwise the whole file is overwritten.
        /// </summary>
        public void SaveUnitHydrographData(DUHGraph DUHGraph, string FilePath)
        {
            StreamWriter lv_strWriter = null;
            StringBuilder lv_strInpFile = null;
            String lv_strData = " {0, 0:0.00000#}";
            String lv_strTimeData = "{0, 0:0.00000#}";

            try
            {
                lv_strInpFile = new StringBuilder();
                if (DUHGraph.PeakRateFactor != 0)
                {
                    // AppendLine comes before each record, so the file starts with an empty line.
                    // The import skips blank lines, so a saved file with "UDPRF 1.20000" followed
                    // by "0.50000 1.20000 0.00000 0.00000" reads back to the same values.
                    lv_strInpFile.AppendLine();
                    lv_strInpFile.Append("UDPRF");
                    lv_strInpFile.AppendFormat(lv_strData, DUHGraph.PeakRateFactor);
                }

                if (DUHGraph.DHPoints.Count > 0)
                {
                    foreach (DH_POINTS lv_DHPnt in DUHGraph.DHPoints)
                    {
                        lv_strInpFile.AppendLine();
                        lv_strInpFile.AppendFormat(lv_strTimeData, lv_DHPnt.APoint);
                        lv_strInpFile.AppendFormat(lv_strData, lv_DHPnt.BPoint);
                        lv_strInpFile.AppendFormat(lv_strData, lv_DHPnt.CPoint);
                        lv_strInpFile.AppendFormat(lv_strData, lv_DHPnt.DPoint);
                    }
                }
                
                if (lv_strInpFile.Length > 0)
                {
                    lv_strWriter = new StreamWriter(FilePath);
                    lv_strWriter.WriteLine(lv_strInpFile);
                    lv_strWriter.Close();
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads only the peak rate factor from DUHGraph and appends to LstUHPoints without
        /// clearing it. Rows whose value is null are skipped.
        /// </summary>
        public void ImportUHDataFromDatabase(ref DUHGraph DUHGraph, ref List<Double> LstUHPoints)
        {
            DUHGraph lv_DUH = null;
            OleDbConnection lv_cnDest = null;
            OleDbDataReader daDest = null;
            OleDbCommand lv_cmDest = new OleDbCommand();
            string lv_strPath = string.Empty;
            String lv_strConnectString = string.Empty;
            String lv_strColumnName = string.Empty;

            try
            {


                // The cast truncates, so a factor of 484.9 selects the same column as 484. Only
                // the five listed factors map to a column.
                switch ((int)DUHGraph.PeakRateFactor)
                {

                    case 284:
                        lv_strColumnName = "[Delmarva(284)]";
                        break;
                    case 300:
                        lv_strColumnName = "[Georgia(300)]";
                        break;
                    case 323:
                        lv_strColumnName = "[Georgia(323)]";
                        break;
                    case 484:
                        lv_strColumnName = "[Standard(484)]";
                        break;
                    case 256:
                        lv_strColumnName = "[SWFWM(256)]";
                        break;
                }



                // The database path comes from SSADocument.AllUserDatabasePath and is inserted
                // into SSADocument.DatabaseConnectionString with string.Format.
                lv_strPath = SSADocument.AllUserDatabasePath;

                lv_strConnectString = string.Format(SSADocument.DatabaseConnectionString, lv_strPath);
                lv_cnDest = new OleDbConnection(lv_strConnectString);
                //
                // Open database connection
                //
                lv_cnDest.Open();
                //
                // Create and execute a command that reads the selected unit hydrograph column
                //
                lv_cmDest.Connection = lv_cnDest;
                lv_cmDest.CommandType = System.Data.CommandType.Text;
                lv_cmDest.CommandText = "Select " + lv_strColumnName + " from DUH";
                daDest = lv_cmDest.ExecuteReader();

                if (daDest.HasRows == true)
                {

                    while (daDest.Read())
                    {
                        if (daDest.IsDBNull(0))
                        {
                            continue;
                        }
                        LstUHPoints.Add(Convert.ToDouble(daDest.GetValue(0)));
                    }
                }


            }
            catch
            {
                throw;
            }
            finally
            {
                // Reader, connection and command are released in this order whether or not the
                // query succeeded.
                if (daDest != null)
                {
                    daDest.Close();
                }
                if (lv_cnDest != null)
                {
                    lv_cnDest.Close();
                }
                lv_cmDest.Dispose();
            }
        }


        #endregion
    }
}
