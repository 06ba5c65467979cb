/*
 * Lists theme names for a project's assembly references that the theme lister recognizes as theme
 * assemblies.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Helpers
{
    public class ThemeExtractor
    {
        private readonly ThemeLister themeLister;

        public ThemeExtractor(ThemeLister themeLister)
        {
            this.themeLister = themeLister;
        }

        public IEnumerable<string> GetReferencedThemesNames(IProjectWrap project)
        {
            // A null project or a null reference list yields an empty sequence instead of
            // throwing.
            if (project == null)
            {
                return Enumerable.Empty<string>();
            }

            var themeAssemblyReferences = project.GetAssemblyReferences();

            if (themeAssemblyReferences == null)
            {
                return Enumerable.Empty<string>();
            }

            // The query is lazy and re-runs the lister on each enumeration. References whose
            // GetAssemblyReference returns null are skipped.
            var themeAssemblies = themeAssemblyReferences
                                    .Select(r => r.GetAssemblyReference())
                                    .Where(r => r != null && this.themeLister.IsThemeAssembly(r))
                                    .Select(r => this.themeLister.GetThemeName(r));

            return themeAssemblies;
        }
    }
}
