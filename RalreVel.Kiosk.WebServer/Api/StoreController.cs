/*
 * Serves the kiosk's store data over HTTP: the store list, store categories with their stores, a
 * store's menu, and a store's live status. Each action hands off to an injected service, then an
 * image helper rewrites image fields on the returned DTOs in place, so clients get full paths or a
 * fallback image. Status checks go through a connector created per request for the given store.
 * Every action logs any exception and answers with a bare 500, so error details never reach the
 * client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Core.Dtos.Menu;
using RalreVel.Kiosk.Core.Dtos.Store;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Responses;
using RalreVel.Kiosk.Core.Settings;
using RalreVel.Kiosk.Services.Menu;
using RalreVel.Kiosk.Services.Store;
using log4net;
using WebGrease.Css.Extensions;

namespace RalreVel.Kiosk.WebServer.Api
{
    [RoutePrefix("api")]
    public class StoreController : ApiController
    {
        private readonly IStoreCategoryService _storeCategoryService;
        private readonly IStoreService _storeService;
        private readonly ICategoryService _categoryService;
        private readonly IConnectorFactory _connectorFactory;

        /// <summary>
        /// Dependencies arrive by constructor injection, and the controller keeps no other instance
        /// state.
        /// </summary>
        public StoreController(IStoreCategoryService storeCategoryService, IStoreService storeService, ICategoryService categoryService, IConnectorFactory connectorFactory)
        {
            _storeCategoryService = storeCategoryService;
            _storeService = storeService;
            _categoryService = categoryService;
            _connectorFactory = connectorFactory;
        }

        [Route("store", Name = "StoreRoute")]
        public IHttpActionResult GetStores()
        {
            try
            {
                return Ok(_storeService.GetStoresViewModels());
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                return InternalServerError();
            }
        }

        [Route("store/category")]
        public IHttpActionResult GetStoresCategories()
        {
            try
            {
                // ToList materializes the categories so the helper can change and return the same
                // objects it walks.
                var response = _storeCategoryService.GetCategories().ToList();
                return Ok(AddStoreCategoryImages(response));
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                return InternalServerError();
            }
        }

        [Route("store/{storeId}/menu", Name = "MenuRoute")]
        public IHttpActionResult GetMenu(int storeId)
        {
            try
            {
                // The menu is materialized for the same reason, so image rewriting happens on the
                // objects that are serialized.
                var response = _categoryService.GetCategoriesDtos(storeId, true, true).ToList();
                return Ok(AddCategoryImages(response));
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                return InternalServerError();
            }
        }

        [Route("store/{storeId}/status")]
        public IHttpActionResult GetOnlineStatus(int storeId)
        {
            try
            {
                var connector = _connectorFactory.Create(storeId, true);
                var status = connector.GetStoreStatus();
                var store = _storeService.Get(storeId);
                // Any status other than UpAndRunning yields a 403 whose localized message includes
                // the store's name, taken from the store lookup above.
                if (status != StoreOnlineStatus.UpAndRunning) return new StoreResponse(HttpStatusCode.Forbidden, $"رستوران {store.Name} پاسخگو نمی باشد. لطفا به مهماندار اطلاع دهید.");
                // Only the healthy case returns 200, with the enum name sent as text.
                return Ok(new { status = status.ToString() });
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                return InternalServerError();
            }
        }

        private static IEnumerable<StoreCategoryDto> AddStoreCategoryImages(IReadOnlyCollection<StoreCategoryDto> categories)
        {
            // Distinct keeps a store object listed under several categories from being rewritten
            // twice, which would otherwise prepend the repository path again.
            var stores = categories.SelectMany(c => c.Stores).Distinct().ToList();
            stores.ForEach(s =>
            {
                var imagePath = General.ImagesRepoPath + s.Image;
                // With a null Image the path is ImagesRepoPath alone, so unless that maps to an
                // existing file, the store gets the default logo.
                if (!System.IO.File.Exists(System.Web.HttpContext.Current.Server.MapPath(imagePath))) imagePath = General.StoreDefaultLogoImagePath;
                s.Image = imagePath;
            });
            return categories;
        }

        private static IEnumerable<CategoryDto> AddCategoryImages(IReadOnlyCollection<CategoryDto> categories)
        {
            // Unlike store logos, category and ware images are not checked on disk. Only a null or
            // empty name switches to the no-food placeholder, and "x.jpg" becomes ImagesRepoPath +
            // "x.jpg".
            categories.ForEach(c =>
            {
                if (string.IsNullOrEmpty(c.Image)) c.Image = General.NoFoodImagePath;
                else c.Image = General.ImagesRepoPath + c.Image;
            });
            // Wares are deduplicated for the same reason as stores, so a ware listed under two
            // categories is prefixed only once.
            var wares = categories.SelectMany(c => c.Wares).Distinct().ToList();
            wares.ForEach(w =>
            {
                if (string.IsNullOrEmpty(w.Image)) w.Image = General.NoFoodImagePath;
                else w.Image = General.ImagesRepoPath + w.Image;
            });
            return categories;
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));
    }
}
