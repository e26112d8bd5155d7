/*
 * Exercises OrderController's club discount lookup and its pre-order against the club server, with
 * the controller and its services built by hand over one DbFactory per call. Discount reads the
 * controller's anonymous answer through reflection. CachedToken reaches the controller's private
 * static token dictionary, so a test can empty it or plant an old entry. WithSetting swaps one
 * appSetting only for the length of one call. Because that dictionary is shared by every
 * controller, each token test either clears it or fills it with its own first call, and each
 * pre-order test makes a new store so order counts belong to that test alone.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Web.Http;
using System.Web.Http.Results;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Core.Dtos.Ordering;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Menu;
using RalreVel.Kiosk.Services.Ordering;
using RalreVel.Kiosk.Services.Resource;
using RalreVel.Kiosk.Services.Store;
using RalreVel.Kiosk.Stubs.CustomerClub;
using RalreVel.Kiosk.Tests.WebServer;
using RalreVel.Kiosk.WebServer.Api;
using Xunit;
using StoreEntity = RalreVel.Kiosk.Core.Domain.Store.Store;

namespace RalreVel.Kiosk.Tests.Club
{
    /// <summary>
    /// One club stand-in for the run, on the port the test App.config names: the controller keeps the
    /// club token in a static field, which another server would not know.
    /// </summary>
    public class ClubServerFixture : IDisposable
    {
        /// <summary>
        /// xUnit makes one fixture for all tests of a class that declares
        /// IClassFixture&lt;ClubServerFixture&gt; and disposes it after them, so the server is
        /// started once here and stopped by Dispose.
        /// </summary>
        public ClubServerFixture()
        {
            Server = new ClubServer(5081, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "club-data.json"));
            Server.Start();
        }

        public ClubServer Server { get; }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>
    /// Tests in one xUnit collection do not run in parallel with each other, which matters here
    /// because the appSettings, the token cache and the database are shared by the whole run.
    /// </summary>
    [Collection("Database")]
    public class OrderControllerClubTests : IClassFixture<ClubServerFixture>
    {
        private readonly ClubServer _club;

        public OrderControllerClubTests(DatabaseFixture db, ClubServerFixture club)
        {
            // Only the server is kept, so tests can read a code's credit straight from it before
            // and after a pre-order.
            _club = club.Server;
        }

        /// <summary>Builds the controller with its services as the site's container does, on one DbFactory.</summary>
        private static T WithController<T>(Func<OrderController, T> action)
        {
            // f is disposed as soon as action returns, so the controller must finish all its
            // database work inside action, and the test only inspects the returned result
            // afterwards.
            using (var f = new DbFactory())
            {
                var uow = new UnitOfWork(f);
                var orders = new OrderService(uow, new OrderRepository(f));
                var stores = new StoreService(new StoreRepository(f), new StoreCategoryRepository(f), uow);
                var settings = new SettingService(uow, new SettingRepository(f));
                var connectors = new ConnectorFactory(stores, new ExtraService(new ExtraRepository(f), uow),
                    new CategoryService(new CategoryRepository(f), uow), new ContentFileService(new ContentFileRepository(f), uow),
                    new WareService(new WareRepository(f), uow), settings, orders);
                var controller = new OrderController(orders, connectors, settings,
                    new OrderEventService(uow, new OrderEventRepository(f)), new PaymentAccountRepository(f), stores)
                {
                    // A bare request and configuration take the place of what the Web API pipeline
                    // would supply, since ApiController's result helpers read them.
                    Request = new HttpRequestMessage(),
                    Configuration = new HttpConfiguration()
                };
                return action(controller);
            }
        }

        /// <summary>
        /// Runs action with one appSetting changed.
        /// </summary>
        private static T WithSetting<T>(string key, string value, Func<T> action)
        {
            // The old value is read before the change and put back in finally, so an exception or
            // failed assertion inside action still leaves later tests with the configured value.
            var old = ConfigurationManager.AppSettings[key];
            Site.SetAppSetting(key, value);
            try
            {
                return action();
            }
            finally
            {
                Site.SetAppSetting(key, old);
            }
        }

        /// <summary>Discount, phone and message of GetClubDiscountPrice's answer (an anonymous type).</summary>
        private static (int Discount, string Phone, string Message) Discount(string code, int total)
        {
            // Content and then each field are fetched by property name; a renamed field makes
            // GetProperty return null and the test fail with a NullReferenceException rather than
            // an assertion message.
            var result = WithController(c => c.GetClubDiscountPrice(code, total));
            var value = result.GetType().GetProperty("Content").GetValue(result);
            object Read(string name) => value.GetType().GetProperty(name).GetValue(value);
            return ((int)Read("DiscountPrice"), (string)Read("Phone"), (string)Read("Message"));
        }

        /// <summary>
        /// GetValue(null) reads the static field itself, so the dictionary returned is the
        /// controller's live cache, and Clear and Add below change what the next request finds.
        /// </summary>
        private static Dictionary<DateTime, string> CachedToken => (Dictionary<DateTime, string>)typeof(OrderController)
            .GetField("_token", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        [Fact]
        public void NoClubUserNameAsksForSettings()
        {
            // With the user name emptied the answer carries no discount and an empty phone, only
            // the fixed prompt for the club settings.
            var answer = WithSetting("CustomerClubUserName", "", () => Discount("CLUB500", 200000));

            Assert.Equal((0, "", "لطفا تنظیمات باشگاه را وارد نمایید"), answer);
        }

        [Fact]
        public void GoodCodeGivesTheDiscountAndPhone()
        {
            // 50000 off a total of 200000 and the member's phone come from the club server's data
            // for CLUB500; Message is empty, not null, on success.
            Assert.Equal((50000, "09120000002", ""), Discount("CLUB500", 200000));
        }

        [Fact]
        public void UnknownCodeGivesTheServersMessage()
        {
            // An unknown code yields zero and an empty phone, with the club server's own message
            // passed through unchanged.
            Assert.Equal((0, "", ClubServer.UnknownCodeMessage), Discount("NOSUCHCODE", 200000));
        }

        [Fact]
        public void CachedTokenIsReusedWithoutLoggingInAgain()
        {
            // This first call makes sure a token is cached, logging in with the configured
            // password if the cache is empty.
            Discount("CLUB1000", 1000);

            // A login now would be refused; the cached token still answers.
            var answer = WithSetting("CustomerClubPassword", "wrong", () => Discount("CLUB1000", 1000));

            Assert.Equal((1000, "09120000001", ""), answer);
        }

        [Fact]
        public void TokenOlderThan23HoursIsReplaced()
        {
            // Clearing first makes the planted 23.5-hour-old entry the only one, so Single below
            // proves the stale token was removed and not merely joined by a new one.
            CachedToken.Clear();
            CachedToken.Add(DateTime.Now.AddHours(-23.5), "stale");

            Assert.Equal((1000, "09120000001", ""), Discount("CLUB1000", 1000));
            Assert.NotEqual("stale", CachedToken.Single().Value);
        }

        [Fact]
        public void RequestsArrivingTogetherWithNoTokenKeepOneToken()
        {
            // Four threads start together against an empty cache, so several may find no token at
            // once; Assert.Single then requires one surviving entry however many logins they made,
            // and the last call checks that this entry still works.
            CachedToken.Clear();
            var requests = Enumerable.Range(0, 4).Select(i => new Thread(() => Discount("CLUB1000", 1000))).ToList();
            requests.ForEach(r => r.Start());
            requests.ForEach(r => r.Join());

            Assert.Single(CachedToken);
            Assert.Equal((1000, "09120000001", ""), Discount("CLUB1000", 1000));
        }

        private static int NewStore()
        {
            using (var f = new DbFactory())
            {
                // A unique name gives each test its own store, so OrdersOf counts only the orders
                // this test made although the database is shared.
                var store = new StoreEntity { Name = "club " + Guid.NewGuid().ToString("N"), IsActive = true };
                new StoreRepository(f).Add(store);
                new UnitOfWork(f).Commit();
                return store.Id;
            }
        }

        /// <summary>
        /// The two lines' DiscountPrice values add to 12000 + 3000 = 15000, and the tests expect
        /// that sum, not one scaled by Quantity (2 × 12000 + 3000 = 27000), both as the club credit
        /// taken and as the stored details' discount.
        /// </summary>
        private static OrderDto Order(int storeId, string code, string phone) => new OrderDto
        {
            StoreId = storeId,
            ClubDiscountCode = code,
            ClubPhone = phone,
            OrderDetails = new List<OrderDetailDto>
            {
                new OrderDetailDto { Quantity = 2, Price = 15000, DiscountPrice = 12000 },
                new OrderDetailDto { Quantity = 1, Price = 5000, DiscountPrice = 3000 }
            }
        };

        private static int OrdersOf(int storeId)
        {
            // Zero after a refused pre-order shows nothing was written before the refusal.
            using (var f = new DbFactory())
                return new OrderRepository(f).GetMany(o => o.StoreId == storeId).Count();
        }

        [Fact]
        public void PreOrderWithDiscountAndNoCodeIsRefused()
        {
            var storeId = NewStore();

            // No code and no phone while the lines still carry discounts, so the controller must
            // refuse with its fixed message rather than store an order.
            var result = WithController(c => c.PreOrder(Order(storeId, null, null)));

            Assert.Equal("کد و تخفیف باشگاه نامعتبر می باشد مجدد تلاش نمایید", Assert.IsType<ExceptionResult>(result).Exception.Message);
            Assert.Equal(0, OrdersOf(storeId));
        }

        [Fact]
        public void PreOrderWithCodeUsesTheCreditAndStoresTheOrder()
        {
            var storeId = NewStore();
            // Credit is read before and after, so the test needs no fixed starting balance for
            // CLUB20.
            var before = _club.GetCredit("CLUB20");

            var result = WithController(c => c.PreOrder(Order(storeId, "CLUB20", "09120000003")));

            var content = result.GetType().GetProperty("Content").GetValue(result);
            // Id is the kiosk's own order id, used below to read the saved order, its details and
            // its event row.
            var id = (int)content.GetType().GetProperty("Id").GetValue(content);
            Assert.Equal(before - 15000, _club.GetCredit("CLUB20"));
            using (var f = new DbFactory())
            {
                Assert.Equal(storeId, new OrderRepository(f).GetById(id).StoreId);
                Assert.Equal(15000, new OrderDetailRepository(f).GetMany(d => d.OrderId == id).Sum(d => d.DiscountPrice));
                // The order's event row holds WaitingForPlace, the status the controller gives a
                // saved pre-order.
                Assert.Equal(OrderStatus.WaitingForPlace, new OrderEventRepository(f).Get(e => e.OrderId == id).OrderStatus);
            }
        }

        [Fact]
        public void PreOrderRefusedByTheClubStoresNoOrder()
        {
            var storeId = NewStore();

            // USEDUP is refused by the club server; the controller turns that refusal into an
            // ExceptionResult carrying the server's message and stores no order.
            var result = WithController(c => c.PreOrder(Order(storeId, "USEDUP", "09120000004")));

            Assert.Equal(ClubServer.UsedUpCodeMessage, Assert.IsType<ExceptionResult>(result).Exception.Message);
            Assert.Equal(0, OrdersOf(storeId));
        }
    }
}
