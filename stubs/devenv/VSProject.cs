// Part of the Visual Studio stand-in: VSLangProj's VSProject, References and Reference of a C# or
// Visual Basic project, over the Reference items of the real project file.
namespace DevEnv
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using EnvDTE;
    using VSLangProj;
    using VSLangProj80;

    public partial class StandInVSProject : VSProject
    {
        public StandInVSProject(StandInProject project)
        {
            this.StandInProject = project;
            this.StandInReferences = new StandInReferences(project);
        }

        public StandInProject StandInProject { get; private set; }

        public StandInReferences StandInReferences { get; private set; }

        public References References
        {
            get { return this.StandInReferences; }
        }

        public Project Project
        {
            get { return this.StandInProject; }
        }

        public DTE DTE
        {
            get { return this.StandInProject.DTE; }
        }

        /// <summary>Visual Studio re-reads the project; the stand-in always reads the file.</summary>
        public void Refresh()
        {
        }
    }

    public partial class StandInReferences : References
    {
        private readonly StandInProject project;

        public StandInReferences(StandInProject project)
        {
            this.project = project;
        }

        public Project ContainingProject
        {
            get { return this.project; }
        }

        public DTE DTE
        {
            get { return this.project.DTE; }
        }

        public object Parent
        {
            get { return this.project.Object; }
        }

        public int Count
        {
            get { return this.All().Count; }
        }

        public Reference Item(object index)
        {
            var all = this.All();
            if (index is int)
            {
                return all[(int)index - 1];
            }
            return all.FirstOrDefault(r => string.Equals(r.Name, (string)index, StringComparison.OrdinalIgnoreCase));
        }

        public Reference Find(string bstrIdentity)
        {
            return this.All().FirstOrDefault(r => string.Equals(r.Identity, bstrIdentity, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds an assembly by file path (a HintPath relative to the project) or by name, and saves the project file.
        /// </summary>
        public Reference Add(string bstrPath)
        {
            XElement item;
            if (File.Exists(bstrPath))
            {
                var assemblyName = AssemblyName.GetAssemblyName(bstrPath);
                item = this.project.File.AddItem("Reference", assemblyName.FullName,
                    new KeyValuePair<string, string>("HintPath", this.project.File.RelativePathOf(bstrPath)));
            }
            else
            {
                item = this.project.File.AddItem("Reference", bstrPath);
            }
            this.project.File.Save();
            return new StandInReference(this.project, item);
        }

        public IEnumerator GetEnumerator()
        {
            return this.All().GetEnumerator();
        }

        private List<StandInReference> All()
        {
            return this.project.File.Items("Reference").Select(e => new StandInReference(this.project, e)).ToList();
        }
    }

    public partial class StandInReference : Reference, Reference3
    {
        private readonly StandInProject project;
        private readonly XElement item;
        private readonly AssemblyName include;

        public StandInReference(StandInProject project, XElement item)
        {
            this.project = project;
            this.item = item;
            this.include = new AssemblyName(item.Attribute("Include").Value);
        }

        public string Name
        {
            get { return this.include.Name; }
        }

        public string Identity
        {
            get { return this.include.Name; }
        }

        /// <summary>The HintPath's full path; empty when the reference has none (a framework assembly).</summary>
        public string Path
        {
            get
            {
                var hintPath = this.project.File.GetMetadata(this.item, "HintPath");
                return hintPath == null ? string.Empty : this.project.File.FullPathOf(hintPath);
            }
        }

        /// <summary>From the referenced file when it exists, else from the Include; 0.0.0.0 when neither says.</summary>
        public string Version
        {
            get
            {
                if (File.Exists(this.Path))
                {
                    return AssemblyName.GetAssemblyName(this.Path).Version.ToString();
                }
                return (this.include.Version ?? new Version(0, 0, 0, 0)).ToString();
            }
        }

        public int MajorVersion
        {
            get { return new Version(this.Version).Major; }
        }

        public int MinorVersion
        {
            get { return new Version(this.Version).Minor; }
        }

        public int BuildNumber
        {
            get { return new Version(this.Version).Build; }
        }

        public int RevisionNumber
        {
            get { return new Version(this.Version).Revision; }
        }

        public string Culture
        {
            get { return string.IsNullOrEmpty(this.include.CultureName) ? "neutral" : this.include.CultureName; }
        }

        public string PublicKeyToken
        {
            get
            {
                var token = this.include.GetPublicKeyToken();
                return token == null ? string.Empty : string.Concat(token.Select(b => b.ToString("x2")));
            }
        }

        public bool StrongName
        {
            get { return !string.IsNullOrEmpty(this.PublicKeyToken); }
        }

        public string Description
        {
            get { return this.Name; }
        }

        public prjReferenceType Type
        {
            get { return prjReferenceType.prjReferenceTypeAssembly; }
        }

        public bool CopyLocal
        {
            get
            {
                var privateValue = this.project.File.GetMetadata(this.item, "Private");
                return privateValue == null ? this.project.File.GetMetadata(this.item, "HintPath") != null : bool.Parse(privateValue);
            }
            set
            {
                this.project.File.SetMetadata(this.item, "Private", value ? "True" : "False");
                this.project.File.Save();
            }
        }

        public bool SpecificVersion
        {
            get
            {
                var value = this.project.File.GetMetadata(this.item, "SpecificVersion");
                return value == null ? this.include.Version != null : bool.Parse(value);
            }
            set
            {
                this.project.File.SetMetadata(this.item, "SpecificVersion", value ? "True" : "False");
                this.project.File.Save();
            }
        }

        /// <summary>A reference is resolved when its file exists or it names no file (the framework resolves it).</summary>
        public bool Resolved
        {
            get { return this.Path.Length == 0 || File.Exists(this.Path); }
        }

        public Project SourceProject
        {
            get { return null; }
        }

        public Project ContainingProject
        {
            get { return this.project; }
        }

        public References Collection
        {
            get { return ((StandInVSProject)this.project.Object).References; }
        }

        public DTE DTE
        {
            get { return this.project.DTE; }
        }

        public void Remove()
        {
            this.item.Remove();
            this.project.File.Save();
        }
    }
}
