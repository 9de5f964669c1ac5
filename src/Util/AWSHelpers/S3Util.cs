using Amazon.S3;
using Amazon.S3.Model;
using System.Configuration;
using System.IO;

namespace Core.Util.AWSHelpers
{
    /// <summary>
    /// Objects of the bucket named by the S3BucketName app setting. S3ServiceURL, when set, is the
    /// endpoint (addressed path style); without it the SDK's own endpoint for AWSRegion is used.
    /// Credentials come from the AWSAccessKey and AWSSecretKey app settings, as the SDK reads them.
    /// </summary>
    public class S3Util
    {
        private readonly AmazonS3Client _client;
        private readonly string _bucketName;

        public S3Util()
        {
            var config = new AmazonS3Config();
            var serviceUrl = ConfigurationManager.AppSettings["S3ServiceURL"];
            if (!string.IsNullOrEmpty(serviceUrl))
            {
                config.ServiceURL = serviceUrl;
                config.ForcePathStyle = true;
            }
            _client = new AmazonS3Client(config);
            _bucketName = ConfigurationManager.AppSettings["S3BucketName"];
        }

        /// <summary>
        /// Stores the whole stream, from its start, and leaves it open for the next subpath.
        /// </summary>
        public void TransferFile(Stream stream, string key)
        {
            stream.Position = 0;
            _client.PutObject(new PutObjectRequest
            {
                BucketName = _bucketName,
                Key = key,
                InputStream = stream,
                AutoCloseStream = false
            });
        }

        public void DeleteFile(string key)
        {
            _client.DeleteObject(_bucketName, key);
        }

        public byte[] DownloadFileToByteArray(string key)
        {
            using (var response = _client.GetObject(_bucketName, key))
            using (var ms = new MemoryStream())
            {
                response.ResponseStream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        public void DownloadFile(string key, string localPath)
        {
            using (var response = _client.GetObject(_bucketName, key))
            {
                response.WriteResponseStreamToFile(localPath);
            }
        }
    }
}
