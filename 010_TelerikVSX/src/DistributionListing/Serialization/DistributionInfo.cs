/*
 * XML-serialization model for distribution descriptions. DistributionInfo holds assembly-name
 * masks and per-version Release entries, each listing designers, excluded and additional
 * components, extra folders and a design folder, while DistributionMetadata describes assemblies,
 * their controls and themes. Both root types are read from a file path with XmlSerializer and
 * offer a lazily created shared Empty instance. Constructors seed empty arrays or child objects so
 * that consumers can iterate without null checks, and FindReleaseByVersion picks the release that
 * DistributionConstraints and FileBasedDistribution act on.
 */
using System.Xml.Serialization;
using System.IO;

namespace Telerik.VSX.DistributionListing.Serialization
{
    public class AssemblyMetadata
    {
        [XmlAttribute("Name")]
        public string Name
        { get; set; }

        /// <summary>
        /// Each Control child element of an Assembly element becomes one entry.
        /// </summary>
        [XmlElement("Control")]
        public Control[] Controls
        { get; set; }        
    }

    public class Control
    {
        [XmlAttribute("Name")]
        public string Name
        { get; set; }
    }

    [XmlRoot("Assemblies")]
    public class DistributionMetadata
    {
        private static DistributionMetadata emptyDistributionMetadata;
        public DistributionMetadata()
        {
            this.EnsureAssembliesInitialized();
        }

        /// <summary>
        /// Created on first read and then shared, so every caller of Empty gets the same instance.
        /// </summary>
        public static DistributionMetadata Empty
        {
            get
            {
                if (DistributionMetadata.emptyDistributionMetadata == null)
                {
                    DistributionMetadata.emptyDistributionMetadata = new DistributionMetadata();
                }
                return DistributionMetadata.emptyDistributionMetadata;
            }
        }

        [XmlElement("Assembly")]
        public AssemblyMetadata[] AssembliesMetadata
        { get; set; }

        [XmlElement("Theme")]
        public ThemeMetadata[] ThemesMetadata
        { get; set; }

        /// <summary>
        /// Reads the whole file through a StreamReader that is closed afterwards; a missing file or
        /// malformed XML surfaces as an exception from the reader or the serializer.
        /// </summary>
        public static DistributionMetadata DeserializeFromXml(string filePath)
        {
            var serializer = new XmlSerializer(typeof(DistributionMetadata));

            DistributionMetadata distributionMetadata;
            using (TextReader reader = new StreamReader(filePath))
            {
                distributionMetadata = (DistributionMetadata)serializer.Deserialize(reader);
            }
            return distributionMetadata;
        }

        private void EnsureAssembliesInitialized()
        {
            if (this.AssembliesMetadata == null)
            {
                this.AssembliesMetadata = new AssemblyMetadata[] { };
            }
        }
    }

    public class ThemeMetadata
    {
        [XmlAttribute("Name")]
        public string Name
        { get; set; }

        [XmlElement("Title")]
        public string Title
        { get; set; }

        [XmlElement("Image")]
        public string Image
        { get; set; }

        [XmlElement("Color1")]
        public string Color1
        { get; set; }

        [XmlElement("Color2")]
        public string Color2
        { get; set; }

        [XmlElement("Color3")]
        public string Color3
        { get; set; }

        /// <summary>
        /// An absent element leaves the default value 0.
        /// </summary>
        [XmlElement("DisplayOrder")]
        public int DisplayOrder
        { get; set; }

        [XmlElement("Required")]
        public bool Required
        { get; set; }
    }

    [XmlRoot("AdditionalComponents")]
    public class AdditionalComponentsInfo
    {
        [XmlElement("Component")]
        public ComponentInfo[] Components
        { get; set; }
    }

    [XmlRoot("DesignAssembliesRelativePath")]
    public class DesignAssembliesRelativePathInfo
    {
        [XmlAttribute("Path")]
        public string Path
        { get; set; }
    }

    [XmlRoot("DistributionRelativePath")]
    public class DistributionRelativePathInfo
    {
        /// <summary>
        /// Starts with an empty exclusion array, which GetFilteredFilePathsByFileNames reads
        /// without a null check.
        /// </summary>
        public DistributionRelativePathInfo()
        {
            this.ExcludeAssemblyNames = new string[] { };
        }

        [XmlAttribute("Path")]
        public string Path
        { get; set; }

        [XmlArray("ExcludeAssemblyNames"), XmlArrayItem("AssemblyName", typeof(string))]
        public string[] ExcludeAssemblyNames
        { get; set; }
    }


    [XmlRoot("ComponentDesigners")]
    public class AdditionalDistributionPathsInfo
    {
        /// <summary>
        /// Starts with an empty folder array, so an AdditionalPaths element without children still
        /// iterates.
        /// </summary>
        public AdditionalDistributionPathsInfo()
        {
            this.AdditionalDistributionFolders = new DistributionRelativePathInfo[] { };
        }

        [XmlElement("DistributionRelativePath")]
        public DistributionRelativePathInfo[] AdditionalDistributionFolders
        { get; set; }
    }

    [XmlRoot("DistributionInfo")]
    public class DistributionInfo
    {
        private static DistributionInfo emptyDistributionInfo;

        public DistributionInfo()
        {
            this.EnsureAssemblyMasksInitialized();
            this.EnsureReleasesInitialized();
        }

        /// <summary>
        /// Same shared-instance pattern as DistributionMetadata.Empty; FileBasedDistribution
        /// compares against this exact instance to detect missing release data.
        /// </summary>
        public static DistributionInfo Empty
        {
            get
            {
                if (emptyDistributionInfo == null)
                {
                    emptyDistributionInfo = new DistributionInfo();
                }
                return emptyDistributionInfo;
            }
        }

        /// <summary>
        /// Serialized as an AssemblyNameMasks element that wraps one Mask element per prefix.
        /// </summary>
        [XmlArray("AssemblyNameMasks"), XmlArrayItem("Mask", typeof(string))]
        public string[] Masks
        { get; set; }

        [XmlElement("Release")]
        public ComponentReleaseInfo[] Releases
        { get; set; }

        internal static DistributionInfo DeserializeFromXml(string filePath)
        {
            var serializer = new XmlSerializer(typeof(DistributionInfo));

            DistributionInfo distributionInfo;
            using (TextReader reader = new StreamReader(filePath))
            {
                distributionInfo = (DistributionInfo)serializer.Deserialize(reader);
            }
            return distributionInfo;
        }

        /// <summary>
        /// Masks are case-insensitive prefixes, e.g. mask "Foo." matches "foo.Web.UI" but not
        /// "Bar.Foo"; a null or empty name never matches.
        /// </summary>
        public bool CheckReferenceNameMatchesAssemblyNameMasks(string referenceName)
        {
            if (string.IsNullOrEmpty(referenceName))
            {
                return false;
            }
            // Masks has a public setter and may have been set to null after construction, so it is
            // seeded again before iterating.
            this.EnsureAssemblyMasksInitialized();
            foreach (var mask in this.Masks)
            {
                if (referenceName.StartsWith(mask, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the highest release not above the given version, or null when none exist or all
        /// are higher. Example: releases 2012.1.0 and 2012.2.0 with query 2012.1.500 skip 2012.2.0
        /// and return 2012.1.0; among equal versions the first listed wins.
        /// </summary>
        public ComponentReleaseInfo FindReleaseByVersion(System.Version version)
        {
            // Seeded again for the same reason as Masks.
            this.EnsureReleasesInitialized();
            ComponentReleaseInfo result = null;
            foreach (var release in this.Releases)
            {
                if (release.Version > version)
                {
                    continue;
                }

                if (result == null || release.Version > result.Version)
                {
                    result = release;
                }
            }
            return result;
        }

        private void EnsureAssemblyMasksInitialized()
        {
            if (this.Masks == null)
            {
                this.Masks = new string[] { };
            }
        }

        private void EnsureReleasesInitialized()
        {
            if (this.Releases == null)
            {
                this.Releases = new ComponentReleaseInfo[] { };
            }
        }
    }

    [XmlRoot("ComponentDesigners")]
    public class ComponentDesignersInfo
    {
        [XmlElement("Component")]
        public ComponentInfo[] Components
        { get; set; }
    }

    [XmlRoot("ExcludeComponents")]
    public class ExcludeComponentsInfo
    {
        [XmlElement("Component")]
        public ComponentInfo[] Components
        { get; set; }
    }

    [XmlRoot("Component")]
    public class ComponentInfo
    {
        [XmlAttribute("AssemblyName")]
        public string AssemblyName
        { get; set; }

        [XmlAttribute("DesignerAssemblyName")]
        public string DesignerAssemblyName
        { get; set; }

        /// <summary>
        /// A missing attribute deserializes as false.
        /// </summary>
        [XmlAttribute("DesignAssemblyReqiredInGAC")]
        public bool DesignAssemblyReqiredInGAC
        { get; set; }
    }


    [XmlRoot("Release")]
    public class ComponentReleaseInfo
    {
        /// <summary>
        /// Seeds AdditionalPaths, so a newly constructed release never has a null AdditionalPaths
        /// for FileBasedDistribution to walk.
        /// </summary>
        public ComponentReleaseInfo()
        {
            this.AdditionalPaths = new AdditionalDistributionPathsInfo();
        }

        [XmlAttribute("Version")]
        public string VersionString
        { get; set; }

        /// <summary>
        /// Parsed from VersionString on every read and left out of the XML; a missing or malformed
        /// Version attribute makes this getter throw.
        /// </summary>
        [XmlIgnore]
        public System.Version Version
        {
            get { return new System.Version(this.VersionString); }
        }

        [XmlElement("ComponentDesigners")]
        public ComponentDesignersInfo ComponentDesigners
        { get; set; }

        [XmlElement("ExcludeComponents")]
        public ExcludeComponentsInfo ExcludeComponents
        { get; set; }

        [XmlElement("AdditionalComponents")]
        public AdditionalComponentsInfo AdditionalComponents
        { get; set; }

        [XmlElement("AdditionalPaths")]
        public AdditionalDistributionPathsInfo AdditionalPaths
        { get; set; }

        /// <summary>
        /// Supplies the relative path that GetDesignDirectoryRelativePath returns.
        /// </summary>
        [XmlElement("DesignAssembliesRelativePath")]
        public DesignAssembliesRelativePathInfo DesignAssembliesPath
        { get; set; }
    }
}
