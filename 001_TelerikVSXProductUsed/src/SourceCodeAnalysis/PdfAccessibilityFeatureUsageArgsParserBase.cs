/*
 * Binds the generic metrics parser to PdfAccessibilityFeatureUsage records. Subclasses supply only
 * Parse(string), and the inherited Parse(FileInfo) satisfies the interface.
 */
using System.Collections.Generic;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public abstract class PdfAccessibilityFeatureUsageArgsParserBase : MetricsArgsParserBase<PdfAccessibilityFeatureUsage>, IPdfAccessibilityFeatureUsageArgsParser
    {
        protected PdfAccessibilityFeatureUsageArgsParserBase(IEnumerable<IPrerequisite> projectPrerequisites, IProjectContext context, IFileSystem fileSystem)
            : base(projectPrerequisites, context, fileSystem)
        {
        }
    }
}
