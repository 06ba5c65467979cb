/*
 * Finds distributions inside a package folder by probing each configured binary subfolder name
 * beneath it. A subfolder yields a token only if it exists, holds every identifier assembly and
 * passes the version check, which in this class always passes. The token itself comes from the
 * delegate supplied by the caller, which decides its kind. The file operator is created lazily and
 * can be replaced through the property setter or SetFileOperator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Telerik.VSX.Internal.FileSystem;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class FileBasedDistributionSearcher
	{
		private DistributionSearchInfo distributionSearchInfo;
		private IFileOperator fileOperator;
		internal virtual IFileOperator FileOperator
		{
			get
			{
				if (this.fileOperator == null)
				{
					this.fileOperator = new FileOperator();
				}
				return this.fileOperator;
			}
			set
			{
				this.fileOperator = value;
			}
		}
		protected DistributionSearchInfo DistributionSearchInfo
		{
			get
			{
				return this.distributionSearchInfo;
			}
		}
		public FileBasedDistributionSearcher(DistributionSearchInfo distributionSearchInfo)
		{
			this.distributionSearchInfo = distributionSearchInfo;
		}
		public virtual IList<DistributionToken> GetPackageDistributions(string packageFolder, Func<string, DistributionToken> fileBasedDistributionTokenCreator)
		{
			IList<DistributionToken> list = new List<DistributionToken>();
			// Result order follows BinaryFileFolderNames; for example, names bin then lib under
			// Pkg give Pkg\bin before Pkg\lib, and a missing subfolder is simply skipped.
			string[] binaryFileFolderNames = this.DistributionSearchInfo.BinaryFileFolderNames.ToArray();
			for (int i = 0; i < binaryFileFolderNames.Length; i++)
			{
				string text = binaryFileFolderNames[i];
				string text2 = Path.Combine(packageFolder, text);
				if (this.FileOperator.CheckDirectoryExists(text2))
				{
					if (this.CheckFolderContainsDistribution(text2))
					{
						if (this.CheckIsSupportedVersion(text2))
						{
							DistributionToken distributionToken = null;
							// Whatever the delegate returns is added, so the token kind and title
							// come from the caller's factory method.
							distributionToken = fileBasedDistributionTokenCreator(text2);
							list.Add(distributionToken);
						}
					}
				}
			}
			return list;
		}
		public virtual bool CheckFolderContainsDistribution(string folderPath)
		{
			string[] distributionItentifierAssemblyFileNames = this.DistributionSearchInfo.DistributionItentifierAssemblyFileNames.ToArray();
			// Every name must exist as a file. The first missing name stops the loop with false,
			// and an empty name list yields true.
			for (int i = 0; i < distributionItentifierAssemblyFileNames.Length; i++)
			{
				string text = distributionItentifierAssemblyFileNames[i];
				string path = Path.Combine(folderPath, text);
				if (!this.FileOperator.CheckExists(path))
				{
					return false;
				}
			}
			return true;
		}
		internal void SetFileOperator(IFileOperator fileOperator)
		{
			this.fileOperator = fileOperator;
		}
		/// <summary>
		/// Hook for subclasses to reject folders by version; here every folder is accepted.
		/// </summary>
		protected virtual bool CheckIsSupportedVersion(string binaryFileFolder)
		{
			return true;
		}
	}
}
