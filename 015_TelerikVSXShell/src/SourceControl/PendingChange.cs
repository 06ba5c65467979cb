/*
 * Plain data carrier for a pending change: a delete flag plus server and local item strings, all
 * given at construction and all settable later.
 */
namespace Telerik.VSX.Shell.SourceControl
{
    public class PendingChange
    {
        public PendingChange(bool isDelete, string serverItem, string localItem)
        {
            this.IsDelete = isDelete;
            this.ServerItem = serverItem;
            this.LocalItem = localItem;
        }

        public bool IsDelete
        {
            get;
            set;
        }

        public string LocalItem
        {
            get;
            set;
        }

        public string ServerItem
        {
            get;
            set;
        }
    }
}
