/*
 * Keeps assembly files that a project carries inside its own folder in step with a file-based
 * distribution. The folder is found lazily from the main assembly's reference: when that reference
 * loads from a path, its project-relative containing directory becomes the in-project directory,
 * and the project items there are listed once. UpdateReferences first checks every distribution
 * file already in that directory for a lock. It then copies each distribution item that is present
 * or selected, points selected references at the copied files and hands back the rewritten
 * selection. UpdateDesignAssemblies replaces design files in a subdirectory of the same folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.ProjectConfiguration
{
	internal class InProjectReferenceManager
	{
		private const string GACDistributionErrorMessage = "You cannot upgrade to a GAC based distribution with your current project configuration.\nTry to manually upgrade or delete the assemblies in your project.";

		private const string AssemblyInUseErrorMessage = "The wizard detected that you have references to assemblies in project and tried to replace them but failed because they were being used.\nTry to manually upgrade or delete the assemblies in your project.";

		private const string AssemblyReferenceLogTitle = "Assembly Reference";

		private readonly IProjectWrap project;
		private readonly ILogService logService;
		private readonly string mainAssemblyName;
		private readonly IProjectFileLocator projectFileLocator;
		private readonly IProjectFileManager projectFileManager;
		/// <summary>
		/// Cached names of the project items in the in-project directory; filled on first read and
		/// never rebuilt for this instance.
		/// </summary>
		private List<string> currentInProjectAssemblyFileNames;
		/// <summary>
		/// Working copy of the caller's selection. ResolveAssembly swaps distribution paths in it
		/// for the copied paths, and UpdateReferences returns it through the ref parameter.
		/// </summary>
		private IList<string> updatedAssemblyLoadInfos;
		private string currentMainAssemblyLoadInfo;
		private string inprojectAssemblyDirectory;
		/// <summary>
		/// The flags let a null result be cached: null means there is no in-project directory, and
		/// without a flag the lookup would repeat on every read.
		/// </summary>
		private bool currentMainAssemblyLoadInfoInitialized = false;
		private bool inprojectAssemblyDirectoryInitialized = false;

		public InProjectReferenceManager()
		{
		}

		public InProjectReferenceManager(IAdvancedWizardContext wizardContext, IDistribution distribution, string mainAssemblyName)
			: this(wizardContext, wizardContext.Project, distribution, mainAssemblyName)
		{
		}

		public InProjectReferenceManager(IAdvancedWizardContext wizardContext, IProjectWrap projectWrap, IDistribution distribution, string mainAssemblyName)
		{
			this.project = projectWrap;
			this.logService = wizardContext.LogService;
			this.Distribution = distribution;
			this.mainAssemblyName = mainAssemblyName;
			// The locator and file manager are built through virtual factories after the project
			// and log service are stored, because the default factories read those fields.
			this.projectFileLocator = this.CreateProjectFileLocator();
			this.projectFileManager = this.CreateProjectFileManager();
		}

		protected IDistribution Distribution { get; private set; }
		protected string CurrentMainAssemblyLoadInfo
		{
			get
			{
				if (!currentMainAssemblyLoadInfoInitialized)
				{
					currentMainAssemblyLoadInfo = this.GetCurrentMainAssemblyLoadInfo();
					currentMainAssemblyLoadInfoInitialized = true;
				}

				return currentMainAssemblyLoadInfo;
			}
		}

		protected string InprojectAssemblyDirectory
		{
			get
			{
				if (!inprojectAssemblyDirectoryInitialized)
				{
					inprojectAssemblyDirectory = this.FindMainAssemblyInProjectDirectory();
					inprojectAssemblyDirectoryInitialized = true;
				}

				return inprojectAssemblyDirectory;
			}
		}

		protected IList<string> CurrentInProjectAssemblyFileNames
		{
			get
			{
				// Read once. An empty list, not null, stands for a project with no in-project
				// directory, so later Contains calls need no null check.
				if (currentInProjectAssemblyFileNames == null)
				{
					currentInProjectAssemblyFileNames = new List<string>();
					if (InprojectAssemblyDirectory != null)
					{
						currentInProjectAssemblyFileNames.AddRange(projectFileLocator.GetProjectItemNames(InprojectAssemblyDirectory));
					}
				}

				return currentInProjectAssemblyFileNames;
			}
		}

		private bool InProjectReferencesUsed
		{
			get
			{
				return this.InprojectAssemblyDirectory != null;
			}
		}

		/// <summary>
		/// Returns without touching the selection when the main reference is not path-based, and
		/// throws for a non-file distribution. Otherwise it checks locks, copies and rewrites; e.g.
		/// a selection holding a distribution path for A.dll comes back holding the project-folder
		/// path of the copied A.dll instead.
		/// </summary>
		public virtual void UpdateReferences(ref IList<string> selectedAssemblyLoadInfos)
		{
			if (!InProjectReferencesUsed)
			{
				return;
			}

			if (!this.IsDistributionFileBased())
			{
				throw new InProjectReferenceManagerException(GACDistributionErrorMessage);
			}

			updatedAssemblyLoadInfos = new List<string>(selectedAssemblyLoadInfos);

			// Locks are checked for all items before any file is copied, so a locked file stops
			// the update before this method changes anything in the folder.
			EnsureCopyPermissions();
			ResolveInProjectAssemblies();

			selectedAssemblyLoadInfos = updatedAssemblyLoadInfos;
		}

		/// <summary>
		/// Only design files whose names already appear as project items in the design subdirectory
		/// are replaced, and a missing subdirectory ends the call. A locked file throws partway
		/// through, and files handled earlier in the loop stay copied.
		/// </summary>
		public virtual void UpdateDesignAssemblies()
		{
			if (!InProjectReferencesUsed)
			{
				return;
			}

			FileBasedDistribution fileBasedDistribution = this.Distribution as FileBasedDistribution;
			string designDirectoryRelativePath = fileBasedDistribution.GetDesignDirectoryRelativePath();
			string designDirectoryAbsolutePath = Path.Combine(this.InprojectAssemblyDirectory, designDirectoryRelativePath);
			if (!this.projectFileManager.ProjectDirectoryExists(designDirectoryAbsolutePath))
			{
				return;
			}

			IList<string> designAssemblyFiles = fileBasedDistribution.GetDesignAssemblyFiles();
			foreach (string designAssemblyFile in designAssemblyFiles)
			{
				string fileName = Path.GetFileName(designAssemblyFile);
				if (!projectFileLocator.GetProjectItemNames(designDirectoryAbsolutePath).Contains(fileName))
				{
					continue;
				}

				string targetFilePath = Path.Combine(designDirectoryAbsolutePath, fileName);
				if (projectFileManager.CheckIfLocked(targetFilePath))
				{
					throw new InProjectReferenceManagerException(AssemblyInUseErrorMessage);
				}

				projectFileManager.CopyFile(designAssemblyFile, designDirectoryAbsolutePath);
			}
		}

		protected virtual bool IsDistributionFileBased()
		{
			return this.Distribution is FileBasedDistribution;
		}

		protected virtual IProjectFileLocator CreateProjectFileLocator()
		{
			ProjectFileLocator locator = new ProjectFileLocator(project);
			return locator;
		}

		protected virtual IProjectFileManager CreateProjectFileManager()
		{
			return new ProjectFileManager(project, logService);
		}

		/// <summary>
		/// Only items whose file name is already listed in the in-project directory are checked,
		/// because the others will be new files.
		/// </summary>
		private void EnsureCopyPermissions()
		{
			foreach (IDistributionItem distributionItem in Distribution.Items)
			{
				string loadInfo = distributionItem.AssemblyWrap.LoadInformation;
				string itemName = Path.GetFileName(loadInfo);
				if (!this.CurrentInProjectAssemblyFileNames.Contains(itemName))
				{
					continue;
				}

				// The path stays project-relative because CheckIfLocked resolves it through the
				// project's items.
				string targetFilePath = Path.Combine(this.InprojectAssemblyDirectory, itemName);

				if (projectFileManager.CheckIfLocked(targetFilePath))
				{
					throw new InProjectReferenceManagerException(AssemblyInUseErrorMessage);
				}
			}
		}

		private string GetCurrentMainAssemblyLoadInfo()
		{
			ProjectAssemblyReferenceBase mainReference = project.GetAssemblyReference(mainAssemblyName);
			if (mainReference == null)
			{
				return null;
			}

			return mainReference.LoadInformation;
		}

		private void ResolveInProjectAssemblies()
		{
			foreach (IDistributionItem distributionItem in Distribution.Items)
			{
				ResolveAssembly(distributionItem);
			}
		}

		/// <summary>
		/// Copies an item when it already exists in the folder or was selected. Only a selected
		/// item whose copy succeeded gets a project reference to the copy and its selection entry
		/// redirected. An existing, unselected file is just overwritten.
		/// </summary>
		private void ResolveAssembly(IDistributionItem distributionItem)
		{
			string loadInfo = distributionItem.AssemblyWrap.LoadInformation;
			string assemblyName = distributionItem.AssemblyWrap.AssemblyName.Name;
			string assemblyFileName = Path.GetFileName(loadInfo);

			if (!ShouldCopyDistributionItem(loadInfo, assemblyFileName))
			{
				return;
			}

			// CopyFile returns the full target path, or null when the source is missing or the
			// copy failed.
			string newReferenceLoadInfo = projectFileManager.CopyFile(loadInfo, InprojectAssemblyDirectory);
			if (updatedAssemblyLoadInfos.Contains(loadInfo) && newReferenceLoadInfo != null)
			{
				ApplicationProjectAssemblyReference newReference = project.GetAssemblyReference(assemblyName) as ApplicationProjectAssemblyReference;

				this.AddInProjectReference(newReferenceLoadInfo, out newReference);
				EnsureReferenceResolved(newReference);
				RedirectAssemblyKey(loadInfo, newReferenceLoadInfo);
			}
        }

		/// <summary>
		/// True when the file is already in the in-project directory, so it gets refreshed, or when
		/// its load info is in the selection.
		/// </summary>
		private bool ShouldCopyDistributionItem(string loadInfo, string assemblyFileName)
		{
			bool result = false;
			if (this.CurrentInProjectAssemblyFileNames.Contains(assemblyFileName))
			{
				return true;
			}

			if (updatedAssemblyLoadInfos.Contains(loadInfo))
			{
				return true;
			}

			return result;
		}

		private void AddInProjectReference(string newLoadInfo, out ApplicationProjectAssemblyReference reference)
		{
			reference = project.CreateAssemblyReference() as ApplicationProjectAssemblyReference;
			// The factory is invalidated before the lookup because the file at newLoadInfo has
			// just been written.
			AssemblyWrapFactory.Instance.Invalidate();
			AssemblyWrap assembly = AssemblyWrapFactory.Instance.GetAssembly(newLoadInfo);

			reference.AddToProject(assembly);
			reference.SpecificVersion = false;

			logService.Success(
				project.ProjectName,
				AssemblyReferenceLogTitle,
				newLoadInfo);
		}

		/// <summary>
		/// Returns null for a main reference that is missing or not a path; otherwise returns the
		/// project-relative folder that holds it.
		/// </summary>
		private string FindMainAssemblyInProjectDirectory()
		{
			if (!AssemblyWrap.IsPath(CurrentMainAssemblyLoadInfo))
			{
				return null;
			}

			string mainReferenceRelativeDir = projectFileLocator.GetProjectRelativeContainingDir(CurrentMainAssemblyLoadInfo);

			return mainReferenceRelativeDir;
		}

		private void EnsureReferenceResolved(ApplicationProjectAssemblyReference reference)
		{
			if (reference.SpecificVersion)
			{
				reference.SpecificVersion = false;
				reference.SpecificVersion = true;
			}
		}

		/// <summary>
		/// Removes the old path and appends the new one, so a redirected entry moves to the end;
		/// e.g. [D\A.dll, D\B.dll] becomes [D\B.dll, C:\Proj\Lib\A.dll] after A is copied.
		/// </summary>
		private void RedirectAssemblyKey(string currentLoadInfo, string newLoadInfo)
		{
			updatedAssemblyLoadInfos.Remove(currentLoadInfo);
			updatedAssemblyLoadInfos.Add(newLoadInfo);
		}
	}
}
