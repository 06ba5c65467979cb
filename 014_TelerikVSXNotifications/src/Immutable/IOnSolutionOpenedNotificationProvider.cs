using System.Collections.Generic;
using System.Threading.Tasks;

namespace Telerik.VSX.Notifications.Immutable
{
    /// <summary>
    /// Implemented by components that supply notifications once a solution opens; each task yields
    /// one notification.
    /// </summary>
    public interface IOnSolutionOpenedNotificationProvider
    {
        // Returns list of notifications that are expected to be asynchronously calculated once the solution is loaded.
        IList<Task<ViewModels.Immutable.INotificationViewModel>> GetOnSolutionOpenedNotifications();
    }
}
