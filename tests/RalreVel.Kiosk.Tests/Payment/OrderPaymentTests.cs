using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Web.Http;
using Autofac;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Data.Context;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Tests.WebServer;
using RalreVel.Kiosk.WebServer.Api;
using Xunit;

namespace RalreVel.Kiosk.Tests.Payment
{
    /// <summary>
    /// GET api/order/payment/{orderId} through OrderController as the site's container builds it, with the
    /// terminal picked by the settings PaymentPosType, PaymentAccountType and PosTerminalAddress.
    /// </summary>
    [Collection("Database")]
    public class OrderPaymentTests
    {
        /// <summary>
        /// One detail of 2 × 10000 plus a tax of 900, so 20900, the price the events record and the
        /// share split carries.
        /// </summary>
        private const int OrderPrice = 2 * 10000 + 900;

        /// <summary>
        /// The fixture is taken only to join its collection; Site.Start runs for each test
        /// instance.
        /// </summary>
        public OrderPaymentTests(DatabaseFixture db)
        {
            Site.Start();
        }

        [Theory]
        [InlineData(true, HttpStatusCode.OK, "Success", OrderStatus.Paid)]
        [InlineData(false, HttpStatusCode.BadRequest, "تراکنش توسط مشتری لغو گردید.", OrderStatus.FailedToPaid)] // the customer cancels
        public void TerminalAnswerDecidesTheOrder(bool approve, HttpStatusCode status, string message, OrderStatus outcome)
        {
            var store = Add(new Store { Name = "payment", IsActive = true, StoreBankPosId = 3 });
            var orderId = NewOrder(store.Id);
            Configure(PaymentPosType.Saderat, PaymentAccountType.DefaultAccount);
            if (approve)
                PCPOSdll_lan.StandIn.NextApprove("4711");

            var response = Pay(orderId);

            Assert.Equal(status, response.StatusCode);
            Assert.Contains("\"Message\":\"" + message + "\"", response.Content.ReadAsStringAsync().Result);
            using (var context = ApplicationDbContext.Create())
            {
                var events = context.Set<OrderEvent>().Where(e => e.OrderId == orderId).OrderBy(e => e.Id).ToList();
                // Exactly two events are expected, PaymentInProgress first and the outcome last,
                // ordered by Id as inserted.
                Assert.Equal(new List<OrderStatus> { OrderStatus.PaymentInProgress, outcome }, events.Select(e => e.OrderStatus).ToList());
                Assert.Contains("Price: " + OrderPrice, events.Last().Description);
                // The store's StoreBankPosId of 3 is expected on the order only when the sale is
                // approved.
                Assert.Equal(approve ? store.StoreBankPosId : null, context.Set<Order>().Find(orderId).StoreBankPosId);
            }
        }

        [Fact]
        public void PerStorePaysTheOrderOnItsStoresAccountOnly()
        {
            var other = Add(new Store { Name = "other account", IsActive = true });
            var store = Add(new Store { Name = "own account", IsActive = true });
            // The other store's account is added first, so the paying store's account gets the
            // highest AccountOrder.
            AddAccounts(other.Id, store.Id);
            var orderId = NewOrder(store.Id);
            Configure(PaymentPosType.Saman, PaymentAccountType.PerStore);
            SSP1126.PcPos.StandIn.NextApprove("4711");

            var response = Pay(orderId);

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var split = SSP1126.PcPos.StandIn.LastSharedAmounts.Split(',');
            Assert.Equal(new[] { "0", OrderPrice.ToString() }, split.Skip(split.Length - 2));
            Assert.All(split.Take(split.Length - 2), amount => Assert.Equal("0", amount));
        }

        [Fact]
        public void PerStoreRefusesAStoreWithoutAccount()
        {
            var store = Add(new Store { Name = "no account", IsActive = true });
            var orderId = NewOrder(store.Id);
            // No PaymentAccount row names this store, and the controller is expected to refuse
            // with BadRequest and that message.
            Configure(PaymentPosType.Saman, PaymentAccountType.PerStore);

            var response = Pay(orderId);

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Contains("شماره رستوران در لیست حسابهای پرداخت موجود نمی باشد.", response.Content.ReadAsStringAsync().Result);
        }

        private static HttpResponseMessage Pay(int orderId)
        {
            using (var scope = Site.Request())
            {
                var controller = scope.Resolve<OrderController>();
                // Request and Configuration are set so the returned IHttpActionResult can build an
                // HttpResponseMessage; ExecuteAsync is waited on synchronously inside the request
                // scope.
                controller.Request = new HttpRequestMessage();
                controller.Configuration = new HttpConfiguration();
                return controller.Payment(orderId).ExecuteAsync(CancellationToken.None).Result;
            }
        }

        private static void Configure(PaymentPosType posType, PaymentAccountType accountType)
        {
            using (var scope = Site.Request())
            {
                var settings = scope.Resolve<ISettingService>();
                // Settings are stored as the enum's integer value in text and saved before Pay
                // reads them from a separate scope.
                settings.AddOrUpdate("PaymentPosType", ((int)posType).ToString(), null);
                settings.AddOrUpdate("PaymentAccountType", ((int)accountType).ToString(), null);
                settings.AddOrUpdate("PosTerminalAddress", "127.0.0.1", null);
                settings.SaveChanges();
            }
        }

        private static int NewOrder(int storeId)
        {
            return Add(new Order
            {
                StoreId = storeId,
                OrderDetails = new List<OrderDetail> { new OrderDetail { Quantity = 2, Price = 10000, TaxPrice = 900 } }
            }).Id;
        }

        private static void AddAccounts(params int[] storeIds)
        {
            using (var context = ApplicationDbContext.Create())
            {
                var accounts = context.Set<PaymentAccount>();
                // Casting to int? lets Max return null on an empty table, giving 0 and a first
                // AccountOrder of 1; new accounts continue above any existing order.
                var order = accounts.Select(a => (int?)a.AccountOrder).Max() ?? 0;
                foreach (var storeId in storeIds)
                    accounts.Add(new PaymentAccount { Name = "account " + storeId, StoreId = storeId, AccountOrder = ++order });
                context.Commit();
            }
        }

        /// <summary>
        /// Each entity is saved in its own short-lived context and returned after Commit, so
        /// callers read its generated Id.
        /// </summary>
        private static T Add<T>(T entity) where T : class
        {
            using (var context = ApplicationDbContext.Create())
            {
                context.Set<T>().Add(entity);
                context.Commit();
                return entity;
            }
        }
    }
}
