/*
 * Waits for notification tasks, keeps the ones that succeeded and want showing, and displays them
 * together in one form on the UI thread. Show blocks its caller for up to 45 seconds and then
 * builds the form through the dispatcher. Close can run during that wait and clear
 * shouldShowNotifications, so a Show still in progress builds the form but does not display it.
 * The view model's RequestClose event closes the form and clears NotificationsVisible. Errors at
 * either stage are reported to HandledErrorTracker and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using Telerik.VSX.ErrorReporting.Tracking;
using Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement;
using Telerik.VSX.Notifications.Serialization.SubscriptionManagement;
using Telerik.VSX.Notifications.UI;
using Telerik.VSX.Notifications.ViewModels;
using Telerik.VSX.Notifications.ViewModels.Immutable;

namespace Telerik.VSX.Notifications.Helpers
{
    public class NotificationManager
    {
        /// <summary>
        /// Upper bound for the single WaitAll in SafelyWaitTasksToComplete. Tasks still running
        /// after 45 s are left out of the shown list.
        /// </summary>
        private const int TimeoutInMilliseconds = 45000;

        private readonly IServiceProvider serviceProvider;

        private NotificationsFormViewModel notificationsFormViewModel;

        private bool shouldShowNotifications;

        public NotificationManager(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public bool NotificationsVisible { get; private set; }

        public void Show(IList<Task<INotificationViewModel>> tasks)
        {
            try
            {
                // Set before the wait, so a Close that arrives during the wait can still stop the
                // display.
                this.shouldShowNotifications = true;

                this.SafelyWaitTasksToComplete(tasks);

                // Only tasks that ran to completion count. Example: of three tasks, one faulted
                // and one still running at the timeout, so only the third can be shown, and only
                // if its ShouldShow is true.
                var notificationsViewModels = tasks
                    .Where(t => t != null && t.IsCompleted && t.Status == TaskStatus.RanToCompletion && t.Result.ShouldShow)
                    .Select(t => t.Result)
                    .ToList();

                if (notificationsViewModels.Any())
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        try
                        {
                            NotificationsForm form = new Notifications.UI.NotificationsForm(serviceProvider);

                            this.notificationsFormViewModel = new NotificationsFormViewModel(notificationsViewModels);
                            this.notificationsFormViewModel.RequestClose += () =>
                            {
                                form.DialogResult = this.notificationsFormViewModel.DialogResult;
                                form.Close();
                                this.NotificationsVisible = false;
                            };

                            form.DataContext = this.notificationsFormViewModel;

                            // False when Close ran after Show started. In that case the form is
                            // built but never displayed.
                            if (this.shouldShowNotifications)
                            {
                                form.ShowOverTelerikMenu();
                                this.NotificationsVisible = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            var errorTracker = new HandledErrorTracker();
                            errorTracker.TrackHandledError(ex, "VSExtensions", "ShowNotificationsError");
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                var errorTracker = new HandledErrorTracker();
                errorTracker.TrackHandledError(ex, "VSExtensions", "ShowNotificationsError");
            }
        }

        public void Close()
        {
            shouldShowNotifications = false;
            UpdateCheckSettings.Instance.Reset();
            LicenseCheckSettings.Instance.Reset();

            if (this.NotificationsVisible)
            {
                this.notificationsFormViewModel.Close();
            }
        }

        /// <summary>
        /// Swallows whatever WaitAll throws, such as the aggregate from faulted or cancelled tasks,
        /// so Show can still use the tasks that succeeded.
        /// </summary>
        private void SafelyWaitTasksToComplete(IList<Task<INotificationViewModel>> tasks)
        {
            try
            {
                var notificationTasks = tasks.ToArray();
                Task.WaitAll(notificationTasks, TimeoutInMilliseconds);
            }
            catch (Exception)
            {
                // if exception occurs while waiting, 
                // process should continue and show any calculated notifications, if any.
            }
        }
    }
}
