/*
 * Answers per-release questions about component assemblies from a DistributionInfo: whether one is
 * excluded, which designer assemblies it needs, which designers must be in the GAC, and which
 * designers cannot be found. Each lookup first cuts the incoming version to major.minor.build and
 * asks DistributionInfo.FindReleaseByVersion for the newest release at or below it. The designer
 * warning chains GetDesignerAssemblyNames with a GAC probe or a folder probe, chosen by the
 * component's AssemblyWrapType. The folder probe goes through the replaceable FileOperator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.FileSystem;

namespace Telerik.VSX.DistributionListing
{
    public class DistributionConstraints : IDistributionConstraints, IAssemblyFilter
    {
        /// <summary>
        /// {0} receives the comma-separated list of missing designer names built by the GAC or
        /// folder probe, e.g. "A.Design, B.Design".
        /// </summary>
        internal const string DesignWarningFormatString = "Corresponding {0} assemblies not found! Design time could be broken!";
        private IFileOperator fileOperator;
        private DistributionInfo distributionInfo;

        public DistributionConstraints(DistributionInfo distributionInfo)
        {
            this.distributionInfo = distributionInfo;
        }

        /// <summary>
        /// A FileOperator is created on first read when none was assigned; assigning another
        /// IFileOperator redirects the existence checks of the folder probe.
        /// </summary>
        internal IFileOperator FileOperator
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

        /// <summary>
        /// Returns null when the release lists no designers for the component or when every listed
        /// designer was found, so a non-null result means at least one designer is missing.
        /// </summary>
        public string GetDesignerAssemblyWarning(AssemblyWrap componentAssemblyName)
        {
            var designerAssemblyNames = this.GetDesignerAssemblyNames(componentAssemblyName.AssemblyName);
            if (designerAssemblyNames == null || designerAssemblyNames.Count == 0)
            {
                return null;
            }
            var missingDesigners = this.GetMissingDesignerFiles(componentAssemblyName, designerAssemblyNames);
            if (string.IsNullOrEmpty(missingDesigners))
            {
                return null;
            }

            return string.Format(DesignWarningFormatString, missingDesigners);
        }

        /// <summary>
        /// Compares the assembly's simple name case-sensitively with the Component entries under
        /// ExcludeComponents of the chosen release; no matching release, no exclude list or no
        /// match all give false.
        /// </summary>
        public bool IsAssemblyFiltered(AssemblyWrap assemblyWrap)
        {
            var assemblyName = assemblyWrap.AssemblyName;

            var componentReleaseInfo = this.distributionInfo.FindReleaseByVersion(GetComparableVersion(assemblyName.Version));
            if (componentReleaseInfo == null)
            {
                return false;
            }

            if (componentReleaseInfo.ExcludeComponents != null && componentReleaseInfo.ExcludeComponents.Components != null)
            {
                foreach (var componentInfo in componentReleaseInfo.ExcludeComponents.Components)
                {
                    if (componentInfo.AssemblyName == assemblyName.Name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Collects every designer name flagged DesignAssemblyReqiredInGAC in the matching release,
        /// without duplicates and in first-seen order; an unmatched version gives an empty list,
        /// not null.
        /// </summary>
        public IList<string> GetDesignersRequiredInGac(Version distributionVersion)
        {
            var releaseInfo = this.distributionInfo.FindReleaseByVersion(GetComparableVersion(distributionVersion));

            var result = new List<string>();
            if (releaseInfo == null)
            {
                return result;
            }
            if (releaseInfo.ComponentDesigners != null && releaseInfo.ComponentDesigners.Components != null)
            {
                foreach (var componentInfo in releaseInfo.ComponentDesigners.Components)
                {
                    if (componentInfo.DesignAssemblyReqiredInGAC)
                    {
                        if (!result.Contains(componentInfo.DesignerAssemblyName))
                        {
                            result.Add(componentInfo.DesignerAssemblyName);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null rather than an empty list when no release matches, the release has no
        /// designers, or no Component entry names this assembly; duplicate designer names are kept.
        /// </summary>
        internal List<string> GetDesignerAssemblyNames(AssemblyName componentAssemblyName)
        {
            var componentReleaseInfo = this.distributionInfo.FindReleaseByVersion(GetComparableVersion(componentAssemblyName.Version));
            if (componentReleaseInfo == null)
            {
                return null;
            }

            if (componentReleaseInfo.ComponentDesigners == null || componentReleaseInfo.ComponentDesigners.Components == null)
            {
                return null;
            }

            var result = new List<string>();
            foreach (var componentInfo in componentReleaseInfo.ComponentDesigners.Components)
            {
                if (componentInfo.AssemblyName == componentAssemblyName.Name)
                {
                    result.Add(componentInfo.DesignerAssemblyName);
                }
            }

            if (result.Count > 0)
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Drops the revision so builds that differ only there map to the same release, e.g.
        /// 2012.2.912.40 becomes 2012.2.912; the Version constructor throws if the build part is
        /// undefined (-1).
        /// </summary>
        private static Version GetComparableVersion(Version version)
        {
            return new Version(version.Major, version.Minor, version.Build);
        }

        /// <summary>
        /// Each designer is probed under the component's full identity with only the simple name
        /// swapped, so version, culture and public key token come from the component.
        /// </summary>
        private static string GetMissingDesignersFromGac(AssemblyWrap componentAssemblyName, IList<string> designers)
        {
            var sb = new StringBuilder();

            var designerAssemblyName = new AssemblyName(componentAssemblyName.AssemblyName.FullName);
            foreach (var designer in designers)
            {
                // One AssemblyName instance is reused, so each pass overwrites the previous
                // designer's name.
                designerAssemblyName.Name = designer;
                // A null result counts as missing, and the designer name is appended with a
                // trailing separator.
                var assembly = AssemblyLoader.Instance.ReflectionOnlyLoadFromShadowCopy(designerAssemblyName.FullName);
                if (assembly == null)
                {
                    sb.Append(designer + ", ");
                }
            }
            if (sb.Length > 0)
            {
                // Strips the ", " after the last name, e.g. "A, B, " becomes "A, B"; when nothing
                // is missing the method returns null.
                return sb.ToString().Substring(0, sb.Length - 2);
            }
            return null;
        }

        /// <summary>
        /// Components registered in the GAC are checked through the assembly loader; any other kind
        /// is treated as a file path whose folder is searched.
        /// </summary>
        private string GetMissingDesignerFiles(AssemblyWrap componentAssemblyName, IList<string> designers)
        {
            if (componentAssemblyName.Type == AssemblyWrapType.Gac)
            {
                return GetMissingDesignersFromGac(componentAssemblyName, designers);
            }

            return this.GetMissingDesignersFromFolder(componentAssemblyName, designers);
        }

        /// <summary>
        /// For a component at C:\Lib\Bin\X.dll and designer "X.Design", checks
        /// C:\Lib\Bin\design\X.Design.dll, then C:\Lib\Bin\X.Design.dll; the name is reported only
        /// when both are absent.
        /// </summary>
        private string GetMissingDesignersFromFolder(AssemblyWrap componentAssemblyName, IList<string> designers)
        {
            var sb = new StringBuilder();

            // LoadInformation must be a file path here; its directory anchors both probe
            // locations.
            var componentFolder = new FileInfo(componentAssemblyName.LoadInformation).DirectoryName;
            var designerFolder = Path.Combine(componentFolder, "design");
            foreach (var designer in designers)
            {
                var designerPath = Path.Combine(designerFolder, designer + ".dll");
                var alternativeDesignerPath = Path.Combine(componentFolder, designer + ".dll");
                if (!this.FileOperator.CheckExists(designerPath) && !this.FileOperator.CheckExists(alternativeDesignerPath))
                {
                    sb.Append(designer + ", ");
                }
            }

            if (sb.Length > 0)
            {
                return sb.ToString().Substring(0, sb.Length - 2);
            }
            return null;
        }
    }
}
