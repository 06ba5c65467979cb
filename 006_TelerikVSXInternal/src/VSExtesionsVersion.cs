/*
 * Reads the file version of the assembly file that holds this class through a file operator, and
 * caches it in one shared instance.
 */
using System.Threading.Tasks;
using Telerik.VSX.Internal.FileSystem;

namespace Telerik.VSX.Internal
{
    internal class VSExtesionsVersion
    {
        public static readonly VSExtesionsVersion Instance = new VSExtesionsVersion();
        private readonly IFileOperator fileOperator;

        private string vsExtesionsVersion;

        private VSExtesionsVersion()
        {
            this.fileOperator = new FileOperator();
        }

        public string GetVersion()
        {
            if (vsExtesionsVersion == null)
            {
                var dllFilePath = this.GetType().Assembly.Location;
                var versionInfo = this.fileOperator.GetVersionInfo(dllFilePath);

                // A null FileVersion is not cached, so the next call reads the file again.
                vsExtesionsVersion = versionInfo.FileVersion;
            }

            return vsExtesionsVersion;
        }

        public async Task<string> GetVersionAsync()
        {
            return await Task.Run(() => this.GetVersion());
        }
    }
}
