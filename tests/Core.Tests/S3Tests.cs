/*
 * Builds small test files and the web application's upload settings, then checks what
 * FileUploadHelper and FileDownloadHelper leave in, or fetch from, the S3 bucket named in the test
 * configuration, reading it back through S3Util. Uploads land under a folder for the file's type
 * (images/, pdfs/) followed by each subpath of the settings, so one image yields a full copy and a
 * thumbs/ copy. Tests that read stored files put them there first, so they need a reachable bucket
 * but not any order among themselves.
 */
using Amazon.S3;
using Core.Enums;
using Core.Util;
using Core.Util.AWSHelpers;
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// Test files, and the upload settings that the web application gives: each file once in full and
    /// once shrunk to fit 10 x 10 under "thumbs/".
    /// </summary>
    public static class Media
    {
        public static readonly string Domain = ConfigurationManager.AppSettings["MediaDomain"];
        public static readonly byte[] Pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n%%EOF\n");

        public static byte[] Image(ImageFormat format)
        {
            using (var bitmap = new Bitmap(40, 20))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, format);
                return stream.ToArray();
            }
        }

        public static Size SizeOf(byte[] data)
        {
            using (var image = System.Drawing.Image.FromStream(new MemoryStream(data)))
            {
                return image.Size;
            }
        }

        /// <summary>
        /// The empty subpath keeps the file as it is; thumbs/ fits it within 10 x 10 keeping the
        /// aspect ratio, so the 40 x 20 test image scales by the smaller factor, 10/40 = 0.25, to
        /// 10 x 5.
        /// </summary>
        public static FileUploadHelper.FileUploadSettings Settings()
        {
            var settings = new FileUploadHelper.FileUploadSettings { ThumbPath = "thumbs/" };
            settings.SubPaths.Add("", new FileUploadHelper.UploadConfiguration());
            settings.SubPaths.Add("thumbs/", new FileUploadHelper.UploadConfiguration { Point = new Point(10, 10), Compression = 80 });
            return settings;
        }

        /// <summary>
        /// Writes straight to the bucket, bypassing the upload helpers, to create the files that
        /// the delete and download tests need.
        /// </summary>
        public static string Store(string key, byte[] data)
        {
            new S3Util().TransferFile(new MemoryStream(data), key);
            return key;
        }
    }

    public class S3Tests
    {
        private readonly S3Util s3 = new S3Util();

        [Fact]
        public void UploadFileStoresAnImageInFullAndShrunk()
        {
            // The stream overload takes the name separately to pick the type; unlike the
            // posted-files overload in the web tests, its ThumbPath is the bucket key with no
            // media domain in front.
            var file = FileUploadHelper.UploadFile(new MemoryStream(Media.Image(ImageFormat.Jpeg)), Media.Settings(), "photo.jpg");

            Assert.Equal(MediaTypes.Image, file.MediaType);
            Assert.Equal("images/thumbs/" + file.FileName, file.ThumbPath);
            Assert.Equal(new Size(40, 20), Media.SizeOf(s3.DownloadFileToByteArray("images/" + file.FileName)));
            Assert.Equal(new Size(10, 5), Media.SizeOf(s3.DownloadFileToByteArray(file.ThumbPath)));
            // The turned image is read from its start.
            Assert.Equal(0, FileUploadHelper.ChangeOrientation(new MemoryStream(Media.Image(ImageFormat.Jpeg)), ImageFormat.Jpeg).Position);
        }

        [Fact]
        public void DeletFileRemovesTheFileUnderEverySubpath()
        {
            Media.Store("pdfs/old.pdf", Media.Pdf);
            Media.Store("pdfs/thumbs/old.pdf", Media.Pdf);

            // Given only the settings and a name, DeletFile takes the type folder from the
            // extension and removes the name under every subpath, so both reads below fail with
            // AmazonS3Exception.
            FileUploadHelper.DeletFile(Media.Settings(), "old.pdf");

            Assert.Throws<AmazonS3Exception>(() => s3.DownloadFileToByteArray("pdfs/old.pdf"));
            Assert.Throws<AmazonS3Exception>(() => s3.DownloadFileToByteArray("pdfs/thumbs/old.pdf"));
        }

        [Fact]
        public void LocalImagesAreSavedAndShrunk()
        {
            // A randomly named temp folder keeps runs apart; it is deleted only if every assertion
            // before that step passes.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var turned = Path.Combine(folder, "turned.png");
            var thumb = Path.Combine(folder, "thumb.jpg");

            FileUploadHelper.ChangeOrientation(new MemoryStream(Media.Image(ImageFormat.Png)), turned);
            FileUploadHelper.CreateImageThumbFromFile(turned, 10, 10, thumb, 50);

            Assert.Equal(new Size(40, 20), Media.SizeOf(File.ReadAllBytes(turned)));
            Assert.Equal(new Size(10, 5), Media.SizeOf(File.ReadAllBytes(thumb)));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MediaTypeFollowsTheExtensionListsOfTheSettings()
        {
            // The extension after the last dot decides, matched without regard to case; an
            // extension found in no list gives Other.
            Assert.Equal(MediaTypes.Image, FileUploadHelper.getMediaType("a.b.JPG"));
            Assert.Equal(MediaTypes.Excel, FileUploadHelper.getMediaType("sheet.xlsx"));
            Assert.Equal(MediaTypes.Pdf, FileUploadHelper.getMediaType("report.pdf"));
            Assert.Equal(MediaTypes.PowerPoint, FileUploadHelper.getMediaType("deck.pptx"));
            Assert.Equal(MediaTypes.Doc, FileUploadHelper.getMediaType("letter.docx"));
            Assert.Equal(MediaTypes.Other, FileUploadHelper.getMediaType("archive.zip"));
        }

        [Fact]
        public void DownloadsFetchFromTheTypeFolderUnderThePrefix()
        {
            // Downloads read from PathPrefix, then the type folder, then the name: docs/ + pdfs/ +
            // report.pdf.
            var settings = new FileDownloadHelper.FileDownloadSettings { PathPrefix = "docs/" };
            Media.Store("docs/pdfs/report.pdf", Media.Pdf);

            Assert.Equal(Media.Pdf, FileDownloadHelper.DownloadFileToByteArray("report.pdf", settings));
            FileDownloadHelper.DownloadFileToTemp(settings, "report.pdf");
            // DownloadFileToTemp writes the file, under its own name, into the folder that the
            // MediaFolder app setting names.
            Assert.Equal(Media.Pdf, File.ReadAllBytes(Path.Combine(ConfigurationManager.AppSettings["MediaFolder"], "report.pdf")));
        }

        [Fact]
        public void DownloadFileToTempRefusesANameThatLeavesTheMediaFolder()
        {
            // A name that climbs out of the folder with .. is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => FileDownloadHelper.DownloadFileToTemp(new FileDownloadHelper.FileDownloadSettings(), "../report.pdf"));
        }

        [Fact]
        public void GetImageFromFileFetchesByAddress()
        {
            var settings = new FileDownloadHelper.FileDownloadSettings();
            Media.Store("media-test/images/dot.png", Media.Image(ImageFormat.Png));

            // The test expects default settings to look under media-test/; the first overload
            // builds the address from the domain, the images/ folder and the name, while the
            // second takes a whole address.
            Assert.Equal(new Size(40, 20), FileDownloadHelper.GetImageFromFile("dot.png", settings, Media.Domain).Size);
            Assert.Equal(new Size(40, 20), FileDownloadHelper.GetImageFromFile(settings, Media.Domain + "images/dot.png").Size);
            // A missing file gives null rather than an exception.
            Assert.Null(FileDownloadHelper.GetImageFromFile("none.png", settings, Media.Domain));
        }
    }
}
