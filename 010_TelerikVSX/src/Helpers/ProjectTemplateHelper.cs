/*
 * Locates a Visual Studio project template by zip file name and language through the DTE solution,
 * and uses it to add a new project. GetProjectTemplatePath appends a target-framework parameter to
 * the template path. CreateProject adds a project from that path and then finds it by name among
 * the solution's top-level projects. CheckProjectTemplateExists turns any failure of the lookup
 * into false.
 */
using EnvDTE;
using EnvDTE80;
using Solution2 = EnvDTE80.Solution2;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Helpers
{
    public static class ProjectTemplateHelper
    {
        public static bool CheckProjectTemplateExists(string templateZipFileName, DTE dte, System.Version targetFramework, ProjectLanguage projectLanguage)
        {
            try
            {
                // Any exception, including the unsupported-framework one, is reported as "does not
                // exist".
                var result = !string.IsNullOrEmpty(GetProjectTemplatePath(templateZipFileName, dte, projectLanguage, targetFramework));
                return result;
            }
            catch
            {
                return false;
            }
        }

        public static Project CreateProject(DTE dte, string templateZipFileName, string complimentaryProjectName, string destination, ProjectLanguage projectLanguage, System.Version targetFramework)
        {
            Solution2 solution = (Solution2)dte.Solution;
            var projectTemplatePath = GetProjectTemplatePath(templateZipFileName, dte, projectLanguage, targetFramework);
            solution.AddFromTemplate(projectTemplatePath, destination, complimentaryProjectName, false);
            // The project is found by name afterwards, so it is null if no top-level project has
            // that name.
            Project project = GetProjectByName(solution, complimentaryProjectName);
            return project;
        }

        public static string GetProjectTemplatePath(string templateZipFileName, DTE dte, ProjectLanguage projectLanguage, System.Version targetFramework)
        {
            // Frameworks older than 2.0 are rejected before the solution is touched.
            if (targetFramework < TargetFrameworkConstants.Net20Version)
            {
                throw new System.InvalidOperationException("Unsupported target .NET framework version.");
            }

            Solution2 solution = (Solution2)dte.Solution;
            var projectTemplatePath = solution.GetProjectTemplate(templateZipFileName, ProjectWrapBase.GetProjectLanguageAsString(projectLanguage));
			// Example: a template path P with framework 4.5 becomes
			// "P|$targetframeworkversion$=4.5".
			projectTemplatePath = string.Format("{0}|$targetframeworkversion$={1}", projectTemplatePath, targetFramework.ToString());
            return projectTemplatePath;
        }

        private static Project GetProjectByName(Solution2 solution, string projectName)
        {
            // DTE collections are 1-based, hence the index runs from 1 to Count.
            for (int i = 1; i < solution.Projects.Count + 1; i++)
            {
                if (solution.Projects.Item(i).Name == projectName)
                {
                    return solution.Projects.Item(i);
                }
            }

            // return null if project is not found.
            return null;
        }
    }
}
