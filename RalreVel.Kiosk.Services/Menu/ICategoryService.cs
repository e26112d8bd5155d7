/*
 * Contract for store menu categories, keyed by the store's id and the store-side category id. It
 * also offers DTO listing, adding wares and bulk removal.
 */
using System.Collections.Generic;
using System.Linq;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Dtos.Menu;

namespace RalreVel.Kiosk.Services.Menu
{
    public interface ICategoryService : IService
    {
        /// <summary>
        /// Both optional flags default to true, so callers must pass false explicitly to skip
        /// discount or day handling.
        /// </summary>
        IEnumerable<CategoryDto> GetCategoriesDtos(int storeId, bool applyDiscount = true, bool checkDay = true);
        Category Get(int storeId, int storeCategoryId);
        void Add(Category category);
        void Update(Category category);
        void AddWare(Category category, Ware ware);
        /// <summary>
        /// Returns an IQueryable, so callers can refine it before it runs.
        /// </summary>
        IQueryable<Category> GetRedundantCategories(int storeId, List<int> categoryIdList);
        void DeleteRange(IEnumerable<Category> forDelete);

    }
}
