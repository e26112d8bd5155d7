/*
 * Turns an upload request into a FineUpload: a multipart request gives its first file, and any
 * other request gives its whole body. Category and StoreId come from form or query values.
 */
using System;
using System.Web.Mvc;
using RalreVel.Kiosk.Core.Domain.Resource;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Core.Binders
{
    /// <summary>
    /// Builds a FineUpload from the request: the first posted file, or the raw body named by qqfile.
    /// </summary>
    public class FineModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var request = controllerContext.RequestContext.HttpContext.Request;
            // Only the first posted file is read; any more are ignored.
            var file = request.Files.Count > 0 ? request.Files[0] : null;

            // The parse result is not checked: a missing or unknown Category leaves the enum's
            // default.
            Enum.TryParse(request["Category"], out ContentCategory category);
            // StoreId is 0 when missing or not a number.
            int.TryParse(request["StoreId"], out var storeId);

            // Without a posted file the name comes from qqfile.
            return new FineUpload
            {
                FileName = file != null ? file.FileName : request["qqfile"],
                InputStream = file != null ? file.InputStream : request.InputStream,
                ContentType = file != null ? file.ContentType : request.ContentType,
                Category = category,
                StoreId = storeId
            };
        }
    }
}
