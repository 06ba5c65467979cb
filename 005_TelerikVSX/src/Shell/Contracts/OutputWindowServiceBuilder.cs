using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Shell.Contracts
{
    /// <summary>
    /// Creates the OutputWindowWriter service for a package (AsyncServiceCreatorCallback), with a
    /// pane named after the package.
    /// </summary>
    public class OutputWindowServiceBuilder
    {
        private readonly EnvDTE.DTE dte;
        private readonly AsyncPackage package;

        public OutputWindowServiceBuilder(EnvDTE.DTE dte, AsyncPackage package)
        {
            this.dte = dte;
            this.package = package;
        }

        public async Task<object> CreateOutputWindowService(IAsyncServiceContainer container, CancellationToken cancellationToken, Type serviceType)
        {
            var outputWindow = (IVsOutputWindow)await this.package.GetServiceAsync(typeof(SVsOutputWindow));
            var packageType = this.package.GetType();
            return new OutputWindowWriter(this.dte, outputWindow, packageType.GUID, packageType.Name);
        }
    }
}
