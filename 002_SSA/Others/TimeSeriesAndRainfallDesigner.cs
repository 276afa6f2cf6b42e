/*
 * Stores time series with their rainfall designer settings and looks up state, county and
 * unit-intensity records in an OLE DB database. GetCountyState turns names and display text into
 * stored abbreviations and IDs. SetCountyState and SetUnitIntensity map IDs back to text, appended
 * as padded columns to a caller's StringBuilder, and the underscore encoding of unit intensity in
 * the two directions is inverse. Each lookup opens its own connection and closes it both on return
 * and in its catch block. TimeSeriesList returns the first series matching an entity handle or a
 * label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
namespace Autodesk.SOLLETRO.SSA.Data.Others
{
    /// <summary>
    /// A default instance has a null State and zero numbers, dates and enums; InitDefaults replaces
    /// them with the project-wide values.
    /// </summary>
    public struct RAINFALL_DESIGNER_DATA
    {
        #region Public Datamembers
        /// <summary>
        /// RainFall Type is Either Siteful or Not
        /// </summary>
        public RAINFALL_TYPE RainfallType;
        /// <summary>
        /// Abbreviation of the State
        /// </summary>
        public string State;
        /// <summary>
        /// ID of the County
        /// </summary>
        public int County;
        /// <summary>
        /// Return Period of Time Series
        /// </summary>
        public RETURN_PERIOD ReturnPeriod;
        /// <summary>
        /// Rainfall Depth of Time Series
        /// </summary>
        public double RainfallDepth;
        /// <summary>
        /// Data Interval of Time Series
        /// </summary>
        public System.DateTime DataInterval;
        /// <summary>
        /// Storm Day of Time Series
        /// </summary>
        public int StormDays;
        /// <summary>
        /// Storm Duration of Time Series
        /// </summary>
        public System.DateTime StormDuration;
        /// <summary>
        /// Unit Intensity of Time Series
        /// </summary>
        public int UnitIntensity;
        #endregion
        #region Public Methods
        /// <summary>
        /// Init Defaults
        /// </summary>
        public void InitDefaults()
        {
            // Copies the nine fields one by one from the ProjectINI template into this instance's
            // own fields, so later template changes do not reach it.
            this.RainfallType = ProjectINI.RAINFALL_DESIGNER_DATA.RainfallType;
            this.State = ProjectINI.RAINFALL_DESIGNER_DATA.State;
            this.County = ProjectINI.RAINFALL_DESIGNER_DATA.County;
            this.ReturnPeriod = ProjectINI.RAINFALL_DESIGNER_DATA.ReturnPeriod;
            this.RainfallDepth = ProjectINI.RAINFALL_DESIGNER_DATA.RainfallDepth;
            this.DataInterval = ProjectINI.RAINFALL_DESIGNER_DATA.DataInterval;
            this.StormDays = ProjectINI.RAINFALL_DESIGNER_DATA.StormDays;
            this.StormDuration = ProjectINI.RAINFALL_DESIGNER_DATA.StormDuration;
            this.UnitIntensity = ProjectINI.RAINFALL_DESIGNER_DATA.UnitIntensity;
        }
        #endregion
    }

    public class TimeSeries : SOLLETROObject, ICloneable
    {
        #region Local Data Members

        /// <summary>
        /// Description
        /// </summary>
        private string m_Description;

        /// <summary>
        /// Actual Data
        /// </summary>
        private List<TIMESERIES_DATA> m_Data;

        /// <summary>
        /// Type of Time series.
        /// </summary>
        private TIMESERIES_TYPE m_Type;

        /// <summary>
        /// The Properies of Rainfall Designer
        /// </summary>
        private RAINFALL_DESIGNER_DATA m_RainfallData;
        #endregion
        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public TimeSeries()
            : base()
        {
            this.m_Description = string.Empty;
            this.m_Data = new List<TIMESERIES_DATA>();
            // Using new on the struct gives all-zero fields and a null State. InitDefaults is not
            // called here, so the ProjectINI values apply only if a caller invokes it.
            this.m_RainfallData = new RAINFALL_DESIGNER_DATA();
            this.m_Type = TIMESERIES_TYPE.USER_DEFINED;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="ObjToCopy">Object to Copy from</param>
        public TimeSeries(TimeSeries ObjToCopy)
            : base(ObjToCopy)
        {
            this.m_Description = ObjToCopy.Description;
            // A new list holding the same items, so adding or removing points on the copy leaves
            // the source's list as it was.
            this.m_Data = new List<TIMESERIES_DATA>(ObjToCopy.Data);
            // RAINFALL_DESIGNER_DATA is a struct, so this assignment copies its fields instead of
            // sharing them.
            this.m_RainfallData = ObjToCopy.RainfallData;
            this.m_Type = ObjToCopy.Type;
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// Actual Data
        /// </summary>
        public List<TIMESERIES_DATA> Data
        {
            get { return m_Data; }
            // The setter stores the caller's list itself, so later changes made through that list
            // show up here.
            set { m_Data = value; }
        }

        /// <summary>
        /// Rainfall Designer Data Property
        /// </summary>
        public RAINFALL_DESIGNER_DATA RainfallData
        {
            get { return m_RainfallData; }
            set { m_RainfallData = value; }
        }

        /// <summary>
        /// Type of Time series.
        /// </summary>
        public TIMESERIES_TYPE Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }  
        #endregion
        #region Public Methods

        /// <summary>
        /// Get County Upper Data
        /// </summary>
        /// <param name="State">State Name</param>
        /// <param name="County">County Name</param>
        /// <returns></returns>
        public RAINFALL_DESIGNER_DATA GetCountyState(SSADocument Document, 
            string State, string County, string UnitIntensity, ref RAINFALL_DESIGNER_DATA NewRainFallDesigner)
        {
            // Runs three lookups on one connection and writes each result into
            // NewRainFallDesigner, which is also returned. A field changes only when its query
            // yields a non-null first value, so a miss leaves the caller's value in place.
            OleDbConnection connection = null;
            OleDbCommand command = new OleDbCommand();
            string path = string.Empty;
            string ConnectionString = string.Empty;
            try
            {
                ConnectionString = string.Format(SSADocument.DatabaseConnectionString, SSADocument.AllUserDatabasePath);
                connection = new OleDbConnection(ConnectionString);
                connection.Open();
                // create the command object
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "Select Abbrev from States where States = ?";
                // OLE DB binds parameters by position to each ? and not by name, so the
                // AddWithValue order must follow the placeholders. A null State is sent as an
                // empty string.
                command.Parameters.AddWithValue("@State", State ?? string.Empty);
                OleDbDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    // Only the first row is read; further matches are ignored.
                    reader.Read();
                    if (!reader.IsDBNull(0))
                    {
                        NewRainFallDesigner.State = Convert.ToString(reader.GetValue(0));
                    }
                }
                reader.Close();
                // State now holds the stored abbreviation (or NewRainFallDesigner's existing value
                // on a miss), because the Counties query matches on that value, not on the full
                // name passed in.
                State = NewRainFallDesigner.State;
                command.CommandText = "Select ID from Counties where County = ? and state = ?";
                // Clearing is needed before reuse; otherwise the old parameter would stay first
                // and bind to the new query's first placeholder.
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@County", County ?? string.Empty);
                command.Parameters.AddWithValue("@State", State ?? string.Empty);
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    if (!reader.IsDBNull(0))
                    {
                        NewRainFallDesigner.County = Convert.ToInt32(reader.GetValue(0));
                    }
                }
                // Decodes double underscores first, then single ones: A__B_C becomes A, B_C and
                // then A, B C. In the other order, A__B would become A and B separated by two
                // spaces. UnitIntensity must not be null here, since Replace is called on it
                // directly.
                UnitIntensity = UnitIntensity.Replace("__", ", ");
                UnitIntensity = UnitIntensity.Replace("_", " ");
                reader.Close();
                command.CommandText = "Select ID from UnitIntensity where UnitIntensity = ? ";
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@UnitIntensity", UnitIntensity);
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    if (!reader.IsDBNull(0))
                    {
                        NewRainFallDesigner.UnitIntensity = Convert.ToInt32(reader.GetValue(0));
                    }
                }
                connection.Close();
                return NewRainFallDesigner;
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        /// <summary>
        /// Reverses the first two lookups: it appends the state name for an abbreviation and the
        /// county name for an ID, each as a fixed-width column. A miss appends nothing, so any text
        /// added after it shifts left.
        /// </summary>
        public void SetCountyState(SSADocument Document, string StateAbrv, string CountyID, ref StringBuilder NewStringBuilder)
        {
            OleDbConnection connection = null;
            OleDbCommand command = new OleDbCommand();
            string path = string.Empty;
            string ConnectionString = string.Empty;
            try
            {
                ConnectionString = string.Format(SSADocument.DatabaseConnectionString, SSADocument.AllUserDatabasePath);
                connection = new OleDbConnection(ConnectionString);
                connection.Open();
                // create the command object
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "Select States from States where Abbrev = ?";
                command.Parameters.AddWithValue("@Abbrev", StateAbrv ?? string.Empty);
                OleDbDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    if (!reader.IsDBNull(0))
                    {
                        // The format writes a space, then the name left-aligned in 21 characters.
                        // For example, Xyz becomes a space, Xyz and 18 spaces, 22 characters in
                        // all; longer names are not cut.
                        NewStringBuilder.AppendFormat(" {0, -21}", Convert.ToString(reader.GetValue(0)));
                    }
                }
                reader.Close();
                command.CommandText = "Select County from Counties where ID = ?";
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@ID", CountyID ?? string.Empty);
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    if (!reader.IsDBNull(0))
                    {
                        // Width 22 here, so the county column takes 23 characters with its leading
                        // space.
                        NewStringBuilder.AppendFormat(" {0, -22}", Convert.ToString(reader.GetValue(0)));
                    }
                }
                connection.Close();
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        /// <summary>
        /// Looks up the unit-intensity text for an ID and appends it with its spaces encoded. This
        /// is the inverse of the decoding in GetCountyState, padded to 19 characters after a
        /// leading space.
        /// </summary>
        public void SetUnitIntensity(SSADocument Document, string UnitIntensityID, ref StringBuilder NewStringBuilder)
        {
            OleDbConnection connection = null;
            OleDbCommand command = new OleDbCommand();
            string path = string.Empty;
            string ConnectionString = string.Empty;
            string Temp = string.Empty;
            try
            {
                ConnectionString = string.Format(SSADocument.DatabaseConnectionString, SSADocument.AllUserDatabasePath);
                connection = new OleDbConnection(ConnectionString);
                connection.Open();
                // create the command object
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "Select UnitIntensity from UnitIntensity where ID = ?";
                command.Parameters.AddWithValue("@ID", UnitIntensityID ?? string.Empty);
                OleDbDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    if (!reader.IsDBNull(0))
                    {
                        Temp = Convert.ToString(reader.GetValue(0));
                        // Encodes comma-plus-space first, then the remaining spaces: A, B C
                        // becomes A__B C and then A__B_C. Swapping the two steps would turn the
                        // comma and space into a comma and underscore, which GetCountyState could
                        // not decode back.
                        Temp = Temp.Replace(", ", "__");
                        Temp = Temp.Replace(" ", "_");
                        NewStringBuilder.AppendFormat(" {0, -19}", Temp);
                    }
                }
                connection.Close();
            }
            catch
            {
                connection.Close();
                throw;
            }
        }
        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Builds the copy through the default constructor and CopyProperties, then sets
            // EntityHandle and this class's own fields explicitly. The data list is new but holds
            // the same items, and the rainfall settings struct is copied by value.
            TimeSeries timeSerie = new TimeSeries();
            timeSerie.CopyProperties(this);
            timeSerie.EntityHandle = this.EntityHandle;
            timeSerie.Description = this.Description;
            timeSerie.Data = new List<TIMESERIES_DATA>(this.Data);
            timeSerie.RainfallData = this.RainfallData;
            timeSerie.Type = this.Type;
            return timeSerie;
        }
        #endregion
    }

    public class TimeSeriesList : List<TimeSeries>
    {
        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public TimeSeriesList()
            : base()
        {
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public TimeSeriesList(TimeSeriesList ObjToCopy)
            : base()
        {
            // Fills the new list from the result of Clone on the source, turned into a list,
            // rather than adding the source's items directly.
            this.AddRange((ObjToCopy.Clone()).ToList());
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Return the first element that matches the search parameter
        /// </summary>
        /// <param name="SearchParamter">Search Parameter enum</param>
        /// <param name="SearchValue">Value to search for</param>
        /// <returns>* First TimeSeries matching the search criteria, null if not found</returns>
        public TimeSeries GetTimeSeries(TIMESERIES_SEARCH_ON SearchParamter, object SearchValue)
        {

            // Collects every match into a temporary list and returns its first item, so among
            // duplicates the earliest in list order wins. A search parameter other than the two
            // handled cases finds nothing and returns null.
            TimeSeriesList FilteredTimeSeries = new TimeSeriesList();
            IEnumerable<TimeSeries> M;
            try
            {
                switch (SearchParamter)
                {
                    case TIMESERIES_SEARCH_ON.ON_ENTITY_HANDLE:
                        // SearchValue is converted to Int64 for each element compared, so an empty
                        // list never converts it. A non-numeric string makes Convert.ToInt64 throw
                        // FormatException, and null converts to 0.
                        M = from CurrTimeSeries in this where CurrTimeSeries.EntityHandle.Equals(Convert.ToInt64(SearchValue)) select CurrTimeSeries;
                        FilteredTimeSeries.AddRange(M);
                        break;
                    case TIMESERIES_SEARCH_ON.ON_LABEL:
                        // Labels are compared case-insensitively by upper-casing both sides, so
                        // rain1 matches RAIN1. A null SearchValue throws NullReferenceException as
                        // soon as any element is checked.
                        M = from CurrTimeSeries in this where CurrTimeSeries.Label.ToUpper() == SearchValue.ToString().ToUpper() select CurrTimeSeries;
                        FilteredTimeSeries.AddRange(M);
                        break;
                }
                if (FilteredTimeSeries != null && FilteredTimeSeries.Count > 0)
                {
                    return FilteredTimeSeries.ElementAt(0);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
