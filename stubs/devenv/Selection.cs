// Part of the Visual Studio stand-in: the selection of Solution Explorer (EnvDTE.SelectedItems),
// set by the host.
namespace DevEnv
{
    using System.Collections;
    using System.Collections.Generic;
    using EnvDTE;

    public partial class StandInSelectedItems : SelectedItems
    {
        private readonly Dte dte;

        public StandInSelectedItems(Dte dte)
        {
            this.dte = dte;
            this.List = new List<StandInSelectedItem>();
        }

        public List<StandInSelectedItem> List { get; private set; }

        public DTE DTE
        {
            get { return this.dte; }
        }

        public DTE Parent
        {
            get { return this.dte; }
        }

        public int Count
        {
            get { return this.List.Count; }
        }

        public bool MultiSelect
        {
            get { return this.List.Count > 1; }
        }

        /// <summary>1-based, as Visual Studio's collections are.</summary>
        public SelectedItem Item(object index)
        {
            return this.List[(int)index - 1];
        }

        public IEnumerator GetEnumerator()
        {
            return this.List.GetEnumerator();
        }

        /// <summary>Selects a project, or an item of it; clears the selection for null.</summary>
        public void Select(Project project, ProjectItem projectItem = null)
        {
            this.List.Clear();
            if (project != null)
            {
                this.List.Add(new StandInSelectedItem(this, project, projectItem));
            }
        }
    }

    public partial class StandInSelectedItem : SelectedItem
    {
        private readonly StandInSelectedItems collection;

        public StandInSelectedItem(StandInSelectedItems collection, Project project, ProjectItem projectItem)
        {
            this.collection = collection;
            this.Project = projectItem == null ? project : null;
            this.ProjectItem = projectItem;
        }

        /// <summary>Set when a project node is selected; null when an item is.</summary>
        public Project Project { get; private set; }

        /// <summary>Set when an item of a project is selected.</summary>
        public ProjectItem ProjectItem { get; private set; }

        public string Name
        {
            get { return this.ProjectItem != null ? this.ProjectItem.Name : this.Project.Name; }
        }

        public SelectedItems Collection
        {
            get { return this.collection; }
        }

        public DTE DTE
        {
            get { return this.collection.DTE; }
        }
    }
}
