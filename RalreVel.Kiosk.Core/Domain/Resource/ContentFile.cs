/*
 * Metadata for an uploaded file: its names, format and media type, plus optional links to a store,
 * a store category, a menu category, a ware and an owner store.
 */
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using StoreEntity = RalreVel.Kiosk.Core.Domain.Store.Store;

namespace RalreVel.Kiosk.Core.Domain.Resource
{
    public class ContentFile : BaseEntity
    {
        public string Name { get; set; }

        public string OriginalFileName { get; set; }

        /// <summary>
        /// Left unset, ContentType is Picture (0) and ContentCategory is UnCategorised (0).
        /// </summary>
        public ContentType ContentType { get; set; }

        public ContentCategory ContentCategory { get; set; }

        public string FileFormat { get; set; }

        public string FileContentType { get; set; }

        public string StoreContentId { get; set; }

        /// <summary>
        /// Every link id is nullable, so a file may attach to any mix of targets or to none.
        /// StoreId and OwnerStoreId are two separate references to Store.
        /// </summary>
        public int? StoreId { get; set; }
        public int? StoreCategoryId { get; set; }
        public int? WareCategoryId { get; set; }

        public int? WareId { get; set; }

        public int? OwnerStoreId { get; set; }




        public StoreEntity Store { get; set; }

        public Store.StoreCategory StoreCategory { get; set; }

        public Category WareCategory { get; set; }

        public Ware Ware { get; set; }

        public StoreEntity OwnerStore { get; set; }

    }
}
