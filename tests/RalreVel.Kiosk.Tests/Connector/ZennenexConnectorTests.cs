/*
 * Checks what the connector made by ConnectorFactory writes to the database when talking to the
 * back-office server: menu sync, a second sync against changed data, image downloads, store status
 * and order placing. Connectors are built the two ways the comments below name: CollectorConnector
 * from the container with the store entity, and WebConnector from one scope's services with the
 * store id; the theories run both. Each test starts its own server and store, then reads results
 * back through fresh contexts, so nothing held by the connector's own context hides what was
 * actually saved.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using Autofac;
using Newtonsoft.Json.Linq;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Domain.Resource;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Data.Context;
using RalreVel.Kiosk.Services.Connector;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Menu;
using RalreVel.Kiosk.Services.Ordering;
using RalreVel.Kiosk.Services.Resource;
using RalreVel.Kiosk.Services.Store;
using Xunit;

namespace RalreVel.Kiosk.Tests.Connector
{
    [Collection("Database")]
    public class ZennenexConnectorTests
    {
        /// <summary>
        /// The fixed text the connector returns for a refused order; the refusal test expects it
        /// rather than any message from the server.
        /// </summary>
        private const string OrderFailed = "در هنگام ارسال سفارش خطایی رخ داده است.";

        public ZennenexConnectorTests(DatabaseFixture db)
        {
            IocContainer.SetAutofacContainer();
        }

        [Fact]
        public void MenuSyncCreatesCategoriesWaresExtrasAndContents()
        {
            using (var server = BackOffice.Start())
            {
                var store = BackOffice.AddStore(server.BaseAddress, "store-key-1");
                CollectorConnector(store).GetMenu();

                var categories = Categories(store.Id);
                Assert.Equal(new[] { "10", "11" }, categories.Select(c => c.StoreCategoryId).OrderBy(id => id));
                Assert.Equal(3, categories.Sum(c => c.Wares.Count));
                var special = categories.SelectMany(c => c.Wares).Single(w => w.StoreWareId == "1001");
                // Ware 1001 is stored with DiscountPrice 32000, 10 percent of 320000 as its
                // DiscountPercent says, and TaxPrice 28800, which is 9 percent of 320000.
                Assert.Equal(new[] { 320000, 32000, 10, 28800 }, new[] { special.Price, special.DiscountPrice, special.DiscountPercent, special.TaxPrice });
                Assert.Equal(new int?[] { 1, 2 }, special.Extras.Select(e => e.StoreExtraId).OrderBy(id => id));
                Assert.Equal(3, Extras(store.Id).Count);
                var contents = Contents(store.Id);
                // GetMenu alone makes five content rows, but OriginalFileName stays null until
                // UpdateResources downloads the files.
                Assert.Equal(5, contents.Count);
                Assert.All(contents, c => Assert.Null(c.OriginalFileName));
                // A successful sync also stores UpAndRunning as the store's status.
                Assert.Equal(StoreOnlineStatus.UpAndRunning, StoredStatus(store.Id));
            }
        }

        [Fact]
        public void ChangedMenuUpdatesPricesRemovesAndLaterRevives()
        {
            // A copy of the server data in a uniquely named temporary file, changed so one sync
            // shows a price change, an unlinked extra, a removed ware and a removed category at
            // once.
            var changedFile = Path.Combine(Path.GetTempPath(), "backoffice-changed-" + Guid.NewGuid().ToString("N") + ".json");
            var data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, BackOffice.DataFile)));
            var shop = data["Stores"][0];
            var pizzas = shop["Categories"][0];
            pizzas["Wares"][0]["Price"] = 350000;
            // The ware keeps only extra 1, so extra 2 is unlinked but, as checked below, not
            // deleted.
            pizzas["Wares"][0]["ExtraIds"] = new JArray(1);
            pizzas["Wares"][1].Remove();
            shop["Categories"][1].Remove();
            shop["Extras"][0]["Price"] = 50000;
            File.WriteAllText(changedFile, data.ToString());

            // One server per data file; moving the in-memory store's BaseAddress between them
            // changes the menu the next connector fetches, without saving the store.
            using (var original = BackOffice.Start())
            using (var changed = BackOffice.Start(changedFile))
            {
                var store = BackOffice.AddStore(original.BaseAddress, "store-key-1");
                CollectorConnector(store).GetMenu();
                store.BaseAddress = changed.BaseAddress;
                CollectorConnector(store).GetMenu();

                var categories = Categories(store.Id);
                var special = categories.Single(c => c.StoreCategoryId == "10").Wares.Single();
                // After only Price changed to 350000, discount and tax follow it: 35000 and 31500
                // are the same shares (10 and 9 percent) of the new price as 32000 and 28800 were
                // of 320000.
                Assert.Equal(new[] { 350000, 35000, 31500 }, new[] { special.Price, special.DiscountPrice, special.TaxPrice });
                Assert.Equal(new int?[] { 1 }, special.Extras.Select(e => e.StoreExtraId));
                Assert.Equal(50000, Extras(store.Id).Single(e => e.StoreExtraId == 1).Price);
                // The extra is only unlinked from the ware; the store still offers it.
                Assert.Null(Extras(store.Id).Single(e => e.StoreExtraId == 2).IsDeleted);
                var drinks = categories.Single(c => c.StoreCategoryId == "11");
                // Removed items are kept and marked: IsDeleted becomes true, while live and
                // revived rows hold null rather than false.
                Assert.True(drinks.IsDeleted);
                // Unlike the category itself, the deleted category's content rows are removed.
                Assert.DoesNotContain(Contents(store.Id), c => c.WareCategoryId == drinks.Id);
                Assert.True(Ware(store.Id, "1002").IsDeleted);

                store.BaseAddress = original.BaseAddress;
                // Syncing the original data again revives category 11 and ware 1002 and brings
                // back all five content rows.
                CollectorConnector(store).GetMenu();

                categories = Categories(store.Id);
                Assert.Null(categories.Single(c => c.StoreCategoryId == "11").IsDeleted);
                Assert.Contains(categories.Single(c => c.StoreCategoryId == "10").Wares, w => w.StoreWareId == "1002" && w.IsDeleted == null);
                Assert.Equal(5, Contents(store.Id).Count);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UpdateResourcesDownloadsImagesAndMarksRecords(bool web)
        {
            // A unique folder per run, named in KioskPhysicalImagePath so the connector saves the
            // images there.
            var folder = Path.Combine(Path.GetTempPath(), "kiosk-images-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            BackOffice.SetSetting("KioskPhysicalImagePath", folder);
            using (var server = BackOffice.Start())
            using (var scope = IocContainer.Container.BeginLifetimeScope())
            {
                var store = BackOffice.AddStore(server.BaseAddress, "store-key-2");
                var connector = Connector(scope, store, web);
                connector.GetMenu();
                // GetMenu runs first so the content rows exist for UpdateResources to fill.
                connector.UpdateResources();

                var contents = Contents(store.Id);
                // Store-key-2's three images arrive as two jpg files and one png, each saved as
                // Name.FileFormat in the folder.
                Assert.Equal(new[] { "jpg", "jpg", "png" }, contents.Select(c => c.FileFormat).OrderBy(f => f));
                Assert.All(contents, c =>
                {
                    Assert.Equal(c.Name, c.OriginalFileName);
                    Assert.StartsWith("image/", c.FileContentType);
                    Assert.True(File.Exists(Path.Combine(folder, c.Name + "." + c.FileFormat)));
                });
            }
        }

        [Fact]
        public void GetStoreStatusReturnsAndStoresTheServersStatus()
        {
            using (var server = BackOffice.Start())
            using (var scope = IocContainer.Container.BeginLifetimeScope())
            {
                // The connector both returns Closed and writes it to the store row.
                server.SetStatus("store-key-1", 2);
                var store = BackOffice.AddStore(server.BaseAddress, "store-key-1");

                Assert.Equal(StoreOnlineStatus.Closed, WebConnector(scope, store.Id).GetStoreStatus());
                Assert.Equal(StoreOnlineStatus.Closed, StoredStatus(store.Id));
            }
        }

        [Fact]
        public void GetStoreStatusIsDisabledWhenTheServerIsDown()
        {
            // Not in a using block, because the test disposes the server halfway to make it
            // unreachable.
            var server = BackOffice.Start();
            var store = BackOffice.AddStore(server.BaseAddress, "store-key-1");
            using (var scope = IocContainer.Container.BeginLifetimeScope())
            {
                var connector = WebConnector(scope, store.Id);
                Assert.Equal(StoreOnlineStatus.UpAndRunning, connector.GetStoreStatus());
                server.Dispose();

                // Once the server is gone the call cannot reach it, and the connector returns and
                // stores Disabled instead of throwing.
                Assert.Equal(StoreOnlineStatus.Disabled, connector.GetStoreStatus());
                Assert.Equal(StoreOnlineStatus.Disabled, StoredStatus(store.Id));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PlaceOrderReturnsTheServersOrderId(bool web)
        {
            using (var server = BackOffice.Start())
            using (var scope = IocContainer.Container.BeginLifetimeScope())
            {
                var store = BackOffice.AddStore(server.BaseAddress, "store-key-1");

                // The server records each accepted order, so the body the connector sent can be
                // compared field by field.
                var result = Connector(scope, store, web).PlaceOrder(PizzaOrder());

                var taken = server.Orders.Single();
                Assert.Equal(taken.OrderId, result.OrderId);
                Assert.Equal("store-key-1", taken.Order.InterfaceKey);
                // The total is (price + extras) × quantity − discount + tax: (320000 + 45000) × 2
                // = 730000, minus 64000 and plus 57600 gives 723600, with discount and tax taken
                // as whole-line amounts, 2 × 32000 and 2 × 28800.
                Assert.Equal((320000 + 45000) * 2 - 64000 + 57600, taken.Order.TotalPrice);
                Assert.Equal(new[] { 1 }, taken.Order.OrderDetails.Single().Extras.Select(e => e.ExtraId));
            }
        }

        [Fact]
        public void PlaceOrderRefusedByTheServerReturnsMinusOneWithMessage()
        {
            using (var server = BackOffice.Start())
            using (var scope = IocContainer.Container.BeginLifetimeScope())
            {
                // With the store closed the server refuses the order; the connector gives OrderId
                // -1 and OrderFailed, and the server keeps nothing.
                server.SetStatus("store-key-1", 2);
                var store = BackOffice.AddStore(server.BaseAddress, "store-key-1");

                var result = WebConnector(scope, store.Id).PlaceOrder(PizzaOrder());

                Assert.Equal(-1, result.OrderId);
                Assert.Equal(OrderFailed, result.Message);
                Assert.Empty(server.Orders);
            }
        }

        private static Order PizzaOrder()
        {
            // Ware and Extra carry only the store-side ids the connector sends; these entities are
            // never saved.
            var line = new OrderDetail { Ware = new Ware { StoreWareId = "1001" }, Quantity = 2, Price = 320000, DiscountPrice = 64000, TaxPrice = 57600, TaxPercent = 9 };
            line.OrderDetailExtras.Add(new OrderDetailExtra { Extra = new Extra { StoreExtraId = 1 }, Price = 45000 });
            var order = new Order { FactureNo = 7, Mobile = "09120000000" };
            order.OrderDetails.Add(line);
            return order;
        }

        /// <summary>
        /// As the collector builds it: the factory from the container, the connector on the container.
        /// </summary>
        private static IConnector CollectorConnector(Store store)
        {
            // Create receives the store entity itself, so an unsaved change to its BaseAddress
            // reaches the new connector.
            using (var scope = IocContainer.Container.BeginLifetimeScope())
                return scope.Resolve<IConnectorFactory>().Create(store);
        }

        private static IConnector Connector(ILifetimeScope scope, Store store, bool web)
        {
            return web ? WebConnector(scope, store.Id) : CollectorConnector(store);
        }

        /// <summary>
        /// As the web program builds it (StoreJob): the factory from one scope's services.
        /// </summary>
        private static IConnector WebConnector(ILifetimeScope scope, int storeId)
        {
            // Every service comes from the caller's scope, so the connector uses that scope's
            // services until the test's using block ends.
            return new ConnectorFactory(scope.Resolve<IStoreService>(), scope.Resolve<IExtraService>(), scope.Resolve<ICategoryService>(),
                scope.Resolve<IContentFileService>(), scope.Resolve<IWareService>(), scope.Resolve<ISettingService>(),
                scope.Resolve<IOrderService>()).Create(storeId, true);
        }

        private static List<Category> Categories(int storeId)
        {
            // Include loads the wares and their extras now, because the context is disposed before
            // the tests read them.
            using (var context = ApplicationDbContext.Create())
                return context.Categories.Where(c => c.StoreId == storeId).Include(c => c.Wares.Select(w => w.Extras)).ToList();
        }

        private static Ware Ware(int storeId, string storeWareId)
        {
            using (var context = ApplicationDbContext.Create())
                return context.Wares.Single(w => w.StoreId == storeId && w.StoreWareId == storeWareId);
        }

        private static List<Extra> Extras(int storeId)
        {
            using (var context = ApplicationDbContext.Create())
                return context.Set<Extra>().Where(e => e.StoreId == storeId).ToList();
        }

        private static List<ContentFile> Contents(int storeId)
        {
            using (var context = ApplicationDbContext.Create())
                return context.Set<ContentFile>().Where(c => c.OwnerStoreId == storeId).ToList();
        }

        private static StoreOnlineStatus StoredStatus(int storeId)
        {
            // Read from the database so a test proves the connector stored the status, not only
            // returned it.
            using (var context = ApplicationDbContext.Create())
                return context.Stores.Single(s => s.Id == storeId).OnlineStatus;
        }
    }
}
