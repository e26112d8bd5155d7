/*
 * Serves store categories to the kiosk. GetCategories does not read the category table: it loads
 * the active, non-deleted stores, maps them to DTOs, attaches each store's logo file name and
 * wraps them all in one category with a fixed name. The other queries read categories from the
 * repository directly, and SaveChanges and Dispose act on the injected unit of work and
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Dtos.Store;
using RalreVel.Kiosk.Core.Exceptions;
using RalreVel.Kiosk.Core.ViewModels.Store;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;

namespace RalreVel.Kiosk.Services.Store
{
    public class StoreCategoryService : IStoreCategoryService
    {
        #region Field

        private readonly IStoreCategoryRepository _categoryRepository;
        private readonly IStoreService _storeService;
        private readonly IUnitOfWork _unitOfWork;

        #endregion

        #region Ctor

        public StoreCategoryService(IStoreCategoryRepository categoryRepository, IUnitOfWork unitOfWork, IStoreService storeService)
        {
            _categoryRepository = categoryRepository;
            _unitOfWork = unitOfWork;
            _storeService = storeService;
        }

        #endregion
        
        #region Methods
        
        public IEnumerable<StoreCategory> GetActiveCategories()
        {
            // IsDeleted is nullable, so both null and false count as active.
            return _categoryRepository.GetMany(c => c.IsDeleted == null || c.IsDeleted == false);
        }

        ///<inheritdoc cref="IStoreCategoryService.GetCategories"/>
        public IEnumerable<StoreCategoryDto> GetCategories()
        {

            // IsDeleted != true keeps null and false, while IsActive == true drops both null and
            // false.
            var activeStores = _storeService.GetStores(s => s.IsDeleted != true && s.IsActive == true).ToList();

            var storeDtos = Mapper.Map<IEnumerable<Core.Domain.Store.Store>, IEnumerable<StoreDto>>(activeStores).ToList();

            // Indexes both lists with the same i, which relies on the mapping keeping the order
            // and count of activeStores. A logo named "logo" with format "png" gives Image
            // "logo.png".
            for (var i = 0; i < storeDtos.Count(); i++)
            {
                var logo = activeStores[i].OwnedContents.FirstOrDefault(s => s.ContentCategory == Core.Enums.ContentCategory.StoreCategoryImage);

                if (logo != null)
                {
                    storeDtos[i].Image = logo.Name + "." + logo.FileFormat;
                }
            }

            return new List<StoreCategoryDto>
            {
                new StoreCategoryDto()
                {
                   Name = "همه",
                   Stores = storeDtos
                }
            };
        }
        
        /// <inheritdoc cref="IStoreCategoryService.GetCategoriesViewModel"/>
        public IEnumerable<StoreCategoryViewModel> GetCategoriesViewModel(string name = null)
        {
            // A null or empty name returns every category, otherwise only exact name matches.
            // ToArray runs the query before mapping.
            return Mapper.Map<IEnumerable<Core.Domain.Store.StoreCategory>, IEnumerable<StoreCategoryViewModel>>(
                (string.IsNullOrEmpty(name) ?
                    _categoryRepository.GetAll() :
                    _categoryRepository.GetAll().Where(c => c.Name == name)).ToArray()
                );
        }

        ///<inheritdoc cref="IStoreCategoryService.GetCategory"/>
        public StoreCategory GetCategory(int id)
        {
            return _categoryRepository.GetById(id);
        }

        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        #endregion

        public void Dispose()
        {
            _categoryRepository?.Dispose();
            _unitOfWork?.Dispose();
        }
    }
}
