/*
 * Tests SettingService against the shared database, joined to its unit of work and repository
 * through one DbFactory per call of WithService. CheckSettings (run through SettingController)
 * must create one row for each property of SettingService, reset descriptions from the attributes
 * and keep stored values. The typed getters must fall back when a stored value can't be used. Each
 * test writes real rows, so it reads the original values first and writes them back in a finally
 * block.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;
using RalreVel.Kiosk.Services.General;
using Xunit;

namespace RalreVel.Kiosk.Tests.Services
{
    [Collection("Database")]
    public class SettingServiceTests
    {
        public SettingServiceTests(DatabaseFixture db)
        {
        }

        // Joined as Bootstrapper.CheckSettings joins them: one factory shared by all.
        private static void WithService(System.Action<SettingService> action)
        {
            using (var dbFactory = new DbFactory())
            {
                var unitOfWork = new UnitOfWork(dbFactory);
                var settingRepository = new SettingRepository(dbFactory);
                // The service lives only for the action; the factory and its context are disposed
                // when it returns.
                action(new SettingService(unitOfWork, settingRepository));
            }
        }

        /// <summary>
        /// Saves every pair through AddOrUpdate and a single SaveChanges.
        /// </summary>
        private static void Store(Dictionary<string, string> values)
        {
            WithService(s =>
            {
                foreach (var pair in values)
                    s.AddOrUpdate(pair.Key, pair.Value, null);
                s.SaveChanges();
            });
        }

        [Fact]
        public void CheckSettingsCreatesEachSettingOnceAndKeepsStoredValues()
        {
            // This first run makes sure the PrintMemberWord row exists before it is read with
            // Single.
            WithService(s => new SettingController().CheckSettings(s));
            var original = "";
            WithService(s =>
            {
                var row = s.GetSettings(new List<string> { "PrintMemberWord" }).Single();
                original = row.Value;
                row.Value = "stored word";
                // Both fields are changed so that the second CheckSettings run can show it keeps
                // one and rewrites the other.
                row.Description = "stale";
                s.Update(row);
                s.SaveChanges();
            });

            try
            {
                WithService(s => new SettingController().CheckSettings(s));

                WithService(s =>
                {
                    var properties = typeof(SettingService).GetProperties();
                    // Asks for the rows of every public property name of SettingService in one
                    // query.
                    var rows = s.GetSettings(properties.Select(p => p.Name).ToList());
                    foreach (var property in properties)
                    {
                        // Assert.Single fails on a missing row and also on a duplicate, so two
                        // CheckSettings runs must not add a second row for any key.
                        var row = Assert.Single(rows, r => r.Key == property.Name);
                        // The description goes back to the property's DescriptionAttribute, which
                        // replaces "stale".
                        Assert.Equal(property.GetCustomAttribute<DescriptionAttribute>().Description, row.Description);
                    }
                    // The value written before the second run survives it.
                    Assert.Equal("stored word", s.PrintMemberWord);
                });
            }
            finally
            {
                Store(new Dictionary<string, string> { { "PrintMemberWord", original } });
            }
        }

        [Fact]
        public void TypedGettersFallBackOnUnusableValues()
        {
            WithService(s => new SettingController().CheckSettings(s));
            // The four keys cover a bool, an int, a string and a second bool; their values are
            // kept so the finally block can write them back.
            var keys = new[] { "FillBlackAreas", "WareNameLength", "KioskAddress", "AskMobile" };
            var original = new Dictionary<string, string>();
            WithService(s =>
            {
                foreach (var key in keys)
                    original[key] = s.GetSetting(key);
            });
            // Each value is one the typed getter can't use as it is: "yes" for a bool, "12.5" for
            // an int, an empty address and "1" for a bool.
            Store(new Dictionary<string, string>
            {
                { "FillBlackAreas", "yes" }, { "WareNameLength", "12.5" }, { "KioskAddress", "" }, { "AskMobile", "1" }
            });

            try
            {
                WithService(s =>
                {
                    Assert.True(s.FillBlackAreas);
                    // "12.5" doesn't parse as an int, so WareNameLength falls back to 20.
                    Assert.Equal(20, s.WareNameLength);
                    // An empty KioskAddress gives the fallback address.
                    Assert.Equal("http://localhost:1234", s.KioskAddress);
                    // The test expects "1" to read as true.
                    Assert.True(s.AskMobile);
                });
            }
            finally
            {
                Store(original);
            }
        }
    }
}
