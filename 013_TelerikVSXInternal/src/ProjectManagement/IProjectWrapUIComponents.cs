namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// A project wrap that also tells whether the project references the suite's main assembly
    /// and whether that reference can be used.
    /// </summary>
    public interface IProjectWrapUIComponents : IProjectWrap
    {
        bool HasTelerikReference { get; }

        bool IsTelerikReferenceValid { get; }
    }
}
