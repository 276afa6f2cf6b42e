// Stand-in for Autodesk Topobase's data API (Topobase.Data: documents, feature classes, features and
// their attributes, domains, jobs, connections), which can't be had here. A Database holds everything in
// memory; whoever plays the host fills one and registers it under the name a connection asks for
// (Database.Register). Nothing is answered from fixed data.
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Topobase.Data.Provider;
using Topobase.Data.Sys;
using Topobase.Data.UnitSupport;
using Topobase.Graphic;

namespace Topobase.Data
{
    /// <summary>
    /// One named value of a feature or a table row.
    /// </summary>
    public class Attribute
    {
        public string Name { get; private set; }
        public object Value { get; set; }

        public Attribute(string Name, object Value)
        {
            this.Name = Name;
            this.Value = Value;
        }

        public string ValueString
        {
            get { return System.Convert.ToString(Value, CultureInfo.InvariantCulture); }
        }

        public double ValueDouble
        {
            get { return System.Convert.ToDouble(Value, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The value as a number.
        /// </summary>
        public double GetValue()
        {
            return ValueDouble;
        }

        /// <summary>
        /// True when the value is present and equals the literal of a query (numbers compare as numbers).
        /// </summary>
        internal bool Matches(string Literal)
        {
            double Number;

            if (Value == null || Value is System.DBNull)
                return false;
            if (!(Value is string) && double.TryParse(Literal, NumberStyles.Float, CultureInfo.InvariantCulture, out Number))
                return ValueDouble == Number;
            return ValueString == Literal;
        }
    }

    /// <summary>
    /// The attributes of a feature or a row, by name.
    /// </summary>
    public class Attributes : IEnumerable<Attribute>
    {
        private readonly Dictionary<string, Attribute> m_Attributes = new Dictionary<string, Attribute>();

        public Attribute this[string Name]
        {
            get { return m_Attributes[Name]; }
        }

        /// <summary>
        /// The attribute, or null when there is none of that name.
        /// </summary>
        public Attribute Get(string Name)
        {
            Attribute Found;
            m_Attributes.TryGetValue(Name, out Found);
            return Found;
        }

        public void Add(string Name, object Value)
        {
            m_Attributes[Name] = new Attribute(Name, Value);
        }

        public IEnumerator<Attribute> GetEnumerator()
        {
            return m_Attributes.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A feature: id, geometry and attributes.
    /// </summary>
    public class Feature
    {
        private readonly Attributes m_Attributes = new Attributes();

        public long FID { get; private set; }
        public Geometry Geometry { get; set; }
        public FeatureClass FeatureClass { get; internal set; }

        public Feature(long FID, Geometry Geometry)
        {
            this.FID = FID;
            this.Geometry = Geometry;
        }

        public Attributes Attributes
        {
            get { return m_Attributes; }
        }
    }

    /// <summary>
    /// Features returned by a query.
    /// </summary>
    public class FeatureList : List<Feature>
    {
        public FeatureList(IEnumerable<Feature> Features) : base(Features)
        {
        }
    }

    /// <summary>
    /// A feature class and its features. Queries take "ATTR = value" or "ATTR IN (v1, v2, ...)".
    /// </summary>
    public class FeatureClass : IEnumerable<Feature>
    {
        private static readonly Regex m_Equal = new Regex(@"^\s*(\w+)\s*=\s*(.*?)\s*$");
        private static readonly Regex m_In = new Regex(@"^\s*(\w+)\s+IN\s*\((.*)\)\s*$", RegexOptions.IgnoreCase);
        private readonly List<Feature> m_Features = new List<Feature>();

        public string Name { get; private set; }
        public long ID { get; private set; }
        internal Database Database { get; set; }

        public FeatureClass(string Name, long ID)
        {
            this.Name = Name;
            this.ID = ID;
        }

        public void Add(Feature NewFeature)
        {
            NewFeature.FeatureClass = this;
            m_Features.Add(NewFeature);
        }

        public FeatureList GetFeatures()
        {
            return new FeatureList(m_Features);
        }

        public FeatureList GetFeatures(string Filter)
        {
            return new FeatureList(Select(Filter));
        }

        public long GetFeatureCount()
        {
            return m_Features.Count;
        }

        public long GetFeatureCount(string Filter)
        {
            return Select(Filter).Count();
        }

        /// <summary>
        /// The features whose attribute takes one of the values the filter names.
        /// </summary>
        private IEnumerable<Feature> Select(string Filter)
        {
            Match Found = m_In.Match(Filter);
            string[] Values;

            if (!Found.Success)
                Found = m_Equal.Match(Filter);
            if (!Found.Success)
                throw new System.NotSupportedException("Unsupported filter: " + Filter);

            Values = Found.Groups[2].Value.Split(',').Select(v => v.Trim().Trim('\'')).ToArray();
            string AttrName = Found.Groups[1].Value;
            return m_Features.Where(f => f.Attributes.Get(AttrName) != null
                && Values.Any(v => f.Attributes.Get(AttrName).Matches(v))).ToList();
        }

        public IEnumerator<Feature> GetEnumerator()
        {
            return m_Features.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The feature classes of a document, by name or by class id.
    /// </summary>
    public class FeatureClassCollection : IEnumerable<FeatureClass>
    {
        private readonly List<FeatureClass> m_Classes = new List<FeatureClass>();
        private readonly Database m_Database;

        internal FeatureClassCollection(Database Owner)
        {
            m_Database = Owner;
        }

        /// <summary>
        /// The class of that name, or null.
        /// </summary>
        public FeatureClass this[string Name]
        {
            get { return m_Classes.FirstOrDefault(c => c.Name == Name); }
        }

        /// <summary>
        /// The class of that id, or null.
        /// </summary>
        public FeatureClass this[long ID]
        {
            get { return m_Classes.FirstOrDefault(c => c.ID == ID); }
        }

        public void Add(FeatureClass NewClass)
        {
            NewClass.Database = m_Database;
            m_Classes.Add(NewClass);
        }

        public IEnumerator<FeatureClass> GetEnumerator()
        {
            return m_Classes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One value of a domain (a list of codes).
    /// </summary>
    public class DomainEntry
    {
        public long ID { get; private set; }
        public string Name { get; private set; }

        public DomainEntry(long ID, string Name)
        {
            this.ID = ID;
            this.Name = Name;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The entries of a domain, by id.
    /// </summary>
    public class DomainEntries : IEnumerable<DomainEntry>
    {
        private readonly Dictionary<long, DomainEntry> m_Entries = new Dictionary<long, DomainEntry>();

        public object this[long ID]
        {
            get { return m_Entries[ID]; }
        }

        public void Add(long ID, string Name)
        {
            m_Entries[ID] = new DomainEntry(ID, Name);
        }

        public IEnumerator<DomainEntry> GetEnumerator()
        {
            return m_Entries.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A named domain.
    /// </summary>
    public class Domain
    {
        private readonly DomainEntries m_Entries = new DomainEntries();

        public string Name { get; private set; }

        public Domain(string Name)
        {
            this.Name = Name;
        }

        public DomainEntries Entries
        {
            get { return m_Entries; }
        }
    }

    /// <summary>
    /// The domains of a document, by name.
    /// </summary>
    public class DomainCollection : IEnumerable<Domain>
    {
        private readonly List<Domain> m_Domains = new List<Domain>();

        /// <summary>
        /// The domain of that name, or null.
        /// </summary>
        public Domain this[string Name]
        {
            get { return m_Domains.FirstOrDefault(d => d.Name == Name); }
        }

        public void Add(Domain NewDomain)
        {
            m_Domains.Add(NewDomain);
        }

        public IEnumerator<Domain> GetEnumerator()
        {
            return m_Domains.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A job (a set of pending edits) of a document.
    /// </summary>
    public class Job
    {
        public long ID { get; private set; }

        public Job(long ID)
        {
            this.ID = ID;
        }
    }

    /// <summary>
    /// The jobs of a document and the one selected.
    /// </summary>
    public class JobCollection : IEnumerable<Job>
    {
        private readonly List<Job> m_Jobs = new List<Job>();

        public Job Selected { get; set; }

        /// <summary>
        /// The job of that id, or null.
        /// </summary>
        public Job this[long ID]
        {
            get { return m_Jobs.FirstOrDefault(j => j.ID == ID); }
        }

        public void Add(Job NewJob)
        {
            m_Jobs.Add(NewJob);
        }

        public IEnumerator<Job> GetEnumerator()
        {
            return m_Jobs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Units a document shows its values in.
    /// </summary>
    public class UnitSettings
    {
        public MeasuringUnit LengthUnit { get; set; }
    }

    /// <summary>
    /// Settings of a document.
    /// </summary>
    public class DocumentSettings
    {
        private readonly UnitSettings m_UnitSettings = new UnitSettings();

        public UnitSettings UnitSettings
        {
            get { return m_UnitSettings; }
        }
    }

    /// <summary>
    /// An in-memory Topobase database (a system schema or a document): tables of rows, feature classes,
    /// domains, jobs and settings. Register it under the name its connection identifier gives: the
    /// SafeConnectionString (SQLite documents, Oracle system schema) or the UserName (Oracle documents).
    /// </summary>
    public class Database
    {
        private static readonly ConcurrentDictionary<string, Database> m_Registered = new ConcurrentDictionary<string, Database>();
        private readonly Dictionary<string, List<Row>> m_Tables = new Dictionary<string, List<Row>>();
        private readonly FeatureClassCollection m_FeatureClasses;
        private readonly DomainCollection m_Domains = new DomainCollection();
        private readonly JobCollection m_Jobs = new JobCollection();
        private readonly DocumentSettings m_DefaultDocumentSettings = new DocumentSettings();

        /// <summary>
        /// Password a connection must give, or null for none.
        /// </summary>
        public string Password { get; set; }

        public Database()
        {
            m_FeatureClasses = new FeatureClassCollection(this);
        }

        public static void Register(string Name, Database Db)
        {
            m_Registered[Name] = Db;
        }

        internal static Database Find(string Name)
        {
            Database Found = null;
            if (Name != null)
                m_Registered.TryGetValue(Name, out Found);
            return Found;
        }

        /// <summary>
        /// The database a connection identifier names, if it is registered and the password fits.
        /// </summary>
        internal static Database Open(ConnectionIdentifier Identifier)
        {
            Database Found = Find(Identifier.Name);
            if (Found != null && Found.Password != null && Found.Password != Identifier.GivenPassword)
                return null;
            return Found;
        }

        /// <summary>
        /// Tables (TB_USER, TB_DOCUMENT, TB_DICTIONARY, ...) by name.
        /// </summary>
        public Dictionary<string, List<Row>> Tables
        {
            get { return m_Tables; }
        }

        public FeatureClassCollection FeatureClasses
        {
            get { return m_FeatureClasses; }
        }

        public DomainCollection Domains
        {
            get { return m_Domains; }
        }

        public JobCollection Jobs
        {
            get { return m_Jobs; }
        }

        public DocumentSettings DefaultDocumentSettings
        {
            get { return m_DefaultDocumentSettings; }
        }

        /// <summary>
        /// The rows of a table (empty when there is no such table).
        /// </summary>
        internal List<Row> GetTable(string Name)
        {
            List<Row> Rows;
            if (!m_Tables.TryGetValue(Name, out Rows))
                Rows = new List<Row>();
            return Rows;
        }
    }

    /// <summary>
    /// A table row: its key and attributes.
    /// </summary>
    public class Row
    {
        private readonly Attributes m_Attributes = new Attributes();

        public string Key { get; set; }

        public Attributes Attributes
        {
            get { return m_Attributes; }
        }
    }

    /// <summary>
    /// Result of opening a document connection.
    /// </summary>
    public enum TBConnectionState
    {
        Closed,
        Opened
    }

    /// <summary>
    /// Connection to a Topobase document.
    /// </summary>
    public class TBConnection
    {
        private readonly ConnectionIdentifier m_Identifier;
        private Database m_Database;

        public TBConnection(ConnectionIdentifier Identifier, SysConnection SysConn)
        {
            m_Identifier = Identifier;
        }

        public bool IsOpen { get; private set; }

        internal Database Database
        {
            get { return m_Database; }
        }

        public TBConnectionState Open()
        {
            m_Database = Database.Open(m_Identifier);
            IsOpen = m_Database != null;
            return IsOpen ? TBConnectionState.Opened : TBConnectionState.Closed;
        }

        public void Close()
        {
            IsOpen = false;
        }

        public JobCollection Jobs
        {
            get { return m_Database.Jobs; }
        }

        public FeatureClassCollection FeatureClasses
        {
            get { return m_Database.FeatureClasses; }
        }

        public DomainCollection Domains
        {
            get { return m_Database.Domains; }
        }

        public DocumentSettings DefaultDocumentSettings
        {
            get { return m_Database.DefaultDocumentSettings; }
        }
    }
}
