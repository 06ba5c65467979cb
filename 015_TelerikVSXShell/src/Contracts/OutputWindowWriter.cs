using System;
using System.Threading.Tasks;
using EnvDTE;
using Microsoft.VisualStudio.Shell;

namespace Telerik.VSX.Shell.Contracts
{
    /// <summary>
    /// The extension's pane of the Output window, offered by the package as an async service.
    /// </summary>
    public class OutputWindowWriter : IOutputWindowWriter
    {
        private readonly DTE dte;
        private readonly OutputWindowPane pane;

        public OutputWindowWriter(DTE dte, OutputWindowPane pane)
        {
            this.dte = dte;
            this.pane = pane;
        }

        /// <summary>
        /// Brings the Output window forward with this pane shown.
        /// </summary>
        public async Task ShowWindowAsync()
        {
            await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync();
            this.dte.Windows.Item(EnvDTE.Constants.vsWindowKindOutput).Activate();
            this.pane.Activate();
        }

        public void WriteLine(string text)
        {
            this.pane.OutputString(text + Environment.NewLine);
        }
    }
}
