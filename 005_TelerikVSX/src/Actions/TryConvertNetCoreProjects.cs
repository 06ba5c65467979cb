/*
 * Converts the selected projects with CoreProjectConverter while they are unloaded from the
 * solution. Execute first runs Initialize, which stores the SelectedProjects argument and resolves
 * the output window writer into fields that later steps rely on. It then captures the project
 * paths, saves the projects, unloads each one that maps to a hierarchy, and converts the projects
 * by path. Afterwards it reloads exactly the projects it unloaded. The converter's text output is
 * written to the output window only after the reload.
 */
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Converter;
using Telerik.VSX.Internal.VSPackage;
using Telerik.VSX.Shell.Contracts;
using Telerik.VSX.Shell.Helpers;
using Telerik.VSX.Shell.ProjectBuilder;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    internal class TryConvertNetCoreProjects : ActionBase
    {
        /// <summary>
        /// This is the root item id.
        /// </summary>
        private const uint VSITEMID_ROOT = Microsoft.VisualStudio.VSConstants.VSITEMID_ROOT;

        /// <summary>
        /// Maps DTE projects to IVsHierarchy so that their project GUIDs can be read for unload and
        /// reload.
        /// </summary>
        private readonly IProjectMapper projectMapper;

        private IEnumerable<EnvDTE.Project> selectedProjects;

        /// <summary>
        /// Set in Initialize. The as cast leaves it null if the resolved service is not an
        /// OutputWindowWriter.
        /// </summary>
        private IOutputWindowWriter outputWindow;

        public TryConvertNetCoreProjects()
        {
            this.projectMapper = new COMProjectMapper();
        }

        #region Overrides of ActionBase

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            this.Initialize(arguments);

            // Paths are captured up front. The converter receives these paths, not the Project
            // objects.
            var selectedProjectsPaths = this.selectedProjects.Select(p => p.FullName).ToList();
            // Saving before the unload puts pending edits on disk before the converter works from
            // the saved paths.
            this.SaveModifiedProjects();
            // Null if the solution service does not implement IVsSolution4.
            var solution = CachingVSServiceFactory.Instance.GetService<SVsSolution>() as IVsSolution4;

            IEnumerable<Guid> unloadedProjectGuids = Enumerable.Empty<Guid>();
            string output = string.Empty;
            // Run blocks the calling thread until the unload, the conversion and the window
            // display finish. Results come back through the captured locals.
            ThreadHelper.JoinableTaskFactory.Run(async () =>
            {
                unloadedProjectGuids = await UnloadProjectsAsync(solution);
                output = await CoreProjectConverter.Instance.ConvertProjects(selectedProjectsPaths);
                await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();
                await this.outputWindow.ShowWindowAsync();
            });

            // Only the GUIDs that were actually unloaded are reloaded. This happens on the calling
            // thread after Run returns.
            this.ReloadProjects(solution, unloadedProjectGuids);
            this.outputWindow.WriteLine(output);
        }

        #endregion

        private void Initialize(IPropertyDataDictionary arguments)
        {
            // SelectedProjects is the only argument this action requires.
            if (!arguments.ContainsKey("SelectedProjects"))
            {
                throw new ArgumentException("Required argument SelectedProjects is missing.");
            }

            // The value must implement IEnumerable<EnvDTE.Project>, or this cast throws.
            this.selectedProjects = (IEnumerable<EnvDTE.Project>)arguments["SelectedProjects"].Value;

            ThreadHelper.JoinableTaskFactory.Run(async () =>
            {
                var windowService = await CachingVSServiceFactory.Instance.GetServiceAsync<OutputWindowWriter>();
                this.outputWindow = windowService as OutputWindowWriter;
            });
        }

        private void SaveModifiedProjects()
        {
            foreach (var project in this.selectedProjects)
            {
                project.Save();
            }
        }

        /// <summary>
        /// Projects for which the mapper returns no hierarchy are skipped, so they are neither
        /// unloaded nor reloaded later.
        /// </summary>
        private async Task<IEnumerable<Guid>> UnloadProjectsAsync(IVsSolution4 solution)
        {
            var unloadedProjectGuids = new List<Guid>();

            foreach (var project in this.selectedProjects)
            {
                // ConfigureAwait(false) may continue on a background thread, so execution returns
                // to the main thread before the following hierarchy and solution COM calls.
                var projectHierarchy = await this.projectMapper.GetVsHierarchyAsync(project).ConfigureAwait(false);
                await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();

                if(projectHierarchy != null)
                {
                    var projectGuid = this.GetProjectGuid(projectHierarchy);
                    this.UnloadProject(solution, projectGuid);
                    // GUIDs are collected in selection order, and ReloadProjects replays them in
                    // that order.
                    unloadedProjectGuids.Add(projectGuid);
                }
            }

            return unloadedProjectGuids;
        }

        private void ReloadProjects(IVsSolution4 solution, IEnumerable<Guid> unloadedProjectGuids)
        {
            foreach (var guid in unloadedProjectGuids)
            {
                this.ReloadProject(solution, guid);
            }
        }

        private Guid GetProjectGuid(IVsHierarchy projectHierarchy)
        {
            Guid projectGuid;
            projectHierarchy.GetGuidProperty(VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ProjectIDGuid, out projectGuid);
            return projectGuid;
        }

        private void UnloadProject(IVsSolution4 solution, Guid projectGuid)
        {
            solution.UnloadProject(ref projectGuid, 0);
        }

        private void ReloadProject(IVsSolution4 solution, Guid projectGuid)
        {
            solution.ReloadProject(ref projectGuid);
        }
    }
}
