/*
 * Copies files and directory trees into a project folder, adds the copies as project items, and
 * deletes or prunes project items. A file copy checks the item out of source control, creates the
 * target folder, copies through the file operator and logs the outcome; failures become null
 * results and warnings, not exceptions. Directory copies walk the source tree recursively and send
 * every file through ConfirmCopyFile, which can show an overwrite dialog. The dialog's answer and
 * its apply-to-all choice are passed by reference through the whole walk. Deletion works on
 * project items resolved by the locator and logs each item it cannot delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;
using Telerik.VSX.Forms;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.ProjectConfiguration
{
	internal class ProjectFileManager : IProjectFileManager
	{
		private const string FileLogTitle = "File";
		private const string FileLogDetail = "Copy {0} file.";
		private const string FileLogUnableToReplaceWarningDetail = "Unable to replace {0} file. This can happen if file is being used.";
		private const string ResourceLogTitle = "Resource";
		private const string ResourceLogDirMissingWarningDetail = "Unable to copy resource directory. Directory missing: {0}.";
		private const string ResourceDeleteWarningDetail = "Unable to delete resource item: {0}.";
		/// <summary>
		/// Compared with ProjectItem.Kind to tell folder items from files;
		/// DeleteFolderItemRecursive leaves every other kind alone.
		/// </summary>
		private const string PhysicalFolderKind = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";

		private readonly IFileOperator fileOperator;
		private readonly IProjectItemSccOperator sccOperator;
		private readonly IProjectFileLocator locator;
		private readonly ILogService logService;
		/// <summary>
		/// When false, files are copied to disk only and no project item is added.
		/// </summary>
		private readonly bool shouldAddFileToProject;

		public ProjectFileManager(IProjectWrap project, ILogService logService)
			: this(project, logService, true)
		{

		}

		public ProjectFileManager(IProjectWrap project, ILogService logService, bool shouldAddFileToProject)
		{
			this.shouldAddFileToProject = shouldAddFileToProject;
			this.logService = logService;
			this.Project = project;
			fileOperator = CreateFileOperator();
			// The source control operator comes from the DTE that owns the project.
			sccOperator = CreateSccOperator(project.DteProject.DTE);
			locator = this.CreateProjectFileLocator(project);
		}

		protected IProjectWrap Project { get; private set; }

		public string CopyFile(string sourceFilePath, string projectRelativeFolderPath)
		{
			return this.CopyFile(sourceFilePath, projectRelativeFolderPath, true);
		}

		/// <summary>
		/// On success returns the full target path: project folder, then relative folder, then file
		/// name. Returns null without copying when the source file is missing, or when the target
		/// exists and overwrite is false. Returns null and logs a warning when the copy or the item
		/// addition throws.
		/// </summary>
		public string CopyFile(string sourceFilePath, string projectRelativeFolderPath, bool overwrite)
		{
			string currentFolderPath = this.GetProjectFullPath(projectRelativeFolderPath);
			string targetFilePath = GetTargetFilePath(sourceFilePath, projectRelativeFolderPath);

			if (!this.CheckIsTargetFilePathValid(targetFilePath, overwrite))
			{
				return null;
			}

			// The target is checked out before anything is written to it.
			sccOperator.EnsureItemCheckedOut(targetFilePath);

			CreateTargetDirectory(currentFolderPath);

			try
			{
				this.CopyFileToProject(sourceFilePath, targetFilePath, overwrite);
				LogSuccess(
					Project.ProjectName,
					FileLogTitle,
					String.Format(FileLogDetail, targetFilePath));
				return targetFilePath;
			}
			catch (Exception )
			{
				LogWarning(
					Project.ProjectName,
					FileLogTitle,
					String.Format(FileLogUnableToReplaceWarningDetail, (targetFilePath)));
				return null;
			}
		}

		/// <summary>
		/// Copies the source folder itself, not just its contents: the folder's name is appended to
		/// the relative path, so C:\Src\Images copied to Content lands in Content\Images.
		/// </summary>
		public void CopyDirectory(string sourceFolderPath, string projectRelativePath, bool confirmOverwrite)
		{
			string projectFolderName = GetDirName(sourceFolderPath);
			string relativePath = Path.Combine(projectRelativePath, projectFolderName);

			this.CopyDirectoryContentsPrivate(sourceFolderPath, relativePath, confirmOverwrite, true, false, string.Empty);
		}

		public void CopyDirectoryContents(string sourceFolderPath, string projectRelativePath)
		{
			this.CopyDirectoryContents(sourceFolderPath, projectRelativePath, false);
		}

		public void CopyDirectoryContents(string sourceFolderPath, string projectRelativePath, bool confirmOverwrite)
		{
			this.CopyDirectoryContents(sourceFolderPath, projectRelativePath, confirmOverwrite, string.Empty);
		}

		public void UpdateDirectoryContents(string sourceFolderPath, string projectRelativePath)
		{
			this.UpdateDirectoryContents(sourceFolderPath, projectRelativePath, false);
		}

		/// <summary>
		/// Update mode: only files that already exist at the project target are replaced, and new
		/// files in the source are skipped.
		/// </summary>
		public void UpdateDirectoryContents(string sourceFolderPath, string projectRelativePath, bool confirmOverwrite)
		{
			this.CopyDirectoryContentsPrivate(sourceFolderPath, projectRelativePath, confirmOverwrite, true, true, string.Empty);
		}

		public void CopyDirectoryContents(string sourceFolderPath, string projectRelativePath, bool confirmOverwrite, string excludeDirectoryPattern)
		{
			this.CopyDirectoryContentsPrivate(sourceFolderPath, projectRelativePath, confirmOverwrite, true, false, excludeDirectoryPattern);
		}

		/// <summary>
		/// Copies the top-level files, then recurses only into source subdirectories that already
		/// exist under the project path; subdirectories missing from the project are not created. A
		/// missing source folder logs a warning and throws.
		/// </summary>
		public void CopyExistingSubDirectories(string sourceFolderPath, string projectRelativePath, bool confirmOverwrite)
		{
			if (!fileOperator.CheckDirectoryExists(sourceFolderPath))
			{
				this.LogWarning(
					Project.ProjectName,
					ResourceLogTitle,
					String.Format(ResourceLogDirMissingWarningDetail, sourceFolderPath));

				throw new DirectoryNotFoundException();
			}

			// Overwrite starts as true, so when no confirmation is asked, existing files are
			// replaced.
			bool currentOverwrite = true;

			IList<string> projectFilesToConfirmOverwrite = fileOperator.GetDirectoryFiles(sourceFolderPath);
			foreach (string sourceFilePath in projectFilesToConfirmOverwrite)
			{
				ConfirmCopyFile(projectRelativePath, sourceFilePath, ref confirmOverwrite, ref currentOverwrite, false);
			}

			IList<string> projectDirectories = fileOperator.GetDirectories(sourceFolderPath);
			foreach (string projectDirectory in projectDirectories)
			{
				string directoryName = GetDirName(projectDirectory);
				string directoryRelativePath = Path.Combine(projectRelativePath, directoryName);
				if (this.ProjectDirectoryExists(directoryRelativePath))
				{
					CopyDirectoryContentsPrivateRecursive(projectDirectory, directoryRelativePath, ref confirmOverwrite, ref currentOverwrite, false, string.Empty);
				}
			}
		}

		public void EnsureProjectItemDeleted(string projectRelativePath)
		{
			ProjectItem item = this.GetProjectItemForPath(projectRelativePath);
			if (item != null)
			{
				TryDeleteProjectItem(item);
			}
		}

		/// <summary>
		/// Takes a project-relative path, resolves its project item and checks that item's FullPath
		/// on disk, so the path must name an existing project item.
		/// </summary>
		public virtual bool CheckIfLocked(string projectRelativePath)
		{
			string fullPath = locator.GetProjectItemForPath(projectRelativePath).Properties.Item("FullPath").Value as string;
			bool result = fileOperator.CheckIsLocked(fullPath);

			return result;
		}

		public bool ProjectDirectoryExists(string projectRelativePath)
		{
			string fullPath = this.GetProjectFullPath(projectRelativePath);
			return fileOperator.CheckDirectoryExists(fullPath);
		}

		public bool ProjectFileExists(string projectRelativePath)
		{
			string fullPath = this.GetProjectFullPath(projectRelativePath);
			return fileOperator.CheckExists(fullPath);
		}

		/// <summary>
		/// Paths are sorted descending, so children, whose paths extend their parent's, come before
		/// the parent; e.g. Res\a\b.png is handled before Res\a. Only items with no child items
		/// when reached are deleted, so a folder still holding excluded items stays.
		/// </summary>
		public void DeleteContents(string projectRelativePath, string excludePattern)
		{
			List<string> allPaths = new List<string>(locator.GetAllProjectItemPaths(projectRelativePath));
			List<string> itemPathsToDelete = allPaths
				.Where(x => !x.StartsWith(excludePattern))
				.OrderByDescending(x => x)
				.ToList();

			foreach (string path in itemPathsToDelete)
			{
				ProjectItem projectItem = this.GetProjectItemForPath(path);

				if (projectItem != null && projectItem.ProjectItems.Count == 0)
				{
					TryDeleteProjectItem(projectItem);
				}
			}
		}

		public bool ProjectItemExists(string projectRelativePath)
		{
			return GetProjectItemForPath(projectRelativePath) != null;
		}

		/// <summary>
		/// Removes folder items under the path that end up empty, deepest first; file items are
		/// never deleted here.
		/// </summary>
		public void ClearEmptyDirectories(string projectRelativePath)
		{
			ProjectItem relativePathItem = GetProjectItemForPath(projectRelativePath);
			this.DeleteFolderItemRecursive(relativePathItem);
		}

		protected virtual IProjectFileLocator CreateProjectFileLocator(IProjectWrap project)
		{
			return new ProjectFileLocator(project);
		}

		/// <summary>
		/// confirmOverwrite and overwrite are passed by reference so a choice made in the dialog
		/// carries to every later file and subdirectory of the walk. Files are handled before
		/// subdirectories at each level, and the exclude pattern, when given, filters
		/// subdirectories at every depth.
		/// </summary>
		protected virtual void CopyDirectoryContentsPrivateRecursive(
			string sourceFolderPath,
			string folderRelativePath,
			ref bool confirmOverwrite,
			ref bool overwrite,
			bool onlyUpdateFiles,
			string subDirectoriesExcludePattern)
		{
			IList<string> projectFilesToConfirmOverwrite = fileOperator.GetDirectoryFiles(sourceFolderPath);
			foreach (string sourceFilePath in projectFilesToConfirmOverwrite)
			{
				ConfirmCopyFile(folderRelativePath, sourceFilePath, ref confirmOverwrite, ref overwrite, onlyUpdateFiles);
			}

			var subDirectories = string.IsNullOrEmpty(subDirectoriesExcludePattern) ?
				fileOperator.GetDirectories(sourceFolderPath) :
				fileOperator.GetDirectories(sourceFolderPath, subDirectoriesExcludePattern);

			foreach (string directory in subDirectories)
			{
				string directoryName = GetDirName(directory);
				string directoryRelativePath = Path.Combine(folderRelativePath, directoryName);

				this.CopyDirectoryContentsPrivateRecursive(directory, directoryRelativePath, ref confirmOverwrite, ref overwrite, onlyUpdateFiles, subDirectoriesExcludePattern);
			}
		}

		protected virtual ProjectItem GetProjectItemForPath(string relativePath)
		{
			return locator.GetProjectItemForPath(relativePath);
		}

		protected virtual IConfirmFileOverwriteDialog CreateConfirmFileOverwriteDialog(string targetFileRelativePath)
		{
			return new ConfirmFileOverwriteDialog(targetFileRelativePath, this.Project.ProjectName);
		}

		protected virtual IProjectItemSccOperator CreateSccOperator(EnvDTE.DTE dte)
		{
			return new ProjectItemSccOperator(dte.SourceControl);
		}

		protected virtual IFileOperator CreateFileOperator()
		{
			return new FileOperator();
		}

		/// <summary>
		/// False when the target path is null, which means the source was missing, or when the
		/// target exists and overwriting is off.
		/// </summary>
		private bool CheckIsTargetFilePathValid(string targetFilePath, bool overwrite)
		{
			bool canCopyFile = true;
			if (targetFilePath == null)
			{
				canCopyFile = false;
			}

			if (fileOperator.CheckExists(targetFilePath) && !overwrite)
			{
				canCopyFile = false;
			}

			return canCopyFile;
		}

		private void CreateTargetDirectory(string targetFolderPath)
		{
			if (!fileOperator.CheckDirectoryExists(targetFolderPath))
			{
				fileOperator.CreateDirectory(targetFolderPath);
			}
		}

		private void CopyFileToProject(string sourceFilePath, string targetFilePath, bool overwrite)
		{
			fileOperator.Copy(sourceFilePath, targetFilePath, overwrite);
			if (this.shouldAddFileToProject)
			{
				Project.DteProject.ProjectItems.AddFromFile(targetFilePath);
			}
		}

		/// <summary>
		/// Paths of three characters or fewer, such as the drive root C:\, are returned unchanged.
		/// Longer ones lose a trailing separator first, so C:\Src\Images\ yields Images rather than
		/// an empty name.
		/// </summary>
		private string GetDirName(string fullPath)
		{
			if (fullPath.Length > 3)
			{
				var folderPath = fullPath;
				if (fullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					folderPath = fullPath.Substring(0, fullPath.Length - 1);
				}

				return Path.GetFileName(folderPath);
			}
			else
			{
				return fullPath;
			}
		}

		/// <summary>
		/// Children are visited first, so a folder emptied by removing its empty subfolders can
		/// then be removed itself.
		/// </summary>
		private void DeleteFolderItemRecursive(ProjectItem item)
		{
			if (item == null)
			{
				return;
			}

			if (item.Kind != PhysicalFolderKind)
			{
				return;
			}

			if (item.ProjectItems != null)
			{
				foreach (ProjectItem subItem in item.ProjectItems)
				{
					DeleteFolderItemRecursive(subItem);
				}
			}

			if (item.ProjectItems == null || item.ProjectItems.Count == 0)
			{
				TryDeleteProjectItem(item);
			}
		}

		/// <summary>
		/// A missing source folder is logged as a warning and then reported by throwing, so callers
		/// see the failure.
		/// </summary>
		private void CopyDirectoryContentsPrivate(string sourceFolderPath, string folderRelativePath, bool confirmOverwrite, bool overwrite, bool onlyUpdateFiles, string excludeDirectoryPattern)
		{
			if (!fileOperator.CheckDirectoryExists(sourceFolderPath))
			{
				this.LogWarning(
					Project.ProjectName,
					ResourceLogTitle,
					String.Format(ResourceLogDirMissingWarningDetail, sourceFolderPath));

				throw new DirectoryNotFoundException();
			}

			CopyDirectoryContentsPrivateRecursive(sourceFolderPath, folderRelativePath, ref confirmOverwrite, ref overwrite, onlyUpdateFiles, excludeDirectoryPattern);
		}

		private string GetProjectFullPath(string projectRelativePath)
		{
			return Path.Combine(Project.ProjectFolderPath, projectRelativePath);
		}

		private string GetTargetFilePath(string sourceFilePath, string projectRelativeFolderPath)
		{
			if (!fileOperator.CheckExists(sourceFilePath))
			{
				return null;
			}

			string fileName = Path.GetFileName(sourceFilePath);
			string filePath = Path.Combine(projectRelativeFolderPath, fileName);
			string projectFilePath = Path.Combine(Project.ProjectFolderPath, filePath);
			return projectFilePath;
		}

		/// <summary>
		/// Strips the project folder prefix; e.g. C:\Proj\Content\a.png with project folder C:\Proj
		/// gives \Content\a.png, the text shown in the overwrite dialog.
		/// </summary>
		private string GetTargetFileRelativePath(string targetFilePath)
		{
			return targetFilePath.Substring(Project.ProjectFolderPath.Length);
		}

		/// <summary>
		/// With onlyUpdateFile set, a target that does not exist is skipped. When the target exists
		/// and confirmation is on, the dialog result sets overwrite for this file and later ones,
		/// and apply-to-all turns confirmation off; e.g. answering yes with apply-to-all replaces
		/// every later existing file without asking. The file is then copied with the current
		/// overwrite value.
		/// </summary>
		private string ConfirmCopyFile(string folderRelativePath, string sourceFilePath, ref bool confirmOverwrite, ref bool overwrite, bool onlyUpdateFile)
		{
			string targetFilePath = GetTargetFilePath(sourceFilePath, folderRelativePath);
			string targetFileRelativePath = GetTargetFileRelativePath(targetFilePath);
			bool fileExists = fileOperator.CheckExists(targetFilePath);

			if (onlyUpdateFile && !fileExists)
			{
				return null;
			}

			if (fileExists && confirmOverwrite)
			{
				IConfirmFileOverwriteDialog overwriteDialog = CreateConfirmFileOverwriteDialog(targetFileRelativePath);
				overwrite = overwriteDialog.ShowDialog().Value;
				confirmOverwrite = !overwriteDialog.ApplySameActionForAll;
			}

			return CopyFile(sourceFilePath, folderRelativePath, overwrite);
		}

		private void LogWarning(string title, string subTitle, string warning)
		{
			logService.Warning(title, subTitle, warning);
		}

		private void LogSuccess(string title, string subTitle, string message)
		{
			logService.Success(title, subTitle, message);
		}

		/// <summary>
		/// A failed deletion is logged with the item's full path and swallowed, so the remaining
		/// items are still processed.
		/// </summary>
		private void TryDeleteProjectItem(ProjectItem projectItem)
		{
			try
			{
				projectItem.Delete();
			}
			catch (Exception)
			{
				ProjectItemWrap projectItemWrap = new ProjectItemWrap(projectItem);
				LogWarning(
					Project.ProjectName,
					ResourceLogTitle,
					String.Format(ResourceDeleteWarningDetail, projectItemWrap.FullPath));
			}
		}
	}
}
