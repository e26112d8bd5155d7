/*
 * Holds one uploaded file, bound by FineModelBinder, and writes its stream to disk through SaveAs.
 * FileFormat is worked out from FileName on each read.
 */
using System.ComponentModel.DataAnnotations;
using RalreVel.Kiosk.Core.Enums;
using System.IO;
using System.Web.Mvc;
using RalreVel.Kiosk.Core.Binders;

namespace RalreVel.Kiosk.Core.Domain.Resource
{
    [ModelBinder(typeof(FineModelBinder))]
    public class FineUpload
    {

        public string FileName { get; set; }

        /// <summary>
        /// Returns the text after the last dot, so "menu.png" gives "png". A name with no dot comes
        /// back whole, because LastIndexOf gives -1 and Substring(0) follows. A null FileName
        /// throws.
        /// </summary>
        public string FileFormat
        {
            get
            {
                var fileNameLastPointPos = this.FileName.LastIndexOf('.');
                return this.FileName.Substring(fileNameLastPointPos + 1);
            }
        }

        public Stream InputStream { get; set; }


        public ContentCategory Category { get; set; }

        public string ContentType { get; set; }

        public int StoreId { get; set; }


        /// <summary>
        /// Creates the target directory first when asked. Without overwrite, CreateNew throws
        /// IOException if the file exists. Copying starts at the stream's current position, and the
        /// input stream is left open.
        /// </summary>
        public void SaveAs(string destination, bool overwrite = false, bool autoCreateDirectory = true)
        {
            if(autoCreateDirectory)
            {
                var fi = new FileInfo(destination);
                fi.Directory?.Create();
            }

            using (var fs = new FileStream(destination, overwrite == false ? FileMode.CreateNew : FileMode.Create))
            {
                this.InputStream.CopyTo(fs);
            }
        }
    }
}
