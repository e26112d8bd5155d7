/*
 * Tests the store and menu services and routes, with the entities each test needs saved through
 * Site.Add in a single graph. The menu tests check which categories and wares are shown today, how
 * the discount changes the shown price and which image paths are given. Another menu test checks
 * that reading the menu leaves the stored prices alone. The other tests cover the status route
 * against a stub back office, the store lists and their logos, and the admin listing with its
 * filter, paging and logo path. The database is shared between tests, so each test gives its names
 * a prefix or picks out its rows by id.
 */
using System.Data.Entity;
using System.Linq;
using System.Net;
using Autofac;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Domain.Resource;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.Helpers;
using RalreVel.Kiosk.Data.Context;
using RalreVel.Kiosk.Services.Menu;
using RalreVel.Kiosk.Services.Store;
using Xunit;

namespace RalreVel.Kiosk.Tests.WebServer
{
    [Collection("Database")]
    public class StoreApiTests
    {
        public StoreApiTests(DatabaseFixture db)
        {
            Site.Start();
        }

        [Fact]
        public void MenuHoldsTodaysWaresAtTheDiscountedPriceWithImagePaths()
        {
            // The menu depends on today's weekday, so the test takes it from the same helper and
            // builds wares for today and for another day.
            var today = DateHelper.ToDayInWeek();
            var pizza = new Ware { Name = "pizza", Price = 1000, DiscountPrice = 150, Extras = { new Extra { Name = "cheese", Price = 200 } },
                Contents = { new ContentFile { Name = "pizza-img", FileFormat = "png", ContentCategory = ContentCategory.MenuWareImage } } };
            // The whole graph of categories, wares, extras and files is saved in one Add, and EF
            // gives each of them an id.
            var store = Site.Add(new Store
            {
                Name = "menu store",
                WareCategories =
                {
                    new Category { Name = "main", Contents = { new ContentFile { Name = "main-img", FileFormat = "png", ContentCategory = ContentCategory.MenuCategoryButton } },
                        Wares = { pizza, new Ware { Name = "today", Price = 5, DayOfWeek = today }, new Ware { Name = "gone", IsDeleted = true },
                            new Ware { Name = "other day", DayOfWeek = (DayInWeek)(((int)today + 1) % 7) } } },
                    new Category { Name = "empty" },
                    new Category { Name = "off today", Wares = { new Ware { Name = "y", DayOfWeek = (DayInWeek)(((int)today + 1) % 7) } } },
                    new Category { Name = "deleted", IsDeleted = true, Wares = { new Ware { Name = "x" } } },
                    new Category { Name = "drinks", Wares = { new Ware { Name = "tea", Price = 300 } } }
                }
            });

            var menu = Site.Get($"store/{store.Id}/menu").Json();

            // Only "drinks" and "main" are listed: "empty" has no wares, every ware of "off today"
            // is for another day, and "deleted" is deleted.
            Assert.Equal(new[] { "drinks", "main" }, menu.Select(c => (string)c["Name"]).OrderBy(n => n));
            var main = menu.Single(c => (string)c["Name"] == "main");
            // A category's image path is /images/repo/ followed by its file's name and format.
            Assert.Equal("/images/repo/main-img.png", (string)main["Image"]);
            // "main" keeps pizza and the ware for today; the deleted ware and the ware for another
            // day are left out.
            Assert.Equal(new[] { "pizza", "today" }, main["Wares"].Select(w => (string)w["Name"]).OrderBy(n => n));
            var ware = main["Wares"].Single(w => (string)w["Name"] == "pizza");
            // The shown price is the price less the discount: 1000 - 150 = 850, and the discount
            // itself is given too.
            Assert.Equal(new[] { 850, 150 }, new[] { (int)ware["Price"], (int)ware["DiscountPrice"] });
            Assert.Equal("/images/repo/pizza-img.png", (string)ware["Image"]);
            Assert.Equal("cheese", (string)ware["Extras"].Single()["Name"]);
            var drinks = menu.Single(c => (string)c["Name"] == "drinks");
            // With no stored file, both a category and a ware get /images/no-food.png.
            Assert.Equal(new[] { "/images/no-food.png", "/images/no-food.png" }, new[] { (string)drinks["Image"], (string)drinks["Wares"][0]["Image"] });
        }

        [Fact]
        public void MenuReadTwiceAndSavedKeepsTheStoredPricesAndWares()
        {
            var otherDay = (DayInWeek)(((int)DateHelper.ToDayInWeek() + 1) % 7);
            // The "other day" ware is left out of the menu and must still be stored afterwards.
            var store = Site.Add(new Store { Name = "twice store", WareCategories = { new Category { Name = "main",
                Wares = { new Ware { Name = "pizza", Price = 1000, DiscountPrice = 150 }, new Ware { Name = "other day", DayOfWeek = otherDay } } } } });
            using (var scope = Site.Request())
            {
                var categories = scope.Resolve<ICategoryService>();
                // The menu is read twice in one scope, so the second read sees the entities the
                // first read loaded and tracked.
                categories.GetCategoriesDtos(store.Id);
                // The second read still gives 1000 - 150 = 850 and not 850 - 150, so the first
                // read didn't change the loaded price.
                Assert.Equal(850, categories.GetCategoriesDtos(store.Id).Single().Wares.Single().Price);
                // Saving the scope would write back any change the reads made to the tracked
                // entities.
                categories.SaveChanges();
            }

            using (var context = ApplicationDbContext.Create())
            {
                // A new context reads the stored rows, and Include loads the wares with their
                // category.
                var wares = context.Categories.Include(c => c.Wares).Single(c => c.StoreId == store.Id).Wares;
                Assert.Equal(new[] { "other day", "pizza" }, wares.Select(w => w.Name).OrderBy(n => n));
                // The stored price is still 1000 after two reads and a save.
                Assert.Equal(1000, wares.Single(w => w.Name == "pizza").Price);
            }
        }

        [Fact]
        public void StatusIsTheBackOfficesAndForbiddenWithTheStoreNameWhenNotRunning()
        {
            using (var server = Site.BackOffice())
            {
                var store = Site.Add(new Store { Name = "status store", IsActive = true, BaseAddress = server.BaseAddress, InterfaceKey = "store-key-2" });
                var up = Site.Get($"store/{store.Id}/status");
                Assert.Equal(HttpStatusCode.OK, up.StatusCode);
                // While the back office reports the store as running, the route answers 200 with
                // the status name.
                Assert.Equal("UpAndRunning", (string)up.Json()["status"]);

                // From here the stub answers status 2 for this key, and the route answers 403.
                server.SetStatus("store-key-2", 2);
                var closed = Site.Get($"store/{store.Id}/status");
                Assert.Equal(HttpStatusCode.Forbidden, closed.StatusCode);
                // The 403 message names the store.
                Assert.Contains("status store", (string)closed.Json()["Message"]);
            }
        }

        [Fact]
        public void StoreListHoldsActiveUndeletedStoresWithTheirLogos()
        {
            var logo = Site.Add(new Store { Name = "list logo", IsActive = true,
                OwnedContents = { new ContentFile { Name = "list-logo", FileFormat = "png", ContentCategory = ContentCategory.StoreCategoryImage } } });
            var plain = Site.Add(new Store { Name = "list plain", IsActive = true });
            // IsActive is left unset here, so this store is inactive and must be left out of the
            // list.
            var off = Site.Add(new Store { Name = "list off" });
            var deleted = Site.Add(new Store { Name = "list deleted", IsActive = true, IsDeleted = true });
            using (var scope = Site.Request())
            {
                // The test expects a single store category to hold all of these stores.
                var stores = scope.Resolve<IStoreCategoryService>().GetCategories().Single().Stores.ToList();
                // The logo is the bare file name with its format and no folder.
                Assert.Equal("list-logo.png", stores.Single(s => s.Id == logo.Id).Image);
                // A store with no logo file has a null Image.
                Assert.Null(stores.Single(s => s.Id == plain.Id).Image);
                Assert.DoesNotContain(stores, s => s.Id == off.Id || s.Id == deleted.Id);
            }
        }

        [Fact]
        public void StoresRouteListsStoredStoresWithTheirCategoryName()
        {
            // The new store category is saved with the store in the same Add.
            var food = Site.Add(new Store { Name = "route food", Category = new StoreCategory { Name = "fast food" } });
            var plain = Site.Add(new Store { Name = "route plain", IsActive = true });

            // The store route lists stored stores whether they are active or not: "route food"
            // isn't active.
            var stores = Site.Get("store").Json();

            Assert.Equal("fast food", (string)stores.Single(s => (int)s["Id"] == food.Id)["CategoryName"]);
            Assert.Equal("route plain", (string)stores.Single(s => (int)s["Id"] == plain.Id)["Name"]);
        }

        [Fact]
        public void AdminStoreDtosAreFilteredByNamePagedByNameAndCarryTheLogoPath()
        {
            // Three stores share the "adm-" prefix, which the name filter matches; they are added
            // out of name order, so the paging has to sort them.
            Site.Add(new Store { Name = "adm-c" });
            Site.Add(new Store { Name = "adm-a", IsActive = true });
            Site.Add(new Store { Name = "adm-b", OwnedContents = { new ContentFile { Name = "b-logo", FileFormat = "jpg", ContentCategory = ContentCategory.StoreCategoryImage } } });
            using (var scope = Site.Request())
            {
                // With the arguments 2 and 1 a single store comes back, adm-b, the second of the
                // three names in order; the total counts every store that matches the filter.
                var page = scope.Resolve<IStoreService>().GetAdminStoreDtos(2, 1, "adm-", out var total, "/logos");
                Assert.Equal(3, total);
                var store = Assert.Single(page);
                // The logo path joins the given folder and name.format with a backslash; the
                // Software value is the one the service fills in.
                Assert.Equal(new[] { "adm-b", "/logos\\b-logo.jpg", "Zennenex" }, new[] { store.Name, store.LogoImage, store.Software });
            }
        }
    }
}
