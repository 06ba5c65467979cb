/*
 * Opens Visual Studio's Add New Project or Add New Item dialog with a given category and template
 * preselected. For projects it invokes the standard command through the menu command service and
 * passes both names, quoted, as the command argument. For items a nested wrapper resolves the
 * current shell selection to a hierarchy, maps that to the DTE project and back to an IVsProject
 * through the solution, then calls the add-item dialog service with the selected item's location.
 * A missing DTE, selection, project or dialog service ends the item path quietly, while the two
 * conversion helpers throw on invalid input.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;

namespace Telerik.VSX.Helpers
{
    internal static class VSTemplateDialogHelper
    {
        private const int AddNewProjectCommandId = 415;

        public static void SelectProjectTemplate(IServiceProvider serviceProvider, string categoryName, string templateName)
        {
            // The as cast gives null when the service is not a MenuCommandService, and the
            // GlobalInvoke call then throws NullReferenceException.
            var menuCommandService = serviceProvider.GetService(typeof(IMenuCommandService)) as MenuCommandService;
            var commandId = new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, AddNewProjectCommandId);
            // Category Web and template Site give the argument "Web" "Site".
            menuCommandService.GlobalInvoke(commandId, string.Format("\"{0}\" \"{1}\"", categoryName, templateName));
        }

        internal static void SelectItemTemplate(IServiceProvider serviceProvider, string categoryName, string templateName)
        {
            var dlgWrapper = new NewItemTemplateDialogWrapper(serviceProvider);
            dlgWrapper.SelectItemTemplate(categoryName, templateName);
        }

        /// <summary>
        /// Keeps the service provider so that each step of the item path can look up the services
        /// it needs.
        /// </summary>
        private class NewItemTemplateDialogWrapper
        {
            private IServiceProvider serviceProvider;

            public NewItemTemplateDialogWrapper(IServiceProvider serviceProvider)
            {
                this.serviceProvider = serviceProvider;
            }

            internal void SelectItemTemplate(string categoryName, string templateName)
            {
                DTE dte = serviceProvider.GetService(typeof(DTE)) as DTE;
                if (dte == null)
                {
                    return;
                }

                // Passed by ref as the dialog's filter string and starts empty.
                string str = string.Empty;
                // Receives the item id of the current selection; the dialog uses it as the place
                // to add the item.
                uint uid;

                //get the current project selection as a IVsHierarchy
                IVsHierarchy hierarchy = GetCurrentVSHierarchySelection(out uid);
                if (hierarchy == null)
                {
                    return;
                }

                //get DTE project from IVsHierarchy
                EnvDTE.Project project = GetDteProject(hierarchy);
                if (project == null)
                {
                    return;
                }

                //cast DTE project as VsProject
                IVsProject project2 = ToVsProject(project);
                if (project2 == null)
                {
                    return;
                }

                //service used to actually open the dialog
                IVsAddProjectItemDlg service = serviceProvider.GetService(typeof(IVsAddProjectItemDlg)) as IVsAddProjectItemDlg;
                if (service == null)
                {
                    return;
                }

                int num;
                uint options = 131336u;  //to find a template showing in the add new item dialog, just turn that into hex
                // The project's Kind string names its project type; Guid throws FormatException if
                // it is not in GUID form.
                Guid empty = new Guid(project.Kind);
                string dir = string.Empty;
                // The returned HRESULT is ignored; dir holds whatever the call wrote.
                hierarchy.GetCanonicalName(uid, out dir);
                //if the canonical name is empty, get the path from the project properties
                if (String.IsNullOrEmpty(dir))
                {
                    // Falls back to the project's FullPath property, which throws if the project
                    // has no such property.
                    dir = (string)project.Properties.Item("FullPath").Value;
                }
                service.AddProjectItemDlg(uid, ref empty, project2, options, categoryName, templateName, ref dir, ref str, out num);
            }

            private IVsHierarchy GetCurrentVSHierarchySelection(out uint projectItemId)
            {
                projectItemId = 0;
                IntPtr ppHier;
                IntPtr ppSC;
                IVsMultiItemSelect ppMIS;
                // Uses the package-global service, not the provider given to the wrapper.
                IVsMonitorSelection selsvc = (IVsMonitorSelection)Package.GetGlobalService(typeof(SVsShellMonitorSelection));
                // With several items selected, projectItemId holds the shell's multi-selection id
                // and ppMIS is set.
                selsvc.GetCurrentSelection(out ppHier, out projectItemId, out ppMIS, out ppSC);
                if (ppHier == IntPtr.Zero)
                {
                    return null;
                }

                // Wraps the native pointer as a managed IVsHierarchy; the as cast gives null if it
                // does not implement that interface.
                IVsHierarchy hierarchy = Marshal.GetTypedObjectForIUnknown(ppHier, typeof(IVsHierarchy)) as IVsHierarchy;
                return hierarchy;
            }

            //get dte from the VS hierarchy
            private EnvDTE.Project GetDteProject(IVsHierarchy hierarchy)
            {
                if (hierarchy == null)
                {
                    throw new ArgumentNullException("hierarchy");
                }

                object service = null;

                // Asks the hierarchy root for its automation object, which for project hierarchies
                // is the EnvDTE.Project.
                var x = hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ExtObject, out service);
                if (x == VSConstants.S_OK)
                {
                    // The cast throws InvalidCastException when the root object is not a Project.
                    return (EnvDTE.Project)service;
                }
                else
                {
                    throw new ArgumentException("Hierarchy is not a project.");
                }
            }

            //cast a DTE project as VsProject
            private IVsProject ToVsProject(EnvDTE.Project dteProject)
            {
                if (dteProject == null)
                {
                    throw new ArgumentNullException("project");
                }

                IVsProject project = null;

                IVsSolution solution =
                    this.serviceProvider.GetService(typeof(IVsSolution)) as IVsSolution;

                if (solution != null)
                {
                    IVsHierarchy hierarchy;
                    // Looks the project up by its DTE unique name to reach the shell hierarchy,
                    // which project hierarchies also implement as IVsProject.
                    solution.GetProjectOfUniqueName(dteProject.UniqueName, out hierarchy);

                    project = hierarchy as IVsProject;

                    if (project != null)
                    {
                        return project;
                    }
                }

                // Reached both when the solution service is missing and when the hierarchy is not
                // an IVsProject.
                throw new ArgumentException("Project is not a VS project.");
            }
        }
    }
}
