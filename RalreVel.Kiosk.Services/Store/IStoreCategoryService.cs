/*
 * Contract for store categories, offering only active ones, all of them as DTOs, view models
 * optionally filtered by name, or a single one by id.
 */
using System.Collections.Generic;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Dtos.Store;
using RalreVel.Kiosk.Core.ViewModels.Store;
using RalreVel.Kiosk.Data.Repositories;

namespace RalreVel.Kiosk.Services.Store
{
    public interface IStoreCategoryService : IService
    {
        IEnumerable<StoreCategory> GetActiveCategories();
        IEnumerable<StoreCategoryDto> GetCategories();
        /// <summary>
        /// The name filter is optional and defaults to null.
        /// </summary>
        IEnumerable<StoreCategoryViewModel> GetCategoriesViewModel(string name = null);
        StoreCategory GetCategory(int id);
    }
}
