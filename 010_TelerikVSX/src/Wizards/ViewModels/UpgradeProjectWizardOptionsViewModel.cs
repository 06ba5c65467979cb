/*
 * Holds the options of a project upgrade wizard: whether to show or update the toolbox, whether to
 * create a backup and show its log (both on by default), and the backup directory. On first read
 * the directory defaults to the folder of the open solution, or to the user's Personal folder when
 * the solution has no path. A backup folder validator checks the directory against Projects, and
 * this check is rerun whenever the directory is set and whenever IsSelectedDirectoryValid is read.
 * The browse command opens an IFolderSelector, preselecting the current directory when it is a
 * valid path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Shell.Helpers;

namespace Telerik.VSX.Wizards.ViewModels
{
	class UpgradeProjectWizardOptionsViewModel : ViewModelBase, IWizardControlModel
    {
        /// <summary>
        /// Format string whose placeholder receives the solution path that could not be split.
        /// </summary>
        private const string IllegalPathError = "Solution folder path is in illegal form: {0}";

        /// <summary>
        /// FolderBrowserDialogWrapper when built with the parameterless constructor; any
        /// IFolderSelector can be injected instead.
        /// </summary>
        private readonly IFolderSelector folderBrowserDialog;
        private bool shouldShowToolbox;
        private bool shouldUpdateToolbox;
        /// <summary>
        /// Backup and its log are enabled unless the user turns them off.
        /// </summary>
        private bool shouldCreateBackup = true;
        private bool shouldShowBackupLog = true;
        private string selectedDirectory;
        private bool isSelectedDirectoryValid;
        private IBackupFolderValidator backupFolderValidator;

        public UpgradeProjectWizardOptionsViewModel()
            : this(new FolderBrowserDialogWrapper())
        {
		}

        public UpgradeProjectWizardOptionsViewModel(IFolderSelector folderSelector)
        {
            this.folderBrowserDialog = folderSelector;
        }

        public virtual WizardContextUIComponentsBase WizardContext { get; set; }

        public IList<IProjectWrapUIComponents> Projects { get; set; }

        public bool ShouldShowToolbox
        {
            get
            {
                return this.shouldShowToolbox;
            }
            set
            {
                if (value != this.shouldShowToolbox)
                {
                    this.shouldShowToolbox = value;
                    this.RaisePropertyChanged("ShouldShowToolbox");
                }
            }
        }

        public bool ShouldUpdateToolbox
        {
            get
            {
                return this.shouldUpdateToolbox;
            }
            set
            {
                if (value != this.shouldUpdateToolbox)
                {
                    this.shouldUpdateToolbox = value;
                    this.RaisePropertyChanged("ShouldUpdateToolbox");
                }
            }
        }

        public bool ShouldCreateBackup
        {
            get
            {
                return this.shouldCreateBackup;
            }
            set
            {
                if (value != this.shouldCreateBackup)
                {
                    this.shouldCreateBackup = value;
                    this.RaisePropertyChanged("ShouldCreateBackup");
                }
            }
        }
        public bool ShouldShowBackupLog
        {
            get
            {
                return this.shouldShowBackupLog;
            }
            set
            {
                if (value != this.shouldShowBackupLog)
                {
                    this.shouldShowBackupLog = value;
                    this.RaisePropertyChanged("ShouldShowBackupLog");
                }
            }
        }
        
        public string SelectedDirectory
        {
            get
            {
                // A null field means no directory has been chosen yet, so the default is computed
                // on read; assigning null later has the same effect.
                if (this.selectedDirectory == null)
                {
                    this.selectedDirectory = this.GetInitialSelectedDirectory();
                }

                return this.selectedDirectory;
            }
            
            set
            {
                if (this.selectedDirectory != value)
                {
                    this.selectedDirectory = value;
                    // The field is updated first because validation reads SelectedDirectory, so
                    // assigning null resolves to the default directory during this call.
                    this.IsSelectedDirectoryValid = this.GetIsSelectedDirectoryValid();
                    this.RaisePropertyChanged("SelectedDirectory");
                }
            }
        }

        public bool IsSelectedDirectoryValid
        {
            get
            {
                // Recomputed and stored on every read without raising a notification, so a value
                // assigned through the setter lasts only until the next read.
                this.isSelectedDirectoryValid = this.GetIsSelectedDirectoryValid();
                return this.isSelectedDirectoryValid;
            }
            
            set
            {
                if (this.isSelectedDirectoryValid != value)
                {
                    this.isSelectedDirectoryValid = value;
                    this.RaisePropertyChanged("IsSelectedDirectoryValid");
                }
            }
        }

		/// <summary>
		/// Each read returns a new command; executing it runs CreateBrowseCommand.
		/// </summary>
		public ICommand BrowseCommand
        {
            get
            {
                return new DelegateCommand(
                    o => this.CreateBrowseCommand());
            }
        }

        /// <summary>
        /// Created on first use through the virtual factory, so subclasses can supply another
        /// validator.
        /// </summary>
        private IBackupFolderValidator BackupFolderValidator
        {
            get
            {
                if (this.backupFolderValidator == null)
                {
                    this.backupFolderValidator = this.CreateBackupFolderValidator();
                }

                return this.backupFolderValidator;
            }
        }

        protected virtual IBackupFolderValidator CreateBackupFolderValidator()
        {
            return new BackupFolderValidator();
        }

		private string GetInitialSelectedDirectory()
		{
			string solutionPath = this.WizardContext.DTE.Solution.GetFullPath();

			if (string.IsNullOrEmpty(solutionPath))
			{
				// With no solution path, the user's Personal folder is the default.
				return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}

            string initialSelectedDirectoryPath = string.Empty;

			try
			{
                // Directory part of the solution file path, for example C:\Work\App for
                // C:\Work\App\App.sln.
                initialSelectedDirectoryPath = System.IO.Path.GetDirectoryName(solutionPath);
                return initialSelectedDirectoryPath;
			}
			catch (ArgumentException ex)
			{
				// Only ArgumentException is wrapped, with the solution path in the message and the
				// original as inner exception; other exceptions propagate unchanged.
				throw new ArgumentException(string.Format(IllegalPathError, solutionPath), ex);
			}
		}

        private bool GetIsSelectedDirectoryValid()
		{
            // Reading SelectedDirectory here may trigger the default-directory lookup; Projects is
            // passed as it stands.
            return this.BackupFolderValidator.IsValid(this.SelectedDirectory, this.Projects);
        }

		private void CreateBrowseCommand()
		{
            var pathValidator = new PathValidator();
            // The current directory is offered as the starting point only when PathValidator
            // accepts it; otherwise no preselection is made.
            if (pathValidator.IsPathValid(this.SelectedDirectory))
            {
                this.folderBrowserDialog.SetPreselectedPath(this.SelectedDirectory);
            }

            var selectedFolder = this.folderBrowserDialog.SelectFolder();

			// A null or empty result leaves SelectedDirectory unchanged. A new folder goes through
			// the setter, which also revalidates it.
			if (!string.IsNullOrEmpty(selectedFolder))
			{
                this.SelectedDirectory = selectedFolder;
			}
		}
    }
}
