/*
 * Narrows the generic metrics parser base to ComponentUsedArgs results and marks it as an
 * IComponentArgsParser. Its constructor only forwards prerequisites, context and file system.
 */
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;
using System.Collections.Generic;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public abstract class ComponentArgsParserBase : MetricsArgsParserBase<ComponentUsedArgs>, IComponentArgsParser
    {
        public ComponentArgsParserBase(IEnumerable<IPrerequisite> projectPrerequisites, IProjectContext context, IFileSystem fileSystem)
            : base(projectPrerequisites, context, fileSystem)
        {
        }
    }
}
