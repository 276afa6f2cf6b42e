/*
 * Holds intensity-duration-frequency tables for a document and copies them between the document
 * and a database file named IDF.mdb through OLE DB. IDFCurveData maps each return period to one
 * value per storm duration, in the order of StormDurationList. BDEData and PolynomialData map a
 * return period to three or four coefficients. ImportIDFData must run before ImportIDEData and
 * ImportIDEQUA2: it replaces the document's IDFData with a new object, and the other two add
 * coefficients to whatever object the document then holds. The three Update methods write the
 * document's data back, rebuilding the IDF table and replacing all rows of BDE and POLY. All of
 * these methods read and write the document's IDFCurveData rather than this.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using System.Data.OleDb;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    //This structure holds the BD and E values
    public struct BDE_VALUES
    {
        /// <summary>
        /// Coefficients for one return period, matching columns B, D and E of the BDE table; a
        /// column that is null in the database leaves its field at 0.0.
        /// </summary>
        public Double B_Value;
        public Double D_Value;
        public Double E_Value;

        public void InitDefaults()
        { 
            this.B_Value = 0.0;
            this.D_Value = 0.0;
            this.E_Value = 0.0;
        }
    }

    //This structure holds Polynominal values
    public struct POLY_VALUES
    {
        /// <summary>
        /// Coefficients for one return period, matching columns A, B, C and D of the POLY table.
        /// </summary>
        public Double A_Value;
        public Double B_Value;
        public Double C_Value;
        public Double D_Value;
        public void InitDefaults()
        {
            this.A_Value = 0.0;
            this.B_Value = 0.0;
            this.C_Value = 0.0;
            this.D_Value = 0.0;
        }
    }
    /// <summary>
    /// This class provides IDE and IDE curve data.
    /// </summary>
    public class IDFData: SOLLETROObject
    {
        /// <summary>
        /// Storm durations in the column order of the IDF table. ImportIDFData fills each curve
        /// list with one value per duration in the same positions.
        /// </summary>
        private List<int> m_StormDurationList;
        /// <summary>
        /// Keyed by return period, which is the value of the table's first column (the PRD column
        /// when written by UpdateDatabase).
        /// </summary>
        private Dictionary<int, List<Double>> m_IDFCurveData;
        private Dictionary<int, BDE_VALUES> m_BDEData;
        private Dictionary<int, POLY_VALUES> m_PolynomialData;
        private IDF_CURVE_TYPE m_Type;
        private String m_TempPath = string.Empty;
        private String m_ConnectionString = string.Empty;
        private String m_Description = string.Empty;

        #region constructor
        /// <summary>
        ///  Default constructor to initialize all variables.
        /// </summary>
        
        public IDFData()
        {
            this.InitDefaults(); 
        }
        /// <summary>
        /// A copy cosntructor.
        /// </summary>
        public IDFData(IDFData ObjToCopy)
            : base(ObjToCopy)
        {
            // The lists and dictionaries are new containers, but each List<Double> inside
            // IDFCurveData is shared with the source, so changing a curve's values through one
            // object changes the other. The struct values in BDEData and PolynomialData are
            // copied.
            this.m_StormDurationList = new List<int>(ObjToCopy.StormDurationList); 
            this.m_IDFCurveData = new Dictionary<int,List<Double>>(ObjToCopy.IDFCurveData);
            this.m_BDEData = new Dictionary<int, BDE_VALUES>(ObjToCopy.BDEData);
            this.m_PolynomialData = new Dictionary<int, POLY_VALUES>(ObjToCopy.PolynomialData);
            this.Type = ObjToCopy.Type;
            this.m_Description = ObjToCopy.Description;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Storm dur list
        /// </summary>
        public List<int> StormDurationList
        {
            get { return this.m_StormDurationList; }
            set 
            {
                // This is only a reference comparison, so assigning the same instance does
                // nothing, and any other list, including null, replaces it.
                if (this.m_StormDurationList == value)
                {
                    return; 
                }
                this.m_StormDurationList = value; 
            }
        }
        /// <summary>
        /// Type of curve provided in the IDE or IDF file.
        /// </summary>
        public IDF_CURVE_TYPE Type
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }
        /// <summary>
        /// IDF curve Data.
        /// Duration @ Year data.
        /// </summary>
        public Dictionary<int, List<Double>> IDFCurveData
        {
            get { return this.m_IDFCurveData; }
            set 
            {
                // Uses the same reference check as StormDurationList; the BDEData and
                // PolynomialData setters behave the same way.
                if (this.m_IDFCurveData == value)
                {
                    return; 
                }
                this.m_IDFCurveData = value; 
            }
        }

        /// <summary>
        /// BDE Data.
        /// </summary>
        public Dictionary<int, BDE_VALUES> BDEData
        {
            get { return this.m_BDEData; }
            set
            {
                if (this.m_BDEData == value)
                {
                    return;
                }
                this.m_BDEData = value;
            }
        }

        /// <summary>
        /// Polynomial Data.
        /// </summary>
        public Dictionary<int, POLY_VALUES> PolynomialData
        {
            get { return this.m_PolynomialData; }
            set
            {
                if (this.m_PolynomialData == value)
                {
                    return;
                }
                this.m_PolynomialData = value;
            }
        }
        /// <summary>
        /// Get or set description, usually in original IDF or IDE file
        /// </summary>
        public String Description
        {
            get { return this.m_Description; }
            set { this.m_Description = value; }
        } 
        #endregion
        #region Private functions
        /// <summary>
        /// Initialize values to default
        /// </summary>
        private void InitDefaults()
        {
            BDE_VALUES lv_BDE;
            lv_BDE = new BDE_VALUES();
            POLY_VALUES lv_POLY;
            lv_POLY = new POLY_VALUES();

            lv_BDE.InitDefaults(); 
            lv_POLY.InitDefaults();
            // All containers start empty and the curve type starts as IDEDATA.
            this.m_StormDurationList = new List<int>();
            this.m_IDFCurveData = new Dictionary<int,List<Double>>();
            this.m_BDEData = new Dictionary<int, BDE_VALUES>(); 
            this.m_PolynomialData = new Dictionary<int,POLY_VALUES>();
            this.m_Type = IDF_CURVE_TYPE.IDEDATA;
        }
        #endregion

        #region Data Events

        /// <summary>
        /// Updates the database
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="FilePath"></param>
        public void UpdateDatabase(SSADocument CurrDoc, string FilePath)
        {
            OleDbConnection lv_cnDataSource = null;
            OleDbCommand lv_cmDataSource = new OleDbCommand();
            OleDbDataReader lv_drDataSource; 
            String lv_strPath = string.Empty;
            String lv_strConnectString = string.Empty;
            String lv_strStormDurations = string.Empty;
            String lv_strStormValues = string.Empty;
            String lv_strDataValues = string.Empty;
            String lv_strMDBPath = string.Empty;

            int lv_intCount = 0;
            int lv_Count = 0;
            

            try
            {
                // A non-empty FilePath is treated as a folder prefix, and IDF.mdb is appended with
                // no separator added. An empty FilePath selects IDF.mdb in the Database folder
                // under SSADocument.AllUserPath.
                if (FilePath != string.Empty)
                {
                    lv_strMDBPath = (FilePath) + ("IDF.mdb");
                }
                else
                {
                    lv_strMDBPath = SSADocument.AllUserPath + "Database\\IDF.mdb";
                }
                
                lv_strConnectString = string.Format(SSADocument.DatabaseConnectionString, lv_strMDBPath);

                IDFData lv_IDFData = CurrDoc.IDFCurveData;
                // Nothing is opened or changed when the document has no curve data, so an existing
                // IDF table is left as it is.
                if (CurrDoc.IDFCurveData.IDFCurveData.Count() > 0)
                {
                    int lv_Value;
                    //updating table structure with new storm durations
                    foreach (int lv_intStormDuration in lv_IDFData.StormDurationList)
                    {
                        lv_Value = lv_intStormDuration;
                        // Builds the column definitions and the insert column list together, with
                        // commas only between items. For example, durations 5, 10 and 15 give "5
                        // Number,10 Number,15 Number" and "5,10,15".
                        if (lv_intCount == lv_IDFData.StormDurationList.Count() - 1)
                        {
                            // The last duration closes both strings without a trailing comma and
                            // breaks out of the loop, which is why lv_intCount is compared with
                            // Count - 1.
                            lv_strStormDurations = lv_strStormDurations + Convert.ToString(lv_Value) + " Number";
                            lv_strStormValues = lv_strStormValues + Convert.ToString(lv_Value);
                            break;
                        }
                        lv_strStormDurations = lv_strStormDurations + Convert.ToString(lv_Value) + " Number" + ',';
                        lv_strStormValues = lv_strStormValues + Convert.ToString(lv_Value) + ',';
                        lv_intCount++;
                    }
                    //
                    // Open database connection
                    //
                    lv_cnDataSource = new OleDbConnection(lv_strConnectString);
                    lv_cnDataSource.Open();
                    lv_cmDataSource.Connection = lv_cnDataSource;
                    lv_cmDataSource.CommandType = System.Data.CommandType.Text;

                    //While saving, its needed to drop the existing table
                    lv_cmDataSource.CommandText = "drop table IDF";
                    // The old table is dropped and recreated so its columns match the current
                    // storm durations. If no IDF table exists, the drop throws, the exception
                    // propagates and no table is created.
                    lv_cmDataSource.ExecuteNonQuery();

                    lv_cmDataSource.CommandText = "Create Table IDF(PRD Number, " + lv_strStormDurations + ")";
                    lv_cmDataSource.ExecuteNonQuery();

                    //Once the sdding the new colum,get the data from the CurrDoc.IDF table by curve type 
                    foreach (KeyValuePair<int, List<Double>> CurveData in lv_IDFData.IDFCurveData)
                    {
                        // The key is already an int, so the conversion leaves it unchanged before
                        // it is bound as the PRD value.
                        lv_Value = Convert.ToInt32(CurveData.Key);
                        lv_Count = 0;
                        lv_cmDataSource.Parameters.Clear();
                        // OLE DB binds "?" placeholders by position, so PRD must be added first
                        // and P0, P1 and so on must follow in the order of the curve values; the
                        // parameter names themselves do not bind.
                        lv_cmDataSource.Parameters.AddWithValue("PRD", lv_Value);

                        // Each curve's value count decides how many placeholders are emitted, and
                        // it must equal the number of duration columns. For example, return period
                        // 2 with three values gives "Insert into IDF(PRD, 5,10,15) Values(?,
                        // ?,?,?) ".
                        for (; lv_Count < CurveData.Value.Count(); lv_Count++)
                        {
                            if (lv_Count == CurveData.Value.Count() - 1)
                            {
                                lv_strDataValues = lv_strDataValues + "?";
                            }
                            else
                            {
                                lv_strDataValues = lv_strDataValues + "?" + ',';
                            }
                            lv_cmDataSource.Parameters.AddWithValue("P" + lv_Count, CurveData.Value.ElementAt(lv_Count));
                        }
                        // A return period with an empty value list is skipped rather than
                        // inserted.
                        if (lv_strDataValues != string.Empty)
                        {
                            lv_cmDataSource.CommandText = "Insert into IDF(PRD, " + lv_strStormValues + ") Values(?, "
                                                            + lv_strDataValues + ") ";
                            lv_cmDataSource.ExecuteNonQuery();
                        }
                        // Reset here so that one row's placeholders do not carry into the next
                        // row.
                        lv_strDataValues = string.Empty;
                    }

                    lv_cnDataSource.Close();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Updates the BDE data to the database
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="FilePath"></param>
        public void UpdateBDEData(SSADocument CurrDoc, string FilePath)
        {
            OleDbConnection lv_cnDataSource = null;
            OleDbCommand lv_cmDataSource = new OleDbCommand();
            String lv_strMDBPath = string.Empty;
            String lv_strConnectString = string.Empty;
            
            try
            {
                
                // Unlike UpdateDatabase, FilePath is always used as the folder prefix, even when
                // it is empty.
                lv_strMDBPath = (FilePath) + ("IDF.mdb");
                
                lv_strConnectString = string.Format(SSADocument.DatabaseConnectionString, lv_strMDBPath);

                IDFData lv_IDFData = CurrDoc.IDFCurveData;
                // An empty BDEData leaves the BDE table untouched, including its old rows.
                if (CurrDoc.IDFCurveData.BDEData.Count() > 0)
                {
                    int lv_Value;
                    //
                    // Open database connection
                    //
                    lv_cnDataSource = new OleDbConnection(lv_strConnectString);
                    lv_cnDataSource.Open();
                    lv_cmDataSource.Connection = lv_cnDataSource;
                    lv_cmDataSource.CommandType = System.Data.CommandType.Text;

                    //Delete existing records
                    lv_cmDataSource.CommandText = "Delete From BDE";
                    // All existing rows are removed before inserting, so the table ends up holding
                    // exactly the document's coefficients, one row per return period.
                    lv_cmDataSource.ExecuteNonQuery();

                    //Once the sdding the new colum,get the data from the CurrDoc.IDF table by curve type 
                    foreach (KeyValuePair<int, BDE_VALUES> CurveData in lv_IDFData.BDEData)
                    {
                        lv_Value = Convert.ToInt32(CurveData.Key);

                        // Parameters are cleared for every row and added again in the order PRD,
                        // B, D, E that the positional placeholders require.
                        lv_cmDataSource.CommandText = "Insert into BDE(PRD, B , D , E ) Values(?, ?, ?, ?) ";
                        lv_cmDataSource.Parameters.Clear();
                        lv_cmDataSource.Parameters.AddWithValue("PRD", lv_Value);
                        lv_cmDataSource.Parameters.AddWithValue("B", CurveData.Value.B_Value);
                        lv_cmDataSource.Parameters.AddWithValue("D", CurveData.Value.D_Value);
                        lv_cmDataSource.Parameters.AddWithValue("E", CurveData.Value.E_Value);
                        // One insert runs per return period, and the dictionary's enumeration
                        // order decides the order of the inserts.
                        lv_cmDataSource.ExecuteNonQuery();
                        
                    }

                    lv_cnDataSource.Close();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Updates polynomial data to the database
        /// </summary>
        /// <param name="CurrDoc"></param>
        /// <param name="FilePath"></param>
        public void UpdatePolynominalData(SSADocument CurrDoc, string FilePath)
        {
            OleDbConnection lv_cnDataSource = null;
            OleDbCommand lv_cmDataSource = new OleDbCommand();
            String lv_strMDBPath = string.Empty;
            String lv_strConnectString = string.Empty;
            String lv_strPolyColumnNames = string.Empty; 


            try
            {

                // Uses the same path rule as UpdateBDEData: FilePath followed by IDF.mdb.
                lv_strMDBPath = (FilePath) + ("IDF.mdb");

                lv_strConnectString = string.Format(SSADocument.DatabaseConnectionString, lv_strMDBPath);

                IDFData lv_IDFData = CurrDoc.IDFCurveData;
                if (CurrDoc.IDFCurveData.PolynomialData.Count() > 0)
                {
                    int lv_Value;
                    //
                    // Open database connection
                    //
                    lv_cnDataSource = new OleDbConnection(lv_strConnectString);
                    lv_cnDataSource.Open();
                    lv_cmDataSource.Connection = lv_cnDataSource;
                    lv_cmDataSource.CommandType = System.Data.CommandType.Text;

                    //Delete existing records
                    lv_cmDataSource.CommandText = "Delete From POLY";
                    // Mirrors UpdateBDEData for the POLY table: all rows are deleted, then one row
                    // of PRD, A, B, C and D is inserted per return period, in that order.
                    lv_cmDataSource.ExecuteNonQuery();

                    //Once the sdding the new colum,get the data from the CurrDoc.IDF table by curve type 
                    foreach (KeyValuePair<int, POLY_VALUES> CurveData in lv_IDFData.PolynomialData)
                    {
                        lv_Value = Convert.ToInt32(CurveData.Key);

                        lv_cmDataSource.CommandText = "Insert into POLY(PRD, A, B , C, D) Values(?, ?, ?, ?, ?) ";
                        lv_cmDataSource.Parameters.Clear();
                        lv_cmDataSource.Parameters.AddWithValue("PRD", lv_Value);
                        lv_cmDataSource.Parameters.AddWithValue("A", CurveData.Value.A_Value);
                        lv_cmDataSource.Parameters.AddWithValue("B", CurveData.Value.B_Value);
                        lv_cmDataSource.Parameters.AddWithValue("C", CurveData.Value.C_Value);
                        lv_cmDataSource.Parameters.AddWithValue("D", CurveData.Value.D_Value);
                        lv_cmDataSource.ExecuteNonQuery();

                    }

                    lv_cnDataSource.Close();
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #region Import Functions
        /// <summary>
        /// IT imports the IDF data from the database
        /// </summary>
        /// <param name="Document"></param>
        /// <param name="FilePath"></param>
        public void ImportIDFData(ref SSADocument Document, string FilePath)
        {
            IDFData lv_IDFData = null;
            OleDbConnection lv_cnDest = null;
            OleDbCommand lv_cmDest = new OleDbCommand();
            string lv_strPath = string.Empty;
            String lv_strConnectString = string.Empty;
            String lv_strCols = string.Empty; 
            int lv_Cnt = 0; 
            List<Double> lv_intCurveDataValues = null;
            List<int> lv_lstSDurationList = null;
            
            try
            {

                // Here a non-empty FilePath is the full database path, not a folder as in the
                // Update methods. An empty one selects IDF.mdb in the document's temporary folder.
                if (FilePath != string.Empty)
                {
                    lv_strPath =  FilePath;
                }
                else
                {
                    lv_strPath = Document.DocTempPath + "IDF.mdb"; 
                }
               
               lv_strConnectString = string.Format(SSADocument.DatabaseConnectionString, lv_strPath);


               // A new IDFData is built, so BDE or polynomial data on the document's current
               // object is not carried over.
               lv_IDFData = new IDFData(); 
               lv_cnDest = new OleDbConnection(lv_strConnectString);
               //
               // Open database connection
               //
               lv_cnDest.Open();
               //
               // Create and execute a command that reads the IDF table
               //
               lv_cmDest.Connection = lv_cnDest;
               lv_cmDest.CommandType = System.Data.CommandType.Text;
               // Because of "Select *", the table's own columns decide the layout: every column
               // after column 0 becomes a storm duration.
               lv_cmDest.CommandText = "Select * from IDF";
               OleDbDataReader daDest = lv_cmDest.ExecuteReader();

               //Column name contains storm duration values
               //Store the column name and table name value in class's base attributes
               if (daDest.HasRows == true)
               {
                   lv_lstSDurationList = new List<int>();
                   // The label is set only when the table has rows.
                   lv_IDFData.Label = "IDF-1"; 
                   // Column 0 holds the return period. Every later column's name must parse as an
                   // integer duration, so a column named "15" adds 15.
                   for (lv_Cnt = 0; lv_Cnt < daDest.FieldCount; lv_Cnt++)
                   {
                       if (lv_Cnt != 0)
                       {
                           lv_lstSDurationList.Add(Convert.ToInt32(daDest.GetName(lv_Cnt)));
                       }
                   }
               }


                
               while (daDest.Read())
                {

                    // Rows without a return period are skipped entirely.
                    if (daDest.IsDBNull(0))
                    {
                        continue;
                    }
                    lv_intCurveDataValues = new List<double>();

                    for (lv_Cnt = 0; lv_Cnt < daDest.FieldCount; lv_Cnt++)
                    {
                        //Column-0 always contains Returns Period.
                        if (lv_Cnt == 0)
                        {
                            // The period goes through ToString and Convert.ToInt32, so it must be
                            // whole-number text: 10 becomes key 10, while 2.5 fails to parse. A
                            // repeated period makes Dictionary.Add throw.
                            lv_strCols = daDest.GetValue(lv_Cnt).ToString();
                            continue;
                        }
                        // Missing values become 0.0, so each curve list keeps one entry per
                        // duration column and stays aligned with StormDurationList.
                        if (daDest.IsDBNull(lv_Cnt))
                        {
                            lv_intCurveDataValues.Add(0.0);
                            continue;
                        }
                        lv_intCurveDataValues.Add(daDest.GetDouble(lv_Cnt));
                    }
                    //IDF or IDE data values corresponds to the specified returns period.
                    lv_IDFData.IDFCurveData.Add(Convert.ToInt32(lv_strCols),lv_intCurveDataValues);
                    
                }
                // The document's IDFData is replaced by the new object. When the table has no
                // rows, the duration list was never created and StormDurationList becomes null.
                Document.IDFCurveData = lv_IDFData;
                Document.IDFCurveData.StormDurationList = lv_lstSDurationList; 
                //
                // Close connection to the database
                //
                lv_cnDest.Close();
                
                
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// IT imports the IDE data from the database
        /// </summary>
        /// <param name="Document"></param>
        /// <param name="FilePath"></param>
        public void ImportIDEData(ref SSADocument Document, string FilePath)
        {
            IDFData lv_IDFData = null;
            OleDbConnection lv_cnDest = null;
            OleDbCommand lv_cmDest = new OleDbCommand();
            string lv_strPath = string.Empty;
            String lv_strConnectString = string.Empty;
            String lv_strCols = string.Empty;
            BDE_VALUES lv_stBDE;

            try
            {

                // Uses the same path rule as ImportIDFData.
                if (FilePath != string.Empty)
                {
                    lv_strPath = FilePath;
                }
                else
                {
                    lv_strPath = Document.DocTempPath + "IDF.mdb";
                }

                lv_strConnectString = string.Format(SSADocument.DatabaseConnectionString, lv_strPath);

                //IDF Curve data already exists with IDF curve type.
                //Now getting B,D and E data for the same.
                lv_IDFData = Document.IDFCurveData; 

                // Coefficients are added in place to the object the document already holds, so
                // ImportIDFData must run first for them to be kept. A return period already
                // present in BDEData makes Add throw.
                lv_cnDest = new OleDbConnection(lv_strConnectString);
                //
                // Open database connection
                //
                lv_cnDest.Open();
                //
                // Create and execute a command that reads the BDE table
                //
                lv_cmDest.Connection = lv_cnDest;
                lv_cmDest.CommandType = System.Data.CommandType.Text;
                lv_cmDest.CommandText = "Select * from BDE";
                OleDbDataReader daDest = lv_cmDest.ExecuteReader();
                
                if (daDest.HasRows == true)
                {
                    // Rows without a return period in column 0 are skipped.
                    while (daDest.Read())
                    {
                        if (daDest.IsDBNull(0))
                        {
                            continue;
                        }
                        // A new struct per row starts every coefficient at 0.0, so null B, D or E
                        // columns read as 0.0.
                        lv_stBDE = new BDE_VALUES(); 
                        // Columns are read by position: 0 is the return period, 1 is B, 2 is D and
                        // 3 is E; the column names in the table do not matter.
                        lv_strCols = daDest.GetValue(0).ToString();

                        if (!(daDest.IsDBNull(1)))
                        {
                            lv_stBDE.B_Value = daDest.GetDouble(1);
                        }
                        if (!(daDest.IsDBNull(2)))
                        {
                            lv_stBDE.D_Value = daDest.GetDouble(2);
                        }
                        if (!(daDest.IsDBNull(3)))
                        {
                            lv_stBDE.E_Value = daDest.GetDouble(3);
                        }
                        lv_IDFData.BDEData.Add(Convert.ToInt32(lv_strCols),lv_stBDE); 
                    }
                }
                // Assigns back the same object it read, so the document keeps its reference.
                Document.IDFCurveData = lv_IDFData; 
                lv_cnDest.Close();


            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// IT imports the polynomial data from the database
        /// </summary>
        /// <param name="Document"></param>
        /// <param name="FilePath"></param>
        public void ImportIDEQUA2(ref SSADocument Document, string FilePath)
        {
            IDFData lv_IDFData = null;
            OleDbConnection lv_cnDest = null;
            OleDbCommand lv_cmDest = new OleDbCommand();
            string lv_strPath = string.Empty;
            String lv_strConnectString = string.Empty;
            String lv_strCols = string.Empty;
            POLY_VALUES lv_stPoly;

            try
            {

                if (FilePath != string.Empty)
                {
                    lv_strPath = FilePath;
                }
                else
                {
                    lv_strPath = Document.DocTempPath + "IDF.mdb";
                }

                // Works like ImportIDEData but fills PolynomialData from the POLY table, whose
                // columns are read by position as return period, A, B, C and D.
                lv_strConnectString = string.Format(SSADocument.DatabaseConnectionString, lv_strPath);

                //IDF Curve data already exists with IDF curve type.
                //Now getting polynomial data for the same.
                lv_IDFData = Document.IDFCurveData;

                lv_cnDest = new OleDbConnection(lv_strConnectString);
                //
                // Open database connection
                //
                lv_cnDest.Open();
                //
                // Create and execute a command that reads the POLY table
                //
                lv_cmDest.Connection = lv_cnDest;
                lv_cmDest.CommandType = System.Data.CommandType.Text;
                lv_cmDest.CommandText = "Select * from POLY";
                OleDbDataReader daDest = lv_cmDest.ExecuteReader();

                if (daDest.HasRows == true)
                {
                    while (daDest.Read())
                    {
                        if (daDest.IsDBNull(0))
                        {
                            continue;
                        }
                        // A new struct per row means null columns read as 0.0. A return period
                        // already present makes Dictionary.Add throw.
                        lv_stPoly = new POLY_VALUES();
                        lv_strCols = daDest.GetValue(0).ToString();

                        if (!(daDest.IsDBNull(1)))
                        {
                            lv_stPoly.A_Value = daDest.GetDouble(1);
                        }
                        if (!(daDest.IsDBNull(2)))
                        {
                            lv_stPoly.B_Value = daDest.GetDouble(2);
                        }
                        if (!(daDest.IsDBNull(3)))
                        {
                            lv_stPoly.C_Value = daDest.GetDouble(3);
                        }
                        if (!(daDest.IsDBNull(4)))
                        {
                            lv_stPoly.D_Value = daDest.GetDouble(4);
                        }
                        lv_IDFData.PolynomialData.Add(Convert.ToInt32(lv_strCols), lv_stPoly);
                    }
                }
                Document.IDFCurveData = lv_IDFData;
                lv_cnDest.Close();


            }
            catch
            {
                throw;
            }

        }

        #endregion

    }
}
