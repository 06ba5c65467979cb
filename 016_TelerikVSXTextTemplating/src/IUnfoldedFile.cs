/*
 * Unfolded template output that can be written to a given path.
 */
namespace Telerik.VSX.TextTemplating
{
    public interface IUnfoldedFile
    {
        void Save(string path);
    }
}
