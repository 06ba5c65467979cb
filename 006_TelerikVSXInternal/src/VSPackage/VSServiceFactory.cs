using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.Shell;

namespace Telerik.VSX.Internal.VSPackage
{
    /// <summary>
    /// Looks up services after switching to the UI thread. The synchronous overloads block on the
    /// async ones through JoinableTaskFactory.Run, which avoids deadlocking when called on the UI
    /// thread.
    /// </summary>
    internal class VSServiceFactory
    {
        private readonly object mutex = new object();
        private bool packageInitialized;
        private IAsyncPackage package;
        private CancellationToken cancellationToken;

        internal VSServiceFactory()
        {
            this.cancellationToken = default(CancellationToken);
        }

        /// <summary>
        /// The package is written under the lock. PackageLoaded marks when the package has finished
        /// loading.
        /// </summary>
        public void Initialize(IAsyncPackage package, CancellationToken cancellationToken)
        {
            lock (this.mutex)
            {
                this.package = package;
            }

            this.cancellationToken = cancellationToken;
            package.PackageLoaded += this.OnAsyncPackageLoaded;
        }

        /// <summary>
        /// Gets service from the global service provider without casting it to requested type.
        /// Useful for services that are implemented in managed code without interop (example: Microsoft.VisualStudio.TextManager.Interop.SVsTextManager).
        /// </summary>
        /// <typeparam name="T">The type of service to get. It has to be a class.</typeparam>
        public object GetGlobalService<T>() where T : class
        {
            return ThreadHelper.JoinableTaskFactory.Run(async () => await this.GetGlobalServiceAsync<T>());
        }

        /// <summary>
        /// Gets service from the global service provider.
        /// </summary>
        /// <typeparam name="T">Type of service to get. It has to be a class.</typeparam>
        public object GetService<T>() where T : class
        {
            // Before Initialize, the package is null, so the provider passed on is null and the
            // lookup falls back to the global provider.
            return ThreadHelper.JoinableTaskFactory.Run(async () => await this.GetServiceAsync<T>((IServiceProvider)package));
        }

        /// <summary>
        /// Gets service from the specified service provider.
        /// </summary>
        /// <typeparam name="T">Type of service to get.</typeparam>
        /// <param name="serviceProvider">Service provider to get service from.</param>
        public object GetService<T>(IServiceProvider serviceProvider)
        {
            return ThreadHelper.JoinableTaskFactory.Run(async () =>
                 await this.GetServiceAsync<T>(serviceProvider));
        }

        /// <summary>
        /// Gets service from the global service provider without casting it to requested type.
        /// Useful for services that are implemented in managed code without interop (example: Microsoft.VisualStudio.TextManager.Interop.SVsTextManager).
        /// </summary>
        /// <typeparam name="T">The type of service to get. It has to be a class.</typeparam>
        public async Task<object> GetGlobalServiceAsync<T>() where T : class
        {
            var switchToMainThread = this.CheckShouldSwitchToMainThread();

            if (switchToMainThread)
            {
                // The token from Initialize cancels the switch, which then throws
                // OperationCanceledException.
                await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);
            }

            return Package.GetGlobalService(typeof(T));
        }

        /// <summary>
        /// Gets service from the specified service provider.
        /// </summary>
        /// <typeparam name="T">Type of service to get.</typeparam>
        /// <param name="serviceProvider">Service provider to get service from.</param>
        public async Task<object> GetServiceAsync<T>(IServiceProvider serviceProvider)
        {
            var switchToMainThread = this.CheckShouldSwitchToMainThread();

            if (switchToMainThread)
            {
                await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);
            }

            // A null provider falls back to the global service provider.
            if (serviceProvider != null)
            {
                return serviceProvider.GetService(typeof(T));
            }
            else
            {
                return Package.GetGlobalService(typeof(T));
            }
        }

        public async Task<object> GetServiceAsync<T>()
        {
            var switchToMainThread = this.CheckShouldSwitchToMainThread();

            if (switchToMainThread)
            {
                await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);
            }

            // Requires Initialize; the package is null before it.
            return await this.package.GetServiceAsync(typeof(T));
        }

        public int QueryService(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider, ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            return serviceProvider.QueryService(
                ref guidService,
                ref riid,
                out ppvObject);
        }

        private void OnAsyncPackageLoaded(object sender, EventArgs args)
        {
            lock (this.mutex)
            {
                this.packageInitialized = true;
            }
        }

        /// <summary>
        /// Once the flag is true it is returned without taking the lock.
        /// </summary>
        private bool CheckIsPackageInitialized()
        {
            bool packageInitialized;
            if (!this.packageInitialized)
            {
                lock (this.mutex)
                {
                    packageInitialized = this.packageInitialized;
                }
            }
            else
            {
                return true;
            }

            return packageInitialized;
        }

        private bool CheckShouldSwitchToMainThread()
        {
            return true;
        }
    }
}
