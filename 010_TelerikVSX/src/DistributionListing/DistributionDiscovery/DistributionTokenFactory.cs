/*
 * Turns a distribution folder into a PathDistributionToken. It reads the version and the trial
 * status from the first identifier assembly in the folder. Derived classes supply the product name
 * and the display title, while custom tokens display their folder path instead. A custom path is
 * checked first: a file path is reduced to its folder, and null is returned unless that folder
 * exists and holds every identifier assembly. Install and download paths are used as given.
 */
using System;
using System.IO;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.FileSystem;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	public abstract class DistributionTokenFactory
	{
		/// <summary>
		/// Created lazily on first use; it can be replaced through the FileOperator setter.
		/// </summary>
		private IFileOperator fileOperator;
		private DistributionSearchInfo searchInfo;
		protected abstract string DistributionName
		{
			get;
		}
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
		protected virtual DistributionSearchInfo SearchInfo
		{
			get
			{
				return this.searchInfo;
			}
		}
		public DistributionTokenFactory(DistributionSearchInfo searchInfo)
		{
			this.searchInfo = searchInfo;
		}
		protected abstract string GetDistributionTitle(AssemblyWrap assemblyWrap, DistributionKind kind, DistributionConfiguration configuration);
		public virtual DistributionToken CreateCustomDistributionToken(string distributionPath)
		{
			string folder = this.GetFolderFromPath(distributionPath);
			// Null here means the path, or the folder of a file path, is missing or lacks an
			// identifier assembly.
			if (string.IsNullOrEmpty(folder))
			{
				return null;
			}
			if (!this.CheckFolderContainsDistribution(folder))
			{
				return null;
			}
			return this.CreatePathDistributionToken(folder, DistributionKind.Custom);
		}
		public DistributionToken CreateInstallationDistributionToken(string distributionPath)
		{
			return this.CreatePathDistributionToken(distributionPath, DistributionKind.InstallFolder);
		}
		public DistributionToken CreateDownloadDistributionToken(string distributionPath)
		{
			return this.CreatePathDistributionToken(distributionPath, DistributionKind.Download);
		}
		public virtual DistributionToken CreatePathDistributionToken(string distributionPath, DistributionKind kind)
		{
			// Only the first identifier assembly is read. Its assembly version becomes the token
			// version, and its trial flag sets the configuration.
			string firstDistributionAssemblyPath = this.GetFirstDistributionAssemblyPath(distributionPath);
			AssemblyWrap assembly = AssemblyWrapFactory.Instance.GetAssembly(firstDistributionAssemblyPath);
			Version version = assembly.AssemblyName.Version;
			DistributionConfiguration distributionConfiguration = this.GetDistributionConfiguration(assembly);
			string displayValue;
			// Install and download tokens get a title from the derived class, while a custom token
			// shows its own folder path.
			if (kind != DistributionKind.Custom)
			{
				displayValue = this.GetDistributionTitle(assembly, kind, distributionConfiguration);
			}
			else
			{
				displayValue = distributionPath;
			}
			DistributionToken result = new PathDistributionToken(distributionPath, this.DistributionName, kind, distributionConfiguration, version, displayValue, this.SearchInfo);
			return result;
		}
		internal string GetFolderFromPath(string path)
		{
			string text = path;
			// If the path names an existing file, its directory is used instead, so the user may
			// point at an assembly rather than at its folder.
			if (this.FileOperator.CheckExists(text))
			{
				text = this.FileOperator.GetDirectoryName(text);
			}
			if (!this.FileOperator.CheckDirectoryExists(text))
			{
				return null;
			}
			if (!this.CheckFolderContainsDistribution(text))
			{
				return null;
			}
			return text;
		}
		internal virtual bool CheckFolderContainsDistribution(string folderPath)
		{
			// Delegates to a fresh FileBasedDistributionSearcher, so every identifier assembly
			// name must exist as a file in the folder.
			return new FileBasedDistributionSearcher(this.SearchInfo).CheckFolderContainsDistribution(folderPath);
		}
		protected virtual string GetFirstDistributionAssemblyPath(string distributionPath)
		{
			// Requires at least one identifier assembly name, since index 0 is read.
			return Path.Combine(distributionPath, this.searchInfo.DistributionItentifierAssemblyFileNames[0]);
		}
		protected virtual DistributionConfiguration GetDistributionConfiguration(AssemblyWrap assemblyWrap)
		{
			// Any assembly not flagged as trial counts as commercial.
			return assemblyWrap.Trial ? DistributionConfiguration.Trial : DistributionConfiguration.Commercial;
		}
	}
}
