/*
 * Extends the generic Store repository with a lookup of a store by name.
 */
namespace RalreVel.Kiosk.Data.Repositories
{
    using System;
    using Core.Domain.Store;
    using Infrastructure;

    public interface IStoreRepository : IRepository<Store>, IDisposable
    {
        Store GetStoreByName(string storeName);
    }
}
