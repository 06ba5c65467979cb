// Stand-in for Microsoft.TeamFoundation.VersionControl.Client: version control of a Team
// Foundation Server (called members only). No server is reached: the server knows no workspace,
// so TryGetWorkspace gives null, and a workspace refuses every operation.
using System;

namespace Microsoft.TeamFoundation.VersionControl.Client
{
    public enum RecursionType
    {
        None,
        OneLevel,
        Full
    }

    public enum DeletedState
    {
        NonDeleted,
        Deleted,
        Any
    }

    public enum ItemType
    {
        Any,
        Folder,
        File
    }

    public enum LockLevel
    {
        None,
        Checkin,
        CheckOut,
        Unchanged
    }

    public abstract class VersionSpec
    {
        public static VersionSpec Latest
        {
            get { return LatestVersionSpec.Instance; }
        }
    }

    public sealed class LatestVersionSpec : VersionSpec
    {
        internal static readonly LatestVersionSpec Instance = new LatestVersionSpec();
    }

    public class Item
    {
        public string ServerItem { get; set; }
    }

    public class ItemSet
    {
        public Item[] Items { get; set; }
    }

    public class PendingChange
    {
        public bool IsDelete { get; set; }

        public string ServerItem { get; set; }

        public string LocalItem { get; set; }
    }

    /// <summary>
    /// The version control service of a project collection. This one has no server behind it.
    /// </summary>
    public class VersionControlServer
    {
        public Workspace TryGetWorkspace(string localPath)
        {
            return null;
        }

        public ItemSet GetItems(string path, VersionSpec version, RecursionType recursion, DeletedState deletedState, ItemType itemType)
        {
            throw Workspace.NoServer();
        }

        public bool ServerItemExists(string path, ItemType itemType)
        {
            throw Workspace.NoServer();
        }
    }

    /// <summary>
    /// A mapping of server folders to local folders. None exists without a server.
    /// </summary>
    public class Workspace
    {
        protected Workspace()
        {
        }

        public VersionControlServer VersionControlServer { get; protected set; }

        public int PendEdit(string path)
        {
            throw NoServer();
        }

        public int PendAdd(string[] paths, bool recursive)
        {
            throw NoServer();
        }

        public int PendDelete(string[] paths, RecursionType recursion, LockLevel lockLevel, bool updateDisk)
        {
            throw NoServer();
        }

        public int Undo(string[] paths)
        {
            throw NoServer();
        }

        public PendingChange[] GetPendingChanges(string item, RecursionType recursion)
        {
            throw NoServer();
        }

        public string TryGetServerItemForLocalItem(string localItem)
        {
            return null;
        }

        public string TryGetLocalItemForServerItem(string serverItem)
        {
            return null;
        }

        internal static Exception NoServer()
        {
            return new InvalidOperationException("No Team Foundation Server is reachable from this stand-in.");
        }
    }
}
