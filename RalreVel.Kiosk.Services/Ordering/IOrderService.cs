/*
 * Contract for orders: storing and loading them, pricing them, looking up their store, and
 * numbering factures per store.
 */
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Dtos.Ordering;

namespace RalreVel.Kiosk.Services.Ordering
{
    public interface IOrderService : IService
    {
        void Add(Order order);
        Order Get(int id);
        OrderDto GetDto(int id);
        
        /// <summary>
        /// Returns the final price and also passes back the loaded order through the out parameter.
        /// </summary>
        int GetOrderFinalPrice(int id, out Order order);

        /// <summary>
        /// Returns the three totals through out parameters instead of a return value.
        /// </summary>
        void GetOrderTotalPrices(Order order, out int totalPrice, out int totalTaxPrice, out int totalDiscountPrice);

        /// <summary>
        /// Nullable, so a caller can get null instead of a store id.
        /// </summary>
        int? GetStoreIdByOrderId(int orderId);

        int GetNextFactureNo(int storeId);
    }
}
