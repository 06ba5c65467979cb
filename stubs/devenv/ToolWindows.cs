// Part of the Visual Studio stand-in: the tool windows (EnvDTE80.ToolWindows) with Solution Explorer's
// tree (EnvDTE.UIHierarchy): the solution's node, holding a node for each of its projects, each node
// collapsed until expanded.
namespace DevEnv
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public partial class Dte
    {
        private StandInToolWindows toolWindows;

        EnvDTE80.ToolWindows EnvDTE80.DTE2.ToolWindows
        {
            get { return this.toolWindows ?? (this.toolWindows = new StandInToolWindows(this)); }
        }
    }

    public partial class StandInToolWindows : EnvDTE80.ToolWindows
    {
        private readonly Dte dte;

        public StandInToolWindows(Dte dte)
        {
            this.dte = dte;
            this.StandInSolutionExplorer = new StandInUIHierarchy(dte);
        }

        public StandInUIHierarchy StandInSolutionExplorer { get; private set; }

        public EnvDTE.UIHierarchy SolutionExplorer
        {
            get { return this.StandInSolutionExplorer; }
        }

        public EnvDTE.DTE DTE
        {
            get { return this.dte; }
        }
    }

    public partial class StandInUIHierarchy : EnvDTE.UIHierarchy
    {
        private readonly Dte dte;
        private readonly Dictionary<object, StandInUIHierarchyItem> nodes = new Dictionary<object, StandInUIHierarchyItem>();

        public StandInUIHierarchy(Dte dte)
        {
            this.dte = dte;
        }

        /// <summary>The solution's node, once the solution is open.</summary>
        public EnvDTE.UIHierarchyItems UIHierarchyItems
        {
            get
            {
                var solution = this.dte.StandInSolution;
                var roots = solution == null ? new StandInUIHierarchyItem[0] : new[] { this.Node(solution, null) };
                return new StandInUIHierarchyItems(this.dte, null, roots);
            }
        }

        public EnvDTE.DTE DTE
        {
            get { return this.dte; }
        }

        /// <summary>The children of a node: the solution's projects; a project has none here.</summary>
        internal IList<StandInUIHierarchyItem> Children(StandInUIHierarchyItem parent)
        {
            var solution = parent.Object as StandInSolution;
            // Only the solution's node has children in this stub; Solution Explorer in Visual
            // Studio also shows each project's folders and files under the project's node.
            if (solution == null)
            {
                return new StandInUIHierarchyItem[0];
            }
            return solution.ProjectList.Select(p => this.Node(p, parent)).ToList();
        }

        /// <summary>One node per object, so its expanded state stays with it.</summary>
        private StandInUIHierarchyItem Node(object item, StandInUIHierarchyItem parent)
        {
            StandInUIHierarchyItem node;
            if (!this.nodes.TryGetValue(item, out node))
            {
                node = new StandInUIHierarchyItem(this, item, parent);
                this.nodes[item] = node;
            }
            return node;
        }
    }

    public partial class StandInUIHierarchyItem : EnvDTE.UIHierarchyItem
    {
        private readonly StandInUIHierarchy hierarchy;
        private readonly StandInUIHierarchyItem parent;

        public StandInUIHierarchyItem(StandInUIHierarchy hierarchy, object item, StandInUIHierarchyItem parent)
        {
            this.hierarchy = hierarchy;
            this.Object = item;
            this.parent = parent;
        }

        public object Object { get; private set; }

        public bool Expanded { get; set; }

        public string Name
        {
            get
            {
                var project = this.Object as EnvDTE.Project;
                return project != null ? project.Name : System.IO.Path.GetFileNameWithoutExtension(((EnvDTE.Solution)this.Object).FullName);
            }
        }

        public EnvDTE.UIHierarchyItems UIHierarchyItems
        {
            get { return new StandInUIHierarchyItems((Dte)this.hierarchy.DTE, this, this.hierarchy.Children(this)); }
        }

        /// <summary>The items this node belongs to.</summary>
        public EnvDTE.UIHierarchyItems Collection
        {
            get { return this.parent == null ? this.hierarchy.UIHierarchyItems : this.parent.UIHierarchyItems; }
        }

        public EnvDTE.DTE DTE
        {
            get { return this.hierarchy.DTE; }
        }
    }

    /// <summary>The children of a node; expanding them expands the node.</summary>
    public partial class StandInUIHierarchyItems : EnvDTE.UIHierarchyItems
    {
        private readonly Dte dte;
        private readonly StandInUIHierarchyItem owner;
        private readonly IList<StandInUIHierarchyItem> items;

        public StandInUIHierarchyItems(Dte dte, StandInUIHierarchyItem owner, IList<StandInUIHierarchyItem> items)
        {
            this.dte = dte;
            this.owner = owner;
            this.items = items;
        }

        public bool Expanded
        {
            get { return this.owner == null || this.owner.Expanded; }
            set
            {
                if (this.owner != null)
                {
                    this.owner.Expanded = value;
                }
            }
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public EnvDTE.UIHierarchyItem Item(object index)
        {
            return index is int ? this.items[(int)index - 1] : this.items.First(i => i.Name == (string)index);
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        public EnvDTE.DTE DTE
        {
            get { return this.dte; }
        }
    }
}
