// Stand-in sign-in service: the database access shared by the membership and role providers.
using System;
using System.Collections.Specialized;
using System.Configuration;
using Npgsql;

namespace PortalMembership
{
    internal sealed class PgStore
    {
        private readonly string _connectionString;
        public readonly string ApplicationName;

        public PgStore(NameValueCollection config)
        {
            _connectionString = ConfigurationManager.ConnectionStrings[config["connectionStringName"]].ConnectionString;
            ApplicationName = config["applicationName"];
        }

        public NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection(_connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// A command whose @a parameter is the application's id and @p0, @p1... the values given.
        /// </summary>
        public NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] values)
        {
            var command = new NpgsqlCommand(sql, connection);
            command.Parameters.AddWithValue("a", ApplicationId(connection));
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return command;
        }

        private Guid ApplicationId(NpgsqlConnection connection)
        {
            using (var command = new NpgsqlCommand("SELECT ApplicationId FROM aspnet_Applications WHERE LoweredApplicationName = @name", connection))
            {
                command.Parameters.AddWithValue("name", ApplicationName.ToLowerInvariant());
                var id = command.ExecuteScalar();
                if (id == null)
                    throw new ConfigurationErrorsException("No application named " + ApplicationName);
                return (Guid)id;
            }
        }
    }
}
