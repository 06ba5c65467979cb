/*
 * Classifies an assembly as a control assembly. The main WinControls assembly counts straight
 * away. Any other assembly counts unless the injected theme lister, a WFThemeLister by default,
 * reports it as a theme assembly.
 */
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Assembly;
using Telerik.WinControls.VSX.AssemblyDiscovery;

namespace Telerik.WinControls.VSX.Helpers
{
    public class WFAssemblyControlLister
    {
        private readonly ThemeLister themeLister;

        public WFAssemblyControlLister()
            : this(new WFThemeLister())
        {
        }

        public WFAssemblyControlLister(ThemeLister themeLister)
        {
            this.themeLister = themeLister;
        }

        public bool IsAssemblyControl(AssemblyWrap assembly)
        {
            if (WFAssemblyHelper.CheckIsMainWinControlsAssembly(assembly))
            {
                return true;
            }

            return !themeLister.IsThemeAssembly(assembly);
        }
    }
}
