/*
 * Stores uploaded files in S3 and builds thumbnails, and also handles chunked uploads, folder
 * listings and deletions under the local DataLibFolder. Each upload reads the file extension and
 * checks it against the comma-separated extension lists in appSettings. That choice sets the media
 * type and the type folder (images/, excels/, pdfs/, pptxs/, docs/ or others/), and each SubPaths
 * key is inserted between that folder and a generated file name. For images, the file is first
 * turned upright from its orientation tag. Each SubPaths entry then gets either that image or a
 * resized copy made by CreateImageThumbFromFile. Chunked uploads need UploadChunks for each piece,
 * then ProcessChunks with the same uniqueIdentifier to join them into one file.
 */
using Core.Enums;
using Core.Util.AWSHelpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;


namespace Core.Util
{
    public class FileUploadHelper
    {
        /// <summary>
        /// Result record for one upload: the generated storage name, the caller's original name,
        /// the detected media type and the paths handed back to callers.
        /// </summary>
        public class UploadedFileInfo
        {
            public UploadedFileInfo()
            {
                DoRemove = false;
            }

            /// <summary>
            /// Name of the local file that ProcessChunks assembles chunks into inside
            /// DataLibFolder, so FileName must be set before ProcessChunks is called.
            /// </summary>
            public string TempFileName
            {
                get
                {
                    return "temp." + FileName;
                }
            }

            public string OriginalFileName
            {
                get
                {
                    return "original." + FileName;
                }
            }

            /// <summary>
            /// Generated name in the form random name, underscore, random number, underscore,
            /// day-month-year digits, dot, lower-cased extension; also used as the last segment of
            /// every S3 key.
            /// </summary>
            public string FileName { get; set; }

            public string ThumbPath { get; set; }

            public string ExcelPath { get; set; }

            public string FilePath { get; set; }

            public string PreviewPath { get; set; }

            /// <summary>
            /// Defaults to Other in both UploadFile overloads and changes only when the extension
            /// is found in one of the configured lists.
            /// </summary>
            public Core.Enums.MediaTypes MediaType { get; set; }

            /// <summary>
            /// Set to true only after every SubPaths transfer for the file has returned, so a
            /// thrown transfer leaves no entry marked Ok.
            /// </summary>
            public bool Ok { get; set; }

            public bool DoRemove { get; set; }

            public string OriginalName { get; set; }
        }

        /// <summary>
        /// Settings for one SubPaths entry; with no Point the image is stored as it is, otherwise
        /// it is resized to fit within Point.X by Point.Y.
        /// </summary>
        public class UploadConfiguration
        {
            /// <summary>
            /// X is the maximum width and Y the maximum height; a zero in either removes that
            /// limit, because the resize only checks a bound that is not zero.
            /// </summary>
            public Point? Point { get; set; }
            /// <summary>
            /// JPEG quality passed to the encoder; any value other than zero re-encodes the resized
            /// image as JPEG whatever the extension, and zero keeps the format taken from the file
            /// name.
            /// </summary>
            public long Compression { get; set; }
        }

        public class FileUploadSettings
        {
            public FileUploadSettings()
            {
                PathPrefix = "";
                // Keys are joined straight onto the type folder and file name, so each key needs
                // its own trailing slash, as in "thumbs/"; with an empty dictionary nothing is
                // uploaded or deleted.
                SubPaths = new Dictionary<string, UploadConfiguration>();
            }

            public Dictionary<string, UploadConfiguration> SubPaths { get; set; }
            /// <summary>
            /// Joined in front of each type folder with no separator added, so a non-empty prefix
            /// should end with a slash.
            /// </summary>
            public string PathPrefix { get; set; }
            public bool UploadToMainPath { get; set; }
            /// <summary>
            /// Sub-path placed between the type folder and file name when ThumbPath is built for an
            /// image result.
            /// </summary>
            public string ThumbPath { get; set; }
            public string UserId { get; set; }
        }

        /// <summary>
        /// Processes every posted file in order and returns one UploadedFileInfo per file; an
        /// exception on any file stops the loop, and files already transferred stay in S3.
        /// </summary>
        public static List<UploadedFileInfo> UploadFile(HttpFileCollectionBase _files, FileUploadSettings _settings)
        {
            var lst = new List<UploadedFileInfo>();

            // Seed is the sum of the current year, day of year, hour, minute, second and
            // millisecond; the random number only adds to the uniqueness of the name, alongside
            // Path.GetRandomFileName.
            var rnd = new Random(DateTime.Now.Year +
                DateTime.Now.DayOfYear +
                DateTime.Now.Hour +
                DateTime.Now.Minute +
                DateTime.Now.Second +
                DateTime.Now.Millisecond);

            S3Util _s3Util = new S3Util();

            for (int i = 0; i < _files.Count; i++)
            {
                var myfile = _files[i];
                var fileStream = myfile.InputStream;
                var fileName = myfile.FileName;

                var _fileInfo = new UploadedFileInfo();
                _fileInfo.MediaType = MediaTypes.Other;

                // Default for an extension found in no list; the lists are checked in order, so an
                // extension listed under two keys takes the first match.
                var folder = _settings.PathPrefix + "others/";
                // Takes the text after the last dot; a name with no dot yields the whole name as
                // the extension, which then usually falls through to others/.
                var ext = fileName.Split('.').Last().ToLower();
                // Each of these appSettings keys must be present, since Split runs on the value
                // directly, and entries are compared exactly, so spaces after commas prevent a
                // match.
                if (ConfigurationManager.AppSettings["imageExtensions"].Split(',').Contains(ext))
                {
                    folder = _settings.PathPrefix + "images/";
                    _fileInfo.MediaType = MediaTypes.Image;
                }
                else if (ConfigurationManager.AppSettings["excelExtensions"].Split(',').Contains(ext))
                {
                    folder = _settings.PathPrefix + "excels/";
                    _fileInfo.MediaType = MediaTypes.Excel;
                }
                else if (ConfigurationManager.AppSettings["pdfExtensions"].Split(',').Contains(ext))
                {
                    folder = _settings.PathPrefix + "pdfs/";
                    _fileInfo.MediaType = MediaTypes.Pdf;
                }
                else if (ConfigurationManager.AppSettings["powerpointExtensions"].Split(',').Contains(ext))
                {
                    folder = _settings.PathPrefix + "pptxs/";
                    _fileInfo.MediaType = MediaTypes.PowerPoint;
                }
                else if (ConfigurationManager.AppSettings["documentExtensions"].Split(',').Contains(ext))
                {
                    folder = _settings.PathPrefix + "docs/";
                    _fileInfo.MediaType = MediaTypes.Doc;
                }

                // Only the S3 keys get the media-test/ prefix in Development; the FilePath and
                // ThumbPath returned below are built from folder without it.
                var typeFolder = folder;
                if (ConfigurationManager.AppSettings["Environment"] == "Development")
                {
                    typeFolder = "media-test/" + folder;
                }

                // For example, a file named Photo.JPG gives a name ending in ".jpg", because the
                // extension has already been lower-cased.
                _fileInfo.FileName = Path.GetRandomFileName() + "_" + rnd.Next().ToString() + "_" + DateTime.Now.ToString("dMy") + "." + ext;
                _fileInfo.OriginalName = fileName;

                // Same list test as above, repeated so that only image extensions take the
                // orientation and thumbnail path.
                if (ConfigurationManager.AppSettings["imageExtensions"].Split(',').Contains(ext))
                {
                    var img_format = getImageFormat(fileName);
                    // The rotated image is re-encoded into a new MemoryStream at position 0, and
                    // that stream, not the request stream, feeds every image sub-path.
                    var stream = ChangeOrientation(fileStream, img_format);

                    // Every SubPaths entry is handled, including "thumbs/", each under its own key
                    // with the same file name.
                    _settings.SubPaths.ToList().ForEach(p =>
                    {
                        // An entry with no size limit uploads the full, rotated image.
                        if (!p.Value.Point.HasValue)
                        {
                            _s3Util.TransferFile(stream, typeFolder + p.Key + _fileInfo.FileName);
                        }
                        else
                        {
                            // Resizes to fit within X by Y, re-encoding as JPEG when Compression
                            // is not zero, and uploads the result under this entry's key.
                            var thumb_stream = CreateImageThumbFromFile(stream, img_format, p.Value.Point.Value.X, p.Value.Point.Value.Y, p.Value.Compression);
                            _s3Util.TransferFile(thumb_stream, typeFolder + p.Key + _fileInfo.FileName);
                        }
                    });

                    // The public URL is MediaDomain, then the type folder, then
                    // settings.ThumbPath, then the file name; FilePath is given the same value.
                    _fileInfo.ThumbPath = ConfigurationManager.AppSettings["MediaDomain"] + folder + _settings.ThumbPath + _fileInfo.FileName;
                    _fileInfo.FilePath = _fileInfo.ThumbPath;
                }
                else
                {
                    // Non-image files skip the "thumbs/" key and send the original request stream
                    // to every other key.
                    _settings.SubPaths.Where(p => p.Key != "thumbs/").ToList().ForEach(p =>
                    {
                        _s3Util.TransferFile(fileStream, typeFolder + p.Key + _fileInfo.FileName);
                    });

                    // Unlike the image case, this path is relative, with no MediaDomain in front.
                    _fileInfo.FilePath = folder + _fileInfo.FileName;
                    // Placeholder image for files that have no thumbnail, given as a physical
                    // server path through MapPath.
                    _fileInfo.ThumbPath = HttpContext.Current.Server.MapPath("~/Content/images/none.jpg");
                }

                _fileInfo.Ok = true;
                lst.Add(_fileInfo);
            }

            return lst;

        }

        /// <summary>
        /// Resizes an image file on disk to fit within width by height while keeping its aspect
        /// ratio, and writes the result to path; a zero limit is ignored and an image already
        /// inside the limits keeps its size.
        /// </summary>
        public static void CreateImageThumbFromFile(string filename, int width, int height, string path, long compression)
        {
            using (var img = System.Drawing.Image.FromFile(filename))
            {
                var oldwidth = img.Width;
                var oldheight = img.Height;

                //Setup
                float hpercent = 0;
                float wpercent = 0;
                int newwidth = img.Width;
                int newheight = img.Height;

                //If the image exeeds the maxwidth, continiue
                if (oldwidth > width && width != 0)
                {
                    //Calculate new size by percent
                    newwidth = width;
                    // For example, with a 1600x1200 image and a width limit of 400, hpercent is 75
                    // and newheight becomes 1200 - 900 = 300.
                    hpercent = ((oldwidth - width) / (float)oldwidth) * 100;
                    newheight = (int)(oldheight - ((hpercent * oldheight) / 100));
                }

                //If the image exeeds the maxheight, continiue
                if (newheight > height && height != 0)
                {
                    //Calculatenew size by percent
                    wpercent = ((oldheight - height) / (float)oldheight) * 100;
                    // Continuing the example with a height limit of 200: wpercent is about 83.33,
                    // newheight becomes 200 and newwidth becomes (int)(1600 - 1333.33) = 266, so
                    // the result is 266x200.
                    newheight = height;
                    newwidth = (int)(oldwidth - ((wpercent * oldwidth) / 100));
                }

                //Create the new bitmap
                using (var resizedBitmap = new System.Drawing.Bitmap(newwidth, newheight, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                {
                    // A JPEG without resolution units reads as 0 dpi under libgdiplus, which
                    // SetResolution refuses; the bitmap then keeps its own.
                    if (img.HorizontalResolution > 0 && img.VerticalResolution > 0)
                    {
                        resizedBitmap.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                    }


                    //Create the new graphics object
                    using (var g = System.Drawing.Graphics.FromImage(resizedBitmap))
                    {
                        // Clearing to transparent on a 32bpp ARGB bitmap keeps transparent areas
                        // transparent in formats that support them.
                        g.Clear(Color.Transparent);
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                        // Draw the old image into the new bitmap on the graphics object
                        g.DrawImage(img, new System.Drawing.Rectangle(0, 0, newwidth, newheight),
                            new System.Drawing.Rectangle(0, 0, oldwidth, oldheight), GraphicsUnit.Pixel);

                        // A non-zero compression always saves through the JPEG encoder with that
                        // quality, even when path names another format; zero lets Save choose the
                        // format.
                        if (compression != 0)
                        {
                            //Add the compression
                            var jpgEncoder = ImageCodecInfo.GetImageEncoders().FirstOrDefault(t => t.MimeType == "image/jpeg");
                            var encoder = new EncoderParameters();
                            encoder.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, compression);
                            resizedBitmap.Save(path, jpgEncoder, encoder);
                        }
                        else
                        {
                            //Save the bitmap
                            resizedBitmap.Save(path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the whole request body as one chunk file named chunkNumber inside a folder named
        /// "temp." plus uniqueIdentifier under DataLibFolder, replacing any chunk already saved
        /// under that number.
        /// </summary>
        public static void UploadChunks(HttpContextBase _context, UploadedFileInfo _fileInfo, string uniqueIdentifier, string chunkNumber)
        {
            var imageName = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"] + "temp." + uniqueIdentifier + "/" + chunkNumber);

            var baseFolder = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"]);
            var chunkFolder = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"] + "temp." + uniqueIdentifier);
            // The chunk folder must lie strictly below DataLibFolder, and the chunk file strictly
            // below the chunk folder; this stops a uniqueIdentifier or chunkNumber containing ".."
            // from writing elsewhere.
            if (!IsInsideFolder(chunkFolder, baseFolder, false) || !IsInsideFolder(imageName, chunkFolder, false))
            {
                throw new ArgumentException("Invalid chunk location.");
            }

            // Created on the first chunk; later chunks find the folder already there.
            if (!Directory.Exists(HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"] + "temp." + uniqueIdentifier)))
            {
                Directory.CreateDirectory(HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"] + "temp." + uniqueIdentifier));
            }

            using (FileStream fs = System.IO.File.Create(imageName))
            {
                _context.Request.InputStream.CopyTo(fs);
            }
        }

        /// <summary>
        /// Joins every chunk in the folder for uniqueIdentifier, in numeric order, into
        /// DataLibFolder plus TempFileName, deleting each chunk after it is copied and then the
        /// folder itself.
        /// </summary>
        public static void ProcessChunks(string uniqueIdentifier, UploadedFileInfo _fileInfo)
        {
            var imageName = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"] + _fileInfo.TempFileName);

            var baseFolder = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"]);
            var chunkFolder = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"] + "temp." + uniqueIdentifier);
            // Only the chunk folder is checked here, and it must lie strictly below DataLibFolder.
            if (!IsInsideFolder(chunkFolder, baseFolder, false))
            {
                throw new ArgumentException("Invalid chunk location.");
            }

            // Chunk names are parsed as integers, so chunks 1, 2 and 10 are joined in that order
            // rather than 1, 10, 2; a chunk name that is not a number makes int.Parse throw before
            // any file is joined.
            foreach (var f in Directory.GetFiles(HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"] + "temp." + uniqueIdentifier)).OrderBy(f => int.Parse(f.Split(Path.DirectorySeparatorChar).Last())).ToList())
            {
                // The first chunk creates the target file; if a file with that name already
                // exists, every chunk is appended to it.
                if (!System.IO.File.Exists(imageName))
                {
                    using (var DestinationFs = System.IO.File.Create(imageName))
                    {
                        using (var sourceFs = System.IO.File.OpenRead(f))
                        {
                            sourceFs.CopyTo(DestinationFs);
                        }
                    }
                }
                else
                {
                    using (var DestinationFs = File.Open(imageName, FileMode.Append))
                    {
                        using (var sourceFs = File.OpenRead(f))
                        {
                            sourceFs.CopyTo(DestinationFs);
                        }
                    }
                }
                // Each chunk is removed right after its bytes are copied, so a failure partway
                // through leaves only the chunks not yet joined.
                System.IO.File.Delete(f);
            }

            // Looks for the chunk folder by comparing the last path segment of each folder in
            // DataLibFolder, then deletes it recursively.
            foreach (var _dir in Directory.GetDirectories(HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"])))
            {
                var _path = _dir.Split(Path.DirectorySeparatorChar);
                if (_path[_path.Length - 1] == "temp." + uniqueIdentifier)
                {
                    Directory.Delete(_dir, true);
                }
            }
        }

        /// <summary>
        /// Builds the HTML list that jQuery File Tree expects for one folder level, listing
        /// subfolders first and then files.
        /// </summary>
        public static StringBuilder GetMediaFileList(string dir)
        {
            string rel_path = "";
            // "Initiate" stands for the DataLibFolder root, and rel_path stays empty so the rel
            // values are just names.
            if (dir == "Initiate")
            {
                dir = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"]);
            }
            else
            {
                rel_path = dir;
                dir = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"] + "/" + dir);
                // allowSame is true here, so a relative path that resolves to the root itself is
                // accepted, while one that resolves outside it throws.
                if (!IsInsideFolder(dir, HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"]), true))
                {
                    throw new ArgumentException("Invalid folder.");
                }

            }
            DirectoryInfo di = new DirectoryInfo(dir);
            StringBuilder s = new StringBuilder();
            s.Append("<ul class=\"jqueryFileTree\" style=\"display: none;\">\n");
            // A folder's rel value ends with "/", so the tree can send it back as dir to open the
            // next level.
            foreach (var d in di.GetDirectories())
            {
                s.Append("\t<li class=\"directory collapsed\"><a href=\"#\" rel=\"" + rel_path + d.Name + "/\">"
                            + d.Name + "</a></li>\n");
            }
            foreach (var f in di.GetFiles())
            {
                var ext = "";
                // Extension includes its dot, so a file name ending in a bare dot, or with no
                // extension, gets an empty ext class.
                if (f.Extension.Length > 1)
                {
                    ext = f.Extension.Substring(1).ToLower();
                }
                s.Append("\t<li class=\"file ext_" + ext + "\"><a href=\"#\" rel=\"" + rel_path + f.Name
                            + "\">" + f.Name + "</a></li>\n");

            }
            s.Append("</ul>");
            return s;
        }

        /// <summary>
        /// Deletes the file at the given virtual path after mapping it to a physical path, and does
        /// nothing when no file exists there.
        /// </summary>
        public static void DeletFile(string path)
        {
            try
            {
                if (File.Exists(HttpContext.Current.Server.MapPath(path)))
                {
                    File.Delete(HttpContext.Current.Server.MapPath(path));
                }
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Turns an image upright from its orientation property and writes it to the file at _path.
        /// </summary>
        public static void ChangeOrientation(System.IO.Stream _fileStream, string _path)
        {
            using (var img = System.Drawing.Image.FromStream(_fileStream))
            {
                foreach (var prop in img.PropertyItems)
                {
                    // The first matching property with value 6, 8 or 3 rotates the image by 90,
                    // 270 or 180 degrees and ends the loop; any other value leaves the image as it
                    // is and the scan goes on.
                    if (prop.Id == 0x0112 || prop.Id == 5029 || prop.Id == 274)
                    {
                        int orientation = prop.Value[0];
                        if (orientation == 6)
                        {
                            img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            break;
                        }
                        else if (orientation == 8)
                        {
                            img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            break;
                        }
                        else if (orientation == 3)
                        {
                            img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            break;
                        }
                    }
                }

                // The rotated image is copied into a new Bitmap before saving, and Save is given
                // only the file path.
                using (var mybitmap = new Bitmap(img))
                {
                    mybitmap.Save(_path);
                }
            }
        }

        /// <summary>
        /// Applies the same extension lists, in the same order, as the uploads to map a file name
        /// to a media type, returning Other when no list matches.
        /// </summary>
        public static Core.Enums.MediaTypes getMediaType(string filename)
        {
            var mt = Core.Enums.MediaTypes.Other;
            var ext = filename.Split('.').Last().ToLower();
            if (ConfigurationManager.AppSettings["imageExtensions"].Split(',').Contains(ext))
            {
                mt = Core.Enums.MediaTypes.Image;
            }
            else if (ConfigurationManager.AppSettings["excelExtensions"].Split(',').Contains(ext))
            {
                mt = Core.Enums.MediaTypes.Excel;
            }
            else if (ConfigurationManager.AppSettings["pdfExtensions"].Split(',').Contains(ext))
            {
                mt = Core.Enums.MediaTypes.Pdf;
            }
            else if (ConfigurationManager.AppSettings["powerpointExtensions"].Split(',').Contains(ext))
            {
                mt = Core.Enums.MediaTypes.PowerPoint;
            }
            else if (ConfigurationManager.AppSettings["documentExtensions"].Split(',').Contains(ext))
            {
                mt = Core.Enums.MediaTypes.Doc;
            }

            return mt;
        }

        /// <summary>
        /// Single-stream version of the upload that returns one UploadedFileInfo; unlike the
        /// multi-file version it adds no media-test/ prefix and does not skip the "thumbs/" key for
        /// non-image files.
        /// </summary>
        public static UploadedFileInfo UploadFile(System.IO.Stream fileStream, FileUploadSettings _settings, string fileName)
        {

            var rnd = new Random(DateTime.Now.Year +
                DateTime.Now.DayOfYear +
                DateTime.Now.Hour +
                DateTime.Now.Minute +
                DateTime.Now.Second +
                DateTime.Now.Millisecond);

            UploadedFileInfo tempFileInfo = new UploadedFileInfo();
            S3Util _s3Util = new S3Util();
            tempFileInfo.MediaType = MediaTypes.Other;

            // Here one variable serves as both the S3 key folder and the folder in the returned
            // paths.
            var typeFolder = _settings.PathPrefix + "others/";
            var ext = fileName.Split('.').Last().ToLower();
            if (ConfigurationManager.AppSettings["imageExtensions"].Split(',').Contains(ext))
            {
                typeFolder = _settings.PathPrefix + "images/";
                tempFileInfo.MediaType = MediaTypes.Image;
            }
            else if (ConfigurationManager.AppSettings["excelExtensions"].Split(',').Contains(ext))
            {
                typeFolder = _settings.PathPrefix + "excels/";
                tempFileInfo.MediaType = MediaTypes.Excel;
            }
            else if (ConfigurationManager.AppSettings["pdfExtensions"].Split(',').Contains(ext))
            {
                typeFolder = _settings.PathPrefix + "pdfs/";
                tempFileInfo.MediaType = MediaTypes.Pdf;
            }
            else if (ConfigurationManager.AppSettings["powerpointExtensions"].Split(',').Contains(ext))
            {
                typeFolder = _settings.PathPrefix + "pptxs/";
                tempFileInfo.MediaType = MediaTypes.PowerPoint;
            }
            else if (ConfigurationManager.AppSettings["documentExtensions"].Split(',').Contains(ext))
            {
                typeFolder = _settings.PathPrefix + "docs/";
                tempFileInfo.MediaType = MediaTypes.Doc;
            }


            // Built the same way as in the multi-file upload: random name, random number,
            // day-month-year digits and the lower-cased extension.
            tempFileInfo.FileName = Path.GetRandomFileName() + "_" + rnd.Next().ToString() + "_" + DateTime.Now.ToString("dMy") + "." + ext;
            tempFileInfo.OriginalName = fileName;

            if (ConfigurationManager.AppSettings["imageExtensions"].Split(',').Contains(ext))
            {
                var img_format = getImageFormat(fileName);
                // Images are turned upright and re-encoded into a MemoryStream at position 0
                // before the per-sub-path uploads.
                var stream = ChangeOrientation(fileStream, img_format);

                // Entries with a Point are resized and possibly re-encoded as JPEG; entries
                // without one get the rotated image unchanged.
                _settings.SubPaths.ToList().ForEach(p =>
                {
                    if (!p.Value.Point.HasValue)
                    {
                        _s3Util.TransferFile(stream, typeFolder + p.Key + tempFileInfo.FileName);
                    }
                    else
                    {
                        var thumb_stream = CreateImageThumbFromFile(stream, img_format, p.Value.Point.Value.X, p.Value.Point.Value.Y, p.Value.Compression);
                        _s3Util.TransferFile(thumb_stream, typeFolder + p.Key + tempFileInfo.FileName);
                    }

                });
                // The result is relative, with no MediaDomain, and FilePath is not assigned for
                // images in this overload, so it stays null.
                tempFileInfo.ThumbPath = typeFolder + _settings.ThumbPath + tempFileInfo.FileName;

            }
            else
            {
                // Every SubPaths key, "thumbs/" included, receives the unmodified input stream.
                _settings.SubPaths.ToList().ForEach(p =>
                {
                    _s3Util.TransferFile(fileStream, typeFolder + p.Key + tempFileInfo.FileName);
                });

                tempFileInfo.FilePath = typeFolder + tempFileInfo.FileName;
                tempFileInfo.ThumbPath = HttpContext.Current.Server.MapPath("~/Content/images/none.jpg");

            }

            tempFileInfo.Ok = true;
            return tempFileInfo;
        }

        /// <summary>
        /// Stream version of the orientation step: it applies the same rotation rules and returns
        /// the result encoded in imageFormat in a new MemoryStream that the caller owns.
        /// </summary>
        public static MemoryStream ChangeOrientation(System.IO.Stream _fileStream, ImageFormat imageFormat)
        {
            using (var img = System.Drawing.Image.FromStream(_fileStream))
            {
                foreach (var prop in img.PropertyItems)
                {
                    if (prop.Id == 0x0112 || prop.Id == 5029 || prop.Id == 274)
                    {
                        int orientation = prop.Value[0];
                        if (orientation == 6)
                        {
                            img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            break;
                        }
                        else if (orientation == 8)
                        {
                            img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            break;
                        }
                        else if (orientation == 3)
                        {
                            img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            break;
                        }
                    }
                }

                using (var mybitmap = new Bitmap(img))
                {
                    var stream = new MemoryStream();
                    mybitmap.Save(stream, imageFormat);
                    // Rewound so the next reader starts at the first byte instead of the end the
                    // encoder left it at.
                    stream.Position = 0;
                    return stream;
                }
            }
        }

        /// <summary>
        /// Stream version of the resize: it fits the image within width by height, treating a zero
        /// limit as no limit, and encodes the result into a new MemoryStream that the caller owns.
        /// </summary>
        public static MemoryStream CreateImageThumbFromFile(System.IO.Stream _fileStream, ImageFormat imageFormat, int width, int height, long compression)
        {

            using (var img = System.Drawing.Image.FromStream(_fileStream))
            {
                var oldwidth = img.Width;
                var oldheight = img.Height;

                //Setup
                float hpercent = 0;
                float wpercent = 0;
                int newwidth = img.Width;
                int newheight = img.Height;

                //If the image exeeds the maxwidth, continiue
                if (oldwidth > width && width != 0)
                {
                    //Calculate new size by percent
                    newwidth = width;
                    // For example, a 800x1000 image with limits 400 by 300 first becomes 400x500,
                    // since hpercent is 50.
                    hpercent = ((oldwidth - width) / (float)oldwidth) * 100;
                    newheight = (int)(oldheight - ((hpercent * oldheight) / 100));
                }

                //If the image exeeds the maxheight, continiue
                if (newheight > height && height != 0)
                {
                    //Calculatenew size by percent
                    wpercent = ((oldheight - height) / (float)oldheight) * 100;
                    // The height is still over its limit, so wpercent is 70, giving 240x300; the
                    // width is always recomputed from the original size, so the aspect ratio
                    // holds.
                    newheight = height;
                    newwidth = (int)(oldwidth - ((wpercent * oldwidth) / 100));
                }

                //Create the new bitmap
                using (var resizedBitmap = new System.Drawing.Bitmap(newwidth, newheight, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                {
                    // A JPEG without resolution units reads as 0 dpi under libgdiplus, which
                    // SetResolution refuses; the bitmap then keeps its own.
                    if (img.HorizontalResolution > 0 && img.VerticalResolution > 0)
                    {
                        resizedBitmap.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                    }


                    //Create the new graphics object
                    using (var g = System.Drawing.Graphics.FromImage(resizedBitmap))
                    {
                        g.Clear(Color.Transparent);
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                        // Draw the old image into the new bitmap on the graphics object
                        g.DrawImage(img, new System.Drawing.Rectangle(0, 0, newwidth, newheight),
                            new System.Drawing.Rectangle(0, 0, oldwidth, oldheight), GraphicsUnit.Pixel);

                        var memoryStream = new MemoryStream();

                        // A non-zero compression always produces JPEG bytes through the JPEG
                        // encoder; zero keeps imageFormat, which comes from the file extension.
                        if (compression != 0)
                        {
                            //Add the compression
                            var jpgEncoder = ImageCodecInfo.GetImageEncoders().FirstOrDefault(t => t.MimeType == "image/jpeg");
                            var encoder = new EncoderParameters();
                            encoder.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, compression);
                            resizedBitmap.Save(memoryStream, jpgEncoder, encoder);
                            return memoryStream;
                        }
                        else
                        {
                            //Save the bitmap
                            resizedBitmap.Save(memoryStream, imageFormat);
                            return memoryStream;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tells whether path lies below folder after both are resolved to full paths; the two are
        /// compared without regard to case, and allowSame decides whether path equal to folder
        /// counts as inside.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder, bool allowSame)
        {
            // Trailing separators are removed so that "base" and "base/" resolve to the same
            // string before comparison.
            var fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (string.Equals(fullPath, fullFolder, StringComparison.OrdinalIgnoreCase))
            {
                return allowSame;
            }
            // Requiring the separator after the folder stops a sibling that shares the prefix,
            // such as "base2" next to "base", from passing as inside "base".
            return fullPath.StartsWith(fullFolder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Maps an extension to the encoder format used when re-encoding images, falling back to
        /// JPEG for any extension not listed, including "tif".
        /// </summary>
        private static ImageFormat getImageFormat(string filename)
        {
            var imgfrm = ImageFormat.Jpeg;
            // Trimmed as well as lower-cased, so "name. PNG " still maps to PNG.
            var ext = filename.Split('.').Last().ToLower().Trim();

            if ((new string[] { "jpg", "jpeg" }).Contains(ext))
            {
                imgfrm = ImageFormat.Jpeg;
            }
            else if ((new string[] { "gif" }).Contains(ext))
            {
                imgfrm = ImageFormat.Gif;
            }
            else if ((new string[] { "tiff" }).Contains(ext))
            {
                imgfrm = ImageFormat.Tiff;
            }
            else if ((new string[] { "bmp" }).Contains(ext))
            {
                imgfrm = ImageFormat.Bmp;
            }
            else if ((new string[] { "png" }).Contains(ext))
            {
                imgfrm = ImageFormat.Png;
            }
            return imgfrm;
        }

        /// <summary>
        /// Deletes fileName from S3 under every SubPaths key, with the type folder chosen by the
        /// same extension lists the uploads use; fileName must be the generated storage name.
        /// </summary>
        public static void DeletFile(FileUploadSettings _settings, string fileName)
        {
            try
            {

                var typeFolder = _settings.PathPrefix + "others/";
                var ext = fileName.Split('.').Last().ToLower();
                if (ConfigurationManager.AppSettings["imageExtensions"].Split(',').Contains(ext))
                {
                    typeFolder = _settings.PathPrefix + "images/";

                }
                else if (ConfigurationManager.AppSettings["excelExtensions"].Split(',').Contains(ext))
                {
                    typeFolder = _settings.PathPrefix + "excels/";

                }
                else if (ConfigurationManager.AppSettings["pdfExtensions"].Split(',').Contains(ext))
                {
                    typeFolder = _settings.PathPrefix + "pdfs/";

                }
                else if (ConfigurationManager.AppSettings["powerpointExtensions"].Split(',').Contains(ext))
                {
                    typeFolder = _settings.PathPrefix + "pptxs/";

                }
                else if (ConfigurationManager.AppSettings["documentExtensions"].Split(',').Contains(ext))
                {
                    typeFolder = _settings.PathPrefix + "docs/";

                }


                S3Util _s3Util = new S3Util();
                // One delete per key, for example both the full image and its "thumbs/" copy; the
                // first delete that throws stops the rest.
                _settings.SubPaths.ToList().ForEach(p =>
                {
                    _s3Util.DeleteFile(typeFolder + p.Key + fileName);
                });
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }
    }
}
