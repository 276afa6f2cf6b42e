// Stand-in for Autodesk Topobase's connection plumbing (Topobase.Data.Provider, Topobase.Data.Sys,
// Topobase.Data.Util, Topobase.Loader.Sys), which can't be had here. Connections open the in-memory
// Database registered under the identifier's name (see Topobase.Data.Database).
using System;
using System.Text;
using Topobase.Data.Provider;

namespace Topobase.Data.Provider
{
    /// <summary>
    /// Names the database a connection opens.
    /// </summary>
    public abstract class ConnectionIdentifier
    {
        public static T Create<T>() where T : ConnectionIdentifier, new()
        {
            return new T();
        }

        /// <summary>
        /// Name the database is registered under.
        /// </summary>
        internal abstract string Name { get; }

        /// <summary>
        /// Password the connection gives.
        /// </summary>
        internal abstract string GivenPassword { get; }

        /// <summary>
        /// Oracle schema: the system schema by SafeConnectionString, a document by UserName.
        /// </summary>
        public class Oracle : ConnectionIdentifier
        {
            public string SafeConnectionString { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }

            internal override string Name
            {
                get { return UserName ?? SafeConnectionString; }
            }

            internal override string GivenPassword
            {
                get { return Password; }
            }
        }

        /// <summary>
        /// SQLite document file, by SafeConnectionString.
        /// </summary>
        public class SQLite : ConnectionIdentifier
        {
            public string SafeConnectionString { get; set; }

            internal override string Name
            {
                get { return SafeConnectionString; }
            }

            internal override string GivenPassword
            {
                get { return null; }
            }
        }
    }
}

namespace Topobase.Data.Sys
{
    /// <summary>
    /// Connection to the system schema (users, documents).
    /// </summary>
    public class SysConnection
    {
        private readonly ConnectionIdentifier m_Identifier;
        private Database m_Database;
        private string m_SelectedUser;

        public SysConnection(ConnectionIdentifier Identifier)
        {
            m_Identifier = Identifier;
        }

        public bool IsOpen { get; private set; }

        internal Database Database
        {
            get { return m_Database; }
        }

        public void Open()
        {
            m_Database = Database.Open(m_Identifier);
            if (m_Database == null)
                throw new InvalidOperationException("Cannot open system connection " + m_Identifier.Name);
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }

        /// <summary>
        /// Works on as the given Topobase user.
        /// </summary>
        public void SetSelectedUser(string UserName, string Password)
        {
            m_SelectedUser = UserName;
        }

        /// <summary>
        /// Loads the meta tables; in memory they are always at hand.
        /// </summary>
        public void LoadMetaTables()
        {
        }
    }
}

namespace Topobase.Data.Util
{
    /// <summary>
    /// Decrypts the passwords Topobase stores. The stand-in's encryption is Base64 of the UTF-8 text.
    /// </summary>
    public static class Cryptography
    {
        public static string Decrypt(string Encrypted)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(Encrypted));
        }
    }
}

namespace Topobase.Loader.Sys
{
    /// <summary>
    /// The local system schema that SQLite documents use: an empty Database registered as "LocalSys"
    /// unless the host registered one.
    /// </summary>
    public class LocalSysConnectionManager
    {
        private static readonly LocalSysConnectionManager m_Instance = new LocalSysConnectionManager();

        private LocalSysConnectionManager()
        {
            ConnectionIdentifier.SQLite Local = ConnectionIdentifier.Create<ConnectionIdentifier.SQLite>();
            Local.SafeConnectionString = "LocalSys";
            LocalSysConnectionIdentifier = Local;
            if (Topobase.Data.Database.Find(Local.SafeConnectionString) == null)
                Topobase.Data.Database.Register(Local.SafeConnectionString, new Topobase.Data.Database());
        }

        public static LocalSysConnectionManager Instance
        {
            get { return m_Instance; }
        }

        public ConnectionIdentifier LocalSysConnectionIdentifier { get; private set; }
    }
}
