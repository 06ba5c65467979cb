/*
 * A single pass or fail condition checked against the current project.
 */
namespace Telerik.VSX.ProductUsed.ProjectAnalysis
{
    public interface IPrerequisite
    {
        bool Check();
    }
}
