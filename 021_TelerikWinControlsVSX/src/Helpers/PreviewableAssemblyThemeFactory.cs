/*
 * Turns theme assemblies from a distribution into previewable theme models sorted by display
 * order. Each assembly's simple name is matched, ignoring case, against the metadata entries. A
 * matched entry supplies the image, colors, order, title and required flag. An unmatched assembly
 * borrows the image, colors and order of the "Fallback" entry, takes its title from the theme
 * lister, and is marked not required.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Helpers;
using Telerik.VSX.ThemeModels;
using Telerik.WinControls.VSX.Models;
using Telerik.WinControls.VSX.UserSettings;

namespace Telerik.WinControls.VSX.Helpers
{
    using System.Linq;
    
    public class PreviewableAssemblyThemeFactory
    {
        public static IList<WFPreviewableAssemblyTheme> Create(IList<IDistributionItem> assemblyThemes, IList<ThemeMetadata> themesMetadata)
        {
            // The "Fallback" entry is checked before any assembly is looked at, so even an empty
            // assemblyThemes list throws ArgumentException when that entry is absent.
            var fallbackThemeMetadata = GetThemeMetadata("Fallback", themesMetadata);

            if (fallbackThemeMetadata == null)
            {
                var exceptionMessage = string.Format("themesMetadata should contain {0} entry!", "Fallback");
                throw new ArgumentException(exceptionMessage);
            }

            var themes = new List<WFPreviewableAssemblyTheme>();
            foreach (var assemblyTheme in assemblyThemes)
            {
                var name = assemblyTheme.AssemblyWrap.AssemblyName.Name;
                var themeMetadata = GetThemeMetadata(name, themesMetadata);

                WFPreviewableAssemblyTheme theme;
                if (themeMetadata != null)
                {
                    var colors = new ThemeColors(themeMetadata.Color1, themeMetadata.Color2, themeMetadata.Color3);
                    theme = new WFPreviewableAssemblyTheme(themeMetadata.Image, colors, themeMetadata.DisplayOrder, themeMetadata.Title, assemblyTheme.AssemblyWrap.PhysicalPath, themeMetadata.Required);
                }
                else
                {
                    var namer = new WFThemeLister();
                    var title = namer.GetThemeName(assemblyTheme.AssemblyWrap);
                    var colors = new ThemeColors(fallbackThemeMetadata.Color1, fallbackThemeMetadata.Color2, fallbackThemeMetadata.Color3);
                    theme = new WFPreviewableAssemblyTheme(fallbackThemeMetadata.Image, colors, fallbackThemeMetadata.DisplayOrder, title, assemblyTheme.AssemblyWrap.PhysicalPath, false);
                }

                themes.Add(theme);
            }

            var displayOrderSorter = new DisplayOrderSorter<WFPreviewableAssemblyTheme>();
            themes = displayOrderSorter.GetSorted(themes);
            return themes;
        }

        private static ThemeMetadata GetThemeMetadata(string assemblyName, IList<ThemeMetadata> themeMetadata)
        {
            // When several entries share a name, FirstOrDefault returns the first in list order.
            // No match returns null, which Create treats as the fallback case.
            var result = themeMetadata.FirstOrDefault(ti => string.Equals(assemblyName, ti.Name, StringComparison.InvariantCultureIgnoreCase));
            return result;
        }
    }
}
