/*
 * Looks up and stores ContentFile records, which are files tied to stores, ware categories and
 * wares, through a single repository. Query methods build a filter expression and either take one
 * match or turn all matches into a list. The writing methods pass entities straight to the
 * repository, while SaveChanges calls Commit on the unit of work given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using RalreVel.Kiosk.Core.Domain.Resource;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;

namespace RalreVel.Kiosk.Services.Resource
{
    public class ContentFileService : IContentFileService
    {
        #region Field

        private readonly IContentFileRepository _contentFileRepository;
        private readonly IUnitOfWork _unitOfWork;
        #endregion

        #region Ctor
        public ContentFileService(IContentFileRepository contentFileRepository, IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _contentFileRepository = contentFileRepository;
        }
        #endregion

        #region Methods
        ///<inheritdoc cref=""/>
        public ContentFile GetResource(string name)
        {
            return _contentFileRepository.Get(r => r.Name == name);
        }
        ///<inheritdoc cref=""/>
        public ContentFile GetResourceByContentCategory(ContentCategory category)
        {
            // When several files share the category, FirstOrDefault returns whichever the
            // repository yields first, and null when none match.
            return _contentFileRepository.GetMany(c => c.ContentCategory == category).FirstOrDefault();
        }
        ///<inheritdoc cref=""/>
        public ContentFile GetResourceByStoreIdAndContentCategory(int storeId, ContentCategory category)
        {
            return _contentFileRepository.GetMany(c => c.OwnerStoreId == storeId && c.ContentCategory == category).FirstOrDefault();
        }
        ///<inheritdoc cref=""/>
        public void Add(ContentFile contentFile)
        {
            _contentFileRepository.Add(contentFile);
        }

        ///<inheritdoc cref=""/>
        public void Update(ContentFile contentFile)
        {
            _contentFileRepository.Update(contentFile);
        }

        ///<inheritdoc cref=""/>
        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        public ContentFile GetCategoryImage(int categoryId, int categoryImageId)
        {
            // StoreContentId is a string, so the id is compared in its decimal text form: 42
            // matches "42" but not "042". GetWareImage below compares the same way.
            return _contentFileRepository.Get(i=> i.StoreContentId == categoryImageId.ToString() && i.WareCategoryId == categoryId);
        }

        public List<ContentFile> GetCategoryImages(int categoryId)
        {
            return _contentFileRepository.GetMany((i) => i.WareCategoryId == categoryId).ToList();
        }

        public List<ContentFile> GetWareImages(int wareId)
        {
            return _contentFileRepository.GetMany(i => i.WareId == wareId).ToList();
        }

        public List<ContentFile> GetStoreContentFiles(int storeId)
        {
            return _contentFileRepository.GetMany(i => i.OwnerStoreId == storeId).ToList();
        }

        public ContentFile GetWareImage(int wareId, int wareImageId)
        {
            return _contentFileRepository.Get(i => i.StoreContentId == wareImageId.ToString() && i.WareId == wareId);
        }

        public void DeletePermanent(ContentFile content)
        {
            _contentFileRepository.DeletePermanent(content);
        }

        #endregion

        /// <summary>
        /// Disposes both injected objects; the null-conditional calls skip any that is null.
        /// </summary>
        public void Dispose()
        {
            _contentFileRepository?.Dispose();
            _unitOfWork?.Dispose();
        }
    }
}
