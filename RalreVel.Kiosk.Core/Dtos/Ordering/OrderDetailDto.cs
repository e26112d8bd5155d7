/*
 * Order line with its chosen extras, mapped from OrderDetail by AutoMapper; each property is
 * matched by name or by a flattened path.
 */
using System.Collections.Generic;

namespace RalreVel.Kiosk.Core.Dtos.Ordering
{
    public class OrderDetailDto
    {
        public int? WareId { get; set; }

        public string WareName { get; set; }

        public int Quantity { get; set; }

        public int Price { get; set; }

        public int TaxPrice { get; set; }

        public int TaxPercent { get; set; }

        public int? DiscountPrice { get; set; }

        public List<OrderDetailExtraDto> OrderDetailExtras { get; set; }
    }
}
