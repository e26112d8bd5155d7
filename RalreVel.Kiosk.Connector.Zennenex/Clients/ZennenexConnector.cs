/*
 * Connects a kiosk store to its remote ordering server over HTTP. It copies the server's menu into
 * local categories, wares and extras, downloads pending menu images, reads and stores the store's
 * online status, and posts orders. The two constructors decide how services are obtained. Injected
 * services are kept in fields for the object's whole life; with a container, each operation
 * resolves services in its own lifetime scope and disposes them when it ends. Menu sync creates
 * image records that have no OriginalFileName, and UpdateResources later downloads those files, so
 * new images appear only after UpdateResources runs following GetMenu. Most failures are logged
 * and swallowed, and a failed order is reported with OrderId -1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using RalreVel.Kiosk.Connector.Zennenex.Dtos;
using RalreVel.Kiosk.Connector.Zennenex.Helpers;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Domain.Resource;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.Exceptions;
using RalreVel.Kiosk.Core.Extensions;
using RalreVel.Kiosk.Core.Helpers;
using RalreVel.Kiosk.Services.Connector;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Menu;
using RalreVel.Kiosk.Services.Ordering;
using RalreVel.Kiosk.Services.Resource;
using RalreVel.Kiosk.Services.Store;
using log4net;
using Newtonsoft.Json;

namespace RalreVel.Kiosk.Connector.Zennenex.Clients
{
    public class ZennenexConnector : IZennenexConnector
    {
        /// <summary>
        /// Local id of the store, set in Init; it scopes every service query and is stamped on each
        /// new category, ware, extra and content file.
        /// </summary>
        private int _storeId;
        private readonly IContainer _container;
        private IStoreService _storeService;
        private IWareService _wareService;
        private IExtraService _extraService;
        private ICategoryService _categoryService;
        private IContentFileService _contentFileService;
        private ISettingService _settingService;
        private IOrderService _orderService;
        /// <summary>
        /// Created in Init with the store's BaseAddress, a 50 second timeout and a JSON Accept
        /// header; every URL constant below is relative to this address. It stays null if Init
        /// fails before creating it.
        /// </summary>
        private HttpClient _client;
        /// <summary>
        /// Identifies the store to the remote server: it fills the status and menu URL templates
        /// and is copied into every order DTO.
        /// </summary>
        private string _interfaceKey;

        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));

        /// <summary>
        /// For status and menu, {0} is filled with _interfaceKey; for images, it is filled with a
        /// content file's StoreContentId.
        /// </summary>
        private const string UrlGetStoreStatus = "api/v1/store/{0}/status";
        private const string UrlGetMenu = "api/v1/store/{0}/menu";
        private const string UrlGetImage = "api/v1/resource/image/{0}";

        private const string UrlPlaceOrder = "api/v1/order";

        /// <summary>
        /// Folder read from the settings service in Init; downloaded images are written here and
        /// removed images are deleted from here.
        /// </summary>
        private string _imagePath;

        /// <summary>
        /// True only when the injected-services constructor is used. Each branch on it uses either
        /// the service fields (true) or a fresh lifetime scope from _container (false).
        /// </summary>
        private readonly bool _isWeb;

        /// <summary>
        /// Container mode: services are resolved per operation, and Dispose also disposes this
        /// container.
        /// </summary>
        public ZennenexConnector(Store store, IContainer container)
        {
            _isWeb = false;
            _container = container;
            Init(store);
        }

        /// <summary>
        /// Injected mode: the given services are used for the object's whole life, and _container
        /// stays null, which the null-conditional scope creation in UpdateResources and SyncMenu
        /// relies on.
        /// </summary>
        public ZennenexConnector(Store store,
            IStoreService storeService,
            IExtraService extraService,
            ICategoryService categoryService,
            IContentFileService contentFileService,
            IWareService wareService,
            ISettingService settingService,
            IOrderService orderService)
        {
            _isWeb = true;
            _storeService = storeService;
            _extraService = extraService;
            _categoryService = categoryService;
            _contentFileService = contentFileService;
            _wareService = wareService;
            _settingService = settingService;
            _orderService = orderService;
            Init(store);
        }

        /// <summary>
        /// Every failure here, including a null store or an empty BaseAddress, is logged and
        /// swallowed, so the constructors always return. Store is assigned before the checks, so it
        /// is set even when the address is missing, but _client then stays null.
        /// </summary>
        private void Init(Store store)
        {
            Logger.Info("Init Store " + store?.Name);
            try
            {
                Store = store;
                if (store == null)
                {
                    throw new StoreException("Store is NULL");
                }
                if (string.IsNullOrEmpty(store.BaseAddress))
                {
                    throw new StoreAddressException("Store address missing");
                }
                _storeId = store.Id;
                _interfaceKey = store.InterfaceKey;
                _client = new HttpClient
                {
                    BaseAddress = new Uri(store.BaseAddress),
                    Timeout = TimeSpan.FromSeconds(50)
                };
                // The Accept list is cleared and then set, so every request asks for JSON only.
                _client.DefaultRequestHeaders.Accept.Clear();
                _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                if (_isWeb)
                {
                    // In injected mode the setting service is already held, so the path is read
                    // directly.
                    _imagePath = _settingService.KioskPhysicalImagePath;
                }
                else
                {
                    using (var scope = _container.BeginLifetimeScope())
                    {
                        // The resolved setting service is disposed as soon as the image path has
                        // been read.
                        using (_settingService = scope.Resolve<ISettingService>())
                        {
                            _imagePath = _settingService.KioskPhysicalImagePath;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Downloads, one after another, every store content file whose OriginalFileName is still
        /// null, which covers the image records added by HandleImageCategory and HandleImageWare.
        /// </summary>
        public void UpdateResources()
        {
            try
            {
                // With injected services there is no container: the fields keep those services,
                // and their owner disposes them.
                using (var scope = _container?.BeginLifetimeScope())
                {
                    // A using on a null resource is legal and disposes nothing. The assignment
                    // inside the conditional runs only when a scope exists.
                    using (scope == null ? null : _categoryService = scope.Resolve<ICategoryService>())
                    using (scope == null ? null : _contentFileService = scope.Resolve<IContentFileService>())
                    using (scope == null ? null : _wareService = scope.Resolve<IWareService>())
                    {
                        // The services are assigned to fields because RequestImage uses
                        // _contentFileService through the field. Resolved ones are disposed when
                        // this block ends.
                        foreach (var content in _contentFileService.GetStoreContentFiles(_storeId).Where(c => c.OriginalFileName == null))
                        {
                            // Wait blocks on each download, so they run one at a time and all
                            // finish before the resolved services are disposed at the end of the
                            // block.
                            RequestImage(content).Wait();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Fetches one image by its remote id, saves it to disk, and marks the record as
        /// downloaded. HTTP and other errors are only logged, so a failed image never stops the
        /// loop in UpdateResources.
        /// </summary>
        private async Task RequestImage(ContentFile content)
        {
            try
            {
                // StoreContentId holds the remote image id that was copied from the menu DTO when
                // the record was created.
                var response = await _client.GetAsync(string.Format(UrlGetImage, content.StoreContentId));

                if (response.IsSuccessStatusCode)
                {
                    // The response's Content-Type, as text, is mapped by ContentTypeHelper to the
                    // extension used in the file name; it is also stored on the record below.
                    var contentType = response.Content.Headers.ContentType.ToString();
                    var fileFormat = ContentTypeHelper.GetFileFormat(contentType);
                    // The bytes are decoded with System.Drawing and written to _imagePath as
                    // Name.extension, where Name is the GUID given when the record was created.
                    Image.FromStream(new MemoryStream(await response.Content.ReadAsByteArrayAsync())).Save(Path.Combine(_imagePath, content.Name + "." + fileFormat));

                    // Once OriginalFileName is set, the record no longer matches UpdateResources's
                    // filter, so it is not fetched again. A non-success response leaves it null,
                    // and it is retried on the next call.
                    content.OriginalFileName = content.Name;
                    content.FileFormat = fileFormat;
                    content.FileContentType = contentType;
                    _contentFileService.Update(content);
                    _contentFileService.SaveChanges();
                }
            }
            catch (HttpRequestException e)
            {
                Logger.Error("HttpRequestException occured in RequestImage: " + e.Message);
            }
            catch (Exception e)
            {
                Logger.Error("Exception occured in RequestImage: " + e.Message);
            }
        }

        /// <summary>
        /// Mirrors the remote menu into local data in a fixed order: extras, then each category
        /// with its image and wares, then removal of redundant categories, and last the store
        /// status. Any exception stops the sync and is logged here.
        /// </summary>
        private void SyncMenu()
        {
            try
            {
                // As in UpdateResources, injected services are used as they are.
                using (var scope = _container?.BeginLifetimeScope())
                {
                    using (scope == null ? null : _categoryService = scope.Resolve<ICategoryService>())
                    using (scope == null ? null : _extraService = scope.Resolve<IExtraService>())
                    using (scope == null ? null : _contentFileService = scope.Resolve<IContentFileService>())
                    using (scope == null ? null : _wareService = scope.Resolve<IWareService>())
                    {
                        // Each async step is waited on synchronously, so the whole sync runs on
                        // the calling thread.
                        var responseTask = _client.GetAsync(string.Format(UrlGetMenu, _interfaceKey));
                        responseTask.Wait();
                        var response = responseTask.Result;
                        // A non-success response or an empty body returns early, without touching
                        // local data or the store status.
                        if (!response.IsSuccessStatusCode)
                        {
                            return;
                        }
                        var resultTask = response.Content.ReadAsAsync<ResultDtoStoreMenu>();
                        resultTask.Wait();
                        var result = resultTask.Result;
                        if (result == null)
                        {
                            return;
                        }
                        // The category with remote Id 0 is dropped from the DTO before processing,
                        // so it is never mirrored locally.
                        var defaultCategoryDto = result.Categories.FirstOrDefault(c => c.Id == 0);
                        if (defaultCategoryDto != null)
                        {
                            result.Categories.Remove(defaultCategoryDto);
                        }
                        // Extras are stored first so that HandleWareExtras can find them through
                        // GetStoreExtras when wares are linked.
                        HandleExtras(result.Extras.ToList());
                        // Collects the local Category.Id of each category handled in this sync;
                        // GetRedundantCategories is queried against this list.
                        var wareCategoryIdList = new List<int>();
                        foreach (var onlineCategoryDto in result.Categories)
                        {
                            var category = HandleCategory(onlineCategoryDto);
                            wareCategoryIdList.Add(category.Id);
                        }
                        // The images of the categories reported as redundant are removed first,
                        // both records and files, and then the category rows are deleted.
                        var redundantCategories = _categoryService.GetRedundantCategories(_storeId, wareCategoryIdList).ToList();
                        RemoveCategoriesImages(redundantCategories.Select(c => c.Id).ToList());
                        if (redundantCategories.Count > 0)
                        {
                            _categoryService.DeleteRange(redundantCategories);

                            _categoryService.SaveChanges();
                        }

                        // Reached only when no exception escaped above, so UpAndRunning is stored
                        // only after a complete pass.
                        UpdateStoreStatus(StoreOnlineStatus.UpAndRunning);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("Exception in GetMenu: " + e.Message);
            }
        }

        /// <summary>
        /// Gives a category a new image record when the menu names an image it does not have yet.
        /// The record is added without a file; UpdateResources downloads the file later.
        /// </summary>
        private void HandleImageCategory(int categoryId, OnlineCategoryDto onlineCategoryDto)
        {
            try
            {
                int imageId;
                // ImageId is text. A null or non-numeric value fails TryParse and leaves the
                // category's images unchanged; for example, "42" passes and gives 42.
                if (!int.TryParse(onlineCategoryDto.ImageId, out imageId))
                {
                    return;
                }
                // If the category already has an image for this remote id, nothing is done, so
                // repeated syncs do not duplicate records.
                if (_contentFileService.GetCategoryImage(categoryId, imageId) != null)
                {
                    return;
                }
                // Old images are removed, records and files, before the new record is added, so a
                // category keeps at most the image from the latest sync.
                RemoveCategoryImages(categoryId);
                var contentFile = new ContentFile
                {
                    ContentType = ContentType.Picture,
                    ContentCategory = ContentCategory.MenuCategoryButton,
                    Name = Guid.NewGuid().ToString(),
                    WareCategoryId = categoryId,
                    StoreContentId = onlineCategoryDto.ImageId,
                    OwnerStoreId = _storeId
                };
                _contentFileService.Add(contentFile);
                _contentFileService.SaveChanges();
                onlineCategoryDto.ImageId = contentFile.Name;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Permanently deletes every image record of a category and any matching file on disk. A
        /// record that was never downloaded has no file, so File.Exists skips it.
        /// </summary>
        private void RemoveCategoryImages(int categoryId)
        {
            try
            {
                var images = _contentFileService.GetCategoryImages(categoryId);
                if (images != null && images.Any())
                {
                    foreach (var contentFile in images)
                    {
                        _contentFileService.DeletePermanent(contentFile);
                        var filePath = Path.Combine(_imagePath, contentFile.Name + "." + contentFile.FileFormat);
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    // One SaveChanges after the loop commits all the deletions together.
                    _contentFileService.SaveChanges();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Each call catches its own errors, so a failure on one category does not stop the others.
        /// </summary>
        private void RemoveCategoriesImages(List<int> categoryIds)
        {
            foreach (var id in categoryIds)
            {
                RemoveCategoryImages(id);
            }
        }

        /// <summary>
        /// Finds the local category by store and remote Id, or creates it and saves it at once. An
        /// existing one is updated only when its name differs or it is marked deleted, and that
        /// update also restores it by setting IsDeleted to null. On an exception, whatever category
        /// was loaded so far is returned, which may be null.
        /// </summary>
        private Category HandleCategory(OnlineCategoryDto onlineCategoryDto)
        {
            Category category = null;
            try
            {
                category = _categoryService.Get(_storeId, onlineCategoryDto.Id);
                if (category == null)
                {
                    category = new Category
                    {
                        StoreId = _storeId,
                        StoreCategoryId = onlineCategoryDto.Id.ToString(),
                        Name = onlineCategoryDto.Name
                    };
                    _categoryService.Add(category);
                    _categoryService.SaveChanges();
                }
                else
                {
                    if (category.Name != onlineCategoryDto.Name || category.IsDeleted == true)
                    {
                        category.Name = onlineCategoryDto.Name;
                        category.IsDeleted = null;
                        _categoryService.Update(category);
                        _categoryService.SaveChanges();
                    }
                }

                // category.Id is used here, after the category has been saved or loaded.
                HandleImageCategory(category.Id, onlineCategoryDto);
                HandleWares(onlineCategoryDto, category);
                return category;

            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                return category;
            }
        }

        /// <summary>
        /// Creates or updates each ware of the category, links it to the category and its extras,
        /// and then deletes the category's wares that the menu no longer lists.
        /// </summary>
        private void HandleWares(OnlineCategoryDto onlineCategoryDto, Category category)
        {
            try
            {
                var wareIdList = new List<int>();
                // A single query loads all the listed wares; each DTO is then matched in memory,
                // because StoreWareId holds the remote id as a string.
                var storeWares = _wareService.GetStoreWares(_storeId, onlineCategoryDto.Wares.Select(e => e.Id).ToList()).ToList();
                foreach (var wareDto in onlineCategoryDto.Wares)
                {
                    var ware = storeWares.FirstOrDefault(w => w.StoreWareId == wareDto.Id.ToString());
                    if (ware == null)
                    {
                        ware = new Ware
                        {
                            StoreId = _storeId,
                            StoreWareId = wareDto.Id.ToString(),
                            Price = wareDto.Price,
                            DiscountPrice = wareDto.DiscountPrice,
                            DiscountPercent = wareDto.DiscountPercent,
                            TaxPercent = wareDto.TaxPercent,
                            TaxPrice = CalculateTaxPrice(wareDto.TaxPercent, wareDto.Price),
                            DayOfWeek = (DayInWeek)wareDto.DayOfWeek,
                            Description = wareDto.Description,
                            Ingredients = wareDto.Ingredients,
                            Name = wareDto.Name
                        };
                        // A new ware is saved at once, before its Id is used for the image record
                        // and the category link.
                        _wareService.Add(ware);
                        _wareService.SaveChanges();
                    }
                    else if (CheckWare(ware, wareDto))
                    {
                        // When CheckWare returns true it has already copied the new values onto
                        // the ware, so only Update and save remain.
                        _wareService.Update(ware);
                        _wareService.SaveChanges();
                    }
                    HandleImageWare(ware.Id, wareDto);
                    wareIdList.Add(ware.Id);
                    // The link is added only when it is missing, so repeated syncs do not
                    // duplicate it.
                    if (!category.Wares.Contains(ware))
                    {
                        _categoryService.AddWare(category, ware);
                        _categoryService.SaveChanges();
                    }

                    HandleWareExtras(wareDto, ware);
                }
                // Example: the category holds wares 10, 11 and 12, and this sync saw 10 and 12, so
                // 11 is deleted from the ware service and removed from the category's collection.
                var waresToDelete = category.Wares.Where(w => !wareIdList.Contains(w.Id)).ToList();
                if (waresToDelete.Count > 0)
                {
                    _wareService.DeleteRange(waresToDelete);

                    category.Wares.DeleteRange(waresToDelete);
                }
                // Committed even when nothing was deleted, which also covers changes made through
                // the category service during the loop.
                _categoryService.SaveChanges();

            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Returns false and leaves the ware untouched when every compared field matches and the
        /// ware is not marked deleted. Otherwise it overwrites all fields, clears IsDeleted and
        /// returns true. TaxPrice is not compared, because it is recomputed from the compared Price
        /// and TaxPercent.
        /// </summary>
        private bool CheckWare(Ware ware, WareDto wareDto)
        {
            if (ware.Price == wareDto.Price
                && ware.DiscountPrice == wareDto.DiscountPrice
                && ware.DiscountPercent == wareDto.DiscountPercent
                && ware.TaxPercent == wareDto.TaxPercent
                && (int)ware.DayOfWeek == wareDto.DayOfWeek
                && ware.Description == wareDto.Description
                && ware.Ingredients == wareDto.Ingredients
                && ware.Name == wareDto.Name
                && ware.IsDeleted != true)
            {
                return false;
            }
            ware.Price = wareDto.Price;
            ware.DiscountPrice = wareDto.DiscountPrice;
            ware.DiscountPercent = wareDto.DiscountPercent;
            ware.TaxPercent = wareDto.TaxPercent;
            ware.TaxPrice = CalculateTaxPrice(wareDto.TaxPercent, wareDto.Price);
            ware.DayOfWeek = (DayInWeek)wareDto.DayOfWeek;
            ware.Description = wareDto.Description;
            ware.Ingredients = wareDto.Ingredients;
            ware.Name = wareDto.Name;
            ware.IsDeleted = null;
            return true;
        }

        /// <summary>
        /// Rounds down. Example: price 12345 and taxPercent 9 give 111105 / 100.0 = 1111.05, so the
        /// result is 1111.
        /// </summary>
        private int CalculateTaxPrice(int taxPercent, int price)
        {
            return (int) Math.Floor((price * taxPercent) / 100.0);
        }

        /// <summary>
        /// Makes the ware's extras match the ones the menu lists for it. Example: the ware links
        /// local extras 3 and 5, and the store returns 5 and 7 for the DTO's ids, so 7 is added and
        /// 3 is unlinked.
        /// </summary>
        private void HandleWareExtras(WareDto wareDto, Ware ware)
        {
            try
            {
                var wareExtrasIds = wareDto.WareExtras.ToList();
                var extras = _extraService.GetStoreExtras(_storeId, wareExtrasIds);
                // These are local Extra ids, the extras the store service found for the remote ids
                // in the DTO.
                var storeExtrasIds = extras.Select(e => e.Id);
                var existedWareExtras = ware.Extras
                    .Where(e => storeExtrasIds.Contains(e.Id))
                    .Select(e => e.Id)
                    .ToList();
                // The id sequence is turned into a list once, so later lookups do not enumerate
                // extras again.
                var extrasIds = storeExtrasIds as IList<int> ?? storeExtrasIds.ToList();
                var extraIdsToAdd = extrasIds.Where(e => !existedWareExtras.Contains(e)).ToList();
                // Each missing id is resolved to its Extra object from the loaded list and linked
                // to the ware.
                for (int i = 0; i < extraIdsToAdd.Count(); i++)
                {
                    var idToAdd = extraIdsToAdd[i];
                    ware.Extras.Add(extras.First(e => e.Id == idToAdd));
                }
                // Additions are saved before removals are computed, so the removal pass sees the
                // updated collection.
                _wareService.SaveChanges();

                var extrasToRemove = ware.Extras.Where(e => !extrasIds.Contains(e.Id)).ToList();
                if (extrasToRemove.Count > 0)
                {
                    // Only the links go: other wares may still use these extras.
                    ware.Extras.DeleteRange(extrasToRemove);
                    _wareService.SaveChanges();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Works like HandleImageCategory for a ware. The record is stored as MenuWareImage with
        /// WareId set, and UpdateResources downloads it later.
        /// </summary>
        private void HandleImageWare(int wareId, WareDto wareDto)
        {
            try
            {
                int imageId;
                if (!int.TryParse(wareDto.ImageId, out imageId))
                {
                    return;
                }
                if (_contentFileService.GetWareImage(wareId, imageId) != null)
                {
                    return;
                }
                // The ware's previous images are removed, records and files, before the new record
                // is added.
                RemoveWareImages(wareId);
                var contentFile = new ContentFile
                {
                    ContentType = ContentType.Picture,
                    ContentCategory = ContentCategory.MenuWareImage,
                    Name = Guid.NewGuid().ToString(),
                    WareId = wareId,
                    StoreContentId = wareDto.ImageId,
                    OwnerStoreId = _storeId
                };
                _contentFileService.Add(contentFile);
                _contentFileService.SaveChanges();
                wareDto.ImageId = contentFile.Name;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Works like RemoveCategoryImages but for one ware; files that were never downloaded are
        /// skipped.
        /// </summary>
        private void RemoveWareImages(int wareId)
        {
            try
            {
                var images = _contentFileService.GetWareImages(wareId);
                if (images != null && images.Any())
                {
                    foreach (var contentFile in images)
                    {
                        _contentFileService.DeletePermanent(contentFile);
                        var filePath = Path.Combine(_imagePath, contentFile.Name + "." + contentFile.FileFormat);
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    _contentFileService.SaveChanges();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        private static void CalculateDiscount(int price, int inDiscount, out int discountPrice, out int discountPercent)
        {
            discountPrice = 0;
            discountPercent = 0;
            if (inDiscount <= 100)
            {
                discountPercent = inDiscount;
                discountPrice = (int)Math.Floor((price * inDiscount) / 100.0);
            }
            else
            {
                discountPrice = inDiscount;
                discountPercent = (int)Math.Floor((inDiscount * 100.0) / price);
            }
        }

        /// <summary>
        /// Adds or updates local extras from the menu's extra list, matching each one by
        /// StoreExtraId against the remote id. A single SaveChanges at the end commits every add
        /// and update.
        /// </summary>
        private void HandleExtras(IReadOnlyList<WareExtraDto> extras)
        {
            try
            {
                var storeExtras = _extraService.GetStoreExtras(_storeId, extras.Select(e => e.Id).ToList()).ToList();
                for (int i = 0; i < extras.Count; i++)
                {
                    var current = extras[i];
                    var extraId = current.Id;
                    var storeCurrentExtra = storeExtras.FirstOrDefault(e => e.StoreExtraId == extraId);
                    if (storeCurrentExtra == null)
                    {
                        storeCurrentExtra = new Extra
                        {
                            Name = current.Name,
                            Price = current.Price,
                            StoreExtraId = current.Id,
                            StoreId = _storeId
                        };
                        _extraService.Add(storeCurrentExtra);
                    }
                    else if (storeCurrentExtra.Name != current.Name || storeCurrentExtra.Price != current.Price)
                    {
                        storeCurrentExtra.Name = current.Name;
                        storeCurrentExtra.Price = current.Price;
                        _extraService.Update(storeCurrentExtra);
                    }
                }
                _extraService.SaveChanges();
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                // The sync stops here, so the store is not marked as running without its extras.
                throw;
            }
        }

        /// <summary>
        /// Set in Init from the constructor argument; UpdateStoreStatus changes its OnlineStatus
        /// and saves it.
        /// </summary>
        public Store Store { get; private set; }
        /// <summary>
        /// Public entry for menu sync; SyncMenu catches its own errors, so this call does not throw
        /// them.
        /// </summary>
        public void GetMenu()
        {
            SyncMenu();
        }

        /// <summary>
        /// Blocks the caller until the status request has finished.
        /// </summary>
        public StoreOnlineStatus GetStoreStatus()
        {
            return GetStoreStatusAsync().Result;
        }

        /// <summary>
        /// Every failure path stores and returns status 0 (Disabled). A non-success response stores and
        /// returns Disabled directly. Otherwise, the remote Status number is cast straight to
        /// StoreOnlineStatus.
        /// </summary>
        private async Task<StoreOnlineStatus> GetStoreStatusAsync()
        {
            // Starts as Disabled, so each catch block only has to log before the shared update and
            // return at the end.
            var resultDto = new ResultDtoStoreStatus { Status = (int)StoreOnlineStatus.Disabled };
            var cts = new CancellationTokenSource();
            try
            {
                var response = _client.GetAsync(string.Format(UrlGetStoreStatus, _interfaceKey), cts.Token).Result;
                // The early return already stores Disabled, so the final update is not needed on
                // this path.
                if (response == null || !response.IsSuccessStatusCode)
                {
                    UpdateStoreStatus(StoreOnlineStatus.Disabled);
                    return StoreOnlineStatus.Disabled;
                }
                resultDto = await response.Content.ReadAsAsync<ResultDtoStoreStatus>(cts.Token);
            }
            catch (WebException)
            {
                resultDto.Status = (int)StoreOnlineStatus.Disabled;
                Logger.Error("WebException occured");
            }
            catch (TaskCanceledException)
            {
                resultDto.Status = (int)StoreOnlineStatus.Disabled;
                Logger.Error("TaskCanceledException occured");
            }
            catch (Exception e)
            {
                resultDto.Status = (int)StoreOnlineStatus.Disabled;
                Logger.Error("Default exception occured: " + e.Message);
            } 
            Task.WaitAll();
            // The status is saved before it is returned, so Store.OnlineStatus matches the return
            // value on every path.
            UpdateStoreStatus((StoreOnlineStatus)resultDto.Status);
            return (StoreOnlineStatus)resultDto.Status;
        }

        /// <summary>
        /// Blocks the caller until the order has been posted and the reply has been read.
        /// </summary>
        public OrderResult PlaceOrder(Order order)
        {
            return PlaceOrderAsync(order).Result;
        }

        /// <summary>
        /// Converts the order, adds locally computed totals and the interface key, posts it as
        /// JSON, and maps the reply to an OrderResult. Every failure, whether HTTP, server result
        /// or exception, gives OrderId -1 with the same fixed message.
        /// </summary>
        private async Task<OrderResult> PlaceOrderAsync(Order order)
        {
            var cancellationToken = new CancellationToken();
            try
            {
                int totalPrice;
                int totalTaxPrice;
                int totalDiscountPrice;
                // The converter builds the DTO, but the totals are computed separately by the
                // order service and copied onto it below.
                var orderDto = new ZennenexConverter().Convert(order);
                // Injected mode uses the held order service; otherwise one is resolved in a scope
                // that is disposed right after the totals are computed.
                if (_isWeb)
                    _orderService.GetOrderTotalPrices(order, out totalPrice, out totalTaxPrice, out totalDiscountPrice);
                else
                    using (var scope = _container.BeginLifetimeScope())
                        scope.Resolve<IOrderService>().GetOrderTotalPrices(order, out totalPrice, out totalTaxPrice, out totalDiscountPrice);
                orderDto.TotalPrice = totalPrice;
                orderDto.TotalDiscountPrice = totalDiscountPrice;
                orderDto.TotalTaxPrice = totalTaxPrice;
                orderDto.InterfaceKey = _interfaceKey;

                // The DTO is serialized with Newtonsoft.Json and sent as UTF-8 application/json to
                // the order endpoint.
                var content = new StringContent(JsonConvert.SerializeObject(orderDto), Encoding.UTF8, "application/json");

                var response = _client.PostAsync(UrlPlaceOrder, content, cancellationToken).Result;

                // Callers can detect failure by OrderId -1, because this path and every other
                // failure path return it.
                if (response == null || !response.IsSuccessStatusCode)
                {
                    Logger.Error(response == null ? "response is null" : "Response:" + response.StatusCode);
                    return new OrderResult { OrderId = -1, Message = "در هنگام ارسال سفارش خطایی رخ داده است." };
                }
                var result = await response.Content.ReadAsAsync<ResultDtoPlaceOrder>(cancellationToken);
                // A successful HTTP status is not enough; the body's ResultType must also equal
                // ResultType.Success.
                if (result.ResultType != (int)ResultType.Success)
                {
                    Logger.Error("Client Response:" + result.Message);
                    return new OrderResult { OrderId = -1, Message = "در هنگام ارسال سفارش خطایی رخ داده است." };
                }

                // On success the remote server's OrderId is returned with the message "Success".
                return new OrderResult { OrderId = result.OrderId, Message = "Success" };
            }
            catch (WebException e)
            {
                Logger.Error(e.Message, e);
                return new OrderResult { OrderId = -1, Message = "در هنگام ارسال سفارش خطایی رخ داده است." };
            }
            catch (TaskCanceledException e)
            {
                Logger.Error(e.Message, e);
                return new OrderResult { OrderId = -1, Message = "در هنگام ارسال سفارش خطایی رخ داده است." };
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                return new OrderResult { OrderId = -1, Message = "در هنگام ارسال سفارش خطایی رخ داده است." };
            }
        }
        
        /// <summary>
        /// Sets Store.OnlineStatus and saves it through the store service, which is the injected
        /// one or a fresh one resolved from the container. Errors are only logged, so the in-memory
        /// status can change even when saving fails.
        /// </summary>
        private void UpdateStoreStatus(StoreOnlineStatus status)
        {
            try
            {
                if(_isWeb)
                {
                    Store.OnlineStatus = status;
                    _storeService.Update(Store);
                    _storeService.SaveChanges();
                }
                else
                {
                    using (var scope = _container.BeginLifetimeScope())
                    {
                        _storeService = scope.Resolve<IStoreService>();
                        Store.OnlineStatus = status;
                        _storeService.Update(Store);
                        _storeService.SaveChanges();
                    }
                }

            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Disposes the container received by the container constructor, along with the category
        /// service field and the HTTP client; in injected mode _container is null and is skipped.
        /// </summary>
        public void Dispose()
        {
            _container?.Dispose();
            _categoryService?.Dispose();
            _client?.Dispose();
        }
    }
}
