/*
 * Tests the base repository's two kinds of delete and how several holders share one database
 * context. AddStores commits two new stores and returns their ids. Each delete test then removes
 * them through a fresh factory and commits. AssertSoftAndRemoved reads them back through yet
 * another factory, so it sees the stored rows rather than tracked entities. The last test has
 * several holders built on one DbFactory and checks that disposing some of them leaves the context
 * usable by the rest.
 */
using System;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;
using Xunit;
using StoreEntity = RalreVel.Kiosk.Core.Domain.Store.Store;

namespace RalreVel.Kiosk.Tests.Services
{
    [Collection("Database")]
    public class RepositoryBaseTests
    {
        /// <summary>
        /// Taking the collection's fixture makes xUnit set it up before these tests run; the
        /// instance itself is not used.
        /// </summary>
        public RepositoryBaseTests(DatabaseFixture db)
        {
        }

        /// <summary>
        /// Returns { kept id, removed id }, in that order, which both delete tests and
        /// AssertSoftAndRemoved index by.
        /// </summary>
        private static int[] AddStores()
        {
            using (var dbFactory = new DbFactory())
            {
                var repository = new StoreRepository(dbFactory);
                // A fresh Guid in each name keeps rows from different runs apart in the shared
                // database.
                var kept = new StoreEntity { Name = "delete " + Guid.NewGuid().ToString("N"), IsActive = true };
                var removed = new StoreEntity { Name = "delete " + Guid.NewGuid().ToString("N"), IsActive = true };
                repository.Add(kept);
                repository.Add(removed);
                // The unit of work is built on the same factory as the repository, so its Commit
                // saves the two added stores; the ids are read only after it.
                new UnitOfWork(dbFactory).Commit();
                return new[] { kept.Id, removed.Id };
            }
        }

        private static void AssertSoftAndRemoved(int[] ids)
        {
            using (var dbFactory = new DbFactory())
            {
                var repository = new StoreRepository(dbFactory);
                // A soft delete leaves the row readable by id, with IsDeleted set.
                Assert.True(repository.GetById(ids[0]).IsDeleted);
                // A permanent delete removes the row, so GetById gives null.
                Assert.Null(repository.GetById(ids[1]));
            }
        }

        [Fact]
        public void DeleteFlagsTheRowAndDeletePermanentRemovesIt()
        {
            var ids = AddStores();
            using (var dbFactory = new DbFactory())
            {
                var repository = new StoreRepository(dbFactory);
                repository.Delete(repository.GetById(ids[0]));
                repository.DeletePermanent(repository.GetById(ids[1]));
                new UnitOfWork(dbFactory).Commit();
            }
            AssertSoftAndRemoved(ids);
        }

        [Fact]
        public void DeleteByConditionFlagsAndDeletePermanentByConditionRemoves()
        {
            var ids = AddStores();
            int keptId = ids[0], removedId = ids[1];
            using (var dbFactory = new DbFactory())
            {
                var repository = new StoreRepository(dbFactory);
                // The condition overloads take a predicate instead of an entity, and the same
                // commit saves both deletes.
                repository.Delete(s => s.Id == keptId);
                repository.DeletePermanent(s => s.Id == removedId);
                new UnitOfWork(dbFactory).Commit();
            }
            AssertSoftAndRemoved(ids);
        }

        [Fact]
        public void DisposingOneHolderLeavesTheSharedContextToTheOthers()
        {
            using (var dbFactory = new DbFactory())
            {
                var repository = new StoreRepository(dbFactory);
                // Both the repository and the unit of work are disposed while `repository` still
                // uses the factory's context.
                new SettingRepository(dbFactory).Dispose();
                new UnitOfWork(dbFactory).Dispose();
                var store = new StoreEntity { Name = "shared " + Guid.NewGuid().ToString("N") };
                repository.Add(store);
                // The third unit of work shares the factory, so its Commit still reaches the
                // context that holds the added store.
                new UnitOfWork(dbFactory).Commit();
                Assert.NotNull(repository.GetById(store.Id));
            }
        }
    }
}
