/*
 * Toolbox installer for this product that passes every constructor argument unchanged to its base
 * installer. It sets only two values: registration in assembly folders is turned on, and the
 * registry key name is a fixed product string.
 */
using System.Collections.Generic;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Update;
using System;
using Telerik.VSX.Helpers;

namespace Telerik.WinControls.VSX.Update
{
	internal class WFToolboxInstaller : Telerik.VSX.Update.ToolboxInstaller
	{

		#region Constructor

		public WFToolboxInstaller(EnvDTE.DTE dte, string defaultTabName, string categoriesFormatString, Version targetFramework, IList<AssemblyWrap> assemblies, System.IServiceProvider serviceProvider, string distributionFolder, bool shouldAddTargetFrameworkRegistry)
			:
			base(dte, defaultTabName, categoriesFormatString, targetFramework, assemblies, serviceProvider, distributionFolder, shouldAddTargetFrameworkRegistry)
		{
		}
		#endregion

		#region Abstract override members implementation

        protected override bool ShouldRegisterAssemblyFoldersEx
        {
            // Fixed to true for every instance, whatever the arguments given at construction.
            get { return true; }
        }

		protected override string ProductRegistryKeyName
		{
			get
			{
				// A fixed name that is handed to the base class; changing it changes which
				// registry key the base class is given.
				return "RadControls for WinForms";
			}
		}

		#endregion
	}
}
