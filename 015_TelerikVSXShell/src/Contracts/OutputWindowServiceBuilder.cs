using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EnvDTE;
using Microsoft.VisualStudio.Shell;

namespace Telerik.VSX.Shell.Contracts
{
    /// <summary>
    /// Creates the OutputWindowWriter service when it is first asked for. The pane is named after
    /// the package's assembly and reused if the Output window has it already.
    /// </summary>
    public class OutputWindowServiceBuilder
    {
        private readonly DTE dte;
        private readonly AsyncPackage package;

        public OutputWindowServiceBuilder(DTE dte, AsyncPackage package)
        {
            this.dte = dte;
            this.package = package;
        }

        public async Task<object> CreateOutputWindowService(IAsyncServiceContainer container, CancellationToken cancellationToken, Type serviceType)
        {
            await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);

            var paneName = this.package.GetType().Assembly.GetName().Name;
            var outputWindow = (OutputWindow)this.dte.Windows.Item(EnvDTE.Constants.vsWindowKindOutput).Object;
            var panes = outputWindow.OutputWindowPanes;
            var pane = panes.Cast<OutputWindowPane>().FirstOrDefault(p => p.Name == paneName) ?? panes.Add(paneName);

            return new OutputWindowWriter(this.dte, pane);
        }
    }
}
