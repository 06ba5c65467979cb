// Part of the Visual Studio stand-in: EnvDTE.Solution over a real .sln file, its Projects and its
// SolutionBuild (never building).
namespace DevEnv
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using EnvDTE;
    using EnvDTE80;

    public partial class StandInSolution : Solution, Solution2
    {
        private const string SolutionFolderKind = "{2150E333-8FDC-42A3-9474-1A3956D46DE8}";

        private static readonly Regex ProjectLine = new Regex(
            "^Project\\(\"(?<kind>[^\"]+)\"\\)\\s*=\\s*\"(?<name>[^\"]*)\",\\s*\"(?<path>[^\"]*)\",\\s*\"(?<guid>[^\"]*)\"",
            RegexOptions.Multiline);

        private readonly StandInProjects projects;

        public StandInSolution(Dte dte)
        {
            this.StandInDte = dte;
            this.projects = new StandInProjects(this);
            this.FullName = string.Empty;
        }

        public Dte StandInDte { get; private set; }

        public DTE DTE
        {
            get { return this.StandInDte; }
        }

        public DTE Parent
        {
            get { return this.StandInDte; }
        }

        /// <summary>The .sln path; empty while no solution is open.</summary>
        public string FullName { get; private set; }

        public string FileName
        {
            get { return this.FullName; }
        }

        public bool IsOpen
        {
            get { return this.FullName.Length > 0; }
        }

        public bool Saved
        {
            // Always true here, and assignments are dropped; in Visual Studio Saved is false while
            // the solution has unsaved changes.
            get { return true; }
            set { }
        }

        public List<StandInProject> ProjectList
        {
            get { return this.projects.List; }
        }

        public Projects Projects
        {
            get { return this.projects; }
        }

        public int Count
        {
            get { return this.projects.List.Count; }
        }

        public Project Item(object index)
        {
            return this.projects.Item(index);
        }

        public IEnumerator GetEnumerator()
        {
            return this.projects.GetEnumerator();
        }

        public SolutionBuild SolutionBuild
        {
            get { return new StandInSolutionBuild(this); }
        }

        public Properties Properties
        {
            get
            {
                return new PropertyBag(this.StandInDte, this)
                    .Add("Name", () => Path.GetFileNameWithoutExtension(this.FullName))
                    .Add("Path", () => this.FullName);
            }
        }

        /// <summary>Reads the projects a .sln lists (solution folders left out).</summary>
        public void Open(string FileName)
        {
            this.Close();
            var fullName = Path.GetFullPath(FileName);
            var directory = Path.GetDirectoryName(fullName);
            foreach (Match match in ProjectLine.Matches(File.ReadAllText(fullName)))
            {
                var kind = match.Groups["kind"].Value.ToUpperInvariant();
                // Solution folders are skipped and projects nested in them are listed at top
                // level, unlike Visual Studio, whose Projects holds each top-level folder as a
                // project and reaches nested projects only through it.
                if (kind == SolutionFolderKind)
                {
                    continue;
                }
                var path = Path.Combine(directory, match.Groups["path"].Value.Replace('\\', Path.DirectorySeparatorChar));
                this.projects.List.Add(new StandInProject(this, match.Groups["name"].Value, path, kind, new Guid(match.Groups["guid"].Value)));
            }
            this.FullName = fullName;
        }

        /// <summary>
        /// SaveFirst is ignored here; Visual Studio saves the solution before closing it when
        /// SaveFirst is true.
        /// </summary>
        public void Close(bool SaveFirst = false)
        {
            this.projects.List.Clear();
            this.FullName = string.Empty;
        }

        public ProjectItem FindProjectItem(string FileName)
        {
            var fullPath = Path.GetFullPath(FileName);
            return this.projects.List.SelectMany(p => Flatten(p.ProjectItems))
                .FirstOrDefault(i => string.Equals(i.FullPath.TrimEnd(Path.DirectorySeparatorChar), fullPath, StringComparison.OrdinalIgnoreCase));
        }

        public string RelativePathOf(string fullPath)
        {
            var directory = Path.GetDirectoryName(this.FullName) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(directory, StringComparison.OrdinalIgnoreCase) ? fullPath.Substring(directory.Length) : fullPath;
        }

        private static IEnumerable<StandInProjectItem> Flatten(ProjectItems items)
        {
            foreach (StandInProjectItem item in items)
            {
                yield return item;
                foreach (var child in Flatten(item.ProjectItems))
                {
                    yield return child;
                }
            }
        }
    }

    public partial class StandInProjects : Projects
    {
        private readonly StandInSolution solution;

        public StandInProjects(StandInSolution solution)
        {
            this.solution = solution;
            this.List = new List<StandInProject>();
        }

        public List<StandInProject> List { get; private set; }

        public DTE DTE
        {
            get { return this.solution.DTE; }
        }

        public DTE Parent
        {
            get { return this.solution.DTE; }
        }

        public int Count
        {
            get { return this.List.Count; }
        }

        /// <summary>By 1-based index, or by unique name or name.</summary>
        public Project Item(object index)
        {
            if (index is int)
            {
                return this.List[(int)index - 1];
            }
            var name = (string)index;
            var project = this.List.FirstOrDefault(p => string.Equals(p.UniqueName, name, StringComparison.OrdinalIgnoreCase) || p.Name == name);
            if (project == null)
            {
                throw new ArgumentException("No project " + name);
            }
            return project;
        }

        public IEnumerator GetEnumerator()
        {
            return this.List.GetEnumerator();
        }
    }

    /// <summary>The stand-in never builds.</summary>
    public partial class StandInSolutionBuild : SolutionBuild
    {
        private readonly StandInSolution solution;

        public StandInSolutionBuild(StandInSolution solution)
        {
            this.solution = solution;
        }

        public vsBuildState BuildState
        {
            // Fixed in this stub; in Visual Studio the state moves to in progress and then to done
            // once a build runs.
            get { return vsBuildState.vsBuildStateNotStarted; }
        }

        public int LastBuildInfo
        {
            // Always 0 here; in Visual Studio it is the number of projects that failed in the last
            // build.
            get { return 0; }
        }

        public Solution Parent
        {
            get { return this.solution; }
        }

        public DTE DTE
        {
            get { return this.solution.DTE; }
        }
    }
}
