using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Tells theme assemblies apart by the prefix of their names; the rest of the name is the
    /// theme's name.
    /// </summary>
    public abstract class ThemeLister
    {
        private readonly string themeAssemblyPrefix;

        protected ThemeLister(string themeAssemblyPrefix)
        {
            this.themeAssemblyPrefix = themeAssemblyPrefix;
        }

        public virtual bool IsThemeAssembly(AssemblyWrap assembly)
        {
            var name = assembly.AssemblyName.Name;
            return name.Length > this.themeAssemblyPrefix.Length && name.StartsWith(this.themeAssemblyPrefix, StringComparison.OrdinalIgnoreCase);
        }

        public virtual string GetThemeName(AssemblyWrap assembly)
        {
            var name = assembly.AssemblyName.Name;
            return name.StartsWith(this.themeAssemblyPrefix, StringComparison.OrdinalIgnoreCase) ? name.Substring(this.themeAssemblyPrefix.Length) : name;
        }

        /// <summary>
        /// Gets the theme assemblies of the distribution the main assembly belongs to.
        /// </summary>
        protected virtual IList<IDistributionItem> GetThemeDistributionItems(string mainAssemblyLoadInfo, DistributionInfo distributionInfo)
        {
            var distribution = new DistributionFactory().CreateDistribution(mainAssemblyLoadInfo, distributionInfo);
            return distribution.Items.Where(i => this.IsThemeAssembly(i.AssemblyWrap)).ToList();
        }
    }
}
