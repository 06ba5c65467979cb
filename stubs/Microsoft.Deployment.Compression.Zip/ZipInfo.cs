// Stand-in for Microsoft.Deployment.Compression.Zip.ZipInfo (WiX DTF, assembly
// Microsoft.Deployment.Compression.Zip): a zip archive on disk, unpacked through System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace Microsoft.Deployment.Compression.Zip
{
    public class ZipInfo
    {
        private const int BufferSize = 81920;
        private readonly string path;

        public ZipInfo(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Unpacks every entry under the folder, reporting the bytes written of the current file.
        /// An archive that cannot be read throws ZipException.
        /// </summary>
        public void Unpack(string destDirectory, EventHandler<ArchiveProgressEventArgs> progressHandler)
        {
            try
            {
                var root = Path.GetFullPath(destDirectory);
                using (var archive = ZipFile.OpenRead(this.path))
                {
                    foreach (var entry in archive.Entries)
                    {
                        var target = Path.GetFullPath(Path.Combine(root, entry.FullName));
                        if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new InvalidDataException("The entry " + entry.FullName + " lies outside the target folder.");
                        }

                        if (entry.FullName.EndsWith("/", StringComparison.Ordinal) || entry.FullName.EndsWith("\\", StringComparison.Ordinal))
                        {
                            Directory.CreateDirectory(target);
                            continue;
                        }

                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        Unpack(entry, target, progressHandler);
                    }
                }
            }
            catch (InvalidDataException ex)
            {
                throw new ZipException(ex.Message, ex);
            }
        }

        private void Unpack(ZipArchiveEntry entry, string target, EventHandler<ArchiveProgressEventArgs> progressHandler)
        {
            var buffer = new byte[BufferSize];
            long processed = 0;
            using (var source = entry.Open())
            using (var output = File.Create(target))
            {
                int read;
                while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    processed += read;
                    if (progressHandler != null)
                    {
                        // Unlike the DTF handler, which also hears of each file's start and finish
                        // with names and archive totals, this one is called only after each block
                        // written, with the current file's byte counts; an empty file brings no
                        // call.
                        progressHandler(this, new ArchiveProgressEventArgs(processed, entry.Length));
                    }
                }
            }
        }
    }
}
