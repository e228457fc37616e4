// Stand-in for SQL Server, which can't be had here: a DbConnection over Mono.Data.Sqlite that
// LINQ to SQL's SqlProvider is handed. SQLite runs the T-SQL it sends as it is, all but the
// identity read after an INSERT, which is rewritten. Command and transaction are wrapped too,
// since Mono.Data.Sqlite's classes are sealed and LINQ to SQL wants a transaction whose
// Connection is this one.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

public class SqlServerStandIn : DbConnection
{
    private SqliteConnection _connection;

    public SqlServerStandIn(string connectionString)
    {
        _connection = new SqliteConnection(connectionString);
    }

    public override string ConnectionString { get { return _connection.ConnectionString; } set { _connection.ConnectionString = value; } }
    public override string Database { get { return _connection.Database; } }
    public override string DataSource { get { return _connection.DataSource; } }
    public override string ServerVersion { get { return _connection.ServerVersion; } }
    public override ConnectionState State { get { return _connection.State; } }
    public override void ChangeDatabase(string databaseName) { _connection.ChangeDatabase(databaseName); }
    public override void Open() { _connection.Open(); }
    public override void Close() { _connection.Close(); }

    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
    {
        return new Transaction(this, _connection.BeginTransaction(isolationLevel));
    }

    protected override DbCommand CreateDbCommand()
    {
        return new Command(this, _connection.CreateCommand());
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _connection.Dispose();
        base.Dispose(disposing);
    }

    private class Transaction : DbTransaction
    {
        private SqlServerStandIn _owner;
        public SqliteTransaction Inner;

        public Transaction(SqlServerStandIn owner, SqliteTransaction inner)
        {
            _owner = owner;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return _owner; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
    }

    private class Command : DbCommand
    {
        private SqlServerStandIn _owner;
        private SqliteCommand _command;
        private Transaction _transaction;

        public Command(SqlServerStandIn owner, SqliteCommand command)
        {
            _owner = owner;
            _command = command;
        }

        // SQLite has no SCOPE_IDENTITY(); last_insert_rowid() is the same for one connection.
        public override string CommandText
        {
            get { return _command.CommandText; }
            set { _command.CommandText = value.Replace("SELECT CONVERT(Int,SCOPE_IDENTITY())", ";SELECT last_insert_rowid()"); }
        }

        public override int CommandTimeout { get { return _command.CommandTimeout; } set { _command.CommandTimeout = value; } }
        public override CommandType CommandType { get { return _command.CommandType; } set { _command.CommandType = value; } }
        /// <summary>
        /// DesignTimeVisible is always false here and ignores assignment, unlike SqlCommand, which
        /// defaults to true and keeps what is set.
        /// </summary>
        public override bool DesignTimeVisible { get { return false; } set { } }
        public override UpdateRowSource UpdatedRowSource { get { return _command.UpdatedRowSource; } set { _command.UpdatedRowSource = value; } }
        /// <summary>
        /// Setting Connection is ignored here, unlike SqlCommand, so a command stays bound to the
        /// connection that created it.
        /// </summary>
        protected override DbConnection DbConnection { get { return _owner; } set { } }
        protected override DbParameterCollection DbParameterCollection { get { return _command.Parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set
            {
                _transaction = (Transaction)value;
                _command.Transaction = _transaction == null ? null : _transaction.Inner;
            }
        }

        public override void Cancel() { _command.Cancel(); }
        public override void Prepare() { _command.Prepare(); }
        protected override DbParameter CreateDbParameter() { return _command.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return _command.ExecuteReader(behavior); }
        public override int ExecuteNonQuery() { return _command.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return _command.ExecuteScalar(); }
    }
}
