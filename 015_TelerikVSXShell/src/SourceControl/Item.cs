/*
 * Holds one server item string, set at construction and changeable afterward.
 */
namespace Telerik.VSX.Shell.SourceControl
{
    public class Item
    {
        public Item(string serverItem)
        {
            this.ServerItem = serverItem;
        }

        public string ServerItem
        {
            get;
            set;
        }
    }
}
