using Core.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;

namespace Example
{
    /// <summary>
    /// Uploads the files named on the command line as the web application does, images with a
    /// shrunk "thumbs/" copy, and prints each file's media type, FilePath and ThumbPath.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // This program's folder is bin/ of the application's folder.
            var folder = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var host = Host.Create(folder);
            foreach (var line in host.Upload(args.Select(Path.GetFullPath).ToArray()))
            {
                Console.WriteLine(line);
            }
        }
    }

    /// <summary>
    /// The web host's part: an ASP.NET application domain over a folder whose web.config holds the
    /// settings, and a request in it.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        public static Host Create(string folder)
        {
            return (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", folder);
        }

        public T Run<T>(Func<T> job)
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("", "", TextWriter.Null));
            return job();
        }

        public string[] Upload(string[] paths)
        {
            return Run(() =>
            {
                var settings = new FileUploadHelper.FileUploadSettings { ThumbPath = "thumbs/" };
                settings.SubPaths.Add("", new FileUploadHelper.UploadConfiguration());
                settings.SubPaths.Add("thumbs/", new FileUploadHelper.UploadConfiguration { Point = new Point(200, 200) });
                var files = new PostedFiles(paths.Select(p => new PostedFile(Path.GetFileName(p), File.ReadAllBytes(p))));
                return FileUploadHelper.UploadFile(files, settings)
                    .Select(f => f.MediaType + " " + f.FilePath + " " + f.ThumbPath).ToArray();
            });
        }
    }

    /// <summary>
    /// A file of a posted form.
    /// </summary>
    public class PostedFile : HttpPostedFileBase
    {
        private readonly string _fileName;
        private readonly Stream _inputStream;

        public PostedFile(string fileName, byte[] data)
        {
            _fileName = fileName;
            _inputStream = new MemoryStream(data);
        }

        public override string FileName { get { return _fileName; } }
        public override Stream InputStream { get { return _inputStream; } }
    }

    /// <summary>
    /// The files of a posted form, in their order.
    /// </summary>
    public class PostedFiles : HttpFileCollectionBase
    {
        private readonly List<PostedFile> _files;

        public PostedFiles(IEnumerable<PostedFile> files)
        {
            _files = files.ToList();
        }

        public override int Count { get { return _files.Count; } }
        public override HttpPostedFileBase this[int index] { get { return _files[index]; } }
    }
}
