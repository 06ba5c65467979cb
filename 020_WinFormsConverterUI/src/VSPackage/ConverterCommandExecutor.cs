/*
 * Maps a menu command id to an action. The ConvertControls id opens the converter wizard as a
 * modal dialog, handing it the stored service provider; any other id does nothing.
 */
using System;
using Telerik.VSX.Internal.Helpers;
using WinFormsConverterUI;

namespace Telerik.WinControls.Converter.VSPackage
{
    /// <summary>
    /// Opens the converter wizard as a dialog.
    /// </summary>
    internal class ConverterCommandExecutor : ICommandExecutor
    {
        private readonly IServiceProvider serviceProvider;

        public ConverterCommandExecutor(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void Execute(uint commandId)
        {
            if ((CommandIds)commandId == CommandIds.ConvertControls)
            {
                // ShowDialog blocks until the wizard closes, and the using block then disposes it,
                // so each run of the command builds a new wizard.
                using (var wizard = new MainFormWizard(this.serviceProvider))
                {
                    wizard.ShowDialog();
                }
            }
        }
    }
}
