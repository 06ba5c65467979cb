/*
 * Passes when the root package.json lists a @progress/kendo-react-* dependency whose quoted
 * version looks like "^5.3.0".
 */
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.ProjectAnalysis
{
    public class KendoReactProjectPrerequisite : KendoProjectPrerequisite
    {
        public KendoReactProjectPrerequisite(IProjectContext context, IFileSystem fileSystem) : base(context, fileSystem)
        {
        }

        public override bool Check() =>
            this.CheckIsCompatible(@"""@progress/kendo-react-[a-z]+"":\s*""\D?(?<packageVersion>\d+.\d+.\d+)""");
    }
}
