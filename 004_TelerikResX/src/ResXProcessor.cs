/*
 * Merges one .resx into another in place: source entries whose names the target lacks are appended
 * after the target's existing entries, and their names are returned in source order. The target is
 * read fully first, then the source, then truncated and regenerated, so it must be readable,
 * seekable and writable. The file-name overload only opens both files and delegates to the stream
 * overload.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;

namespace Telerik.ResX
{
    public class ResXProcessor : IResXProcessor
    {
        public IList<string> CopyMissingResources(string sourceFileName, string targetFileName)
        {
            // FileMode.Open requires both files to exist, and the target needs write access
            // because it is rewritten.
            using (var sourceStream = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read))
            using (var targetStream = new FileStream(targetFileName, FileMode.Open, FileAccess.ReadWrite))
            {
                return this.CopyMissingResources(sourceStream, targetStream);
            }
        }

        public IList<string> CopyMissingResources(Stream sourceStream, Stream targetStream)
        {
            var copiedResources = new List<string>();
            var resultResources = new List<ResXDataNode>();

            using (var targetReader = new ResXResourceReader(targetStream))
            {
                // Values come back as ResXDataNode, which the casts and writer below rely on.
                targetReader.UseResXDataNodes = true;

                foreach (DictionaryEntry targetResource in targetReader)
                {
                    resultResources.Add((ResXDataNode)targetResource.Value);
                }
            }

            using (var sourceReader = new ResXResourceReader(sourceStream))
            {
                sourceReader.UseResXDataNodes = true;

                foreach (DictionaryEntry sourceResource in sourceReader)
                {
                    // Ordinal, case-sensitive name match; a name repeated in the source is copied
                    // once, since its first copy joins resultResources.
                    if (!resultResources.Any(r => r.Name == (string)sourceResource.Key))
                    {
                        copiedResources.Add((string)sourceResource.Key);
                        resultResources.Add((ResXDataNode)sourceResource.Value);
                    }
                }
            }

            targetStream.Position = 0;
            // Truncating stops a shorter regenerated file leaving old trailing bytes.
            targetStream.SetLength(0);

            using (var resultWriter = new ResXResourceWriter(targetStream))
            {
                foreach (var resultResource in resultResources)
                {
                    resultWriter.AddResource(resultResource);
                }

                resultWriter.Generate();
            }

            return copiedResources;
        }
    }
}
