// Part of the stand-in EF6 provider for PostgreSQL: store types and their EDM counterparts.
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Xml;

namespace EFPostgres
{
    public sealed class PgProviderManifest : DbXmlEnabledProviderManifest
    {
        public PgProviderManifest(XmlReader manifest) : base(manifest) { }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // In this stub every request for store schema information throws. A full EF6 provider
            // manifest instead returns the store schema definition and mapping XML that EF reads
            // when it discovers a database's schema.
            throw new ProviderIncompatibleException("No store schema information: " + informationType);
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (edm.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String: return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case PrimitiveTypeKind.Binary: return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case PrimitiveTypeKind.DateTime: return TypeUsage.CreateDateTimeTypeUsage(edm, null);
                case PrimitiveTypeKind.Decimal: return TypeUsage.CreateDecimalTypeUsage(edm, Facet(storeType, "Precision", (byte)19), Facet(storeType, "Scale", (byte)4));
                default: return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            var store = GetStoreTypes().First(t => t.PrimitiveTypeKind == (kind == PrimitiveTypeKind.Byte ? PrimitiveTypeKind.Int16 : kind));
            switch (kind)
            {
                case PrimitiveTypeKind.String: return TypeUsage.CreateStringTypeUsage(store, true, false);
                case PrimitiveTypeKind.Binary: return TypeUsage.CreateBinaryTypeUsage(store, false);
                case PrimitiveTypeKind.DateTime: return TypeUsage.CreateDateTimeTypeUsage(store, null);
                case PrimitiveTypeKind.Decimal: return TypeUsage.CreateDecimalTypeUsage(store, Facet(edmType, "Precision", (byte)19), Facet(edmType, "Scale", (byte)4));
                default: return TypeUsage.CreateDefaultTypeUsage(store);
            }
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '\\';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            return argument.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }

        private static byte Facet(TypeUsage type, string name, byte fallback)
        {
            Facet facet;
            return type.Facets.TryGetValue(name, false, out facet) && facet.Value is byte ? (byte)facet.Value : fallback;
        }
    }
}
