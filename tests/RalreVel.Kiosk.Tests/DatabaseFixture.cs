/*
 * Gives the test classes in the "Database" collection one shared SQLite store in a new temporary
 * folder, pointing DataDirectory there and creating the schema once before their tests run.
 */
using System;
using System.Data.Entity;
using System.IO;
using RalreVel.Kiosk.Data.Context;
using Xunit;

namespace RalreVel.Kiosk.Tests
{
    /// <summary>
    /// One fresh SQLite file for the run, created as the programs create it.
    /// </summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "kiosk-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // The trailing separator lets |DataDirectory| in a connection string resolve to a path
            // inside Folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder + Path.DirectorySeparatorChar);
            // The initializer is set before InitializeDataStore so the store is created with it.
            Database.SetInitializer(new CreateDatabaseIfNotExists<ApplicationDbContext>());
            ApplicationDbContext.InitializeDataStore();
        }

        public string Folder { get; }

        public string DatabaseFile => Path.Combine(Folder, "kiosk-tests.db");
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
