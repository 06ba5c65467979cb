/*
 * Sorts every item of a checker into theme and control lists by looking for a "Themes" segment in
 * its assembly name. The lists are filled only in the constructor.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Telerik.VSX.DistributionListing
{
    internal class DistributionAssemblySet
    {
        public DistributionAssemblySet(DistributionAssemblyChecker checker)
        {
            this.Checker = checker;
            this.ControlAssemblies = new List<CheckableDistributionItem>();
            this.ThemeAssemblies = new List<CheckableDistributionItem>();

            // Runs after Checker and both lists are assigned, since population reads the checker's
            // items and adds to the lists.
            this.PopulateAssemblies(this.Checker.Items);
        }

        public IList<CheckableDistributionItem> ControlAssemblies { get; private set; }

        public IList<CheckableDistributionItem> ThemeAssemblies { get; private set; }

        public DistributionAssemblyChecker Checker { get; private set; }

        internal static bool CheckIfTheme(AssemblyName assemblyName)
        {
            return CheckIfTheme(assemblyName.Name);
        }

        /// <summary>
        /// Matches only a whole dot-separated segment, case-sensitively: "A.Themes.B" is a theme,
        /// but "A.ThemesX" and "A.themes" are not.
        /// </summary>
        internal static bool CheckIfTheme(string assemblyName)
        {
            string[] partsOfName = assemblyName.Split('.');
            foreach (var part in partsOfName)
            {
                if (string.Equals(part, "Themes"))
                {
                    return true;
                }
            }

            return false;
        }

        private void PopulateAssemblies(ICollection<CheckableDistributionItem> allItems)
        {
            foreach (var item in allItems)
            {
                if (CheckIfTheme(item.DistributionItem.AssemblyWrap.AssemblyName))
                {
                    this.ThemeAssemblies.Add(item);
                }
                else
                {
                    // Every item without that segment counts as a control, so the two lists
                    // together hold each item once.
                    this.ControlAssemblies.Add(item);
                }
            }
        }
    }
}
