// Part of the Visual Studio stand-in: the solution service (SVsSolution/IVsSolution) with its
// solution events, and the hierarchy (IVsHierarchy) of each project.
namespace DevEnv
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    public partial class VsSolution : IVsSolution
    {
        private readonly Dte dte;
        private readonly Dictionary<uint, IVsSolutionEvents> sinks = new Dictionary<uint, IVsSolutionEvents>();
        private uint lastCookie;

        public VsSolution(Dte dte)
        {
            this.dte = dte;
        }

        /// <summary>Opens the solution and tells every sink, as Visual Studio does once the solution has loaded.</summary>
        public void OpenSolution(string path)
        {
            if (this.dte.StandInSolution.IsOpen)
            {
                this.CloseSolution();
            }
            this.dte.StandInSolution.Open(path);
            foreach (var sink in this.Sinks())
            {
                sink.OnAfterOpenSolution(null, 1);
                var loadEvents = sink as IVsSolutionLoadEvents;
                if (loadEvents != null)
                {
                    loadEvents.OnAfterBackgroundSolutionLoadComplete();
                }
            }
        }

        public void CloseSolution()
        {
            foreach (var sink in this.Sinks())
            {
                sink.OnBeforeCloseSolution(null);
            }
            this.dte.StandInSolution.Close();
            this.dte.StandInSelectedItems.Select(null);
            foreach (var sink in this.Sinks())
            {
                sink.OnAfterCloseSolution(null);
            }
        }

        public int AdviseSolutionEvents(IVsSolutionEvents pSink, out uint pdwCookie)
        {
            lock (this.sinks)
            {
                pdwCookie = ++this.lastCookie;
                this.sinks[pdwCookie] = pSink;
            }
            return VSConstants.S_OK;
        }

        public int UnadviseSolutionEvents(uint dwCookie)
        {
            lock (this.sinks)
            {
                this.sinks.Remove(dwCookie);
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Only these five properties are answered here and any other gives E_NOTIMPL, whereas
        /// Visual Studio answers many more.
        /// </summary>
        public int GetProperty(int propid, out object pvar)
        {
            var solution = this.dte.StandInSolution;
            switch ((__VSPROPID)propid)
            {
                case __VSPROPID.VSPROPID_IsSolutionOpen:
                    pvar = solution.IsOpen;
                    return VSConstants.S_OK;
                case __VSPROPID.VSPROPID_SolutionDirectory:
                    pvar = solution.IsOpen ? Path.GetDirectoryName(solution.FullName) + Path.DirectorySeparatorChar : null;
                    return VSConstants.S_OK;
                case __VSPROPID.VSPROPID_SolutionFileName:
                    pvar = solution.IsOpen ? solution.FullName : null;
                    return VSConstants.S_OK;
                case __VSPROPID.VSPROPID_SolutionBaseName:
                    pvar = solution.IsOpen ? Path.GetFileNameWithoutExtension(solution.FullName) : null;
                    return VSConstants.S_OK;
                case __VSPROPID.VSPROPID_ProjectCount:
                    pvar = solution.Count;
                    return VSConstants.S_OK;
                default:
                    pvar = null;
                    return VSConstants.E_NOTIMPL;
            }
        }

        public int GetSolutionInfo(out string pbstrSolutionDirectory, out string pbstrSolutionFile, out string pbstrUserOptsFile)
        {
            var solution = this.dte.StandInSolution;
            pbstrSolutionDirectory = solution.IsOpen ? Path.GetDirectoryName(solution.FullName) + Path.DirectorySeparatorChar : null;
            pbstrSolutionFile = solution.IsOpen ? solution.FullName : null;
            // The user options file is always null in this stub, whereas Visual Studio gives the
            // path of the solution's user options file when a solution is open.
            pbstrUserOptsFile = null;
            return VSConstants.S_OK;
        }

        /// <summary>By unique name or full path, as callers pass either.</summary>
        public int GetProjectOfUniqueName(string pszUniqueName, out IVsHierarchy ppHierarchy)
        {
            var project = this.dte.StandInSolution.ProjectList.FirstOrDefault(p =>
                string.Equals(p.UniqueName, pszUniqueName, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(p.FullName, pszUniqueName, StringComparison.OrdinalIgnoreCase));
            // Each lookup builds a new hierarchy object, so two calls for one project give
            // different objects, unlike Visual Studio, which keeps one hierarchy per loaded
            // project.
            ppHierarchy = project == null ? null : new ProjectHierarchy(project);
            return project == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
        }

        public int GetProjectOfGuid(ref Guid rguidProjectID, out IVsHierarchy ppHierarchy)
        {
            var guid = rguidProjectID;
            var project = this.dte.StandInSolution.ProjectList.FirstOrDefault(p => p.ProjectGuid == guid);
            ppHierarchy = project == null ? null : new ProjectHierarchy(project);
            return project == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
        }

        private List<IVsSolutionEvents> Sinks()
        {
            lock (this.sinks)
            {
                return this.sinks.Values.ToList();
            }
        }
    }

    /// <summary>The hierarchy of a project: its GUIDs and its automation object.</summary>
    public partial class ProjectHierarchy : IVsHierarchy, IVsAggregatableProject
    {
        public ProjectHierarchy(StandInProject project)
        {
            this.Project = project;
        }

        public StandInProject Project { get; private set; }

        /// <summary>
        /// itemid is ignored, so every item answers with the project's values, whereas Visual
        /// Studio answers per item.
        /// </summary>
        public int GetGuidProperty(uint itemid, int propid, out Guid pguid)
        {
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_ProjectIDGuid:
                    pguid = this.Project.ProjectGuid;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_TypeGuid:
                    pguid = new Guid(this.Project.Kind);
                    return VSConstants.S_OK;
                default:
                    pguid = Guid.Empty;
                    return VSConstants.E_NOTIMPL;
            }
        }

        public int GetProperty(uint itemid, int propid, out object pvar)
        {
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_ExtObject:
                    pvar = this.Project;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_Name:
                    pvar = this.Project.Name;
                    return VSConstants.S_OK;
                default:
                    pvar = null;
                    return VSConstants.E_NOTIMPL;
            }
        }

        /// <summary>The ProjectTypeGuids of the project file, else the project's own type.</summary>
        public int GetAggregateProjectTypeGuids(out string pbstrProjTypeGuids)
        {
            pbstrProjTypeGuids = this.Project.File.GetProperty("ProjectTypeGuids") ?? this.Project.Kind;
            return VSConstants.S_OK;
        }
    }
}
