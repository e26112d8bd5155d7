using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Dtos.Menu;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.Helpers;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;

namespace RalreVel.Kiosk.Services.Menu
{
    public class CategoryService : ICategoryService
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="categoryRepository">Repository for Categories</param>
        /// <param name="unitOfWork">UnitOfWork class</param>
        public CategoryService(ICategoryRepository categoryRepository, IUnitOfWork unitOfWork)
        {
            _categoryRepository = categoryRepository;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Get categories by Store Id
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="applyDiscount">Apply discount to Wares</param>
        /// <param name="checkDay">Check that category and wares are displayable now</param>
        /// <returns>Return Categories result set</returns>
        public IEnumerable<CategoryDto> GetCategoriesDtos(int storeId, bool applyDiscount = true, bool checkDay = true)
        {
            // Only categories not flagged deleted are loaded; a null IsDeleted counts as not
            // deleted. Wares are eager-loaded because the checks below walk them. They are read
            // untracked, so the changes below never reach the database or a later call.
            var categories = _categoryRepository.GetMany(c => c.StoreId == storeId && c.IsDeleted != true)
                .Include(c => c.Wares).AsNoTracking().ToList();

            // With both flags false the entities map unchanged, so empty and deleted wares stay in
            // the result.
            if (applyDiscount || checkDay)
                CheckCategories(categories, applyDiscount, checkDay);

            // The DTOs are mapped from the untracked entities as changed above.
            return Mapper.Map<IEnumerable<Category>, IEnumerable<CategoryDto>>(categories);
        }

        /// <summary>
        /// Check that category and wares are displayable or not
        /// </summary>
        /// <param name="categories">Category enumerator</param>
        /// <param name="applyDiscount">Apply Discount to wares</param>
        /// <param name="checkDay">check day for displayable</param>
        private void CheckCategories(List<Category> categories, bool applyDiscount, bool checkDay)
        {
            // Today's day is read once, so every ware is tested against the same day even if the
            // call runs past midnight.
            var dayOfWeek = DateHelper.ToDayInWeek();

            foreach (var category in categories)
            {
                // A ware with a null IsDeleted is kept, as it is in the category query.
                if (category.Wares.Any(w => w.IsDeleted == true))
                    category.Wares = category.Wares.Where(w => w.IsDeleted != true).ToList();

                // The loop walks a copy because wares are removed from the live collection inside
                // it.
                foreach (var ware in category.Wares.ToArray())
                {
                    // A ware set to All is shown every day; any other value must match today's
                    // day.
                    if (ware.DayOfWeek != DayInWeek.AllDays && ware.DayOfWeek != dayOfWeek)
                        category.Wares.Remove(ware);
                    else
                    {
                        // The discount is an amount taken off the price, not a percentage: price
                        // 10 with discount 2 gives 8.
                        if (applyDiscount)
                            ware.Price = ware.Price - ware.DiscountPrice;
                    }
                }

                // Only the first image content is used, stored as name plus format, e.g. "menu"
                // and "png" give "menu.png".
                var image = category.Contents.FirstOrDefault(w => w.ContentCategory == ContentCategory.MenuCategoryButton);
                if (image != null)
                    category.Image = image.Name + "." + image.FileFormat;

            }

            //Remove Categories that not contain any ware
            for (var i = categories.Count - 1; i >= 0; i--)
            {
                // Looping backwards keeps RemoveAt from shifting items not yet visited. This check
                // runs after deleted or off-day wares are dropped, so no category comes back with
                // no wares.
                if (!categories[i].Wares.Any())
                    categories.RemoveAt(i);
            }

            // Ware images are attached after all filtering, so only wares that are still shown get
            // one.
            foreach (var ware in categories.SelectMany(c => c.Wares).ToList())
            {
                var wareImage = ware.Contents.FirstOrDefault(w => w.ContentCategory == ContentCategory.MenuWareImage);
                if (wareImage != null)
                    ware.Image = wareImage.Name + "." + wareImage.FileFormat;
            }
        }

        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        public Category Get(int storeId, int storeCategoryId)
        {
            // StoreCategoryId is held as a string, so the int key is matched by its text form.
            return _categoryRepository.Get(c => c.StoreId == storeId && c.StoreCategoryId == storeCategoryId.ToString());
        }

        public void Add(Category category)
        {
            _categoryRepository.Add(category);
        }

        public void Update(Category category)
        {
            _categoryRepository.Update(category);
        }

        public void AddWare(Category category, Ware ware)
        {
            // The ware is added to the stored category found by Id, not to the category object
            // passed in; nothing is saved until SaveChanges.
            var categoryInDb = _categoryRepository.GetById(category.Id);
            categoryInDb.Wares.Add(ware);
        }
        public IQueryable<Category> GetRedundantCategories(int storeId, List<int> categoryIdList)
        {
            // Returns the store's categories whose Id is not in the list. With an empty list that
            // is every category of the store.
            return _categoryRepository.GetMany(c => c.StoreId == storeId && !categoryIdList.Contains(c.Id));
        }

        public void DeleteRange(IEnumerable<Category> forDelete)
        {
            foreach (var category in forDelete)
            {
                // Each entity is only marked for deletion; the rows go away on the next
                // SaveChanges.
                _categoryRepository.Delete(category);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposing the service also disposes the shared repository and unit of work.
            _categoryRepository?.Dispose();
            _unitOfWork?.Dispose();
        }
    }
}
