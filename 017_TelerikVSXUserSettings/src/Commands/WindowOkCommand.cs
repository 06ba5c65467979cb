/*
 * Lets an options dialog close with a positive result only when its contents are valid. One shared
 * instance serves every dialog because the dialog is passed in as the command parameter. The
 * validity check runs before execution and also surfaces the dialog's error.
 */
using System;
using System.Windows.Input;
using Telerik.VSX.UserSettings.UI;

namespace Telerik.VSX.UserSettings.Commands
{
    public class WindowOkCommand : ICommand
    {
        private static ICommand instance;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Created on the first read and reused after that.
        /// </summary>
        public static ICommand Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WindowOkCommand();
                }

                return instance;
            }
        }

        /// <summary>
        /// Asking whether the command can run shows the dialog's error whenever it is invalid. A
        /// parameter that is not an IOptionsDialogUI is always allowed.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            var window = parameter as IOptionsDialogUI;

            if (window != null)
            {
                if (!window.IsValid)
                {
                    window.ShowError();
                }

                return window.IsValid;
            }

            return true;
        }

        public void Execute(object parameter)
        {
            var window = parameter as IOptionsDialogUI;

            if (window != null)
            {
                // The result is set before closing so the code that opened the dialog reads true.
                window.DialogResult = true;
                window.Close();
            }
        }
    }
}
