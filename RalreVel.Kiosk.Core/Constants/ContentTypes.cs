/*
 * Holds MIME type strings as compile-time constants, so each use is copied into the calling
 * assembly and a changed value only takes effect once every caller is rebuilt.
 */
namespace RalreVel.Kiosk.Core.Constants
{
    public static class ContentTypes
    {
        public const string Atom = "application/atom+xml";

        public const string Html = "text/html";

        public const string Gif = "image/gif";

        public const string Jpg = "image/jpeg";

        public const string Json = "application/json";

        public const string Png = "image/png";

        public const string Text = "text/plain";

        /// <summary>
        /// Bmp uses the nonstandard x-windows-bmp subtype, not image/bmp.
        /// </summary>
        public const string Bmp = "image/x-windows-bmp";

        public const string Xml = "application/xml";

        public const string XmlText = "text/xml";

        public const string Pdf = "application/pdf";

        public const string Zip = "application/zip";

        public const string Stream = "application/octet-stream";
    }
}
