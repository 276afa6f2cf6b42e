// Stand-in for Autodesk Topobase's table access and query builder (Topobase.Data.DAL,
// Topobase.Data.DAL.Queries, Topobase.Data.DAL.Queries.Support), which can't be had here. Queries run
// over the rows of the connection's in-memory Database.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Topobase.Data.DAL.Queries.Support;
using Topobase.Data.Sys;

namespace Topobase.Data.DAL
{
    /// <summary>
    /// A table of the system schema, read by row key.
    /// </summary>
    public class DBTable
    {
        private readonly List<Row> m_Rows;

        public DBTable(SysConnection Connection, string TableName)
        {
            m_Rows = Connection.Database.GetTable(TableName);
        }

        /// <summary>
        /// The row of that key, or null.
        /// </summary>
        public Row GetRow(string Key)
        {
            return m_Rows.FirstOrDefault(r => r.Key == Key);
        }
    }
}

namespace Topobase.Data.DAL.Queries
{
    /// <summary>
    /// Table named in a query.
    /// </summary>
    public class QTable
    {
        public string Name { get; private set; }

        public QTable(string Name)
        {
            this.Name = Name;
        }
    }

    /// <summary>
    /// Field named in a query; "Field == value" makes a condition.
    /// </summary>
    public class QField
    {
        public string Name { get; private set; }

        public QField(string Name)
        {
            this.Name = Name;
        }

        public static QCondition operator ==(QField Field, string Value)
        {
            return new QCondition(Field, Value, true);
        }

        public static QCondition operator !=(QField Field, string Value)
        {
            return new QCondition(Field, Value, false);
        }
    }

    /// <summary>
    /// One result row: the selected fields in order.
    /// </summary>
    public class Record
    {
        private readonly object[] m_Values;

        internal Record(object[] Values)
        {
            m_Values = Values;
        }

        public string GetString(int Index)
        {
            return System.Convert.ToString(m_Values[Index], CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// SELECT fields FROM table WHERE condition. Select, From and Where each replace their part, so a
    /// query can be reused.
    /// </summary>
    public class Query
    {
        private QField[] m_Fields = new QField[0];
        private QTable m_Table;
        private QCondition m_Condition;

        public Query Select(params QField[] Fields)
        {
            m_Fields = Fields;
            return this;
        }

        public Query From(QTable Table)
        {
            m_Table = Table;
            return this;
        }

        public Query Where(QCondition Condition)
        {
            m_Condition = Condition;
            return this;
        }

        public IEnumerable<Record> Execute(SysConnection Connection)
        {
            return Execute(Connection.Database);
        }

        public IEnumerable<Record> Execute(TBConnection Connection)
        {
            return Execute(Connection.Database);
        }

        private IEnumerable<Record> Execute(Database Db)
        {
            return Db.GetTable(m_Table.Name)
                .Where(r => m_Condition == null || m_Condition.IsMetBy(r))
                .Select(r => new Record(m_Fields.Select(f => r.Attributes.Get(f.Name)?.Value).ToArray()))
                .ToList();
        }
    }
}

namespace Topobase.Data.DAL.Queries.Support
{
    /// <summary>
    /// Condition "field = value" or "field != value" of a query.
    /// </summary>
    public class QCondition
    {
        private readonly Topobase.Data.DAL.Queries.QField m_Field;
        private readonly string m_Value;
        private readonly bool m_Equal;

        internal QCondition(Topobase.Data.DAL.Queries.QField Field, string Value, bool Equal)
        {
            m_Field = Field;
            m_Value = Value;
            m_Equal = Equal;
        }

        internal bool IsMetBy(Row CurrRow)
        {
            Attribute Value = CurrRow.Attributes.Get(m_Field.Name);
            return (Value != null && Value.ValueString == m_Value) == m_Equal;
        }
    }
}
