/*
 * Manages Store entities for both the kiosk and the admin side: it fetches one or many, maps them
 * to view models or admin DTOs, and adds, updates or deletes them through the repository. Reads
 * that need a logo take it from the store's OwnedContents, which the parameterless GetStores loads
 * eagerly. Methods that look a store up by id throw StoreException when it is missing. Writes go
 * to the repository, and SaveChanges calls Commit on the injected unit of work.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Dtos.Admin.Store;
using RalreVel.Kiosk.Core.Dtos.Store;
using RalreVel.Kiosk.Core.Exceptions;
using RalreVel.Kiosk.Core.Helpers;
using RalreVel.Kiosk.Core.ViewModels.Store;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;

namespace RalreVel.Kiosk.Services.Store
{ 
    
    public class StoreService : IStoreService
    {
        #region Field

        private readonly IStoreRepository _storeRepository;
        private readonly IStoreCategoryRepository _categoryRepository;
        private readonly IUnitOfWork _unitOfWork;
        #endregion

        #region Ctor
        public StoreService(IStoreRepository storeRepository,
            IStoreCategoryRepository categoryRepository, IUnitOfWork unitOfWork)
        {
            _storeRepository = storeRepository;
            _categoryRepository = categoryRepository;
            _unitOfWork = unitOfWork;
        }

        #endregion

        #region methods

        ///<inheritdoc cref=""/>
        public Core.Domain.Store.Store Get(int id)
        {
            return _storeRepository.GetById(id);
        }

        /// <inheritdoc cref="Get"/>
        public StoreViewModel GetViewModel(int id)
        {
            var store = Get(id);
            if (store == null)
            {
                throw new StoreException("Store is NULL");
            }
            var model = Mapper.Map<Core.Domain.Store.Store, StoreViewModel>(store);
            // The logo is the first owned content in the StoreCategoryImage category; when there
            // is none, Image keeps whatever the mapping set.
            var logo = store.OwnedContents.FirstOrDefault(s => s.ContentCategory == Core.Enums.ContentCategory.StoreCategoryImage);
            if (logo != null)
            {
                model.Image = logo.Name + "." + logo.FileFormat;
            }

            return model;
        }

        ///<inheritdoc cref="IStoreService.Add"/>
        public void Add(AdminStoreDto store)
        {
            var newStore = Mapper.Map<AdminStoreDto, Core.Domain.Store.Store>(store);
            _storeRepository.Add(newStore);
        } 

        ///<inheritdoc cref=""/>
        public void Update(AdminStoreDto storeDto)
        {
            var store = _storeRepository.GetById(storeDto.Id);

            if (store == null)
            {
                throw new StoreException("Store is NULL");
            }

            // Copies only these eight fields from the DTO onto the loaded store, so the Id and any
            // other columns keep their stored values. Software is converted through StoreHelper
            // rather than assigned directly.
            store.Name = storeDto.Name;
            store.Description = storeDto.Description;
            store.IsActive = storeDto.IsActive;
            store.IsDeleted = storeDto.IsDeleted;
            store.Software = StoreHelper.GetSoftwareType(storeDto.Software);
            store.CategoryId = storeDto.CategoryId;
            store.BaseAddress = storeDto.BaseAddress;
            store.InterfaceKey = storeDto.InterfaceKey;

            _storeRepository.Update(store);

        }
        
        ///<inheritdoc cref=""/>
        public void Update(Core.Domain.Store.Store store)
        {
            _storeRepository.Update(store);
        }

        ///<inheritdoc cref=""/>
        public IQueryable<Core.Domain.Store.Store> GetStores()
        {
            // Include loads OwnedContents in the same query, so the logo lookups in
            // GetAdminStoreDtos read contents that are already loaded.
            var stores = _storeRepository.GetAll().Include(s => s.OwnedContents);
            return stores;
        }

        public IList<AdminStoreDto> GetAdminStoreDtos(int? page, int? limit, string name, out int total,
            string path = "")
        {
            IList<AdminStoreDto> stores;

            var q = GetStores();

            if (!string.IsNullOrWhiteSpace(name))
            {
                q = q.Where(s => s.Name.Contains(name));
            }

            // total counts every match after the name filter but before paging, so the caller can
            // work out the number of pages.
            total = q.Count();

            List<Core.Domain.Store.Store> dbStores;

            if (page.HasValue && limit.HasValue)
            {
                // page is 1-based: page 3 with limit 10 skips 20 rows and takes 10. Ordering by
                // name gives Skip and Take a fixed order, while the unpaged branch returns stores
                // in query order.
                var skip = (page.Value - 1) * limit.Value;
                dbStores = q.OrderBy(s => s.Name).Skip(skip).Take(limit.Value).ToList();
                stores = Mapper.Map<List<Core.Domain.Store.Store>, List<AdminStoreDto>>(dbStores);
            }
            else
            {
                dbStores = q.ToList();
                stores = Mapper.Map<List<Core.Domain.Store.Store>, List<AdminStoreDto>>(dbStores);
            }

            // stores[i] and dbStores[i] line up because the list mapping keeps order. With path
            // "img" and a logo "a" of format "png", LogoImage becomes img\a.png, and an empty path
            // leaves a leading backslash.
            for (int i = 0; i < stores.Count; i++)
            {
                var content = dbStores[i].OwnedContents.FirstOrDefault(s => s.ContentCategory == Core.Enums.ContentCategory.StoreCategoryImage);
                if (content != null)
                {
                    stores[i].LogoImage = path + "\\" + content.Name + "." + content.FileFormat; 
                }
            }

            return stores;
        }
        
        public IQueryable<Core.Domain.Store.Store> GetStores(Expression<Func<Core.Domain.Store.Store, bool>> where)
        {
            // Unlike the parameterless overload, this adds no Include of OwnedContents.
            return _storeRepository.GetMany(where);
        }

        public List<StoreViewModel> GetStoresViewModels()
        {
            // Includes Category in the same query before mapping the stores to view models.
            return Mapper.Map<IEnumerable<Core.Domain.Store.Store>, List<StoreViewModel>>(_storeRepository.GetAll().Include(s => s.Category));
        }

        ///<inheritdoc cref="IStoreService.SaveChanges"/>
        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        ///<inheritdoc cref="IStoreService.Delete"/>
        public void Delete(int id)
        {
            // Throws StoreException for an unknown id instead of passing null to the repository.
            var store = _storeRepository.GetById(id);
            if (store == null)
            {
                throw new StoreException("Store is NULL");
            }

            _storeRepository.Delete(store);
        }
        
        #endregion

        public void Dispose()
        {
            _storeRepository?.Dispose();
            _categoryRepository?.Dispose();
            _unitOfWork?.Dispose();
        }
        
    }
}
