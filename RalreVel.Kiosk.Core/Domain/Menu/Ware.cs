/*
 * Menu item entity that carries its price, discount and tax figures as integers. It is linked
 * many-to-many with categories and extras, and one-to-many with content files and order lines.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Domain.Resource;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Core.Domain.Menu
{
    public class Ware : BaseEntity
    {
        public int? StoreId { get; set; }

        public RalreVel.Kiosk.Core.Domain.Store.Store Store { get; set; }

        public string StoreWareId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Price, discount and tax amounts and percentages are stored side by side. Nothing here
        /// derives DiscountPrice or TaxPrice from the percentages, so code that sets one must keep
        /// the others consistent.
        /// </summary>
        public int Price { get; set; }

        public int DiscountPercent { get; set; }

        public int DiscountPrice { get; set; }

        public int TaxPercent { get; set; }

        public int TaxPrice { get; set; }

        /// <summary>
        /// New wares default to AllDays (7), a value outside the Sunday-to-Saturday range of 0 to
        /// 6.
        /// </summary>
        public DayInWeek DayOfWeek { get; set; } = DayInWeek.AllDays;

        public string Description { get; set; }

        public string Ingredients { get; set; }

        /// <summary>
        /// Image is not mapped to the database, so it is null after a load until set.
        /// </summary>
        [NotMapped]
        public string Image { get; set; }

        public virtual ICollection<Category> Categories { get; set; } = new List<Category>();

        public virtual ICollection<Extra> Extras { get; set; } = new List<Extra>();

        public virtual ICollection<ContentFile> Contents { get; set; } = new List<ContentFile>();

        public virtual ICollection<OrderDetail> OrderDetails { get; set; } = new List<OrderDetail>();

    }
}
