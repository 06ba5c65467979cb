/*
 * Project kinds; Undetermined, being first, is the enum's default value.
 */
namespace Telerik.VSX.Internal.ProjectManagement
{
    public enum ProjectKind
    {
        Undetermined,
        Windows,
        Web,
        WebSite
    }
}
