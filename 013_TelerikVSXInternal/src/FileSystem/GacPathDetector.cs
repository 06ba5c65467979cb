/*
 * Decides whether a path lies under any directory from an IGacPathProvider, comparing normalized
 * full paths by case-insensitive prefix. The one-argument constructor uses a GacPathProvider.
 */
namespace Telerik.VSX.Internal.FileSystem
{
    public class GacPathDetector
    {
        private readonly string path;
        private readonly IGacPathProvider gacPathProvider;

        public GacPathDetector(string path)
            : this(path, new GacPathProvider())
        {
        }

        public GacPathDetector(string path, IGacPathProvider gacPathProvider)
        {
            this.path = path;
            this.gacPathProvider = gacPathProvider;
        }

        public bool IsGacBased()
        {
            // Returns false when the provider yields no paths. Otherwise it returns true on the
            // first directory that is a prefix of the path.
            foreach (var gacPath in this.gacPathProvider.GetPaths())
            {
                string pathToCheck = this.TryNormalizePath(path);
                string valid = this.TryNormalizePath(gacPath);

                if (pathToCheck.StartsWith(valid, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// If normalization or GetFullPath throws, the raw input is returned, so the comparison
        /// falls back to the unnormalized string.
        /// </summary>
        private string TryNormalizePath(string path)
        {
            try
            {
                var normalized = PathNormalizer.NormalizeLocalPath(path);

                return System.IO.Path.GetFullPath(normalized);
            }
            catch
            {
                return path;
            }
        }
    }
}
