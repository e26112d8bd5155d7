using System;
using RalreVel.Kiosk.Core.Constants;

namespace RalreVel.Kiosk.Connector.Zennenex.Helpers
{
    public static class ContentTypeHelper
    {
        /// <summary>
        /// File format (extension without the dot) for a content type such as "image/png" or
        /// "image/jpeg; charset=x". Known image types map to their usual extension; any other
        /// type gives its subtype.
        /// </summary>
        public static string GetFileFormat(string contentType)
        {
            if (string.IsNullOrWhiteSpace(contentType))
            {
                throw new ArgumentException("Content type missing", nameof(contentType));
            }
            var mediaType = contentType.Split(';')[0].Trim().ToLowerInvariant();
            switch (mediaType)
            {
                case ContentTypes.Jpg:
                case "image/pjpeg":
                    return "jpg";
                case ContentTypes.Png:
                    return "png";
                case ContentTypes.Gif:
                    return "gif";
                case ContentTypes.Bmp:
                case "image/bmp":
                    return "bmp";
            }
            var slash = mediaType.IndexOf('/');
            if (slash < 0 || slash == mediaType.Length - 1)
            {
                throw new ArgumentException("Not a content type: " + contentType, nameof(contentType));
            }
            return mediaType.Substring(slash + 1);
        }
    }
}
