// Stands in for SQL Server, which cannot run here: a DbConnection that hands
// LINQ to SQL's commands to a SQLite file, rewriting the T-SQL SQLite lacks.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Digital_Library.Models
{
    public class SqlServerConnection : DbConnection
    {
        readonly SqliteConnection inner;

        public SqlServerConnection(string connectionString)
        {
            inner = new SqliteConnection(connectionString);
        }
        public override string ConnectionString { get { return inner.ConnectionString; } set { inner.ConnectionString = value; } }
        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        /// <summary>
        /// Returns a fixed version string here, whereas a real SqlConnection reports the connected
        /// server's version.
        /// </summary>
        public override string ServerVersion { get { return "10.00.0000"; } }
        public override ConnectionState State { get { return inner.State; } }
        public override void ChangeDatabase(string name) { inner.ChangeDatabase(name); }
        public override void Close() { inner.Close(); }
        public override void Open() { inner.Open(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel level)
        {
            return new Transaction { Outer = this, Inner = inner.BeginTransaction() };
        }
        protected override DbCommand CreateDbCommand()
        {
            return new Command { Outer = this, Inner = inner.CreateCommand() };
        }

        class Transaction : DbTransaction
        {
            public DbConnection Outer;
            public SqliteTransaction Inner;
            protected override DbConnection DbConnection { get { return Outer; } }
            public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
            public override void Commit() { Inner.Commit(); }
            public override void Rollback() { Inner.Rollback(); }
        }

        class Command : DbCommand
        {
            public DbConnection Outer;
            public SqliteCommand Inner;
            Transaction transaction;
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            /// <summary>
            /// Assigning a connection is ignored here, unlike SqlCommand, where the assignment
            /// changes the connection the command runs on.
            /// </summary>
            protected override DbConnection DbConnection { get { return Outer; } set { } }
            protected override DbParameterCollection DbParameterCollection { get { return Inner.Parameters; } }
            protected override DbTransaction DbTransaction
            {
                get { return transaction; }
                set { transaction = (Transaction)value; Inner.Transaction = value == null ? null : transaction.Inner; }
            }
            public override void Cancel() { Inner.Cancel(); }
            /// <summary>
            /// Does nothing here, unlike SqlCommand, which prepares the statement on the server.
            /// </summary>
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { return Inner.CreateParameter(); }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Sqlite().ExecuteReader(behavior); }
            public override int ExecuteNonQuery() { return Sqlite().ExecuteNonQuery(); }
            public override object ExecuteScalar() { return Sqlite().ExecuteScalar(); }

            // SELECT TOP (n) ... becomes SELECT ... LIMIT n; SCOPE_IDENTITY() becomes last_insert_rowid().
            SqliteCommand Sqlite()
            {
                string sql = Regex.Replace(CommandText, @"^SELECT TOP \((\d+)\) (.*)$", "SELECT $2 LIMIT $1", RegexOptions.Singleline);
                Inner.CommandText = Regex.Replace(sql, @"\s+SELECT CONVERT\(Int,SCOPE_IDENTITY\(\)\)", "; SELECT last_insert_rowid()");
                return Inner;
            }
        }
    }
}
