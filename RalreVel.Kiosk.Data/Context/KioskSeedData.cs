/*
 * Drops and recreates the database whenever the Entity Framework model no longer matches it, then
 * seeds it. Seed fills in three store categories and ten stores and commits them together through
 * the context.
 */
using System.Collections.Generic;
using System.Data.Entity;

using RalreVel.Kiosk.Core.Domain.Store;

namespace RalreVel.Kiosk.Data.Context
{
    public class KioskSeedData : DropCreateDatabaseIfModelChanges<ApplicationDbContext>
    {
        protected override void Seed(ApplicationDbContext context)
        {
            // The stores' CategoryId values 1 to 3 refer to these categories by their position, so
            // the categories are added first and in this order.
            GetStoresCategories().ForEach(c => context.StoreCategories.Add(c));
            GetStores().ForEach(s => context.Stores.Add(s));

            context.Commit();
        }

        private static List<StoreCategory> GetStoresCategories()
        {
            return new List<StoreCategory>
            {
                new StoreCategory { Name = "ایرانی"},
                new StoreCategory { Name = "فست فود"},
                new StoreCategory { Name = "ایتالیایی"}
            };
        }

        /// <summary>
        /// Four stores use category 1, three use category 2 and three use category 3.
        /// </summary>
        private static List<Store> GetStores()
        {
            return new List<Store>
            {
                new Store { Name = "رستوران ایرانی یک", CategoryId = 1},
                new Store { Name = "رستوران ایرانی دو", CategoryId = 1},
                new Store { Name = "رستوران ایرانی سه", CategoryId = 1},
                new Store { Name = "رستوران ایرانی چهار", CategoryId = 1},
                new Store { Name = "فست فود یک", CategoryId = 2 },
                new Store { Name = "فست فود دو", CategoryId = 2 },
                new Store { Name = "فست فود سه", CategoryId = 2},
                new Store { Name = "ستوران ایتالیایی یک", CategoryId = 3 },
                new Store { Name = "ستوران ایتالیایی دو", CategoryId = 3},
                new Store { Name = "ستوران ایتالیایی سه", CategoryId = 3}
            };
        }
    }
}
