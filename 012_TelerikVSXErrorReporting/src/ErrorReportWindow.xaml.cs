/*
 * A WPF window that implements IVSWindow with explicit interface members. Each member forwards to
 * the inherited Window member of the same name, so code holding only an IVSWindow reference can
 * show, close, position, style and bind the window. Explicit implementation stops these members
 * from clashing with the inherited Window members that share their names. The visible content
 * comes from the XAML loaded in the constructor.
 */
namespace Telerik.VSX.ErrorReporting
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using Telerik.VSX.Shell;

    /// <summary>
    /// Interaction logic for ErrorReportWindow.xaml
    /// </summary>
    public partial class ErrorReportWindow : Window, IVSWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorReportWindow"/> class.
        /// </summary>
        public ErrorReportWindow()
        {
            // Loads and connects the XAML markup; named elements and bindings exist only after
            // this call.
            this.InitializeComponent();
        }

        #region IVSWindow members

        /// <summary>
        /// Handlers added through the interface go straight onto Window.Closed. They fire with this
        /// window as sender, and removing a handler through the interface detaches the same
        /// delegate.
        /// </summary>
        event EventHandler IVSWindow.Closed
        {
            add
            {
                this.Closed += value;
            }
            remove
            {
                this.Closed -= value;
            }
        }

        /// <summary>
        /// WPF throws if AllowsTransparency changes after the window is shown, and it needs
        /// WindowStyle.None when true, so set it before Show or ShowDialog.
        /// </summary>
        bool IVSWindow.AllowsTransparency
        {
            get
            {
                return this.AllowsTransparency;
            }

            set
            {
                this.AllowsTransparency = value;
            }
        }

        /// <summary>
        /// In WPF, setting DialogResult on a window opened with ShowDialog closes it and becomes
        /// ShowDialog's return value; setting it on a window that is not modal throws.
        /// </summary>
        Nullable<bool> IVSWindow.DialogResult
        {
            get
            {
                return this.DialogResult;
            }

            set
            {
                this.DialogResult = value;
            }
        }

        ImageSource IVSWindow.Icon
        {
            get
            {
                return this.Icon;
            }

            set
            {
                this.Icon = value;
            }
        }

        double IVSWindow.Left
        {
            get
            {
                return this.Left;
            }

            set
            {
                this.Left = value;
            }
        }

        /// <summary>
        /// ErrorReporter puts its view model here, and the XAML bindings resolve against whatever
        /// object is assigned.
        /// </summary>
        object IVSWindow.DataContext
        {
            get
            {
                return this.DataContext;
            }

            set
            {
                this.DataContext = value;
            }
        }

        ResizeMode IVSWindow.ResizeMode
        {
            get
            {
                return this.ResizeMode;
            }

            set
            {
                this.ResizeMode = value;
            }
        }

        bool IVSWindow.ShowInTaskbar
        {
            get
            {
                return this.ShowInTaskbar;
            }

            set
            {
                this.ShowInTaskbar = value;
            }
        }

        double IVSWindow.Top
        {
            get
            {
                return this.Top;
            }

            set
            {
                this.Top = value;
            }
        }

        Visibility IVSWindow.Visibility
        {
            get
            {
                return this.Visibility;
            }

            set
            {
                this.Visibility = value;
            }
        }

        WindowStartupLocation IVSWindow.WindowStartupLocation
        {
            get
            {
                return this.WindowStartupLocation;
            }

            set
            {
                this.WindowStartupLocation = value;
            }
        }

        WindowStyle IVSWindow.WindowStyle
        {
            get
            {
                return this.WindowStyle;
            }

            set
            {
                this.WindowStyle = value;
            }
        }

        /// <summary>
        /// Inside an explicit member, this.Close() resolves to Window.Close and not back to this
        /// method, because explicit members are reachable only through an IVSWindow reference.
        /// </summary>
        void IVSWindow.Close()
        {
            this.Close();
        }

        void IVSWindow.Show()
        {
            this.Show();
        }

        /// <summary>
        /// Blocks the caller until the window closes, then returns the DialogResult, which is null
        /// if nothing set it.
        /// </summary>
        Nullable<bool> IVSWindow.ShowDialog()
        {
            return this.ShowDialog();
        }

        #endregion
    }
}
