/*
 * Supplies one shared factory that hands its base class a delegate, which wraps an EnvDTE project
 * in a ProjectWrap.
 */
namespace Telerik.WinControls.VSX.Helpers
{
    class ProjectWrapFactory : Telerik.VSX.Internal.ProjectManagement.ProjectWrapFactoryBase<ProjectWrap>
    {
        #region Constructors

        private ProjectWrapFactory()
            : base(createWizardProject)
        {
        }

        #endregion // Constructors

        #region Project creation

        /// <summary>
        /// The static field initializers run before the Instance getter can first construct the
        /// factory, so the base constructor receives a non-null delegate.
        /// </summary>
        private static Telerik.VSX.Internal.ProjectManagement.ProjectWrapCreator<ProjectWrap> createWizardProject = delegate(EnvDTE.Project p)
        {
            return new ProjectWrap(p);
        };

        #endregion // Project creation

        #region Singleton

        private static ProjectWrapFactory instance;

        public static ProjectWrapFactory Instance
        {
            get
            {
                // The factory is created on the first read of Instance, and every later read
                // returns that same object.
                if (instance == null)
                {
                    instance = new ProjectWrapFactory();
                }
                return instance;
            }
        }

        #endregion // Singleton
    }
}
