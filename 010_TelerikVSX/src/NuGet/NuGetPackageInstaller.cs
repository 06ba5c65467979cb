using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using NuGet.VisualStudio;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// Base class for all NuGet packages installers.
    /// </summary>
    public class NuGetPackageInstaller
    {
        /// <summary>
        /// Shared message for the NuGetServiceException thrown by the derived installers.
        /// </summary>
        protected const string NuGetServiceExceptionMessage = @"NuGetService error.";

        /// <summary>
        /// Initializes a new instance of the <see cref="NuGetPackageInstaller"/> class.
        /// </summary>
        /// <param name="serviceProvider">The Visual Studio Shell service provider.</param>
        public NuGetPackageInstaller(IServiceProvider serviceProvider)
        {
            // The OLE service provider is wrapped in a managed ServiceProvider so that the MEF
            // component model can be resolved from it.
            var serviceProviderShell = new ServiceProvider(serviceProvider);
            var componentModel = (IComponentModel)serviceProviderShell.GetService(typeof(SComponentModel));
            this.NuGetInstallerService = componentModel.GetService<IVsPackageInstaller>();
        }

        /// <summary>
        /// Gets the NuGet instaler service.
        /// </summary>
        /// <value>The NuGet instaler service.</value>
        protected IVsPackageInstaller NuGetInstallerService { get; private set; }      
    }
}
