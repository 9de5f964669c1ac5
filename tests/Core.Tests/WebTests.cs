/*
 * Runs FileUploadHelper and FileDownloadHelper inside a request of a hosted ASP.NET application
 * domain, where HttpContext.Current, Server.MapPath and the web.config settings are available, and
 * checks the results on disk, in the bucket and over HTTP. Each job goes through host.Run, which
 * sets a fresh context first; what the job returns or throws comes back across the domain
 * boundary. Request and ChunkContext stand in for a real request where a test must see the
 * response or supply a body.
 */
using Core.Util;
using Example;
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The jobs that run inside a request of the web application, in an application domain over this
    /// folder: its web.config holds the settings and "~/" maps here.
    /// </summary>
    public class WebTests
    {
        /// <summary>
        /// One host serves all tests, over the parent of the test binaries' folder: trimming the
        /// trailing separator first makes GetDirectoryName drop the last folder rather than return
        /// the same one, so app/bin/ gives app.
        /// </summary>
        private static readonly Host host = Host.Create(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)));

        /// <summary>
        /// A request whose response headers and body are kept.
        /// </summary>
        private class Request : SimpleWorkerRequest
        {
            public readonly StringBuilder Headers = new StringBuilder();
            public readonly MemoryStream Body = new MemoryStream();

            public Request() : base("", "", TextWriter.Null) { }

            /// <summary>
            /// Known headers are written under their standard names, so Content-Type and
            /// Content-Disposition appear as plain text lines that the download test can search.
            /// </summary>
            public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }
            public override void SendUnknownResponseHeader(string name, string value) { Headers.Append(name + ": " + value + "\n"); }
            public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }
        }

        /// <summary>
        /// A request whose body is one chunk of a file.
        /// </summary>
        private class ChunkContext : HttpContextBase
        {
            private readonly HttpRequestBase request;

            /// <summary>
            /// Only Request.InputStream is supplied; HttpContextBase and HttpRequestBase members
            /// that are not overridden throw NotImplementedException, so UploadChunks may read
            /// nothing else from the context.
            /// </summary>
            public ChunkContext(string chunk) { request = new ChunkRequest(chunk); }

            public override HttpRequestBase Request { get { return request; } }

            private class ChunkRequest : HttpRequestBase
            {
                private readonly Stream body;

                public ChunkRequest(string chunk) { body = new MemoryStream(Encoding.ASCII.GetBytes(chunk)); }

                public override Stream InputStream { get { return body; } }
            }
        }

        private static byte[] Fetch(string address)
        {
            using (var client = new WebClient())
            {
                return client.DownloadData(address);
            }
        }

        [Fact]
        public void UploadFileStoresEachPostedFileWhereItsPathsSay()
        {
            var files = host.Run(() =>
            {
                var posted = new PostedFiles(new[] { new PostedFile("report.pdf", Media.Pdf), new PostedFile("photo.png", Media.Image(ImageFormat.Png)) });
                // Results are turned into plain strings here, inside the host's domain, before
                // they cross back.
                return FileUploadHelper.UploadFile(posted, Media.Settings()).Select(f => new[] { f.MediaType.ToString(), f.FileName, f.FilePath, f.ThumbPath }).ToArray();
            });

            Assert.Equal(new[] { "Pdf", "Image" }, files.Select(f => f[0]));
            Assert.Equal("pdfs/" + files[0][1], files[0][2]);
            Assert.Equal(Media.Pdf, Fetch(Media.Domain + files[0][2]));
            // A file that is not an image gets no thumbnail: its ThumbPath points at a placeholder
            // image, and its FilePath is the bare key.
            Assert.EndsWith("/Content/images/none.jpg", files[0][3]);
            // For an image, both paths are the full thumbnail address with the media domain
            // included, while the full-size copy stays at images/ plus the name.
            Assert.Equal(Media.Domain + "images/thumbs/" + files[1][1], files[1][3]);
            Assert.Equal(files[1][3], files[1][2]);
            Assert.Equal(new Size(10, 5), Media.SizeOf(Fetch(files[1][3])));
            Assert.Equal(new Size(40, 20), Media.SizeOf(Fetch(Media.Domain + "images/" + files[1][1])));
        }

        [Fact]
        public void ChunksAreJoinedInNumberOrder()
        {
            var joined = host.Run(() =>
            {
                var file = new FileUploadHelper.UploadedFileInfo { FileName = "movie.bin" };
                // Chunks arrive out of order and are numbered by strings; joining by number gives
                // 1, 2, 10, that is one,two,ten, where ordering by text would put 10 before 2.
                FileUploadHelper.UploadChunks(new ChunkContext("ten"), file, "movie", "10");
                FileUploadHelper.UploadChunks(new ChunkContext("one,"), file, "movie", "1");
                FileUploadHelper.UploadChunks(new ChunkContext("two,"), file, "movie", "2");
                FileUploadHelper.UploadChunks(new ChunkContext("other"), file, "other", "1");
                // ProcessChunks joins only the movie chunks into file.TempFileName in the data
                // folder and removes temp.movie.
                FileUploadHelper.ProcessChunks("movie", file);
                var dataLib = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"]);
                var text = File.ReadAllText(Path.Combine(dataLib, file.TempFileName));
                File.Delete(Path.Combine(dataLib, file.TempFileName));
                // The chunk of the other upload must still be at temp.other/1; it is removed here
                // so that later runs start clean.
                var otherKept = File.Exists(Path.Combine(dataLib, "temp.other", "1"));
                if (otherKept)
                {
                    Directory.Delete(Path.Combine(dataLib, "temp.other"), true);
                }
                return text + "|" + Directory.Exists(Path.Combine(dataLib, "temp.movie")) + "|" + otherKept;
            });

            // Another upload's chunks, still coming in, are left where they are.
            Assert.Equal("one,two,ten|False|True", joined);
        }

        [Fact]
        public void MediaFolderIsListedAtItsRootAndInASubFolder()
        {
            var lists = host.Run(() =>
            {
                var dataLib = HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DataLibFolder"]);
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(dataLib, "logos")).FullName, "Shop.PNG"), "");
                // Initiate lists the root of the data folder; a subfolder is given with its
                // trailing slash, and its entries' rel values keep that path.
                return new[] { FileUploadHelper.GetMediaFileList("Initiate").ToString(), FileUploadHelper.GetMediaFileList("logos/").ToString() };
            });

            // Folders come back as collapsed directory items whose rel ends in a slash; files get
            // a class from the lowercased extension, so Shop.PNG gets ext_png.
            Assert.Contains("<li class=\"directory collapsed\"><a href=\"#\" rel=\"logos/\">logos</a></li>", lists[0]);
            Assert.Contains("<li class=\"file ext_png\"><a href=\"#\" rel=\"logos/Shop.PNG\">Shop.PNG</a></li>", lists[1]);
        }

        [Fact]
        public void GetMediaFileListRefusesAFolderOutsideDataLibFolder()
        {
            Assert.Throws<ArgumentException>(() => host.Run(() => FileUploadHelper.GetMediaFileList("../bin/")));
        }

        [Fact]
        public void DeletFileRemovesALocalFile()
        {
            var exists = host.Run(() =>
            {
                var path = HttpContext.Current.Server.MapPath("~/DataLib/old.txt");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, "old");
                FileUploadHelper.DeletFile("~/DataLib/old.txt");
                return File.Exists(path);
            });

            Assert.False(exists);
        }

        [Fact]
        public void DownloadFileSendsTheStoredFileAsAnAttachment()
        {
            Media.Store("media-test/invoices/pdfs/inv-1.pdf", Media.Pdf);

            var response = host.Run(() =>
            {
                var request = new Request();
                // Replaces the context that Run made, whose output is discarded, with one over the
                // capturing Request.
                HttpContext.Current = new HttpContext(request);
                FileDownloadHelper.DownloadFile("invoices", "inv-1.pdf", new FileDownloadHelper.FileDownloadSettings(), Media.Domain, "Invoice 1.pdf");
                return new object[] { request.Headers.ToString(), request.Body.ToArray() };
            });

            Assert.Contains("Content-Type: application/pdf", (string)response[0]);
            // The attachment header names the stored file plainly and adds the display name, UTF-8
            // and percent-encoded, in filename*, where the space in Invoice 1.pdf becomes %20.
            Assert.Contains("Content-Disposition: attachment; filename=inv-1.pdf;filename*=UTF-8''Invoice%201.pdf", (string)response[0]);
            Assert.Equal(Media.Pdf, response[1]);
        }

        [Fact]
        public void DownloadFileRefusesANameThatLeavesItsFolder()
        {
            Assert.Throws<ArgumentException>(() => host.Run(() =>
            {
                FileDownloadHelper.DownloadFile("invoices", "../../../x.pdf", new FileDownloadHelper.FileDownloadSettings(), Media.Domain);
                return 0;
            }));
        }
    }
}
