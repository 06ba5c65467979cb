/*
 * Contract for copying resources that a source has and a target lacks, returning copied names.
 */
using System.Collections.Generic;
using System.IO;

namespace Telerik.ResX
{
    public interface IResXProcessor
    {
        IList<string> CopyMissingResources(string sourceFileName, string targetFileName);

        IList<string> CopyMissingResources(Stream sourceStream, Stream targetStream);
    }
}
