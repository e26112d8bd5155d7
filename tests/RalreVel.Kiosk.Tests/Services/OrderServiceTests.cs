/*
 * Exercises OrderService and OrderEventService on the shared database through real repositories
 * and units of work. Each helper opens its own DbFactory, so every call sees only committed data,
 * and stores get unique names so tests can share the database. The tests cover price totals, an
 * unknown order, FactureNo numbering per store and day, and the text an event records from a
 * PaymentResult.
 */
using System;
using System.Linq;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;
using RalreVel.Kiosk.Services.Ordering;
using Xunit;
using StoreEntity = RalreVel.Kiosk.Core.Domain.Store.Store;

namespace RalreVel.Kiosk.Tests.Services
{
    [Collection("Database")]
    public class OrderServiceTests
    {
        /// <summary>
        /// The fixture parameter only places the class in the "Database" collection.
        /// </summary>
        public OrderServiceTests(DatabaseFixture db)
        {
        }

        /// <summary>
        /// The service's unit of work and repository share one DbFactory, which is disposed once
        /// action returns.
        /// </summary>
        private static T WithOrders<T>(Func<OrderService, T> action)
        {
            using (var dbFactory = new DbFactory())
            {
                return action(new OrderService(new UnitOfWork(dbFactory), new OrderRepository(dbFactory)));
            }
        }

        private static int NewStore()
        {
            using (var dbFactory = new DbFactory())
            {
                var store = new StoreEntity { Name = "orders " + Guid.NewGuid().ToString("N"), IsActive = true };
                new StoreRepository(dbFactory).Add(store);
                new UnitOfWork(dbFactory).Commit();
                return store.Id;
            }
        }

        private static int AddOrder(int storeId, int factureNo, DateTime? created = null)
        {
            return WithOrders(s =>
            {
                var order = new Order { StoreId = storeId, FactureNo = factureNo };
                s.Add(order);
                s.SaveChanges();
                // The date is changed only after the order is first saved, then saved again, which
                // stores a creation day in the past.
                if (created != null)
                {
                    order.DateCreated = created.Value;
                    s.SaveChanges();
                }
                return order.Id;
            });
        }

        [Fact]
        public void FinalPriceAndTotalsAddExtrasAndTaxAndSubtractDiscount()
        {
            var id = WithOrders(s =>
            {
                var order = new Order { StoreId = NewStore(), FactureNo = 1 };
                var withExtras = new OrderDetail { Price = 10000, Quantity = 2, DiscountPrice = 1000, TaxPrice = 900 };
                withExtras.OrderDetailExtras.Add(new OrderDetailExtra { Price = 2000 });
                withExtras.OrderDetailExtras.Add(new OrderDetailExtra { Price = null });
                order.OrderDetails.Add(withExtras);
                order.OrderDetails.Add(new OrderDetail { Price = 5000, Quantity = 1, DiscountPrice = null, TaxPrice = 450 });
                s.Add(order);
                s.SaveChanges();
                return order.Id;
            });

            WithOrders(s =>
            {
                Order order;
                // The first detail is expected at (10000 + 2000) × 2 + 900 − 1000 = 23900, so the
                // extra's price counts per unit and the null extra adds nothing; the second is
                // 5000 + 450 = 5450.
                Assert.Equal(23900 + 5450, s.GetOrderFinalPrice(id, out order));

                int total, tax, discount;
                s.GetOrderTotalPrices(order, out total, out tax, out discount);
                // Total equals the final price, tax sums 900 + 450, and discount is the first
                // detail's 1000 with the null one counted as none.
                Assert.Equal(new[] { 29350, 1350, 1000 }, new[] { total, tax, discount });
                return 0;
            });
        }

        [Fact]
        public void UnknownOrderHasZeroFinalPriceAndNoStore()
        {
            WithOrders(s =>
            {
                Order order;
                // int.MaxValue serves as an id no order has; the price is 0, the out order null
                // and no store id is found.
                Assert.Equal(0, s.GetOrderFinalPrice(int.MaxValue, out order));
                Assert.Null(order);
                Assert.Null(s.GetStoreIdByOrderId(int.MaxValue));
                return 0;
            });
        }

        [Fact]
        public void FactureNoRestartsPerStoreAndDay()
        {
            var busy = NewStore();
            var quiet = NewStore();
            AddOrder(busy, 3);
            AddOrder(busy, 5);
            AddOrder(busy, 9, DateTime.Now.AddDays(-1));
            AddOrder(quiet, 4, DateTime.Now.AddDays(-1));

            // Busy has 3 and 5 today and 9 yesterday, so its next number is 5 + 1 = 6; quiet has
            // only yesterday's 4, so it restarts at 1.
            Assert.Equal(6, WithOrders(s => s.GetNextFactureNo(busy)));
            Assert.Equal(1, WithOrders(s => s.GetNextFactureNo(quiet)));
        }

        [Fact]
        public void EventWithPaymentResultListsItsFilledValues()
        {
            var orderId = AddOrder(NewStore(), 1);
            // Only Price is set besides the constructor values, so the description should list
            // Result, TransactionNumber, Price and OrderId, with no line for the unset
            // CustomerCardNo or StoreBankPosId.
            var result = new PaymentResult(orderId, (int)PaymentResultType.Succeed, "approved", "TX-77") { Price = 25000 };

            int eventId;
            using (var dbFactory = new DbFactory())
            {
                var repository = new OrderEventRepository(dbFactory);
                var service = new OrderEventService(new UnitOfWork(dbFactory), repository);
                service.Add(orderId, OrderStatus.Paid, result);
                service.SaveChanges();
                eventId = repository.GetMany(e => e.OrderId == orderId).Single().Id;
            }

            // A new factory reads the event back so the check sees the saved Description rather
            // than a tracked entity.
            using (var dbFactory = new DbFactory())
            {
                var stored = new OrderEventRepository(dbFactory).GetById(eventId);
                Assert.Equal(OrderStatus.Paid, stored.OrderStatus);
                var lines = stored.Description.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Contains("Result: Succeed", lines);
                Assert.Contains("TransactionNumber: TX-77", lines);
                Assert.Contains("Price: 25000", lines);
                Assert.Contains("OrderId: " + orderId, lines);
                Assert.DoesNotContain(lines, l => l.StartsWith("CustomerCardNo") || l.StartsWith("StoreBankPosId"));
            }
        }
    }
}
