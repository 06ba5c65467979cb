/*
 * Builds the list of available distributions from three sources in a fixed order: folders named in
 * the installation registry, subfolders of the download folder, and the last custom path the user
 * picked. Both folder sources go through the shared FileBasedDistributionSearcher, which turns
 * each qualifying binary subfolder into a token through a factory method passed in as a delegate.
 * Derived classes supply the token factory, the search settings and the last custom path. The
 * three helper searchers are created lazily on first access and can be replaced through the Set
 * methods.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Helpers;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	public abstract class DistributionSearcher
	{
		private IInstallationRegistrySearcher installationRegistrySearcher;
		private IDownloadFolderSearcher downloadFolderSearcher;
		private FileBasedDistributionSearcher fileBasedDistributionSearcher;
		internal virtual IInstallationRegistrySearcher InstallationRegistrySearcher
		{
			get
			{
				if (this.installationRegistrySearcher == null)
				{
					this.installationRegistrySearcher = new InstallationRegistrySearcher();
				}
				return this.installationRegistrySearcher;
			}
		}
		internal virtual IDownloadFolderSearcher DownloadFolderSearcher
		{
			get
			{
				if (this.downloadFolderSearcher == null)
				{
					this.downloadFolderSearcher = new DownloadFolderSearcher();
				}
				return this.downloadFolderSearcher;
			}
		}
		/// <summary>
		/// The searcher captures SearchInfo from the derived class at first access, so SearchInfo
		/// must already be usable by then.
		/// </summary>
		internal virtual FileBasedDistributionSearcher FileBasedDistributionSearcher
		{
			get
			{
				if (this.fileBasedDistributionSearcher == null)
				{
					this.fileBasedDistributionSearcher = new FileBasedDistributionSearcher(this.SearchInfo);
				}
				return this.fileBasedDistributionSearcher;
			}
		}
		internal abstract DistributionTokenFactory DistributionTokenFactory
		{
			get;
		}
		internal abstract string LastSelectedMiscDistributionPath
		{
			get;
		}
		protected abstract DistributionSearchInfo SearchInfo
		{
			get;
		}
		public virtual List<DistributionToken> GetDistributions()
		{
			// The call order fixes the order in which sources are added: installed tokens first,
			// then downloaded ones, then at most one custom token.
			List<DistributionToken> list = new List<DistributionToken>();
			this.PopulateInstalledDistributions(list);
			this.PopulateDownloadDistributions(list);
			this.PopulateMostRecentlyUsedCustomDistributions(list);
			return list;
		}
		internal void SetInstallationRegistrySearcher(IInstallationRegistrySearcher installationRegistrySearcher)
		{
			this.installationRegistrySearcher = installationRegistrySearcher;
		}
		internal void SetDownloadFolderSearcher(IDownloadFolderSearcher downloadFolderSearcher)
		{
			this.downloadFolderSearcher = downloadFolderSearcher;
		}
		internal void SetFileBasedDistributionSearcher(FileBasedDistributionSearcher fileBasedDistributionSearcher)
		{
			this.fileBasedDistributionSearcher = fileBasedDistributionSearcher;
		}
		protected virtual IList<string> FindInstallFolders()
		{
			// The registry key name comes from the derived class's SearchInfo.
			return this.InstallationRegistrySearcher.GetInstallFolders(this.SearchInfo.ProductInstallationKeyName);
		}
		protected void PopulateInstalledDistributions(IList<DistributionToken> distributionsToFill)
		{
			// Passing CreateInstallationDistributionToken as the delegate makes every token found
			// here of kind InstallFolder.
			this.PopulateFileBasedDistributions(distributionsToFill, this.FindInstallFolders(), new Func<string, DistributionToken>(this.DistributionTokenFactory.CreateInstallationDistributionToken));
		}
		protected void PopulateDownloadDistributions(IList<DistributionToken> distributions)
		{
			// The same folder walk runs here, but the delegate tags each token as a Download kind.
			this.PopulateFileBasedDistributions(distributions, this.FindDownloadFolders(), new Func<string, DistributionToken>(this.DistributionTokenFactory.CreateDownloadDistributionToken));
		}
		protected IList<string> FindDownloadFolders()
		{
			return this.DownloadFolderSearcher.GetDownloadFolders(this.SearchInfo);
		}
		private void PopulateFileBasedDistributions(IList<DistributionToken> distributions, IList<string> foldersToSearch, Func<string, DistributionToken> distributionTokenCreator)
		{
			// Each folder is searched separately, and its tokens are merged into the shared list
			// in folder order.
			foreach (string current in foldersToSearch)
			{
				IList<DistributionToken> packageDistributions = this.FileBasedDistributionSearcher.GetPackageDistributions(current, distributionTokenCreator);
				distributions.Merge(packageDistributions);
			}
		}
		private void PopulateMostRecentlyUsedCustomDistributions(IList<DistributionToken> distributions)
		{
			DistributionToken distributionToken = null;
			// The base factory returns null when the remembered path does not exist or lacks an
			// identifier assembly, and then nothing is added.
			distributionToken = this.DistributionTokenFactory.CreateCustomDistributionToken(this.LastSelectedMiscDistributionPath);
			if (distributionToken != null)
			{
				distributions.Add(distributionToken);
			}
		}
	}
}
