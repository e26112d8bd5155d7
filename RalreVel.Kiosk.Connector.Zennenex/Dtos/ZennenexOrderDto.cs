/*
 * Order body for the back office, nested as order, then lines (ZennenexOrderDetailDto), then each
 * line's extras; the two lists start empty, so they are never null unless set so. Prices and
 * totals are whole numbers, like the prices of the local order they come from.
 */
using System.Collections.Generic;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Connector.Zennenex.Dtos
{
    /// <summary>
    /// Body of POST api/v1/order. Ware and extra ids are the back office's own ids.
    /// </summary>
    public class ZennenexOrderDto
    {
        public string InterfaceKey { get; set; }

        public int FactureNo { get; set; }

        public string Mobile { get; set; }

        public DeliveryPlace DeliveryPlace { get; set; }

        public string Description { get; set; }

        public int TotalPrice { get; set; }

        public int TotalDiscountPrice { get; set; }

        public int TotalTaxPrice { get; set; }

        public List<ZennenexOrderDetailDto> OrderDetails { get; set; } = new List<ZennenexOrderDetailDto>();
    }

    public class ZennenexOrderDetailDto
    {
        /// <summary>
        /// The back office's own ware id, parsed from the local ware's StoreWareId; it is not the
        /// local Ware.Id.
        /// </summary>
        public int WareId { get; set; }

        public int Quantity { get; set; }

        public int Price { get; set; }

        /// <summary>
        /// Zero when the local line has no discount price.
        /// </summary>
        public int DiscountPrice { get; set; }

        public int TaxPrice { get; set; }

        public int TaxPercent { get; set; }

        public List<ZennenexOrderDetailExtraDto> Extras { get; set; } = new List<ZennenexOrderDetailExtraDto>();
    }

    public class ZennenexOrderDetailExtraDto
    {
        /// <summary>
        /// A local extra without StoreExtraId gives 0 here.
        /// </summary>
        public int ExtraId { get; set; }

        public int Price { get; set; }
    }
}
