/*
 * Tracks the item currently selected in the Solution Explorer of a DTE2 instance and exposes it as
 * a ProjectItemWrap. Each read of SelectedProjectItem asks Solution Explorer for its first
 * selected node and rebuilds the wrapper only when that node's reference differs from the one
 * cached on the previous read. ProjectItemSelected builds on this to tell whether the selection is
 * a physical file or folder.
 */
using System;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Helpers
{
    //// Prototypes for the selection helper and project watcher grouping in one single object that represents the 
    //// Solution Explorer
    internal class SolutionExplorerWrap
    {
        /// <summary>
        /// Kind GUID strings reported for physical files and folders; they are compared with
        /// ProjectItem.Kind by ordinary string equality, so letter case must match.
        /// </summary>
        private const string PhysicalFile = "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}";
        private const string PhysicalFolder = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";

        public SolutionExplorerWrap(DTE2 dte2)
        {
            if (dte2 == null)
            {
                throw new ArgumentNullException("The given instance of DTE is null and thus it has invalid value.");
            }

            this.dte2 = dte2;
        }
        
        public bool ProjectItemSelected
        {
            get
            {
                // && binds tighter than ||, so this reads: no selection, or a kind that is neither
                // file nor folder.
                if (SelectedProjectItem == null || SelectedProjectItem.DteProjectItem.Kind != PhysicalFile && SelectedProjectItem.DteProjectItem.Kind != PhysicalFolder)
                {
                    return false;
                }

                return true;
            }
        }

        //// Will return null if no project is selected.
        public ProjectItemWrap SelectedProjectItem
        {
            get
            {
                this.EnsureSelectedProjectItemUpdated();
                return this.selectedProjectItem;
            }
        }

        protected static ProjectItemWrap ConvertUIItemToItemWrap(UIHierarchyItem uiItem)
        {
            if (uiItem == null)
            {
                return null;
            }

            // Any selected node whose Object is not a ProjectItem also yields null.
            var di2Item = uiItem.Object as ProjectItem;
            if (di2Item == null)
            {
                //// this means that project item is selected but its unloaded
                return null;
            }

            return new ProjectItemWrap(di2Item);
        }

        protected virtual UIHierarchyItem GetSelectedItem()
        {
            // Virtual so subclasses can supply the selection; when several nodes are selected,
            // only the first one is used.
            var selectedItems = (object[])this.dte2.ToolWindows.SolutionExplorer.SelectedItems;
            if (selectedItems == null)
            {
                return null;
            }

            return selectedItems.FirstOrDefault() as UIHierarchyItem;
        }

        //// Set the selected project item.
        private void EnsureSelectedProjectItemUpdated()
        {
            UIHierarchyItem selectedItem = this.GetSelectedItem();
            // Same reference as on the last read means the cached wrapper is reused; null followed
            // by null also returns early and leaves selectedProjectItem null.
            if (this.selectedUIItem == selectedItem)
            {
                return;
            }

            this.selectedUIItem = selectedItem;
            this.selectedProjectItem = ConvertUIItemToItemWrap(this.selectedUIItem);
        }

        //// The actuall selection
        private DTE2 dte2;
        private ProjectItemWrap selectedProjectItem;
        private UIHierarchyItem selectedUIItem;
    }
}
