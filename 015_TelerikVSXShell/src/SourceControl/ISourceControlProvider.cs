/*
 * Declares the operations a source control backend must offer: listing items and pending changes,
 * mapping local and server paths, and pending adds, deletes and edits or undoing them.
 */
namespace Telerik.VSX.Shell.SourceControl
{
public interface ISourceControlProvider
{
    Item[] GetItems(string folder);

    PendingChange[] GetPendingChanges(string distributionDirectory);

    string GetServerPathForLocalItem(string file);

    bool IsItemCheckedIn(string targetFilePath);

    void PendAdd(params string[] paths);

    void PendDelete(params string[] paths);

    string TryGetLocalItemForServerItem(string path);

    void Undo(params string[] items);

    void Edit(string filePath);
}


}
