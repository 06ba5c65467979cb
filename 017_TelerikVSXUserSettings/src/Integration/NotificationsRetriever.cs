/*
 * Gathers solution-opened notifications from every registered provider package that implements the
 * same provider interface, so the class acts as a composite of those providers. Packages are found
 * through PackageRetriever, which loads any package that is not yet in memory.
 */
using Microsoft.VisualStudio.Shell.Interop;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telerik.VSX.Notifications.Immutable;
using Telerik.VSX.Notifications.ViewModels.Immutable;

namespace Telerik.VSX.UserSettings.Integration
{
    public class NotificationsRetriever : IOnSolutionOpenedNotificationProvider
    {
        private readonly PackageRetriever packageRetriever;

        public NotificationsRetriever(IVsShell visualStudioShell)
        {
            this.packageRetriever = new PackageRetriever(visualStudioShell);
        }

        public IList<Task<INotificationViewModel>> GetOnSolutionOpenedNotifications()
        {
            var notificationProviders = this.packageRetriever.GetPackages<IOnSolutionOpenedNotificationProvider>();

            List<Task<INotificationViewModel>> tasks = new List<Task<INotificationViewModel>>();

            foreach (var notificationProvider in notificationProviders)
            {
                // Each provider returns its own list of tasks, and they are collected without
                // being awaited, so callers decide when to await them.
                tasks.AddRange(notificationProvider.GetOnSolutionOpenedNotifications());
            }

            return tasks;
        }
    }
}
