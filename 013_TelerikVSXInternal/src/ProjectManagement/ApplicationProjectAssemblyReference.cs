using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.FileSystem;
using VSLangProj;

namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// An assembly reference of a project that exposes VSLangProj references (C#, VB).
    /// </summary>
    public class ApplicationProjectAssemblyReference : ProjectAssemblyReferenceBase
    {
        private Reference reference;

        public ApplicationProjectAssemblyReference(EnvDTE.Project project, Reference reference)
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
        /// A reference resolved from the global assembly cache gives its full name, so it is not
        /// mistaken for a file of a distribution; any other resolved reference gives its path.
        /// </summary>
        public override string LoadInformation
        {
            get
            {
                if (this.reference == null)
                {
                    return string.Empty;
                }

                var path = this.reference.Path;
                var isStrongNamed = this.reference.StrongName && !string.IsNullOrEmpty(this.reference.PublicKeyToken);
                if (isStrongNamed && (string.IsNullOrEmpty(path) || new GacPathDetector(path).IsGacBased()))
                {
                    return string.Format(
                        "{0}, Version={1}, Culture={2}, PublicKeyToken={3}",
                        this.reference.Name,
                        this.reference.Version,
                        string.IsNullOrEmpty(this.reference.Culture) ? "neutral" : this.reference.Culture,
                        this.reference.PublicKeyToken.ToLowerInvariant());
                }

                return path ?? string.Empty;
            }
        }

        /// <summary>
        /// The version the project records for the reference, known even when it is not resolved.
        /// </summary>
        public override string Version
        {
            get
            {
                return this.reference != null ? this.reference.Version : null;
            }
        }

        public bool SpecificVersion
        {
            get
            {
                var reference3 = this.reference as VSLangProj80.Reference3;
                return reference3 != null && reference3.SpecificVersion;
            }
            set
            {
                var reference3 = this.reference as VSLangProj80.Reference3;
                if (reference3 != null)
                {
                    reference3.SpecificVersion = value;
                }
            }
        }

        /// <summary>
        /// Returns null when the project has no reference of that short name or exposes no
        /// VSLangProj references.
        /// </summary>
        public static ApplicationProjectAssemblyReference Retrieve(EnvDTE.Project project, string assemblyShortName)
        {
            var vsProject = project.Object as VSProject;
            if (vsProject == null)
            {
                return null;
            }

            foreach (Reference reference in vsProject.References)
            {
                if (reference.Name == assemblyShortName)
                {
                    return new ApplicationProjectAssemblyReference(project, reference);
                }
            }

            return null;
        }

        public override void Remove()
        {
            this.reference.Remove();
        }

        /// <summary>
        /// Adds the assembly by its load information: a file path, or a full name for the global
        /// assembly cache.
        /// </summary>
        public override void AddToProject(AssemblyWrap assembly)
        {
            var vsProject = (VSProject)this.Project.Object;
            this.reference = vsProject.References.Add(assembly.LoadInformation);
        }
    }
}
