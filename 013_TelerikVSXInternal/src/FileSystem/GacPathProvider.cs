using System;
using System.Collections.Generic;
using System.IO;

namespace Telerik.VSX.Internal.FileSystem
{
    /// <summary>
    /// The two cache folders under the Windows folder: assembly (.NET 2.0 - 3.5) and
    /// Microsoft.NET\assembly (.NET 4 and later).
    /// </summary>
    public class GacPathProvider : IGacPathProvider
    {
        public IEnumerable<string> GetPaths()
        {
            var windowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            if (string.IsNullOrEmpty(windowsFolder))
            {
                yield break;
            }

            yield return Path.Combine(windowsFolder, "assembly");
            yield return Path.Combine(windowsFolder, "Microsoft.NET", "assembly");
        }
    }
}
