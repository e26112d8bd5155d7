/*
 * Configures Entity Framework code-first migrations for ApplicationDbContext and holds a set of
 * sample kiosk data: store categories, stores, menu categories and priced wares. The constructor
 * sets the migration options, and the Seed override is the hook Entity Framework calls after each
 * update. AddSeedValues takes store categories and stores from GetStoresCategories and GetStores,
 * builds its menu categories and wares inline, and saves them in four steps so that each foreign
 * key points at a row saved in an earlier step. Every sample row carries a fixed Id, and
 * AddOrUpdate uses that Id to match rows already in the database. GetCategories and GetWares hold
 * a second copy of the menu data in list form.
 */
namespace RalreVel.Kiosk.Data.Migrations
{
    using Microsoft.AspNet.Identity;
    using Microsoft.AspNet.Identity.EntityFramework;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Linq;
    using RalreVel.Kiosk.Core.Domain.Menu;
    using RalreVel.Kiosk.Core.Domain.Store;
    using System.Text;
    using System.Data.Entity.Validation;
    using Context;
    using Core.Enums;

    /// <summary>
    /// Migration settings for ApplicationDbContext. Entity Framework runs Seed after every database
    /// update, whether or not a migration was applied.
    /// </summary>
    internal sealed class Configuration : DbMigrationsConfiguration<ApplicationDbContext>
    {
        /// <summary>
        /// Only automatic migrations and the context key are set here.
        /// AutomaticMigrationDataLossAllowed keeps its Entity Framework default of false, so an
        /// automatic schema change that would drop a column or table is refused rather than
        /// applied.
        /// </summary>
        public Configuration()
        {
            // Schema changes are applied to the database without a hand-written migration class
            // for each one.
            AutomaticMigrationsEnabled = true;
            // Entity Framework stores this key with each row of the migration history table.
            // Changing it makes the existing history look as if it belongs to a different context.
            ContextKey = "RalreVel.Kiosk.Data.Context.ApplicationDbContext";
        }

        /// <summary>
        /// Seed runs on every update, so anything written here must be safe to repeat. The body is
        /// empty, so AddSeedValues is not called and no sample rows are written.
        /// </summary>
        protected override void Seed(ApplicationDbContext context)
        {
        }

        /// <summary>
        /// Writes the sample food-court data in dependency order: store categories, stores, menu
        /// categories, then wares. Every set goes through AddOrUpdate keyed on the entity's primary
        /// key, so a rerun updates rows with matching Ids instead of inserting copies. The Ids set
        /// below therefore decide which rows get overwritten.
        /// </summary>
        private static void AddSeedValues(ApplicationDbContext context)
        {   
            // There is one SaveChanges per step and no shared transaction in this method. If a
            // later step fails, the rows saved by earlier steps stay in the database.
            try
            {
                // Store categories are saved first because every Store row points at one through
                // CategoryId (1, 2 or 3).
                context.StoreCategories.AddOrUpdate(GetStoresCategories().ToArray());
                // This save writes the three store category rows before any store refers to them.
                // Only DbEntityValidationException is caught below. Any other failure, such as a
                // DbUpdateException from the database, passes out of this method unchanged and
                // without the combined message.
                context.SaveChanges();
                // Stores must exist before the menu categories and wares, which refer to them
                // through StoreId.
                context.Stores.AddOrUpdate(GetStores().ToArray());
                // The ten stores from GetStores are written here. Their CategoryId values of 1, 2
                // or 3 all match rows saved in the step above. If this save fails, the store
                // categories stay written and the steps after this one do not run.
                context.SaveChanges();

                // This array holds the same instances the wares below link to, so a ware and its
                // category refer to one tracked object. Position equals Id minus one. For example,
                // allCategories[4] is Id 5, which belongs to StoreId 5.
                var allCategories = new[]
                {
                    new Category {Id = 1, StoreId = 1, Name = "ایرانی"},
                    new Category {Id = 2, StoreId = 1, Name = "پیش غذا"},
                    new Category {Id = 3, StoreId = 1, Name = "چلوکباب و جوجه کباب"},
                    new Category {Id = 4, StoreId = 1, Name = "نوشیدنی"},
                    new Category {Id = 5, StoreId = 5, Name = "برگر"},
                    new Category {Id = 6, StoreId = 5, Name = "پیتزا"},
                    new Category {Id = 7, StoreId = 5, Name = "سوخاری"},
                    new Category {Id = 8, StoreId = 5, Name = "نوشیدنی"},
                    new Category {Id = 9, StoreId = 8, Name = "پاستا"},
                    new Category {Id = 10, StoreId = 8, Name = "دریایی"},
                    new Category {Id = 11, StoreId = 8, Name = "استیک"},
                    new Category {Id = 12, StoreId = 8, Name = "نوشیدنی"},
                    
                };
                
                // Categories are saved before the wares so each ware's link points at a category
                // row that already exists.
                context.Categories.AddOrUpdate(allCategories);
                // After this call the twelve menu category rows exist for stores 1, 5 and 8.
                // Stores 2 to 4, 6, 7, 9 and 10 get no categories in this method.
                context.SaveChanges();

                // Each ware's StoreId matches the StoreId of the category it is placed in. For
                // example, Id 12 has StoreId 5 and uses allCategories[4], which is also store 5.
                // Prices are whole numbers in the kiosk's own currency unit, for example 130000
                // for the first dish. DayInWeek.AllDays offers every dish on every day.
                var wares = new[]
                {
                    new Ware{Id = 1,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 130000, Categories = new List<Category>{ allCategories[0] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "زرشک پلو"},
                    new Ware{Id = 2,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 140000, Categories = new List<Category>{ allCategories[0] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "ته چین"},
                    new Ware{Id = 3,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 100000, Categories = new List<Category>{ allCategories[0] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "خورش قیمه"},
                    new Ware{Id = 4,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 60000, Categories = new List<Category>{ allCategories[1] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "سوپ جو"},
                    new Ware{Id = 5,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 80000, Categories = new List<Category>{ allCategories[1] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "سالاد فصل"},
                    new Ware{Id = 6,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 200000, Categories = new List<Category>{ allCategories[2] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "چلوکباب"},
                    new Ware{Id = 7,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 230000, Categories = new List<Category>{ allCategories[2] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "جوجه کباب"},
                    new Ware{Id = 8,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 450000, Categories = new List<Category>{ allCategories[2] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "شیشلیک"},
                    new Ware{Id = 9,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 15000, Categories = new List<Category>{ allCategories[3] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "نوشابه"},
                    new Ware{Id = 10,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 20000, Categories = new List<Category>{ allCategories[3] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "دوغ"},
                    new Ware{Id = 11,StoreId = 1, DayOfWeek = DayInWeek.AllDays, Price = 10000, Categories = new List<Category>{ allCategories[3] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "آب معدنی"},
                    
                    new Ware{Id = 12,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 150000, Categories = new List<Category>{ allCategories[4] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "قارچ برگر"},
                    new Ware{Id = 13,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 160000, Categories = new List<Category>{ allCategories[4] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "دوبل برگر"},
                    new Ware{Id = 14,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 140000, Categories = new List<Category>{ allCategories[4] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "همبرگر"},
                    new Ware{Id = 15,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 200000, Categories = new List<Category>{ allCategories[5] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "روست بیف"},
                    new Ware{Id = 16,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 220000, Categories = new List<Category>{ allCategories[5] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "قارچ و گوشت"},
                    new Ware{Id = 17,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 250000, Categories = new List<Category>{ allCategories[5] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "پیتزا استیک"},
                    new Ware{Id = 18,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 150000, Categories = new List<Category>{ allCategories[6] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "دو تکه"},
                    new Ware{Id = 19,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 170000, Categories = new List<Category>{ allCategories[6] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "سه تکه"},
                    new Ware{Id = 20,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 200000, Categories = new List<Category>{ allCategories[6] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "چهار تکه"},
                    new Ware{Id = 21,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 20000, Categories = new List<Category>{ allCategories[7] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "نوشابه"},
                    new Ware{Id = 22,StoreId = 5, DayOfWeek = DayInWeek.AllDays, Price = 50000, Categories = new List<Category>{ allCategories[7] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "موهیتو"},
                    
                    new Ware{Id = 23,StoreId = 8, DayOfWeek = DayInWeek.AllDays, Price = 250000, Categories = new List<Category>{ allCategories[8] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "فتوچینی آلفردو"},
                    new Ware{Id = 24,StoreId = 8, DayOfWeek = DayInWeek.AllDays, Price = 270000, Categories = new List<Category>{ allCategories[8] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "پنه آلفردو"},
                    new Ware{Id = 25,StoreId = 8, DayOfWeek = DayInWeek.AllDays, Price = 280000, Categories = new List<Category>{ allCategories[8] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "پنه تورینو"},
                    new Ware{Id = 26,StoreId = 8, DayOfWeek = DayInWeek.AllDays, Price = 490000, Categories = new List<Category>{ allCategories[9] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "شاه میگو سوخاری"},
                    new Ware{Id = 27,StoreId = 8, DayOfWeek = DayInWeek.AllDays, Price = 500000, Categories = new List<Category>{ allCategories[9] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "بشقاب دریایی"},
                    new Ware{Id = 28,StoreId = 8, DayOfWeek = DayInWeek.AllDays, Price = 460000, Categories = new List<Category>{ allCategories[10] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "دایان استیک"},
                    new Ware{Id = 29,StoreId = 8, DayOfWeek = DayInWeek.AllDays, Price = 510000, Categories = new List<Category>{ allCategories[10] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "تیبون استیک"},
                    new Ware{Id = 30,StoreId = 8, DayOfWeek = DayInWeek.AllDays, Price = 420000, Categories = new List<Category>{ allCategories[10] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "اسکالوپ پنه"},
                    new Ware{Id = 31,StoreId = 8, DayOfWeek = DayInWeek.AllDays, Price = 120000, Categories = new List<Category>{ allCategories[11] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "موهیتو"},
                    new Ware{Id = 32,StoreId = 8, DayOfWeek = DayInWeek.AllDays, Price = 120000, Categories = new List<Category>{ allCategories[11] }, Description = "توضیح غذا", Ingredients = "ترکیبات غذا", Name = "بلوکوکتل"},
                };

                // Saving the wares also writes the links between wares and their categories, taken
                // from each ware's Categories list.
                context.Wares.AddOrUpdate(wares);
                // Entity Framework runs validation for the whole set before it writes anything,
                // and it wraps the writes of one SaveChanges call in a single transaction. A
                // failure here therefore writes none of the wares, but the stores and categories
                // saved by the earlier calls remain.
                context.SaveChanges();
            }
            catch (DbEntityValidationException e)
            {
                // Gathers every validation failure into one message, because the default exception
                // message does not show which fields failed.
                var sb = new StringBuilder();
                // EntityValidationErrors holds one result for each entity that failed. An entity
                // with no failing property does not appear, so each block in the message belongs
                // to a real failure.
                foreach (var failure in e.EntityValidationErrors)
                {
                    // The first line names the CLR type of the entity that failed, for example the
                    // Ware or Store type.
                    sb.AppendFormat("{0} failed validation\n", failure.Entry.Entity.GetType());
                    // An entity with several failing properties gets several lines under one
                    // header. For example, a ware with two bad fields produces its header line
                    // followed by two "- Name : message" lines.
                    foreach (var error in failure.ValidationErrors)
                    {
                        // Each failing property gets its own line under its entity, in the form "-
                        // Name : message".
                        sb.AppendFormat("- {0} : {1}", error.PropertyName, error.ErrorMessage);
                        // This ends each error line, so the next error or the next entity's header
                        // begins on a new line of the message.
                        sb.AppendLine();
                    }
                }
                // The rethrow keeps the original exception as the inner exception, so its
                // EntityValidationErrors collection can still be inspected.
                throw new DbEntityValidationException("Entity Validation Failed - errors follow:\n" + sb.ToString(), e);
            }
        }
        /// <summary>
        /// Holds the same twelve menu categories, with the same Ids, StoreIds and names, as the
        /// inline array in AddSeedValues. Keep the two in step when editing either one.
        /// </summary>
        private static List<Category> GetCategories()
        {
           
            // Each list returned is a new set of instances, separate from any instances held
            // elsewhere in this class.
            return new List<Category>
            {
                new Category {Id = 1, StoreId = 1, Name = "ایرانی"},
                new Category {Id = 2, StoreId = 1, Name = "پیش غذا"},
                new Category {Id = 3, StoreId = 1, Name = "چلوکباب و جوجه کباب"},
                new Category {Id = 4, StoreId = 1, Name = "نوشیدنی"},
                new Category {Id = 5, StoreId = 5, Name = "برگر"},
                new Category {Id = 6, StoreId = 5, Name = "پیتزا"},
                new Category {Id = 7, StoreId = 5, Name = "سوخاری"},
                new Category {Id = 8, StoreId = 5, Name = "نوشیدنی"},
                new Category {Id = 9, StoreId = 8, Name = "پاستا"},
                new Category {Id = 10, StoreId = 8, Name = "دریایی"},
                new Category {Id = 11, StoreId = 8, Name = "استیک"},
                new Category {Id = 12, StoreId = 8, Name = "نوشیدنی"},

            };
        }
        /// <summary>
        /// Holds the same wares and prices as the inline array in AddSeedValues. Here each ware
        /// refers to its category through a new Category object that only has Id set, not through a
        /// shared instance.
        /// </summary>
        private static List<Ware> GetWares()
        {
            // Each ware here lists exactly one category. The Category objects carry only an Id,
            // and StoreId and Name keep their default values. For example, ware Id 12 with StoreId
            // 5 points at category Id 5, which GetCategories assigns to store 5.
            return new List<Ware>
            {
                new Ware
                {
                    // Category Ids used below follow GetCategories: 1 to 4 belong to store 1, 5 to
                    // 8 to store 5, and 9 to 12 to store 8.
                    Id = 1,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 130000,
                    Categories = new List<Category> { new Category { Id = 1 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "زرشک پلو"
                },
                new Ware
                {
                    Id = 2,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 140000,
                    Categories = new List<Category> {new Category {Id = 1}},
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "ته چین"
                },
                new Ware
                {
                    Id = 3,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 100000,
                    Categories = new List<Category> { new Category { Id = 1 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "خورش قیمه"
                },
                new Ware
                {
                    Id = 4,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 60000,
                    Categories = new List<Category> { new Category { Id = 2 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "سوپ جو"
                },
                new Ware
                {
                    Id = 5,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 80000,
                    Categories = new List<Category> { new Category { Id = 2 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "سالاد فصل"
                },
                new Ware
                {
                    Id = 6,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 200000,
                    Categories = new List<Category> { new Category { Id = 3 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "چلوکباب"
                },
                new Ware
                {
                    Id = 7,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 230000,
                    Categories = new List<Category> { new Category { Id = 3 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "جوجه کباب"
                },
                new Ware
                {
                    Id = 8,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 450000,
                    Categories = new List<Category> { new Category { Id = 3 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "شیشلیک"
                },
                new Ware
                {
                    Id = 9,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 15000,
                    Categories = new List<Category> { new Category { Id = 4 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "نوشابه"
                },
                new Ware
                {
                    Id = 10,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 20000,
                    Categories = new List<Category> { new Category { Id = 4 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "دوغ"
                },
                new Ware
                {
                    Id = 11,
                    StoreId = 1,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 10000,
                    Categories = new List<Category> { new Category { Id = 4 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "آب معدنی"
                },
                new Ware
                {
                    Id = 12,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 150000,
                    Categories = new List<Category> { new Category { Id = 5 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "قارچ برگر"
                },
                new Ware
                {
                    Id = 13,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 160000,
                    Categories = new List<Category> { new Category { Id = 5 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "دوبل برگر"
                },
                new Ware
                {
                    Id = 14,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 140000,
                    Categories = new List<Category> { new Category { Id = 5 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "همبرگر"
                },
                new Ware
                {
                    Id = 15,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 200000,
                    Categories = new List<Category> { new Category { Id = 6 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "روست بیف"
                },
                new Ware
                {
                    Id = 16,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 220000,
                    Categories = new List<Category> { new Category { Id = 6 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "قارچ و گوشت"
                },
                new Ware
                {
                    Id = 17,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 250000,
                    Categories = new List<Category> { new Category { Id = 6 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "پیتزا استیک"
                },
                new Ware
                {
                    Id = 19,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 150000,
                    Categories = new List<Category> { new Category { Id = 7 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "دو تکه"
                },
                new Ware
                {
                    Id = 19,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 170000,
                    Categories = new List<Category> { new Category { Id = 7 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "سه تکه"
                },
                new Ware
                {
                    Id = 20,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 200000,
                    Categories = new List<Category> { new Category { Id = 7 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "چهار تکه"
                },
                new Ware
                {
                    Id = 21,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 20000,
                    Categories = new List<Category> { new Category { Id = 8 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "نوشابه"
                },
                new Ware
                {
                    Id = 22,
                    StoreId = 5,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 50000,
                    Categories = new List<Category> { new Category { Id = 8 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "موهیتو"
                },
                new Ware
                {
                    Id = 23,
                    StoreId = 8,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 250000,
                    Categories = new List<Category> { new Category { Id = 9 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "فتوچینی آلفردو"
                },
                new Ware
                {
                    Id = 24,
                    StoreId = 8,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 270000,
                    Categories = new List<Category> { new Category { Id = 9 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "پنه آلفردو"
                },
                new Ware
                {
                    Id = 25,
                    StoreId = 8,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 280000,
                    Categories = new List<Category> { new Category { Id = 9 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "پنه تورینو"
                },
                new Ware
                {
                    Id = 26,
                    StoreId = 8,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 490000,
                    Categories = new List<Category> { new Category { Id = 10 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "شاه میگو سوخاری"
                },
                new Ware
                {
                    Id = 27,
                    StoreId = 8,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 500000,
                    Categories = new List<Category> { new Category { Id = 10 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "بشقاب دریایی"
                },
                new Ware
                {
                    Id = 28,
                    StoreId = 8,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 460000,
                    Categories = new List<Category> { new Category { Id = 11 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "دایان استیک"
                },
                new Ware
                {
                    Id = 29,
                    StoreId = 8,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 510000,
                    Categories = new List<Category> { new Category { Id = 11 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "تیبون استیک"
                },
                new Ware
                {
                    Id = 30,
                    StoreId = 8,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 420000,
                    Categories = new List<Category> { new Category { Id = 11 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "اسکالوپ پنه"
                },
                new Ware
                {
                    Id = 31,
                    StoreId = 8,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 120000,
                    Categories = new List<Category> { new Category { Id = 12 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "موهیتو"
                },
                new Ware
                {
                    Id = 32,
                    StoreId = 8,
                    DayOfWeek = DayInWeek.AllDays,
                    Price = 120000,
                    Categories = new List<Category> { new Category { Id = 12 } },
                    Description = "توضیح غذا",
                    Ingredients = "ترکیبات غذا",
                    Name = "بلوکوکتل"
                },
            };
        }
        /// <summary>
        /// The three store categories. Store.CategoryId values in GetStores must be one of these
        /// Ids.
        /// </summary>
        private static List<StoreCategory> GetStoresCategories()
        {

            // AddOrUpdate only inserts or updates rows and never deletes them. If an entry is
            // removed from this list, the row with that Id stays in the database after a rerun,
            // and stores whose CategoryId points at it keep their link.
            return new List<StoreCategory>
            {
                new StoreCategory
                {
                    // Ids are fixed so that AddOrUpdate matches the same rows on every run.
                    Id = 1,
                    Name = "ایرانی",
                },
                new StoreCategory
                {
                    Id = 2,
                    Name = "فست فود",
                },
                new StoreCategory
                {
                    Id = 3,
                    Name = "ایتالیایی",
                }
            };
        }
        /// <summary>
        /// Ten stores. Ids 1 to 4 use store category 1, Ids 5 to 7 use category 2, and Ids 8 to 10
        /// use category 3. Only stores 1, 5 and 8 receive menu categories and wares from this seed;
        /// the others start with an empty menu.
        /// </summary>
        private static List<Store> GetStores()
        {

            // Rows are matched by Id, not by list position, so reordering these entries changes
            // nothing in the database. Whenever AddSeedValues runs, the Name, Description,
            // CategoryId and IsActive of stores 1 to 10 are overwritten with these values, so
            // changes made to those stores in the database are lost.
            return new List<Store>
            {
                new Store
                {
                    // Every sample store is created active, so all of them are listed once seeded.
                    // Rerunning the seed sets IsActive back to true for these Ids.
                    Id = 1,
                    IsActive = true,
                    Description = "توضیح رستوران",
                    Name = "رستوران ایرانی یک",
                    CategoryId = 1,
                },
                new Store
                {
                    Id = 2,
                    IsActive = true,
                    Description = "توضیح رستوران",
                    Name = "رستوران ایرانی دو",
                    CategoryId = 1,
                },
                new Store
                {
                    Id = 3,
                    IsActive = true,
                    Description = "توضیح رستوران",
                    Name = "رستوران ایرانی سه",
                    CategoryId = 1,
                },
                new Store
                {
                    Id = 4,
                    IsActive = true,
                    Description = "توضیح رستوران",
                    Name = "رستوران ایرانی چهار",
                    CategoryId = 1,
                },
                new Store
                {
                    Id = 5,
                    IsActive = true,
                    Description = "توضیح رستوران",
                    Name = "فست فود یک",
                    CategoryId = 2,
                },
                new Store
                {
                    Id = 6,
                    IsActive = true,
                    Description = "توضیح رستوران",
                    Name = "فست فود دو",
                    CategoryId = 2,
                },
                new Store
                {
                    Id = 7,
                    IsActive = true,
                    Description = "توضیح رستوران",
                    Name = "فست فود سه",
                    CategoryId = 2,
                },
                new Store
                {
                    Id = 8,
                    IsActive = true,
                    Description = "توضیح رستوران",
                    Name = "رستوران ایتالیایی یک",
                    CategoryId = 3,
                },
                new Store
                {
                    Id = 9,
                    IsActive = true,
                    Description = "توضیح رستوران",
                    Name = "رستوران ایتالیایی دو",
                    CategoryId = 3,
                },
                new Store
                {
                    Id = 10,
                    IsActive = true,
                    Description = "توضیح رستوران",
                    Name = "رستوران ایتالیایی سه",
                    CategoryId = 3,
                }
            };
        }
    }
}
