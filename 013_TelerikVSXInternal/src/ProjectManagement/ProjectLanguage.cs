/*
 * Project languages; Unknown, being first, is the enum's default value.
 */
namespace Telerik.VSX.Internal.ProjectManagement
{
    public enum ProjectLanguage
    {
        Unknown,
        CSharp,
        VisualBasic,
        FSharp,
        Unsupported
    }
}
