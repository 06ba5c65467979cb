/*
 * Specializes the wizard context to read distribution metadata from
 * Configuration\DplDistributionMetadata.xml under the install folder. It deserializes the file
 * when present and otherwise returns DistributionMetadata.Empty; everything else comes from
 * WFWizardContext.
 */
using System;
using System.IO;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;
using Telerik.VSX;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.WinControls.VSX.Helpers
{
	/// <summary>
	/// Provides wrapping of common project settings
	/// </summary>
	internal class WFDplWizardContext : WFWizardContext
	{
		public WFDplWizardContext(IProjectWrap project, IServiceProvider serviceProvider)
			:base(project, serviceProvider)
		{
		}

		public WFDplWizardContext(IProjectWrap project, IServiceProvider serviceProvider, Version targetFramework)
			: base(project, serviceProvider, targetFramework)
		{
		}

		protected override DistributionMetadata GetDistributionMetadata()
		{
			string distributionMetadataPath = Path.Combine(Configuration.InstallFolderPath, @"Configuration\DplDistributionMetadata.xml");

			// A missing file is not treated as an error; callers get the empty metadata instead.
			if (File.Exists(distributionMetadataPath) == true)
			{
				return DistributionMetadata.DeserializeFromXml(distributionMetadataPath);
			}
			else
			{
				return DistributionMetadata.Empty;
			}
		}
	}
}
