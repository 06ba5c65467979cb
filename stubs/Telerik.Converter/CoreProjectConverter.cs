// Stand-in for the vendor's .NET Core project converter. It converts nothing: for each project it names the
// project and says that it was left as it is, which is the output the extension prints.
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace Telerik.Converter
{
    public class CoreProjectConverter
    {
        public static CoreProjectConverter Instance { get; } = new CoreProjectConverter();

        public Task<string> ConvertProjects(IEnumerable<string> projectPaths)
        {
            var output = new StringBuilder();
            foreach (var path in projectPaths)
            {
                output.AppendLine(path + ": not converted (the project converter is not available).");
            }

            return Task.FromResult(output.ToString());
        }
    }
}
