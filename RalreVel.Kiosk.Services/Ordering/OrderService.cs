/*
 * Reads and stages orders through the order repository and computes their prices from order
 * details and their extras. Both price methods apply the same formula to each line, so a change to
 * one must be copied to the other. GetNextFactureNo numbers invoices per store and starts again
 * each local day. SaveChanges commits the unit of work shared with the repository.
 */
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Dtos.Ordering;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;
using System;
using System.Linq;
using AutoMapper;

namespace RalreVel.Kiosk.Services.Ordering
{
    public class OrderService : IOrderService
    {
        private readonly IOrderRepository _orderRepository;
        private readonly IUnitOfWork _unitOfWork;

        public OrderService(IUnitOfWork unitOfWork, IOrderRepository orderRepository)
        {
            _unitOfWork = unitOfWork;
            _orderRepository = orderRepository;
        }

        public void Dispose()
        {
            _orderRepository?.Dispose();
            _unitOfWork?.Dispose();
        }

        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        public void Add(Order order)
        {
            _orderRepository.Add(order);
        }

        public Order Get(int id)
        {
            return _orderRepository.GetById(id);
        }

        /// <summary>
        /// A missing order returns null instead of being mapped. Mapping goes through AutoMapper's
        /// static Mapper, so the Order to OrderDto map must be configured before this is called.
        /// </summary>
        public OrderDto GetDto(int id)
        {
            var order = _orderRepository.GetById(id);
            if (order == null)
                return null;
            return Mapper.Map<Order, OrderDto>(order);
        }

        /// <summary>
        /// A missing order gives 0 and a null out value. Each line adds (Price + extras) times
        /// Quantity, minus DiscountPrice, plus TaxPrice, and an extra with a null Price counts as
        /// 0. Example: Price 100, extras 20 and 30, Quantity 2, discount 10 and tax 25 give 150 * 2
        /// - 10 + 25 = 315.
        /// </summary>
        public int GetOrderFinalPrice(int id, out Order order)
        {
            order = this.Get(id);

            if (order == null)
                return 0;

            var price = 0;

            foreach (var detail in order.OrderDetails)
            {
                var extraPrice = 0;

                foreach (var extra in detail.OrderDetailExtras)
                    extraPrice += extra.Price.GetValueOrDefault();

                price += (detail.Price + extraPrice) * detail.Quantity - detail.DiscountPrice.GetValueOrDefault() + detail.TaxPrice;
            }

            return price;
        }

        /// <summary>
        /// Uses the same line formula as GetOrderFinalPrice, so totalPrice already has discounts
        /// subtracted and tax added. The tax and discount totals are summed on their own. The order
        /// must not be null.
        /// </summary>
        public void GetOrderTotalPrices(Order order, out int totalPrice, out int totalTaxPrice, out int totalDiscountPrice)
        {
            totalPrice = 0;
            totalTaxPrice = 0;
            totalDiscountPrice = 0;

            foreach (var detail in order.OrderDetails)
            {
                var extraPrice = 0;

                foreach (var extra in detail.OrderDetailExtras)
                    extraPrice += extra.Price.GetValueOrDefault();

                totalPrice += (detail.Price + extraPrice) * detail.Quantity - detail.DiscountPrice.GetValueOrDefault() + detail.TaxPrice;
                totalTaxPrice += detail.TaxPrice;
                totalDiscountPrice += detail.DiscountPrice.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Returns null when no order has this id.
        /// </summary>
        public int? GetStoreIdByOrderId(int orderId)
        {
            return _orderRepository.GetById(orderId)?.StoreId;
        }

        /// <summary>
        /// Takes the highest FactureNo among this store's orders created since local midnight and
        /// adds one. The cast to int? makes Max return null when there are no rows, which gives 1.
        /// If today's numbers run 1 to 7, the next is 8.
        /// </summary>
        public int GetNextFactureNo(int storeId)
        {
            var today = DateTime.Now.Date;

            var num =
                _orderRepository.GetMany(o => o.StoreId == storeId && o.DateCreated >= today).Max(o => (int?)o.FactureNo) ??
                0;

            return num + 1;
        }
    }
}
