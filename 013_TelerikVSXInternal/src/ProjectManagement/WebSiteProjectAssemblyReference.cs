/*
 * Wraps one VSWebSite assembly reference so it can be read, removed or added through the
 * ProjectAssemblyReferenceBase members. Retrieve looks a reference up by short name and wraps it.
 * AddToProject adds a new reference and keeps it as the wrapped one, which Name, LoadInformation
 * and Remove then use.
 */
using Telerik.VSX.Internal.Assembly;
using VsWebSite;

namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// An assembly reference of a Web Site project, which keeps its references in VSWebSite
    /// rather than in VSLangProj.
    /// </summary>
    public class WebSiteProjectAssemblyReference : ProjectAssemblyReferenceBase
    {
        /// <summary>
        /// Null when the constructor got null and AddToProject has not run yet; in that state Name
        /// gives null and LoadInformation gives empty.
        /// </summary>
        private AssemblyReference reference;

        public WebSiteProjectAssemblyReference(EnvDTE.Project project, AssemblyReference reference)
            : base(project)
        {
            this.reference = reference;
        }

        public override string Name
        {
            get
            {
                return this.reference != null ? this.reference.Name : null;
            }
        }

        /// <summary>
        /// The file in the site's Bin folder, or the strong name of a cache reference.
        /// </summary>
        public override string LoadInformation
        {
            get
            {
                if (this.reference == null)
                {
                    return string.Empty;
                }

                // A Bin file path wins; otherwise the strong name is used, or empty when that is
                // null too.
                return string.IsNullOrEmpty(this.reference.FullPath) ? this.reference.StrongName ?? string.Empty : this.reference.FullPath;
            }
        }

        public static WebSiteProjectAssemblyReference Retrieve(EnvDTE.Project project, string assemblyShortName)
        {
            var webSite = project.Object as VSWebSite;
            if (webSite == null)
            {
                return null;
            }

            // Names are compared case-sensitively and the first match wins; a project that is not
            // a web site, or one with no match, gives null.
            foreach (AssemblyReference reference in webSite.References)
            {
                if (reference.Name == assemblyShortName)
                {
                    return new WebSiteProjectAssemblyReference(project, reference);
                }
            }

            return null;
        }

        public override void Remove()
        {
            // Needs a reference already held, either from the constructor or from AddToProject.
            this.reference.Remove();
        }

        public override void AddToProject(AssemblyWrap assembly)
        {
            var webSite = (VSWebSite)this.Project.Object;
            // A Path-type assembly is added from its file and any other type from the GAC, both
            // using its LoadInformation.
            this.reference = assembly.Type == AssemblyWrapType.Path
                ? webSite.References.AddFromFile(assembly.LoadInformation)
                : webSite.References.AddFromGAC(assembly.LoadInformation);
        }
    }
}
