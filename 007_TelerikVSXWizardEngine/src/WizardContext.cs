/*
 * Holds the state a wizard runs against: the target project, a service provider, and DTE and log
 * service objects that are obtained lazily. Visual Studio services come through GetService, which
 * hands this.serviceProvider to CachingVSServiceFactory, and DTE is fetched that way on first use.
 * The selected-folder and solution-directory lookups read from DTE and fall back to the project
 * folder or an empty string. The target framework comes from a constructor value when one was
 * given and from the project otherwise, and Reinitialize swaps the project and drops the given
 * value.
 */
using System;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Internal.VSPackage;
using Telerik.VSX.Shell.Helpers;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.WizardEngine
{
    /// <summary>
    /// An execution context that has the current project, current selection and the settings.
    /// </summary>
    public abstract class WizardContext : IAdvancedWizardContext
    {
        private EnvDTE.DTE dte;
        private IProjectWrap project;
        private IServiceProvider serviceProvider;
        /// <summary>
        /// True only when the three-argument constructor supplied targetFramework. Reinitialize
        /// clears it, so GetTargetFramework then asks the project instead.
        /// </summary>
        private bool targetFrameworkDetermined;
        private Version targetFramework;
        private ILogService logService;

        public abstract ProductInfo ProductInfo { get; }

        public WizardContext(IProjectWrap project, IServiceProvider serviceProvider)
        {
            this.project = project;
            this.serviceProvider = serviceProvider;
            this.targetFrameworkDetermined = false;
        }

        public WizardContext(IProjectWrap project, IServiceProvider serviceProvider, Version targetFramework)
            : this(project, serviceProvider)
        {
            this.targetFramework = targetFramework;
            this.targetFrameworkDetermined = true;
        }

        /// <summary>
        /// Fetched lazily. If GetService returns null, the field stays null and the next read asks
        /// again.
        /// </summary>
        public virtual EnvDTE.DTE DTE
        {
            get
            {
                if (this.dte == null)
                {
                    this.dte = this.GetService<EnvDTE.DTE>();
                }

                return this.dte;
            }
        }

        public IServiceProvider ServiceProvider
        {
            get { return this.serviceProvider; }
        }

        public virtual IProjectWrap Project
        {
            get
            {
                return this.project;
            }
        }

        /// <summary>
        /// Created by CreateLogService on first read unless a value was set; setting null makes the
        /// next read create a new one.
        /// </summary>
        public virtual ILogService LogService
        {
            get
            {
                if (this.logService == null)
                {
                    this.logService = this.CreateLogService();
                }

                return this.logService;
            }
            set
            {
                this.logService = value;
            }
        }

        public TService GetService<TService>() where TService : class
        {
            return (TService)CachingVSServiceFactory.Instance.GetService<TService>(this.serviceProvider);
        }

        /// <summary>
        /// Returns the folder of the first selected item: the item's own path for a folder, or the
        /// containing directory for a file. With nothing usable selected it returns the project
        /// folder, or an empty string when there is also no project. For example, a selected file
        /// at ...\Views\Home.cs yields ...\Views.
        /// </summary>
        public virtual string GetSelectedFolder()
        {
            SelectedItem selectedItem = this.GetSelectedItem();

            if (selectedItem != null && selectedItem.ProjectItem != null)
            {
                // Path of the selected item (file or folder)
                string selectedItemPath = selectedItem.ProjectItem.FileNames[1];

                // If a file is selected we take its folder
                if (System.IO.File.Exists(selectedItemPath))
                {
                    // File.Exists is false for a directory, so a selected folder keeps its own
                    // path and only file paths are cut back to their parent.
                    selectedItemPath = System.IO.Path.GetDirectoryName(selectedItemPath);
                }

                return selectedItemPath;
            }
            else if (this.Project != null)
            {
                return this.Project.ProjectFolderPath;
            }

            return string.Empty;
        }

        public SelectedItem GetSelectedItem()
        {
            // DTE collections are one-based, so Item(1) is the first selected item.
            var result = this.DTE.SelectedItems.Item(1);

            return result;
        }

        public virtual Version GetTargetFramework()
        {
            if (this.targetFrameworkDetermined)
            {
                return this.targetFramework;
            }

            // With no project and no value from the constructor, this falls back to
            // TargetFrameworkConstants.Net20Version.
            if (this.Project == null)
            {
                return TargetFrameworkConstants.Net20Version;
            }

            return this.Project.TargetFramework;
        }

        public virtual void Reinitialize(IProjectWrap project)
        {
            this.project = project;
            this.targetFrameworkDetermined = false;
        }

        public virtual string GetSolutionDirectory()
        {
            string fullSolutionPath;
            if (this.TryGetSolutionFullPath(out fullSolutionPath))
            {
                return System.IO.Path.GetDirectoryName(fullSolutionPath);
            }
            
            return string.Empty;
        }

        protected virtual LogService CreateLogService()
        {
            return new LogService(this.DTE);
        }

        private bool TryGetSolutionFullPath(out string solutionFullPath)
        {
            try
            {
                // Any exception from GetFullPath becomes an empty path, and the empty path makes
                // this method return false.
                solutionFullPath = this.DTE.Solution.GetFullPath();
            }
            catch (Exception)
            {
                solutionFullPath = string.Empty;
            }

            if (string.IsNullOrEmpty(solutionFullPath))
            {
                return false;
            }

            return true;
        }
    }
}
