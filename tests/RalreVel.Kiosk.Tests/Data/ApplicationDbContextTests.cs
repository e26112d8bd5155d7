/*
 * Checks the schema that DatabaseFixture builds: it lists the tables in the SQLite file straight
 * from sqlite_master, requires each name the context maps, then saves one Store through
 * ApplicationDbContext to show the created schema accepts writes.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Data.Context;
using Xunit;

namespace RalreVel.Kiosk.Tests.Data
{
    [Collection("Database")]
    public class ApplicationDbContextTests
    {
        private readonly DatabaseFixture _db;

        public ApplicationDbContextTests(DatabaseFixture db)
        {
            _db = db;
        }

        [Fact]
        public void InitializerCreatesEveryTable()
        {
            var tables = new List<string>();
            // A raw connection reads the file as it was created, apart from the context's own
            // model.
            using (var connection = new SQLiteConnection("Data Source=" + _db.DatabaseFile))
            {
                connection.Open();
                using (var command = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type = 'table'", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read()) tables.Add(reader.GetString(0));
                }
            }

            foreach (var table in new[] { "Store", "StoreCategory", "Category", "Ware", "Extra", "CategoryWare", "ContentFile",
                         "Order", "OrderDetail", "OrderDetailExtra", "OrderEvent", "PaymentAccount", "Setting", "Client" })
            {
                Assert.Contains(table, tables);
            }

            // No assertion follows; the test fails here only if the add or Commit throws.
            using (var context = ApplicationDbContext.Create())
            {
                context.Stores.Add(new Store { Name = "table check", IsActive = true });
                context.Commit();
            }
        }
    }
}
