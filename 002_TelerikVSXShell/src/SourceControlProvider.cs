/*
 * Implements the source control provider interface on top of a Team Foundation version control
 * workspace. That workspace is found through the source control binding of the solution currently
 * open in Visual Studio. Every member goes through the lazily resolved Workspace property and maps
 * the returned TFS objects to the provider's own Item and PendingChange types.
 */
namespace Telerik.VSX.Shell
{
	using System.Linq;
	using System.Windows;
	using Helpers;
	using Microsoft.TeamFoundation.VersionControl.Client;
	using Microsoft.VisualStudio.Shell;

	public class SourceControlProvider : SourceControl.ISourceControlProvider
	{
		private Workspace workspace;

		/// <summary>
		/// The workspace is resolved on first access and then cached. While InitializeWorkspace
		/// returns null, every access tries to resolve it again.
		/// </summary>
		private Workspace Workspace
		{
			get
			{
				if (this.workspace == null)
				{
					this.workspace = this.InitializeWorkspace();
				}

				return this.workspace;
			}
		}

		public void Edit(string filePath)
		{
			Workspace.PendEdit(filePath);
		}

		public SourceControl.Item[] GetItems(string folder)
		{
			// Lists only non-deleted files at the latest version, at any depth under the folder,
			// and keeps just their server paths.
			return Workspace.VersionControlServer.GetItems(folder, VersionSpec.Latest, RecursionType.Full, DeletedState.NonDeleted, ItemType.File).Items.Select(
					x => new SourceControl.Item(x.ServerItem)).ToArray();
		}

		public SourceControl.PendingChange[] GetPendingChanges(string distributionDirectory)
		{
			return Workspace.GetPendingChanges(distributionDirectory, RecursionType.Full).Select(x => new SourceControl.PendingChange(x.IsDelete, x.ServerItem, x.LocalItem)).ToArray();
		}

		public string GetServerPathForLocalItem(string localItem)
		{
			return this.Workspace.TryGetServerItemForLocalItem(localItem);
		}

		public bool IsItemCheckedIn(string localItem)
		{
			try
			{
				string serverItem = this.Workspace.TryGetServerItemForLocalItem(localItem);
				// An unmapped local path gives an empty or null server item, which short-circuits
				// so the server is never queried. Any exception from the lookup also yields false.
				return !string.IsNullOrEmpty(serverItem) && this.Workspace.VersionControlServer.ServerItemExists(serverItem, ItemType.Any);
			}
			catch
			{
				return false;
			}
		}

		public void PendAdd(params string[] paths)
		{
			Workspace.PendAdd(paths, false);
		}

		public void PendDelete(params string[] paths)
		{
			Workspace.PendDelete(paths, RecursionType.None, LockLevel.Unchanged, true);
		}

		public string TryGetLocalItemForServerItem(string serverItem)
		{
			return Workspace.TryGetLocalItemForServerItem(serverItem);
		}

		public void Undo(params string[] items)
		{
			Workspace.Undo(items);
		}

		private Workspace InitializeWorkspace()
		{
			// GetFullPath is taken from the currently open solution, so a workspace is only found
			// once a solution bound to source control is loaded.
			var dte = Package.GetGlobalService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;

			var sc = (EnvDTE80.SourceControl2)dte.SourceControl; // Implicit QI by C# compiler 
			if (sc == null)
			{
				MessageBox.Show("Source control is not initialized.");
				return null;
			}

			// The binding supplies the server URL used to reach the project collection and the
			// local path used to pick the workspace.
			var binding = sc.GetBindings(dte.Solution.GetFullPath());

			var tfs = Microsoft.TeamFoundation.Client.TfsTeamProjectCollectionFactory.GetTeamProjectCollection(
				new System.Uri(binding.ServerName));

			var vcs = tfs.GetService<VersionControlServer>();

			Workspace workspace = vcs.TryGetWorkspace(binding.LocalBinding);
			return workspace;
		}
	}
}
