/*
 * Points a project's MSBuild Reference items for a given assembly at that assembly's file, using a
 * relative HintPath, and sets Private to True. GAC assemblies are left untouched. The MSBuild
 * project is taken from the global collection when it is already loaded, otherwise it is loaded
 * from the project file. The project wrapper is refreshed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Build.Evaluation;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Helpers
{
    public class EnsureHintPathHelper
    {
        public void EnsureHintPath(IProjectWrap project, AssemblyWrap currentReference)
        {
            if (currentReference.Type == AssemblyWrapType.Gac)
            {
                return;
            }

            Project msbuildProject = this.GetMSBuildProject(project);
            ICollection<ProjectItem> references = msbuildProject.GetItems("Reference");

            foreach (ProjectItem reference in references)
            {
                System.Reflection.AssemblyName referenceAssemblyName = null;

                try
                {
                    // An Include that does not parse as an assembly name, such as a non-assembly
                    // item, is skipped.
                    referenceAssemblyName = new System.Reflection.AssemblyName(reference.EvaluatedInclude);
                }
                catch
                {
                    // not a real assembly
                }

                if (referenceAssemblyName == null)
                {
                    continue;
                }

                // The simple name is compared case-insensitively, and every matching item is
                // updated, not only the first.
                if (!currentReference.AssemblyName.Name.Equals(referenceAssemblyName.Name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // Replace hint path.
                Uri physicalPathUri = new Uri(currentReference.PhysicalPath);
                Uri projectUri = new Uri(project.ProjectFolderPath);
                // Example: project folder C:\Sln\App\ and assembly C:\Sln\Lib\A.dll give
                // "../Lib/A.dll", which becomes ..\Lib\A.dll below.
                Uri u = projectUri.MakeRelativeUri(physicalPathUri);
                // Unescaping turns sequences such as %20 back into spaces.
                string relative = Uri.UnescapeDataString(u.ToString().Replace('/', System.IO.Path.DirectorySeparatorChar));
                reference.SetMetadataValue("HintPath", relative);
                reference.SetMetadataValue("Private", "True");
            }

            project.Refresh();
        }

        protected virtual Project GetMSBuildProject(IProjectWrap project)
        {
            Project msbuildProject = ProjectCollection
                .GlobalProjectCollection
                .GetLoadedProjects(project.DteProject.FullName)
                .FirstOrDefault();

            // Used when no loaded instance exists for this project file.
            if (msbuildProject == null)
            {
                msbuildProject = new Project(project.DteProject.FullName);
            }

            return msbuildProject;
        }
    }
}
