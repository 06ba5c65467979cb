/*
 * Turns a document into the list of theme feature usage records found in it.
 */
using System.Collections.Generic;
using System.IO;
using Telerik.CallHome.OpenAPI.Model;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public interface IThemeFeatureUsageArgsParser
    {
        IList<ThemeFeatureUsage> Parse(FileInfo document);
    }
}
