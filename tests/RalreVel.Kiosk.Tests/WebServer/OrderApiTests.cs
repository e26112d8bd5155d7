/*
 * Tests the order Web API in memory through Site, against the shared database and, where placing
 * is tested, a stub back office. PreOrder creates a ware and an extra for a store and posts one
 * order line, then returns the new order's id. Each test then reads the order back through
 * IOrderService, through the place or print routes, or through the list of its events. Every order
 * gets its events from these calls, so the expected event strings record the exact order of status
 * changes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Autofac;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Dtos.Ordering;
using RalreVel.Kiosk.Data.Context;
using RalreVel.Kiosk.Services.Ordering;
using Xunit;

namespace RalreVel.Kiosk.Tests.WebServer
{
    [Collection("Database")]
    public class OrderApiTests
    {
        public OrderApiTests(DatabaseFixture db)
        {
            // Site.Start builds the in-memory server only once, so each test class can call it
            // safely in its constructor.
            Site.Start();
        }

        [Fact]
        public void PreOrderStoresLinesAndExtrasWithAFactureNoAndMapsToTheOrderDto()
        {
            // A new store for each test makes this order its first, so the test expects FactureNo
            // 1.
            var id = PreOrder(Site.Add(new Store { Name = "order store" }));

            using (var scope = Site.Request())
            {
                // The DTO is read in a request scope, as a controller would read it.
                var order = scope.Resolve<IOrderService>().GetDto(id);
                // The store's name comes from a join; the mobile number is stored as it was
                // posted.
                Assert.Equal(new object[] { "order store", 1, "0912" }, new object[] { order.StoreName, order.FactureNo, order.Mobile });
                var line = Assert.Single(order.OrderDetails);
                // The line keeps the posted quantity and unit price: 2 at 1000.
                Assert.Equal(new object[] { "kebab", 2, 1000 }, new object[] { line.WareName, line.Quantity, line.Price });
                Assert.Equal("cheese", Assert.Single(line.OrderDetailExtras).ExtraName);
            }
            // A pre-order records one event and isn't placed yet.
            Assert.Equal("WaitingForPlace", Site.Events(id));
        }

        [Fact]
        public void PreOrderWithoutAKnownStoreIsAServerError()
        {
            var lines = new List<OrderDetailDto>();
            // With no StoreId (0) and with an id no store has, the post fails with a 500 and not a
            // 400.
            Assert.Equal(HttpStatusCode.InternalServerError, Site.Post("order", new OrderDto { OrderDetails = lines }).StatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, Site.Post("order", new OrderDto { StoreId = 987654, OrderDetails = lines }).StatusCode);
        }

        [Fact]
        public void PlaceSendsTheOrderToTheBackOfficeOrAnswersItsRefusal()
        {
            using (var server = Site.BackOffice())
            {
                // The store points at the stub server, and its InterfaceKey is the key the stub
                // answers status for.
                var store = Site.Add(new Store { Name = "place store", BaseAddress = server.BaseAddress, InterfaceKey = "store-key-1" });
                var placedId = PreOrder(store);
                var placed = Site.Get($"order/{placedId}/place");
                Assert.Equal(HttpStatusCode.OK, placed.StatusCode);
                // The OrderCode the route returns is the id the back office gave the order.
                Assert.Equal(server.Orders.Single().OrderId, (int)placed.Json()["OrderCode"]);
                // The ware is sent under its StoreWareId "1001" as a number, not under the kiosk's
                // own ware id.
                Assert.Equal(1001, server.Orders.Single().Order.OrderDetails.Single().WareId);
                using (var context = ApplicationDbContext.Create())
                    Assert.Equal(server.Orders.Single().OrderId, context.Set<Order>().Find(placedId).StoreOrderId);
                Assert.Equal("WaitingForPlace PlacingInProgress Placed", Site.Events(placedId));

                // From here the stub answers status 2 for this key, and the next placement is
                // refused.
                server.SetStatus("store-key-1", 2);
                var refusedId = PreOrder(store);
                var refused = Site.Get($"order/{refusedId}/place");
                Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
                // The refusal comes back as a 400 with this fixed message in its body.
                Assert.Equal("در هنگام ارسال سفارش خطایی رخ داده است.", (string)refused.Json()["Message"]);
                // A refused placement still passes through PlacingInProgress before it ends in
                // FailedToPlace.
                Assert.Equal("WaitingForPlace PlacingInProgress FailedToPlace", Site.Events(refusedId));
            }
        }

        [Fact]
        public void PrintRecordsWhetherThePrintServiceTookTheOrder()
        {
            // Nothing listens at this address yet, so the first print attempt can't reach a print
            // service.
            var url = Site.FreeAddress();
            Site.SetSetting("PrintServiceUrl", url);
            var id = PreOrder(Site.Add(new Store { Name = "print store" }));
            // An unreachable print service gives a 400 and a PrintFailed event.
            Assert.Equal(HttpStatusCode.BadRequest, Site.Get($"order/{id}/print").StatusCode);

            using (var printService = new System.Net.HttpListener())
            {
                printService.Prefixes.Add(url);
                printService.Start();
                // The listener takes one request, answers it with an empty response and returns
                // the path that was asked for.
                var asked = printService.GetContextAsync().ContinueWith(t =>
                {
                    t.Result.Response.Close();
                    return t.Result.Request.Url.AbsolutePath;
                });
                Assert.Equal(HttpStatusCode.OK, Site.Get($"order/{id}/print").StatusCode);
                // The kiosk asks the print service for /print/order/{id}.
                Assert.Equal($"/print/order/{id}", asked.Result);
            }
            // Both attempts are recorded, each as PrintInProgress followed by its outcome.
            Assert.Equal("WaitingForPlace PrintInProgress PrintFailed PrintInProgress PrintSuccessful", Site.Events(id));
        }

        /// <summary>
        /// Posts a pre-order of two "kebab" (back-office ware 1001) with "cheese" (back-office extra 1).
        /// </summary>
        private static int PreOrder(Store store)
        {
            var ware = Site.Add(new Ware { Name = "kebab", Price = 1000, StoreWareId = "1001", StoreId = store.Id });
            var extra = Site.Add(new Extra { Name = "cheese", Price = 300, StoreExtraId = 1, StoreId = store.Id });
            // The posted line holds the ware's price, 1000, with tax 90 and one extra at its price
            // of 300.
            var line = new OrderDetailDto { WareId = ware.Id, Quantity = 2, Price = 1000, TaxPrice = 90,
                OrderDetailExtras = new List<OrderDetailExtraDto> { new OrderDetailExtraDto { ExtraId = extra.Id, Price = 300 } } };
            var response = Site.Post("order", new OrderDto { StoreId = store.Id, Mobile = "0912", OrderDetails = new List<OrderDetailDto> { line } });
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The order's id is read from the "Id" field of the JSON response.
            return (int)response.Json()["Id"];
        }
    }
}
