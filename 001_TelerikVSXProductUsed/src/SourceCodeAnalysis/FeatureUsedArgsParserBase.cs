/*
 * Narrows MetricsArgsParserBase to FeatureUsedArgs and implements IFeatureUsedArgsParser, passing
 * prerequisites, context and file system unchanged to the base and adding no members of its own.
 */
using System.Collections.Generic;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public abstract class FeatureUsedArgsParserBase : MetricsArgsParserBase<FeatureUsedArgs>, IFeatureUsedArgsParser
    {
        protected FeatureUsedArgsParserBase(IEnumerable<IPrerequisite> projectPrerequisites, IProjectContext context, IFileSystem fileSystem) : base(projectPrerequisites, context, fileSystem)
        {
        }
    }
}
