// Stand-in for SQL Server Compact 3.5 (System.Data.SqlServerCe), the phone's database engine, as
// LINQ to SQL loads it: it hands the work to SQLite through Mono.Data.Sqlite, translating the two
// pieces of SQL CE's dialect that SQLite refuses.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        /// <summary>
        /// Only connections come from this factory; CreateCommand and the other creators keep
        /// DbProviderFactory's default of null, where the real factory builds SQL CE objects.
        /// </summary>
        public override DbConnection CreateConnection()
        {
            return new SqlCeConnection();
        }
    }

    /// <summary>
    /// Creates the database file: the Data Source as written, under the working folder.
    /// </summary>
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void CreateDatabase()
        {
            string file = SqlCeConnection.FileOf(this.connectionString);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // SQLite's CreateFile replaces an existing file with an empty one, where SQL CE's
            // CreateDatabase fails on a file that already exists.
            SqliteConnection.CreateFile(file);
        }

        public void Dispose()
        {
        }
    }

    public sealed class SqlCeConnection : DbConnection
    {
        private string connectionString;

        internal SqliteConnection Inner { get; private set; }

        public override string ConnectionString
        {
            get
            {
                return this.connectionString;
            }
            set
            {
                this.connectionString = value;
                // Only the Data Source reaches SQLite: other settings that SQL CE honours, such as
                // a password or a maximum database size, are dropped.
                this.Inner = new SqliteConnection("Data Source=" + FileOf(value));
            }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return this.Inner.DataSource; }
        }

        public override string ServerVersion
        {
            get { return "3.5"; }
        }

        public override ConnectionState State
        {
            get { return this.Inner.State; }
        }

        /// <summary>
        /// The full path of the Data Source in the connection string, taken from the working folder.
        /// </summary>
        internal static string FileOf(string connectionString)
        {
            return Path.GetFullPath((string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"]);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public override void Open()
        {
            this.Inner.Open();
        }

        public override void Close()
        {
            this.Inner.Close();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The isolation level asked for is ignored and SQLite's default is used.
            return new SqlCeTransaction(this, this.Inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.Inner != null)
            {
                this.Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            this.Inner = inner;
        }

        internal SqliteTransaction Inner { get; private set; }

        protected override DbConnection DbConnection
        {
            get { return this.connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return this.Inner.IsolationLevel; }
        }

        public override void Commit()
        {
            this.Inner.Commit();
        }

        public override void Rollback()
        {
            this.Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        private static readonly Regex Identity = new Regex(@"\bINT(\s+NOT\s+NULL)?\s+IDENTITY\b", RegexOptions.IgnoreCase);

        private static readonly Regex LastIdentity = new Regex(@"CONVERT\(\s*INT\s*,\s*@@IDENTITY\s*\)", RegexOptions.IgnoreCase);

        private readonly SqliteCommand inner = new SqliteCommand();

        private SqlCeConnection connection;

        private SqlCeTransaction transaction;

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get { return this.inner.CommandTimeout; }
            set { this.inner.CommandTimeout = value; }
        }

        /// <summary>
        /// Stored but never passed to SQLite, so the text always runs as plain SQL and SQL CE's
        /// TableDirect has no effect.
        /// </summary>
        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get
            {
                return this.connection;
            }
            set
            {
                this.connection = (SqlCeConnection)value;
                this.inner.Connection = this.connection == null ? null : this.connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return this.inner.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get
            {
                return this.transaction;
            }
            set
            {
                this.transaction = (SqlCeTransaction)value;
                this.inner.Transaction = this.transaction == null ? null : this.transaction.Inner;
            }
        }

        public override void Cancel()
        {
            this.inner.Cancel();
        }

        /// <summary>
        /// Does nothing, unlike SQL CE, which prepares the command; each execute translates the
        /// text afresh.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return this.inner.CreateParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlCeDataReader(this.Translated().ExecuteReader(behavior));
        }

        public override int ExecuteNonQuery()
        {
            return this.Translated().ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return this.Translated().ExecuteScalar();
        }

        /// <summary>
        /// Gives SQLite the command in its own dialect: an INT identity column becomes INTEGER, which
        /// with the table's primary key constraint is SQLite's rowid, and @@IDENTITY its last_insert_rowid().
        /// </summary>
        private SqliteCommand Translated()
        {
            // For example "Id INT NOT NULL IDENTITY" becomes "Id INTEGER NOT NULL", and "SELECT
            // CONVERT(Int,@@IDENTITY)" becomes "SELECT last_insert_rowid()".
            this.inner.CommandText = LastIdentity.Replace(Identity.Replace(this.CommandText, "INTEGER$1"), "last_insert_rowid()");
            return this.inner;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteDataReader inner;

        internal SqlCeDataReader(SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public override int Depth
        {
            get { return this.inner.Depth; }
        }

        public override int FieldCount
        {
            get { return this.inner.FieldCount; }
        }

        public override bool HasRows
        {
            get { return this.inner.HasRows; }
        }

        public override bool IsClosed
        {
            get { return this.inner.IsClosed; }
        }

        public override int RecordsAffected
        {
            get { return this.inner.RecordsAffected; }
        }

        public override object this[int ordinal]
        {
            get { return this.inner[ordinal]; }
        }

        public override object this[string name]
        {
            get { return this.inner[name]; }
        }

        public override bool GetBoolean(int ordinal)
        {
            return this.inner.GetBoolean(ordinal);
        }

        public override byte GetByte(int ordinal)
        {
            return this.inner.GetByte(ordinal);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return this.inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override char GetChar(int ordinal)
        {
            return this.inner.GetChar(ordinal);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return this.inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override string GetDataTypeName(int ordinal)
        {
            return this.inner.GetDataTypeName(ordinal);
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return this.inner.GetDateTime(ordinal);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return this.inner.GetDecimal(ordinal);
        }

        public override double GetDouble(int ordinal)
        {
            return this.inner.GetDouble(ordinal);
        }

        public override IEnumerator GetEnumerator()
        {
            return this.inner.GetEnumerator();
        }

        public override Type GetFieldType(int ordinal)
        {
            return this.inner.GetFieldType(ordinal);
        }

        public override float GetFloat(int ordinal)
        {
            return this.inner.GetFloat(ordinal);
        }

        public override Guid GetGuid(int ordinal)
        {
            return this.inner.GetGuid(ordinal);
        }

        public override short GetInt16(int ordinal)
        {
            return this.inner.GetInt16(ordinal);
        }

        public override int GetInt32(int ordinal)
        {
            return this.inner.GetInt32(ordinal);
        }

        public override long GetInt64(int ordinal)
        {
            return this.inner.GetInt64(ordinal);
        }

        public override string GetName(int ordinal)
        {
            return this.inner.GetName(ordinal);
        }

        public override int GetOrdinal(string name)
        {
            return this.inner.GetOrdinal(name);
        }

        public override string GetString(int ordinal)
        {
            return this.inner.GetString(ordinal);
        }

        public override object GetValue(int ordinal)
        {
            return this.inner.GetValue(ordinal);
        }

        public override int GetValues(object[] values)
        {
            return this.inner.GetValues(values);
        }

        public override bool IsDBNull(int ordinal)
        {
            return this.inner.IsDBNull(ordinal);
        }

        public override bool NextResult()
        {
            return this.inner.NextResult();
        }

        public override bool Read()
        {
            return this.inner.Read();
        }

        public override void Close()
        {
            this.inner.Close();
        }
    }
}
