/*
 * Passes exactly when the ASP.NET Core prerequisite fails. Any project without the Telerik ASP.NET
 * Core package in its root .csproj therefore counts, including a project with no .csproj at all.
 */
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.ProjectAnalysis
{
    internal class KendoMvcProjectPrerequisite : ProjectPrerequisite
    {
        private readonly IPrerequisite aspNetCoreProjectPrerequisite;
        public KendoMvcProjectPrerequisite(IProjectContext context, IFileSystem fileSystem, IPackageReferenceXmlSearcher packageReferenceSearcher) 
            : base(context)
        {
            this.aspNetCoreProjectPrerequisite = new AspNetCoreProjectPrerequisite(context, fileSystem, packageReferenceSearcher);
        }

        public override bool Check()
        {
            return !this.aspNetCoreProjectPrerequisite.Check();
        }
    }
}
