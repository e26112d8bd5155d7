/*
 * Serves kiosk image files by resource name. The name is looked up through the content file
 * service, the file path is built from the configured image folder, and the file is streamed back
 * when it exists. Unknown names, non-picture types and missing files all return 404.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Http;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.Responses;
using RalreVel.Kiosk.Core.Settings;
using RalreVel.Kiosk.Services.Resource;
using log4net;

namespace RalreVel.Kiosk.WebServer.Api
{
    [RoutePrefix("api")]
    public class ResourceController : ApiController
    {
        private readonly IContentFileService _contentFileService;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));

        public ResourceController(IContentFileService contentFileService)
        {
            _contentFileService = contentFileService;
            
        }
        [HttpGet]
        [Route("resource/{name}", Name = "ResourceRoute")]
        public IHttpActionResult GetResource(string name)
        {
            try
            {
                var resource = _contentFileService.GetResource(name);
                if (resource == null)
                    return NotFound();

                var resourceUrl = ConfigManager.KioskImagePath;
                var fileName = "";

                // Only Picture resources are served; any other content type returns 404 even when
                // the record exists.
                switch (resource.ContentType)
                {
                    case ContentType.Picture:
                        // The path is the image folder plus name and format, e.g. name "logo" with
                        // format "png" becomes Path.Combine(folder, "logo.png").
                        fileName = Path.Combine(resourceUrl, resource.Name + "." + resource.FileFormat);
                        break;
                    default:
                        return NotFound();
                }

                var file = new FileInfo(fileName);
                // The file's existence is checked at request time, so a record without its file
                // gives 404, and the stored FileContentType is sent with the file.
                return file.Exists ? new ContentFileResult(file.FullName, resource.FileContentType) : NotFound();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
                return InternalServerError();
            }
        }
    }
}
