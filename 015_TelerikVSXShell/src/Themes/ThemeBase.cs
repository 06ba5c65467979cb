/*
 * Abstract resource dictionary base that CurrentTheme asks VSActivator to instantiate.
 */
using System.Windows;

namespace Telerik.VSX.Shell.Themes
{
    public abstract class ThemeBase: ResourceDictionary
    {
        protected ThemeBase()
        {
        }
    }
}
