/*
 * Passes when the root package.json lists a @progress/kendo-angular-* dependency whose quoted
 * version looks like "^12.0.1".
 */
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.ProjectAnalysis
{
    public class KendoAngular2ProjectPrerequisite : KendoProjectPrerequisite
    {
        public KendoAngular2ProjectPrerequisite(IProjectContext context, IFileSystem fileSystem) : base(context, fileSystem)
        {
        }

        public override bool Check() =>
            this.CheckIsCompatible(@"""@progress/kendo-angular-[a-z]+"":\s*""\D?(?<packageVersion>\d+.\d+.\d+)""");
    }
}
