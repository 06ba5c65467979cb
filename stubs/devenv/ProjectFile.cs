// Part of the Visual Studio stand-in: the project file (.csproj/.vbproj) on disk that the
// stand-in's Project reads and writes, as Visual Studio's project system does.
namespace DevEnv
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// An MSBuild project file, old style (with the MSBuild namespace) or SDK style.
    /// </summary>
    public class ProjectFile
    {
        /// <summary>Item types that show as files in the project.</summary>
        public static readonly string[] FileItemTypes = { "Compile", "None", "Content", "EmbeddedResource", "Page", "Resource" };

        private readonly XDocument document;
        private readonly XNamespace ns;

        public ProjectFile(string path)
        {
            this.Path = System.IO.Path.GetFullPath(path);
            this.document = XDocument.Load(this.Path, LoadOptions.PreserveWhitespace);
            this.ns = this.document.Root.Name.Namespace;
        }

        public string Path { get; private set; }

        public string Directory
        {
            get { return System.IO.Path.GetDirectoryName(this.Path); }
        }

        public bool IsSdkStyle
        {
            get { return this.document.Root.Attribute("Sdk") != null; }
        }

        /// <summary>
        /// The value of a property, from a property group without a condition or one whose condition
        /// names the Debug configuration; null when the file does not set it.
        /// </summary>
        public string GetProperty(string name)
        {
            var values = this.document.Root.Elements(this.ns + "PropertyGroup")
                .Where(g => g.Attribute("Condition") == null || g.Attribute("Condition").Value.Contains("Debug"))
                .Elements(this.ns + name)
                .Select(e => e.Value.Trim())
                .ToList();
            return values.Count > 0 ? values[0] : null;
        }

        public IEnumerable<XElement> Items(string itemType)
        {
            return this.document.Root.Elements(this.ns + "ItemGroup").Elements(this.ns + itemType);
        }

        public IEnumerable<XElement> FileItems()
        {
            return this.document.Root.Elements(this.ns + "ItemGroup").Elements()
                .Where(e => FileItemTypes.Contains(e.Name.LocalName) || e.Name.LocalName == "Folder");
        }

        public XElement AddItem(string itemType, string include, params KeyValuePair<string, string>[] metadata)
        {
            var group = this.document.Root.Elements(this.ns + "ItemGroup").FirstOrDefault(g => g.Elements(this.ns + itemType).Any());
            if (group == null)
            {
                group = new XElement(this.ns + "ItemGroup");
                this.document.Root.Add(group);
            }

            var item = new XElement(this.ns + itemType, new XAttribute("Include", include));
            foreach (var pair in metadata)
            {
                item.Add(new XElement(this.ns + pair.Key, pair.Value));
            }
            group.Add(item);
            return item;
        }

        public string GetMetadata(XElement item, string name)
        {
            var element = item.Element(this.ns + name);
            return element == null ? null : element.Value;
        }

        public void SetMetadata(XElement item, string name, string value)
        {
            var element = item.Element(this.ns + name);
            if (element == null)
            {
                item.Add(new XElement(this.ns + name, value));
            }
            else
            {
                element.Value = value;
            }
        }

        /// <summary>
        /// Project globals persist as attributes of ProjectExtensions/VisualStudio/UserProperties.
        /// </summary>
        public XElement UserProperties(bool create)
        {
            var extensions = this.document.Root.Element(this.ns + "ProjectExtensions");
            var visualStudio = extensions == null ? null : extensions.Element(this.ns + "VisualStudio");
            var userProperties = visualStudio == null ? null : visualStudio.Element(this.ns + "UserProperties");
            if (userProperties == null && create)
            {
                if (extensions == null)
                {
                    extensions = new XElement(this.ns + "ProjectExtensions");
                    this.document.Root.Add(extensions);
                }
                if (visualStudio == null)
                {
                    visualStudio = new XElement(this.ns + "VisualStudio");
                    extensions.Add(visualStudio);
                }
                userProperties = new XElement(this.ns + "UserProperties");
                visualStudio.Add(userProperties);
            }
            return userProperties;
        }

        public string FullPathOf(string include)
        {
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(this.Directory, include.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
        }

        public string RelativePathOf(string fullPath)
        {
            var directory = this.Directory.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            var full = System.IO.Path.GetFullPath(fullPath);
            return full.StartsWith(directory, StringComparison.OrdinalIgnoreCase) ? full.Substring(directory.Length) : full;
        }

        public void Save()
        {
            this.document.Save(this.Path);
        }
    }
}
