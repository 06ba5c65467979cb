/*
 * Lists the immediate subfolders of the user's configured download folder as candidate
 * distribution folders, and returns an empty list when that folder does not exist.
 */
using System.Collections.Generic;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.UserSettings;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class DownloadFolderSearcher : IDownloadFolderSearcher
	{
		private string rootDownloadsFolder;
		private IFileOperator fileOperator;
		private CommonUserSettings userSettings;
		private IFileOperator FileOperator
		{
			get
			{
				if (this.fileOperator == null)
				{
					this.fileOperator = new FileOperator();
				}
				return this.fileOperator;
			}
		}
		public DownloadFolderSearcher()
		{
			this.userSettings = new CommonUserSettings();
		}
		IList<string> IDownloadFolderSearcher.GetDownloadFolders(DistributionSearchInfo distributionSearchInfo)
		{
			IList<string> list = new List<string>();
			// Checking existence first means a missing or unset download folder gives an empty
			// list rather than a failed directory listing.
			if (!this.FileOperator.CheckDirectoryExists(this.userSettings.DownloadFolderPath))
			{
				return list;
			}
			// Subfolders are returned unvetted; DistributionSearcher passes each one to
			// FileBasedDistributionSearcher, which checks it for identifier assemblies.
			IEnumerable<string> enumerable  = this.FileOperator.GetDirectories(this.userSettings.DownloadFolderPath);
			foreach (string current in enumerable )
			{
				list.Add(current);
			}
			return list;
		}
	}
}
