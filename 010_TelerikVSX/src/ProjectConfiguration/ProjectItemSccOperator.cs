using EnvDTE;

namespace Telerik.VSX.ProjectConfiguration
{
    /// <summary>
    /// Source control operations for a project item.
    /// </summary>
    internal class ProjectItemSccOperator: IProjectItemSccOperator
    {
        private EnvDTE.SourceControl sourceControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectItemSccOperator"/> class.
        /// </summary>
        /// <param name="sourceControl">The source control to work with.</param>
        public ProjectItemSccOperator(EnvDTE.SourceControl sourceControl)
        {
            this.sourceControl = sourceControl;
        }

        /// <summary>
        /// Gets the source control.
        /// </summary>
        /// <value>The source control.</value>
        private EnvDTE.SourceControl SourceControl
        {
            get 
            {
                return this.sourceControl; 
            }
        }

        /// <summary>
        /// Checks the file out of source control. If no source control is available execution is returned.
        /// </summary>
        /// <param name="itemFullPath">Full path to the file.</param>
        public void EnsureItemCheckedOut(string itemFullPath)
        {
            // Every check here returns quietly, so callers cannot tell whether a checkout
            // happened; a missing source control provider is treated as "nothing to do".
            if(this.SourceControl == null)
            {
                return;
            }

            // Files outside source control are writable as they are, so asking for a checkout
            // would be pointless.
            if(this.SourceControl.IsItemUnderSCC(itemFullPath) == false)
            {
                return;
            }

            // Skipping items already checked out avoids a second checkout request for the same
            // file.
            if(this.SourceControl.IsItemCheckedOut(itemFullPath))
            {
                return;
            }

            this.SourceControl.CheckOutItem(itemFullPath);
        }

        /// <summary>
        /// Checks whether the project item is under source control.
        /// </summary>
        /// <param name="itemFullPath">Full path to the item.</param>
        /// <returns>
        ///   <c>true</c> if the item is under source control; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckItemUnderSourceControl(string itemFullPath)
        {
            // Unlike EnsureItemCheckedOut, this does not test for a null source control first, so
            // it needs a provider to be present.
            return this.SourceControl.IsItemUnderSCC(itemFullPath);
        }
    }
}
