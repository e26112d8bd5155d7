/*
 * Line item joining one Order to one Ware with a quantity and its own price and tax fields,
 * separate from the Ware's, plus the extras chosen for that line.
 */
using System.Collections.Generic;
using RalreVel.Kiosk.Core.Domain.Menu;

namespace RalreVel.Kiosk.Core.Domain.Ordering
{
    public class OrderDetail : BaseEntity
    {
        public int? OrderId { get; set; }

        public Order Order { get; set; }

        public int? WareId { get; set; }

        public Ware Ware { get; set; }

        public int Quantity { get; set; }

        public int Price { get; set; }


        public int TaxPrice { get; set; }

        public int TaxPercent { get; set; }

        /// <summary>
        /// Unlike the other amounts, DiscountPrice is nullable, so null and zero stay distinct.
        /// </summary>
        public int? DiscountPrice { get; set; }

        public virtual ICollection<OrderDetailExtra> OrderDetailExtras { get; set; } = new List<OrderDetailExtra>();

    }
}
