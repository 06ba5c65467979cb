namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// Project wrap of a product: it names the product's controls assembly and tells whether the
    /// project references it and whether that reference can be read.
    /// </summary>
    internal abstract class ProjectWrapUIComponentsBase : ProjectWrapBase, IProjectWrapUIComponents
    {
        protected ProjectWrapUIComponentsBase(EnvDTE.Project dteProject)
            : base(dteProject)
        {
        }

        /// <summary>
        /// The short name of the product's controls assembly, e.g. "Telerik.WinControls".
        /// </summary>
        public abstract string TelerikControlsAssemblyName
        {
            get;
        }

        public virtual bool HasTelerikReference
        {
            get
            {
                return this.GetAssemblyReference(this.TelerikControlsAssemblyName) != null;
            }
        }

        /// <summary>
        /// The reference is valid when the assembly it points at is found and its name can be
        /// read; a project without the reference has no valid reference.
        /// </summary>
        public virtual bool IsTelerikReferenceValid
        {
            get
            {
                var reference = this.GetAssemblyReference(this.TelerikControlsAssemblyName);
                if (reference == null)
                {
                    return false;
                }

                var assembly = reference.GetAssemblyReference();
                return assembly != null && assembly.Valid;
            }
        }
    }
}
