using System.Linq;
using RalreVel.Kiosk.Connector.Zennenex.Dtos;
using RalreVel.Kiosk.Core.Domain.Ordering;

namespace RalreVel.Kiosk.Connector.Zennenex
{
    /// <summary>
    /// Turns a local order into the back office's order body. Lines need their Ware and extras
    /// their Extra loaded: the body carries the back office ids (StoreWareId, StoreExtraId).
    /// Totals and the interface key are left for the caller to fill.
    /// </summary>
    public class ZennenexConverter
    {
        public ZennenexOrderDto Convert(Order order)
        {
            return new ZennenexOrderDto
            {
                FactureNo = order.FactureNo,
                Mobile = order.Mobile,
                DeliveryPlace = order.DeliveryPlace,
                Description = order.Description,
                OrderDetails = order.OrderDetails.Select(d => new ZennenexOrderDetailDto
                {
                    WareId = int.Parse(d.Ware.StoreWareId),
                    Quantity = d.Quantity,
                    Price = d.Price,
                    DiscountPrice = d.DiscountPrice.GetValueOrDefault(),
                    TaxPrice = d.TaxPrice,
                    TaxPercent = d.TaxPercent,
                    Extras = d.OrderDetailExtras.Select(e => new ZennenexOrderDetailExtraDto
                    {
                        ExtraId = e.Extra.StoreExtraId.GetValueOrDefault(),
                        Price = e.Price.GetValueOrDefault()
                    }).ToList()
                }).ToList()
            };
        }
    }
}
