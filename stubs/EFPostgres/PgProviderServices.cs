// Stand-in Entity Framework 6 provider for PostgreSQL (no EF6 provider for it is served here):
// EF's command trees become PostgreSQL SQL run through Npgsql. It covers what the portal's DAOs
// ask of it: queries, inserts with store-generated keys, updates, deletes and store functions.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Xml;
using Npgsql;

namespace EFPostgres
{
    public sealed class PgProviderServices : DbProviderServices
    {
        public static readonly PgProviderServices Instance = new PgProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            PgSqlGenerator.Generate(commandTree, command);
            var function = commandTree as DbFunctionCommandTree;
            if (function != null && function.EdmFunction.Parameters.Any(p => p.Mode != ParameterMode.In))
                return CreateCommandDefinition(new PgFunctionCommand(command));
            return CreateCommandDefinition(command);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "15";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            using (var stream = typeof(PgProviderServices).Assembly.GetManifestResourceStream("EFPostgres.ProviderManifest.xml"))
            using (var reader = XmlReader.Create(stream))
            {
                return new PgProviderManifest(reader);
            }
        }
    }
}
