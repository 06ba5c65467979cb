// Part of the Visual Studio stand-in: EnvDTE.Project over a real project file, with its code model
// language, active configuration, properties and globals.
namespace DevEnv
{
    using System;
    using System.IO;
    using EnvDTE;
    using VSLangProj;

    public partial class StandInProject : Project
    {
        public const string CSharpKind = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        public const string VisualBasicKind = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";

        private PropertyBag properties;
        private ProjectGlobals globals;
        private StandInVSProject vsProject;
        private StandInProjectItems projectItems;

        public StandInProject(StandInSolution solution, string name, string path, string kind, Guid projectGuid)
        {
            this.Solution = solution;
            this.Name = name;
            this.File = new ProjectFile(path);
            this.Kind = kind;
            this.ProjectGuid = projectGuid;
        }

        public StandInSolution Solution { get; private set; }

        public ProjectFile File { get; private set; }

        public Guid ProjectGuid { get; private set; }

        /// <summary>The project type GUID of the solution file.</summary>
        public string Kind { get; private set; }

        public string Name { get; set; }

        public string FullName
        {
            get { return this.File.Path; }
        }

        public string FileName
        {
            get { return this.File.Path; }
        }

        /// <summary>The project file's path relative to the solution's folder, as Visual Studio gives it.</summary>
        public string UniqueName
        {
            get { return this.Solution.RelativePathOf(this.File.Path); }
        }

        public DTE DTE
        {
            get { return this.Solution.DTE; }
        }

        public Projects Collection
        {
            get { return this.Solution.Projects; }
        }

        public ProjectItem ParentProjectItem
        {
            get { return null; }
        }

        public bool IsDirty { get; set; }

        public bool Saved
        {
            get { return !this.IsDirty; }
            set { this.IsDirty = !value; }
        }

        public bool IsVisualBasic
        {
            get { return this.File.Path.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>The VSLangProj project of C# and Visual Basic projects.</summary>
        public object Object
        {
            get
            {
                if (this.vsProject == null)
                {
                    this.vsProject = new StandInVSProject(this);
                }
                return this.vsProject;
            }
        }

        public ProjectItems ProjectItems
        {
            get
            {
                if (this.projectItems == null)
                {
                    this.projectItems = StandInProjectItems.ForProject(this);
                }
                return this.projectItems;
            }
        }

        public Globals Globals
        {
            get
            {
                if (this.globals == null)
                {
                    this.globals = new ProjectGlobals(this);
                }
                return this.globals;
            }
        }

        public CodeModel CodeModel
        {
            get { return new StandInCodeModel(this); }
        }

        public ConfigurationManager ConfigurationManager
        {
            get { return new StandInConfigurationManager(this); }
        }

        public Properties Properties
        {
            get
            {
                if (this.properties == null)
                {
                    this.properties = new PropertyBag(this.DTE, this)
                        .Add("FullPath", () => this.File.Directory + Path.DirectorySeparatorChar)
                        .Add("LocalPath", () => this.File.Directory + Path.DirectorySeparatorChar)
                        .Add("FileName", () => Path.GetFileName(this.File.Path))
                        .Add("AssemblyName", () => this.File.GetProperty("AssemblyName") ?? Path.GetFileNameWithoutExtension(this.File.Path))
                        .Add("RootNamespace", () => this.File.GetProperty("RootNamespace") ?? Path.GetFileNameWithoutExtension(this.File.Path))
                        .Add("DefaultNamespace", () => this.File.GetProperty("RootNamespace") ?? Path.GetFileNameWithoutExtension(this.File.Path))
                        .Add("OutputType", () => this.OutputType)
                        .Add("OutputFileName", () => (this.File.GetProperty("AssemblyName") ?? Path.GetFileNameWithoutExtension(this.File.Path)) + (this.OutputType == prjOutputType.prjOutputTypeLibrary ? ".dll" : ".exe"))
                        .Add("TargetFrameworkMoniker", () => this.TargetFrameworkMoniker)
                        .Add("TargetFramework", () => this.TargetFrameworkVersionNumber)
                        .Add("ApplicationManifest", () => this.File.GetProperty("ApplicationManifest") ?? "DefaultManifest");
                }
                return this.properties;
            }
        }

        public prjOutputType OutputType
        {
            get
            {
                switch ((this.File.GetProperty("OutputType") ?? "Library").ToLowerInvariant())
                {
                    case "winexe":
                        return prjOutputType.prjOutputTypeWinExe;
                    case "exe":
                        return prjOutputType.prjOutputTypeExe;
                    default:
                        return prjOutputType.prjOutputTypeLibrary;
                }
            }
        }

        /// <summary>
        /// ".NETFramework,Version=v4.8" from TargetFrameworkVersion (old style) or TargetFramework net48 (SDK style).
        /// </summary>
        public string TargetFrameworkMoniker
        {
            get
            {
                var version = this.File.GetProperty("TargetFrameworkVersion");
                if (version == null)
                {
                    var tfm = this.File.GetProperty("TargetFramework") ?? "net48";
                    if (tfm.StartsWith("net4", StringComparison.Ordinal))
                    {
                        version = "v" + string.Join(".", tfm.Substring(3).ToCharArray());
                    }
                    else
                    {
                        return ".NETCoreApp,Version=v" + tfm.Substring(3).Split('-')[0];
                    }
                }
                return ".NETFramework,Version=" + version;
            }
        }

        /// <summary>The target framework as Visual Studio's numeric property gives it: major in the high word, minor in the low.</summary>
        public uint TargetFrameworkVersionNumber
        {
            get
            {
                var version = new Version(this.TargetFrameworkMoniker.Substring(this.TargetFrameworkMoniker.IndexOf('v') + 1));
                return (uint)((version.Major << 16) | version.Minor);
            }
        }

        public void Save(string FileName = "")
        {
            this.File.Save();
            this.IsDirty = false;
        }
    }

    /// <summary>The code model of a project: only its language is asked for.</summary>
    public partial class StandInCodeModel : CodeModel
    {
        private readonly StandInProject project;

        public StandInCodeModel(StandInProject project)
        {
            this.project = project;
        }

        public string Language
        {
            get { return this.project.IsVisualBasic ? CodeModelLanguageConstants.vsCMLanguageVB : CodeModelLanguageConstants.vsCMLanguageCSharp; }
        }

        public Project Parent
        {
            get { return this.project; }
        }

        public DTE DTE
        {
            get { return this.project.DTE; }
        }
    }

    /// <summary>The project's configurations: the active one is Debug.</summary>
    public partial class StandInConfigurationManager : ConfigurationManager
    {
        private readonly StandInProject project;

        public StandInConfigurationManager(StandInProject project)
        {
            this.project = project;
        }

        public Configuration ActiveConfiguration
        {
            get { return new StandInConfiguration(this, this.project); }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new[] { this.ActiveConfiguration }.GetEnumerator();
        }

        public DTE DTE
        {
            get { return this.project.DTE; }
        }

        public object Parent
        {
            get { return this.project; }
        }
    }

    /// <summary>The Debug configuration; its paths are given with this machine's directory separator.</summary>
    public partial class StandInConfiguration : Configuration
    {
        private readonly StandInProject project;

        public StandInConfiguration(ConfigurationManager collection, StandInProject project)
        {
            this.Collection = collection;
            this.project = project;
            this.Properties = new PropertyBag(project.DTE, this)
                .Add("OutputPath", () => (this.project.File.GetProperty("OutputPath") ?? @"bin\Debug\").Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }

        public ConfigurationManager Collection { get; private set; }

        public string ConfigurationName
        {
            get { return "Debug"; }
        }

        public string PlatformName
        {
            get { return "Any CPU"; }
        }

        public Properties Properties { get; private set; }

        public DTE DTE
        {
            get { return this.project.DTE; }
        }

        public object Owner
        {
            get { return this.project; }
        }
    }
}
