/*
 * Records one extra on an order line. Its price and tax fields are nullable, unlike the matching
 * fields on OrderDetail and Extra.
 */
using RalreVel.Kiosk.Core.Domain.Menu;

namespace RalreVel.Kiosk.Core.Domain.Ordering
{
    public class OrderDetailExtra : BaseEntity
    {
        public int? OrderDetailId { get; set; }

        public OrderDetail OrderDetail { get; set; }

        public int? ExtraId { get; set; }

        public Extra Extra { get; set; }

        public int? Price { get; set; }


        public int? TaxPrice { get; set; }

        public int? TaxPercent { get; set; }
    }
}
