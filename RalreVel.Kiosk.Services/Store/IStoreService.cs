/*
 * Contract for managing stores: loading and deleting by id, adding and updating from admin DTOs or
 * entities, and listing stores as queryables, view models or paged admin DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Dtos.Admin.Store;
using RalreVel.Kiosk.Core.ViewModels.Store;

namespace RalreVel.Kiosk.Services.Store
{
    public interface IStoreService : IService
    {
        Core.Domain.Store.Store Get(int id);
        StoreViewModel GetViewModel(int id);
        void Add(AdminStoreDto store);
        void Update(AdminStoreDto store);
        /// <summary>
        /// Overloads the DTO-based Update, so the argument type chooses which version runs.
        /// </summary>
        void Update(Core.Domain.Store.Store store);
        IQueryable<Core.Domain.Store.Store> GetStores();
        /// <summary>
        /// Page and limit are nullable. The overall count comes back through the out parameter
        /// total. The path parameter defaults to an empty string.
        /// </summary>
        IList<AdminStoreDto> GetAdminStoreDtos(int? page, int? limit, string name, out int total, string path = "");
        /// <summary>
        /// Takes an expression rather than a delegate, so the filter stays part of the returned
        /// IQueryable.
        /// </summary>
        IQueryable<Core.Domain.Store.Store> GetStores(Expression<Func<Core.Domain.Store.Store, bool>> where);
        List<StoreViewModel> GetStoresViewModels();
        void Delete(int id);
    }
}
