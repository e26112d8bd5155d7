/*
 * Contract for stored content files such as images. Files are found by name, by content category
 * (optionally within a store), by category or ware, or by store. It also covers adding, updating
 * and permanent deletion.
 */
using System.Collections.Generic;
using RalreVel.Kiosk.Core.Domain.Resource;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Services.Resource
{
    public interface IContentFileService : IService
    {
        ContentFile GetResource(string name);

        ContentFile GetResourceByContentCategory(ContentCategory category);
        ContentFile GetResourceByStoreIdAndContentCategory(int storeId, ContentCategory category);

        void Add(ContentFile contentFile);

        void Update(ContentFile contentFile);


        /// <summary>
        /// A single image is addressed by its owning category id together with its own image id.
        /// </summary>
        ContentFile GetCategoryImage(int categoryId, int categoryImageId);
        List<ContentFile> GetCategoryImages(int categoryId);

        List<ContentFile> GetWareImages(int wareId);
        List<ContentFile> GetStoreContentFiles(int storeId);
        /// <summary>
        /// As with category images, a ware image is found by the ware id together with the image
        /// id.
        /// </summary>
        ContentFile GetWareImage(int wareId, int wareImageId);

        /// <summary>
        /// Named as permanent removal, as opposed to soft removal, which this contract does not
        /// offer.
        /// </summary>
        void DeletePermanent(ContentFile content);
    }
}
