using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.Notifications.UI.TemplateSelectors;

namespace Telerik.VSX.Notifications.UI
{
    /// <summary>
    /// The window that lists the notifications of its NotificationsFormViewModel (its
    /// DataContext), each drawn by the template NotificationTemplateSelector picks for its type.
    /// </summary>
    public class NotificationsForm : Window
    {
        private readonly IServiceProvider serviceProvider;

        public NotificationsForm(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
            this.Title = "Notifications";
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ShowInTaskbar = false;
            this.Topmost = true;

            var list = new ItemsControl { ItemTemplateSelector = new NotificationTemplateSelector() };
            list.SetBinding(ItemsControl.ItemsSourceProperty, "Notifications");
            this.Content = list;
        }

        /// <summary>
        /// The answer the form closed with. The form is not modal, where Window.DialogResult
        /// cannot be set, so the answer is kept here.
        /// </summary>
        public new bool? DialogResult { get; set; }

        /// <summary>
        /// Shows the form without blocking, at the top right of the work area, where the
        /// extensions menu of Visual Studio is.
        /// </summary>
        public void ShowOverTelerikMenu()
        {
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.Loaded += (s, e) =>
            {
                this.Left = SystemParameters.WorkArea.Right - this.ActualWidth;
                this.Top = SystemParameters.WorkArea.Top;
            };
            this.Show();
        }
    }
}
