/*
 * Fetches stored files whose location is a base path plus a subfolder chosen from
 * FileUploadHelper.getMediaType on the file name: "pdfs/", "excels/", "pptxs/", "docs/", "images/"
 * or, in one method, "others/". The file then travels one of four ways: by WebClient straight into
 * the current HTTP response as an attachment, by WebClient into an Image, or through S3Util into a
 * byte array or a file under the MediaFolder app setting. CombineAddress and EnsureInsideFolder
 * throw ArgumentException before any download when the file name would resolve outside its folder.
 */
using Core.Enums;
using Core.Util.AWSHelpers;
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mime;
using System.Web;

namespace Core.Util
{
    public class FileDownloadHelper
    {
        /// <summary>
        /// Both values default to empty strings, so concatenating PathPrefix never yields a null
        /// path.
        /// </summary>
        public class FileDownloadSettings
        {
            public string PathPrefix { get; set; }
            public string CompanyName { get; set; }
            public FileDownloadSettings()
            {
                PathPrefix = "";
                CompanyName = "";
            }
        }
        /// <summary>
        /// Path is joined by plain concatenation, so it should end with a separator: with path P,
        /// documentType "reports" and a Pdf media type, the address becomes P + "reports/pdfs/" +
        /// fileName. A non-null FolderName replaces the documentType segment.
        /// </summary>
        public static void DownloadFile(string documentType, string fileName, FileDownloadSettings _setting, string path, string originalFileName = null, string FolderName = null)
        {
            var response = HttpContext.Current.Response;

            if (FolderName != null)
            {
                path += FolderName + "/";
            }
            else
            {
                path = path + documentType + "/";
            }

            MediaTypes fileMediaType = FileUploadHelper.getMediaType(fileName);

            // Media types outside this chain add no subfolder and leave the response ContentType
            // unchanged.
            if (fileMediaType == MediaTypes.Pdf)
            {
                response.ContentType = "application/pdf";
                path = path + "pdfs/";
            }
            else if (fileMediaType == MediaTypes.Excel)
            {
                response.ContentType = "application/vnd.ms-excel";
                path = path + "excels/";
            }
            else if (fileMediaType == MediaTypes.PowerPoint)
            {
                response.ContentType = "application/x-mspowerpoint";
                path = path + "pptxs/";
            }
            else if (fileMediaType == MediaTypes.Doc)
            {
                response.ContentType = "application/octet-stream";
                path = path + "docs/";
            }
            else if (fileMediaType == MediaTypes.Image)
            {
                response.ContentType = "application/octet-stream";
                path = path + "images/";
            }

            // Inline false makes the header an attachment, so browsers save the file rather than
            // show it.
            var attachment = new ContentDisposition
            {
                FileName = Uri.EscapeDataString(fileName),
                Inline = false
            };

            byte[] fileData;

            using (var wc = new System.Net.WebClient())
            {
                string displayFileName = fileName;

                // The download happens before any header is added, so a failing fetch throws
                // without writing a partial response.
                fileData = wc.DownloadData(CombineAddress(path, fileName));
                if (originalFileName != null && originalFileName != string.Empty)
                {
                    displayFileName = originalFileName;
                }
                // The header carries the escaped stored name and, in the filename* form, the
                // escaped display name; that name is originalFileName when non-empty, otherwise
                // fileName.
                response.AddHeader("Content-Disposition", attachment.ToString() + ";filename*=UTF-8''" + Uri.EscapeDataString(displayFileName));
                response.BinaryWrite(fileData);
                response.Flush();
                // Response.End ends the request, so the caller cannot add anything to the response
                // after this method.
                response.End();
            }
        }

        /// <summary>
        /// Unlike the other methods, unknown media types fall into "others/"; the key passed to
        /// S3Util is PathPrefix + subfolder + fileName.
        /// </summary>
        public static byte[] DownloadFileToByteArray(string fileName, FileDownloadSettings _setting, string originalFileName = null)
        {
            string path = _setting.PathPrefix;

            MediaTypes fileMediaType = FileUploadHelper.getMediaType(fileName);

            if (fileMediaType == MediaTypes.Pdf)
            {
                path = path + "pdfs/";
            }
            else if (fileMediaType == MediaTypes.Excel)
            {
                path = path + "excels/";
            }
            else if (fileMediaType == MediaTypes.PowerPoint)
            {
                path = path + "pptxs/";
            }
            else if (fileMediaType == MediaTypes.Doc)
            {
                path = path + "docs/";
            }
            else if (fileMediaType == MediaTypes.Image)
            {
                path = path + "images/";
            }
            else
            {
                path = path + "others/";
            }

            S3Util s3utility = new S3Util();

            return s3utility.DownloadFileToByteArray(path + fileName);
        }

        /// <summary>
        /// Copies a stored file to MediaFolder under its own name; the target is checked by
        /// EnsureInsideFolder before S3Util writes anything.
        /// </summary>
        public static void DownloadFileToTemp(FileDownloadSettings _setting, string fileName)
        {

            string path = _setting.PathPrefix;

            MediaTypes fileMediaType = FileUploadHelper.getMediaType(fileName);

            if (fileMediaType == MediaTypes.Pdf)
            {
                path = path + "pdfs/";
            }
            else if (fileMediaType == MediaTypes.Excel)
            {
                path = path + "excels/";
            }
            else if (fileMediaType == MediaTypes.PowerPoint)
            {
                path = path + "pptxs/";
            }
            else if (fileMediaType == MediaTypes.Doc)
            {
                path = path + "docs/";
            }
            else if (fileMediaType == MediaTypes.Image)
            {
                path = path + "images/";
            }

            // Path.Combine adds no extra separator when the prefix already ends with "/".
            string filePath = Path.Combine(path, fileName);
            string mediaFolder = ConfigurationManager.AppSettings["MediaFolder"];
            string tempPath = Path.Combine(mediaFolder, fileName);
            EnsureInsideFolder(mediaFolder, tempPath);

            S3Util s3utility = new S3Util();
            s3utility.DownloadFile(filePath, tempPath);
        }


        /// <summary>
        /// Builds the address the same way as DownloadFile, minus the folder segment, and returns
        /// null if the image cannot be fetched or decoded.
        /// </summary>
        public static Image GetImageFromFile(string fileName, FileDownloadSettings _setting, string path, string originalFileName = null)
        {
            MediaTypes fileMediaType = FileUploadHelper.getMediaType(fileName);

            if (fileMediaType == MediaTypes.Pdf)
            {
                path = path + "pdfs/";
            }
            else if (fileMediaType == MediaTypes.Excel)
            {
                path = path + "excels/";
            }
            else if (fileMediaType == MediaTypes.PowerPoint)
            {
                path = path + "pptxs/";
            }
            else if (fileMediaType == MediaTypes.Doc)
            {
                path = path + "docs/";
            }
            else if (fileMediaType == MediaTypes.Image)
            {
                path = path + "images/";
            }

            return DownloadImage(CombineAddress(path, fileName));
        }

        /// <summary>
        /// Uses path as the full address, with no subfolder added.
        /// </summary>
        public static Image GetImageFromFile(FileDownloadSettings _setting, string path, string originalFileName = null)
        {  
            return DownloadImage(path);
        }


        /// <summary>
        /// The check runs only when both the base and the joined address parse as absolute URIs.
        /// Because the parsed target is normalized, a base ending "/docs/" joined with "../x"
        /// leaves the base, IsBaseOf is false, and it throws. Relative bases are returned
        /// unchecked.
        /// </summary>
        private static string CombineAddress(string basePath, string fileName)
        {
            string address = basePath + fileName;
            Uri baseUri, target;
            if (Uri.TryCreate(basePath, UriKind.Absolute, out baseUri)
                && Uri.TryCreate(address, UriKind.Absolute, out target)
                && !baseUri.IsBaseOf(target))
            {
                throw new ArgumentException("The file name resolves outside of its folder.", "fileName");
            }
            return address;
        }

        /// <summary>
        /// Both paths are resolved to full form; the trailing separator keeps a folder "media" from
        /// matching "media2\x". An empty folder stands for the current directory, and the prefix
        /// test ignores case.
        /// </summary>
        private static void EnsureInsideFolder(string folder, string filePath)
        {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? Path.Combine(".", filePath) : filePath);
            if (!fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The file name resolves outside of its folder.", "fileName");
            }
        }

        /// <summary>
        /// Every exception becomes null, so callers cannot tell a network failure from invalid
        /// image data.
        /// </summary>
        private static Image DownloadImage(string address)
        {
            try
            {
                using (var wc = new WebClient())
                {
                    // The image reads from its stream for as long as it lives, so the stream stays open.
                    MemoryStream ms = new MemoryStream(wc.DownloadData(address));
                    return Image.FromStream(ms);
                }
            }
            catch(Exception)
            {
                return null;
            }
        }
    }
}
