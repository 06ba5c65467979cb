/*
 * Answers whether a given project file declares a named package reference.
 */
using System.IO;

namespace Telerik.VSX.ProductUsed.ProjectAnalysis
{
    public interface IPackageReferenceXmlSearcher
    {
        bool CheckPackageReferenceAvailable(string name, FileInfo projFile);
    }
}
