// Part of the stand-in for the vendor's web services: reads the releases that the server offers
// from a folder laid out as <ProductCode>/<version>/<files>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ServicesServer
{
    /// <summary>
    /// A version folder is named like "2024.1.312"; "2024.2.100-beta" is a beta and
    /// "2024.2.101-internal" an internal build, offered only when asked for. Its files are those
    /// named one per line in an optional files.txt (which may name files that are absent), else all
    /// files in it.
    /// </summary>
    public class ReleaseFolder
    {
        private const string FileListName = "files.txt";
        private const string BetaSuffix = "-beta";
        private const string InternalSuffix = "-internal";

        private readonly string root;

        public ReleaseFolder(string root)
        {
            this.root = Path.GetFullPath(root);
        }

        /// <summary>
        /// The release of the highest version, as the JSON of a Release, or null when the product
        /// has none.
        /// </summary>
        public JObject GetLatestRelease(string productCode, bool includeInternalBuilds, bool includeBeta)
        {
            var productFolder = Path.Combine(this.root, productCode);
            if (!Directory.Exists(productFolder))
            {
                return null;
            }

            var latest = Directory.GetDirectories(productFolder)
                .Select(Path.GetFileName)
                .Where(name => (includeBeta || !name.EndsWith(BetaSuffix)) && (includeInternalBuilds || !name.EndsWith(InternalSuffix)))
                .Select(name => new { Name = name, Version = ParseVersion(name) })
                .Where(release => release.Version != null)
                .OrderByDescending(release => release.Version)
                .ThenBy(release => release.Name.Length)
                .FirstOrDefault();

            return latest == null ? null : this.CreateRelease(productCode, latest.Name, latest.Version);
        }

        /// <summary>
        /// The first file of that name in any release, or null.
        /// </summary>
        public string FindFile(string fileName)
        {
            if (fileName.Length == 0 || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || fileName.IndexOfAny(new[] { '*', '?' }) >= 0 || !Directory.Exists(this.root))
            {
                return null;
            }

            return Directory.GetFiles(this.root, fileName, SearchOption.AllDirectories).FirstOrDefault();
        }

        private JObject CreateRelease(string productCode, string folderName, Version version)
        {
            var folder = Path.Combine(this.root, productCode, folderName);
            var listFile = Path.Combine(folder, FileListName);
            var fileNames = File.Exists(listFile)
                ? File.ReadAllLines(listFile).Select(line => line.Trim()).Where(line => line.Length > 0)
                : Directory.GetFiles(folder).Select(Path.GetFileName);

            var files = new JArray(fileNames.Select(name => new JObject
            {
                ["Id"] = CreateId("file:" + productCode + "/" + folderName + "/" + name),
                ["Name"] = name,
                ["Hash"] = GetHash(Path.Combine(folder, name)),
                ["DownloadUrl"] = null
            }));

            return new JObject
            {
                ["Id"] = CreateId("release:" + productCode + "/" + folderName),
                ["ProductCode"] = productCode,
                ["ProductId"] = CreateId("product:" + productCode),
                ["Version"] = new JObject { ["SemanticVersion"] = version.ToString(), ["Title"] = folderName.Replace('-', ' ') },
                ["DownloadOptionId"] = CreateId("option:" + productCode),
                ["DownloadType"] = 0,
                ["Files"] = files
            };
        }

        private static Version ParseVersion(string folderName)
        {
            var dash = folderName.IndexOf('-');
            Version version;
            return Version.TryParse(dash < 0 ? folderName : folderName.Substring(0, dash), out version) ? version : null;
        }

        private static string CreateId(string text)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).ToString();
            }
        }

        private static string GetHash(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }

            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLowerInvariant();
            }
        }
    }
}
