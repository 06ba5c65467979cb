// Part of the Visual Studio stand-in: EnvDTE.ProjectItems/ProjectItem, the files and folders of
// a project as its project file lists them.
namespace DevEnv
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using EnvDTE;

    public partial class StandInProjectItems : ProjectItems
    {
        private readonly List<StandInProjectItem> items = new List<StandInProjectItem>();

        private StandInProjectItems(StandInProject project, object parent, string folder)
        {
            this.Project = project;
            this.Parent = parent;
            this.Folder = folder;
        }

        public StandInProject Project { get; private set; }

        public object Parent { get; private set; }

        /// <summary>The folder, relative to the project, that holds these items ("" for the project's root).</summary>
        public string Folder { get; private set; }

        public Project ContainingProject
        {
            get { return this.Project; }
        }

        public DTE DTE
        {
            get { return this.Project.DTE; }
        }

        public string Kind
        {
            get { return Constants.vsProjectItemKindPhysicalFolder; }
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>The project's items as a tree: folders are made for every path segment.</summary>
        public static StandInProjectItems ForProject(StandInProject project)
        {
            var root = new StandInProjectItems(project, project, string.Empty);
            foreach (var element in project.File.FileItems())
            {
                var include = element.Attribute("Include") == null ? null : element.Attribute("Include").Value;
                // Wildcard includes are skipped and SDK-style implicit items are never added, so
                // only files named literally in the project file appear; Visual Studio shows every
                // file the evaluated items match.
                if (string.IsNullOrEmpty(include) || include.Contains("*"))
                {
                    continue;
                }
                root.Place(include.Replace('/', '\\').TrimEnd('\\').Split('\\'), 0, element);
            }
            return root;
        }

        public ProjectItem Item(object index)
        {
            if (index is int)
            {
                return this.items[(int)index - 1];
            }
            return this.items.FirstOrDefault(i => string.Equals(i.Name, (string)index, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>Adds an existing file of the project's folder (as Compile for code, else None) and saves the project file.</summary>
        public ProjectItem AddFromFile(string FileName)
        {
            var include = this.Project.File.RelativePathOf(FileName);
            var extension = Path.GetExtension(FileName).ToLowerInvariant();
            // Visual Studio picks the item type from more extensions, e.g. EmbeddedResource for
            // .resx; here only .cs and .vb become Compile.
            var itemType = extension == ".cs" || extension == ".vb" ? "Compile" : "None";
            var element = this.Project.File.AddItem(itemType, include);
            this.Project.File.Save();
            var names = include.Split('\\', '/');
            var relative = this.Folder.Length == 0 ? names : names.Skip(this.Folder.Split('\\').Length).ToArray();
            return this.Place(relative, 0, element);
        }

        /// <summary>Copies the file into this folder first, then adds it.</summary>
        public ProjectItem AddFromFileCopy(string FilePath)
        {
            var target = Path.Combine(this.FullPath, Path.GetFileName(FilePath));
            File.Copy(FilePath, target, true);
            return this.AddFromFile(target);
        }

        public ProjectItem AddFolder(string Name, string Kind = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}")
        {
            var include = (this.Folder.Length == 0 ? Name : this.Folder + "\\" + Name) + "\\";
            Directory.CreateDirectory(this.Project.File.FullPathOf(include));
            var element = this.Project.File.AddItem("Folder", include);
            this.Project.File.Save();
            return this.Place(new[] { Name }, 0, element);
        }

        internal string FullPath
        {
            get { return this.Folder.Length == 0 ? this.Project.File.Directory : this.Project.File.FullPathOf(this.Folder); }
        }

        internal void Remove(StandInProjectItem item)
        {
            this.items.Remove(item);
        }

        private StandInProjectItem Place(string[] names, int index, XElement element)
        {
            var name = names[index];
            var last = index == names.Length - 1;
            var existing = this.items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            if (existing == null)
            {
                var relative = this.Folder.Length == 0 ? name : this.Folder + "\\" + name;
                existing = new StandInProjectItem(this, name, relative, last ? element : null, !last || element.Name.LocalName == "Folder");
                this.items.Add(existing);
            }
            else if (last && existing.Element == null)
            {
                existing.Element = element;
            }
            return last ? existing : existing.Children.Place(names, index + 1, element);
        }

        internal static StandInProjectItems ForFolder(StandInProjectItem folder)
        {
            return new StandInProjectItems(folder.StandInCollection.Project, folder, folder.RelativePath);
        }
    }

    public partial class StandInProjectItem : ProjectItem
    {
        private StandInProjectItems children;

        public StandInProjectItem(StandInProjectItems collection, string name, string relativePath, XElement element, bool isFolder)
        {
            this.StandInCollection = collection;
            this.Name = name;
            this.RelativePath = relativePath;
            this.Element = element;
            this.IsFolder = isFolder;
            // Only these four properties exist; Visual Studio items carry more, such as
            // BuildAction and CustomTool.
            this.Properties = new PropertyBag(collection.DTE, this)
                .Add("FullPath", () => this.FullPath)
                .Add("FileName", () => this.Name)
                .Add("LocalPath", () => this.FullPath)
                .Add("ItemType", () => this.Element == null ? "Folder" : this.Element.Name.LocalName);
        }

        public StandInProjectItems StandInCollection { get; private set; }

        public string RelativePath { get; private set; }

        public XElement Element { get; set; }

        public bool IsFolder { get; private set; }

        public string Name { get; set; }

        public string FullPath
        {
            get
            {
                var path = this.StandInCollection.Project.File.FullPathOf(this.RelativePath);
                return this.IsFolder ? path + Path.DirectorySeparatorChar : path;
            }
        }

        public string Kind
        {
            get { return this.IsFolder ? Constants.vsProjectItemKindPhysicalFolder : Constants.vsProjectItemKindPhysicalFile; }
        }

        public short FileCount
        {
            get { return 1; }
        }

        public string get_FileNames(short index)
        {
            return this.FullPath;
        }

        public Properties Properties { get; private set; }

        public ProjectItems Collection
        {
            get { return this.StandInCollection; }
        }

        public ProjectItems ProjectItems
        {
            get { return this.Children; }
        }

        internal StandInProjectItems Children
        {
            get
            {
                if (this.children == null)
                {
                    this.children = StandInProjectItems.ForFolder(this);
                }
                return this.children;
            }
        }

        public Project ContainingProject
        {
            get { return this.StandInCollection.Project; }
        }

        public DTE DTE
        {
            get { return this.StandInCollection.DTE; }
        }

        public object Object
        {
            // The item itself is returned; for C# and Visual Basic items Visual Studio returns a
            // VSLangProj VSProjectItem.
            get { return this; }
        }

        public Project SubProject
        {
            get { return null; }
        }

        public bool Saved
        {
            // Always true and the setter does nothing; in Visual Studio an item reports false
            // while an open editor holds unsaved changes.
            get { return true; }
            set { }
        }

        /// <summary>Takes the item out of the project file; the file stays on disk.</summary>
        public void Remove()
        {
            if (this.Element != null)
            {
                this.Element.Remove();
            }
            this.StandInCollection.Project.File.Save();
            this.StandInCollection.Remove(this);
        }

        /// <summary>Takes the item out of the project file and deletes it from disk.</summary>
        public void Delete()
        {
            this.Remove();
            if (this.IsFolder)
            {
                if (Directory.Exists(this.FullPath))
                {
                    Directory.Delete(this.FullPath, true);
                }
            }
            else if (File.Exists(this.FullPath))
            {
                File.Delete(this.FullPath);
            }
        }
    }
}
