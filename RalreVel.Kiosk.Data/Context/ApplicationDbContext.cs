/*
 * EF6 context of the kiosk database: the attribute applies SqLiteConfiguration, the connection
 * comes from the KioskConnection string, and OnModelCreating adds the entity configurations. Four
 * entity sets have DbSet properties; the other configured types are part of the model only through
 * their configurations. A context holds tracked changes until Commit, so one instance should serve
 * one unit of work.
 */
using System.Data.Entity;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Data.Configuration;

namespace RalreVel.Kiosk.Data.Context
{
    /// <summary>
    /// The kiosk database, named by the connection string KioskConnection of the program's config.
    /// </summary>
    [DbConfigurationType(typeof(SqLiteConfiguration))]
    public class ApplicationDbContext : DbContext
    {
        public ApplicationDbContext() : base("name=KioskConnection")
        {
        }

        public DbSet<StoreCategory> StoreCategories { get; set; }

        public DbSet<Store> Stores { get; set; }

        public DbSet<Category> Categories { get; set; }

        public DbSet<Ware> Wares { get; set; }

        /// <summary>
        /// Each call gives a new context that the caller must dispose.
        /// </summary>
        public static ApplicationDbContext Create()
        {
            return new ApplicationDbContext();
        }

        /// <summary>
        /// Runs the initializer set with Database.SetInitializer now, creating the tables of a new
        /// database.
        /// </summary>
        public static void InitializeDataStore()
        {
            using (var context = Create())
            {
                // With force set to true the initializer runs even if it already ran in this app
                // domain.
                context.Database.Initialize(true);
            }
        }

        /// <summary>
        /// Saves all changes tracked by this context in one SaveChanges call.
        /// </summary>
        public virtual void Commit()
        {
            SaveChanges();
        }

        /// <summary>
        /// A type whose configuration is missing here joins the model only if another mapped type
        /// reaches it.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new CategoryConfiguration());
            modelBuilder.Configurations.Add(new ClientConfiguration());
            modelBuilder.Configurations.Add(new ContentFileConfiguration());
            modelBuilder.Configurations.Add(new ExtraConfiguration());
            modelBuilder.Configurations.Add(new OrderConfiguration());
            modelBuilder.Configurations.Add(new OrderDetailConfiguration());
            modelBuilder.Configurations.Add(new OrderDetailExtraConfiguration());
            modelBuilder.Configurations.Add(new OrderEventConfiguration());
            modelBuilder.Configurations.Add(new PaymentAccountConfiguration());
            modelBuilder.Configurations.Add(new SettingConfiguration());
            modelBuilder.Configurations.Add(new StoreCategoryConfiguration());
            modelBuilder.Configurations.Add(new StoreConfiguration());
            modelBuilder.Configurations.Add(new WareConfiguration());
        }
    }
}
