/*
 * Lists theme assemblies for a distribution, passing the themes namespace prefix to the base
 * lister and also counting the main controls assembly as a theme. The main controls assembly is
 * reported under the name Default. GetAssemblyThemes turns each theme distribution item into an
 * AssemblyTheme holding its name and physical path.
 */
using System.Collections.Generic;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.ThemeModels;
using Telerik.WinControls.VSX.AssemblyDiscovery;

namespace Telerik.WinControls.VSX.Helpers
{
    public class WFThemeLister : ThemeLister
    {
        public WFThemeLister()
            : base(@"Telerik.WinControls.Themes.")
        {
        }

        public IList<AssemblyTheme> GetAssemblyThemes(string mainAssemblyLoadInfo, DistributionInfo distributionInfo)
        {
            List<AssemblyTheme> result = new List<AssemblyTheme>();

            var distributionItems = this.GetThemeDistributionItems(mainAssemblyLoadInfo, distributionInfo);
            foreach (var distributionItem in distributionItems)
            {
                string themeName = this.GetThemeName(distributionItem.AssemblyWrap);
                result.Add(new AssemblyTheme(themeName, distributionItem.AssemblyWrap.PhysicalPath));
            }

            return result;
        }

        public override bool IsThemeAssembly(AssemblyWrap assembly)
        {
            bool isThemeAssembly = base.IsThemeAssembly(assembly);
            bool isMainWinControlsAssembly = WFAssemblyHelper.CheckIsMainWinControlsAssembly(assembly);

            // Either test is enough, so the main assembly is listed even when the base lister does
            // not count it.
            return isThemeAssembly || isMainWinControlsAssembly;
        }

        public override string GetThemeName(AssemblyWrap assembly)
        {
            // The main assembly is always named Default; every other assembly gets the base
            // lister's name.
            var themeName = WFAssemblyHelper.CheckIsMainWinControlsAssembly(assembly) ? "Default" : base.GetThemeName(assembly);
            return themeName;
        }
    }
}
