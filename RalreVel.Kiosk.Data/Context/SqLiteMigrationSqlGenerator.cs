/*
 * Turns EF migration operations into SQLite statements. Each CreateTableOperation becomes one
 * CREATE TABLE with its key and foreign keys inline, then each CreateIndexOperation becomes one
 * CREATE INDEX; all other operations yield no statement. Table names lose their schema prefix and
 * every name is double-quoted. SqLiteTableExistenceChecker reads sqlite_master so that EF can tell
 * whether the database already holds model tables.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;

namespace RalreVel.Kiosk.Data.Context
{
    /// <summary>
    /// Writes the SQLite statements of the migration that creates the database: tables with their
    /// foreign keys (SQLite cannot add them later) and indexes. Other operations are not needed here.
    /// </summary>
    public class SqLiteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            // Materialized because the operations are scanned three times: foreign keys, tables,
            // indexes.
            var operations = migrationOperations.ToList();
            // Keyed by the dependent table's full name, the same form as table.Name below; a table
            // without foreign keys gets an empty group.
            var foreignKeys = operations.OfType<AddForeignKeyOperation>().ToLookup(f => f.DependentTable);

            foreach (var table in operations.OfType<CreateTableOperation>())
            {
                // Only the first identity column becomes the rowid key.
                var identity = table.Columns.FirstOrDefault(c => c.IsIdentity);
                // A column gets NOT NULL only when IsNullable is false; null or true adds nothing.
                // Example: a required string Name gives "Name" nvarchar NOT NULL.
                var lines = table.Columns.Select(c => Quote(c.Name) + " " + ColumnType(c)
                    + (c == identity ? " PRIMARY KEY AUTOINCREMENT" : c.IsNullable == false ? " NOT NULL" : "")).ToList();
                // With an identity column the declared primary key is not written, because that
                // column already is the key. Otherwise keys (OrderId, ExtraId) give PRIMARY KEY
                // ("OrderId", "ExtraId").
                if (identity == null && table.PrimaryKey != null)
                {
                    lines.Add("PRIMARY KEY (" + string.Join(", ", table.PrimaryKey.Columns.Select(Quote)) + ")");
                }
                // Example: StoreId referencing dbo.Store (Id) with cascade delete gives FOREIGN
                // KEY ("StoreId") REFERENCES "Store" ("Id") ON DELETE CASCADE.
                lines.AddRange(foreignKeys[table.Name].Select(f =>
                    "FOREIGN KEY (" + string.Join(", ", f.DependentColumns.Select(Quote)) + ") REFERENCES "
                    + Quote(Name(f.PrincipalTable)) + " (" + string.Join(", ", f.PrincipalColumns.Select(Quote)) + ")"
                    + (f.CascadeDelete ? " ON DELETE CASCADE" : "")));
                // The parts are joined by commas in a fixed order: columns, then the key, then the
                // foreign keys.
                yield return new MigrationStatement { Sql = "CREATE TABLE " + Quote(Name(table.Name)) + " (" + string.Join(", ", lines) + ")" };
            }

            // Index names take the table name as prefix because SQLite index names share one
            // namespace per database; IX_StoreId on dbo.Order becomes "Order_IX_StoreId".
            foreach (var index in operations.OfType<CreateIndexOperation>())
            {
                yield return new MigrationStatement
                {
                    Sql = "CREATE " + (index.IsUnique ? "UNIQUE " : "") + "INDEX " + Quote(Name(index.Table) + "_" + index.Name)
                        + " ON " + Quote(Name(index.Table)) + " (" + string.Join(", ", index.Columns.Select(Quote)) + ")"
                };
            }
        }

        /// <summary>
        /// SQLite picks a type affinity from these names. Any kind not listed, String included,
        /// becomes nvarchar without a length.
        /// </summary>
        private static string ColumnType(ColumnModel column)
        {
            switch (column.Type)
            {
                case PrimitiveTypeKind.Boolean: return "bit";
                case PrimitiveTypeKind.Byte: return "tinyint";
                case PrimitiveTypeKind.Int16: return "smallint";
                // AUTOINCREMENT is allowed only on INTEGER PRIMARY KEY, so an identity Int32
                // column needs "INTEGER"; "int" would not make it the rowid.
                case PrimitiveTypeKind.Int32: return column.IsIdentity ? "INTEGER" : "int";
                case PrimitiveTypeKind.Int64: return "integer";
                case PrimitiveTypeKind.DateTime: return "datetime";
                case PrimitiveTypeKind.Decimal: return "decimal";
                case PrimitiveTypeKind.Single:
                case PrimitiveTypeKind.Double: return "real";
                case PrimitiveTypeKind.Guid: return "uniqueidentifier";
                case PrimitiveTypeKind.Binary: return "blob";
                default: return "nvarchar";
            }
        }

        /// <summary>
        /// Drops the schema part: "dbo.Store" is the table Store.
        /// </summary>
        private static string Name(string name)
        {
            // A name without a dot is kept whole: LastIndexOf gives -1, and -1 + 1 = 0.
            return name.Substring(name.LastIndexOf('.') + 1);
        }

        private static string Quote(string name)
        {
            // Double quotes make SQLite read the text as an identifier, so a name that is also a
            // keyword, such as Order, still works.
            return "\"" + name + "\"";
        }
    }

    /// <summary>
    /// Tells EF whether any table of the model is already in the SQLite file.
    /// </summary>
    public class SqLiteTableExistenceChecker : TableExistenceChecker
    {
        /// <summary>
        /// Opens the connection only if it was not open, and closes it again in that case only.
        /// </summary>
        public override bool AnyModelTableExistsInDatabase(ObjectContext context, DbConnection connection, IEnumerable<EntitySet> modelTables, string edmMetadataContextTableName)
        {
            var wasClosed = connection.State != System.Data.ConnectionState.Open;
            if (wasClosed)
            {
                connection.Open();
            }
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
                    var existing = new HashSet<string>();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            existing.Add(reader.GetString(0));
                        }
                    }
                    // True once any model table other than the EF metadata table exists. The set
                    // uses the default ordinal comparer, so names must match case exactly.
                    return modelTables.Any(t => existing.Contains(GetTableName(t)) && GetTableName(t) != edmMetadataContextTableName);
                }
            }
            finally
            {
                if (wasClosed)
                {
                    connection.Close();
                }
            }
        }
    }
}
