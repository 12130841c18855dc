// Part of the stand-in EF6 provider for PostgreSQL: runs a store function that has output
// parameters. Such a function returns their values first, as a row of its own (Npgsql fills the
// output parameters from the first row it reads), followed by its result rows; EF is handed the
// reader past that first row.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace EFPostgres
{
    internal sealed class PgFunctionCommand : DbCommand, ICloneable
    {
        private readonly NpgsqlCommand _command;

        public PgFunctionCommand(NpgsqlCommand command)
        {
            _command = command;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var reader = _command.ExecuteReader(behavior);
            reader.Read();
            return reader;
        }

        public object Clone()
        {
            return new PgFunctionCommand(_command.Clone());
        }

        public override string CommandText { get { return _command.CommandText; } set { _command.CommandText = value; } }
        public override int CommandTimeout { get { return _command.CommandTimeout; } set { _command.CommandTimeout = value; } }
        public override CommandType CommandType { get { return _command.CommandType; } set { _command.CommandType = value; } }
        public override bool DesignTimeVisible { get { return false; } set { } }
        public override UpdateRowSource UpdatedRowSource { get { return _command.UpdatedRowSource; } set { _command.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection { get { return _command.Connection; } set { _command.Connection = (NpgsqlConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return _command.Parameters; } }
        protected override DbTransaction DbTransaction { get { return _command.Transaction; } set { _command.Transaction = (NpgsqlTransaction)value; } }
        public override void Cancel() { _command.Cancel(); }
        protected override DbParameter CreateDbParameter() { return _command.CreateParameter(); }
        public override int ExecuteNonQuery() { return _command.ExecuteNonQuery(); }
        public override object ExecuteScalar() { throw new NotSupportedException(); }
        public override void Prepare() { _command.Prepare(); }
    }
}
