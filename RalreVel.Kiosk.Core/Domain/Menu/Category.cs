/*
 * Menu category entity, optionally owned by a Store, linked many-to-many with Ware and one-to-many
 * with ContentFile.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using RalreVel.Kiosk.Core.Domain.Resource;
using StoreEntity = RalreVel.Kiosk.Core.Domain.Store.Store;

namespace RalreVel.Kiosk.Core.Domain.Menu
{
    public class Category : BaseEntity
    {
        public string Name { get; set; }

        /// <summary>
        /// Both collections start as empty lists, so a new instance never has them null.
        /// </summary>
        public virtual ICollection<Ware> Wares { get; set; } = new List<Ware>();

        public virtual ICollection<ContentFile> Contents { get; set; } = new List<ContentFile>();

        /// <summary>
        /// StoreCategoryId is a string, unlike the integer StoreId beside it.
        /// </summary>
        public string StoreCategoryId { get; set; }

        public int? StoreId { get; set; }

        public StoreEntity Store { get; set; }

        /// <summary>
        /// NotMapped keeps Image out of the database mapping, so it is null after a load until code
        /// sets it.
        /// </summary>
        [NotMapped]
        public string Image { get; set; }
    }
}
