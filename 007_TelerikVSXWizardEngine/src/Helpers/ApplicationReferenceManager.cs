/*
 * UpdateReferences resolves every key to an assembly through the factory, runs the removal pass,
 * then ensures each wanted assembly in list order. Each removal and each add is logged to the
 * context's log service for the project under one title. A failed add is logged as an error
 * instead of thrown, so later assemblies are still tried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfiguration;

namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// Brings a project's assembly references in line with a list of assemblies, each given by its
    /// load information (a file path or an assembly name): existing references that the removal
    /// check picks and that are not wanted any more are removed, then each listed assembly is
    /// referenced, replacing a reference of the same name that points at another assembly.
    /// </summary>
    public class ApplicationReferenceManager
    {
        private const string AssemblyReferenceLogTitle = "Assembly Reference";
        private const string RemovedLogDetailFormat = "Removed reference {0}.";
        private const string FailedLogDetailFormat = "Failed to add reference {0}. {1}";

        private readonly IAdvancedWizardContext wizardContext;
        private readonly IProjectWrap project;
        /// <summary>
        /// Load information strings, one per assembly; their order is the order the references are
        /// added in.
        /// </summary>
        private readonly IList<string> assemblyReferenceKeys;
        /// <summary>
        /// Null turns the removal pass off. Otherwise it is called once for each existing reference
        /// whose name is not among the wanted assemblies.
        /// </summary>
        private readonly Func<IReferenceInfo, bool> shouldRemoveReference;

        /// <summary>
        /// References the assemblies in the context's project and removes nothing else.
        /// </summary>
        public ApplicationReferenceManager(IAdvancedWizardContext wizardContext, IList<string> assemblyReferenceKeys)
            : this(wizardContext, wizardContext.Project, assemblyReferenceKeys, null)
        {
        }

        public ApplicationReferenceManager(IAdvancedWizardContext wizardContext, IProjectWrap project, IList<string> assemblyReferenceKeys, Func<IReferenceInfo, bool> shouldRemoveReference)
        {
            this.wizardContext = wizardContext;
            this.project = project;
            this.assemblyReferenceKeys = assemblyReferenceKeys;
            this.shouldRemoveReference = shouldRemoveReference;
        }

        /// <summary>
        /// When set, a reference to the right assembly that resolves from another file is added
        /// again from the listed file, so its hint path points there.
        /// </summary>
        public bool ShouldEnsureHintPaths { get; set; }

        public void UpdateReferences()
        {
            var wantedAssemblies = new List<AssemblyWrap>();
            foreach (string key in this.assemblyReferenceKeys)
            {
                wantedAssemblies.Add(AssemblyWrapFactory.Instance.GetAssembly(key));
            }

            // Removal runs before any add, so the list it walks holds only the references the
            // project had on entry.
            this.RemoveUnwantedReferences(wantedAssemblies);

            foreach (AssemblyWrap assembly in wantedAssemblies)
            {
                this.EnsureReference(assembly);
            }
        }

        private void RemoveUnwantedReferences(IList<AssemblyWrap> wantedAssemblies)
        {
            if (this.shouldRemoveReference == null)
            {
                return;
            }

            IList<ProjectAssemblyReferenceBase> references = this.project.GetAssemblyReferences();
            if (references == null)
            {
                return;
            }

            foreach (ProjectAssemblyReferenceBase reference in references)
            {
                // A reference whose name matches a wanted assembly, ignoring case, is kept even if
                // the predicate would pick it. For example, an older version of a wanted assembly
                // stays here, and EnsureReference replaces it later.
                if (IsWanted(reference, wantedAssemblies) || !this.shouldRemoveReference(new ReferenceInfo(reference)))
                {
                    continue;
                }

                reference.Remove();
                this.wizardContext.LogService.Success(this.project.ProjectName, AssemblyReferenceLogTitle, string.Format(RemovedLogDetailFormat, reference.Name));
            }
        }

        private void EnsureReference(AssemblyWrap assembly)
        {
            // The lookup is by simple name, so a reference to another version or file of the same
            // name is found. It is removed and added again unless Equals holds and no hint path is
            // needed.
            ProjectAssemblyReferenceBase existingReference = this.project.GetAssemblyReference(assembly.AssemblyName.Name);
            if (existingReference != null)
            {
                if (existingReference.Equals(assembly) && !this.NeedsHintPath(existingReference, assembly))
                {
                    return;
                }

                existingReference.Remove();
            }

            // A failed add is logged with the exception message and not rethrown. By then any
            // existing reference of that name has already been removed.
            try
            {
                ProjectAssemblyReferenceBase newReference = this.project.CreateAssemblyReference();
                newReference.AddToProject(assembly);
                this.wizardContext.LogService.Success(this.project.ProjectName, AssemblyReferenceLogTitle, assembly.LoadInformation);
            }
            catch (Exception ex)
            {
                this.wizardContext.LogService.Error(this.project.ProjectName, AssemblyReferenceLogTitle, string.Format(FailedLogDetailFormat, assembly.LoadInformation, ex.Message));
            }
        }

        private bool NeedsHintPath(ProjectAssemblyReferenceBase reference, AssemblyWrap assembly)
        {
            // Only an assembly listed by file path can set a hint path. One given by name never
            // forces a re-add.
            if (!this.ShouldEnsureHintPaths || !AssemblyWrap.IsPath(assembly.LoadInformation))
            {
                return false;
            }

            return !ArePathsEqual(reference.LoadInformation, assembly.LoadInformation);
        }

        private static bool IsWanted(ProjectAssemblyReferenceBase reference, IList<AssemblyWrap> wantedAssemblies)
        {
            foreach (AssemblyWrap assembly in wantedAssemblies)
            {
                if (string.Equals(reference.Name, assembly.AssemblyName.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool ArePathsEqual(string path1, string path2)
        {
            // A missing path on either side counts as different. So when hint paths are ensured, a
            // reference without load information is added again from the listed file.
            if (string.IsNullOrEmpty(path1) || string.IsNullOrEmpty(path2))
            {
                return false;
            }

            // Both paths are made absolute before a case-insensitive ordinal compare, so relative
            // and differently cased forms of one file match.
            return string.Equals(Path.GetFullPath(path1), Path.GetFullPath(path2), StringComparison.OrdinalIgnoreCase);
        }
    }
}
