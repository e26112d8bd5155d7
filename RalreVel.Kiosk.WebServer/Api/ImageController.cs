/*
 * Returns the file path of the image for a content category. It looks up the category's content
 * file through the content file service and joins that file to the kiosk image folder read from
 * settings. When no file exists it falls back to the store default logo path, and after any
 * exception it logs and returns an empty string.
 */
using System;
using RalreVel.Kiosk.Core.Domain.Menu;
using log4net;
using System.Web;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Services.General;
using System.Web.Http;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.Settings;
using RalreVel.Kiosk.Services.Resource;

namespace RalreVel.Kiosk.WebServer.Api
{
    [RoutePrefix("api/image")]
    public class ImageController : ApiController
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));
        private readonly IContentFileService _contentFileService;
        private readonly string _repoPath;

        /// <summary>
        /// The image folder is read once per controller instance, which Web API creates per
        /// request.
        /// </summary>
        public ImageController(IContentFileService contentFileService, ISettingService settingService)
        {
            _contentFileService = contentFileService;
            _repoPath = settingService.KioskImagePath;
        }

        [Route("content/category/{category}")]
        public string GetImageByContentCategory(ContentCategory category)
        {
            try
            {
                // The found file's name and format are joined to the image folder below. For
                // example, folder C:\img, name logo and format png give C:\img\logo.png.
                var contentFile = _contentFileService.GetResourceByContentCategory(category);
                if (contentFile == null)
                {
                    // A category with no content file gets the default logo path rather than an
                    // empty string.
                    return General.StoreDefaultLogoImagePath;
                }

                // Joined as ResourceController joins it: the stored FileFormat has no leading dot.
                return _repoPath + "\\" + contentFile.Name + "." + contentFile.FileFormat;
            }
            catch (Exception exc)
            {
                Logger.Error(exc.Message, exc);
                // An empty string marks a failure, which the caller can tell apart from the
                // default logo case.
                return "";
            }
        }
    }
}
